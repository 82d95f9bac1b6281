/*
 * Shows one company's profile and job posting, chosen by the companyID query value, and lets the
 * signed-in user apply to it. The id is copied into ViewState on the first load, so the reply
 * postback reads it from page state. ShowInfo fills the labels from the company's base and career
 * rows. The reply handler fetches those rows again, together with the user's own rows keyed by
 * Session UserId, and passes a fixed-order list to My.Hr.Resume.Add.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Hr
{
	public class ShowCompany : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label tb_CompanyName;
		protected System.Web.UI.WebControls.Label tb_Vocation;
		protected System.Web.UI.WebControls.Label tb_Email;
		protected System.Web.UI.WebControls.Label tb_Phone;
		protected System.Web.UI.WebControls.Label tb_Address;
		protected System.Web.UI.WebControls.Label tb_AddrNum;
		protected System.Web.UI.WebControls.Label tb_WorkPosition;
		protected System.Web.UI.WebControls.Label tb_GiveNum;
		protected System.Web.UI.WebControls.Label tb_WorkCity;
		protected System.Web.UI.WebControls.Label tb_Discribe;
		protected System.Web.UI.WebControls.Label tb_Request;
		protected System.Web.UI.WebControls.Label tb_PublicTime;
		protected System.Web.UI.WebControls.Label tb_LookTimes;
		protected System.Web.UI.WebControls.Button btn_Replay;
		protected System.Web.UI.WebControls.Label tb_Replay;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				ViewState["companyID"]=Request.QueryString["companyID"];
				ShowInfo();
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// One instance serves both the initial display and the reply, and it is created anew for
		/// each request.
		/// </summary>
		My.GiveJobInfo myInfo=new My.GiveJobInfo();

		private void ShowInfo()
		{
			// There is no try here, so a missing or non-numeric companyID makes the parse throw
			// and the request fails.
			DataRow row=myInfo.GetMyBaseInfo(int.Parse(ViewState["companyID"].ToString()));
			tb_CompanyName.Text=row["CompanyName"].ToString();
			tb_Vocation.Text=row["vocation"].ToString();
			tb_Email.Text=row["email"].ToString();
			tb_Phone.Text=row["phone"].ToString();
			tb_Address.Text=row["address"].ToString();
			tb_AddrNum.Text=row["addrNum"].ToString();
			
			DataRow career=myInfo.GetMyCareer(int.Parse(ViewState["companyID"].ToString()));
			tb_WorkPosition.Text=career["workPosition"].ToString();
			tb_GiveNum.Text=career["giveNum"].ToString();
			tb_WorkCity.Text=career["workCity"].ToString();
			tb_Discribe.Text=career["discribe"].ToString();
			tb_Request.Text=career["request"].ToString();
			tb_PublicTime.Text=career["publicTime"].ToString();
			tb_LookTimes.Text=career["lookTimes"].ToString();
		}

		private void btn_Replay_Click(object sender, System.EventArgs e)
		{
			My.GetJobInfo personInfo=new My.GetJobInfo();
			
			try
			{
				DataRow companyBase=myInfo.GetMyBaseInfo(int.Parse(ViewState["companyID"].ToString()));
				DataRow companyCareer=myInfo.GetMyCareer(int.Parse(ViewState["companyID"].ToString()));
				DataRow personBase=personInfo.GetMyBaseInfo(int.Parse(Session["UserId"].ToString()));
				DataRow personCareer=personInfo.GetMyCareer(int.Parse(Session["UserId"].ToString()));

				// Entries are positional: user id, company id, applicant name, company name, the
				// posting's workPosition, then the applicant's own workPosition. Reordering them
				// changes what Add receives in each slot.
				ArrayList infos=new ArrayList();
				infos.Add(int.Parse(Session["UserId"].ToString()));
				infos.Add(int.Parse(ViewState["companyID"].ToString()));
				infos.Add(personBase["name"].ToString());
				infos.Add(companyBase["CompanyName"].ToString());
				infos.Add(companyCareer["workPosition"].ToString());
				infos.Add(personCareer["workPosition"].ToString());
			
				My.Hr.Resume.Add(infos);
				tb_Replay.Text="Success!!";
			}
			catch
			{
				// Any failure, such as no UserId in session or a missing row, goes to Error.aspx
				// and leaves tb_Replay unset.
				Response.Redirect("Error.aspx");
			}
		}
	}
}
