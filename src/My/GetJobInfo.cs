/*
 * Reads and updates rows of the getJobInfo table, where each row is a job seeker's listing with
 * personal data, resume text and career wishes. Reads go through ExecuteSql4Ds from Base or
 * through a SqlDataAdapter, and the three Update methods each call a stored procedure with a
 * positional ArrayList. Several members store their query text in strSQL, a static field inherited
 * from Base, so instance and static calls share it. Hits raises lookTimes by one, and
 * GetJobInfoTop10 sorts on lookTimes.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using My.Hr.DbBase;
using System.Security.Cryptography;
namespace My
{
	public class GetJobInfo:My.Hr.DbBase.Base
	{
		public GetJobInfo()
		{
			
		}
		/// <summary>
		/// Returns every column and row of getJobInfo; any failure inside ExecuteSql4Ds is replaced
		/// by an Exception carrying only a fixed message, so the original cause is lost.
		/// </summary>
		public static  DataSet GetGetJobInfo()
		{
			string strSQL = "SELECT * FROM getJobInfo";
			try
			{
				return ExecuteSql4Ds (strSQL);
			}
			catch
			{
				throw (new Exception ("Get all the Information failed!"));
			}
		}

		/// <summary>
		/// Returns the first matching row; when no row has this personID, Rows[0] throws and the
		/// bare catch turns that into the same "Get information failed!" as a database error.
		/// </summary>
		public DataRow GetMyBaseInfo(int personId)
		{
			strSQL = "SELECT name,sex,email,phone,address,addrNum from GetJobInfo Where personID=" + personId.ToString();
			try
			{
				DataSet MyDataSet=ExecuteSql4Ds (strSQL);
				return MyDataSet.Tables[0].Rows[0];
			}
			catch
			{
				throw (new Exception ("Get information failed!"));
			}
		}
		/// <summary>
		/// Same pattern as GetMyBaseInfo over the resume columns; callers cannot tell a missing
		/// person from a failed query, since both surface as one message.
		/// </summary>
		public DataRow GetMyResume(int personId)
		{
			strSQL = "SELECT education,strong,experience,introduction from GetJobInfo Where personID=" + personId.ToString();
			try
			{
				DataSet MyDataSet=ExecuteSql4Ds (strSQL);
				return MyDataSet.Tables[0].Rows[0];
			}
			catch
			{
				throw (new Exception ("Get information failed!"));
			}
		}

		/// <summary>
		/// Same pattern over the career columns, including publicTime and the lookTimes view count.
		/// </summary>
		public DataRow GetMyCareer(int personId)
		{
			strSQL = "SELECT type,workPosition,workCity,wage,other,publicTime,lookTimes from GetJobInfo Where personID=" + personId.ToString();
			try
			{
				DataSet MyDataSet=ExecuteSql4Ds (strSQL);
				return MyDataSet.Tables[0].Rows[0];
			}
			catch
			{
				throw (new Exception ("Get information failed!"));
			}
		}




		/// <summary>
		/// infos must hold, in this order: personID, name, sex, email, phone, address, addrNum; a
		/// shorter list throws before the connection opens.
		/// </summary>
		public void UpdateMyBaseInfo(ArrayList infos)
		{
			// The connection is built before the try, so a malformed connection string throws here
			// unwrapped; the finally block closes it whether Open or the procedure call failed.
			SqlConnection  conn = new SqlConnection(strConn);
			SqlCommand cmd=new SqlCommand ("updatePBaseInfo",conn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@personID",SqlDbType.Int));
			cmd.Parameters["@personID"].Value=infos[0];
			cmd.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar,10));
			cmd.Parameters["@name"].Value=infos[1];
			cmd.Parameters.Add(new SqlParameter("@sex",SqlDbType.VarChar,5));
			cmd.Parameters["@sex"].Value=infos[2];
			cmd.Parameters.Add(new SqlParameter("@email",SqlDbType.VarChar,50));
			cmd.Parameters["@email"].Value=infos[3];
			cmd.Parameters.Add(new SqlParameter("@phone",SqlDbType.VarChar,20));
			cmd.Parameters["@phone"].Value=infos[4];
			cmd.Parameters.Add(new SqlParameter("@address",SqlDbType.VarChar,50));
			cmd.Parameters["@address"].Value=infos[5];
			cmd.Parameters.Add(new SqlParameter("@addrNum",SqlDbType.VarChar,10));
			cmd.Parameters["@addrNum"].Value=infos[6];
			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}

			catch (SqlException sqlE)
			{
				// Only SqlException is rewrapped, keeping its message but not its type or number;
				// other exceptions leave the method as they are.
				throw (new Exception(sqlE.Message));
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}


		}

		/// <summary>
		/// infos order: personID, education, strong, experience, introduction.
		/// </summary>
		public void UpdateMyResume(ArrayList infos)
		{
			// Same pattern as UpdateMyBaseInfo: parameters are filled from infos by position, so a
			// list shorter than five entries throws before any connection opens.
			SqlConnection  conn = new SqlConnection(strConn);
			SqlCommand cmd=new SqlCommand ("updatePResume",conn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@personID",SqlDbType.Int));
			cmd.Parameters["@personID"].Value=infos[0];
			cmd.Parameters.Add(new SqlParameter("@education",SqlDbType.VarChar,20));
			cmd.Parameters["@education"].Value=infos[1];
			cmd.Parameters.Add(new SqlParameter("@strong",SqlDbType.Text));
			cmd.Parameters["@strong"].Value=infos[2];
			cmd.Parameters.Add(new SqlParameter("@experience",SqlDbType.Text));
			cmd.Parameters["@experience"].Value=infos[3];
			cmd.Parameters.Add(new SqlParameter("@introduction",SqlDbType.Text));
			cmd.Parameters["@introduction"].Value=infos[4];
			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}

			catch (SqlException sqlE)
			{
				throw (new Exception(sqlE.Message));
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}


		}

		/// <summary>
		/// infos order: personID, type, workPosition, workCity, wage, other, publicTime,
		/// lookTimes; lookTimes is written as given, so passing a stale count overwrites views
		/// counted meanwhile.
		/// </summary>
		public void UpdateMyCareer(ArrayList infos)
		{
			SqlConnection  conn = new SqlConnection(strConn);
			SqlCommand cmd=new SqlCommand ("updatePCareer",conn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@personID",SqlDbType.Int));
			cmd.Parameters["@personID"].Value=infos[0];
			cmd.Parameters.Add(new SqlParameter("@type",SqlDbType.VarChar,50));
			cmd.Parameters["@type"].Value=infos[1];
			cmd.Parameters.Add(new SqlParameter("@workPosition",SqlDbType.VarChar,50));
			cmd.Parameters["@workPosition"].Value=infos[2];
			cmd.Parameters.Add(new SqlParameter("@workCity",SqlDbType.VarChar,50));
			cmd.Parameters["@workCity"].Value=infos[3];
			cmd.Parameters.Add(new SqlParameter("@wage",SqlDbType.VarChar,50));
			cmd.Parameters["@wage"].Value=infos[4];
			cmd.Parameters.Add(new SqlParameter("@other",SqlDbType.Text));
			cmd.Parameters["@other"].Value=infos[5];
			// infos[6] must convert to a DateTime for this parameter, or executing the command
			// fails.
			cmd.Parameters.Add(new SqlParameter("@publicTime",SqlDbType.DateTime));
			cmd.Parameters["@publicTime"].Value=infos[6];
			cmd.Parameters.Add(new SqlParameter("@lookTimes",SqlDbType.Int));
			cmd.Parameters["@lookTimes"].Value=infos[7];
			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}

			catch (SqlException sqlE)
			{
				throw (new Exception(sqlE.Message));
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}


		}




		/// <summary>
		/// Returns the ten listings with the highest lookTimes; this method and GetNewInfo10 have
		/// no try block, so errors from ExecuteSql4Ds reach the caller unchanged. The local strSQL
		/// hides the inherited field.
		/// </summary>
		public DataView  GetJobInfoTop10()
		{

			string strSQL = "select top 10 getJobInfoID,name,workPosition,education from getJobInfo order by lookTimes DESC";
			DataSet MyDataSet=ExecuteSql4Ds (strSQL);
			return MyDataSet.Tables[0].DefaultView;

		}

		/// <summary>
		/// Same four columns, taking the ten rows with the highest getJobInfoID instead.
		/// </summary>
		public DataView  GetNewInfo10()
		{

			string strSQL = "select top 10 getJobInfoID,name,workPosition,education from getJobInfo order by getJobInfoID desc";
			DataSet MyDataSet=ExecuteSql4Ds (strSQL);
			return MyDataSet.Tables[0].DefaultView;

		}

		/// <summary>
		/// personID is sent as an NVarChar parameter; only SqlException is rewrapped, so an empty
		/// result makes Rows[0] throw IndexOutOfRangeException straight to the caller.
		/// </summary>
		public DataRow GetInfoDetail(string personID)
		{
			try
			{
				string strSQL = "select * from getJobInfo where getJobInfo.personID=@personID";
				SqlDataAdapter adapter = new SqlDataAdapter(strSQL, Hr.DbBase.Base.strConn);
				adapter.SelectCommand.Parameters.Add(new SqlParameter("@personID",SqlDbType.NVarChar,50));
				adapter.SelectCommand.Parameters["@personID"].Value=personID;
				DataSet MyDataSet=new DataSet();
				adapter.Fill(MyDataSet);
				return MyDataSet.Tables[0].Rows[0];
			}

			catch (SqlException sqlE)
			{
				throw (new Exception(sqlE.Message));
			}

		}

		public static  void Hits(string getJobInfoID)
		{
			// Matches on getJobInfoID, the listing id of the top-10 lists, not the person id.
			strSQL = "Update getJobInfo set lookTimes=lookTimes+1 Where getJobInfoID=@getJobInfoID";
			SqlConnection conn = new SqlConnection(Hr.DbBase.Base.strConn);
			SqlCommand cmd = new SqlCommand(strSQL, conn);
			cmd.Parameters.Add(new SqlParameter("@getJobInfoID",SqlDbType.NVarChar,50));
			cmd.Parameters["@getJobInfoID"].Value=getJobInfoID;
			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			catch
			{
				throw(new Exception("Hits FAILED!!"));
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}
		}

		public static DataSet SearchPersonInfo(string Msg)
		{
			string strSql;
			DataSet resultDataSet;
			strSql = "select * from getJobInfo where name like @msg or workPosition like @msg or workCity like @msg or education like @msg ";
			SqlDataAdapter adapter = new SqlDataAdapter(strSql, Hr.DbBase.Base.strConn);
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@msg",SqlDbType.NVarChar,4000));
			adapter.SelectCommand.Parameters["@msg"].Value="%"+Msg+"%";
			resultDataSet = new DataSet();
			adapter.Fill(resultDataSet);
			return resultDataSet;
		}
	}
}
