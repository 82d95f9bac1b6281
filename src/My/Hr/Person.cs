/*
 * Person accounts: registration, password login, listing and group deletion, all through the
 * parameterised Execute helper, except GetUsers, which uses the base DataSet helper. Passwords are
 * stored and compared only as SHA-256 hex from Functions.Encrypt.
 */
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
		string m_Password;

		public string Password
		{
			get { return m_Password; }
			set { m_Password = value; }
		}
		public Person()
		{}
		/// <summary>
		/// 注册个人用户，同时建立其求职信息（getJobInfo）行
		/// </summary>
		public static void Add(string name, string password, string mail)
		{
			// The name check sits outside the try so its message reaches the caller unchanged.
			if (Execute("Select personID From person Where Name=@p0", name) != null)
				throw new Exception("This name was registered!");
			try
			{
				Execute("Insert into person (Name,Password,Mail) Values(@p0,@p1,@p2)", name, Functions.Encrypt(password, 1), mail);
				// Reads back the new personID by name to create the matching getJobInfo row.
				int id = Convert.ToInt32(Execute("Select personID From person Where Name=@p0", name));
				Execute("Insert into getJobInfo (personID) Values(@p0)", id);
			}
			catch
			{
				throw new Exception("Register FAILED!");
			}
		}
		/// <summary>
		/// 登录，使用前请先给Name、Password属性赋值；成功时ID为personID
		/// </summary>
		public bool Login()
		{
			try
			{
				// ExecuteScalar gives null when no row matches; any error, including a non-int ID
				// in the cast below, returns false.
				object id = Execute("Select personID From person Where Name=@p0 And Password=@p1", Name, Functions.Encrypt(Password, 1));
				if (id == null)
					return false;
				ID = (int)id;
				return true;
			}
			catch
			{
				return false;
			}
		}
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
			try
			{
				// Example: a','b',' splits into a', 'b' and ', which trim to a, b and an empty
				// name, giving Name in (@p0,@p1,@p2).
				string[] items = names.Split(',');
				string inList = "";
				for (int i = 0; i < items.Length; i++)
				{
					items[i] = items[i].Trim().Trim('\'');
					inList += (i > 0 ? "," : "") + "@p" + i.ToString();
				}
				// A string[] converts to object[], so each name binds as its own parameter.
				Execute("Delete From person Where Name in (" + inList + ")", items);
			}
			catch
			{
				throw new Exception("Delete user FAILED！");
			}
		}
		/// <summary>
		/// 执行带参数(@p0,@p1...)的SQL语句，返回第一行第一列，没有行时返回null
		/// </summary>
		private static object Execute(string sql, params object[] values)
		{
			SqlConnection conn = new SqlConnection(strConn);
			SqlCommand cmd = new SqlCommand(sql, conn);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i.ToString(), values[i] == null ? (object)DBNull.Value : values[i]);
			try
			{
				conn.Open();
				return cmd.ExecuteScalar();
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}
		}
	}
}
