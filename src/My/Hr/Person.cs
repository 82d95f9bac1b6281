using System;
using System.Data;
using System.Data.SqlClient;

namespace My.Hr
{
	/// <summary>
	/// 个人用户：表person与company同构（personID,Name,Password,Mail）
	/// </summary>
	public class Person:My.Hr.DbBase.Base
	{
		public Person()
		{}
		/// <summary>
		/// 判断用户是否是管理者，与企业用户同一规则
		/// </summary>
		public static bool IsSupervisor(string name)
		{
			return Company.IsSupervisor(name);
		}
		/// <summary>
		/// 获得所有的个人用户
		/// </summary>
		public static DataSet GetUsers()
		{
			strSQL = "SELECT * FROM person";
			try
			{
				return ExecuteSql4Ds(strSQL);
			}
			catch
			{
				throw new Exception("Get all the Users Information failed!");
			}
		}
		/// <summary>
		/// 删除用户
		/// </summary>
		/// <param name="names">如 "a','b','"（从表格收集的用户名），每项去掉空格和引号</param>
		public static void DeleteGroup(string names)
		{
			SqlConnection conn = new SqlConnection(strConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			try
			{
				string[] items = names.Split(',');
				string inList = "";
				for (int i = 0; i < items.Length; i++)
				{
					string paramName = "@name" + i.ToString();
					cmd.Parameters.Add(new SqlParameter(paramName, SqlDbType.NVarChar, 50));
					cmd.Parameters[paramName].Value = items[i].Trim().Trim('\'');
					inList += (i > 0 ? "," : "") + paramName;
				}
				cmd.CommandText = "Delete From person Where Name in (" + inList + ")";
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			catch
			{
				throw new Exception("Delete user FAILED！");
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}
		}
	}
}
