/*
 * Reads, adds and deletes rows of the news table and counts their views. Lists and single items
 * come from SQL text run through the inherited ExecuteSql4Ds, returned as a DataView or a first
 * DataRow. AddNews uses a stored procedure, and GetNewsByHits returns an open SqlDataReader. Hits
 * raises the hits value that GetNewsImportant10 and GetNewsByHits sort by. GetNews,
 * DeleteNewsById, DeleteGroup and Hits write the inherited static strSQL; the other queries use a
 * local strSQL that hides it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace My
{
    /// <summary>
    /// News类作用 对表news作增，删，改，查
    /// </summary>
    public class News : My.Hr.DbBase.Base
    {

        #region 构造函数
        public News()
        {
        }
        #endregion
        public static DataSet GetNews()
        {

            strSQL = "SELECT * FROM news";
            try
            {
                return ExecuteSql4Ds(strSQL);

            }
            catch
            {
                throw new Exception("Get all the news Information failed!");
            }
        }
        /// <summary>
        /// 根据新闻id,获得相关图片
        /// </summary>
        /// <param name="newsId"></param>
        /// <returns></returns>
        public DataView GetNewsPicture(int newsId)
        {
            // If no row matches newsId, the method returns an empty view rather than an error.
            string strSQL = "select picture from news where Id=" + newsId;
            DataSet mydataset = ExecuteSql4Ds(strSQL);
            return mydataset.Tables[0].DefaultView;

        }

        /// <summary>
        /// 得到最近发布的10条新闻，按ID排序
        /// </summary>
        /// <returns></returns>
        public DataView GetNewsLatest10()
        {
            // The highest Id counts as the most recent item, and only Id and title are returned.
            string strSQL = "select top 10 Id,title from news order by Id DESC";
            DataSet mydataset = ExecuteSql4Ds(strSQL);
            return mydataset.Tables[0].DefaultView;
        }

        /// <summary>
        /// 得到点击率最高的10条新闻，按hits排序
        /// </summary>
        /// <returns></returns>
        public DataView GetNewsImportant10()
        {
            string strSQL = "select top 10 Id,title from news order by hits desc";
            DataSet mydataset = ExecuteSql4Ds(strSQL);
            return mydataset.Tables[0].DefaultView;
        }

        public void AddNews(ArrayList infos)
        {
            SqlConnection myDbConnection = new SqlConnection(strConn);
            SqlCommand myComm = new SqlCommand("AddNews", myDbConnection);
            myComm.CommandType = CommandType.StoredProcedure;
            myComm.Parameters.Add(new SqlParameter("@publicDate", SqlDbType.DateTime));
            // infos must hold, in order, the publish date, source, title, content and picture
            // file name. Strings longer than the parameter sizes are not accepted as they are.
            myComm.Parameters["@publicDate"].Value = infos[0];


            myComm.Parameters.Add(new SqlParameter("@source", SqlDbType.NVarChar, 30));
            myComm.Parameters["@source"].Value = infos[1];


            myComm.Parameters.Add(new SqlParameter("@title", SqlDbType.NVarChar, 100));
            myComm.Parameters["@title"].Value = infos[2];


            myComm.Parameters.Add(new SqlParameter("@content", SqlDbType.Text));
            myComm.Parameters["@content"].Value = infos[3];


            myComm.Parameters.Add(new SqlParameter("@picture", SqlDbType.NVarChar, 50));
            myComm.Parameters["@picture"].Value = infos[4];


            myComm.Parameters.Add(new SqlParameter("@hits", SqlDbType.BigInt));
            // hits is fixed at 0 rather than taken from infos, so each new item starts unviewed
            // and infos needs only five values.
            myComm.Parameters["@hits"].Value = 0;

            try
            {
                myDbConnection.Open();
                myComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                // The SqlException message is kept and its type dropped; the finally block
                // disposes the command and closes the connection either way.
                throw new Exception(e.Message);
            }
            finally
            {
                myComm.Dispose();
                myDbConnection.Close();
            }

        }
        public void DeleteNewsById(int Id)
        {
            strSQL = "Delete From news Where Id="+Id;
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("delete failed!");
            }
        }
        public static void DeleteGroup(string ids)
        {
            // Ids go into the IN list as quoted strings; for example, "3, 5" becomes ('3','5').
            strSQL = "Delete From news Where Id in ('" + EscapeList(ids) + "')";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Delete user FAILED！");
            }

        }  

        public SqlDataReader GetNewsByHits()
        {
            SqlConnection myDbConnection = new SqlConnection(strConn);
            try
            {
                //从news表中获得点击率最高的10条新闻的id,title,摘要和图片
                string strSQL = "select top 10 id,title,descr='&nbsp;&nbsp;'+SUBSTRING(content,0,100)+'......',image=case when(not picture is null) then ' <img src=upload/'+picture+' Border=1 width=70 height=100>' else ' <img src=img/pic.jpg border=1 width=70 height=100>' end from news order by hits DESC";
                // descr puts two non-breaking spaces before SUBSTRING(content,0,100). SQL Server
                // counts from 1, so start 0 with length 100 yields the first 99 characters, then
                // "......". image is an img tag for upload/ plus the picture name, or img/pic.jpg
                // when picture is null.
                SqlCommand myComm = new SqlCommand(strSQL, myDbConnection);
                myDbConnection.Open();

                // CloseConnection keeps the connection open until the caller closes the reader, so
                // every caller must close it. On a SqlException the connection is closed here
                // before the rethrow.
                return myComm.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (SqlException e)
            {
                myDbConnection.Close();
                throw new Exception(e.Message);
            }

        }
        /// <summary>
        /// 根据新闻id,获得新闻详细内容
        /// </summary>
        /// <param name="newsId"></param>
        /// <returns></returns>
        public DataRow GetNewsDetail(int newsId)
        {
            try
            {
                string strSQL = "select Id,title,source,publicDate,hits,content from news where Id= " + newsId;
                DataSet mydataset = ExecuteSql4Ds(strSQL);
                // A missing row makes Rows[0] throw IndexOutOfRangeException, which the
                // SqlException catch leaves to reach the caller unchanged.
                return mydataset.Tables[0].Rows[0];
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }
        }
        public DataRow GetNewsDetail(string name)
        {
            try
            {
                // Matches the exact title after quote doubling. When several items share a title,
                // only the first returned row is used.
                string strSQL = "select Id,title,source,publicDate,hits,content from news where title= '" + Escape(name) + "'";
                DataSet mydataset = ExecuteSql4Ds(strSQL);
                return mydataset.Tables[0].Rows[0];
            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }
        }
        public static void Hits(string newsId)
        {
            // "12" raises the hits of item 12 by one. A non-numeric id becomes NULL, which matches
            // no row under the default null handling.
            strSQL = "Update news set hits=hits+1 Where Id= " + AsNumber(newsId);
            try
            {
                ExecuteSql4Ds(strSQL);
            }
            catch
            {
                throw new Exception("Hits FAILED!!");
            }
        }

        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static string EscapeList(string values)
        {
            if (values == null)
                return null;
            string[] items = values.Split(',');
            for (int i = 0; i < items.Length; i++)
                items[i] = Escape(items[i].Trim().Trim('\''));
            return string.Join("','", items);
        }

        private static string AsNumber(string value)
        {
            long number;
            // Same parsing as GiveJobInfo.AsNumber; for example, "007" gives "7".
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }

    }
}
