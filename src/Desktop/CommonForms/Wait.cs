/*
 * A small fixed tool window with one centred label, shown non-modally to tell the user to wait.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CommonForms
{
	/// <summary>
	/// 请稍候窗口：LoadForm显示后立即返回，处理完毕时Close
	/// </summary>
	public class Wait : Form
	{
		private Label lblMsg = new Label();

		public Wait()
		{
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(260, 60);
			this.Text = "信息提示";
			lblMsg.Dock = DockStyle.Fill;
			lblMsg.TextAlign = ContentAlignment.MiddleCenter;
			this.Controls.Add(lblMsg);
		}

		public string Msg
		{
			get { return lblMsg.Text; }
			set { lblMsg.Text = value; }
		}

		public void LoadForm()
		{
			// Show returns at once; Refresh repaints now so the message is visible even while the
			// caller keeps the UI thread busy.
			this.Show();
			this.Refresh();
		}
	}
}
