/*
 * Lets a logged-in person view and save their job-seeking entry through GetJobInfo, keyed by the
 * user ID stored in session at login. The first request fills the boxes; Show reloads from the
 * database, Reset only empties the boxes, and Replay sends the fields back. Any failure while
 * loading or saving redirects to Error.aspx.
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
	/// Career 的摘要说明。
	/// </summary>
	public class Career : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tb_Type;
		protected System.Web.UI.WebControls.TextBox tb_WorkPosition;
		protected System.Web.UI.WebControls.TextBox tb_WorkCity;
		protected System.Web.UI.WebControls.TextBox tb_Wage;
		protected System.Web.UI.WebControls.TextBox tb_Other;
		protected System.Web.UI.WebControls.TextBox tb_PublicTime;
		protected System.Web.UI.WebControls.TextBox tb_LookTimes;

		protected System.Web.UI.WebControls.Button btn_Replay;
		protected System.Web.UI.WebControls.Button btn_Reset;
		protected System.Web.UI.WebControls.Button btn_Show;

    /// <summary>
    /// One instance per page request, shared by the load and save paths.
    /// </summary>
    My.GetJobInfo myInfo=new My.GetJobInfo();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first GET fills the boxes, so postbacks keep what the user typed.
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
			// A missing session UserId throws here, which the first-load catch turns into a
			// redirect.
			DataRow dr=myInfo.GetMyCareer(Int32.Parse(Session["UserId"].ToString()));
			tb_Type.Text=dr["type"].ToString();
			tb_WorkPosition.Text=dr["workPosition"].ToString();
      tb_WorkCity.Text=dr["workCity"].ToString();
      tb_Wage.Text=dr["wage"].ToString();
      tb_Other.Text=dr["other"].ToString();
      tb_PublicTime.Text=dr["publicTime"].ToString();
      tb_LookTimes.Text=dr["lookTimes"].ToString();
		}

		private void btn_Replay_Click(object sender, System.EventArgs e)
		{
			// Positional list: user ID, five trimmed field values, the current time as publish
			// time, then the view count.
			ArrayList infos=new ArrayList();
			infos.Add(Int32.Parse(Session["UserId"].ToString()));
			infos.Add(tb_Type.Text.Trim());
      infos.Add(tb_WorkPosition.Text.Trim());
      infos.Add(tb_WorkCity.Text.Trim());
      infos.Add(tb_Wage.Text.Trim());
      infos.Add(tb_Other.Text.Trim());
			// Every save restamps the publish time.
			infos.Add(DateTime.Now);
			infos.Add(0);//浏览量初始化为0

			try
			{
				myInfo.UpdateMyCareer(infos);
			}
			catch
			{
				Response.Redirect("Error.aspx");
			}

		}

		private void btn_Reset_Click(object sender, System.EventArgs e)
		{
			// Clears the boxes only; nothing is written until Replay.
			tb_Type.Text="";
			tb_WorkPosition.Text="";
			tb_WorkCity.Text="";
			tb_Wage.Text="";
			tb_Other.Text="";
      tb_PublicTime.Text="";
			tb_LookTimes.Text="";
		}

		private void btn_Show_Click(object sender, System.EventArgs e)
		{
			ShowInfo();
		}
	}
}
