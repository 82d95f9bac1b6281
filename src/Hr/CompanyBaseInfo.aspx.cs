/*
 * Lets a logged-in company view and save its base details (name, trade, contact and address)
 * through GiveJobInfo, keyed by the session UserId set at login. The first request fills the
 * boxes, Show reloads and discards unsaved edits, Reset only blanks the boxes, and Replay writes
 * them back. Load or save failures redirect to Error.aspx.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using My;

namespace Hr
{
	/// <summary>
	/// CompanyBaseInfo 的摘要说明。
	/// </summary>
	public class CompanyBaseInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tb_CompanyName;
		protected System.Web.UI.WebControls.TextBox tb_Vocation;
		protected System.Web.UI.WebControls.TextBox tb_Email;
		protected System.Web.UI.WebControls.TextBox tb_Phone;
		protected System.Web.UI.WebControls.TextBox tb_Address;
		protected System.Web.UI.WebControls.TextBox tb_AddrNum;

		protected System.Web.UI.WebControls.Button btn_Replay;
		protected System.Web.UI.WebControls.Button btn_Reset;
		protected System.Web.UI.WebControls.Button btn_Show;

    /// <summary>
    /// Data access object created per request.
    /// </summary>
    My.GiveJobInfo myInfo=new My.GiveJobInfo();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip the reload so typed values survive until a button handler runs.
			if(!this.Page.IsPostBack)
			{
				try
				{
					ShowInfo();
				}
				catch
				{
					Response.Redirect("Error.aspx");
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btn_Replay.Click += new System.EventHandler(this.btn_Replay_Click);
			this.btn_Reset.Click += new System.EventHandler(this.btn_Reset_Click);
			this.btn_Show.Click += new System.EventHandler(this.btn_Show_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ShowInfo()
		{
			
			// A missing or non-numeric session UserId throws here and ends in the Error.aspx
			// redirect.
			DataRow dr=myInfo.GetMyBaseInfo(Int32.Parse(Session["UserId"].ToString()));
			tb_CompanyName.Text=dr["CompanyName"].ToString();
      tb_Vocation.Text=dr["vocation"].ToString();
      tb_Email.Text=dr["email"].ToString();
      tb_Phone.Text=dr["phone"].ToString();
      tb_Address.Text=dr["address"].ToString();
      tb_AddrNum.Text=dr["addrNum"].ToString();
		}

		private void btn_Replay_Click(object sender, System.EventArgs e)
		{
			// Positional list: user ID first, then the six trimmed boxes in the same order
			// ShowInfo fills them.
			ArrayList infos=new ArrayList();
			infos.Add(Int32.Parse(Session["UserId"].ToString()));
			infos.Add(tb_CompanyName.Text.Trim());
      infos.Add(tb_Vocation.Text.Trim());
      infos.Add(tb_Email.Text.Trim());
      infos.Add(tb_Phone.Text.Trim());
			infos.Add(tb_Address.Text.Trim());
			infos.Add(tb_AddrNum.Text.Trim());

			try
			{
				myInfo.UpdateMyBaseInfo(infos);
			}
			catch
			{
				Response.Redirect("Error.aspx");
			}
		}

		/// <summary>
		/// Blanks the boxes only; the stored record is untouched until Replay.
		/// </summary>
		private void btn_Reset_Click(object sender, System.EventArgs e)
		{
			tb_CompanyName.Text="";
			tb_Vocation.Text="";
			tb_Email.Text="";
			tb_Phone.Text="";
			tb_Address.Text="";
			tb_AddrNum.Text="";
		}

		private void btn_Show_Click(object sender, System.EventArgs e)
		{
			ShowInfo();
		}
	}


}
