/*
 * Manages rows of the company table: registration, login, password and mail changes, deletion,
 * lookups and a supervisor check. Most operations come in two forms: an instance method that reads
 * the Name, Password and Mail properties, and a static method that takes them as arguments. Both
 * forms build the same SQL with Escape or EscapeList and run it through the inherited ExecuteSql
 * or ExecuteSql4Value. Every place that stores or compares a password uses Functions.Encrypt with
 * 1 as its second argument, so the stored and compared forms agree. Each method that runs SQL
 * writes the inherited static strSQL.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace My.Hr
{
	/// <summary>
	/// 公司用户登录
	/// 注册用户
	/// 获得用户信息
	/// 删除用户
	/// 修改用户信息
	/// </summary>
    public class Company:My.Hr.DbBase.Base
	{
        /// <summary>
        /// These back Password and Mail. Password holds the value before Functions.Encrypt, which
        /// each SQL-building method applies itself.
        /// </summary>
        string m_Password, m_Mail;

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }
        public string Mail
        {
            get { return m_Mail; }
            set { m_Mail = value; }
        }
		public Company()
		{}
        /// <summary>
        /// 增加企业
        /// </summary>
        public void Add()
        {
            // A duplicate name is refused before anything is written. IsExist treats any failure
            // of its query as "not registered"; the table's unique Name then refuses the insert.
            if (IsExist())
                throw new Exception("This name was registered!");
            int id;
            #region add company info
            // The password is stored only in its Functions.Encrypt form. Name and mail have their
            // quotes doubled, so O'Brien arrives in the table as O'Brien.
            strSQL = "Insert into company (Name,Password,Mail) Values('" + Escape(Name) + "','" + Functions.Encrypt(Password, 1) + "','" + Escape(Mail) + "')";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Register FAILED!");
            }            
            #endregion
            #region get Id
            // The new id is that of the row inserted just above, found by its unique Name.
            strSQL ="Select companyID From company Where Name='" + Escape(Name) + "'";
            try
            {
                id = ExecuteSql4Value(strSQL);               
            }
            catch
            {
                throw new Exception("Register FAILED!");
            }
            #endregion
            #region add giveJobInfo
            // companyID is written as a quoted string such as '17'. Each of the three steps is its
            // own statement, so if this insert throws, the company row from the first step stays.
            strSQL = "Insert into giveJobInfo (companyID) Values('" + id.ToString() + "')";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Register FAILED!");
            }
            #endregion

        }

        /// <summary>
        /// Static form of Add with the same three steps, taking name, password and mail as
        /// arguments instead of properties.
        /// </summary>
        public static void Add(string name, string password, string mail)
        {
            if (IsExist(name))
                throw new Exception("This name was registered!");
            int id;
            #region add company info
            strSQL = "Insert into company (Name,Password,Mail) Values('" + Escape(name) + "','" + Functions.Encrypt(password, 1) + "','" + Escape(mail) + "')";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Register FAILED!");
            }
            #endregion
            #region get Id
            strSQL = "Select companyID From company Where Name='" + Escape(name) + "'";
            try
            {
                id = ExecuteSql4Value(strSQL);
            }
            catch
            {
                throw new Exception("Register FAILED!");
            }
            #endregion
            #region add giveJobInfo
            strSQL = "Insert into giveJobInfo (companyID) Values('" + id.ToString() + "')";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Register FAILED!");
            }
            #endregion
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="newPassword">使用之前请赋值Name、Password等于旧密码的属性值</param>
        public void ChangePassword(string newPassword)
        {
            // The row must match both the name and the encrypted old password. A wrong old
            // password leaves the where clause matching no row, so nothing changes.
            strSQL = "Update company Set Password='" + Functions.Encrypt(newPassword, 1) + "' Where Name='" + Escape(Name) + "' And Password='" + Functions.Encrypt(Password, 1) + "'";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Change password FAILED!");
            }
            
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="name">用户名</param>
        /// <param name="oldPassword">原密码</param>
        /// <param name="newPassword">新密码</param>
        public static void ChangePassword(string name, string oldPassword, string newPassword)
        {
            strSQL = "Update company Set Password='" + Functions.Encrypt(newPassword, 1) + "' Where Name='" + Escape(name) + "' And Password='" + Functions.Encrypt(oldPassword, 1) + "'";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Change password FAILED!");
            }

        }
        /// <summary>
        /// 查找用户
        /// </summary>
        /// <returns>能取到Id,return true,取不到Id,return false</returns>
        public bool Check()
        {
            // Returns true when ExecuteSql4Value completes for the name and mail pair, and false
            // on any exception, so a database failure also reads as false.
            strSQL = "Select companyID from company Where Name='" + Escape(Name) + "' And Mail='" + Escape(Mail) + "'";
            try
            {
                ExecuteSql4Value(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool Check(string name, string mail)
        {
            strSQL = "Select companyID from company Where Name='" + Escape(name) + "' And Mail='" + Escape(mail) + "'";
            try
            {
                ExecuteSql4Value(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="id"></param>
        public static void Delete(int id)
        {
            // id is an int, so its text is only digits and an optional minus sign.
            strSQL = "Delete From company Where companyID=" + id;
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Delete user FAILED！");
            }
        }
        /// <summary>
        /// 删除用户，用之前先给Name属性赋值
        /// </summary>
        public void Delete()
        {
            // Deletes every row whose Name equals the property after quote doubling.
            strSQL = "Delete From company Where Name='" + Escape(Name) + "'";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Delete user FAILED！");
            }
        }
        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="name"></param>
        public static void Delete(string name)
        {
            strSQL = "Delete From company Where Name='" + Escape(name) + "'";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Delete user FAILED！");
            }
        }
        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="names">如，names="1,3,4,5",则删除用户名为1,3,4,5的用户</param>
        public static void DeleteGroup(string names)
        {
            // EscapeList turns "a, 'b',c" into a','b','c, and the surrounding quotes complete it
            // as ('a','b','c'). Names that don't exist simply match no row.
            strSQL = "Delete From company Where Name in ('" + EscapeList(names) + "')";
            try
            {
                ExecuteSql(strSQL);
            }
            catch
            {
                throw new Exception("Delete user FAILED！");
            }

        }       
        /// <summary>
        /// 用户是否已存在
        /// </summary>
        /// <returns>存在，return true</returns>
        public bool IsExist()
        {
            strSQL = "Select companyID from company Where Name='" + Escape(Name) + "'";
            try
            {
                ExecuteSql4Value(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Static counterpart of IsExist, used by the static Add before it inserts.
        /// </summary>
        public static bool IsExist(string name)
        {
            strSQL = "Select companyID from company Where Name='" + Escape(name) + "'";
            try
            {
                ExecuteSql4Value(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 判断用户是否是管理者
        /// </summary>
        /// <returns></returns>
        public bool IsSupervisor()
        {
            // Manager is a comma-separated list of names in the application settings. Names are
            // compared exactly and untrimmed, so with "admin, boss" the name "boss" does not match
            // the entry " boss". A missing setting leaves manName null, and Split throws
            // NullReferenceException.
            string manName = ConfigurationSettings.AppSettings["Manager"];
            string[] manager = manName.Split(new char[] { ',' });
            for (int i = 0; i < manager.Length; i++)
            {
                if (this.Name == manager[i])
                    return true;
            }
            return false;
        }
        public static bool IsSupervisor(string name)
        {
            string manName = ConfigurationSettings.AppSettings["Manager"];
            string[] manager = manName.Split(new char[] { ',' });
            for (int i = 0; i < manager.Length; i++)
            {
                if (name == manager[i])
                    return true;
            }
            return false;
        }

        public string GetPassword()
        {
            // Builds a 32-digit replacement password from cryptographic random bytes, stores its
            // encrypted form for Name and returns the plain digits.
            RandomNumberGenerator rd = RandomNumberGenerator.Create();
            byte[] buffer = new byte[1];
            StringBuilder newPassword = new StringBuilder();
            for (int i = 0; i < 32; i++)
            {
                // Bytes 252 to 255 are drawn again, leaving 252 accepted values, 28 per remainder.
                // buffer[0] % 9 then gives each digit 0 to 8 with equal chance; for example, 200 %
                // 9 = 2. The digit 9 never appears.
                do
                    rd.GetBytes(buffer);
                while (buffer[0] >= 252);
                newPassword.Append((buffer[0] % 9).ToString());
            }
            string temp = newPassword.ToString();
            string tempEncrypt = Functions.Encrypt(temp, 1);
            strSQL = "Update company Set Password = '" + tempEncrypt + "' Where Name='" + Escape(Name) + "'";
            try
            {
                ExecuteSql(strSQL);
                return temp;
            }
            catch
            {
                throw new Exception("Get Password FAILED");
            }

        }

        /// <summary>
        /// Same generation and storage as the instance form, for the given name.
        /// </summary>
        public static string GetPassword(string name)
        {
            RandomNumberGenerator rd = RandomNumberGenerator.Create();
            byte[] buffer = new byte[1];
            StringBuilder newPassword = new StringBuilder();
            for (int i = 0; i < 32; i++)
            {
                do
                    rd.GetBytes(buffer);
                while (buffer[0] >= 252);
                newPassword.Append((buffer[0] % 9).ToString());
            }
            string temp = newPassword.ToString();
            string tempEncrypt = Functions.Encrypt(temp, 1);
            strSQL = "Update company Set Password = '" + tempEncrypt + "' Where Name='" + Escape(name) + "'";
            try
            {
                ExecuteSql(strSQL);
                return temp;
            }
            catch
            {
                throw new Exception("Get Password FAILED");
            }

        }
		/// <summary>
		/// 登录
		/// </summary>
        /// <returns></returns>
        public bool Login()
        {
            // Succeeds when ExecuteSql4Value returns for the name and encrypted password. Any
            // exception, a failed connection included, gives false instead of an error.
            strSQL = "Select companyID from company Where Name='" + Escape(Name) + "' And Password='" + Functions.Encrypt(Password, 1) + "'";
            try
            {
                ExecuteSql4Value(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool Login(string name,string password)
        {
            strSQL = "Select companyID from company Where Name='" + Escape(name) + "' And Password='" + Functions.Encrypt(password, 1) + "'";
            try
            {
                ExecuteSql4Value(strSQL);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            // Changes only Mail, and only where both the name and the encrypted password match.
            // Exceptions are rethrown, so the method never returns false; it returns true once
            // ExecuteSql returns.
            strSQL = "Update company Set Mail='" + Escape(Mail) + "' Where Name='" + Escape(Name) + "' And Password='" + Functions.Encrypt(Password, 1) + "'";
            try
            {
                ExecuteSql(strSQL);
                return true;
            }
            catch
            {
                throw new Exception("Update failed!");
            }
        }

        public static bool Update(string mail,string name,string password)
        {
            // The argument order is mail, name, password, unlike the name-first order of the other
            // static methods.
            strSQL = "Update company Set Mail='" + Escape(mail) + "' Where Name='" + Escape(name) + "' And Password='" + Functions.Encrypt(password, 1) + "'";
            try
            {
                ExecuteSql(strSQL);
                return true;
            }
            catch
            {
                throw new Exception("Update failed!");
            }
        }
        /// <summary>
        /// 获得所有的公司
        /// </summary>
        /// <returns></returns>
        public static DataSet GetUsers()
        {
            // Every column of company is returned, the stored Password values among them.
            strSQL = "SELECT * FROM company";
            try
            {
                return My.Hr.DbBase.Base.ExecuteSql4Ds(strSQL);
            }
            catch
            {
                throw new Exception("Get all the Users Information failed!");
            }
        }
        /// <summary>
        /// 获得本公司的基本信息，使用前请先给Name属性赋值
        /// </summary>
        /// <returns>获取到，return true,获取不到，return false</returns>
        public bool GetUserInfo()
        {
            strSQL = "Select * from company Where Name='" + Escape(Name) + "'";
            // Open sits outside the try, so a connection failure surfaces as a raw SqlException.
            // The finally below closes the connection on every later path.
            SqlConnection mysqlconn = new SqlConnection(strConn);
            mysqlconn.Open();
            SqlCommand mysqlcmd = new SqlCommand(strSQL, mysqlconn);
            try
            {
                mysqlcmd.ExecuteNonQuery();

                SqlDataReader reader = mysqlcmd.ExecuteReader();
                if (reader.Read())
                {
                    // Columns are read by position: column 0 must be an int id and column 3 the
                    // mail string. A change to the company table's column order breaks these
                    // reads.
                    this.ID = reader.GetInt32(0);
                    this.Mail = reader.GetString(3);
                    
                    return true;
                }
                // If no row matches, the method returns false and leaves ID and Mail untouched.
                return false;

            }
            catch (SqlException e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                mysqlcmd.Dispose();
                mysqlconn.Close();
            }

        }

        public static DataSet GetCompanyStore(int CompanyId)
        {
            // Reads the CompanyStoreV view for one company. The int id keeps the text number-only.
            strSQL = "Select * from CompanyStoreV Where CompanyId=" + CompanyId.ToString();
            try
            {
                return My.Hr.DbBase.Base.ExecuteSql4Ds(strSQL);
            }
            catch
            {
                throw new Exception("Get Company store failed!");
            }
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its '…' literal; for example, O'Brien
        /// becomes O''Brien. Null stays null, and concatenation writes it as nothing.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits on commas, then trims spaces and single quotes from each item before escaping it.
        /// The items are joined with ',' so the caller's outer quotes finish the list; for example,
        /// "1, '3'" gives 1','3. A null list stays null.
        /// </summary>
        private static string EscapeList(string values)
        {
            if (values == null)
                return null;
            string[] items = values.Split(',');
            for (int i = 0; i < items.Length; i++)
                items[i] = Escape(items[i].Trim().Trim('\''));
            return string.Join("','", items);
        }
    }
}
