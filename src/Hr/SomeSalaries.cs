/*
 * Computes one month's salaries for a filtered set of employees and writes one HR_Salaries row for
 * each. The month box and optional department and employee number ranges form a shared filter. The
 * check button counts the matching employees and lists those without checked attendance or a
 * checked salary change. The account button, or the toolbar's Account button, deletes this month's
 * unchecked salary rows and recomputes them. For each employee, Account combines attendance and
 * the latest salary change with per-employee sums from helper queries (assessment, rewards, fines,
 * loans, drug charges), and every query goes through clsDbCommon.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data ;
using DbCommon;
using SystemFramework;
using CommonForms;

namespace HR
{
	public class SomeSalaries : System.Windows.Forms.Form
	{
		#region 变量定义

		/// <summary>
		/// Settlement month in yyyyMM form, such as 202403. The filters compare it with
		/// Replace(Convert(Varchar(7),date,120),'-',''), which gives yyyyMM. The helpers split it
		/// with Substring(0,4) and Substring(4,2), so a value shorter than six characters throws
		/// there.
		/// </summary>
		private System.Windows.Forms.TextBox txtMonth;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Lower and upper bounds on department number. They are compared as strings and include
		/// the bound; an empty box leaves that side open.
		/// </summary>
		private System.Windows.Forms.TextBox txtDepartNOF;
		private System.Windows.Forms.TextBox txtDepartNOT;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnAccount;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Employee number bounds, with the same inclusive string comparison and empty-means-open
		/// rule as the department bounds.
		/// </summary>
		private System.Windows.Forms.TextBox txtEmpNOF;
		private System.Windows.Forms.TextBox txtEmpNOT;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnCheck;
		/// <summary>
		/// Filled by CheckDate with the count of employees matching the filter.
		/// </summary>
		private System.Windows.Forms.TextBox txtAllEmp;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtNoDuty;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtNoSalary;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Holds imageList1 so that Dispose releases it with the form.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region 自动生产的代码
		public SomeSalaries()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Wires the toolbar's ButtonClick and the three buttons' Click handlers. The toolbar
		/// buttons carry Tags "Account" and "Exit", which toolBar1_ButtonClick matches in lower
		/// case.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SomeSalaries));
			this.txtMonth = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtDepartNOF = new System.Windows.Forms.TextBox();
			this.txtDepartNOT = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnAccount = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtEmpNOF = new System.Windows.Forms.TextBox();
			this.txtEmpNOT = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.btnCheck = new System.Windows.Forms.Button();
			this.txtAllEmp = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtNoDuty = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtNoSalary = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtMonth
			// 
			this.txtMonth.Location = new System.Drawing.Point(86, 40);
			this.txtMonth.Name = "txtMonth";
			this.txtMonth.Size = new System.Drawing.Size(100, 21);
			this.txtMonth.TabIndex = 0;
			this.txtMonth.Text = "";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(22, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 21;
			this.label2.Text = "年月份：";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtDepartNOF);
			this.groupBox1.Controls.Add(this.txtDepartNOT);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Location = new System.Drawing.Point(7, 68);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(402, 37);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "部门编号";
			// 
			// txtDepartNOF
			// 
			this.txtDepartNOF.Location = new System.Drawing.Point(81, 12);
			this.txtDepartNOF.Name = "txtDepartNOF";
			this.txtDepartNOF.Size = new System.Drawing.Size(100, 21);
			this.txtDepartNOF.TabIndex = 2;
			this.txtDepartNOF.Text = "";
			// 
			// txtDepartNOT
			// 
			this.txtDepartNOT.Location = new System.Drawing.Point(290, 12);
			this.txtDepartNOT.Name = "txtDepartNOT";
			this.txtDepartNOT.Size = new System.Drawing.Size(100, 21);
			this.txtDepartNOT.TabIndex = 3;
			this.txtDepartNOT.Text = "";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(50, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 12);
			this.label1.TabIndex = 12;
			this.label1.Text = "从";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(254, 12);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(17, 12);
			this.label4.TabIndex = 12;
			this.label4.Text = "到";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton4,
																						this.toolBarButton5,
																						this.toolBarButton6});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(498, 28);
			this.toolBar1.TabIndex = 23;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 0;
			this.toolBarButton4.Name = "toolBarButton4";
			this.toolBarButton4.Tag = "Account";
			this.toolBarButton4.Text = "计薪";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Name = "toolBarButton5";
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 1;
			this.toolBarButton6.Name = "toolBarButton6";
			this.toolBarButton6.Tag = "Exit";
			this.toolBarButton6.Text = "退出";
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(422, 126);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(65, 23);
			this.btnExit.TabIndex = 8;
			this.btnExit.Text = "退 出";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnAccount
			// 
			this.btnAccount.Location = new System.Drawing.Point(422, 82);
			this.btnAccount.Name = "btnAccount";
			this.btnAccount.Size = new System.Drawing.Size(65, 23);
			this.btnAccount.TabIndex = 7;
			this.btnAccount.Text = "计 薪";
			this.btnAccount.UseVisualStyleBackColor = true;
			this.btnAccount.Click += new System.EventHandler(this.btnSalary_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtEmpNOF);
			this.groupBox2.Controls.Add(this.txtEmpNOT);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Location = new System.Drawing.Point(7, 120);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(402, 37);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "员工编号";
			// 
			// txtEmpNOF
			// 
			this.txtEmpNOF.Location = new System.Drawing.Point(81, 12);
			this.txtEmpNOF.Name = "txtEmpNOF";
			this.txtEmpNOF.Size = new System.Drawing.Size(100, 21);
			this.txtEmpNOF.TabIndex = 5;
			this.txtEmpNOF.Text = "";
			// 
			// txtEmpNOT
			// 
			this.txtEmpNOT.Location = new System.Drawing.Point(290, 12);
			this.txtEmpNOT.Name = "txtEmpNOT";
			this.txtEmpNOT.Size = new System.Drawing.Size(100, 21);
			this.txtEmpNOT.TabIndex = 6;
			this.txtEmpNOT.Text = "";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(50, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(17, 12);
			this.label3.TabIndex = 12;
			this.label3.Text = "从";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(254, 12);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(17, 12);
			this.label5.TabIndex = 12;
			this.label5.Text = "到";
			// 
			// btnCheck
			// 
			this.btnCheck.Location = new System.Drawing.Point(422, 39);
			this.btnCheck.Name = "btnCheck";
			this.btnCheck.Size = new System.Drawing.Size(65, 23);
			this.btnCheck.TabIndex = 24;
			this.btnCheck.Text = "检 验";
			this.btnCheck.UseVisualStyleBackColor = true;
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			// 
			// txtAllEmp
			// 
			this.txtAllEmp.Location = new System.Drawing.Point(86, 173);
			this.txtAllEmp.Name = "txtAllEmp";
			this.txtAllEmp.Size = new System.Drawing.Size(100, 21);
			this.txtAllEmp.TabIndex = 25;
			this.txtAllEmp.Text = "";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(22, 173);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(53, 12);
			this.label6.TabIndex = 26;
			this.label6.Text = "总人数：";
			// 
			// txtNoDuty
			// 
			this.txtNoDuty.Location = new System.Drawing.Point(86, 210);
			this.txtNoDuty.Multiline = true;
			this.txtNoDuty.Name = "txtNoDuty";
			this.txtNoDuty.Size = new System.Drawing.Size(323, 57);
			this.txtNoDuty.TabIndex = 27;
			this.txtNoDuty.Text = "";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(22, 210);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(53, 12);
			this.label7.TabIndex = 28;
			this.label7.Text = "无出勤：";
			// 
			// txtNoSalary
			// 
			this.txtNoSalary.Location = new System.Drawing.Point(86, 281);
			this.txtNoSalary.Multiline = true;
			this.txtNoSalary.Name = "txtNoSalary";
			this.txtNoSalary.Size = new System.Drawing.Size(324, 60);
			this.txtNoSalary.TabIndex = 29;
			this.txtNoSalary.Text = "";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(24, 281);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(53, 12);
			this.label8.TabIndex = 30;
			this.label8.Text = "无薪资：";
			// 
			// SomeSalaries
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(498, 349);
			this.Controls.Add(this.txtNoSalary);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtNoDuty);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.txtAllEmp);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.btnCheck);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnAccount);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.txtMonth);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "SomeSalaries";
			this.Text = "SomeSalaries";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region 具体方法
		private void btnSalary_Click(object sender, System.EventArgs e)
		{
			this.Account();																		//执行计薪
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Chooses the action by the button's Tag in lower case, so "Account" matches
			// "account". Any other tag does nothing.
			switch (e.Button.Tag.ToString().ToLower())
			{
				case "account" : Account();break;									//执行计薪
				case "exit" : this.Close();break;										//退 出
			}
		}

		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			// Doubles single quotes so the value can sit inside a '...' SQL literal; for example,
			// O'Neil becomes O''Neil. Null becomes an empty string.
			return value==null ? "" : value.Replace("'","''");
		}

		//执行计薪
		private void Account()
		{
			//检查月份是否输入
			string _currentMonth=this.txtMonth.Text.Trim();
			// Stops with a prompt before any query runs, because every later filter needs the
			// month.
			if (_currentMonth=="")
			{
				MessageBox.Show("请输入结算月份!","信息提示",MessageBoxButtons.OK);	//提示信息
				return;
			}
		
			//读取指定输入条件的人员
			string _empIDList="Select A.ID From HR_Employees A,HR_Departments B Where A.DepartID=B.ID "
				+ "And (A.DimissionDate is null Or Replace(Convert(Varchar(7),A.DimissionDate,120),'-','')>'"+SqlText(_currentMonth)+"')";
			// Each non-empty bound appends a clause to the same text. That text is then both the
			// employee query and, copied into the delete, its IN subquery, so any clause added
			// here narrows both.
			if (txtDepartNOF.Text.Trim()!="") _empIDList+=" And B.DepartNO>='"+SqlText(txtDepartNOF.Text.Trim())+"'";
			if (txtDepartNOT.Text.Trim()!="") _empIDList+=" And B.DepartNO<='"+SqlText(txtDepartNOT.Text.Trim())+"'";
			if (txtEmpNOF.Text.Trim()!="") _empIDList+=" And A.EmpNO>='"+SqlText(txtEmpNOF.Text.Trim())+"'";
			if (txtEmpNOT.Text.Trim()!="") _empIDList+=" And A.EmpNO<='"+SqlText(txtEmpNOT.Text.Trim())+"'";
			//已审核本月薪资的人员不再计算
			_empIDList+=" And A.ID Not In (Select EmpID From HR_Salaries Where Checked=1 And CurrentMonth='"+SqlText(_currentMonth)+"')";

			//清除未审核的计薪
			_empIDList+=";Delete From HR_Salaries Where Checked=0 And CurrentMonth='"+SqlText(_currentMonth)+"' And EmpID In(" +_empIDList+")";
			
			//显示等待窗口
			Wait _frmWait=new Wait();
			_frmWait.Msg="请在加载数据,请稍候...";
			_frmWait.LoadForm();
			this.Cursor=Cursors.WaitCursor;
			// Lets pending messages run so the wait window and cursor paint before the long
			// blocking loop.
			Application.DoEvents();
			
			clsDbCommon _db;
			DataSet _emp,_settle;
			string _tmpEmpID="";		//单个登记
			int _sum;		//总的计算处理数
			// Counts employees whose insert call returned 0. The final message reports this count
			// next to _sum.
			int _account;	//已经处理数
			int _index;
			int _maxDay;	//工资结算月总天数
			double _needJob;
			double _realJobSum;
			double _overTimeWorkSum;
			double _generalHoliday1;
			double _generalHoliday2;
			double _otherHoliday;
			double _sickHoliday;
			double _salaryHoliday;
			double _nSalaryHoliday;
			int _late1;
			int _late2;
			double _absentSum;
			int _salaryTypeID;
			double _baseSalary;
			double _stationAllowance;
			double _specialtyAllowance;
			double _houseAllowance;
			double _otherAllowance;
			double _overTime;
			double _annuity;
			double _medicare;
			double _allDuty;
			double _oned;
			double _salaryAdd1;	//出勤工资
			double _salaryAdd2;	//加班工资
			double _salaryAdd3;	//全勤奖
			double _salaryAdd4;	//考核
			double _salaryAdd5;	//岗位补贴
			double _salaryAdd6;	//特殊补贴
			double _salaryAdd7;	//住房补贴
			double _salaryAdd8;	//其他
			double _salaryAddTotal;	//应发小计
			double _prixTotal=0;
			double _salaryMinus1;	//借款
			double _salaryMinus2;	//药品费用
			double _salaryMinus3;	//养老及医疗保险
			double _salaryMinusTotal;	//扣款小计
			double _forFeitTotal=0;
			string _sql;
		
			_db = new clsDbCommon();		//获取数据库连接对象(查询工资)
			// The batch runs the employee select first, so Tables[0] holds the IDs. The delete
			// after it drops only unchecked salary rows for this month within the same filter, so
			// a rerun recomputes them; employees whose salary of the month is checked are left out
			// of both, and their checked rows stay.
			_emp=_db.GetCachedDataset(_empIDList);
			// With no result or no matching employees, the cursor and wait window are reset and no
			// message appears.
			if (_emp==null)
			{
				this.Cursor=Cursors.Default;
				_frmWait.Close();
			}
			else 	if (_emp.Tables[0].Rows.Count==0)
			{
				this.Cursor=Cursors.Default;
				_frmWait.Close();
			}
			else 
			{
				_tmpEmpID="";
				_sum=_emp.Tables[0].Rows.Count;
				_account=0;
				_index=0;
				while(_index<_sum)
				{
					_tmpEmpID=_emp.Tables[0].Rows[_index][0].ToString();
					// Two selects in one batch. Tables[0] is the checked attendance row for the
					// month. Tables[1] is the newest checked salary change with ValidMonth up to
					// the month: with changes valid from 202401 and 202405 and month 202403, Top 1
					// by descending ValidMonth picks 202401. Annuity and Medicare are the salary
					// type's amount times the employee's own factor.
					_sql="Select A.MaxDay,A.NDutyDay,A.DutyDay,A.OverTime,A.GeneralHoliday1,A.GeneralHoliday2,"
						+"A.OtherHoliday,A.SickHoliday,A.SalaryHoliday,A.NSalaryHoliday,A.Late1,A.Late2,A.AbsentDay "
						+"from HR_Attendances A  Where Checked=1 And CurrentMonth='"+SqlText(_currentMonth)+"' And EmpID="+_tmpEmpID+";"
						+"Select A.SalaryTypeID,A.BaseSalary,A.StationAllowance,"
						+"A.SpecialtyAllowance,A.HouseAllowance,A.OtherAllowance,A.OverTime,B.Annuity*C.Annuity Annuity,B.Medicare*C.Medicare Medicare,B.AllDuty "
						+"From (Select Top 1 SalaryTypeID,BaseSalary,"
						+"StationAllowance,SpecialtyAllowance,HouseAllowance,OtherAllowance,OverTime,ValidMonth "
						+"From HR_SalaryChanges "
						+"Where Checked=1 "	
						+"And EmpID="+_tmpEmpID+" "
						+"And ValidMonth<='"+SqlText(_currentMonth)+"'"
						+" Order By ValidMonth Desc) A,HR_SalaryTypes B,HR_Employees C"
						+" Where A.SalaryTypeID=B.ID And C.ID="+_tmpEmpID+"";

					_settle=_db.GetCachedDataset(_sql);
					if (_settle==null)
					{
						_index+=1;
						continue;
					}
					else 	if (_settle.Tables[0].Rows.Count==0 || _settle.Tables[1].Rows.Count==0)
					{
						_index+=1;
						continue;
					}
					else
					{
						//考勤及薪资资料
						_maxDay=System.Convert.ToInt16(_settle.Tables[0].Rows[0]["MaxDay"]);
						_needJob=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["NDutyDay"]);
						_realJobSum=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["DutyDay"]);
						_overTimeWorkSum=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["OverTime"]);
						_generalHoliday1=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["GeneralHoliday1"]);
						_generalHoliday2=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["GeneralHoliday2"]);
						_otherHoliday=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["OtherHoliday"]);;
						_sickHoliday=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["SickHoliday"]);
						_salaryHoliday=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["SalaryHoliday"]);
						_nSalaryHoliday=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["NSalaryHoliday"]);
						_late1=System.Convert.ToInt16(_settle.Tables[0].Rows[0]["Late1"]);
						_late2=System.Convert.ToInt16(_settle.Tables[0].Rows[0]["Late2"]);
						_absentSum=System.Convert.ToDouble(_settle.Tables[0].Rows[0]["AbsentDay"]);
						_salaryTypeID=System.Convert.ToInt32(_settle.Tables[1].Rows[0]["SalaryTypeID"]);
						_baseSalary=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["BaseSalary"]);
						_stationAllowance=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["StationAllowance"]);
						_specialtyAllowance=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["SpecialtyAllowance"]);
						_houseAllowance=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["HouseAllowance"]);
						_otherAllowance=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["OtherAllowance"]);
						_overTime=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["OverTime"]);
						_annuity=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["Annuity"]);
						_medicare=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["Medicare"]);
						_allDuty=System.Convert.ToDouble(_settle.Tables[1].Rows[0]["AllDuty"]);

						
						//1.基本工资(平均每天基本工资=工资合同中的基本工资/21.75)
						_settle=null;
						// Daily base rate; for example, a base of 4350 gives 4350/21.75 = 200.
						_oned=_baseSalary/21.75;

						//出勤工资
						if (_absentSum==0)
						{
							//无薪假及病假在允许范围内时，计入出勤
							if (_nSalaryHoliday<=1 && _sickHoliday<=2 && !(_nSalaryHoliday>0.5 && _sickHoliday>0.5) && !(_nSalaryHoliday>0 && _sickHoliday==2))
								_salaryAdd1=(_realJobSum+_nSalaryHoliday+_sickHoliday)*_oned;
							else
								_salaryAdd1=_realJobSum*_oned;
						}
						else
						{
							//缺勤一天扣两天
							_salaryAdd1=(_realJobSum-2*_absentSum)*_oned;
						}
						// With no absence, unpaid and sick leave count as paid days only if unpaid
						// ≤ 1, sick ≤ 2, they are not both above 0.5, and unpaid leave does not
						// come with exactly 2 sick days. For example, 20 worked days plus 1 sick
						// day at 200 gives 4200. Each absent day removes two days' pay: 10 worked
						// and 6 absent gives (10-12)*200 = -400. The cap limits only the upper
						// side, so 23 days (4600) becomes 4350.
						if (_salaryAdd1>_baseSalary) _salaryAdd1=_baseSalary;

						//加班工资
						_salaryAdd2=_overTime*_overTimeWorkSum;

						//全勤奖
						_salaryAdd3=0;
						// Overtime pay above is the contract rate times the attendance overtime,
						// for example 30 × 8 = 240. The full-attendance bonus is considered only
						// with zero absent days.
						if (_absentSum==0)
						{
							// Full bonus needs no unpaid leave and sick ≤ 0.5. Half is paid for
							// unpaid leave in (0, 0.5] with sick ≤ 0.5, or for sick leave in (0.5,
							// 2] with no unpaid leave. Anything else gets 0; for example, an
							// AllDuty of 200 with 1 sick day gives 100.
							if (_nSalaryHoliday>0.5 || _sickHoliday>2) _salaryAdd3=0;
							else if (_nSalaryHoliday>0 && _nSalaryHoliday<=0.5 && _sickHoliday>0.5 && _sickHoliday<=2) _salaryAdd3=0;
							else if (_nSalaryHoliday>0 && _nSalaryHoliday<=0.5) _salaryAdd3=_allDuty/2;
							else if (_sickHoliday>0.5 && _sickHoliday<=2) _salaryAdd3=_allDuty/2;
							else _salaryAdd3=_allDuty;
						}

						//考核
						_salaryAdd4=GetAssess(_tmpEmpID,_currentMonth);
						
						//病假及无薪假合计达5天且出勤不足时，补贴按出勤折算
						if ((_sickHoliday+_nSalaryHoliday)>=5 && _realJobSum<_maxDay)
						{
							// Prorates the station and specialty allowances by days worked. For
							// example, 600 with MaxDay 30 and 20 worked days gives 400. House and
							// other allowances are never prorated.
							_salaryAdd5=_stationAllowance/_maxDay*_realJobSum;
							_salaryAdd6=_specialtyAllowance/_maxDay*_realJobSum;
						}
						else
						{
							_salaryAdd5=_stationAllowance;
							_salaryAdd6=_specialtyAllowance;
						}
						
						_salaryAdd7=_houseAllowance ;//住房补贴
						_salaryAdd8=_otherAllowance;//其他

						//奖惩
						_prixTotal=GetPrixTotal(_tmpEmpID,_currentMonth);

						// Gross pay adds the eight parts and the rewards, which are items with
						// Flag 0. Fines, which are items with Flag 1, go to the deduction side
						// instead.
						_salaryAddTotal=_salaryAdd1+_salaryAdd2+_salaryAdd3+_salaryAdd4+_salaryAdd5+_salaryAdd6
							+_salaryAdd7+_salaryAdd8+_prixTotal;

						// Deductions are loans, drug charges, insurance (annuity plus medicare)
						// and fines. Both totals are stored in the insert below, but no net amount
						// is computed here.
						_salaryMinus1=GetLoanCharge(_tmpEmpID,_currentMonth);//借款
						_salaryMinus2=GetDrugCharge(_tmpEmpID,_currentMonth);
						//保险
						_salaryMinus3=_annuity+_medicare;
						_forFeitTotal=GetForFeitTotal(_tmpEmpID,_currentMonth);
						_salaryMinusTotal=_salaryMinus1+_salaryMinus2+_salaryMinus3+_forFeitTotal;
						
						//应发记入数据库
						_sql="Insert Into HR_Salaries(CurrentMonth,MaxDay,EmpID,SalaryTypeID,"
							+"SalaryAdd1,"
							+"SalaryAdd2,"
							+"SalaryAdd3,"
							+"SalaryAdd4,"
							+"SalaryAdd5,"
							+"SalaryAdd6,"
							+"SalaryAdd7,"
							+"SalaryAdd8,"
							+"PrixTotal,"
							+"SalaryAddTotal,"
							+"SalaryMinus1,"
							+"SalaryMinus2,"
							+"SalaryMinus3,"
							+"ForFeitTotal,"
							+"SalaryMinusTotal,"
							+"CreateBy) Values('"
							+SqlText(_currentMonth)+"',"+_maxDay+","+_tmpEmpID+","+_salaryTypeID
							+","+_salaryAdd1+","+_salaryAdd2+","+_salaryAdd3
							+","+_salaryAdd4+","+_salaryAdd5+","+_salaryAdd6
							+","+_salaryAdd7+","+_salaryAdd8+","+_prixTotal
							+","+_salaryAddTotal+","+_salaryMinus1+","+_salaryMinus2
							+","+_salaryMinus3+","+_forFeitTotal+","+_salaryMinusTotal
							+","+Global.UserID+");";
							//执行计薪
							if (_db.ExecuteNonQuery(_sql)==0) {_account+=1;}
					}
					
					// Advances to the next employee whether or not the insert counted as done.
					_index+=1;
					//执行下一编号
					}
				this.Cursor=Cursors.Default;
				_frmWait.Close();
				// For example, 50 matched employees, 3 of them without checked attendance, give a
				// total of 50 and at most 47 settled.
				MessageBox.Show("薪资已计算完毕,总人数为"+_sum+",已结算人数为"+_account,"信息提示",MessageBoxButtons.OK);
			}			
		}

		//取得奖惩总额
		private double GetPrixTotal(string _empID,string _currentMonth)
		{
			// Sums checked reward or fine money for items with Flag 0, dated in the month's
			// calendar year and month. For 202403, Year is compared with '2024' and Month with
			// '03'. ISNULL makes an empty match return 0 instead of NULL.
			string _sql="Select ISNULL(Sum(A.Money),0) PrixTotal From HR_PrixForfeits A,"
				+"HR_SalaryItems B Where A.SalaryItemID=B.ID And Year(PrixForfeitDate)='"
				+SqlText(_currentMonth.Substring(0,4))+"' And Month(PrixForfeitDate)='"+SqlText(_currentMonth.Substring(4,2))
				+"' And EmpID="+_empID+" And B.Flag=0 And A.Checked=1";
			clsDbCommon _db = new clsDbCommon();					//定义数据库连接对象
			DataSet _ds=_db.GetCachedDataset(_sql);
			// A missing result or no row also yields 0, so one failed lookup never stops the
			// salary loop.
			if (_ds==null) return 0;
			else if (_ds.Tables[0].Rows.Count==0) return 0;
			else return System.Convert.ToDouble(_ds.Tables[0].Rows[0][0]);
		}

		//取得罚款总额
		private double GetForFeitTotal(string _empID,string _currentMonth)
		{
			// Same query as GetPrixTotal but for items with Flag 1. The alias PrixTotal is unused
			// because the value is read by column index.
			string _sql="Select ISNULL(Sum(A.Money),0) PrixTotal From HR_PrixForfeits A,"
				+"HR_SalaryItems B Where A.SalaryItemID=B.ID And Year(PrixForfeitDate)='"
				+SqlText(_currentMonth.Substring(0,4))+"' And Month(PrixForfeitDate)='"+SqlText(_currentMonth.Substring(4,2))
				+"' And EmpID="+_empID+" And B.Flag=1 And A.Checked=1";
			clsDbCommon _db = new clsDbCommon();					//定义数据库连接对象
			DataSet _ds=_db.GetCachedDataset(_sql);
			if (_ds==null) return 0;
			else if (_ds.Tables[0].Rows.Count==0) return 0;
			else return System.Convert.ToDouble(_ds.Tables[0].Rows[0][0]);
		}

		//取得药品费用总额
		private double GetDrugCharge(string _empID,string _currentMonth)
		{
			// Total of checked drug charges dated in the given calendar year and month, 0 when
			// there are none.
			string _sql="Select ISNULL(Sum(DrugCharge),0) DrugChargeTotal "
				+"From HR_DrugCharges Where Checked=1 And Year(DrugDate)='"
				+SqlText(_currentMonth.Substring(0,4))+"' And Month(DrugDate)='"+SqlText(_currentMonth.Substring(4,2))
				+"' And EmpID="+_empID;

			clsDbCommon _db = new clsDbCommon();					//定义数据库连接对象
			DataSet _ds=_db.GetCachedDataset(_sql);
			if (_ds==null) return 0;
			else if (_ds.Tables[0].Rows.Count==0) return 0;
			else return System.Convert.ToDouble(_ds.Tables[0].Rows[0][0]);
		}
		
		//取得借款总额
		private double GetLoanCharge(string _empID,string _currentMonth)
		{
			// Total of checked loans dated in the given year and month, deducted in full in that
			// month.
			string _sql="Select ISNULL(Sum(LoanCharge),0) LoanChargeTotal "
				+"From HR_Loans Where Checked=1 And Year(LoanDate)='"
				+SqlText(_currentMonth.Substring(0,4))+"' And Month(LoanDate)='"+SqlText(_currentMonth.Substring(4,2))
				+"' And EmpID="+_empID;
			clsDbCommon _db = new clsDbCommon();					//定义数据库连接对象
			DataSet _ds=_db.GetCachedDataset(_sql);
			if (_ds==null) return 0;
			else if (_ds.Tables[0].Rows.Count==0) return 0;
			else return System.Convert.ToDouble(_ds.Tables[0].Rows[0][0]);
		}

		//取得考核扣款总额
		private double GetAssess(string _empID,string _currentMonth)
		{
			// Matches on the CurrentMonth string rather than on a date, so the stored text must
			// use the same yyyyMM form as the month box.
			string _sql="Select ISNULL(Sum(Assess),0) From HR_Assess Where Checked=1 And EmpID="
				+_empID+" And CurrentMonth='" + SqlText(_currentMonth) + "'";
			clsDbCommon _db = new clsDbCommon();					//定义数据库连接对象
			DataSet _ds=_db.GetCachedDataset(_sql);
			if (_ds==null) return 0;
			else if (_ds.Tables[0].Rows.Count==0) return 0;
			else return System.Convert.ToDouble(_ds.Tables[0].Rows[0][0]);
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			//退出
			this.Close();
		}

		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			this.CheckDate();
		}

		//执行检验
		private void CheckDate()
		{
			//检查月份是否输入
			string _currentMonth=this.txtMonth.Text.Trim();
			// The range clauses are kept apart in _where so that all three queries below apply the
			// same filter.
			string _sql="";
			string _where="";
			if (_currentMonth=="")
			{
				MessageBox.Show("请输入结算月份!","信息提示",MessageBoxButtons.OK);	//提示信息
				return;
			}
			
			//读取指定输入条件的人员
			_sql="Select Count(1) From HR_Employees A,HR_Departments B Where A.DepartID=B.ID "
				+ "And (A.DimissionDate is null Or Replace(Convert(Varchar(7),A.DimissionDate,120),'-','')>'"+SqlText(_currentMonth)+"')";
			if (txtDepartNOF.Text.Trim()!="") _where+=" And B.DepartNO>='"+SqlText(txtDepartNOF.Text.Trim())+"'";
			if (txtDepartNOT.Text.Trim()!="") _where+=" And B.DepartNO<='"+SqlText(txtDepartNOT.Text.Trim())+"'";
			if (txtEmpNOF.Text.Trim()!="") _where+=" And A.EmpNO>='"+SqlText(txtEmpNOF.Text.Trim())+"'";
			if (txtEmpNOT.Text.Trim()!="") _where+=" And A.EmpNO<='"+SqlText(txtEmpNOT.Text.Trim())+"'";
			_sql+=_where;

			clsDbCommon _db = new clsDbCommon();					//定义数据库连接对象
			DataSet _ds=_db.GetCachedDataset(_sql);
			if (_ds==null || _ds.Tables[0].Rows.Count==0)
			{
				// Returns early and leaves the two list boxes showing the results of any previous
				// check.
				return;
			}
			else
			{
				this.txtAllEmp.Text=_ds.Tables[0].Rows[0][0].ToString();
			}

			_ds=null;

			//尚无考勤的员工
			_sql="Select A.EmpNO From HR_Employees A,HR_Departments B Where A.DepartID=B.ID "
				+ "And (A.DimissionDate is null Or Replace(Convert(Varchar(7),A.DimissionDate,120),'-','')>'"+SqlText(_currentMonth)+"')"
				+ _where;
			// Lists employees without checked attendance for the month; these are the employees
			// Account skips for an empty Tables[0].
			_sql+=" And Not Exists(Select 1 From HR_Attendances C Where C.CurrentMonth='"+SqlText(_currentMonth)+"' And C.Checked=1 And C.EmpID=A.ID)";
			_ds=_db.GetCachedDataset(_sql);
			if (_ds==null || _ds.Tables[0].Rows.Count==0)
			{
				this.txtNoDuty.Text="";
			}
			else
			{
				// Builds text such as 总数:2;编号:E01,E02 from a trailing-comma list, then removes the
				// final comma.
				this.txtNoDuty.Text="总数:"+_ds.Tables[0].Rows.Count+";编号:";
				for (int i=0;i<_ds.Tables[0].Rows.Count;i++)
					this.txtNoDuty.Text+=_ds.Tables[0].Rows[i][0].ToString()+",";
				this.txtNoDuty.Text=this.txtNoDuty.Text.Remove(this.txtNoDuty.Text.Length-1);
			}

			_ds=null;
			//尚无薪资的员工
			_sql="Select A.EmpNO From HR_Employees A,HR_Departments B Where A.DepartID=B.ID "
				+ "And (A.DimissionDate is null Or Replace(Convert(Varchar(7),A.DimissionDate,120),'-','')>'"+SqlText(_currentMonth)+"')"
				+ _where;
			// Lists employees with no checked salary change valid at or before the month; these
			// are the employees Account skips for an empty Tables[1].
			_sql+=" And Not Exists(Select Top 1 1 From HR_SalaryChanges C Where C.Checked=1 And C.EmpID=A.ID And ValidMonth<='"+SqlText(_currentMonth)+"' Order By ValidMonth Desc)";
			_ds=_db.GetCachedDataset(_sql);
			if (_ds==null || _ds.Tables[0].Rows.Count==0)
			{
				this.txtNoSalary.Text="";
			}
			else
			{
				this.txtNoSalary.Text="总数:"+_ds.Tables[0].Rows.Count+";编号:";
				for (int i=0;i<_ds.Tables[0].Rows.Count;i++)
					this.txtNoSalary.Text+=_ds.Tables[0].Rows[i][0].ToString()+",";
				this.txtNoSalary.Text=this.txtNoSalary.Text.Remove(this.txtNoSalary.Text.Length-1);
			}

			_ds=null;
		}
		#endregion
	}
}
