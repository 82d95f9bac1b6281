/*
 * Lets a logged-in company view and republish a job posting through GiveJobInfo's career methods,
 * keyed by the session UserId. The first request fills position, head count, city, description,
 * requirements, publish time and view count; Show reloads, Reset blanks the boxes, and Replay
 * sends the edited fields. Loading errors redirect to Error.aspx.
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
	/// CompanyJob 的摘要说明。
	/// </summary>
	public class CompanyJob : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tb_WorkPosition;
		protected System.Web.UI.WebControls.TextBox tb_GiveNum;
		protected System.Web.UI.WebControls.TextBox tb_WorkCity;
		protected System.Web.UI.WebControls.TextBox tb_Discribe;
		protected System.Web.UI.WebControls.TextBox tb_Request;
    protected System.Web.UI.WebControls.TextBox tb_PublicTime;
    protected System.Web.UI.WebControls.TextBox tb_LookTimes;

		protected System.Web.UI.WebControls.Button btn_Replay;
		protected System.Web.UI.WebControls.Button btn_Reset;
		protected System.Web.UI.WebControls.Button btn_Show;

    My.GiveJobInfo myInfo=new My.GiveJobInfo();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request loads data; postbacks keep the boxes as submitted.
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
			// Session UserId holds the company's ID after a company login.
			DataRow dr=myInfo.GetMyCareer(Int32.Parse(Session["UserId"].ToString()));
			tb_WorkPosition.Text=dr["workPosition"].ToString();
			tb_GiveNum.Text=dr["giveNum"].ToString();
      tb_WorkCity.Text=dr["workCity"].ToString();
      tb_Discribe.Text=dr["discribe"].ToString();
      tb_Request.Text=dr["request"].ToString();
      tb_PublicTime.Text=dr["publicTime"].ToString();
      tb_LookTimes.Text=dr["lookTimes"].ToString();
		}

		private void btn_Replay_Click(object sender, System.EventArgs e)
		{
			// Positional list: company ID, five trimmed boxes, then the current time as publish
			// time and a view count.
			ArrayList infos=new ArrayList();
			infos.Add(Int32.Parse(Session["UserId"].ToString()));
			infos.Add(tb_WorkPosition.Text.Trim());
			infos.Add(tb_GiveNum.Text.Trim());
      infos.Add(tb_WorkCity.Text.Trim());
      infos.Add(tb_Discribe.Text.Trim());
      infos.Add(tb_Request.Text.Trim());
			// Each save stamps the current time as the publish time.
			infos.Add(DateTime.Now);
			infos.Add(0);//浏览量初始化为0

				myInfo.UpdateMyCareer(infos);

		}

		/// <summary>
		/// Clears publish time and view count too, though Replay never reads those two boxes.
		/// </summary>
		private void btn_Reset_Click(object sender, System.EventArgs e)
		{
			tb_WorkPosition.Text="";
			tb_GiveNum.Text="";
			tb_WorkCity.Text="";
			tb_Discribe.Text="";
			tb_Request.Text="";
      tb_PublicTime.Text="";
			tb_LookTimes.Text="";
		}

		private void btn_Show_Click(object sender, System.EventArgs e)
		{
			ShowInfo();
		}
	}
}
