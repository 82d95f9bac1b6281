/*
 * Manages rows of the resume table, each linking a person to a company by personID and companyID
 * with names and work positions. Add inserts through the AddResume stored procedure; the Delete
 * and Get methods build SQL text in the inherited static strSQL and run it through ExecuteSql or
 * ExecuteSql4Ds. Each delete exists as a static form taking ids and an instance form reading the
 * PersonID and CompanyID properties, which start at 0 until set.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using My.Hr.DbBase;
using System.Security.Cryptography;

namespace My.Hr { 
public class Resume:Base
{
	private int personID;
	private int companyID;


	public Resume()
	{

	}
	public int PersonID
	{ 
		get{return personID;}
		set{personID=value;}
	}

	public int CompanyID
	{ 
		get{return companyID;}
		set{companyID=value;}
	}

	/// <summary>
	/// infos order: personID, companyID, personName, companyName, CWorkPosition, PWorkPosition.
	/// </summary>
	public static void Add(ArrayList infos)
	{
		// Parameters are filled from infos by position, so fewer than six entries throws before
		// the connection opens; only SqlException is rewrapped, keeping just its message.
		SqlConnection  conn = new SqlConnection(strConn);
		SqlCommand cmd=new SqlCommand ("AddResume",conn);
		cmd.CommandType=CommandType.StoredProcedure;
		cmd.Parameters.Add(new SqlParameter("@personID",SqlDbType.Int));
		cmd.Parameters["@personID"].Value=infos[0];
		cmd.Parameters.Add(new SqlParameter("@companyID",SqlDbType.Int));
		cmd.Parameters["@companyID"].Value=infos[1];
		cmd.Parameters.Add(new SqlParameter("@personName",SqlDbType.VarChar,50));
		cmd.Parameters["@personName"].Value=infos[2];
		cmd.Parameters.Add(new SqlParameter("@companyName",SqlDbType.VarChar,50));
		cmd.Parameters["@companyName"].Value=infos[3];
		cmd.Parameters.Add(new SqlParameter("@CWorkPosition",SqlDbType.VarChar,50));
		cmd.Parameters["@CWorkPosition"].Value=infos[4];
		cmd.Parameters.Add(new SqlParameter("@PWorkPosition",SqlDbType.VarChar,50));
		cmd.Parameters["@PWorkPosition"].Value=infos[5];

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

	public static void DeleteCompany (int companyId)
	{
			strSQL = "Delete From resume Where companyID=" + companyId.ToString();
			try
			{
				ExecuteSql (strSQL);
			}
			catch
			{
				throw(new Exception("Delete book FAILED！"));
			}
	}
	/// <summary>
	/// Uses CompanyID, so on an instance whose CompanyID was never set it deletes rows with
	/// companyID 0.
	/// </summary>
	public void DeleteCompany()
	{
		strSQL = "Delete From resume Where companyID=" + CompanyID.ToString();
		try
		{
			ExecuteSql (strSQL);
		}
		catch
		{
			throw(new Exception("Delete resume FAILED！"));
		}
	}
	public static void DeletePerson (int personId)
	{
			strSQL = "Delete From resume Where personID=" + personId.ToString();
			try
			{

				ExecuteSql (strSQL);

			}
			catch
			{
				throw(new Exception("Delete resume FAILED！"));
			}
	}
	/// <summary>
	/// ids is a comma-separated list of person ids; spaces and single quotes around each are
	/// stripped, e.g. "'3', 7" deletes persons 3 and 7.
	/// </summary>
	public static void DeleteGroup (string ids)
	{
			// Each kept entry gets its own Int parameter named by its index, so "3,,7" yields
			// @personID0 and @personID2 and the text personID in (@personID0,@personID2).
			SqlConnection conn = new SqlConnection(Hr.DbBase.Base.strConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			try
			{
				string[] items = ids.Split(',');
				string inList = "";
				for (int i = 0; i < items.Length; i++)
				{
					// The grid's list ends with "','", which leaves an empty last entry.
					if (items[i].Trim(new char[] {' ', '\''}) == "")
						continue;
					string paramName = "@personID" + i.ToString();
					cmd.Parameters.Add(new SqlParameter(paramName, SqlDbType.Int));
					// A non-numeric entry makes Int32.Parse throw before the connection opens, and
					// the catch reports it with the same failure message as a database error.
					cmd.Parameters[paramName].Value = Int32.Parse(items[i].Trim(new char[] {' ', '\''}));
					inList += (inList != "" ? "," : "") + paramName;
				}
				// When every entry is empty, inList stays empty and the statement ends in "in ()",
				// which the server rejects, so the method throws rather than deleting nothing.
				strSQL = "Delete From resume Where personID in (" + inList + ")";
				cmd.CommandText = strSQL;
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			catch
			{
				throw(new Exception("Delete person FAILED！"));
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
			}
	}
	public void DeletePerson()
	{
		strSQL = "Delete From resume Where personID=" + PersonID.ToString();
		try
		{
			ExecuteSql (strSQL);
		}
		catch
		{
			throw(new Exception("Delete resume FAILED！"));
		}
	}
	/// <summary>
	/// Deletes only the rows that match both ids, that is one person's resume at one company.
	/// </summary>
	public static void DeleteResume (int companyId,int personId)
	{
		strSQL = "Delete From resume Where companyID=" + companyId.ToString()+" And personID="+personId.ToString();
		try
		{
			ExecuteSql (strSQL);
		}
		catch
		{
			throw(new Exception("Delete resume FAILED！"));
		}
	}
	public void DeleteResume()
	{
		strSQL = "Delete From resume Where companyID=" + CompanyID.ToString()+" And personID="+PersonID.ToString();
		try
		{
			ExecuteSql (strSQL);
		}
		catch
		{
			throw(new Exception("Delete resume FAILED！"));
		}
	}

	/// <summary>
	/// Returns every resume row with this companyID; GetCompany below runs the same query keyed on
	/// personID.
	/// </summary>
	public static 	DataSet GetPerson (int companyId)
	{
		strSQL = "SELECT * FROM resume Where companyID=" + companyId.ToString();
		
		try
		{
			return ExecuteSql4Ds(strSQL);
		}
		catch
		{
			throw(new Exception("Get all the persons FAILED!"));
		}
	}
	public static 	DataSet GetCompany (int personId)
	{
		strSQL = "SELECT * FROM resume Where personID=" + personId.ToString();
		
		try
		{
			return ExecuteSql4Ds(strSQL);
		}
		catch
		{
			throw(new Exception("Get all the companies FAILED!"));
		}
	}
}
}
