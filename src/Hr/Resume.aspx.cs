/*
 * Lets a logged-in person view and save their resume (education, strengths, experience,
 * introduction) through GetJobInfo, keyed by the session UserId. The first request fills the four
 * boxes; Show reloads from the database, Reset blanks them, and Replay sends them back. Load and
 * save failures redirect to Error.aspx.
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
	/// Resume 的摘要说明。
	/// </summary>
	public class Resume : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tb_Education;
		protected System.Web.UI.WebControls.TextBox tb_Strong;
		protected System.Web.UI.WebControls.TextBox tb_Experience;
		protected System.Web.UI.WebControls.TextBox tb_Introduction;

		protected System.Web.UI.WebControls.Button btn_Replay;
		protected System.Web.UI.WebControls.Button btn_Reset;
		protected System.Web.UI.WebControls.Button btn_Show;

    /// <summary>
    /// One data access object per request.
    /// </summary>
    My.GetJobInfo myInfo=new My.GetJobInfo();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip the load so the submitted text stays in the boxes.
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
			// Throws when the session has no UserId, which the first-load catch turns into a
			// redirect.
			DataRow dr=myInfo.GetMyResume(Int32.Parse(Session["UserId"].ToString()));
			tb_Education.Text=dr["education"].ToString();
			tb_Strong.Text=dr["strong"].ToString();
      tb_Experience.Text=dr["experience"].ToString();
      tb_Introduction.Text=dr["introduction"].ToString();
		}

		private void btn_Replay_Click(object sender, System.EventArgs e)
		{
			ArrayList infos=new ArrayList();
			// Positional list: person ID first, then the four trimmed boxes in display order.
			infos.Add(Int32.Parse(Session["UserId"].ToString()));
			infos.Add(tb_Education.Text.Trim());
      infos.Add(tb_Strong.Text.Trim());
      infos.Add(tb_Experience.Text.Trim());
      infos.Add(tb_Introduction.Text.Trim());

			try
			{
				myInfo.UpdateMyResume(infos);
			}
			catch
			{
				Response.Redirect("Error.aspx");
			}

		}

		private void btn_Reset_Click(object sender, System.EventArgs e)
		{
			// Blanks the boxes only; the saved resume is unchanged until Replay.
			tb_Education.Text="";
			tb_Strong.Text="";
			tb_Experience.Text="";
			tb_Introduction.Text="";
		}

		private void btn_Show_Click(object sender, System.EventArgs e)
		{
			ShowInfo();
		}
	}
}
