/*
 * A modal grid dialog lists the rows of one SQL query and returns the ID values of the rows the
 * user picks; the subclasses fix the title and query for schedules, departments and employees.
 * LoadForm runs the query, binds the first table, shows the dialog and then reads the ID column
 * from the selected rows.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace HR
{
	/// <summary>
	/// 选择窗口：列出一张表的记录，LoadForm返回所选记录的ID，取消时返回null
	/// </summary>
	public class PickList : Form
	{
		private string strSQL;
		private DataGridView grid = new DataGridView();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();

		public PickList(string title, string sql)
		{
			strSQL = sql;
			this.Text = title;
			this.ClientSize = new Size(480, 320);
			this.StartPosition = FormStartPosition.CenterParent;
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			// Double-clicking a row acts like pressing OK, whose DialogResult closes the dialog.
			grid.CellDoubleClick += delegate { btnOK.PerformClick(); };
			btnOK.Text = "确 定";
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.Text = "取 消";
			btnCancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 32;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOK);
			// The grid is added before the bottom panel so the panel docks first and the grid
			// fills the remaining space.
			this.Controls.Add(grid);
			this.Controls.Add(buttons);
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
		}

		/// <summary>
		/// Returns null when the query fails, when the user cancels, or when nothing is selected.
		/// </summary>
		public int[] LoadForm(bool multiSelect)
		{
			DataSet ds = new DbCommon.clsDbCommon().GetCachedDataset(strSQL);
			if (ds == null)
				return null;
			grid.MultiSelect = multiSelect;
			grid.DataSource = ds.Tables[0];
			if (this.ShowDialog() != DialogResult.OK || grid.SelectedRows.Count == 0)
				return null;
			int[] ids = new int[grid.SelectedRows.Count];
			for (int i = 0; i < ids.Length; i++)
				ids[i] = (int)((DataRowView)grid.SelectedRows[i].DataBoundItem)["ID"];
			return ids;
		}
	}

	public class Schedules : PickList
	{
		public Schedules() : base("班次", "Select ID,ScheduleNO,ScheduleName From HR_Schedules Order By ScheduleNO") {}
	}

	public class Departments : PickList
	{
		public Departments() : base("部门", "Select ID,DepartNO,DepartName From HR_Departments Order By DepartNO") {}
	}

	public class SelectEmp : PickList
	{
		public SelectEmp() : base("员工", "Select A.ID,A.EmpNO,A.EmpName,B.DepartNO From HR_Employees A Left Join HR_Departments B On A.DepartID=B.ID Order By A.EmpNO") {}
	}
}
