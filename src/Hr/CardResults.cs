/*
 * Computes daily attendance results from shift schedules and card punches, then rolls them up into
 * monthly totals. The user picks a date range inside one calendar month and, optionally, inclusive
 * department-number and employee-number ranges; the picker buttons fill those range boxes by
 * looking up a number from an ID chosen in another form. btnCheck_Click reads the checked schedule
 * rows for the range, deletes existing HR_CardResults rows for the same dates and employees, and
 * inserts one freshly classified row per schedule entry. btnAccount_Click replaces the month's
 * HR_Attendances rows with per-employee sums. The two handlers share only the filter controls;
 * each creates its own clsDbCommon.
 */
namespace HR
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using DbCommon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using Microsoft.VisualBasic;
    using SystemFramework;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog form whose only state is its controls. Every calculation reads the controls' current
    /// values when a button is pressed, so nothing is cached between clicks.
    /// </summary>
    public class CardResults : System.Windows.Forms.Form
    {
        /// <summary>
        /// Lower bound of the employee-number filter; empty text disables it. The bound is compared
        /// as a string with &gt;=, so ordering is textual: "10" sorts before "9".
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit bteEmpNOF;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Upper bound of the employee-number filter (inclusive &lt;=); empty text disables it.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit bteEmpNOT;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Lower bound of the department-number filter, compared as text with &gt;=; empty disables
        /// it.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit bteDepartNOF;
        /// <summary>
        /// Upper bound of the department-number filter, compared as text with &lt;=; empty disables
        /// it.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit bteDepartNOT;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.Button btnAccount;
        /// <summary>
        /// Start of the date range. Its Text is spliced into the schedule and delete queries, and
        /// its month alone chooses the month that the statistics step aggregates.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dteDateF;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// End of the date range. It must fall in the same year and month as dteDateF, or both
        /// buttons refuse to run.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dteDateT;
        private System.Windows.Forms.Button btnExit;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls only. The default dates are applied later, in the Load handler.
        /// </summary>
        public CardResults()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Recalculates attendance for every checked schedule row in the range. For each row it
        /// finds the clock-in and clock-out punches, classifies the day, and writes one
        /// HR_CardResults row with minutes turned into hours. Late and early-leave values stay in
        /// minutes. A rerun over the same range replaces the earlier rows.
        /// </summary>
        private void btnCheck_Click(object sender, System.EventArgs e)
        {
            DateTime lDatetimeF=new DateTime(),lDatetimeT=new DateTime();
            try
            {
                // Convert.ToDateTime throws on a value it cannot convert. The catch below ends the
                // click without any message.
                lDatetimeF=Convert.ToDateTime(this.dteDateF.EditValue);
                lDatetimeT=Convert.ToDateTime(this.dteDateT.EditValue);
                // Only ranges inside one calendar month are accepted. For example, the 30th of one
                // month to the 2nd of the next has different Month values, so the user sees a
                // notice and nothing is read or deleted.
                if(lDatetimeF.Year!=lDatetimeT.Year || lDatetimeF.Month!=lDatetimeT.Month)
                {
                    MessageBox.Show("只能核算同一月份的考勤数据！","信息提示！");
                    return;
                }
            }
            catch
            {
                // Any conversion failure silently abandons the calculation, before any query has
                // run.
                return;
            }
            int lRecordNum=0;
            string lEmpID;
            int lWorkTypeFlag;
            bool lOverFlag;
            DateTime lScheduleAttendanceStart,lScheduleAttendanceEnd,lScheduleDutyStart,lScheduleDutyEnd;
            string lScheduleDate,lCardStart,lCardEnd;
            string lWhere,lSQL;
            // One clsDbCommon instance serves the schedule read, the delete, every punch lookup
            // and every insert in this click.
            clsDbCommon lDbCommon=new clsDbCommon();

            DataSet lScheduleDetailsDataSet;
            //读入排班数据
            lSQL="Select * From HR_ScheduleDetails_View Where Checked=1 And (ScheduleDate Between '"+this.dteDateF.Text.Replace("'","''")+"' And '"+this.dteDateT.Text.Replace("'","''")+"')";
            // lWhere is built once and reused in the delete subquery below, so the rows deleted
            // and the rows recalculated cover the same employees. Its column names are
            // unqualified, so they must resolve both in the schedule view and in the
            // employee/department join.
            lWhere="";
            // Each bound is added only when its box is non-empty, so any mix of open and closed
            // ends is allowed. All four comparisons are inclusive.
            if(this.bteDepartNOF.Text!="")lWhere+=" And DepartNO>='"+this.bteDepartNOF.Text.Replace("'","''")+"'";
            if(this.bteDepartNOT.Text!="")lWhere+=" And DepartNO<='"+this.bteDepartNOT.Text.Replace("'","''")+"'";
            if(this.bteEmpNOF.Text!="")lWhere+=" And EmpNO>='"+this.bteEmpNOF.Text.Replace("'","''")+"'";
            if(this.bteEmpNOT.Text!="")lWhere+=" And EmpNO<='"+this.bteEmpNOT.Text.Replace("'","''")+"'";
            // The base query already has a Where clause, so every appended condition starts with "
            // And ".
            lScheduleDetailsDataSet=lDbCommon.GetCachedDataset(lSQL+lWhere);
            // With no schedule rows the method returns before the delete, so existing results for
            // the range are left untouched.
            if(lScheduleDetailsDataSet==null || lScheduleDetailsDataSet.Tables[0].Rows.Count<1)
            {
                MessageBox.Show("找不到相应的排班记录！","信息提示！");
                return;
            }

            // The row count is fixed before the loop. Each schedule row produces at most one
            // insert.
            lRecordNum=lScheduleDetailsDataSet.Tables[0].Rows.Count;

            // Clears earlier results for the same dates and filtered employees so that a rerun
            // does not duplicate rows. "Where 1=1" lets lWhere, whose conditions each begin with "
            // And ", be appended whether or not it is empty.
            lSQL="Delete From HR_CardResults Where (CurrentDate Between '"+this.dteDateF.Text.Replace("'","''")+"' And '"+this.dteDateT.Text.Replace("'","''")+"') And EmpID In"+
                    "(Select A.ID From HR_Employees A Left Join HR_Departments B On A.DepartID=B.ID Where 1=1"+lWhere+")";

            lDbCommon.ExecuteNonQuery(lSQL);

            // Each pass handles one employee on one scheduled day. The accumulators are declared
            // inside the loop, so every row starts from zero.
            for(int i=0;i<lRecordNum;i++)
            {
                lEmpID=lScheduleDetailsDataSet.Tables[0].Rows[i]["EmpID"].ToString();
                // flag selects the branch in the switch below, unless OverFlag is set, which
                // overrides it entirely.
                lWorkTypeFlag=Convert.ToInt16(lScheduleDetailsDataSet.Tables[0].Rows[i]["flag"]);
                lOverFlag=Convert.ToBoolean(lScheduleDetailsDataSet.Tables[0].Rows[i]["OverFlag"]);
                // AttendanceStart and AttendanceEnd bound the window in which punches are
                // searched. DutyStart and DutyEnd are the shift itself and define lateness, early
                // leave and the span credited.
                lScheduleAttendanceStart=Convert.ToDateTime(lScheduleDetailsDataSet.Tables[0].Rows[i]["AttendanceStart"]);
                lScheduleAttendanceEnd=Convert.ToDateTime(lScheduleDetailsDataSet.Tables[0].Rows[i]["AttendanceEnd"]);
                lScheduleDutyStart=Convert.ToDateTime(lScheduleDetailsDataSet.Tables[0].Rows[i]["DutyStart"]);
                lScheduleDutyEnd=Convert.ToDateTime(lScheduleDetailsDataSet.Tables[0].Rows[i]["DutyEnd"]);
                // Kept as the row's string form and inserted verbatim as CurrentDate. Case 7 also
                // converts it to learn the weekday.
                lScheduleDate=lScheduleDetailsDataSet.Tables[0].Rows[i]["ScheduleDate"].ToString();

                // Reset for every row so one day's punch times never carry into the next. An empty
                // value later becomes SQL null.
                lCardStart="";
                lCardEnd="";

                // All of these hold minutes while the row is classified. The insert below divides
                // most of them by 60 to store hours.
                double lDuty=0; //出勤
                double lSalaryHoliday=0;    //带薪假
                double lNSalaryHoliday=0;   //无薪假
                double lOtherHoliday=0;
                double lLateTime=0;  //迟到
                double lLeaveTime=0; //早退
                double lAbsent=0;   //缺勤
                double lOverTime=0; //加班
                TimeSpan ts;

                DataSet lCardDataSet;
                DateTime lCurrentDate;

                // Overtime-flagged schedule: punches are classified exactly as for a normal day,
                // but any credited span goes to lOverTime instead of lDuty, and no break is
                // deducted.
                if(lOverFlag)
                {
                    // Two queries in one batch, split at DutyStart plus two hours. Clock-in is the
                    // latest checked punch from AttendanceStart up to the split; clock-out is the
                    // earliest punch after the split up to AttendanceEnd. Example: duty starts
                    // 08:00, so the split is 10:00; punches 07:50, 07:58, 17:05 and 17:40 give
                    // start 07:58 and end 17:05. The times are written with DateTime.ToString(),
                    // so they use the current culture's format.
                    lSQL="Select Max(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                        " And CardDateTime>='"+lScheduleAttendanceStart.ToString()+"' And CardDateTime<='"+lScheduleDutyStart.AddHours(2).ToString()+
                        "';Select Min(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                        " And CardDateTime>'"+lScheduleDutyStart.AddHours(2)+"' And CardDateTime<='"+lScheduleAttendanceEnd.ToString()+"'";
                    lCardDataSet=lDbCommon.GetCachedDataset(lSQL);
                    // A null dataset skips this schedule row completely, so no result row is
                    // inserted. The switch branches below use break instead, which still inserts a
                    // row.
                    if(lCardDataSet==null)continue;

                    // If either result set has no row, any single non-empty value found is kept
                    // for display, but the whole shift is counted as absent.
                    if(lCardDataSet.Tables[0].Rows.Count==0 || lCardDataSet.Tables[1].Rows.Count==0)
                    {
                        if(lCardDataSet.Tables[0].Rows.Count==1 && lCardDataSet.Tables[0].Rows[0][0].ToString()!="")
                            lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                        if(lCardDataSet.Tables[1].Rows.Count==1 && lCardDataSet.Tables[1].Rows[0][0].ToString()!="")
                            lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();
                        ts=lScheduleDutyEnd-lScheduleDutyStart;
                        lAbsent=this.GetMinutes(ts);
                    }
                    else
                    {
                        // An aggregate over no matching punches returns a NULL, and its ToString()
                        // is an empty string. That case is caught by the next test.
                        lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                        lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();

                        // A missing clock-in or clock-out makes the whole shift absent. Example:
                        // 08:00–17:00 gives 540 absent minutes.
                        if(lCardStart=="" || lCardEnd=="")
                        {
                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                            lAbsent=this.GetMinutes(ts);
                        }
                        else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                        {
                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                            lOverTime=this.GetMinutes(ts);
                        }
                        else if(Convert.ToDateTime(lCardStart)>lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                        {
                            ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                            // Up to 60 minutes late is recorded as lateness and the full span is
                            // still credited. Example: duty 08:00, punch 08:45 gives 45 late
                            // minutes and 540 credited; a punch at 09:10 is 70 minutes late, so
                            // the day becomes 540 absent minutes with no lateness.
                            if(this.GetMinutes(ts)<=60)
                            {
                                lLateTime=Math.Abs(this.GetMinutes(ts));
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lOverTime=this.GetMinutes(ts);
                            }
                            else
                            {
                                lLateTime=0;
                                lOverTime=0;
                                lDuty=0;
                                lLeaveTime=0;
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lAbsent=this.GetMinutes(ts);
                            }
                        }
                        else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd>Convert.ToDateTime(lCardEnd))
                        {
                            // Early-leave minutes are DutyEnd minus clock-out. Example: shift ends
                            // 17:00 and clock-out is 16:30, giving 30 minutes, which is within the
                            // 60-minute tolerance.
                            ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                            if(this.GetMinutes(ts)<=60)
                            {
                                lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lOverTime=this.GetMinutes(ts);
                            }
                            else
                            {
                                lLateTime=0;
                                lOverTime=0;
                                lDuty=0;
                                lLeaveTime=0;
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lAbsent=this.GetMinutes(ts);
                            }
                        }
                        else
                        {
                            ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                            if(this.GetMinutes(ts)<=60)
                            {
                                lLateTime=Math.Abs(this.GetMinutes(ts));
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lOverTime=this.GetMinutes(ts);
                            }
                            else
                            {
                                lLateTime=0;
                                lOverTime=0;
                                lDuty=0;
                                lLeaveTime=0;
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lAbsent=this.GetMinutes(ts);
                            }

                            // Early leave counts only if the lateness test left the day present.
                            // The else branch also clears lLateTime. Example: 20 minutes late plus
                            // 90 minutes early gives late 0 and absent 540.
                            ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                            if(lAbsent==0 && this.GetMinutes(ts)<=60)
                            {
                                lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lOverTime=this.GetMinutes(ts);
                            }
                            else
                            {
                                lLateTime=0;
                                lOverTime=0;
                                lDuty=0;
                                lLeaveTime=0;
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lAbsent=this.GetMinutes(ts);
                            }
                        }
                    }
                }
                else
                {
                    // Non-overtime schedules are handled by flag. 1–3 are leave types credited
                    // without punches, 4 and 5 do nothing, 6 is punch-based overtime, 7 splits
                    // weekends from weekdays, and any other value is an ordinary punch-based
                    // workday.
                    switch (lWorkTypeFlag)
                    {
                        //带薪假
                        case 1:
                            // Leave days copy the scheduled times into the card columns so the
                            // result row shows a full shift. The whole span goes to paid leave,
                            // which is written to GeneralHoliday1.
                            lCardStart=lScheduleDutyStart.ToString();
                            lCardEnd=lScheduleDutyEnd.ToString();
                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                            lSalaryHoliday=this.GetMinutes(ts);
                            break;
                        //无薪假
                        case 2:
                            // Same handling, but the span goes to NSalaryHoliday.
                            lCardStart=lScheduleDutyStart.ToString();
                            lCardEnd=lScheduleDutyEnd.ToString();
                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                            lNSalaryHoliday=this.GetMinutes(ts);
                            break;
                        case 3:
                            // Same handling, but the span goes to lOtherHoliday, which is written
                            // to the GeneralHoliday2 column.
                            lCardStart=lScheduleDutyStart.ToString();
                            lCardEnd=lScheduleDutyEnd.ToString();
                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                            lOtherHoliday=this.GetMinutes(ts);
                            break;
                        // No calculation for these flags. The row is still inserted with all
                        // values zero and null card times.
                        case 4:
                            break;
                        case 5:
                            break;
                        case 6:
                            // Same punch lookup and classification as the OverFlag branch, with
                            // credit going to lOverTime and no break deduction.
                            lSQL="Select Max(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                                " And CardDateTime>='"+lScheduleAttendanceStart.ToString()+"' And CardDateTime<='"+lScheduleDutyStart.AddHours(2).ToString()+
                                "';Select Min(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                                " And CardDateTime>'"+lScheduleDutyStart.AddHours(2)+"' And CardDateTime<='"+lScheduleAttendanceEnd.ToString()+"'";
                            lCardDataSet=lDbCommon.GetCachedDataset(lSQL);
                            // Unlike the OverFlag branch, break still reaches the insert, so a
                            // zero row is written.
                            if(lCardDataSet==null)break;

                            if(lCardDataSet.Tables[0].Rows.Count==0 || lCardDataSet.Tables[1].Rows.Count==0)
                            {
                                if(lCardDataSet.Tables[0].Rows.Count==1 && lCardDataSet.Tables[0].Rows[0][0].ToString()!="")
                                    lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                                if(lCardDataSet.Tables[1].Rows.Count==1 && lCardDataSet.Tables[1].Rows[0][0].ToString()!="")
                                    lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lAbsent=this.GetMinutes(ts);
                                // break leaves the switch with the full-shift absence already set.
                                break;
                            }
                            lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                            lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();

                            if(lCardStart=="" || lCardEnd=="")
                            {
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lAbsent=this.GetMinutes(ts);
                            }
                            else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                            {
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lOverTime=this.GetMinutes(ts);
                            }
                            else if(Convert.ToDateTime(lCardStart)>lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                            {
                                ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                                if(this.GetMinutes(ts)<=60)
                                {
                                    lLateTime=Math.Abs(this.GetMinutes(ts));
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lOverTime=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lLateTime=0;
                                    lOverTime=0;
                                    lDuty=0;
                                    lLeaveTime=0;
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }
                            }
                            else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd>Convert.ToDateTime(lCardEnd))
                            {
                                ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                                if(this.GetMinutes(ts)<=60)
                                {
                                    lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lOverTime=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lLateTime=0;
                                    lOverTime=0;
                                    lDuty=0;
                                    lLeaveTime=0;
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }
                            }
                            else
                            {
                                ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                                if(this.GetMinutes(ts)<=60)
                                {
                                    lLateTime=Math.Abs(this.GetMinutes(ts));
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lOverTime=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lLateTime=0;
                                    lOverTime=0;
                                    lDuty=0;
                                    lLeaveTime=0;
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }

                                ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                                if(lAbsent==0 && this.GetMinutes(ts)<=60)
                                {
                                    lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lOverTime=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lLateTime=0;
                                    lOverTime=0;
                                    lDuty=0;
                                    lLeaveTime=0;
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }
                            }
                            break;
                        case 7:
                            try
                            {
                                // A ScheduleDate that cannot be converted abandons classification.
                                // A zero row is still inserted for it.
                                lCurrentDate=Convert.ToDateTime(lScheduleDate);
                            }
                            catch
                            {
                                break;
                            }
                            //双休日
                            if(lCurrentDate.DayOfWeek==DayOfWeek.Saturday || lCurrentDate.DayOfWeek==DayOfWeek.Sunday)
                            {
                                // Weekend: credited time is overtime rather than duty.
                                lSQL="Select Max(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                                    " And CardDateTime>='"+lScheduleAttendanceStart.ToString()+"' And CardDateTime<='"+lScheduleDutyStart.AddHours(2).ToString()+
                                    "';Select Min(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                                    " And CardDateTime>'"+lScheduleDutyStart.AddHours(2)+"' And CardDateTime<='"+lScheduleAttendanceEnd.ToString()+"'";
                                lCardDataSet=lDbCommon.GetCachedDataset(lSQL);
                                if(lCardDataSet==null)break;

                                if(lCardDataSet.Tables[0].Rows.Count==0 || lCardDataSet.Tables[1].Rows.Count==0)
                                {
                                    if(lCardDataSet.Tables[0].Rows.Count==1 && lCardDataSet.Tables[0].Rows[0][0].ToString()!="")
                                        lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                                    if(lCardDataSet.Tables[1].Rows.Count==1 && lCardDataSet.Tables[1].Rows[0][0].ToString()!="")
                                        lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                                    lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();

                                    if(lCardStart=="" || lCardEnd=="")
                                    {
                                        ts=lScheduleDutyEnd-lScheduleDutyStart;
                                        lAbsent=this.GetMinutes(ts);
                                    }
                                    else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                                    {
                                        ts=lScheduleDutyEnd-lScheduleDutyStart;
                                        lOverTime=this.GetMinutes(ts);
                                    }
                                    else if(Convert.ToDateTime(lCardStart)>lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                                    {
                                        ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                                        if(this.GetMinutes(ts)<=60)
                                        {
                                            lLateTime=Math.Abs(this.GetMinutes(ts));
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lOverTime=this.GetMinutes(ts);
                                        }
                                        else
                                        {
                                            lLateTime=0;
                                            lOverTime=0;
                                            lDuty=0;
                                            lLeaveTime=0;
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lAbsent=this.GetMinutes(ts);
                                        }
                                    }
                                    else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd>Convert.ToDateTime(lCardEnd))
                                    {
                                        ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                                        if(this.GetMinutes(ts)<=60)
                                        {
                                            lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lOverTime=this.GetMinutes(ts);
                                        }
                                        else
                                        {
                                            lLateTime=0;
                                            lOverTime=0;
                                            lDuty=0;
                                            lLeaveTime=0;
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lAbsent=this.GetMinutes(ts);
                                        }
                                    }
                                    else
                                    {
                                        ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                                        if(this.GetMinutes(ts)<=60)
                                        {
                                            lLateTime=Math.Abs(this.GetMinutes(ts));
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lOverTime=this.GetMinutes(ts);
                                        }
                                        else
                                        {
                                            lLateTime=0;
                                            lOverTime=0;
                                            lDuty=0;
                                            lLeaveTime=0;
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lAbsent=this.GetMinutes(ts);
                                        }

                                        ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                                        if(lAbsent==0 && this.GetMinutes(ts)<=60)
                                        {
                                            lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lOverTime=this.GetMinutes(ts);
                                        }
                                        else
                                        {
                                            lLateTime=0;
                                            lOverTime=0;
                                            lDuty=0;
                                            lLeaveTime=0;
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lAbsent=this.GetMinutes(ts);
                                        }
                                    }
                                }
                                // Deducts a break from weekend absence and overtime. Over 480 and
                                // up to 600 minutes loses 30; over 600 and up to 720 loses 60;
                                // above 720 nothing is deducted. Example: a 540-minute weekend
                                // shift worked in full becomes 510 overtime minutes, stored as 8.5
                                // hours.
                                if(lAbsent>480 && lAbsent<=600)lAbsent-=30;
                                else if(lAbsent>600 && lAbsent<=720)lAbsent-=60;
                                if(lOverTime>480 && lOverTime<=600)lOverTime-=30;
                                else if(lOverTime>600 && lOverTime<=720)lOverTime-=60;
                            }
                            //工作日
                            else
                            {
                                // Weekday: credited time is duty, and is split into regular time
                                // and overtime after classification.
                                lSQL="Select Max(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                                    " And CardDateTime>='"+lScheduleAttendanceStart.ToString()+"' And CardDateTime<='"+lScheduleDutyStart.AddHours(2).ToString()+
                                    "';Select Min(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                                    " And CardDateTime>'"+lScheduleDutyStart.AddHours(2)+"' And CardDateTime<='"+lScheduleAttendanceEnd.ToString()+"'";
                                lCardDataSet=lDbCommon.GetCachedDataset(lSQL);
                                if(lCardDataSet==null)break;

                                if(lCardDataSet.Tables[0].Rows.Count==0 || lCardDataSet.Tables[1].Rows.Count==0)
                                {
                                    if(lCardDataSet.Tables[0].Rows.Count==1 && lCardDataSet.Tables[0].Rows[0][0].ToString()!="")
                                        lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                                    if(lCardDataSet.Tables[1].Rows.Count==1 && lCardDataSet.Tables[1].Rows[0][0].ToString()!="")
                                        lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                                    lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();

                                    if(lCardStart=="" || lCardEnd=="")
                                    {
                                        ts=lScheduleDutyEnd-lScheduleDutyStart;
                                        lAbsent=this.GetMinutes(ts);
                                    }
                                    else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                                    {
                                        ts=lScheduleDutyEnd-lScheduleDutyStart;
                                        lDuty=this.GetMinutes(ts);
                                    }
                                    else if(Convert.ToDateTime(lCardStart)>lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                                    {
                                        ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                                        if(this.GetMinutes(ts)<=60)
                                        {
                                            lLateTime=Math.Abs(this.GetMinutes(ts));
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lDuty=this.GetMinutes(ts);
                                        }
                                        else
                                        {
                                            lLateTime=0;
                                            lOverTime=0;
                                            lDuty=0;
                                            lLeaveTime=0;
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lAbsent=this.GetMinutes(ts);
                                        }
                                    }
                                    else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd>Convert.ToDateTime(lCardEnd))
                                    {
                                        ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                                        if(this.GetMinutes(ts)<=60)
                                        {
                                            lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lDuty=this.GetMinutes(ts);
                                        }
                                        else
                                        {
                                            lLateTime=0;
                                            lOverTime=0;
                                            lDuty=0;
                                            lLeaveTime=0;
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lAbsent=this.GetMinutes(ts);
                                        }
                                    }
                                    else
                                    {
                                        ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                                        if(this.GetMinutes(ts)<=60)
                                        {
                                            lLateTime=Math.Abs(this.GetMinutes(ts));
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lDuty=this.GetMinutes(ts);
                                        }
                                        else
                                        {
                                            lLateTime=0;
                                            lOverTime=0;
                                            lDuty=0;
                                            lLeaveTime=0;
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lAbsent=this.GetMinutes(ts);
                                        }

                                        ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                                        if(lAbsent==0 && this.GetMinutes(ts)<=60)
                                        {
                                            lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lDuty=this.GetMinutes(ts);
                                        }
                                        else
                                        {
                                            lLateTime=0;
                                            lOverTime=0;
                                            lDuty=0;
                                            lLeaveTime=0;
                                            ts=lScheduleDutyEnd-lScheduleDutyStart;
                                            lAbsent=this.GetMinutes(ts);
                                        }
                                    }
                                }
                                // Caps duty at 480 minutes and moves the surplus, less a break,
                                // into overtime. Example: 540 credited gives overtime 540-480-30 =
                                // 30 and duty 480; 660 credited gives 660-480-60 = 120 overtime.
                                // This assignment replaces any lOverTime value set earlier for the
                                // row.
                                if(lDuty>480 && lDuty<=600)
                                {
                                    lOverTime=lDuty-480-30;
                                    lDuty=480;
                                }
                                else if(lDuty>600)
                                {
                                    lOverTime=lDuty-480-60;
                                    lDuty=480;
                                }
                                // Weekday absence loses 30 minutes when it is over 480 and up to
                                // 600, and 60 minutes above 600, with no upper limit. Example: a
                                // missed 540-minute shift records 510 minutes, which is 8.5 hours.
                                if(lAbsent>480 && lAbsent<=600)lAbsent-=30;
                                else if(lAbsent>600)lAbsent-=60;
                            }
                            break;
                        default:
                            // Any other flag value: the same classification as a weekday, but
                            // credited time stays entirely in lDuty, with no 480-minute cap and no
                            // break deduction.
                            lSQL="Select Max(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                                " And CardDateTime>='"+lScheduleAttendanceStart.ToString()+"' And CardDateTime<='"+lScheduleDutyStart.AddHours(2).ToString()+
                                "';Select Min(CardDateTime) CardDateTime From HR_CardRecords Where Checked=1 And EmpID= "+lEmpID+
                                " And CardDateTime>'"+lScheduleDutyStart.AddHours(2)+"' And CardDateTime<='"+lScheduleAttendanceEnd.ToString()+"'";
                            lCardDataSet=lDbCommon.GetCachedDataset(lSQL);
                            if(lCardDataSet==null)break;

                            if(lCardDataSet.Tables[0].Rows.Count==0 || lCardDataSet.Tables[1].Rows.Count==0)
                            {
                                if(lCardDataSet.Tables[0].Rows.Count==1 && lCardDataSet.Tables[0].Rows[0][0].ToString()!="")
                                    lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                                if(lCardDataSet.Tables[1].Rows.Count==1 && lCardDataSet.Tables[1].Rows[0][0].ToString()!="")
                                    lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lAbsent=this.GetMinutes(ts);
                                break;
                            }
                            lCardStart=lCardDataSet.Tables[0].Rows[0][0].ToString();
                            lCardEnd=lCardDataSet.Tables[1].Rows[0][0].ToString();

                            if(lCardStart=="" || lCardEnd=="")
                            {
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lAbsent=this.GetMinutes(ts);
                            }
                            else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                            {
                                ts=lScheduleDutyEnd-lScheduleDutyStart;
                                lDuty=this.GetMinutes(ts);
                            }
                            else if(Convert.ToDateTime(lCardStart)>lScheduleDutyStart && lScheduleDutyEnd<=Convert.ToDateTime(lCardEnd))
                            {
                                ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                                if(this.GetMinutes(ts)<=60)
                                {
                                    lLateTime=Math.Abs(this.GetMinutes(ts));
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lDuty=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lLateTime=0;
                                    lOverTime=0;
                                    lDuty=0;
                                    lLeaveTime=0;
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }
                            }
                            else if(Convert.ToDateTime(lCardStart)<=lScheduleDutyStart && lScheduleDutyEnd>Convert.ToDateTime(lCardEnd))
                            {
                                ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                                if(this.GetMinutes(ts)<=60)
                                {
                                    lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lDuty=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lLateTime=0;
                                    lOverTime=0;
                                    lDuty=0;
                                    lLeaveTime=0;
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }
                            }
                            else
                            {
                                ts=Convert.ToDateTime(lCardStart)-lScheduleDutyStart;
                                if(this.GetMinutes(ts)<=60)
                                {
                                    lLateTime=Math.Abs(this.GetMinutes(ts));
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lDuty=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lLateTime=0;
                                    lOverTime=0;
                                    lDuty=0;
                                    lLeaveTime=0;
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }

                                ts=lScheduleDutyEnd-Convert.ToDateTime(lCardEnd);
                                if(lAbsent==0 && this.GetMinutes(ts)<=60)
                                {
                                    lLeaveTime=Math.Abs(this.GetMinutes(ts));
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lDuty=this.GetMinutes(ts);
                                }
                                else
                                {
                                    lLateTime=0;
                                    lOverTime=0;
                                    lDuty=0;
                                    lLeaveTime=0;
                                    ts=lScheduleDutyEnd-lScheduleDutyStart;
                                    lAbsent=this.GetMinutes(ts);
                                }
                            }
                            break;
                    }
                }
                // Prepares each card time as either an SQL null or a quoted literal, so the insert
                // can splice it in directly.
                if(lCardStart=="")
                    lCardStart="null";
                else
                    lCardStart="'"+lCardStart+"'";
                if(lCardEnd=="")
                    lCardEnd="null";
                else
                    lCardEnd="'"+lCardEnd+"'";

                // Duty, the three leave columns, absence and overtime are divided by 60 as
                // doubles, giving hours (for example 510/60 = 8.5). LateTime and LeaveTime are
                // stored in whole minutes. The monthly step later divides several of these hour
                // sums by 8.
                lSQL="Insert Into HR_CardResults(EmpID,CurrentDate,DutyStart,DutyEnd,Duty,GeneralHoliday1,GeneralHoliday2,NSalaryHoliday,LateTime,LeaveTime,Absent,OverTime1) Values("+
                    lEmpID+",'"+
                    lScheduleDate+"',"+
                    lCardStart+","+
                    lCardEnd+","+
                    lDuty/60+","+
                    lSalaryHoliday/60+","+
                    lOtherHoliday/60+","+
                    lNSalaryHoliday/60+","+
                    lLateTime+","+
                    lLeaveTime+","+
                    lAbsent/60+","+
                    lOverTime/60+
                    ")";

                // One statement per schedule row, run as soon as the row is classified.
                lDbCommon.ExecuteNonQuery(lSQL);
            }
            // Shown only after every schedule row has been processed.
            MessageBox.Show("核算完毕！","信息提示！");
        }

        //转成分钟
        private double GetMinutes(TimeSpan ts)
        {
            // Whole minutes in the span; seconds and milliseconds are dropped. Example: 1 day 2 h
            // 30 m 45 s gives 1440 + 120 + 30 = 1590. A negative span gives negative components
            // and so a negative result.
            return ts.Days*24*60+ts.Hours*60+ts.Minutes;
        }

        /// <summary>
        /// Both bounds default to yesterday. That is a single day, so the same-month check passes
        /// without any edits.
        /// </summary>
        private void CardResults_Load(object sender, System.EventArgs e)
        {
            this.dteDateF.EditValue=DateTime.Today.AddDays(-1);
            this.dteDateT.EditValue=DateTime.Today.AddDays(-1);
        }

        /// <summary>
        /// Rebuilds the monthly HR_Attendances rows for dteDateF's month and the filtered employees
        /// in one SQL batch. The day part of the date range is ignored; the whole month is
        /// aggregated.
        /// </summary>
        private void btnAccount_Click(object sender, System.EventArgs e)
        {
            try
            {
                DateTime lDatetimeF=Convert.ToDateTime(this.dteDateF.EditValue);
                DateTime lDatetimeT=Convert.ToDateTime(this.dteDateT.EditValue);
                // Same one-month rule as the calculation step. Both dates are still converted
                // first, and a conversion failure falls into the catch below.
                if(lDatetimeF.Year!=lDatetimeT.Year || lDatetimeF.Month!=lDatetimeT.Month)
                {
                    MessageBox.Show("只能统计同一月份的考勤数据！","信息提示！");
                    return;
                }
                //删已有相关月份的统计记录
                string lSQL;
                clsDbCommon lDbCommon;
                // The delete removes the month's rows, keyed by CurrentMonth in yyyyMM form, for
                // the filtered employees before the insert writes new ones. Each filter uses "(col
                // >= 'x' OR 'x'='')", so a blank, trimmed box disables that bound; unlike
                // btnCheck_Click, the text is trimmed here. The insert sums the check-results rows
                // that have no exception record for the same EmpID and CurrentDate, together with
                // all exception rows, so an exception replaces that day's computed result. Leave,
                // absence and duty sums are divided by 8, overtime is kept as summed, MaxDay is
                // the month's day count, and CreateBy is Global.UserID.
                lSQL="Delete From HR_Attendances Where EmpID IN (Select A.ID From HR_Employees A Left Join HR_Departments B On A.DepartID=B.ID Where (A.EmpNO>='"+this.bteEmpNOF.Text.Trim().Replace("'","''")+"' OR '"+this.bteEmpNOF.Text.Trim().Replace("'","''")+"'='') And (A.EmpNO<='"+this.bteEmpNOT.Text.Trim().Replace("'","''")+"' OR '"+this.bteEmpNOT.Text.Trim().Replace("'","''")+"'='') And (B.DepartNO>='"+this.bteDepartNOF.Text.Trim().Replace("'","''")+"' OR '"+this.bteDepartNOF.Text.Trim().Replace("'","''")+"'='') And (B.DepartNO<='"+this.bteDepartNOT.Text.Trim().Replace("'","''")+"' OR '"+this.bteDepartNOT.Text.Trim().Replace("'","''")+"'='')) And CurrentMonth='"+lDatetimeF.ToString("yyyyMM")+"'; "+
                    "insert into HR_Attendances(CurrentMonth,MaxDay,EmpID,GeneralHoliday1,GeneralHoliday2,NSalaryHoliday,SickHoliday,AbsentDay,OverTime,DutyDay,CreateBy) "+
                    "Select '"+lDatetimeF.ToString("yyyyMM")+"',"+System.DateTime.DaysInMonth(lDatetimeF.Year,lDatetimeF.Month)+
                    ",EmpID,ISNULL(SUM(GeneralHoliday1),0)/8 GeneralHoliday1,ISNULL(SUM(GeneralHoliday2),0)/8 GeneralHoliday2,ISNULL(SUM(NSalaryHoliday),0)/8 NSalaryHoliday,ISNULL(SUM(SickHoliday),0)/8 SickHoliday,ISNULL(SUM(Absent),0)/8 Absent,ISNULL(SUM(OverTime1),0) OverTime1,ISNULL(SUM(Duty),0)/8 Duty,"+
                    SystemFramework.Global.UserID+
                    " From"+
                    "(Select EmpID,Duty,GeneralHoliday1,GeneralHoliday2,NSalaryHoliday,SickHoliday,OverTime1,Absent From HR_CheckResults_View Where Year(CurrentDate)="+lDatetimeF.Year+" And Month(CurrentDate)="+lDatetimeF.Month+
                    " And (EmpNO>='"+this.bteEmpNOF.Text.Trim().Replace("'","''")+"' OR '"+this.bteEmpNOF.Text.Trim().Replace("'","''")+"'='') And (EmpNO<='"+this.bteEmpNOT.Text.Trim().Replace("'","''")+"' OR '"+this.bteEmpNOT.Text.Trim().Replace("'","''")+"'='') "+
                    "And (DepartNO>='"+this.bteDepartNOF.Text.Trim().Replace("'","''")+"' OR '"+this.bteDepartNOF.Text.Trim().Replace("'","''")+"'='') And (DepartNO<='"+this.bteDepartNOT.Text.Trim().Replace("'","''")+"' OR '"+this.bteDepartNOT.Text.Trim().Replace("'","''")+"'='') And Not Exists "+
                    "(Select 1 From HR_ExceptionRecords_View B Where HR_CheckResults_View.EmpID=B.EmpID And HR_CheckResults_View.CurrentDate=B.CurrentDate)"+
                    " UNION ALL "+
                    "Select EmpID,Duty,GeneralHoliday1,GeneralHoliday2,NSalaryHoliday,SickHoliday,OverTime1,Absent From HR_ExceptionRecords_View Where Year(CurrentDate)="+lDatetimeF.Year+" And Month(CurrentDate)="+lDatetimeF.Month+
                    " And (EmpNO>='"+this.bteEmpNOF.Text.Trim().Replace("'","''")+"' OR '"+this.bteEmpNOF.Text.Trim().Replace("'","''")+"'='') And (EmpNO<='"+this.bteEmpNOT.Text.Trim().Replace("'","''")+"' OR '"+this.bteEmpNOT.Text.Trim().Replace("'","''")+"'='') "+
                    "And (DepartNO>='"+this.bteDepartNOF.Text.Trim().Replace("'","''")+"' OR '"+this.bteDepartNOF.Text.Trim().Replace("'","''")+"'='') And (DepartNO<='"+this.bteDepartNOT.Text.Trim().Replace("'","''")+"' OR '"+this.bteDepartNOT.Text.Trim().Replace("'","''")+"'='')"+
                    ") X Group By EmpID";
                // Created only after the statement string is built, so a conversion failure never
                // opens a connection.
                lDbCommon=new clsDbCommon();
                lDbCommon.ExecuteNonQuery(lSQL);

            }
            catch
            {
                // Any failure, whether date conversion or database, ends the method silently
                // without the completion message.
                return;
            }
            MessageBox.Show("统计完毕！","信息提示！");
        }

        /// <summary>
        /// Closes the dialog; nothing is saved on exit because both buttons write immediately.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Lets the user choose a department in the Departments form and fills the lower department
        /// bound with its number.
        /// </summary>
        private void bteDepartNOF_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            Departments lDepartments=new Departments();
            // A null result means nothing was chosen, and the box keeps its text. Otherwise only
            // the first element, the selected ID, is used.
            int[] lReturnValues=lDepartments.LoadForm(false);
            if(lReturnValues==null)return;
            // The filters compare department numbers, not IDs, so the ID is translated into
            // DepartNO.
            string lSQL="Select DepartNO From HR_Departments Where ID="+lReturnValues[0];
            DbCommon.clsDbCommon lDbCommon=new DbCommon.clsDbCommon();
            System.Data.DataSet lDataSet=lDbCommon.GetCachedDataset(lSQL);
            if(lDataSet==null)return;
            if(lDataSet.Tables[0].Rows.Count==0)return;
            // Only the text changes; nothing is recalculated until a button is pressed.
            this.bteDepartNOF.Text=lDataSet.Tables[0].Rows[0]["DepartNO"].ToString();
        }

        /// <summary>
        /// Same lookup as the lower bound, but fills the upper department bound.
        /// </summary>
        private void bteDepartNOT_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            Departments lDepartments=new Departments();
            int[] lReturnValues=lDepartments.LoadForm(false);
            if(lReturnValues==null)return;
            string lSQL="Select DepartNO From HR_Departments Where ID="+lReturnValues[0];
            DbCommon.clsDbCommon lDbCommon=new DbCommon.clsDbCommon();
            System.Data.DataSet lDataSet=lDbCommon.GetCachedDataset(lSQL);
            if(lDataSet==null)return;
            if(lDataSet.Tables[0].Rows.Count==0)return;
            this.bteDepartNOT.Text=lDataSet.Tables[0].Rows[0]["DepartNO"].ToString();
        }

        /// <summary>
        /// Lets the user choose an employee in the SelectEmp form and fills the lower employee
        /// bound with that employee's EmpNO.
        /// </summary>
        private void bteEmpNOF_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            SelectEmp lSelectEmp=new SelectEmp();
            int[] lReturnValues=lSelectEmp.LoadForm(false);
            if(lReturnValues==null)return;
            // The chosen ID is translated into EmpNO because the filters compare employee numbers.
            string lSQL="Select EmpNO From HR_Employees Where ID="+lReturnValues[0];
            DbCommon.clsDbCommon lDbCommon=new DbCommon.clsDbCommon();
            System.Data.DataSet lMyDataset=lDbCommon.GetCachedDataset(lSQL);
            if(lMyDataset==null)return;
            if(lMyDataset.Tables[0].Rows.Count==0)return;
            this.bteEmpNOF.Text=lMyDataset.Tables[0].Rows[0]["EmpNO"].ToString();
        }

        /// <summary>
        /// Same lookup as the lower bound, but fills the upper employee bound.
        /// </summary>
        private void bteEmpNOT_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            SelectEmp lSelectEmp=new SelectEmp();
            int[] lReturnValues=lSelectEmp.LoadForm(false);
            if(lReturnValues==null)return;
            string lSQL="Select EmpNO From HR_Employees Where ID="+lReturnValues[0];
            DbCommon.clsDbCommon lDbCommon=new DbCommon.clsDbCommon();
            System.Data.DataSet lMyDataset=lDbCommon.GetCachedDataset(lSQL);
            if(lMyDataset==null)return;
            if(lMyDataset.Tables[0].Rows.Count==0)return;
            this.bteEmpNOT.Text=lMyDataset.Tables[0].Rows[0]["EmpNO"].ToString();
        }

        /// <summary>
        /// Disposes the component container when disposing is true, then lets the base form release
        /// its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bteEmpNOF = new DevExpress.XtraEditors.ButtonEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.bteEmpNOT = new DevExpress.XtraEditors.ButtonEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.bteDepartNOF = new DevExpress.XtraEditors.ButtonEdit();
            this.bteDepartNOT = new DevExpress.XtraEditors.ButtonEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCheck = new System.Windows.Forms.Button();
            this.btnAccount = new System.Windows.Forms.Button();
            this.dteDateF = new DevExpress.XtraEditors.DateEdit();
            this.label10 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dteDateT = new DevExpress.XtraEditors.DateEdit();
            this.btnExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bteEmpNOF.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteEmpNOT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteDepartNOF.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteDepartNOT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteDateF.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteDateT.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bteEmpNOF
            // 
            this.bteEmpNOF.EditValue = "";
            this.bteEmpNOF.Location = new System.Drawing.Point(87, 94);
            this.bteEmpNOF.Name = "bteEmpNOF";
            this.bteEmpNOF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bteEmpNOF.Size = new System.Drawing.Size(101, 23);
            this.bteEmpNOF.TabIndex = 4;
            this.bteEmpNOF.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteEmpNOF_ButtonClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "员工编号：";
            // 
            // bteEmpNOT
            // 
            this.bteEmpNOT.EditValue = "";
            this.bteEmpNOT.Location = new System.Drawing.Point(225, 94);
            this.bteEmpNOT.Name = "bteEmpNOT";
            this.bteEmpNOT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bteEmpNOT.Size = new System.Drawing.Size(101, 23);
            this.bteEmpNOT.TabIndex = 5;
            this.bteEmpNOT.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteEmpNOT_ButtonClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "部门编号：";
            // 
            // bteDepartNOF
            // 
            this.bteDepartNOF.EditValue = "";
            this.bteDepartNOF.Location = new System.Drawing.Point(87, 57);
            this.bteDepartNOF.Name = "bteDepartNOF";
            this.bteDepartNOF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bteDepartNOF.Size = new System.Drawing.Size(101, 23);
            this.bteDepartNOF.TabIndex = 2;
            this.bteDepartNOF.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteDepartNOF_ButtonClick);
            // 
            // bteDepartNOT
            // 
            this.bteDepartNOT.EditValue = "";
            this.bteDepartNOT.Location = new System.Drawing.Point(225, 57);
            this.bteDepartNOT.Name = "bteDepartNOT";
            this.bteDepartNOT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bteDepartNOT.Size = new System.Drawing.Size(101, 23);
            this.bteDepartNOT.TabIndex = 3;
            this.bteDepartNOT.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteDepartNOT_ButtonClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(199, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "至";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(199, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "至";
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(346, 20);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(75, 23);
            this.btnCheck.TabIndex = 6;
            this.btnCheck.Text = "核  算";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // btnAccount
            // 
            this.btnAccount.Location = new System.Drawing.Point(346, 57);
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Size = new System.Drawing.Size(75, 23);
            this.btnAccount.TabIndex = 7;
            this.btnAccount.Text = "统  计";
            this.btnAccount.UseVisualStyleBackColor = true;
            this.btnAccount.Click += new System.EventHandler(this.btnAccount_Click);
            // 
            // dteDateF
            // 
            this.dteDateF.EditValue = new System.DateTime(2008, 2, 28, 8, 24, 24, 0);
            this.dteDateF.Location = new System.Drawing.Point(87, 22);
            this.dteDateF.Name = "dteDateF";
            this.dteDateF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteDateF.Properties.Mask.EditMask = "D";
            this.dteDateF.Size = new System.Drawing.Size(101, 23);
            this.dteDateF.TabIndex = 0;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 7;
            this.label10.Text = "统计日期：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(199, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "至";
            // 
            // dteDateT
            // 
            this.dteDateT.EditValue = new System.DateTime(2008, 2, 28, 8, 24, 24, 0);
            this.dteDateT.Location = new System.Drawing.Point(225, 22);
            this.dteDateT.Name = "dteDateT";
            this.dteDateT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteDateT.Properties.Mask.EditMask = "D";
            this.dteDateT.Size = new System.Drawing.Size(101, 23);
            this.dteDateT.TabIndex = 1;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(347, 94);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "退  出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // CardResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 136);
            this.Controls.Add(this.dteDateT);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dteDateF);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnAccount);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.bteDepartNOT);
            this.Controls.Add(this.bteDepartNOF);
            this.Controls.Add(this.bteEmpNOT);
            this.Controls.Add(this.bteEmpNOF);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Name = "CardResults";
            this.Text = "CardResults";
            this.Load += new System.EventHandler(this.CardResults_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bteEmpNOF.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteEmpNOT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteDepartNOF.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteDepartNOT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteDateF.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteDateT.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
