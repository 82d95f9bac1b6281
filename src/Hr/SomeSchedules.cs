/*
 * A Windows Forms dialog that assigns one schedule to a set of employees for every day in a date
 * range. The user picks two dates, optional department and employee bounds, and a schedule. Each
 * lookup editor is filled either by its button, which opens a picker form, or by typing a code
 * that is checked on Validating. Both paths keep the matched row's ID in Tag and its stored code
 * in Text, and clear both when nothing matches. btnSave_Click filters on the Tag IDs, deletes the
 * unchecked schedule rows in the range, then inserts fresh rows one day at a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace HR
{
 /// <summary>
 /// Tag and Text of each lookup editor must stay paired, because Save tests Text for emptiness but
 /// reads the ID from Tag.
 /// </summary>
 public class SomeSchedules : System.Windows.Forms.Form
 {
  private System.Windows.Forms.Panel panel1;
  private DevExpress.XtraEditors.DateEdit dteScheduleDateF;
  private System.Windows.Forms.GroupBox groupBox3;
  private System.Windows.Forms.GroupBox groupBox2;
  private System.Windows.Forms.GroupBox groupBox1;
  private DevExpress.XtraEditors.DateEdit dteScheduleDateT;
  private System.Windows.Forms.TextBox txtScheduleName;
  /// <summary>
  /// Tag holds the HR_Schedules ID as a string; Text holds the ScheduleNO shown to the user.
  /// </summary>
  private DevExpress.XtraEditors.ButtonEdit btnScheduleNO;
  private System.Windows.Forms.Label label1;
  private System.Windows.Forms.Label label2;
  private DevExpress.XtraEditors.ButtonEdit btnEmpNOF;
  private DevExpress.XtraEditors.ButtonEdit btnEmpNOT;
  private System.Windows.Forms.Label label3;
  private DevExpress.XtraEditors.ButtonEdit btnDepartNOT;
  private DevExpress.XtraEditors.ButtonEdit btnDepartNOF;
  private System.Windows.Forms.Label label4;
  private System.Windows.Forms.Label label5;
  private System.Windows.Forms.Button btnSave;
  private System.Windows.Forms.Button btnExit;
  /// <summary>
  /// 必需的设计器变量。
  /// </summary>
  private System.ComponentModel.IContainer components = null;

  public SomeSchedules()
  {

   //
   // Windows 窗体设计器支持所必需的
   //
   InitializeComponent();
  }


  /// <summary>
  /// Matches the trimmed code exactly. Single quotes are doubled so the code stays inside the
  /// literal, e.g. O'B becomes O''B. With no match, Tag, Text and the name are all cleared, which
  /// makes Save refuse to run. With a match, Text is rewritten to the stored code. A null DataSet
  /// leaves the controls unchanged.
  /// </summary>
  private void btnScheduleNO_Validating(object sender, System.ComponentModel.CancelEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   strSQL="select A.ID,A.ScheduleNO,A.ScheduleName From HR_Schedules A where A.ScheduleNO='"+btnScheduleNO.Text.Trim().Replace("'","''")+"'";
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0)
   {
    this.btnScheduleNO.Tag=null;
    this.btnScheduleNO.Text="";
    this.txtScheduleName.Text="";
   }
   else
   {
    this.btnScheduleNO.Tag=ds.Tables[0].Rows[0]["id"].ToString();
    this.btnScheduleNO.Text=ds.Tables[0].Rows[0]["ScheduleNO"].ToString();
    this.txtScheduleName.Text=ds.Tables[0].Rows[0]["ScheduleName"].ToString();
   }


  }

  /// <summary>
  /// LoadForm(false) returns null when nothing is picked. Otherwise only the first ID is used, and
  /// that row is read back to fill the same three fields as the Validating handler.
  /// </summary>
  private void btnScheduleNO_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   HR.Schedules schedules=new HR.Schedules();
   int[] aryScheduleID= schedules.LoadForm(false);
   if(aryScheduleID==null) return;
   strSQL="select A.ID,A.ScheduleNO,A.ScheduleName From HR_Schedules A where A.ID="+aryScheduleID[0];
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0) return;
   this.btnScheduleNO.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnScheduleNO.Text=ds.Tables[0].Rows[0]["ScheduleNO"].ToString();
   this.txtScheduleName.Text=ds.Tables[0].Rows[0]["ScheduleName"].ToString();

  }

  /// <summary>
  /// Same picker pattern as the schedule lookup, filling only the lower department bound's ID and
  /// DepartNO.
  /// </summary>
  private void btnDepartNOF_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   HR.Departments departments=new HR.Departments();
   int[] aryDepartID= departments.LoadForm(false);
   if(aryDepartID==null) return;
   strSQL="select ID,DepartNO from HR_Departments where ID="+aryDepartID[0];
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0) return;
   this.btnDepartNOF.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnDepartNOF.Text=ds.Tables[0].Rows[0]["DepartNO"].ToString();
  }

  /// <summary>
  /// When the typed DepartNO has no match, the bound is cleared, so Save treats it as absent rather
  /// than using a stale Tag.
  /// </summary>
  private void btnDepartNOF_Validating(object sender, System.ComponentModel.CancelEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   strSQL="select ID,DepartNO from HR_Departments where DepartNO='"+btnDepartNOF.Text.Trim().Replace("'","''")+"'";
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0)
   {
    this.btnDepartNOF.Tag=null;
    this.btnDepartNOF.Text="";
    return;
   }
   this.btnDepartNOF.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnDepartNOF.Text=ds.Tables[0].Rows[0]["DepartNO"].ToString();
  }

  /// <summary>
  /// Upper department bound; identical to the lower-bound picker apart from the target editor.
  /// </summary>
  private void btnDepartNOT_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   HR.Departments departments=new HR.Departments();
   int[] aryDepartID= departments.LoadForm(false);
   if(aryDepartID==null) return;
   strSQL="select ID,DepartNO from HR_Departments where ID="+aryDepartID[0];
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0) return;
   this.btnDepartNOT.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnDepartNOT.Text=ds.Tables[0].Rows[0]["DepartNO"].ToString();

  }

  /// <summary>
  /// Upper department bound check, mirroring btnDepartNOF_Validating.
  /// </summary>
  private void btnDepartNOT_Validating(object sender, System.ComponentModel.CancelEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   strSQL="select ID,DepartNO from HR_Departments where DepartNO='"+this.btnDepartNOT.Text.Trim().Replace("'","''")+"'";
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0)
   {
    this.btnDepartNOT.Tag=null;
    this.btnDepartNOT.Text="";
    return;
   }
   this.btnDepartNOT.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnDepartNOT.Text=ds.Tables[0].Rows[0]["DepartNO"].ToString();
  }

  /// <summary>
  /// Employee bounds are picked through SelectEmp and stored as HR_Employees IDs.
  /// </summary>
  private void btnEmpNOF_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   HR.SelectEmp selectEmp=new HR.SelectEmp();
   int [] aryEmpID=selectEmp.LoadForm(false);
   if(aryEmpID==null) return;
   strSQL="select ID,EmpNO from HR_Employees where ID="+aryEmpID[0];
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0) return;
   this.btnEmpNOF.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnEmpNOF.Text=ds.Tables[0].Rows[0]["EmpNO"].ToString();

  }

  /// <summary>
  /// Clearing Text together with Tag on a miss keeps Save from reading a null Tag for this bound.
  /// </summary>
  private void btnEmpNOF_Validating(object sender, System.ComponentModel.CancelEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   strSQL="select ID,EmpNO from HR_Employees where EmpNO='"+this.btnEmpNOF.Text.Trim().Replace("'","''")+"'";
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0)
   {
    this.btnEmpNOF.Tag=null;
    this.btnEmpNOF.Text="";
    return;
   }
   this.btnEmpNOF.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnEmpNOF.Text=ds.Tables[0].Rows[0]["EmpNO"].ToString();

  }

  /// <summary>
  /// Upper employee bound; same steps as btnEmpNOF_ButtonClick.
  /// </summary>
  private void btnEmpNOT_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   HR.SelectEmp selectEmp=new HR.SelectEmp();
   int [] aryEmpID=selectEmp.LoadForm(false);
   if(aryEmpID==null) return;
   strSQL="select ID,EmpNO from HR_Employees where ID="+aryEmpID[0];
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0) return;
   this.btnEmpNOT.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnEmpNOT.Text=ds.Tables[0].Rows[0]["EmpNO"].ToString();

  }

  /// <summary>
  /// Upper employee bound check, mirroring btnEmpNOF_Validating.
  /// </summary>
  private void btnEmpNOT_Validating(object sender, System.ComponentModel.CancelEventArgs e)
  {
   string strSQL;
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   strSQL="select ID,EmpNO from HR_Employees where EmpNO='"+this.btnEmpNOT.Text.Trim().Replace("'","''")+"'";
   DataSet ds=clsDB.GetCachedDataset(strSQL);
   if(ds==null) return;
   if(ds.Tables[0].Rows.Count==0)
   {
    this.btnEmpNOT.Tag=null;
    this.btnEmpNOT.Text="";
    return;
   }
   this.btnEmpNOT.Tag=ds.Tables[0].Rows[0]["id"].ToString();
   this.btnEmpNOT.Text=ds.Tables[0].Rows[0]["EmpNO"].ToString();

  }

  private void btnExit_Click(object sender, System.EventArgs e)
  {
   this.Close();
  }

  /// <summary>
  /// Replaces the schedule assignments for every matching employee and day in the range, leaving
  /// checked rows alone.
  /// </summary>
  private void btnSave_Click(object sender, System.EventArgs e)
  {
   // Only the dates and the schedule are required. Department and employee bounds are optional,
   // and a blank one simply adds no filter.
   if(this.dteScheduleDateF.Text=="" || this.dteScheduleDateT.Text=="" || this.btnScheduleNO.Text=="")
   {
    MessageBox.Show("数据不合法！","信息提示！");
    return;
   }
   DbCommon.clsDbCommon clsDB = new DbCommon.clsDbCommon();
   string strSQL;
   string strWhere;
   // Deleting first makes a rerun replace earlier unchecked assignments instead of duplicating
   // them. Rows with Checked=1 survive. BETWEEN includes both end dates.
   strSQL="Delete From HR_EmpSchedules Where Checked=0 And (ScheduleDate Between '"+this.dteScheduleDateF.EditValue.ToString()+"' And '"+this.dteScheduleDateT.EditValue.ToString()+"') And EmpID In (Select ID From HR_Employees ";
   // The always-true 1=1 lets each optional bound be appended uniformly with " And". The same
   // strWhere is reused by every insert.
   strWhere=" Where 1=1";
   // Bounds compare database IDs taken from Tag, not the displayed codes. For example, department
   // Tags 3 and 7 give DepartID>=3 And DepartID<=7. Setting only one bound leaves the range open
   // on the other side.
   if(this.btnDepartNOF.Text.Trim()!="")
    strWhere+=" And DepartID>="+this.btnDepartNOF.Tag.ToString();
   if(this.btnDepartNOT.Text.Trim()!="")
    strWhere+=" And DepartID<="+this.btnDepartNOT.Tag.ToString();
   if(this.btnEmpNOF.Text.Trim()!="")
    strWhere+=" And ID>="+this.btnEmpNOF.Tag.ToString();
   if(this.btnEmpNOT.Text.Trim()!="")
    strWhere+=" And ID<="+this.btnEmpNOT.Tag.ToString();
   // Closes the IN subquery opened in the delete statement.
   strSQL=strSQL+strWhere+")";
   clsDB.ExecuteNonQuery(strSQL);

   // Runs once per day, including both ends. From the 1st to the 3rd gives three iterations. If
   // the start is after the end, the loop runs zero times.
   for(DateTime dt=DateTime.Parse(this.dteScheduleDateF.EditValue.ToString());dt<=DateTime.Parse(this.dteScheduleDateT.EditValue.ToString());dt=dt.AddDays(1))
    {
     // Inserts one row per matching employee for day dt, stamped with the schedule ID from Tag and
     // the current UserID. Employees with a DimissionDate on or before dt are skipped. So are
     // employees who already have a checked row that day, since the delete kept those rows.
     strSQL="Insert Into HR_EmpSchedules(EmpID,ScheduleDate,ScheduleID,CreateBy) (Select ID,'"+dt.ToString()+"',"+this.btnScheduleNO.Tag.ToString()+","+SystemFramework.Global.UserID+" From HR_Employees "+strWhere+" And (DimissionDate IS NULL OR DimissionDate>'"+dt.ToString()+"')"+
      " And ID Not In (Select EmpID From HR_EmpSchedules Where Checked=1 And ScheduleDate='"+dt.ToString()+"'))";
     clsDB.ExecuteNonQuery(strSQL);
    }
   // Shown only after every statement has been issued; no per-day count is reported.
   MessageBox.Show("操作完成！","信息提示");
  }

  /// <summary>
  /// Both dates start at today, replacing the designer's fixed values, so Save's empty-date check
  /// passes unless the user clears a field.
  /// </summary>
  private void SomeSchedules_Load(object sender, System.EventArgs e)
  {
   this.dteScheduleDateF.EditValue=DateTime.Now.ToShortDateString();
   this.dteScheduleDateT.EditValue=DateTime.Now.ToShortDateString();
  }


  /// <summary>
  /// 清理所有正在使用的资源。
  /// </summary>
  protected override void Dispose(bool disposing)
  {
   // Only the designer container is released here. The lookup forms created in the handlers are
   // not held by this form.
   if (disposing)
   {
    if (components != null) 
    {
     components.Dispose();
    }
   }
   base.Dispose(disposing);
  }

  #region Windows 窗体设计器生成的代码
  /// <summary>
  /// 设计器支持所需的方法 - 不要使用代码编辑器修改
  /// 此方法的内容。
  /// </summary>
  private void InitializeComponent()
  {
   panel1 = new System.Windows.Forms.Panel();
   btnSave = new System.Windows.Forms.Button();
   btnExit = new System.Windows.Forms.Button();
   txtScheduleName = new System.Windows.Forms.TextBox();
   groupBox3 = new System.Windows.Forms.GroupBox();
   btnEmpNOT = new DevExpress.XtraEditors.ButtonEdit();
   btnEmpNOF = new DevExpress.XtraEditors.ButtonEdit();
   label3 = new System.Windows.Forms.Label();
   btnScheduleNO = new DevExpress.XtraEditors.ButtonEdit();
   groupBox2 = new System.Windows.Forms.GroupBox();
   btnDepartNOT = new DevExpress.XtraEditors.ButtonEdit();
   btnDepartNOF = new DevExpress.XtraEditors.ButtonEdit();
   label4 = new System.Windows.Forms.Label();
   label1 = new System.Windows.Forms.Label();
   label2 = new System.Windows.Forms.Label();
   groupBox1 = new System.Windows.Forms.GroupBox();
   dteScheduleDateT = new DevExpress.XtraEditors.DateEdit();
   dteScheduleDateF = new DevExpress.XtraEditors.DateEdit();
   label5 = new System.Windows.Forms.Label();
   panel1.SuspendLayout();
   groupBox3.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)btnEmpNOT.Properties).BeginInit();
   ((System.ComponentModel.ISupportInitialize)btnEmpNOF.Properties).BeginInit();
   ((System.ComponentModel.ISupportInitialize)btnScheduleNO.Properties).BeginInit();
   groupBox2.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)btnDepartNOT.Properties).BeginInit();
   ((System.ComponentModel.ISupportInitialize)btnDepartNOF.Properties).BeginInit();
   groupBox1.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)dteScheduleDateT.Properties).BeginInit();
   ((System.ComponentModel.ISupportInitialize)dteScheduleDateF.Properties).BeginInit();
   this.SuspendLayout();
   // 
   // panel1
   // 
   panel1.Controls.Add(this.btnSave);
   panel1.Controls.Add(this.btnExit);
   panel1.Controls.Add(this.txtScheduleName);
   panel1.Controls.Add(this.groupBox3);
   panel1.Controls.Add(this.btnScheduleNO);
   panel1.Controls.Add(this.groupBox2);
   panel1.Controls.Add(this.label1);
   panel1.Controls.Add(this.label2);
   panel1.Controls.Add(this.groupBox1);
   panel1.Location = new System.Drawing.Point(12, 12);
   panel1.Name = "panel1";
   panel1.Size = new System.Drawing.Size(503, 219);
   panel1.TabIndex = 0;
   // 
   // btnSave
   // 
   btnSave.Location = new System.Drawing.Point(400, 16);
   btnSave.Name = "btnSave";
   btnSave.Size = new System.Drawing.Size(75, 23);
   btnSave.TabIndex = 7;
   btnSave.Text = "保 存";
   btnSave.UseVisualStyleBackColor = true;
   btnSave.Click += new System.EventHandler(this.btnSave_Click);
   // 
   // btnExit
   // 
   btnExit.Location = new System.Drawing.Point(400, 49);
   btnExit.Name = "btnExit";
   btnExit.Size = new System.Drawing.Size(75, 23);
   btnExit.TabIndex = 8;
   btnExit.Text = "退 出";
   btnExit.UseVisualStyleBackColor = true;
   btnExit.Click += new System.EventHandler(this.btnExit_Click);
   // 
   // txtScheduleName
   // 
   txtScheduleName.Enabled = false;
   txtScheduleName.Location = new System.Drawing.Point(79, 195);
   txtScheduleName.Name = "txtScheduleName";
   txtScheduleName.Size = new System.Drawing.Size(197, 21);
   txtScheduleName.TabIndex = 6;
   // 
   // groupBox3
   // 
   groupBox3.Controls.Add(this.btnEmpNOT);
   groupBox3.Controls.Add(this.btnEmpNOF);
   groupBox3.Controls.Add(this.label3);
   groupBox3.Location = new System.Drawing.Point(3, 109);
   groupBox3.Name = "groupBox3";
   groupBox3.Size = new System.Drawing.Size(367, 49);
   groupBox3.TabIndex = 4;
   groupBox3.TabStop = false;
   groupBox3.Text = "员工编号";
   // 
   // btnEmpNOT
   // 
   btnEmpNOT.EditValue = "";
   btnEmpNOT.Location = new System.Drawing.Point(219, 20);
   btnEmpNOT.Name = "btnEmpNOT";
   btnEmpNOT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton()});
   btnEmpNOT.Size = new System.Drawing.Size(123, 23);
   btnEmpNOT.TabIndex = 5;
   btnEmpNOT.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEmpNOT_ButtonClick);
   btnEmpNOT.Validating += new System.ComponentModel.CancelEventHandler(this.btnEmpNOT_Validating);
   // 
   // btnEmpNOF
   // 
   btnEmpNOF.EditValue = "";
   btnEmpNOF.Location = new System.Drawing.Point(21, 20);
   btnEmpNOF.Name = "btnEmpNOF";
   btnEmpNOF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton()});
   btnEmpNOF.Size = new System.Drawing.Size(123, 23);
   btnEmpNOF.TabIndex = 4;
   btnEmpNOF.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEmpNOF_ButtonClick);
   btnEmpNOF.Validating += new System.ComponentModel.CancelEventHandler(this.btnEmpNOF_Validating);
   // 
   // label3
   // 
   label3.AutoSize = true;
   label3.Location = new System.Drawing.Point(188, 23);
   label3.Name = "label3";
   label3.Size = new System.Drawing.Size(17, 12);
   label3.TabIndex = 4;
   label3.Text = "至";
   // 
   // btnScheduleNO
   // 
   btnScheduleNO.EditValue = "";
   btnScheduleNO.Location = new System.Drawing.Point(79, 166);
   btnScheduleNO.Name = "btnScheduleNO";
   btnScheduleNO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton()});
   btnScheduleNO.Size = new System.Drawing.Size(90, 23);
   btnScheduleNO.TabIndex = 6;
   btnScheduleNO.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnScheduleNO_ButtonClick);
   btnScheduleNO.Validating += new System.ComponentModel.CancelEventHandler(this.btnScheduleNO_Validating);
   // 
   // groupBox2
   // 
   groupBox2.Controls.Add(this.btnDepartNOT);
   groupBox2.Controls.Add(this.btnDepartNOF);
   groupBox2.Controls.Add(this.label4);
   groupBox2.Location = new System.Drawing.Point(3, 58);
   groupBox2.Name = "groupBox2";
   groupBox2.Size = new System.Drawing.Size(367, 45);
   groupBox2.TabIndex = 2;
   groupBox2.TabStop = false;
   groupBox2.Text = "部门";
   // 
   // btnDepartNOT
   // 
   btnDepartNOT.EditValue = "";
   btnDepartNOT.Location = new System.Drawing.Point(219, 16);
   btnDepartNOT.Name = "btnDepartNOT";
   btnDepartNOT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton()});
   btnDepartNOT.Size = new System.Drawing.Size(123, 23);
   btnDepartNOT.TabIndex = 3;
   btnDepartNOT.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnDepartNOT_ButtonClick);
   btnDepartNOT.Validating += new System.ComponentModel.CancelEventHandler(this.btnDepartNOT_Validating);
   // 
   // btnDepartNOF
   // 
   btnDepartNOF.EditValue = "";
   btnDepartNOF.Location = new System.Drawing.Point(21, 16);
   btnDepartNOF.Name = "btnDepartNOF";
   btnDepartNOF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton()});
   btnDepartNOF.Size = new System.Drawing.Size(123, 23);
   btnDepartNOF.TabIndex = 2;
   btnDepartNOF.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnDepartNOF_ButtonClick);
   btnDepartNOF.Validating += new System.ComponentModel.CancelEventHandler(this.btnDepartNOF_Validating);
   // 
   // label4
   // 
   label4.AutoSize = true;
   label4.Location = new System.Drawing.Point(188, 20);
   label4.Name = "label4";
   label4.Size = new System.Drawing.Size(17, 12);
   label4.TabIndex = 4;
   label4.Text = "至";
   // 
   // label1
   // 
   label1.AutoSize = true;
   label1.Location = new System.Drawing.Point(8, 166);
   label1.Name = "label1";
   label1.Size = new System.Drawing.Size(65, 12);
   label1.TabIndex = 5;
   label1.Text = "班次编号：";
   // 
   // label2
   // 
   label2.AutoSize = true;
   label2.Location = new System.Drawing.Point(8, 195);
   label2.Name = "label2";
   label2.Size = new System.Drawing.Size(65, 12);
   label2.TabIndex = 4;
   label2.Text = "班次描述：";
   // 
   // groupBox1
   // 
   groupBox1.Controls.Add(this.dteScheduleDateT);
   groupBox1.Controls.Add(this.dteScheduleDateF);
   groupBox1.Controls.Add(this.label5);
   groupBox1.Location = new System.Drawing.Point(3, 7);
   groupBox1.Name = "groupBox1";
   groupBox1.Size = new System.Drawing.Size(367, 45);
   groupBox1.TabIndex = 0;
   groupBox1.TabStop = false;
   groupBox1.Text = "排班日期";
   // 
   // dteScheduleDateT
   // 
   dteScheduleDateT.EditValue = new System.DateTime(2008, 3, 5, 0, 0, 0, 0);
   dteScheduleDateT.Location = new System.Drawing.Point(219, 16);
   dteScheduleDateT.Name = "dteScheduleDateT";
   dteScheduleDateT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
   dteScheduleDateT.Size = new System.Drawing.Size(123, 23);
   dteScheduleDateT.TabIndex = 1;
   // 
   // dteScheduleDateF
   // 
   dteScheduleDateF.EditValue = new System.DateTime(2008, 3, 5, 0, 0, 0, 0);
   dteScheduleDateF.Location = new System.Drawing.Point(21, 16);
   dteScheduleDateF.Name = "dteScheduleDateF";
   dteScheduleDateF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
   dteScheduleDateF.Size = new System.Drawing.Size(123, 23);
   dteScheduleDateF.TabIndex = 0;
   // 
   // label5
   // 
   label5.AutoSize = true;
   label5.Location = new System.Drawing.Point(188, 20);
   label5.Name = "label5";
   label5.Size = new System.Drawing.Size(17, 12);
   label5.TabIndex = 4;
   label5.Text = "至";
   // 
   // SomeSchedules
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.ClientSize = new System.Drawing.Size(563, 232);
   this.Controls.Add(panel1);
   this.Name = "SomeSchedules";
   this.Text = "SomeSchedules";
   this.Load += new System.EventHandler(this.SomeSchedules_Load);
   panel1.ResumeLayout(false);
   panel1.PerformLayout();
   groupBox3.ResumeLayout(false);
   groupBox3.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)btnEmpNOT.Properties).EndInit();
   ((System.ComponentModel.ISupportInitialize)btnEmpNOF.Properties).EndInit();
   ((System.ComponentModel.ISupportInitialize)btnScheduleNO.Properties).EndInit();
   groupBox2.ResumeLayout(false);
   groupBox2.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)btnDepartNOT.Properties).EndInit();
   ((System.ComponentModel.ISupportInitialize)btnDepartNOF.Properties).EndInit();
   groupBox1.ResumeLayout(false);
   groupBox1.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)dteScheduleDateT.Properties).EndInit();
   ((System.ComponentModel.ISupportInitialize)dteScheduleDateF.Properties).EndInit();
   this.ResumeLayout(false);

  }
  #endregion
 }
}
