/*
 * Web service class that declares no web methods; construction runs an empty InitializeComponent,
 * and Dispose releases the components container only when disposing and the container is not null.
 */
namespace Hr {
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.Services;
	public class Hr : System.Web.Services.WebService
	{
		private System.ComponentModel.IContainer components = null;

		public Hr()
		{
			//该调用是 ASP.NET Web 服务设计器所必需的
			InitializeComponent();
		}		
		private void InitializeComponent()
		{    

		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing); 
		}
	}
}
