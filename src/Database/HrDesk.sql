-- The HR screens' database (catalog HrDesk): departments, employees, shifts and their schedules,
-- card records and results, attendance totals and salaries.
CREATE TABLE HR_Departments (
	ID int IDENTITY(1,1) PRIMARY KEY,
	DepartNO varchar(20) NOT NULL,
	DepartName nvarchar(50) NULL
)
GO
-- Annuity and Medicare: the employee's own factors of the salary type's insurance amounts.
CREATE TABLE HR_Employees (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpNO varchar(20) NOT NULL,
	EmpName nvarchar(50) NULL,
	DepartID int NULL,
	DimissionDate datetime NULL,
	Annuity decimal(18,4) NOT NULL DEFAULT 0,
	Medicare decimal(18,4) NOT NULL DEFAULT 0
)
GO
-- A shift. Its times are datetimes on 1900-01-01 (the next day for a time after midnight), added to
-- a schedule date. flag: 1 paid leave, 2 unpaid leave, 3 other leave, 4 and 5 no card needed,
-- 6 overtime shift, 7 overtime on weekends, else a working shift. OverFlag: all of it is overtime.
CREATE TABLE HR_Schedules (
	ID int IDENTITY(1,1) PRIMARY KEY,
	ScheduleNO varchar(20) NOT NULL,
	ScheduleName nvarchar(50) NULL,
	AttendanceStart datetime NOT NULL,
	DutyStart datetime NOT NULL,
	DutyEnd datetime NOT NULL,
	AttendanceEnd datetime NOT NULL,
	flag int NOT NULL DEFAULT 0,
	OverFlag bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE HR_EmpSchedules (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	ScheduleDate datetime NOT NULL,
	ScheduleID int NOT NULL,
	Checked bit NOT NULL DEFAULT 0,
	CreateBy int NULL
)
GO
CREATE VIEW HR_ScheduleDetails_View AS
SELECT A.ID, A.EmpID, E.EmpNO, D.DepartNO, A.ScheduleDate, A.ScheduleID, S.ScheduleNO, A.Checked, S.flag, S.OverFlag,
	A.ScheduleDate + S.AttendanceStart AS AttendanceStart, A.ScheduleDate + S.DutyStart AS DutyStart,
	A.ScheduleDate + S.DutyEnd AS DutyEnd, A.ScheduleDate + S.AttendanceEnd AS AttendanceEnd
FROM HR_EmpSchedules A
INNER JOIN HR_Employees E ON A.EmpID = E.ID
LEFT JOIN HR_Departments D ON E.DepartID = D.ID
INNER JOIN HR_Schedules S ON A.ScheduleID = S.ID
GO
CREATE TABLE HR_CardRecords (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	CardDateTime datetime NOT NULL,
	Checked bit NOT NULL DEFAULT 0
)
GO
-- One day's result of a card check; hours, LateTime and LeaveTime in minutes.
CREATE TABLE HR_CardResults (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	CurrentDate datetime NOT NULL,
	DutyStart datetime NULL,
	DutyEnd datetime NULL,
	Duty decimal(18,4) NOT NULL DEFAULT 0,
	GeneralHoliday1 decimal(18,4) NOT NULL DEFAULT 0,
	GeneralHoliday2 decimal(18,4) NOT NULL DEFAULT 0,
	NSalaryHoliday decimal(18,4) NOT NULL DEFAULT 0,
	SickHoliday decimal(18,4) NOT NULL DEFAULT 0,
	LateTime decimal(18,4) NOT NULL DEFAULT 0,
	LeaveTime decimal(18,4) NOT NULL DEFAULT 0,
	Absent decimal(18,4) NOT NULL DEFAULT 0,
	OverTime1 decimal(18,4) NOT NULL DEFAULT 0,
	Checked bit NOT NULL DEFAULT 0
)
GO
CREATE VIEW HR_CheckResults_View AS
SELECT A.ID, A.EmpID, E.EmpNO, D.DepartNO, A.CurrentDate, A.Duty, A.GeneralHoliday1, A.GeneralHoliday2, A.NSalaryHoliday,
	A.SickHoliday, A.LateTime, A.LeaveTime, A.Absent, A.OverTime1
FROM HR_CardResults A
INNER JOIN HR_Employees E ON A.EmpID = E.ID
LEFT JOIN HR_Departments D ON E.DepartID = D.ID
GO
-- A day's attendance entered by hand; it takes the place of that day's card result in the totals.
CREATE TABLE HR_ExceptionRecords (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	CurrentDate datetime NOT NULL,
	Duty decimal(18,4) NOT NULL DEFAULT 0,
	GeneralHoliday1 decimal(18,4) NOT NULL DEFAULT 0,
	GeneralHoliday2 decimal(18,4) NOT NULL DEFAULT 0,
	NSalaryHoliday decimal(18,4) NOT NULL DEFAULT 0,
	SickHoliday decimal(18,4) NOT NULL DEFAULT 0,
	Absent decimal(18,4) NOT NULL DEFAULT 0,
	OverTime1 decimal(18,4) NOT NULL DEFAULT 0
)
GO
CREATE VIEW HR_ExceptionRecords_View AS
SELECT A.ID, A.EmpID, E.EmpNO, D.DepartNO, A.CurrentDate, A.Duty, A.GeneralHoliday1, A.GeneralHoliday2, A.NSalaryHoliday,
	A.SickHoliday, A.Absent, A.OverTime1
FROM HR_ExceptionRecords A
INNER JOIN HR_Employees E ON A.EmpID = E.ID
LEFT JOIN HR_Departments D ON E.DepartID = D.ID
GO
-- A month's attendance totals (CurrentMonth yyyymm), in days; OverTime in hours.
CREATE TABLE HR_Attendances (
	ID int IDENTITY(1,1) PRIMARY KEY,
	CurrentMonth varchar(6) NOT NULL,
	EmpID int NOT NULL,
	MaxDay int NOT NULL DEFAULT 0,
	NDutyDay decimal(18,4) NOT NULL DEFAULT 0,
	DutyDay decimal(18,4) NOT NULL DEFAULT 0,
	OverTime decimal(18,4) NOT NULL DEFAULT 0,
	GeneralHoliday1 decimal(18,4) NOT NULL DEFAULT 0,
	GeneralHoliday2 decimal(18,4) NOT NULL DEFAULT 0,
	OtherHoliday decimal(18,4) NOT NULL DEFAULT 0,
	SickHoliday decimal(18,4) NOT NULL DEFAULT 0,
	SalaryHoliday decimal(18,4) NOT NULL DEFAULT 0,
	NSalaryHoliday decimal(18,4) NOT NULL DEFAULT 0,
	Late1 int NOT NULL DEFAULT 0,
	Late2 int NOT NULL DEFAULT 0,
	AbsentDay decimal(18,4) NOT NULL DEFAULT 0,
	Checked bit NOT NULL DEFAULT 0,
	CreateBy int NULL
)
GO
-- Insurance amounts (Annuity, Medicare) and the full-attendance bonus (AllDuty) of a salary type.
CREATE TABLE HR_SalaryTypes (
	ID int IDENTITY(1,1) PRIMARY KEY,
	SalaryTypeName nvarchar(50) NULL,
	Annuity decimal(18,2) NOT NULL DEFAULT 0,
	Medicare decimal(18,2) NOT NULL DEFAULT 0,
	AllDuty decimal(18,2) NOT NULL DEFAULT 0
)
GO
-- An employee's salary from ValidMonth (yyyymm) on; OverTime is the pay of an overtime hour.
CREATE TABLE HR_SalaryChanges (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	SalaryTypeID int NOT NULL,
	ValidMonth varchar(6) NOT NULL,
	BaseSalary decimal(18,2) NOT NULL DEFAULT 0,
	StationAllowance decimal(18,2) NOT NULL DEFAULT 0,
	SpecialtyAllowance decimal(18,2) NOT NULL DEFAULT 0,
	HouseAllowance decimal(18,2) NOT NULL DEFAULT 0,
	OtherAllowance decimal(18,2) NOT NULL DEFAULT 0,
	OverTime decimal(18,2) NOT NULL DEFAULT 0,
	Checked bit NOT NULL DEFAULT 0
)
GO
-- Flag 0: a reward, 1: a fine.
CREATE TABLE HR_SalaryItems (
	ID int IDENTITY(1,1) PRIMARY KEY,
	ItemName nvarchar(50) NULL,
	Flag int NOT NULL DEFAULT 0
)
GO
CREATE TABLE HR_PrixForfeits (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	SalaryItemID int NOT NULL,
	PrixForfeitDate datetime NOT NULL,
	Money decimal(18,2) NOT NULL DEFAULT 0,
	Checked bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE HR_DrugCharges (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	DrugDate datetime NOT NULL,
	DrugCharge decimal(18,2) NOT NULL DEFAULT 0,
	Checked bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE HR_Loans (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	LoanDate datetime NOT NULL,
	LoanCharge decimal(18,2) NOT NULL DEFAULT 0,
	Checked bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE HR_Assess (
	ID int IDENTITY(1,1) PRIMARY KEY,
	EmpID int NOT NULL,
	CurrentMonth varchar(6) NOT NULL,
	Assess decimal(18,2) NOT NULL DEFAULT 0,
	Checked bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE HR_Salaries (
	ID int IDENTITY(1,1) PRIMARY KEY,
	CurrentMonth varchar(6) NOT NULL,
	MaxDay int NOT NULL DEFAULT 0,
	EmpID int NOT NULL,
	SalaryTypeID int NOT NULL,
	SalaryAdd1 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryAdd2 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryAdd3 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryAdd4 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryAdd5 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryAdd6 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryAdd7 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryAdd8 decimal(18,2) NOT NULL DEFAULT 0,
	PrixTotal decimal(18,2) NOT NULL DEFAULT 0,
	SalaryAddTotal decimal(18,2) NOT NULL DEFAULT 0,
	SalaryMinus1 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryMinus2 decimal(18,2) NOT NULL DEFAULT 0,
	SalaryMinus3 decimal(18,2) NOT NULL DEFAULT 0,
	ForFeitTotal decimal(18,2) NOT NULL DEFAULT 0,
	SalaryMinusTotal decimal(18,2) NOT NULL DEFAULT 0,
	Checked bit NOT NULL DEFAULT 0,
	CreateBy int NULL
)
GO
