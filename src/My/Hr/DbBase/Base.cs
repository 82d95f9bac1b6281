/*
 * Shared data-access base: static helpers open a fresh SQL Server connection for each statement,
 * run it, and close the connection in finally. SqlExceptions are rethrown as plain Exceptions
 * carrying only the message, so callers catch Exception.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

namespace My.Hr.DbBase
{
	/// <summary>
	/// 数据访问基类：连接字符串取自站点设置ConnectionString，
	/// News、GetJobInfo、GiveJobInfo、Company、Resume由此派生
	/// </summary>
	public class Base
	{
		/// <summary>
		/// Read once from appSettings when the class is first used; every helper and subclass
		/// shares it.
		/// </summary>
		public static string strConn = ConfigurationSettings.AppSettings["ConnectionString"];
		// 每个线程（请求）各有一份，同时到达的请求不会执行彼此的语句
		[ThreadStatic]
		public static string strSQL;
		string m_Name;
		int m_ID;

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		public int ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}
		public Base()
		{}
		/// <summary>
		/// 执行SQL语句
		/// </summary>
		public static void ExecuteSql(string strSQL)
		{
			SqlConnection myCn = new SqlConnection(strConn);
			SqlCommand myCmd = new SqlCommand(strSQL, myCn);
			try
			{
				myCn.Open();
				myCmd.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myCmd.Dispose();
				myCn.Close();
			}
		}
		/// <summary>
		/// 执行SQL语句，返回第一行第一列的整数；没有这一行（或其值为空）时抛出异常
		/// </summary>
		public static int ExecuteSql4Value(string strSQL)
		{
			SqlConnection myCn = new SqlConnection(strConn);
			SqlCommand myCmd = new SqlCommand(strSQL, myCn);
			try
			{
				myCn.Open();
				object r = myCmd.ExecuteScalar();
				// No row gives null and a NULL value gives DBNull; both throw rather than
				// returning a number.
				if (r == null || r == DBNull.Value)
					throw new Exception("value unavailable!");
				// Convert accepts any numeric column type, e.g. a bigint 42 becomes 42.
				return Convert.ToInt32(r);
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myCmd.Dispose();
				myCn.Close();
			}
		}
		/// <summary>
		/// 执行SQL语句，返回DataSet，每个结果集一张表
		/// </summary>
		public static DataSet ExecuteSql4Ds(string strSQL)
		{
			SqlConnection myCn = new SqlConnection(strConn);
			try
			{
				myCn.Open();
				SqlDataAdapter sda = new SqlDataAdapter(strSQL, myCn);
				DataSet ds = new DataSet("ds");
				// The DataSet is named ds; tables are named Table, Table1 and so on, one per
				// result set.
				sda.Fill(ds);
				return ds;
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myCn.Close();
			}
		}
	}
}
