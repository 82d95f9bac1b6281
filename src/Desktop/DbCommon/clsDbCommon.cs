/*
 * Runs SQL text against the DbCommon connection string, turning SQL Server errors into a null
 * DataSet or a -1 status instead of exceptions.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DbCommon
{
	/// <summary>
	/// 数据库访问：连接字符串取自程序设置的DbCommon连接
	/// </summary>
	public class clsDbCommon
	{
		/// <summary>
		/// Read once when the class is first used; a missing DbCommon entry makes that first use
		/// fail.
		/// </summary>
		private static string strConn = ConfigurationManager.ConnectionStrings["DbCommon"].ConnectionString;

		/// <summary>
		/// 执行SQL语句，每个结果集一张表；出错时返回null
		/// </summary>
		public DataSet GetCachedDataset(string strSQL)
		{
			SqlConnection conn = new SqlConnection(strConn);
			try
			{
				DataSet ds = new DataSet();
				// Fill opens and closes the connection itself; each result set becomes one table
				// in ds.
				new SqlDataAdapter(strSQL, conn).Fill(ds);
				return ds;
			}
			catch (SqlException)
			{
				return null;
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// 执行SQL语句，成功返回0，出错返回-1
		/// </summary>
		public int ExecuteNonQuery(string strSQL)
		{
			SqlConnection conn = new SqlConnection(strConn);
			SqlCommand cmd = new SqlCommand(strSQL, conn);
			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
				// Zero means success, not the affected row count.
				return 0;
			}
			catch (SqlException)
			{
				return -1;
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}
		}
	}
}
