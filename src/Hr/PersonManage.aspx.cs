/*
 * Shows all person accounts in a paged grid to a supervisor, with row commands to tick every
 * checkbox or delete the ticked users by name. Non-supervisors see only their name in the label
 * and an empty grid; a missing session or a load error redirects to Error.aspx.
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
	/// <summary>
	/// PersonManage 的摘要说明。
	/// </summary>
	public class PersonManage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblInfo;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				try {
					Label1.Text=Session["UserName"].ToString();
					// Empty names skip the supervisor check, and Bind runs only when it passes.
					if (Session["UserName"].ToString()!="" && My.Hr.Person.IsSupervisor(Session["UserName"].ToString()))
						Bind();
				}
				catch {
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
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Counts ItemDataBound calls during one request; the page object is new each request, so
		/// it restarts from 0.
		/// </summary>
		public int RowNo=0;

		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			RowNo++;
		}

		private void Bind()
		{
			DataSet myDataSet=My.Hr.Person.GetUsers();
			// The total replaces the user name shown by Page_Load.
			Label1.Text="共有个人用户数:"+myDataSet.Tables[0].Rows.Count.ToString();
			DataGrid1.DataSource=myDataSet.Tables[0].DefaultView;
			DataGrid1.DataBind();
		}

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			// Offsets the counter by the rows on earlier pages, e.g. PageSize 10 and new page
			// index 2 adds 20, before rebinding.
			RowNo+=(DataGrid1.PageSize)*(DataGrid1.CurrentPageIndex);
			Bind();
		}

		private void btnDelete_Click()
		{
			CheckBox cbox;
			System.Text.StringBuilder allID=new System.Text.StringBuilder();

			int i;
			int iCount=DataGrid1.Items.Count;
			for(i=0;i<iCount;i++)
			{
				cbox=(CheckBox)DataGrid1.Items[i].Cells[0].FindControl("CheckBox1");
				if(cbox.Checked) {
					// Column 3 must hold the user name, since DeleteGroup matches by Name; names
					// become a','b',' with a trailing separator.
					allID.Append(DataGrid1.Items[i].Cells[3].Text.Trim());
					allID.Append("','");
				}
			}
			string strIDs=allID.ToString();
			try
			{
				My.Hr.Person.DeleteGroup(strIDs);
				lblInfo.Text="Delete accomplished!";
				Response.Redirect("PersonManage.aspx");
			}
			catch
			{
				lblInfo.Text="Delete failed!";
			}
		}

		private void btnCheckAll_Click()
		{
			CheckBox cbox;

				int i;
				int iCount=DataGrid1.Items.Count;
				for(i=0;i<iCount;i++) {
					cbox=(CheckBox)DataGrid1.Items[i].Cells[0].FindControl("CheckBox1");
					cbox.Checked=true;
				}
		}

		#region 处理删除和全选操作
		/// <summary>
		/// Routes grid command names CheckAll and Delete; other commands are ignored.
		/// </summary>
		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			switch(e.CommandName) {
        case "CheckAll": 
          btnCheckAll_Click();
          break;
        case "Delete": 
          btnDelete_Click();
          break;
			}
		}
		#endregion
	}
}
