/*
 * Logs a person or company in, or registers one and then logs it in, choosing the account table by
 * the radio list. On success it stores the name and account ID in session and redirects to that
 * kind's base-info page; otherwise it shows a message on the page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Hr
{
	/// <summary>
	/// 起始页：个人或企业用户登录、注册，登录后Session["UserName"]为用户名，
	/// Session["UserId"]为personID或companyID
	/// </summary>
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RadioButtonList rbl_Kind;
		protected System.Web.UI.WebControls.TextBox tb_Name;
		protected System.Web.UI.WebControls.TextBox tb_Password;
		protected System.Web.UI.WebControls.TextBox tb_Mail;
		protected System.Web.UI.WebControls.Button btn_Login;
		protected System.Web.UI.WebControls.Button btn_Register;
		protected System.Web.UI.WebControls.Label lblInfo;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.btn_Login.Click += new System.EventHandler(this.btn_Login_Click);
			this.btn_Register.Click += new System.EventHandler(this.btn_Register_Click);
		}
		#endregion

		private void btn_Login_Click(object sender, System.EventArgs e)
		{
			LogIn(tb_Name.Text.Trim(), tb_Password.Text);
		}

		private void btn_Register_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any value other than Company registers a person.
				if (rbl_Kind.SelectedValue == "Company")
					My.Hr.Company.Add(tb_Name.Text.Trim(), tb_Password.Text, tb_Mail.Text.Trim());
				else
					My.Hr.Person.Add(tb_Name.Text.Trim(), tb_Password.Text, tb_Mail.Text.Trim());
			}
			catch (Exception ex)
			{
				// Registration errors, such as a taken name, are shown and no login is attempted.
				lblInfo.Text = ex.Message;
				return;
			}
			LogIn(tb_Name.Text.Trim(), tb_Password.Text);
		}

		private void LogIn(string name, string password)
		{
			if (rbl_Kind.SelectedValue == "Company")
			{
				My.Hr.Company company = new My.Hr.Company();
				company.Name = name;
				company.Password = password;
				// A company needs both a matching login and a successful GetUserInfo before the
				// session is set.
				if (company.Login() && company.GetUserInfo())
				{
					Session["UserName"] = company.Name;
					Session["UserId"] = company.ID;
					// Redirect ends the request, so the failure text below is reached only when
					// login does not succeed.
					Response.Redirect("CompanyBaseInfo.aspx");
				}
			}
			else
			{
				My.Hr.Person person = new My.Hr.Person();
				person.Name = name;
				person.Password = password;
				if (person.Login())
				{
					Session["UserName"] = person.Name;
					Session["UserId"] = person.ID;
					Response.Redirect("PersonBaseInfo.aspx");
				}
			}
			lblInfo.Text = "Login failed!";
		}
	}
}
