/*
 * Shows job information in a paged DataGrid, with a search box that narrows the list. The last
 * search term is kept in ViewState. Bind runs on first load and on every page change, so it
 * rebuilds the same result set across postbacks.
 */
using System;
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
	/// GetJob 的摘要说明。
	/// </summary>
	public class GetJob : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tb_Search;
		protected System.Web.UI.WebControls.Button button_Search;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				Bind();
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
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
			this.button_Search.Click += new System.EventHandler(this.bt_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public int RowNo=0;
  
		private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			RowNo++;
		}

		private void Bind()
		{
			// A null entry means no search has been run, so all rows are loaded. An empty search
			// box stores "" rather than null, so it still goes through SearchPersonInfo.
			DataSet myDataSet=ViewState["Search"]==null?My.GetJobInfo.GetGetJobInfo():My.GetJobInfo.SearchPersonInfo((string)ViewState["Search"]);
			DataGrid1.DataSource=myDataSet.Tables[0].DefaultView;
			DataGrid1.DataBind();

		}

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			// Offsets the row counter by the rows on earlier pages before rebinding.
			RowNo+=(DataGrid1.PageSize)*(DataGrid1.CurrentPageIndex);
			Bind();
		}

		private void bt_Click(object sender, System.EventArgs e)
		{

			// 翻页时Bind沿用这次搜索的条件，新的结果从第一页显示
			ViewState["Search"]=tb_Search.Text.Trim();
			DataGrid1.CurrentPageIndex=0;
			// Binds directly rather than calling Bind, using the same term that Bind will now read
			// from ViewState.
			DataSet myDataSet=My.GetJobInfo.SearchPersonInfo(tb_Search.Text.Trim());
			DataGrid1.DataSource=myDataSet.Tables[0].DefaultView;
			DataGrid1.DataBind();
		}
	}
}
