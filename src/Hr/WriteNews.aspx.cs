/*
 * Adds a news item with an optional picture: an uploaded image is saved under /asp/upload with a
 * generated name, and the date, source, title, content and stored file name are passed to
 * News.AddNews. The boxes are cleared after a successful add; failures redirect to Error.aspx.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Hr
{
	/// <summary>
	/// WriteNews 的摘要说明。
	/// </summary>
	public class WriteNews : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tb_Date;
		protected System.Web.UI.WebControls.TextBox tb_Source;
		protected System.Web.UI.WebControls.TextBox tb_Title;
		protected System.Web.UI.WebControls.TextBox tb_Content;
		protected System.Web.UI.WebControls.Button btn_Replay;
		protected System.Web.UI.WebControls.Button btn_Reset;
		protected System.Web.UI.HtmlControls.HtmlInputFile myFile;
		private My.News myNews=new My.News();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btn_Replay_Click(object sender, System.EventArgs e)
		{
			
			ArrayList newsInfo=new ArrayList();
			string type="";
			string name="";

			if(myFile.PostedFile!=null)
			{
				if(myFile.PostedFile.FileName.Trim()!="")
				{
					string FileName=myFile.PostedFile.FileName;
					// Type keeps the dot, e.g. photo.PNG gives .PNG; a name without a dot leaves
					// type empty.
					int pos=FileName.LastIndexOf(".");
					if(pos>=0)
						type=FileName.Substring(pos);
					// 只保存图片：upload目录由网站直接提供，其他扩展名的文件不写入
					if(Array.IndexOf(new string[]{".jpg",".jpeg",".gif",".png",".bmp"},type.ToLower())<0)
						Response.Redirect("Error.aspx");
					// 加上GUID，同一天上传的同样大小的文件不会互相覆盖
					name=DateTime.Now.DayOfYear.ToString()+myFile.PostedFile.ContentLength.ToString()+Guid.NewGuid().ToString("N");
					// Example name: day 45, 2048 bytes and a GUID in N form give 452048 followed
					// by 32 hex digits, plus the extension.
					myFile.PostedFile.SaveAs(Server.MapPath("/asp/upload/"+name+type));
				}
			}

			newsInfo.Add(DateTime.Now);
			newsInfo.Add(tb_Source.Text.Trim());
			newsInfo.Add(tb_Title.Text.Trim());
			newsInfo.Add(tb_Content.Text.Trim());
			// Without an upload both parts are empty, so no picture name is stored.
			newsInfo.Add(name+type);

			try
			{
				myNews.AddNews(newsInfo);
				// tb_Date is cleared though the stored date comes from the server clock.
				tb_Date.Text="";
				tb_Source.Text="";
				tb_Title.Text="";
				tb_Content.Text="";
			}
			catch
			{
				Response.Redirect("Error.aspx");
			}
		}

		private void btn_Reset_Click(object sender, System.EventArgs e)
		{
			tb_Date.Text="";
			tb_Source.Text="";
			tb_Title.Text="";
			tb_Content.Text="";
		}
	}
}
