/*
 * Drives three HR desktop screens (shift scheduling, attendance costing and salary computing) on
 * an STA thread. Each test seeds its departments, employees, shifts and records with plain SQL
 * through one shared clsDbCommon. It then opens a form, fills editors with Type or the editors'
 * pick lists, and presses buttons. Results are read back from the tables. Answer wraps every
 * click: a 50 ms WinForms timer fires inside the modal loops the click opens, closes each message
 * box while recording its text, and answers pick lists. Open must come before any Find, and Type
 * runs validation, so values are looked up in the order a user would enter them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DbCommon;
using DevExpress.XtraEditors;
using NUnit.Framework;

namespace Hr.Tests
{
	// The HR screens driven as a user would, under Xvfb, against the stand-in (catalog HrDesk).
	[Apartment(ApartmentState.STA)]
	public class ScreenTests
	{
		/// <summary>
		/// One instance for all tests; Sql and Query both go through it.
		/// </summary>
		static readonly clsDbCommon db = new clsDbCommon();

		static void Sql(string sql)
		{
			// The test treats a return of 0 from ExecuteNonQuery as success and shows the
			// statement when it is not.
			Assert.AreEqual(0, db.ExecuteNonQuery(sql), sql);
		}

		static DataTable Query(string sql)
		{
			// A null DataSet means the query failed; the statement is reported.
			DataSet ds = db.GetCachedDataset(sql);
			Assert.IsNotNull(ds, sql);
			return ds.Tables[0];
		}

		static int Id(string sql)
		{
			return Convert.ToInt32(Query(sql).Rows[0][0]);
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			// The search goes through every nested container and takes the first match; a missing
			// name throws IndexOutOfRangeException.
			return (T)form.Controls.Find(name, true)[0];
		}

		// Runs action while a timer answers the modal windows it opens: message boxes are closed
		// (their texts returned), a pick list gets pick.
		static List<string> Answer(Action action, Action<Form> pick = null)
		{
			var texts = new List<string>();
			// A WinForms timer ticks on the UI thread, so its ticks run inside the message loop of
			// any modal window the action opens.
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// Copying first means that closing a form does not change Application.OpenForms
				// while it is being looped over.
				foreach (Form f in new List<Form>(EnumerateForms()))
				{
					// Message boxes are recognised by their private msgbox_text field, read
					// through reflection.
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					if (text != null && f.Visible)
					{
						texts.Add((string)text.GetValue(f));
						f.Close();
					}
					else if (f is HR.PickList && f.Visible && pick != null)
						pick(f);
				}
			};
			// Started before the action, so the first box is answered within about 50 ms.
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Stopped in finally, so a failing action leaves no timer that would close windows
				// during later tests.
				timer.Stop();
				timer.Dispose();
			}
			return texts;
		}

		static IEnumerable<Form> EnumerateForms()
		{
			foreach (Form f in Application.OpenForms)
				yield return f;
		}

		// Picks the row whose column has value in a pick list, and confirms it.
		static Action<Form> Pick(string column, string value)
		{
			return f =>
			{
				// The grid is taken to be the pick list's first control.
				var grid = (DataGridView)f.Controls[0];
				foreach (DataGridViewRow row in grid.Rows)
					row.Selected = row.Cells[column].Value.ToString() == value;
				// Setting DialogResult ends the modal pick list with OK.
				f.DialogResult = DialogResult.OK;
			};
		}

		// Clicks the editor's own button, which stands over its right end.
		static void ClickEditor(ButtonEdit editor, Action<Form> pick)
		{
			// The button is found by its bounds overlapping the editor inside the same parent;
			// each such click runs under Answer with the pick action.
			foreach (Control c in editor.Parent.Controls)
				if (c is Button && c.Bounds.IntersectsWith(editor.Bounds))
					Answer(() => ((Button)c).PerformClick(), pick);
		}

		// Types into an editor and leaves it, so that its Validating runs.
		static void Type(Form form, Control editor, string text)
		{
			// Focus comes first, so that ValidateChildren later treats the editor as left and its
			// Validating handler runs.
			editor.Focus();
			editor.Text = text;
			form.ValidateChildren();
			// Lets the events raised by validation finish before the test reads the form.
			Application.DoEvents();
		}

		static List<string> Click(Form form, string button)
		{
			return Answer(() => Find<Button>(form, button).PerformClick());
		}

		// A number as the screens show it: 8.0000 is 8, 1.5000 is 1.5.
		static string N(object value)
		{
			// "0.##" keeps at most two decimals and drops trailing zeros, so 9.5000 becomes "9.5";
			// strings pass through unchanged.
			return value is string ? (string)value : Convert.ToDecimal(value).ToString("0.##");
		}

		static T Open<T>() where T : Form, new()
		{
			T form = new T();
			form.Show();
			// Pumps the messages, so the form's load code has run before the test finds its
			// controls.
			Application.DoEvents();
			return form;
		}

		// Departments Dnn and employees Ennn of one test.
		static void Staff(string depart, params string[] employees)
		{
			// The department id is read back by number so the employees can point to it; Annuity
			// and Medicare are set to 1 for each employee.
			Sql("Insert Into HR_Departments(DepartNO,DepartName) Values('" + depart + "','部门" + depart + "')");
			int id = Id("Select ID From HR_Departments Where DepartNO='" + depart + "'");
			foreach (string e in employees)
				Sql("Insert Into HR_Employees(EmpNO,EmpName,DepartID,Annuity,Medicare) Values('" + e + "','员工" + e + "'," + id + ",1,1)");
		}

		static int Emp(string no)
		{
			return Id("Select ID From HR_Employees Where EmpNO='" + no + "'");
		}

		static int Shift(string no, string start, string end, int flag)
		{
			// Only the time of day matters, so every time uses a fixed base date; the attendance
			// window is 06:00 to 23:00 around the duty hours given.
			Sql("Insert Into HR_Schedules(ScheduleNO,ScheduleName,AttendanceStart,DutyStart,DutyEnd,AttendanceEnd,flag) Values('" + no +
				"','班次" + no + "','1900-01-01 06:00','1900-01-01 " + start + "','1900-01-01 " + end + "','1900-01-01 23:00'," + flag + ")");
			return Id("Select ID From HR_Schedules Where ScheduleNO='" + no + "'");
		}

		[Test]
		public void SomeSchedulesAssignsAShiftOverARangeAndReplacesUncheckedRows()
		{
			Staff("D01", "E001", "E002");
			Staff("D02", "E003", "E004");
			Sql("Update HR_Employees Set DimissionDate='2008-03-04' Where EmpNO='E004'");
			int day = Shift("S01", "08:00", "16:00", 0), late = Shift("S02", "09:00", "17:00", 0);
			var form = Open<HR.SomeSchedules>();
			var scheduleNO = Find<ButtonEdit>(form, "btnScheduleNO");
			Type(form, Find<DateEdit>(form, "dteScheduleDateF"), "03/03/2008");
			Type(form, Find<DateEdit>(form, "dteScheduleDateT"), "03/06/2008");
			// With no shift chosen, saving is refused with a single message.
			Assert.AreEqual(new List<string> { "数据不合法！" }, Click(form, "btnSave"));

			// Picking a shift fills in its name, which is checked next.
			ClickEditor(scheduleNO, Pick("ScheduleNO", "S01"));
			Assert.AreEqual("S01", scheduleNO.Text);
			Assert.AreEqual("班次S01", Find<TextBox>(form, "txtScheduleName").Text);
			ClickEditor(Find<ButtonEdit>(form, "btnDepartNOF"), Pick("DepartNO", "D01"));
			Type(form, Find<ButtonEdit>(form, "btnDepartNOT"), "D01");
			Assert.AreEqual(new List<string> { "操作完成！" }, Click(form, "btnSave"));
			string rows = "Select A.ScheduleID,A.ScheduleDate,E.EmpNO,A.Checked,A.CreateBy From HR_EmpSchedules A,HR_Employees E Where A.EmpID=E.ID ";
			// Two employees times four days gives 8 rows, all with the day shift.
			Assert.AreEqual(8, Query(rows + "And E.EmpNO In ('E001','E002') And A.ScheduleID=" + day).Rows.Count);
			// The second department is outside the department range, so it gets nothing.
			Assert.AreEqual(0, Query(rows + "And E.EmpNO In ('E003','E004')").Rows.Count);

			// A checked row stays; the unchecked ones of the range get the new shift.
			Sql("Update HR_EmpSchedules Set Checked=1 Where ScheduleDate='2008-03-03' And EmpID=" + Emp("E001"));
			// Typing a number, with no pick list, also looks up the shift name.
			Type(form, scheduleNO, "S02");
			Assert.AreEqual("班次S02", Find<TextBox>(form, "txtScheduleName").Text);
			Click(form, "btnSave");
			// The one checked row keeps the old shift; the other 7 of the 8 are replaced.
			Assert.AreEqual(1, Query(rows + "And A.ScheduleID=" + day).Rows.Count);
			Assert.AreEqual(7, Query(rows + "And A.ScheduleID=" + late).Rows.Count);

			// An employee range; E004 left on 03-04 and gets only the days before.
			Type(form, Find<ButtonEdit>(form, "btnDepartNOF"), "");
			Type(form, Find<ButtonEdit>(form, "btnDepartNOT"), "");
			ClickEditor(Find<ButtonEdit>(form, "btnEmpNOF"), Pick("EmpNO", "E003"));
			Type(form, Find<ButtonEdit>(form, "btnEmpNOT"), "E004");
			Click(form, "btnSave");
			// E003 gets all four days, while E004 left on the range's second day and gets only the
			// first.
			Assert.AreEqual(4, Query(rows + "And E.EmpNO='E003'").Rows.Count);
			DataTable left = Query(rows + "And E.EmpNO='E004'");
			Assert.AreEqual(1, left.Rows.Count);
			Assert.AreEqual(new DateTime(2008, 3, 3), left.Rows[0]["ScheduleDate"]);
			Assert.AreEqual(0, left.Rows[0]["CreateBy"]);

			// A number that does not exist is not kept.
			Type(form, Find<ButtonEdit>(form, "btnDepartNOF"), "D99");
			// An unknown department number is cleared by validation, and so is an unknown employee
			// number.
			Assert.AreEqual("", Find<ButtonEdit>(form, "btnDepartNOF").Text);
			Type(form, Find<ButtonEdit>(form, "btnEmpNOT"), "E999");
			Assert.AreEqual("", Find<ButtonEdit>(form, "btnEmpNOT").Text);
			form.Close();
		}

		[Test]
		public void CardResultsComputesDaysAndTheMonthsTotals()
		{
			Staff("D10", "E101");
			int emp = Emp("E101");
			// The shifts differ in flag, and S14 in OverFlag; the expected rows below show how
			// each is counted.
			int work = Shift("S10", "08:00", "16:00", 0), leave = Shift("S11", "08:00", "16:00", 1), weekend = Shift("S12", "08:00", "18:00", 7);
			int overtime = Shift("S13", "08:00", "16:00", 6), allOver = Shift("S14", "08:00", "16:00", 0), other = Shift("S15", "08:00", "16:00", 3);
			Sql("Update HR_Schedules Set OverFlag=1 Where ID=" + allOver);
			// 2008-03-03 is a Monday.
			string[] days = { "03/03/2008", "03/04/2008", "03/05/2008", "03/06/2008", "03/07/2008", "03/08/2008", "03/09/2008", "03/10/2008", "03/11/2008", "03/12/2008" };
			// Four work days, a leave day, two weekend days, an overtime day, an all-overtime day
			// and one flagged 3.
			int[] shifts = { work, work, work, work, leave, weekend, weekend, overtime, allOver, other };
			for (int i = 0; i < days.Length; i++)
				Sql("Insert Into HR_EmpSchedules(EmpID,ScheduleDate,ScheduleID,Checked) Values(" + emp + ",'" + days[i] + "'," + shifts[i] + ",1)");
			// Day 1 is on time; day 2 clocks in 20 minutes late; day 3 leaves 30 minutes early;
			// days 6 and 7 cover the ten-hour weekend shift; day 8 leaves 30 minutes early.
			foreach (string card in new string[] { "03/03/2008 07:50", "03/03/2008 16:10", "03/04/2008 08:20", "03/04/2008 16:05",
				"03/05/2008 07:55", "03/05/2008 15:30", "03/08/2008 07:50", "03/08/2008 18:00", "03/09/2008 07:50", "03/09/2008 18:30",
				"03/10/2008 07:50", "03/10/2008 15:30", "03/11/2008 07:50", "03/11/2008 16:10" })
				Sql("Insert Into HR_CardRecords(EmpID,CardDateTime,Checked) Values(" + emp + ",'" + card + "',1)");
			// An unchecked card is ignored, so day 4 counts as absent with no DutyStart.
			Sql("Insert Into HR_CardRecords(EmpID,CardDateTime,Checked) Values(" + emp + ",'03/06/2008 07:59',0)");

			var form = Open<HR.CardResults>();
			Type(form, Find<DateEdit>(form, "dteDateF"), "03/31/2008");
			Type(form, Find<DateEdit>(form, "dteDateT"), "04/01/2008");
			// A range that crosses a month boundary is refused by both buttons, with separate
			// messages.
			Assert.AreEqual(new List<string> { "只能核算同一月份的考勤数据！" }, Click(form, "btnCheck"));
			Assert.AreEqual(new List<string> { "只能统计同一月份的考勤数据！" }, Click(form, "btnAccount"));

			Type(form, Find<DateEdit>(form, "dteDateF"), "03/01/2008");
			Type(form, Find<DateEdit>(form, "dteDateT"), "03/31/2008");
			ClickEditor(Find<ButtonEdit>(form, "bteEmpNOF"), Pick("EmpNO", "E101"));
			Type(form, Find<ButtonEdit>(form, "bteEmpNOT"), "E101");
			Assert.AreEqual(new List<string> { "核算完毕！" }, Click(form, "btnCheck"));
			DataTable r = Query("Select * From HR_CardResults Where EmpID=" + emp + " Order By CurrentDate");
			// One result row per scheduled day.
			Assert.AreEqual(10, r.Rows.Count);
			// Duty, paid leave, late and early minutes, absence and overtime in hours; on the weekend
			// all of the shift but half an hour is overtime, on an overtime shift all of it.
			string[] expected = { "8 0 0 0 0 0", "8 0 20 0 0 0", "8 0 0 30 0 0", "0 0 0 0 8 0", "0 8 0 0 0 0", "0 0 0 0 0 9.5",
				"0 0 0 0 0 9.5", "0 0 0 30 0 8", "0 0 0 0 0 8", "0 0 0 0 0 0" };
			for (int i = 0; i < 10; i++)
			{
				DataRow row = r.Rows[i];
				string[] columns = { "Duty", "GeneralHoliday1", "LateTime", "LeaveTime", "Absent", "OverTime1" };
				Assert.AreEqual(expected[i], string.Join(" ", Array.ConvertAll(columns, c => N(row[c]))), days[i]);
			}
			// DutyStart holds the first card actually read, 08:20 on the late day.
			Assert.AreEqual(new DateTime(2008, 3, 4, 8, 20, 0), r.Rows[1]["DutyStart"]);
			Assert.AreEqual(DBNull.Value, r.Rows[3]["DutyStart"]);
			// The day on the shift flagged 3 has no cards and is counted as 8 hours of
			// GeneralHoliday2.
			Assert.AreEqual(8m, r.Rows[9]["GeneralHoliday2"]);

			// The day of an exception record counts as entered there.
			Sql("Insert Into HR_ExceptionRecords(EmpID,CurrentDate,Duty) Values(" + emp + ",'03/06/2008',8)");
			// Pressed twice; the second run must not add a second monthly row.
			Assert.AreEqual(new List<string> { "统计完毕！" }, Click(form, "btnAccount"));
			Click(form, "btnAccount");
			DataTable a = Query("Select MaxDay,DutyDay,GeneralHoliday1,GeneralHoliday2,AbsentDay,OverTime From HR_Attendances Where CurrentMonth='200803' And EmpID=" + emp);
			Assert.AreEqual(1, a.Rows.Count);
			// MaxDay is the number of days in the month, 31 here.
			Assert.AreEqual(31, a.Rows[0]["MaxDay"]);
			// DutyDay 4 is the three worked days plus day 4, now counted through the exception
			// record, which is also why AbsentDay is 0; OverTime 35 is 9.5 + 9.5 + 8 + 8.
			Assert.AreEqual(4m, a.Rows[0]["DutyDay"]);
			Assert.AreEqual(1m, a.Rows[0]["GeneralHoliday1"]);
			Assert.AreEqual(1m, a.Rows[0]["GeneralHoliday2"]);
			Assert.AreEqual(0m, a.Rows[0]["AbsentDay"]);
			Assert.AreEqual(35m, a.Rows[0]["OverTime"]);
			form.Close();
		}

		[Test]
		public void SomeSalariesListsMissingDataAndComputesSalaries()
		{
			Staff("D20", "E201", "E202", "E203", "E204", "E205", "E206");
			// The type's Annuity 100 and Medicare 50 make the 150 insurance deduction seen below,
			// and its AllDuty 200 is the full-attendance bonus.
			Sql("Insert Into HR_SalaryTypes(SalaryTypeName,Annuity,Medicare,AllDuty) Values('月薪',100,50,200)");
			int type = Id("Select Max(ID) From HR_SalaryTypes");
			// DutyDay, AbsentDay, SickHoliday, NSalaryHoliday of April 2008 (30 days).
			var attendance = new Dictionary<string, string> { { "E201", "22,0,0,0" }, { "E202", "20,1,0,0" }, { "E203", "21,0,1,0" }, { "E204", "15,0,3,2" }, { "E206", "22,0,0,0" } };
			foreach (var e in attendance)
				Sql("Insert Into HR_Attendances(CurrentMonth,EmpID,MaxDay,OverTime,DutyDay,AbsentDay,SickHoliday,NSalaryHoliday,Checked) Values('200804'," + Emp(e.Key) + ",30,10," + e.Value + ",1)");
			foreach (string e in new string[] { "E201", "E202", "E203", "E204", "E205" })
			{
				// The salary row valid from an earlier month applies; the later 9999 row has a
				// later valid month and is not used.
				Sql("Insert Into HR_SalaryChanges(EmpID,SalaryTypeID,ValidMonth,BaseSalary,StationAllowance,SpecialtyAllowance,HouseAllowance,OtherAllowance,OverTime,Checked) Values(" +
					Emp(e) + "," + type + ",'200801',4350,600,300,200,100,20,1)");
				Sql("Insert Into HR_SalaryChanges(EmpID,SalaryTypeID,ValidMonth,BaseSalary,Checked) Values(" + Emp(e) + "," + type + ",'200805',9999,1)");
			}
			int reward = 0, fine = 0;
			Sql("Insert Into HR_SalaryItems(ItemName,Flag) Values('奖励',0)");
			reward = Id("Select Max(ID) From HR_SalaryItems");
			Sql("Insert Into HR_SalaryItems(ItemName,Flag) Values('罚款',1)");
			fine = Id("Select Max(ID) From HR_SalaryItems");
			int a = Emp("E201");
			// Only checked rows in the computed month count: the 80 reward, 30 fine, 300 loan, 40
			// drugs and 50 assessment; the reward in the next month and the unchecked 500 drug
			// charge do not.
			Sql("Insert Into HR_PrixForfeits(EmpID,SalaryItemID,PrixForfeitDate,Money,Checked) Values(" + a + "," + reward + ",'04/10/2008',80,1)");
			Sql("Insert Into HR_PrixForfeits(EmpID,SalaryItemID,PrixForfeitDate,Money,Checked) Values(" + a + "," + reward + ",'05/10/2008',1000,1)");
			Sql("Insert Into HR_PrixForfeits(EmpID,SalaryItemID,PrixForfeitDate,Money,Checked) Values(" + a + "," + fine + ",'04/11/2008',30,1)");
			Sql("Insert Into HR_Loans(EmpID,LoanDate,LoanCharge,Checked) Values(" + a + ",'04/12/2008',300,1)");
			Sql("Insert Into HR_DrugCharges(EmpID,DrugDate,DrugCharge,Checked) Values(" + a + ",'04/13/2008',40,1)");
			Sql("Insert Into HR_DrugCharges(EmpID,DrugDate,DrugCharge,Checked) Values(" + a + ",'04/14/2008',500,0)");
			Sql("Insert Into HR_Assess(EmpID,CurrentMonth,Assess,Checked) Values(" + a + ",'200804',50,1)");

			var form = Open<HR.SomeSalaries>();
			// Both buttons refuse to run with no month entered.
			Assert.AreEqual(new List<string> { "请输入结算月份!" }, Click(form, "btnCheck"));
			Assert.AreEqual(new List<string> { "请输入结算月份!" }, Click(form, "btnAccount"));
			Find<TextBox>(form, "txtMonth").Text = "200804";
			Find<TextBox>(form, "txtEmpNOF").Text = "E201";
			Find<TextBox>(form, "txtEmpNOT").Text = "E206";
			Click(form, "btnCheck");
			// The range E201..E206 holds six employees; the two lists each report the one employee
			// lacking data.
			Assert.AreEqual("6", Find<TextBox>(form, "txtAllEmp").Text);
			Assert.AreEqual("总数:1;编号:E205", Find<TextBox>(form, "txtNoDuty").Text);
			Assert.AreEqual("总数:1;编号:E206", Find<TextBox>(form, "txtNoSalary").Text);

			// Of the 6 in range, only the 4 with both attendance and salary are computed.
			Assert.AreEqual(new List<string> { "薪资已计算完毕,总人数为6,已结算人数为4" }, Click(form, "btnAccount"));
			// A second run recomputes the same employees without adding rows, leaving 4.
			Click(form, "btnAccount");
			DataTable s = Query("Select E.EmpNO,S.* From HR_Salaries S,HR_Employees E Where S.EmpID=E.ID And S.CurrentMonth='200804' Order By E.EmpNO");
			Assert.AreEqual(4, s.Rows.Count);
			// Attendance pay (capped), overtime, full-attendance bonus, assessment, station and
			// specialty allowances, house, other, rewards; loans, drugs, insurance, fines.
			string[] expected = {
				"E201 4350 200 200 50 600 300 200 100 80 6080 300 40 150 30 520",
				"E202 3600 200 0 0 600 300 200 100 0 5000 0 0 150 0 150",
				"E203 4350 200 100 0 600 300 200 100 0 5850 0 0 150 0 150",
				"E204 3000 200 0 0 300 150 200 100 0 3950 0 0 150 0 150" };
			string[] columns = { "EmpNO", "SalaryAdd1", "SalaryAdd2", "SalaryAdd3", "SalaryAdd4", "SalaryAdd5", "SalaryAdd6", "SalaryAdd7", "SalaryAdd8",
				"PrixTotal", "SalaryAddTotal", "SalaryMinus1", "SalaryMinus2", "SalaryMinus3", "ForFeitTotal", "SalaryMinusTotal" };
			// E201 adds up to 4350+200+200+50+600+300+200+100+80 = 6080 and deducts 300+40+150+30
			// = 520.
			for (int i = 0; i < 4; i++)
				Assert.AreEqual(expected[i], string.Join(" ", Array.ConvertAll(columns, c => N(s.Rows[i][c]))));
			// A checked salary is kept and not computed again.
			Sql("Update HR_Salaries Set Checked=1 Where EmpID=" + a);
			// The checked employee drops out of the total as well, leaving 5 in range and 3
			// computed.
			Assert.AreEqual(new List<string> { "薪资已计算完毕,总人数为5,已结算人数为3" }, Click(form, "btnAccount"));
			Assert.AreEqual(4, Query("Select ID From HR_Salaries Where CurrentMonth='200804'").Rows.Count);
			// Everyone in E206..E206 has attendance: the check still goes on to the no-salary list.
			Find<TextBox>(form, "txtEmpNOF").Text = "E206";
			Click(form, "btnCheck");
			// With no one missing attendance, the no-duty box is empty.
			Assert.AreEqual("", Find<TextBox>(form, "txtNoDuty").Text);
			Assert.AreEqual("总数:1;编号:E206", Find<TextBox>(form, "txtNoSalary").Text);
			form.Close();
		}
	}
}
