/*
 * Shows one person's profile read-only, chosen by the personID query value. ShowInfo runs only on
 * the first load. It reads three rows from My.GetJobInfo, all keyed by the same id: the base
 * details, the resume and the career wishes. It copies each column into its label. No handler
 * besides Load is wired, so the ViewState copy of the id only feeds ShowInfo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Hr
{
	public class ShowPerson : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label tb_Name;
		protected System.Web.UI.WebControls.Label tb_Sex;
		protected System.Web.UI.WebControls.Label tb_Email;
		protected System.Web.UI.WebControls.Label tb_Phone;
		protected System.Web.UI.WebControls.Label tb_Address;
		protected System.Web.UI.WebControls.Label tb_AddrNum;
		protected System.Web.UI.WebControls.Label tb_Education;
		protected System.Web.UI.WebControls.Label tb_Strong;
		protected System.Web.UI.WebControls.Label tb_Experience;
		protected System.Web.UI.WebControls.Label tb_Introduction;
		protected System.Web.UI.WebControls.Label tb_Type;
		protected System.Web.UI.WebControls.Label tb_WorkPosition;
		protected System.Web.UI.WebControls.Label tb_WorkCity;
		protected System.Web.UI.WebControls.Label tb_Wage;
		protected System.Web.UI.WebControls.Label tb_Other;
		protected System.Web.UI.WebControls.Label tb_PublicTime;
		protected System.Web.UI.WebControls.Label tb_LookTimes;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// A missing personID leaves null here, and the ToString call in ShowInfo then
				// throws without being caught.
				ViewState["personID"]=Request.QueryString["personID"];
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		My.GetJobInfo myInfo=new My.GetJobInfo();

		/// <summary>
		/// Each column is read by name, so a row lacking one of these columns throws, while DBNull
		/// values show as empty text.
		/// </summary>
		private void ShowInfo()
		{
			DataRow row=myInfo.GetMyBaseInfo(int.Parse(ViewState["personID"].ToString()));
			tb_Name.Text=row["name"].ToString();
			tb_Sex.Text=row["sex"].ToString();
			tb_Email.Text=row["email"].ToString();
			tb_Phone.Text=row["phone"].ToString();
			tb_Address.Text=row["address"].ToString();
			tb_AddrNum.Text=row["addrNum"].ToString();

			DataRow resume=myInfo.GetMyResume(int.Parse(ViewState["personID"].ToString()));
			tb_Education.Text=resume["education"].ToString();
			tb_Strong.Text=resume["strong"].ToString();
			tb_Experience.Text=resume["experience"].ToString();
			tb_Introduction.Text=resume["introduction"].ToString();

			// The career row supplies the posting time and view count alongside the job details
			// the person is seeking.
			DataRow career=myInfo.GetMyCareer(int.Parse(ViewState["personID"].ToString()));
			tb_Type.Text=career["type"].ToString();
			tb_WorkPosition.Text=career["workPosition"].ToString();
			tb_WorkCity.Text=career["workCity"].ToString();
			tb_Wage.Text=career["wage"].ToString();
			tb_Other.Text=career["other"].ToString();
			tb_PublicTime.Text=career["publicTime"].ToString();
			tb_LookTimes.Text=career["lookTimes"].ToString();
		}
	}
}
