/*
 * Reads and updates rows of the giveJobInfo table, where each company's profile and job posting
 * sit under a companyID and a giveJobInfoID. Reads build SQL text, run it through the inherited
 * ExecuteSql4Ds and return a DataSet, the first DataRow or a table's DefaultView. The two updates
 * instead send positional ArrayList values to stored procedures over a connection built from the
 * inherited strConn. Hits raises lookTimes, the value GiveJobInfoTop10 ranks by. Some methods
 * write the inherited static strSQL shared by every caller, while others declare a local strSQL
 * that hides it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace My
{
    /// <summary>
    /// GiveJobInfo类作用 对表giveJobInfo作查，改
    /// </summary>
    public class GiveJobInfo : My.Hr.DbBase.Base
    {
        /// 构造函数
        public GiveJobInfo()
        { }


        /// <summary>
        /// Returns every row and column of giveJobInfo. Any failure is replaced by a generic
        /// exception, so the caller loses the original type and message.
        /// </summary>
        public static DataSet GetGiveJobInfo()
        {
            string strSQL = "SELECT * FROM giveJobInfo";
            try
            {
                return ExecuteSql4Ds(strSQL);

            }
            catch
            {
                throw new Exception("Get all the Information failed!");
            }
        }
        /// <summary>
        /// 获得本公司的基本信息
        /// </summary>
        /// <returns></returns>
        public DataRow GetMyBaseInfo(int companyId)
        {
            // This writes the inherited strSQL, not a local. companyId is an int, so its text is
            // digits with an optional leading minus.
            strSQL = "SELECT companyName,vocation,email,phone,address,addrNum from GiveJobInfo Where companyID=" + companyId.ToString();
            try
            {
                DataSet dataSet = ExecuteSql4Ds(strSQL);
                // Only the first matching row is returned. A company with no row makes Rows[0]
                // throw, and the bare catch reports that with the same message as a database
                // error.
                return dataSet.Tables[0].Rows[0];
            }
            catch
            {
                throw new Exception("Get information failed!");
            }
        }
        /// <summary>
        /// 获得本公司的招聘信息
        /// </summary>
        /// <returns></returns>
        public DataRow GetMyCareer(int companyId)
        {
            // This follows the pattern of GetMyBaseInfo but reads the posting columns. A company
            // with several rows yields only the first row the server returns.
            strSQL = "SELECT workPosition,giveNum,workCity,discribe,request,publicTime,lookTimes from GiveJobInfo Where companyID=" + companyId.ToString();
            try
            {
                DataSet dataSet = ExecuteSql4Ds(strSQL);
                return dataSet.Tables[0].Rows[0];
            }
            catch
            {
                throw new Exception("Get information failed!");
            }
        }
        /// <summary>
        /// 更新本公司的基本信息
        /// </summary>
        /// <returns></returns>
        public void UpdateMyBaseInfo(ArrayList infos)
        {
            #region Update the company Info to the database by store procedure
            // The infos indexing below runs before the try. A list with fewer than seven items
            // therefore throws ArgumentOutOfRangeException before any connection is opened.
            SqlConnection myDbConnection = new SqlConnection(strConn);
            SqlCommand myComm = new SqlCommand("updateCBaseInfo", myDbConnection);
            myComm.CommandType = CommandType.StoredProcedure;

            myComm.Parameters.Add(new SqlParameter("@companyID", SqlDbType.BigInt));
            // infos must hold, in order, the companyID followed by name, vocation, email, phone,
            // address and addrNum.
            myComm.Parameters["@companyID"].Value = infos[0];

            myComm.Parameters.Add(new SqlParameter("@companyName", SqlDbType.NVarChar, 50));
            myComm.Parameters["@companyName"].Value = infos[1];


            myComm.Parameters.Add(new SqlParameter("@vocation", SqlDbType.NVarChar, 50));
            myComm.Parameters["@vocation"].Value = infos[2];


            myComm.Parameters.Add(new SqlParameter("@email", SqlDbType.NVarChar, 50));
            myComm.Parameters["@email"].Value = infos[3];

            myComm.Parameters.Add(new SqlParameter("@phone", SqlDbType.NVarChar, 50));
            myComm.Parameters["@phone"].Value = infos[4];

            myComm.Parameters.Add(new SqlParameter("@address", SqlDbType.NVarChar, 50));
            myComm.Parameters["@address"].Value = infos[5];

            myComm.Parameters.Add(new SqlParameter("@addrNum", SqlDbType.NVarChar, 50));
            myComm.Parameters["@addrNum"].Value = infos[6];

            // Only SqlException is rewrapped; the message is kept but the type is not. The finally
            // block disposes the command and closes the connection whether or not the call
            // succeeded.
            try
            {
                myDbConnection.Open();
                myComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                myComm.Dispose();
                myDbConnection.Close();
            }
            #endregion

        }
        /// <summary>
        /// 更新本公司的招聘信息
        /// </summary>
        /// <returns></returns>
        public void UpdateMyCareer(ArrayList infos)
        {

            #region Update the company  to the database by store procedure
            SqlConnection myDbConnection = new SqlConnection(strConn);
            SqlCommand myComm = new SqlCommand("updateCCareer", myDbConnection);
            myComm.CommandType = CommandType.StoredProcedure;
            myComm.Parameters.Add(new SqlParameter("@companyID", SqlDbType.BigInt));
            // infos must hold, in order, the companyID, position, number wanted, city,
            // description, requirements, publish time and view count.
            myComm.Parameters["@companyID"].Value = infos[0];
            myComm.Parameters.Add(new SqlParameter("@workPosition", SqlDbType.NVarChar, 50));
            myComm.Parameters["@workPosition"].Value = infos[1];


            // giveNum is sent as text of up to 50 characters, not as a number, so a count of 3
            // reaches the procedure as "3".
            myComm.Parameters.Add(new SqlParameter("@giveNum", SqlDbType.NVarChar, 50));
            myComm.Parameters["@giveNum"].Value = infos[2];


            myComm.Parameters.Add(new SqlParameter("@workCity", SqlDbType.NVarChar, 50));
            myComm.Parameters["@workCity"].Value = infos[3];

            myComm.Parameters.Add(new SqlParameter("@discribe", SqlDbType.Text));
            myComm.Parameters["@discribe"].Value = infos[4];

            myComm.Parameters.Add(new SqlParameter("@request", SqlDbType.Text));
            myComm.Parameters["@request"].Value = infos[5];

            myComm.Parameters.Add(new SqlParameter("@publicTime", SqlDbType.DateTime));
            myComm.Parameters["@publicTime"].Value = infos[6];

            myComm.Parameters.Add(new SqlParameter("@lookTimes", SqlDbType.BigInt));
            myComm.Parameters["@lookTimes"].Value = infos[7];

            try
            {
                myDbConnection.Open();
                myComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                myComm.Dispose();
                myDbConnection.Close();
            }
            #endregion
        }

        public DataView GiveJobInfoTop10()
        {
            // Returns the ten most viewed postings, highest lookTimes first. The query leaves the
            // order of equal counts to the server.
            string strSQL = "select top 10 giveJobInfoID,companyName,vocation,workPosition from giveJobInfo order by lookTimes DESC";
            DataSet mydataset = ExecuteSql4Ds(strSQL);
            return mydataset.Tables[0].DefaultView;
        }
        /// <summary>
        /// 获得近期发布招聘信息的公司
        /// </summary>
        /// <returns></returns>
        public DataView GetNewInfo10()
        {
            // A larger giveJobInfoID counts as a newer posting, so the ten highest ids come first.
            string strSQL = "select top 10 giveJobInfoID,companyName,vocation,workPosition from giveJobInfo order by giveJobInfoID desc";
            DataSet mydataset = ExecuteSql4Ds(strSQL);
            return mydataset.Tables[0].DefaultView;
        }

        public DataRow GetInfoDetail(string companyID)
        {
            try
            {
                // The string id passes through AsNumber, so "42" becomes 42 and "abc" becomes the
                // literal NULL. A missing row makes Rows[0] throw IndexOutOfRangeException, which
                // the SqlException catch does not take, so it reaches the caller unchanged.
                string strSQL = "select * from giveJobInfo where giveJobInfo.companyID=" + AsNumber(companyID);
                DataSet mydataset = ExecuteSql4Ds(strSQL);
                return mydataset.Tables[0].Rows[0];
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }
        }


        public static void Hits(string giveJobInfoID)
        {
            // Adds one to lookTimes for one posting. A non-numeric id becomes NULL, and under the
            // default null handling that matches no row.
            strSQL = "Update giveJobInfo set lookTimes=lookTimes+1 Where giveJobInfoID= " + AsNumber(giveJobInfoID);
            try
            {
                ExecuteSql4Ds(strSQL);
            }
            catch
            {
                throw new Exception("Hits FAILED!!");
            }
        }

        /// <summary>
        /// 企业的搜索条件
        /// </summary>
        /// <param name="Msg"></param>
        /// <returns></returns>
        public static DataSet SearchCompanyInfo(string Msg)
        {
            string strSQL;
            // Only single quotes are doubled, so O'Neil becomes O''Neil, while % and _ keep their
            // LIKE wildcard meaning. A null Msg leaves '%%' in each test, which matches any
            // non-null value.
            string text = Msg == null ? null : Msg.Replace("'", "''");
            // A row is returned when any one of the four columns contains the text. For example,
            // "Java" matches a Java position or a request that mentions Java.
            strSQL = "select * from giveJobInfo where companyName like '%" + text + "%' or workPosition like '%" + text + "%' or workCity like '%" + text + "%' or request like '%" + text + "%' ";
            return ExecuteSql4Ds(strSQL);

        }

        /// <summary>
        /// Parses the text as a long and prints it back, so " 42 " gives "42" and "-7" stays "-7".
        /// Null, empty, non-numeric or out-of-range text becomes the SQL keyword NULL.
        /// </summary>
        private static string AsNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }

    }
}
