-- The job site's database (catalog HrWeb): tables, the view and the procedures of src/My.
CREATE TABLE company (
	companyID int IDENTITY(1,1) PRIMARY KEY,
	Name nvarchar(50) NOT NULL UNIQUE,
	Password varchar(100) NULL,
	Mail nvarchar(50) NULL
)
GO
CREATE TABLE person (
	personID int IDENTITY(1,1) PRIMARY KEY,
	Name nvarchar(50) NOT NULL UNIQUE,
	Password varchar(100) NULL,
	Mail nvarchar(50) NULL
)
GO
CREATE TABLE getJobInfo (
	getJobInfoID int IDENTITY(1,1) PRIMARY KEY,
	personID int NOT NULL,
	name varchar(10) NULL,
	sex varchar(5) NULL,
	email varchar(50) NULL,
	phone varchar(20) NULL,
	address varchar(50) NULL,
	addrNum varchar(10) NULL,
	education varchar(20) NULL,
	strong text NULL,
	experience text NULL,
	introduction text NULL,
	type varchar(50) NULL,
	workPosition varchar(50) NULL,
	workCity varchar(50) NULL,
	wage varchar(50) NULL,
	other text NULL,
	publicTime datetime NULL,
	lookTimes int NOT NULL DEFAULT 0
)
GO
CREATE TABLE giveJobInfo (
	giveJobInfoID int IDENTITY(1,1) PRIMARY KEY,
	companyID int NOT NULL,
	companyName nvarchar(50) NULL,
	vocation nvarchar(50) NULL,
	email nvarchar(50) NULL,
	phone nvarchar(50) NULL,
	address nvarchar(50) NULL,
	addrNum nvarchar(50) NULL,
	workPosition nvarchar(50) NULL,
	giveNum nvarchar(50) NULL,
	workCity nvarchar(50) NULL,
	discribe text NULL,
	request text NULL,
	publicTime datetime NULL,
	lookTimes bigint NOT NULL DEFAULT 0
)
GO
-- One row for each application of a seeker to a company.
CREATE TABLE resume (
	personID int NOT NULL,
	companyID int NOT NULL,
	personName varchar(50) NULL,
	companyName varchar(50) NULL,
	CWorkPosition varchar(50) NULL,
	PWorkPosition varchar(50) NULL
)
GO
CREATE TABLE news (
	Id int IDENTITY(1,1) PRIMARY KEY,
	publicDate datetime NULL,
	source nvarchar(30) NULL,
	title nvarchar(100) NULL,
	content text NULL,
	picture nvarchar(50) NULL,
	hits bigint NOT NULL DEFAULT 0
)
GO
-- A company's store: the seeker entries of those who applied to it.
CREATE VIEW CompanyStoreV AS
SELECT resume.companyID AS CompanyId, getJobInfo.*
FROM resume INNER JOIN getJobInfo ON resume.personID = getJobInfo.personID
GO
CREATE PROCEDURE AddResume @personID int, @companyID int, @personName varchar(50), @companyName varchar(50),
	@CWorkPosition varchar(50), @PWorkPosition varchar(50)
AS
INSERT INTO resume (personID, companyID, personName, companyName, CWorkPosition, PWorkPosition)
VALUES (@personID, @companyID, @personName, @companyName, @CWorkPosition, @PWorkPosition)
GO
-- A news item without a picture is stored with picture NULL (the news list then shows img/pic.jpg).
CREATE PROCEDURE AddNews @publicDate datetime, @source nvarchar(30), @title nvarchar(100), @content text,
	@picture nvarchar(50), @hits bigint
AS
INSERT INTO news (publicDate, source, title, content, picture, hits)
VALUES (@publicDate, @source, @title, @content, NULLIF(@picture, ''), @hits)
GO
CREATE PROCEDURE updatePBaseInfo @personID int, @name varchar(10), @sex varchar(5), @email varchar(50),
	@phone varchar(20), @address varchar(50), @addrNum varchar(10)
AS
UPDATE getJobInfo SET name = @name, sex = @sex, email = @email, phone = @phone, address = @address, addrNum = @addrNum
WHERE personID = @personID
GO
CREATE PROCEDURE updatePResume @personID int, @education varchar(20), @strong text, @experience text, @introduction text
AS
UPDATE getJobInfo SET education = @education, strong = @strong, experience = @experience, introduction = @introduction
WHERE personID = @personID
GO
CREATE PROCEDURE updatePCareer @personID int, @type varchar(50), @workPosition varchar(50), @workCity varchar(50),
	@wage varchar(50), @other text, @publicTime datetime, @lookTimes int
AS
UPDATE getJobInfo SET type = @type, workPosition = @workPosition, workCity = @workCity, wage = @wage, other = @other,
	publicTime = @publicTime, lookTimes = @lookTimes
WHERE personID = @personID
GO
CREATE PROCEDURE updateCBaseInfo @companyID bigint, @companyName nvarchar(50), @vocation nvarchar(50), @email nvarchar(50),
	@phone nvarchar(50), @address nvarchar(50), @addrNum nvarchar(50)
AS
UPDATE giveJobInfo SET companyName = @companyName, vocation = @vocation, email = @email, phone = @phone,
	address = @address, addrNum = @addrNum
WHERE companyID = @companyID
GO
CREATE PROCEDURE updateCCareer @companyID bigint, @workPosition nvarchar(50), @giveNum nvarchar(50), @workCity nvarchar(50),
	@discribe text, @request text, @publicTime datetime, @lookTimes bigint
AS
UPDATE giveJobInfo SET workPosition = @workPosition, giveNum = @giveNum, workCity = @workCity, discribe = @discribe,
	request = @request, publicTime = @publicTime, lookTimes = @lookTimes
WHERE companyID = @companyID
GO
