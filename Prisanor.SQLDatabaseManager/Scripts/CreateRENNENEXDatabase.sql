-- Creates the MBSData tables, procedures and version row in the current (new, empty)
-- database. Utilities.RunRENNENEXDatabaseScript runs it batch by batch, split at the GO lines.
-- The version row is 3535, so CheckAndUpdateDatabase runs no upgrade step on it; the procedures
-- the 3520 to 3530 steps define are created as those steps leave them, and the grants they give
-- are given.

ALTER DATABASE CURRENT SET RECOVERY SIMPLE, AUTO_CLOSE OFF, AUTO_SHRINK OFF
GO
IF DATABASE_PRINCIPAL_ID(N'MyHomePage') IS NULL CREATE USER MyHomePage WITHOUT LOGIN
GO

--------------------------------------------------------------------------------------------------
-- Tables
--------------------------------------------------------------------------------------------------
CREATE TABLE MBSDBVersion (
	Version nvarchar(20) NOT NULL,
	LastUploadTime datetime NULL,
	DontSync bit NOT NULL DEFAULT 0,
	DontSyncReason nvarchar(200) NULL,
	AutoSync bit NOT NULL DEFAULT 0,
	DocumentsFolder nvarchar(260) NULL)

-- [enabled] and [Owner] are the columns Account_DeactivateForWeb (3520) writes.
CREATE TABLE Account (
	AccountID int IDENTITY(1,1) PRIMARY KEY,
	AccountName nvarchar(50) NOT NULL,
	BusinessName nvarchar(50) NULL,
	Salutation nvarchar(20) NULL,
	ContactFirstName nvarchar(30) NULL,
	ContactMiddleName nvarchar(30) NULL,
	ContactLastName nvarchar(30) NULL,
	Title nvarchar(50) NULL,
	Address1 nvarchar(60) NULL,
	Address2 nvarchar(60) NULL,
	Address3 nvarchar(60) NULL,
	City nvarchar(50) NULL,
	[State] nvarchar(20) NULL,
	PostalCode nvarchar(20) NULL,
	Country nvarchar(50) NULL,
	Phone nvarchar(20) NULL,
	Phone2 nvarchar(20) NULL,
	Fax nvarchar(20) NULL,
	Email nvarchar(60) NULL,
	TypeOfBusiness nvarchar(40) NULL,
	PurchasedFrom nvarchar(50) NULL,
	NumEmployees nvarchar(8) NULL,
	IsActive bit NOT NULL DEFAULT 1,
	WebAccountID int NULL,
	ActivationCode nvarchar(40) NULL,
	UserLimit int NULL,
	EnableWebAccess bit NOT NULL DEFAULT 0,
	WebUploadPassword nvarchar(50) NULL,
	EntrySyncTime datetime NULL,
	QuotaSyncTime datetime NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE(),
	[enabled] bit NULL,
	[Owner] int NULL)

-- AccountRoleID holds ProjectConstants.Roles (2 = account admin); the system user has 1.
CREATE TABLE [User] (
	UserID int IDENTITY(1,1) PRIMARY KEY,
	AccountID int NOT NULL,
	UserName nvarchar(50) NOT NULL,
	Pwd nvarchar(50) NULL,
	LanguageID int NULL,
	AccountRoleID int NOT NULL DEFAULT 0,
	ViewsPrivateStats bit NOT NULL DEFAULT 0,
	IsActive bit NOT NULL DEFAULT 1,
	Email nvarchar(60) NULL,
	EnableWebAccess bit NOT NULL DEFAULT 0,
	UserWebID int NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

CREATE TABLE UserViewSettings (
	UserID int NOT NULL,
	ViewName nvarchar(100) NOT NULL,
	SettingName nvarchar(100) NOT NULL,
	Setting nvarchar(4000) NULL,
	PRIMARY KEY (UserID, ViewName, SettingName))

CREATE TABLE SiteLog (
	SiteLogID int IDENTITY(1,1) PRIMARY KEY,
	UserID int NULL,
	AccountName nvarchar(50) NULL,
	UserName nvarchar(50) NULL,
	Software nvarchar(50) NULL,
	WindowsUser nvarchar(100) NULL,
	WebSessionID nvarchar(100) NULL,
	Computer nvarchar(50) NULL,
	IPAddress nvarchar(50) NULL,
	AutoSignOut bit NOT NULL DEFAULT 0,
	SignInTime datetime NOT NULL DEFAULT GETDATE(),
	SignOutTime datetime NULL,
	SignOutReason nvarchar(200) NULL)

CREATE TABLE EventLog (
	EventLogID int IDENTITY(1,1) PRIMARY KEY,
	TimeOfOccurence datetime NOT NULL,
	EventType smallint NULL,
	MessageText nvarchar(500) NULL,
	ModuleName nvarchar(50) NULL,
	FunctionName nvarchar(50) NULL,
	MBSUserName nvarchar(50) NULL,
	WindowsUser nvarchar(100) NULL,
	Computer nvarchar(50) NULL,
	IPAddress nvarchar(50) NULL,
	ProgramData nvarchar(1000) NULL)

CREATE TABLE [Language] (
	LanguageID int IDENTITY(1,1) PRIMARY KEY,
	LanguageCode varchar(10) NOT NULL,
	LanguageName nvarchar(50) NULL,
	IsActive bit NOT NULL DEFAULT 1)

CREATE TABLE Company (
	CompanyID int IDENTITY(1,1) PRIMARY KEY,
	AccountID int NOT NULL,
	CompanyName nvarchar(50) NULL,
	Address1 nvarchar(60) NULL,
	Address2 nvarchar(60) NULL,
	Address3 nvarchar(60) NULL,
	City nvarchar(50) NULL,
	StateProvince nvarchar(20) NULL,
	Country nvarchar(50) NULL,
	PostalCode nvarchar(20) NULL,
	Phone nvarchar(20) NULL,
	Phone2 nvarchar(20) NULL,
	Fax nvarchar(20) NULL,
	Email nvarchar(60) NULL,
	Contact nvarchar(50) NULL,
	LastUpdateUserID int NULL,
	IsActive bit NOT NULL DEFAULT 1,
	EnableWebAccess bit NOT NULL DEFAULT 0,
	CompanyWebID int NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

CREATE TABLE CompanyUserRole (
	UserID int NOT NULL,
	CompanyID int NOT NULL,
	RoleID int NULL,
	ViewsPrivateStats bit NOT NULL DEFAULT 0,
	PRIMARY KEY (UserID, CompanyID))

CREATE TABLE Calendar (
	CalendarID int IDENTITY(1,1) PRIMARY KEY,
	CompanyID int NOT NULL,
	CalendarStart datetime NULL,
	CalendarEnd datetime NULL,
	DaysOpen tinyint NULL,
	WeekEndingDay tinyint NULL,
	BiWeeklyFirstEndingDate datetime NULL,
	SemiMonthlyDay1 tinyint NULL,
	SemiMonthlyDay2 tinyint NULL,
	MonthEndingDay tinyint NULL,
	YearEndingDay tinyint NULL,
	YearEndingMonth tinyint NULL,
	FirstWeekStart datetime NULL, FirstWeekEnd datetime NULL, LastWeekEnd datetime NULL,
	FirstBiWeekStart datetime NULL, FirstBiWeekEnd datetime NULL, LastBiWeekEnd datetime NULL,
	FirstSemiMonthStart datetime NULL, FirstSemiMonthEnd datetime NULL, LastSemiMonthEnd datetime NULL,
	FirstMonthStart datetime NULL, FirstMonthEnd datetime NULL, LastMonthEnd datetime NULL,
	FirstQuarterStart datetime NULL, FirstQuarterEnd datetime NULL, LastQuarterEnd datetime NULL,
	FirstYearStart datetime NULL, FirstYearEnd datetime NULL, LastYearEnd datetime NULL,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

CREATE TABLE Division (
	DivisionID int IDENTITY(1,1) PRIMARY KEY,
	CompanyID int NOT NULL,
	DivisionNumber nvarchar(50) NULL,
	DivisionName nvarchar(50) NULL,
	Product nvarchar(1000) NULL,
	Sequence int NULL,
	DivisionHeadID int NULL,
	SeniorExecutiveID int NULL,
	IsRaised bit NOT NULL DEFAULT 0)

CREATE TABLE Department (
	DepartmentID int IDENTITY(1,1) PRIMARY KEY,
	DivisionID int NOT NULL,
	DepartmentNumber nvarchar(50) NULL,
	DepartmentName nvarchar(50) NULL,
	Product nvarchar(1000) NULL,
	Sequence int NULL,
	DepartmentHeadID int NULL)

CREATE TABLE Employee (
	EmployeeID int IDENTITY(1,1) PRIMARY KEY,
	CompanyID int NOT NULL,
	EmployeeName nvarchar(50) NULL,
	HireDate datetime NULL,
	TerminationDate datetime NULL,
	IsActive bit NOT NULL DEFAULT 1,
	EmployeeWebID int NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

-- UserName is the column Account_DeactivateForWeb (3520) reads.
CREATE TABLE UserEmployee (
	UserID int NOT NULL,
	CompanyID int NOT NULL,
	EmployeeID int NOT NULL,
	UserName nvarchar(50) NULL,
	PRIMARY KEY (UserID, CompanyID))

CREATE TABLE Post (
	PostID int IDENTITY(1,1) PRIMARY KEY,
	CompanyID int NOT NULL,
	Title nvarchar(50) NULL,
	SeniorPostID int NULL,
	IsActive bit NOT NULL DEFAULT 1,
	Products nvarchar(500) NULL,
	IsSeniorExecutive bit NOT NULL DEFAULT 0,
	IndentLevel smallint NULL,
	Style smallint NULL,
	XPosition int NULL,
	YPosition int NULL,
	JuniorSequence smallint NULL,
	DivisionID int NULL,
	DepartmentID int NULL,
	PostWebID int NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

-- Every post under PostID at any depth; PostJuniorPostBuildTable fills it per company.
CREATE TABLE PostJuniorPost (
	CompanyID int NOT NULL,
	PostID int NOT NULL,
	JuniorPostID int NOT NULL,
	PRIMARY KEY (PostID, JuniorPostID))

CREATE TABLE EmployeePostHistory (
	EmployeePostHistoryID int IDENTITY(1,1) PRIMARY KEY,
	EmployeeID int NOT NULL,
	PostID int NOT NULL,
	DateAssigned datetime NOT NULL,
	DateRemoved datetime NULL,
	EmployeePostHistoryWebID int NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

-- ResetWebValues and ResetWebQuotas are the flags StatValueReset* and StatQuotaReset* keep.
CREATE TABLE Statistic (
	StatisticID int IDENTITY(1,1) PRIMARY KEY,
	CompanyID int NOT NULL,
	PostID int NULL,
	Abbreviation nvarchar(50) NULL,
	Name nvarchar(50) NULL,
	GraphType int NULL,
	UnitType int NULL,
	NumDecPlaces int NULL,
	NumberPrefix nvarchar(4) NULL,
	Measurement nvarchar(20) NULL,
	Period tinyint NULL,
	SumByCategory nvarchar(30) NULL,
	Category nvarchar(30) NULL,
	Description nvarchar(1000) NULL,
	InformationCenter bit NOT NULL DEFAULT 0,
	UpsideDown bit NOT NULL DEFAULT 0,
	AddsValues bit NOT NULL DEFAULT 0,
	RandomPeriod bit NOT NULL DEFAULT 0,
	EntryOrder int NULL,
	DisplayOrder int NULL,
	LastRecalcTime datetime NULL,
	EntryClosedDate datetime NULL,
	CombinationMatchScales bit NOT NULL DEFAULT 0,
	CombinationGraphType int NULL,
	CombinationStat1ID int NULL, CombinationStat1ShiftLeftDays smallint NULL,
	CombinationStat2ID int NULL, CombinationStat2ShiftLeftDays smallint NULL,
	CombinationStat3ID int NULL, CombinationStat3ShiftLeftDays smallint NULL,
	CombinationStat4ID int NULL, CombinationStat4ShiftLeftDays smallint NULL,
	IsPrivate bit NOT NULL DEFAULT 0,
	IsActive bit NOT NULL DEFAULT 1,
	EnableWebAccess bit NOT NULL DEFAULT 0,
	StatisticWebID int NULL,
	ResetWebValues bit NOT NULL DEFAULT 0,
	ResetWebQuotas bit NOT NULL DEFAULT 0,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

CREATE TABLE GraphScaleSetting (
	StatisticID int NOT NULL PRIMARY KEY,
	DailyIsAutoScale bit NOT NULL DEFAULT 1, DailyVerticalDivisions smallint NULL, DailyTop decimal(28,8) NULL, DailyBottom decimal(28,8) NULL, DailyUnitsPerYDivision decimal(28,8) NULL, DailyViable decimal(28,8) NULL,
	WeeklyIsAutoScale bit NOT NULL DEFAULT 1, WeeklyVerticalDivisions smallint NULL, WeeklyTop decimal(28,8) NULL, WeeklyBottom decimal(28,8) NULL, WeeklyUnitsPerYDivision decimal(28,8) NULL, WeeklyViable decimal(28,8) NULL,
	BiWeeklyIsAutoScale bit NOT NULL DEFAULT 1, BiWeeklyVerticalDivisions smallint NULL, BiWeeklyTop decimal(28,8) NULL, BiWeeklyBottom decimal(28,8) NULL, BiWeeklyUnitsPerYDivision decimal(28,8) NULL, BiWeeklyViable decimal(28,8) NULL,
	SemiMonthlyIsAutoScale bit NOT NULL DEFAULT 1, SemiMonthlyVerticalDivisions smallint NULL, SemiMonthlyTop decimal(28,8) NULL, SemiMonthlyBottom decimal(28,8) NULL, SemiMonthlyUnitsPerYDivision decimal(28,8) NULL, SemiMonthlyViable decimal(28,8) NULL,
	MonthlyIsAutoScale bit NOT NULL DEFAULT 1, MonthlyVerticalDivisions smallint NULL, MonthlyTop decimal(28,8) NULL, MonthlyBottom decimal(28,8) NULL, MonthlyUnitsPerYDivision decimal(28,8) NULL, MonthlyViable decimal(28,8) NULL,
	QuarterlyIsAutoScale bit NOT NULL DEFAULT 1, QuarterlyVerticalDivisions smallint NULL, QuarterlyTop decimal(28,8) NULL, QuarterlyBottom decimal(28,8) NULL, QuarterlyUnitsPerYDivision decimal(28,8) NULL, QuarterlyViable decimal(28,8) NULL,
	YearlyIsAutoScale bit NOT NULL DEFAULT 1, YearlyVerticalDivisions smallint NULL, YearlyTop decimal(28,8) NULL, YearlyBottom decimal(28,8) NULL, YearlyUnitsPerYDivision decimal(28,8) NULL, YearlyViable decimal(28,8) NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

CREATE TABLE Equation (
	EquationID int IDENTITY(1,1) PRIMARY KEY,
	StatisticID int NOT NULL,
	StartDate datetime NULL)

CREATE TABLE EquationElement (
	EquationID int NOT NULL,
	Sequence smallint NOT NULL,
	StatisticID int NULL,
	PeriodsPrior int NULL,
	Operator varchar(20) NULL,
	PRIMARY KEY (EquationID, Sequence))

CREATE TABLE [Group] (
	GroupID int IDENTITY(1,1) PRIMARY KEY,
	CompanyID int NOT NULL,
	GroupName nvarchar(50) NULL,
	GroupDescription nvarchar(250) NULL,
	IsUserCustomGroup bit NOT NULL DEFAULT 0,
	OwningUserID int NULL,
	EnableWebAccess bit NOT NULL DEFAULT 0,
	GroupWebID int NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

CREATE TABLE StatisticGroup (
	GroupID int NOT NULL,
	StatisticID int NOT NULL,
	SortOrder smallint NULL,
	PRIMARY KEY (GroupID, StatisticID))

-- An entry is found by statistic, date and period; CreateDate tells apart the rows of a
-- statistic entered more than once on one date.
CREATE TABLE Entry (
	StatisticID int NOT NULL,
	EntryDate datetime NOT NULL,
	CreateDate datetime NOT NULL DEFAULT GETDATE(),
	Period tinyint NOT NULL,
	EntryValue decimal(28,8) NULL,
	Note nvarchar(1000) NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())
CREATE CLUSTERED INDEX IX_Entry ON Entry (StatisticID, EntryDate, Period)

CREATE TABLE EntryStage (
	UserID int NOT NULL,
	CompanyID int NOT NULL,
	StatisticID int NOT NULL,
	EntryDate datetime NOT NULL,
	Period tinyint NOT NULL,
	EntryValue decimal(28,8) NULL,
	Note nvarchar(1000) NULL)

CREATE TABLE Quota (
	StatisticID int NOT NULL,
	Period smallint NOT NULL,
	EndingDate datetime NOT NULL,
	Quota decimal(28,8) NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE(),
	PRIMARY KEY (StatisticID, Period, EndingDate))

CREATE TABLE BattlePlan (
	BattlePlanID int IDENTITY(1,1) PRIMARY KEY,
	EmployeeID int NULL,
	PostID int NOT NULL,
	Name nvarchar(100) NULL,
	WrittenDate datetime NULL,
	EndingDate datetime NULL,
	Period tinyint NULL,
	Targets nvarchar(max) NULL,
	IsOpen bit NOT NULL DEFAULT 1,
	CloseDate datetime NULL,
	BattlePlanWebID int NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

CREATE TABLE ConditionWriteup (
	ConditionWriteupID int IDENTITY(1,1) PRIMARY KEY,
	EmployeeID int NULL,
	PostID int NULL,
	StatisticID int NULL,
	Status int NULL,
	ConditionType smallint NULL,
	StartDate datetime NULL,
	GraphEndingDate datetime NULL,
	GraphPeriod tinyint NULL,
	Information nvarchar(1000) NULL,
	Name nvarchar(100) NULL,
	Steps nvarchar(max) NULL,
	CloseDate datetime NULL,
	ConditionWriteupWebID int NULL,
	IsSynced bit NOT NULL DEFAULT 0,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

-- Deletions the web copy has still to hear of. ItemType: 6 statistic value (ItemID is the
-- statistic, with EntryDate, Period and CreateDate), 8 quota (EntryDate is the ending date),
-- 9 battle plan and 10 condition write-up (WebID is the web copy's id).
CREATE TABLE DeletedItem (
	ItemType int NOT NULL,
	ItemID int NOT NULL,
	WebID int NULL,
	CompanyID int NULL,
	EntryDate datetime NULL,
	Period int NULL,
	CreateDate datetime NULL,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE(),
	IsSynced bit NOT NULL DEFAULT 0)

-- The columns from TargetID on are the ones Note_Set (3530) writes.
CREATE TABLE Note (
	NoteID int IDENTITY(1,1) PRIMARY KEY,
	CompanyID int NULL,
	PostID int NULL,
	EmployeeID int NULL,
	StatisticID int NULL,
	NoteText nvarchar(1000) NULL,
	NoteDate datetime NULL,
	UserID int NULL,
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE(),
	TargetID int NULL,
	[Text] nvarchar(4000) NULL,
	[Date] datetime NULL,
	Attach smallint NULL,
	[UID] uniqueidentifier NULL,
	DateModified datetime NULL,
	Company int NULL,
	[Version] int NULL,
	DateProcessed datetime NULL,
	SourceUID uniqueidentifier NULL)

CREATE TABLE NoteEmployee (NoteID int NOT NULL, EmployeeID int NOT NULL, PRIMARY KEY (NoteID, EmployeeID))
CREATE TABLE NotePost (NoteID int NOT NULL, PostID int NOT NULL, PRIMARY KEY (NoteID, PostID))
CREATE TABLE NoteStatistic (NoteID int NOT NULL, StatisticID int NOT NULL, PRIMARY KEY (NoteID, StatisticID))

-- The document body is kept in DocText.
CREATE TABLE Doc (
	DocID int IDENTITY(1,1) PRIMARY KEY,
	CompanyID int NULL,
	PostID int NULL,
	DocName nvarchar(100) NULL,
	DocType smallint NULL,
	ViewRights smallint NULL,
	EditRights smallint NULL,
	DocText nvarchar(max) NULL,
	LockedByUserID int NULL,
	CreateDate datetime NOT NULL DEFAULT GETDATE(),
	LastUpdateDate datetime NOT NULL DEFAULT GETUTCDATE())

CREATE TABLE CalculationQueue (
	QueueID int IDENTITY(1,1) PRIMARY KEY,
	RecalcAll bit NOT NULL DEFAULT 0,
	AccountID int NULL,
	RecalcFromDate datetime NULL,
	RequestingUserID int NULL,
	StartTime datetime NULL,
	CompletionTime datetime NULL)

-- [sequence] is an IDENTITY since 3526, so the rows of a queue keep the order they were added
-- in; queue_id to factoredInChange are the columns CalculationQueueStatistic_Set (3526) writes.
CREATE TABLE CalculationQueueStatistic (
	QueueID int NULL,
	StatisticID int NULL,
	RecalcFromDate datetime NULL,
	queue_id int NULL,
	targetLeadId int NULL,
	profitabilityPlanId int NULL,
	weekType smallint NULL,
	zoneTypeId int NULL,
	beforeTotalAmount money NULL,
	afterTotalAmount money NULL,
	plannedChange money NULL,
	unplannedChange money NULL,
	factoredInChange money NULL,
	[sequence] int IDENTITY(1,1) NOT NULL)
CREATE INDEX IX_CalculationQueueStatistic ON CalculationQueueStatistic (QueueID, [sequence]) WITH (FILLFACTOR = 90)

INSERT [Language] (LanguageCode, LanguageName, IsActive) VALUES ('en', N'English', 1)
GO

--------------------------------------------------------------------------------------------------
-- Views and functions the procedures share
--------------------------------------------------------------------------------------------------
-- The user's role in a company: 1 for the system user, 2 for an admin of the company's
-- account, else the CompanyUserRole (3 company admin, 4 department admin, 5 web user), else 0.
CREATE FUNCTION dbo.UserRole (@UserID int, @CompanyID int) RETURNS int AS
BEGIN
	DECLARE @Role int
	SELECT @Role = u.AccountRoleID FROM [User] u JOIN Company c ON c.CompanyID = @CompanyID
	WHERE u.UserID = @UserID AND (u.AccountRoleID = 1 OR (u.AccountRoleID = 2 AND c.AccountID = u.AccountID))
	IF @Role IS NULL SELECT @Role = RoleID FROM CompanyUserRole WHERE UserID = @UserID AND CompanyID = @CompanyID
	RETURN ISNULL(@Role, 0)
END
GO
-- Who holds which post now.
CREATE VIEW CurrentPost AS SELECT EmployeeID, PostID FROM EmployeePostHistory WHERE DateRemoved IS NULL OR DateRemoved > GETDATE()
GO
-- The objects a note is about: its own post, employee and statistic, and the linked ones.
CREATE VIEW NoteLink AS
SELECT NoteID, PostID, EmployeeID, StatisticID FROM Note
UNION SELECT NoteID, PostID, NULL, NULL FROM NotePost
UNION SELECT NoteID, NULL, EmployeeID, NULL FROM NoteEmployee
UNION SELECT NoteID, NULL, NULL, StatisticID FROM NoteStatistic
GO
-- The posts the user holds now through the employees linked to them (all companies when
-- @CompanyID is NULL).
CREATE FUNCTION dbo.UserPosts (@UserID int, @CompanyID int) RETURNS TABLE AS RETURN
SELECT DISTINCT h.PostID FROM UserEmployee ue JOIN CurrentPost h ON h.EmployeeID = ue.EmployeeID
JOIN Post p ON p.PostID = h.PostID AND p.CompanyID = ue.CompanyID
WHERE ue.UserID = @UserID AND (@CompanyID IS NULL OR ue.CompanyID = @CompanyID)
GO
CREATE FUNCTION dbo.UserPostsWithJuniors (@UserID int, @CompanyID int) RETURNS TABLE AS RETURN
SELECT PostID FROM dbo.UserPosts(@UserID, @CompanyID)
UNION SELECT j.JuniorPostID FROM PostJuniorPost j JOIN dbo.UserPosts(@UserID, @CompanyID) p ON p.PostID = j.PostID
GO
-- The statistics the user works with: all of a company where the user is an admin, else those
-- on the user's posts and their juniors; private ones only for users who view private stats.
CREATE FUNCTION dbo.UserStatistics (@UserID int, @CompanyID int) RETURNS TABLE AS RETURN
SELECT s.StatisticID FROM Statistic s JOIN [User] u ON u.UserID = @UserID
LEFT JOIN CompanyUserRole r ON r.UserID = u.UserID AND r.CompanyID = s.CompanyID
WHERE (@CompanyID IS NULL OR s.CompanyID = @CompanyID)
AND (s.IsPrivate = 0 OR u.ViewsPrivateStats = 1 OR r.ViewsPrivateStats = 1)
AND (dbo.UserRole(@UserID, s.CompanyID) IN (1, 2, 3) OR s.PostID IN (SELECT PostID FROM dbo.UserPostsWithJuniors(@UserID, NULL)))
GO
-- The companies the user may open: those of the account for its admins (every company for the
-- system user), else those where the user has a role or an employee.
CREATE FUNCTION dbo.UserCompanies (@UserID int) RETURNS TABLE AS RETURN
SELECT c.CompanyID FROM Company c JOIN [User] u ON u.UserID = @UserID
WHERE u.AccountRoleID = 1 OR (u.AccountRoleID = 2 AND c.AccountID = u.AccountID)
OR c.CompanyID IN (SELECT CompanyID FROM CompanyUserRole WHERE UserID = @UserID UNION SELECT CompanyID FROM UserEmployee WHERE UserID = @UserID)
GO
-- A comma separated list of ids with their positions, for the SetOrder procedures.
CREATE FUNCTION dbo.SplitIDs (@List nvarchar(4000)) RETURNS @IDs TABLE (Position int, ID int) AS
BEGIN
	DECLARE @Position int = 0, @Comma int
	SET @List = @List + N','
	WHILE LEN(@List) > 1
	BEGIN
		SET @Comma = CHARINDEX(N',', @List)
		IF @Comma > 1 BEGIN SET @Position += 1 INSERT @IDs VALUES (@Position, CAST(LEFT(@List, @Comma - 1) AS int)) END
		SET @List = SUBSTRING(@List, @Comma + 1, 4000)
	END
	RETURN
END
GO

--------------------------------------------------------------------------------------------------
-- Procedures the data provider calls
--------------------------------------------------------------------------------------------------
CREATE PROCEDURE dbo.AccountCreate @AccountID int OUTPUT, @AdminUserID int OUTPUT, @AccountName nvarchar(50) = NULL,
	@BusinessName nvarchar(50) = NULL, @BusinessContact nvarchar(50) = NULL, @BusinessAddress1 nvarchar(50) = NULL,
	@BusinessAddress2 nvarchar(50) = NULL, @BusinessCity nvarchar(50) = NULL, @BusinessState nvarchar(20) = NULL,
	@BusinessPostalCode nvarchar(20) = NULL, @BusinessCountry nvarchar(20) = NULL, @BusinessPhone nvarchar(20) = NULL,
	@IsActive bit, @WebAccountID int, @ActivationCode nvarchar(40) = NULL, @UserLimit int,
	@AdminUserUserName nvarchar(50) = NULL, @AdminUserPassword nvarchar(50) = NULL, @AdminUserLanguageID int,
	@AdminUserRoleID int AS
INSERT Account (AccountName, BusinessName, ContactFirstName, Address1, Address2, City, [State], PostalCode, Country,
	Phone, IsActive, WebAccountID, ActivationCode, UserLimit)
VALUES (@AccountName, @BusinessName, @BusinessContact, @BusinessAddress1, @BusinessAddress2, @BusinessCity,
	@BusinessState, @BusinessPostalCode, @BusinessCountry, @BusinessPhone, @IsActive, @WebAccountID, @ActivationCode,
	@UserLimit)
SET @AccountID = SCOPE_IDENTITY()
INSERT [User] (AccountID, UserName, Pwd, LanguageID, AccountRoleID, ViewsPrivateStats)
VALUES (@AccountID, @AdminUserUserName, @AdminUserPassword, @AdminUserLanguageID, @AdminUserRoleID, 1)
SET @AdminUserID = SCOPE_IDENTITY()
GO
CREATE PROCEDURE dbo.AccountDeactivateForWeb @AccountID int AS
UPDATE Account SET EnableWebAccess = 0, IsSynced = 0, LastUpdateDate = GETUTCDATE() WHERE AccountID = @AccountID
UPDATE Company SET EnableWebAccess = 0, IsSynced = 0, LastUpdateDate = GETUTCDATE() WHERE AccountID = @AccountID
GO
CREATE PROCEDURE dbo.AccountGet @RequestingUserID int, @AccountID int AS
SELECT a.*, a.ContactFirstName AS FirstName, a.ContactMiddleName AS MiddleName,
	a.ContactLastName AS LastName FROM Account a WHERE a.AccountID = @AccountID
GO
CREATE PROCEDURE dbo.AccountGetList @RequestingUserID int AS
SELECT a.*, a.ContactFirstName AS FirstName, a.ContactMiddleName AS MiddleName,
	a.ContactLastName AS LastName FROM Account a ORDER BY a.AccountName
GO
CREATE PROCEDURE dbo.AccountGetListByUserIDRoleID @UserID int, @RoleID int AS
SELECT a.*, a.ContactFirstName AS FirstName, a.ContactMiddleName AS MiddleName,
	a.ContactLastName AS LastName FROM Account a WHERE a.AccountID IN
	(SELECT AccountID FROM [User] WHERE UserID = @UserID AND AccountRoleID = @RoleID
	UNION SELECT c.AccountID FROM CompanyUserRole r JOIN Company c ON c.CompanyID = r.CompanyID WHERE r.UserID = @UserID
		AND r.RoleID = @RoleID)
GO
CREATE PROCEDURE dbo.AccountSet @RequestingUserID int, @AccountID int OUTPUT, @AccountName nvarchar(50) = NULL,
	@BusinessName nvarchar(50) = NULL, @FirstName nvarchar(30) = NULL, @MiddleName nvarchar(30) = NULL,
	@LastName nvarchar(30) = NULL, @Address1 nvarchar(60) = NULL, @Address2 nvarchar(60) = NULL,
	@Address3 nvarchar(60) = NULL, @City nvarchar(50) = NULL, @State nvarchar(20) = NULL, @PostalCode nvarchar(20) = NULL,
	@Country nvarchar(50) = NULL, @Phone nvarchar(20) = NULL, @Email nvarchar(60) = NULL,
	@TypeOfBusiness nvarchar(40) = NULL, @PurchasedFrom nvarchar(50) = NULL, @IsActive bit, @WebAccountID int,
	@ActivationCode nvarchar(40) = NULL, @UserLimit int, @NumEmployees nvarchar(8) = NULL, @EnableWebAccess bit,
	@WebUploadPassword nvarchar(50) = NULL AS
UPDATE Account SET AccountName = @AccountName, BusinessName = @BusinessName, ContactFirstName = @FirstName,
	ContactMiddleName = @MiddleName, ContactLastName = @LastName, Address1 = @Address1, Address2 = @Address2,
	Address3 = @Address3, City = @City, [State] = @State, PostalCode = @PostalCode, Country = @Country, Phone = @Phone,
	Email = @Email, TypeOfBusiness = @TypeOfBusiness, PurchasedFrom = @PurchasedFrom, IsActive = @IsActive,
	WebAccountID = @WebAccountID, ActivationCode = @ActivationCode, UserLimit = @UserLimit, NumEmployees = @NumEmployees,
	EnableWebAccess = @EnableWebAccess, WebUploadPassword = @WebUploadPassword, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE AccountID = @AccountID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Account (AccountName, BusinessName, ContactFirstName, ContactMiddleName, ContactLastName, Address1, Address2,
		Address3, City, [State], PostalCode, Country, Phone, Email, TypeOfBusiness, PurchasedFrom, IsActive, WebAccountID,
		ActivationCode, UserLimit, NumEmployees, EnableWebAccess, WebUploadPassword)
	VALUES (@AccountName, @BusinessName, @FirstName, @MiddleName, @LastName, @Address1, @Address2, @Address3, @City,
		@State, @PostalCode, @Country, @Phone, @Email, @TypeOfBusiness, @PurchasedFrom, @IsActive, @WebAccountID,
		@ActivationCode, @UserLimit, @NumEmployees, @EnableWebAccess, @WebUploadPassword)
	SET @AccountID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.BattlePlanDelete @RequestingUserID int, @BattlePlanID int AS
INSERT DeletedItem (ItemType, ItemID, WebID, CompanyID)
SELECT 9, b.BattlePlanID, b.BattlePlanWebID, p.CompanyID FROM BattlePlan b JOIN Post p ON p.PostID = b.PostID
WHERE b.BattlePlanID = @BattlePlanID AND b.BattlePlanWebID IS NOT NULL
DELETE BattlePlan WHERE BattlePlanID = @BattlePlanID
GO
CREATE PROCEDURE dbo.BattlePlanDeleteForSync @RequestingUserID int, @BattlePlanWebID int, @DeletedDate datetime AS
DELETE BattlePlan WHERE BattlePlanWebID = @BattlePlanWebID AND LastUpdateDate <= @DeletedDate
GO
CREATE PROCEDURE dbo.BattlePlanGetListByPostID @RequestingUserID int, @PostID int, @GetOnlyOpen bit AS
SELECT * FROM BattlePlan WHERE PostID = @PostID AND (@GetOnlyOpen = 0 OR IsOpen = 1) ORDER BY WrittenDate DESC
GO
CREATE PROCEDURE dbo.BattlePlanGetListByPostIDDateRange @RequestingUserID int, @PostID int, @BeginDate datetime,
	@EndDate datetime AS
SELECT * FROM BattlePlan WHERE PostID = @PostID AND WrittenDate BETWEEN @BeginDate AND @EndDate
	ORDER BY WrittenDate DESC
GO
CREATE PROCEDURE dbo.BattlePlanGetListByPostIDNameDate @RequestingUserID int, @PostID int, @Name nvarchar(100),
	@WrittenDate datetime AS
SELECT * FROM BattlePlan WHERE PostID = @PostID AND Name = @Name AND WrittenDate = @WrittenDate
GO
CREATE PROCEDURE dbo.BattlePlanGetListMostRecentJunior @RequestingUserID int, @PostID int AS
SELECT b.* FROM BattlePlan b JOIN Post p ON p.PostID = b.PostID
WHERE p.SeniorPostID = @PostID AND b.BattlePlanID = (SELECT TOP 1 x.BattlePlanID FROM BattlePlan x
	WHERE x.PostID = b.PostID ORDER BY x.WrittenDate DESC, x.BattlePlanID DESC)
ORDER BY p.JuniorSequence
GO
CREATE PROCEDURE dbo.BattleplanLastDateForPost @RequestingUserID int, @PostID int AS
SELECT MAX(WrittenDate) FROM BattlePlan WHERE PostID = @PostID
GO
CREATE PROCEDURE dbo.BattlePlanSet @RequestingUserID int, @BattlePlanID int OUTPUT, @EmployeeID int, @PostID int,
	@Name nvarchar(100) = NULL, @WrittenDate datetime, @EndingDate datetime, @Period tinyint,
	@Targets nvarchar(max) = NULL, @IsOpen bit, @CloseDate datetime AS
UPDATE BattlePlan SET EmployeeID = @EmployeeID, PostID = @PostID, Name = @Name, WrittenDate = @WrittenDate,
	EndingDate = @EndingDate, Period = @Period, Targets = @Targets, IsOpen = @IsOpen, CloseDate = @CloseDate, IsSynced = 0,
	LastUpdateDate = GETUTCDATE()
WHERE BattlePlanID = @BattlePlanID
IF @@ROWCOUNT = 0
BEGIN
	INSERT BattlePlan (EmployeeID, PostID, Name, WrittenDate, EndingDate, Period, Targets, IsOpen, CloseDate)
	VALUES (@EmployeeID, @PostID, @Name, @WrittenDate, @EndingDate, @Period, @Targets, @IsOpen, @CloseDate)
	SET @BattlePlanID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.BattlePlanSetForSync @RequestingUserID int, @BattlePlanID int OUTPUT, @EmployeeID int, @PostID int,
	@Name nvarchar(100) = NULL, @WrittenDate datetime, @EndingDate datetime, @Period tinyint,
	@Targets nvarchar(max) = NULL, @LastUpdateDate datetime, @BattlePlanWebID int AS
UPDATE BattlePlan SET EmployeeID = @EmployeeID, PostID = @PostID, Name = @Name, WrittenDate = @WrittenDate,
	EndingDate = @EndingDate, Period = @Period, Targets = @Targets, BattlePlanWebID = @BattlePlanWebID,
	LastUpdateDate = @LastUpdateDate, IsSynced = 1
WHERE BattlePlanID = @BattlePlanID
IF @@ROWCOUNT = 0
BEGIN
	INSERT BattlePlan (EmployeeID, PostID, Name, WrittenDate, EndingDate, Period, Targets, BattlePlanWebID, LastUpdateDate,
		IsSynced)
	VALUES (@EmployeeID, @PostID, @Name, @WrittenDate, @EndingDate, @Period, @Targets, @BattlePlanWebID, @LastUpdateDate,
		1)
	SET @BattlePlanID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.BattlePlansLoadForSyncByCompany @RequestingUserID int, @CompanyID int AS
SELECT b.* FROM BattlePlan b JOIN Post p ON p.PostID = b.PostID WHERE p.CompanyID = @CompanyID AND b.IsSynced = 0
GO
CREATE PROCEDURE dbo.CalculationQueueCount AS
SELECT COUNT(*) FROM CalculationQueue
GO
CREATE PROCEDURE dbo.CalculationQueueDelete @RequestingUserID int, @QueueID int AS
DELETE CalculationQueueStatistic WHERE QueueID = @QueueID
DELETE CalculationQueue WHERE QueueID = @QueueID
GO
CREATE PROCEDURE dbo.CalculationQueueGetList @RequestingUserID int AS
SELECT * FROM CalculationQueue ORDER BY QueueID
GO
CREATE PROCEDURE dbo.CalculationQueueGetPendingList @RequestingUserID int AS
SELECT * FROM CalculationQueue WHERE CompletionTime IS NULL ORDER BY QueueID
GO
CREATE PROCEDURE dbo.CalculationQueueItemSetCompletionTime @RequestingUserID int, @QueueID int,
	@CompletionTime datetime AS
UPDATE CalculationQueue SET CompletionTime = @CompletionTime WHERE QueueID = @QueueID
GO
CREATE PROCEDURE dbo.CalculationQueueItemSetStartTime @RequestingUserID int, @QueueID int, @StartTime datetime AS
UPDATE CalculationQueue SET StartTime = @StartTime WHERE QueueID = @QueueID
GO
CREATE PROCEDURE dbo.CalculationQueueSet @RequestingUserID int, @QueueID int OUTPUT, @RecalcAll bit, @AccountID int,
	@RecalcFromDate datetime AS
UPDATE CalculationQueue SET RecalcAll = @RecalcAll, AccountID = @AccountID, RecalcFromDate = @RecalcFromDate
WHERE QueueID = @QueueID
IF @@ROWCOUNT = 0
BEGIN
	INSERT CalculationQueue (RecalcAll, AccountID, RecalcFromDate, RequestingUserID)
	VALUES (@RecalcAll, @AccountID, @RecalcFromDate, @RequestingUserID)
	SET @QueueID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.CalculationQueueStatisticGetListByQueueID @RequestingUserID int, @QueueID int AS
SELECT QueueID, [sequence] AS Sequence, StatisticID, RecalcFromDate FROM CalculationQueueStatistic
	WHERE QueueID = @QueueID ORDER BY [sequence]
GO
CREATE PROCEDURE dbo.CalculationQueueStatisticSet @RequestingUserID int, @QueueID int, @Sequence int, @StatisticID int,
	@RecalcFromDate datetime AS
-- Rows are added in @Sequence order; the [sequence] identity keeps that order.
INSERT CalculationQueueStatistic (QueueID, StatisticID, RecalcFromDate) VALUES (@QueueID, @StatisticID, @RecalcFromDate)
GO
CREATE PROCEDURE dbo.CalendarDelete @RequestingUserID int, @CalendarID int AS
DELETE Calendar WHERE CalendarID = @CalendarID
GO
CREATE PROCEDURE dbo.CalendarGetListByCompanyID @RequestingUserID int, @CompanyID int AS
SELECT * FROM Calendar WHERE CompanyID = @CompanyID ORDER BY CalendarStart
GO
CREATE PROCEDURE dbo.CalendarSet @RequestingUserID int, @CalendarID int OUTPUT, @CompanyID int, @CalendarStart datetime,
	@CalendarEnd datetime, @DaysOpen tinyint, @WeekEndingDay tinyint, @BiWeeklyFirstEndingDate datetime,
	@SemiMonthlyDay1 tinyint, @SemiMonthlyDay2 tinyint, @MonthEndingDay tinyint, @YearEndingDay tinyint,
	@YearEndingMonth tinyint, @FirstWeekStart datetime, @FirstWeekEnd datetime, @LastWeekEnd datetime,
	@FirstBiWeekStart datetime, @FirstBiWeekEnd datetime, @LastBiWeekEnd datetime, @FirstSemiMonthStart datetime,
	@FirstSemiMonthEnd datetime, @LastSemiMonthEnd datetime, @FirstMonthStart datetime, @FirstMonthEnd datetime,
	@LastMonthEnd datetime, @FirstQuarterStart datetime, @FirstQuarterEnd datetime, @LastQuarterEnd datetime,
	@FirstYearStart datetime, @FirstYearEnd datetime, @LastYearEnd datetime AS
UPDATE Calendar SET CompanyID = @CompanyID, CalendarStart = @CalendarStart, CalendarEnd = @CalendarEnd,
	DaysOpen = @DaysOpen, WeekEndingDay = @WeekEndingDay, BiWeeklyFirstEndingDate = @BiWeeklyFirstEndingDate,
	SemiMonthlyDay1 = @SemiMonthlyDay1, SemiMonthlyDay2 = @SemiMonthlyDay2, MonthEndingDay = @MonthEndingDay,
	YearEndingDay = @YearEndingDay, YearEndingMonth = @YearEndingMonth, FirstWeekStart = @FirstWeekStart,
	FirstWeekEnd = @FirstWeekEnd, LastWeekEnd = @LastWeekEnd, FirstBiWeekStart = @FirstBiWeekStart,
	FirstBiWeekEnd = @FirstBiWeekEnd, LastBiWeekEnd = @LastBiWeekEnd, FirstSemiMonthStart = @FirstSemiMonthStart,
	FirstSemiMonthEnd = @FirstSemiMonthEnd, LastSemiMonthEnd = @LastSemiMonthEnd, FirstMonthStart = @FirstMonthStart,
	FirstMonthEnd = @FirstMonthEnd, LastMonthEnd = @LastMonthEnd, FirstQuarterStart = @FirstQuarterStart,
	FirstQuarterEnd = @FirstQuarterEnd, LastQuarterEnd = @LastQuarterEnd, FirstYearStart = @FirstYearStart,
	FirstYearEnd = @FirstYearEnd, LastYearEnd = @LastYearEnd, LastUpdateDate = GETUTCDATE()
WHERE CalendarID = @CalendarID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Calendar (CompanyID, CalendarStart, CalendarEnd, DaysOpen, WeekEndingDay, BiWeeklyFirstEndingDate,
		SemiMonthlyDay1, SemiMonthlyDay2, MonthEndingDay, YearEndingDay, YearEndingMonth, FirstWeekStart, FirstWeekEnd,
		LastWeekEnd, FirstBiWeekStart, FirstBiWeekEnd, LastBiWeekEnd, FirstSemiMonthStart, FirstSemiMonthEnd,
		LastSemiMonthEnd, FirstMonthStart, FirstMonthEnd, LastMonthEnd, FirstQuarterStart, FirstQuarterEnd, LastQuarterEnd,
		FirstYearStart, FirstYearEnd, LastYearEnd)
	VALUES (@CompanyID, @CalendarStart, @CalendarEnd, @DaysOpen, @WeekEndingDay, @BiWeeklyFirstEndingDate,
		@SemiMonthlyDay1, @SemiMonthlyDay2, @MonthEndingDay, @YearEndingDay, @YearEndingMonth, @FirstWeekStart, @FirstWeekEnd,
		@LastWeekEnd, @FirstBiWeekStart, @FirstBiWeekEnd, @LastBiWeekEnd, @FirstSemiMonthStart, @FirstSemiMonthEnd,
		@LastSemiMonthEnd, @FirstMonthStart, @FirstMonthEnd, @LastMonthEnd, @FirstQuarterStart, @FirstQuarterEnd,
		@LastQuarterEnd, @FirstYearStart, @FirstYearEnd, @LastYearEnd)
	SET @CalendarID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.CompanyCalendarInsert @CompanyID int OUTPUT, @CalendarID int OUTPUT, @AccountID int,
	@CompanyName nvarchar(50) = NULL, @Address1 nvarchar(60) = NULL, @Address2 nvarchar(60) = NULL,
	@Address3 nvarchar(60) = NULL, @City nvarchar(50) = NULL, @StateProvince nvarchar(20) = NULL,
	@PostalCode nvarchar(20) = NULL, @Country nvarchar(50) = NULL, @Phone nvarchar(20) = NULL, @Phone2 nvarchar(20) = NULL,
	@Fax nvarchar(20) = NULL, @Email nvarchar(60) = NULL, @Contact nvarchar(50) = NULL, @UserID int, @IsActive bit,
	@CalendarStart datetime, @CalendarEnd datetime, @DaysOpen tinyint, @WeekEndingDay tinyint,
	@BiWeeklyFirstEndingDate datetime, @SemiMonthlyDay1 tinyint, @SemiMonthlyDay2 tinyint, @MonthEndingDay tinyint,
	@YearEndingDay tinyint, @YearEndingMonth tinyint, @FirstWeekStart datetime, @FirstWeekEnd datetime,
	@LastWeekEnd datetime, @FirstBiWeekStart datetime, @FirstBiWeekEnd datetime, @LastBiWeekEnd datetime,
	@FirstSemiMonthStart datetime, @FirstSemiMonthEnd datetime, @LastSemiMonthEnd datetime, @FirstMonthStart datetime,
	@FirstMonthEnd datetime, @LastMonthEnd datetime, @FirstQuarterStart datetime, @FirstQuarterEnd datetime,
	@LastQuarterEnd datetime, @FirstYearStart datetime, @FirstYearEnd datetime, @LastYearEnd datetime AS
INSERT Company (AccountID, CompanyName, Address1, Address2, Address3, City, StateProvince, PostalCode, Country, Phone,
	Phone2, Fax, Email, Contact, LastUpdateUserID, IsActive)
VALUES (@AccountID, @CompanyName, @Address1, @Address2, @Address3, @City, @StateProvince, @PostalCode, @Country, @Phone,
	@Phone2, @Fax, @Email, @Contact, @UserID, @IsActive)
SET @CompanyID = SCOPE_IDENTITY()
INSERT Calendar (CompanyID, CalendarStart, CalendarEnd, DaysOpen, WeekEndingDay, BiWeeklyFirstEndingDate,
	SemiMonthlyDay1, SemiMonthlyDay2, MonthEndingDay, YearEndingDay, YearEndingMonth, FirstWeekStart, FirstWeekEnd,
	LastWeekEnd, FirstBiWeekStart, FirstBiWeekEnd, LastBiWeekEnd, FirstSemiMonthStart, FirstSemiMonthEnd, LastSemiMonthEnd,
	FirstMonthStart, FirstMonthEnd, LastMonthEnd, FirstQuarterStart, FirstQuarterEnd, LastQuarterEnd, FirstYearStart,
	FirstYearEnd, LastYearEnd)
VALUES (@CompanyID, @CalendarStart, @CalendarEnd, @DaysOpen, @WeekEndingDay, @BiWeeklyFirstEndingDate, @SemiMonthlyDay1,
	@SemiMonthlyDay2, @MonthEndingDay, @YearEndingDay, @YearEndingMonth, @FirstWeekStart, @FirstWeekEnd, @LastWeekEnd,
	@FirstBiWeekStart, @FirstBiWeekEnd, @LastBiWeekEnd, @FirstSemiMonthStart, @FirstSemiMonthEnd, @LastSemiMonthEnd,
	@FirstMonthStart, @FirstMonthEnd, @LastMonthEnd, @FirstQuarterStart, @FirstQuarterEnd, @LastQuarterEnd,
	@FirstYearStart, @FirstYearEnd, @LastYearEnd)
SET @CalendarID = SCOPE_IDENTITY()
GO
CREATE PROCEDURE dbo.CompanyDelete @RequestingUserID int, @CompanyID int AS
DELETE Calendar WHERE CompanyID = @CompanyID
DELETE CompanyUserRole WHERE CompanyID = @CompanyID
DELETE UserEmployee WHERE CompanyID = @CompanyID
DELETE Company WHERE CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.CompanyGet @RequestingUserID int, @CompanyID int AS
SELECT * FROM Company WHERE CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.CompanyGetListByAccountID @RequestingUserID int, @AccountID int, @ShowFilter int AS
SELECT * FROM Company WHERE AccountID = @AccountID AND (@ShowFilter = 2 OR IsActive = 1 - @ShowFilter)
	ORDER BY CompanyName
GO
CREATE PROCEDURE dbo.CompanyGetListByUserID @RequestingUserID int, @UserID int AS
SELECT * FROM Company WHERE CompanyID IN (SELECT CompanyID FROM dbo.UserCompanies(@UserID)) ORDER BY CompanyName
GO
CREATE PROCEDURE dbo.CompanyGetListByUserIDRoleIDAccountID @UserID int, @RoleID int, @AccountID int AS
SELECT c.* FROM Company c WHERE c.AccountID = @AccountID AND (@RoleID = 2 AND EXISTS (SELECT 1 FROM [User]
	WHERE UserID = @UserID AND AccountRoleID = 2)
	OR EXISTS (SELECT 1 FROM CompanyUserRole r WHERE r.UserID = @UserID AND r.CompanyID = c.CompanyID
		AND r.RoleID = @RoleID))
ORDER BY c.CompanyName
GO
CREATE PROCEDURE dbo.CompanyGetListForSystemUser @RequestingUserID int, @AccountID int, @QueueID int AS
-- The active companies of the queued account; unless the queue item recalculates everything,
-- only those holding a statistic it lists.
SELECT c.* FROM Company c JOIN CalculationQueue q ON q.QueueID = @QueueID
WHERE c.AccountID = @AccountID AND c.IsActive = 1 AND (q.RecalcAll = 1
	OR NOT EXISTS (SELECT 1 FROM CalculationQueueStatistic WHERE QueueID = @QueueID)
	OR c.CompanyID IN (SELECT s.CompanyID FROM CalculationQueueStatistic x
		JOIN Statistic s ON s.StatisticID = x.StatisticID WHERE x.QueueID = @QueueID))
GO
CREATE PROCEDURE dbo.CompanyGetListForUserPosts @UserID int AS
SELECT * FROM Company WHERE CompanyID IN (SELECT p.CompanyID FROM Post p JOIN dbo.UserPosts(@UserID,
	NULL) u ON u.PostID = p.PostID) ORDER BY CompanyName
GO
CREATE PROCEDURE dbo.CompanyGetListWithAdminRightsForEQ @UserID int, @CompanyID int AS
-- The companies whose statistics an equation of @CompanyID may use: @CompanyID and those the user administers.
SELECT * FROM Company WHERE CompanyID = @CompanyID OR dbo.UserRole(@UserID, CompanyID) IN (1, 2, 3) ORDER BY CompanyName
GO
CREATE PROCEDURE dbo.CompanyHasRelationships @RequestingUserID int, @CompanyID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM Post WHERE CompanyID = @CompanyID UNION ALL SELECT 1 FROM Employee
	WHERE CompanyID = @CompanyID
	UNION ALL SELECT 1 FROM Statistic WHERE CompanyID = @CompanyID UNION ALL SELECT 1 FROM Division
		WHERE CompanyID = @CompanyID
	UNION ALL SELECT 1 FROM [Group] WHERE CompanyID = @CompanyID UNION ALL SELECT 1 FROM Doc
		WHERE CompanyID = @CompanyID) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.CompanySet @CompanyID int OUTPUT, @AccountID int, @CompanyName nvarchar(50) = NULL,
	@Address1 nvarchar(60) = NULL, @Address2 nvarchar(60) = NULL, @Address3 nvarchar(60) = NULL, @City nvarchar(50) = NULL,
	@StateProvince nvarchar(20) = NULL, @Country nvarchar(50) = NULL, @PostalCode nvarchar(20) = NULL,
	@Phone nvarchar(20) = NULL, @Phone2 nvarchar(20) = NULL, @Fax nvarchar(20) = NULL, @Email nvarchar(60) = NULL,
	@Contact nvarchar(50) = NULL, @LastUpdateUserID int, @IsActive bit AS
UPDATE Company SET AccountID = @AccountID, CompanyName = @CompanyName, Address1 = @Address1, Address2 = @Address2,
	Address3 = @Address3, City = @City, StateProvince = @StateProvince, Country = @Country, PostalCode = @PostalCode,
	Phone = @Phone, Phone2 = @Phone2, Fax = @Fax, Email = @Email, Contact = @Contact, LastUpdateUserID = @LastUpdateUserID,
	IsActive = @IsActive, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE CompanyID = @CompanyID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Company (AccountID, CompanyName, Address1, Address2, Address3, City, StateProvince, Country, PostalCode, Phone,
		Phone2, Fax, Email, Contact, LastUpdateUserID, IsActive)
	VALUES (@AccountID, @CompanyName, @Address1, @Address2, @Address3, @City, @StateProvince, @Country, @PostalCode,
		@Phone, @Phone2, @Fax, @Email, @Contact, @LastUpdateUserID, @IsActive)
	SET @CompanyID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.CompanyUserRoleDelete @CompanyID int, @UserID int AS
DELETE CompanyUserRole WHERE CompanyID = @CompanyID AND UserID = @UserID
GO
CREATE PROCEDURE dbo.CompanyUserRoleDeleteByUserID @UserID int AS
DELETE CompanyUserRole WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.CompanyUserRoleGetListByCompanyID @RequestingUserID int, @CompanyID int AS
SELECT * FROM CompanyUserRole WHERE CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.CompanyUserRoleGetListByUserID @UserID int AS
SELECT * FROM CompanyUserRole WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.CompanyUserRoleSet @RequestingUserID int, @UserID int, @CompanyID int, @RoleID int,
	@ViewsPrivateStats bit AS
UPDATE CompanyUserRole SET RoleID = @RoleID, ViewsPrivateStats = @ViewsPrivateStats
WHERE UserID = @UserID AND CompanyID = @CompanyID
IF @@ROWCOUNT = 0
BEGIN
	INSERT CompanyUserRole (UserID, CompanyID, RoleID, ViewsPrivateStats)
	VALUES (@UserID, @CompanyID, @RoleID, @ViewsPrivateStats)
END
GO
CREATE PROCEDURE dbo.ConditionLastDateForStatistic @RequestingUserID int, @StatisticID int AS
SELECT MAX(StartDate) FROM ConditionWriteup WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.ConditionsLoadForSyncByCompany @RequestingUserID int, @CompanyID int AS
SELECT w.* FROM ConditionWriteup w WHERE w.IsSynced = 0 AND @CompanyID IN
	(SELECT CompanyID FROM Post WHERE PostID = w.PostID UNION SELECT CompanyID FROM Employee
		WHERE EmployeeID = w.EmployeeID UNION SELECT CompanyID FROM Statistic WHERE StatisticID = w.StatisticID)
GO
CREATE PROCEDURE dbo.ConditionWriteupDelete @RequestingUserID int, @ConditionWriteupID int AS
INSERT DeletedItem (ItemType, ItemID, WebID, CompanyID)
SELECT 10, w.ConditionWriteupID, w.ConditionWriteupWebID, (SELECT CompanyID FROM Post WHERE PostID = w.PostID)
FROM ConditionWriteup w WHERE w.ConditionWriteupID = @ConditionWriteupID AND w.ConditionWriteupWebID IS NOT NULL
DELETE ConditionWriteup WHERE ConditionWriteupID = @ConditionWriteupID
GO
CREATE PROCEDURE dbo.ConditionWriteupDeleteForSync @RequestingUserID int, @ConditionWriteupWebID int,
	@DeletedDate datetime AS
DELETE ConditionWriteup WHERE ConditionWriteupWebID = @ConditionWriteupWebID AND LastUpdateDate <= @DeletedDate
GO
CREATE PROCEDURE dbo.ConditionWriteupGet @RequestingUserID int, @ConditionWriteupID int AS
SELECT * FROM ConditionWriteup WHERE ConditionWriteupID = @ConditionWriteupID
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByEmployeeID @RequestingUserID int, @EmployeeID int, @GetOnlyOpen bit AS
SELECT * FROM ConditionWriteup WHERE EmployeeID = @EmployeeID AND (@GetOnlyOpen = 0 OR CloseDate IS NULL)
	ORDER BY StartDate DESC
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByEmployeeIDNameDate @RequestingUserID int, @EmployeeID int,
	@Name nvarchar(30), @StartDate datetime AS
SELECT * FROM ConditionWriteup WHERE EmployeeID = @EmployeeID AND Name = @Name AND StartDate = @StartDate
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByEmployeeIDRange @RequestingUserID int, @EmployeeID int,
	@BeginDate datetime, @EndDate datetime AS
SELECT * FROM ConditionWriteup WHERE EmployeeID = @EmployeeID AND StartDate BETWEEN @BeginDate AND @EndDate
	ORDER BY StartDate DESC
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByPostID @RequestingUserID int, @EmployeeID int, @GetOnlyOpen bit AS
-- 004 sends the post's id under the name @EmployeeID.
SELECT * FROM ConditionWriteup WHERE PostID = @EmployeeID AND (@GetOnlyOpen = 0 OR CloseDate IS NULL)
	ORDER BY StartDate DESC
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByPostIDNameDate @RequestingUserID int, @PostID int, @Name nvarchar(30),
	@StartDate datetime AS
SELECT * FROM ConditionWriteup WHERE PostID = @PostID AND Name = @Name AND StartDate = @StartDate
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByPostIDRange @RequestingUserID int, @PostID int, @BeginDate datetime,
	@EndDate datetime AS
SELECT * FROM ConditionWriteup WHERE PostID = @PostID AND StartDate BETWEEN @BeginDate AND @EndDate
	ORDER BY StartDate DESC
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByStatisticID @RequestingUserID int, @StatisticID int, @GetOnlyOpen bit AS
SELECT * FROM ConditionWriteup WHERE StatisticID = @StatisticID AND (@GetOnlyOpen = 0 OR CloseDate IS NULL)
	ORDER BY StartDate DESC
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByStatisticIDNameDate @RequestingUserID int, @StatisticID int,
	@Name nvarchar(30), @StartDate datetime AS
SELECT * FROM ConditionWriteup WHERE StatisticID = @StatisticID AND Name = @Name AND StartDate = @StartDate
GO
CREATE PROCEDURE dbo.ConditionWriteupGetListByStatisticIDRange @RequestingUserID int, @StatisticID int,
	@BeginDate datetime, @EndDate datetime AS
SELECT * FROM ConditionWriteup WHERE StatisticID = @StatisticID AND StartDate BETWEEN @BeginDate AND @EndDate
	ORDER BY StartDate DESC
GO
CREATE PROCEDURE dbo.ConditionWriteupSet @RequestingUserID int, @ConditionWriteupID int OUTPUT, @EmployeeID int,
	@PostID int, @StatisticID int, @Status int, @ConditionType smallint, @StartDate datetime, @GraphEndingDate datetime,
	@GraphPeriod tinyint, @Information nvarchar(1000) = NULL, @Name nvarchar(100) = NULL, @Steps nvarchar(max) = NULL,
	@CloseDate datetime AS
UPDATE ConditionWriteup SET EmployeeID = @EmployeeID, PostID = @PostID, StatisticID = @StatisticID, Status = @Status,
	ConditionType = @ConditionType, StartDate = @StartDate, GraphEndingDate = @GraphEndingDate, GraphPeriod = @GraphPeriod,
	Information = @Information, Name = @Name, Steps = @Steps, CloseDate = @CloseDate, IsSynced = 0,
	LastUpdateDate = GETUTCDATE()
WHERE ConditionWriteupID = @ConditionWriteupID
IF @@ROWCOUNT = 0
BEGIN
	INSERT ConditionWriteup (EmployeeID, PostID, StatisticID, Status, ConditionType, StartDate, GraphEndingDate,
		GraphPeriod, Information, Name, Steps, CloseDate)
	VALUES (@EmployeeID, @PostID, @StatisticID, @Status, @ConditionType, @StartDate, @GraphEndingDate, @GraphPeriod,
		@Information, @Name, @Steps, @CloseDate)
	SET @ConditionWriteupID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.ConditionWriteupSetForSync @RequestingUserID int, @ConditionWriteupID int OUTPUT, @EmployeeID int,
	@PostID int, @StatisticID int, @Status int, @ConditionType smallint, @StartDate datetime, @GraphEndingDate datetime,
	@GraphPeriod tinyint, @Information nvarchar(1000) = NULL, @Name nvarchar(100) = NULL, @Steps nvarchar(max) = NULL,
	@LastUpdateDate datetime, @ConditionWriteupWebID int AS
UPDATE ConditionWriteup SET EmployeeID = @EmployeeID, PostID = @PostID, StatisticID = @StatisticID, Status = @Status,
	ConditionType = @ConditionType, StartDate = @StartDate, GraphEndingDate = @GraphEndingDate, GraphPeriod = @GraphPeriod,
	Information = @Information, Name = @Name, Steps = @Steps, ConditionWriteupWebID = @ConditionWriteupWebID,
	LastUpdateDate = @LastUpdateDate, IsSynced = 1
WHERE ConditionWriteupID = @ConditionWriteupID
IF @@ROWCOUNT = 0
BEGIN
	INSERT ConditionWriteup (EmployeeID, PostID, StatisticID, Status, ConditionType, StartDate, GraphEndingDate,
		GraphPeriod, Information, Name, Steps, ConditionWriteupWebID, LastUpdateDate, IsSynced)
	VALUES (@EmployeeID, @PostID, @StatisticID, @Status, @ConditionType, @StartDate, @GraphEndingDate, @GraphPeriod,
		@Information, @Name, @Steps, @ConditionWriteupWebID, @LastUpdateDate, 1)
	SET @ConditionWriteupID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.DatabaseIsAccessible @dbName nvarchar(128) AS
-- A row when the database is online and open to every user.
SELECT 1 WHERE DATABASEPROPERTYEX(@dbName, 'Status') = 'ONLINE' AND DATABASEPROPERTYEX(@dbName,
	'UserAccess') = 'MULTI_USER'
GO
CREATE PROCEDURE dbo.DeletedItemCleanUp @RequestingUserID int AS
DELETE DeletedItem WHERE IsSynced = 1
GO
CREATE PROCEDURE dbo.DeletedItemCleanUpNonWebEnabled @RequestingUserID int, @AccountID int AS
DELETE d FROM DeletedItem d JOIN Company c ON c.CompanyID = d.CompanyID WHERE c.AccountID = @AccountID
	AND c.EnableWebAccess = 0
GO
CREATE PROCEDURE dbo.DeletedItemCleanUpValues @RequestingUserID int, @OlderThanDate datetime AS
DELETE DeletedItem WHERE ItemType = 6 AND LastUpdateDate < @OlderThanDate
GO
CREATE PROCEDURE dbo.DeletedItemGetItems @RequestingUserID int, @ItemType tinyint, @SinceDate datetime AS
SELECT * FROM DeletedItem WHERE ItemType = @ItemType AND LastUpdateDate >= @SinceDate ORDER BY LastUpdateDate
GO
CREATE PROCEDURE dbo.DeletedItemGetItemsNotSynced @RequestingUserID int, @ItemType tinyint, @SinceDate datetime AS
SELECT * FROM DeletedItem WHERE ItemType = @ItemType AND IsSynced = 0 AND LastUpdateDate >= @SinceDate
	ORDER BY LastUpdateDate
GO
CREATE PROCEDURE dbo.DeletedItemSetSynced @RequestingUserID int, @BeforeTime datetime AS
UPDATE DeletedItem SET IsSynced = 1 WHERE LastUpdateDate < @BeforeTime
GO
CREATE PROCEDURE dbo.DepartmentDelete @DepartmentID int AS
UPDATE Post SET DepartmentID = NULL WHERE DepartmentID = @DepartmentID
DELETE Department WHERE DepartmentID = @DepartmentID
GO
CREATE PROCEDURE dbo.DepartmentGet @DepartmentID int AS
SELECT * FROM Department WHERE DepartmentID = @DepartmentID
GO
CREATE PROCEDURE dbo.DepartmentGetListByDivisionID @DivisionID int AS
SELECT * FROM Department WHERE DivisionID = @DivisionID ORDER BY Sequence
GO
CREATE PROCEDURE dbo.DepartmentSet @DepartmentID int OUTPUT, @DivisionID int, @DepartmentNumber nvarchar(50) = NULL,
	@DepartmentName nvarchar(50) = NULL, @Product nvarchar(1000) = NULL, @Sequence int, @DepartmentHeadID int AS
UPDATE Department SET DivisionID = @DivisionID, DepartmentNumber = @DepartmentNumber, DepartmentName = @DepartmentName,
	Product = @Product, Sequence = @Sequence, DepartmentHeadID = @DepartmentHeadID
WHERE DepartmentID = @DepartmentID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Department (DivisionID, DepartmentNumber, DepartmentName, Product, Sequence, DepartmentHeadID)
	VALUES (@DivisionID, @DepartmentNumber, @DepartmentName, @Product, @Sequence, @DepartmentHeadID)
	SET @DepartmentID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.DepartmentSetOrder @DivisionID int, @DepartmentIDs nvarchar(100) = NULL AS
UPDATE d SET Sequence = i.Position FROM Department d JOIN dbo.SplitIDs(@DepartmentIDs) i ON i.ID = d.DepartmentID
	WHERE d.DivisionID = @DivisionID
GO
CREATE PROCEDURE dbo.DivisionDelete @DivisionID int AS
UPDATE Post SET DivisionID = NULL, DepartmentID = NULL WHERE DivisionID = @DivisionID
DELETE Department WHERE DivisionID = @DivisionID
DELETE Division WHERE DivisionID = @DivisionID
GO
CREATE PROCEDURE dbo.DivisionGet @DivisionID int AS
SELECT * FROM Division WHERE DivisionID = @DivisionID
GO
CREATE PROCEDURE dbo.DivisionGetListByCompanyID @CompanyID int AS
SELECT * FROM Division WHERE CompanyID = @CompanyID ORDER BY Sequence
GO
CREATE PROCEDURE dbo.DivisionSet @DivisionID int OUTPUT, @CompanyID int, @DivisionNumber nvarchar(50) = NULL,
	@DivisionName nvarchar(50) = NULL, @Product nvarchar(1000) = NULL, @Sequence int, @DivisionHeadID int,
	@SeniorExecutiveID int, @IsRaised bit AS
UPDATE Division SET CompanyID = @CompanyID, DivisionNumber = @DivisionNumber, DivisionName = @DivisionName,
	Product = @Product, Sequence = @Sequence, DivisionHeadID = @DivisionHeadID, SeniorExecutiveID = @SeniorExecutiveID,
	IsRaised = @IsRaised
WHERE DivisionID = @DivisionID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Division (CompanyID, DivisionNumber, DivisionName, Product, Sequence, DivisionHeadID, SeniorExecutiveID,
		IsRaised)
	VALUES (@CompanyID, @DivisionNumber, @DivisionName, @Product, @Sequence, @DivisionHeadID, @SeniorExecutiveID,
		@IsRaised)
	SET @DivisionID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.DivisionSetOrder @CompanyID int, @DivisionIDs nvarchar(100) = NULL AS
UPDATE d SET Sequence = i.Position FROM Division d JOIN dbo.SplitIDs(@DivisionIDs) i ON i.ID = d.DivisionID
	WHERE d.CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.DocDataGet @RequestingUserID int, @DocID int AS
SELECT DocText FROM Doc WHERE DocID = @DocID
GO
CREATE PROCEDURE dbo.DocDelete @RequestingUserID int, @DocID int AS
-- 0 deleted, -100 no such document, -300 locked by another user.
IF NOT EXISTS (SELECT 1 FROM Doc WHERE DocID = @DocID) SELECT -100
ELSE IF EXISTS (SELECT 1 FROM Doc WHERE DocID = @DocID AND LockedByUserID <> @RequestingUserID) SELECT -300
ELSE BEGIN DELETE Doc WHERE DocID = @DocID SELECT 0 END
GO
CREATE PROCEDURE dbo.DocFileGetByBlock @RequestingUserID int, @DocID int, @StartOffset int, @BlockSize int AS
-- @StartOffset counts characters from 0.
SELECT SUBSTRING(DocText, @StartOffset + 1, @BlockSize) FROM Doc WHERE DocID = @DocID
GO
CREATE PROCEDURE dbo.DocGet @RequestingUserID int, @DocID int AS
SELECT DocID, CompanyID, PostID, DocName, DocType, ViewRights, EditRights, LockedByUserID, CreateDate,
	LastUpdateDate FROM Doc WHERE DocID = @DocID
GO
CREATE PROCEDURE dbo.DocGetListByCompanyPost @RequestingUserID int, @CompanyID int, @PostID int, @DocType smallint,
	@FromDate datetime, @ToDate datetime AS
SELECT DocID, CompanyID, PostID, DocName, DocType, ViewRights, EditRights, LockedByUserID, CreateDate,
	LastUpdateDate FROM Doc WHERE CompanyID = @CompanyID AND (@PostID <= 0 OR PostID = @PostID) AND (@DocType = 0
	OR DocType = @DocType)
AND LastUpdateDate BETWEEN @FromDate AND @ToDate ORDER BY DocName
GO
CREATE PROCEDURE dbo.DocGetSize @RequestingUserID int, @DocID int AS
SELECT ISNULL(DATALENGTH(DocText) / 2, 0) FROM Doc WHERE DocID = @DocID
GO
CREATE PROCEDURE dbo.DocLock @RequestingUserID int, @DocID int AS
-- 1 when the document is now locked for the user, else 0.
UPDATE Doc SET LockedByUserID = @RequestingUserID WHERE DocID = @DocID AND (LockedByUserID IS NULL
	OR LockedByUserID = @RequestingUserID)
SELECT @@ROWCOUNT
GO
CREATE PROCEDURE dbo.DocNameUsed @RequestingUserID int, @CompanyID int, @PostID int, @DocName nvarchar(100) AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM Doc WHERE CompanyID = @CompanyID AND DocName = @DocName
	AND (PostID = @PostID OR PostID IS NULL AND @PostID IS NULL)) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.DocPropertiesSet @RequestingUserID int, @DocID int OUTPUT, @PostID int,
	@DocName nvarchar(100) = NULL, @DocType smallint, @ViewRights smallint, @EditRights smallint AS
UPDATE Doc SET PostID = @PostID, DocName = @DocName, DocType = @DocType, ViewRights = @ViewRights,
	EditRights = @EditRights, LastUpdateDate = GETUTCDATE()
WHERE DocID = @DocID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Doc (PostID, DocName, DocType, ViewRights, EditRights, CompanyID)
	VALUES (@PostID, @DocName, @DocType, @ViewRights, @EditRights, (SELECT CompanyID FROM Post WHERE PostID = @PostID))
	SET @DocID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.DocReleaseLock @RequestingUserID int, @DocID int AS
UPDATE Doc SET LockedByUserID = NULL WHERE DocID = @DocID AND LockedByUserID = @RequestingUserID
SELECT @@ROWCOUNT
GO
CREATE PROCEDURE dbo.DocSet @RequestingUserID int, @DocID int OUTPUT, @CompanyID int, @PostID int,
	@DocName nvarchar(100) = NULL, @DocType smallint, @ViewRights smallint, @EditRights smallint,
	@DocText nvarchar(max) = NULL AS
UPDATE Doc SET CompanyID = @CompanyID, PostID = @PostID, DocName = @DocName, DocType = @DocType,
	ViewRights = @ViewRights, EditRights = @EditRights, DocText = @DocText, LastUpdateDate = GETUTCDATE()
WHERE DocID = @DocID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Doc (CompanyID, PostID, DocName, DocType, ViewRights, EditRights, DocText)
	VALUES (@CompanyID, @PostID, @DocName, @DocType, @ViewRights, @EditRights, @DocText)
	SET @DocID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.DoesStatisticExistInCompany @RequestingUserID int, @StatisticName nvarchar(50) = NULL,
	@StatisticAbbreviation nvarchar(50) = NULL, @CompanyID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM Statistic WHERE CompanyID = @CompanyID AND (Name = @StatisticName
	OR Abbreviation = @StatisticAbbreviation)) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.EmployeeDelete @RequestingUserID int, @EmployeeID int AS
DELETE EmployeePostHistory WHERE EmployeeID = @EmployeeID
DELETE UserEmployee WHERE EmployeeID = @EmployeeID
DELETE NoteEmployee WHERE EmployeeID = @EmployeeID
UPDATE BattlePlan SET EmployeeID = NULL WHERE EmployeeID = @EmployeeID
UPDATE ConditionWriteup SET EmployeeID = NULL WHERE EmployeeID = @EmployeeID
DELETE Employee WHERE EmployeeID = @EmployeeID
GO
CREATE PROCEDURE dbo.EmployeeGet @RequestingUserID int, @EmployeeID int AS
SELECT * FROM Employee WHERE EmployeeID = @EmployeeID
GO
CREATE PROCEDURE dbo.EmployeeGetByEmployeeNameCompanyID @UserID int, @EmployeeName nvarchar(50), @CompanyID int AS
SELECT * FROM Employee WHERE EmployeeName = @EmployeeName AND CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.EmployeeGetByUserIDCompanyID @UserID int, @CompanyID int AS
SELECT e.* FROM Employee e JOIN UserEmployee ue ON ue.EmployeeID = e.EmployeeID WHERE ue.UserID = @UserID
	AND ue.CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.EmployeeGetListByAccountID @UserID int, @AccountID int AS
SELECT e.* FROM Employee e JOIN Company c ON c.CompanyID = e.CompanyID WHERE c.AccountID = @AccountID
	ORDER BY e.EmployeeName
GO
CREATE PROCEDURE dbo.EmployeeGetListByCompanyID @RequestingUserID int, @CompanyID int, @ShowFilter int AS
SELECT * FROM Employee WHERE CompanyID = @CompanyID AND (@ShowFilter = 2 OR IsActive = 1 - @ShowFilter)
	ORDER BY EmployeeName
GO
CREATE PROCEDURE dbo.EmployeeGetListByUserID @RequestingUserID int, @UserID int AS
SELECT e.* FROM Employee e JOIN UserEmployee ue ON ue.EmployeeID = e.EmployeeID WHERE ue.UserID = @UserID
GO
CREATE PROCEDURE dbo.EmployeeHasRelationships @RequestingUserID int, @EmployeeID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM EmployeePostHistory
	WHERE EmployeeID = @EmployeeID UNION ALL SELECT 1 FROM UserEmployee WHERE EmployeeID = @EmployeeID
	UNION ALL SELECT 1 FROM BattlePlan WHERE EmployeeID = @EmployeeID UNION ALL SELECT 1 FROM ConditionWriteup
		WHERE EmployeeID = @EmployeeID
	UNION ALL SELECT 1 FROM NoteLink WHERE EmployeeID = @EmployeeID) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.EmployeePostHistoryDelete @RequestingUserID int, @EmployeePostHistoryID int AS
DELETE EmployeePostHistory WHERE EmployeePostHistoryID = @EmployeePostHistoryID
GO
CREATE PROCEDURE dbo.EmployeePostHistoryDeleteByEmployeeID @RequestingUserID int, @EmployeeID int AS
DELETE EmployeePostHistory WHERE EmployeeID = @EmployeeID
GO
CREATE PROCEDURE dbo.EmployeePostHistoryDeleteByPostID @RequestingUserID int, @PostID int AS
DELETE EmployeePostHistory WHERE PostID = @PostID
GO
CREATE PROCEDURE dbo.EmployeePostHistoryGetListByCompanyID @RequestingUserID int, @CompanyID int AS
-- One row set that fills the post, employee and history tables alike.
SELECT h.EmployeePostHistoryID, h.EmployeeID, h.PostID, h.DateAssigned, h.DateRemoved, h.EmployeePostHistoryWebID,
	p.CompanyID, p.Title,
	p.SeniorPostID, p.IsActive, e.EmployeeName, e.HireDate, e.TerminationDate
FROM EmployeePostHistory h JOIN Post p ON p.PostID = h.PostID JOIN Employee e ON e.EmployeeID = h.EmployeeID
WHERE p.CompanyID = @CompanyID ORDER BY h.DateAssigned
GO
CREATE PROCEDURE dbo.EmployeePostHistoryGetListByEmployeeID @RequestingUserID int, @EmployeeID int AS
SELECT * FROM EmployeePostHistory WHERE EmployeeID = @EmployeeID ORDER BY DateAssigned
GO
CREATE PROCEDURE dbo.EmployeePostHistoryGetListByPostID @RequestingUserID int, @PostID int AS
SELECT * FROM EmployeePostHistory WHERE PostID = @PostID ORDER BY DateAssigned
GO
CREATE PROCEDURE dbo.EmployeePostHistorySet @RequestingUserID int, @EmployeePostHistoryID int OUTPUT, @EmployeeID int,
	@PostID int, @DateAssigned datetime, @DateRemoved datetime AS
UPDATE EmployeePostHistory SET EmployeeID = @EmployeeID, PostID = @PostID, DateAssigned = @DateAssigned,
	DateRemoved = @DateRemoved, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE EmployeePostHistoryID = @EmployeePostHistoryID
IF @@ROWCOUNT = 0
BEGIN
	INSERT EmployeePostHistory (EmployeeID, PostID, DateAssigned, DateRemoved)
	VALUES (@EmployeeID, @PostID, @DateAssigned, @DateRemoved)
	SET @EmployeePostHistoryID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.EmployeeSet @RequestingUserID int, @EmployeeID int OUTPUT, @CompanyID int,
	@EmployeeName nvarchar(50) = NULL, @HireDate datetime, @TerminationDate datetime, @IsActive bit AS
UPDATE Employee SET CompanyID = @CompanyID, EmployeeName = @EmployeeName, HireDate = @HireDate,
	TerminationDate = @TerminationDate, IsActive = @IsActive, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE EmployeeID = @EmployeeID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Employee (CompanyID, EmployeeName, HireDate, TerminationDate, IsActive)
	VALUES (@CompanyID, @EmployeeName, @HireDate, @TerminationDate, @IsActive)
	SET @EmployeeID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.EmployeesGetByCompanyIDJuniorToUser @RequestingUserID int, @CompanyID int, @ShowFilter int AS
SELECT * FROM Employee WHERE CompanyID = @CompanyID AND (@ShowFilter = 2 OR IsActive = 1 - @ShowFilter)
	AND EmployeeID IN
	(SELECT c.EmployeeID FROM CurrentPost c JOIN PostJuniorPost j ON j.JuniorPostID = c.PostID
		JOIN dbo.UserPosts(@RequestingUserID, @CompanyID) u ON u.PostID = j.PostID)
ORDER BY EmployeeName
GO
CREATE PROCEDURE dbo.EntriesDelete @RequestingUserID int, @CompanyID int AS
DELETE e FROM Entry e JOIN Statistic s ON s.StatisticID = e.StatisticID WHERE s.CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.EntriesDeleteByPeriod @RequestingUserID int, @StatisticID int, @AfterDate datetime,
	@Period smallint AS
DELETE Entry WHERE StatisticID = @StatisticID AND Period = @Period AND EntryDate > @AfterDate
GO
CREATE PROCEDURE dbo.EntriesGetByCompanyPeriodDateForEntry @RequestingUserID int, @CompanyID int, @Period smallint,
	@EndingDate datetime AS
SELECT e.* FROM Entry e JOIN Statistic s ON s.StatisticID = e.StatisticID
WHERE s.CompanyID = @CompanyID AND e.Period = @Period AND e.EntryDate = @EndingDate
AND e.StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID))
GO
CREATE PROCEDURE dbo.EntriesGetChangedSinceTime @RequestingUserID int, @ChangedSinceTime datetime, @AccountID int AS
SELECT * FROM Entry WHERE LastUpdateDate > @ChangedSinceTime AND StatisticID IN (SELECT s.StatisticID FROM Statistic s
	JOIN Company c ON c.CompanyID = s.CompanyID WHERE c.AccountID = @AccountID)
GO
CREATE PROCEDURE dbo.EntriesGetNotSynced @RequestingUserID int, @AccountID int AS
SELECT * FROM Entry WHERE IsSynced = 0 AND StatisticID IN (SELECT s.StatisticID FROM Statistic s
	JOIN Company c ON c.CompanyID = s.CompanyID WHERE c.AccountID = @AccountID)
GO
CREATE PROCEDURE dbo.EntryBulkInsert @FullFilePath varchar(250) = NULL AS
-- The file holds Entry rows in the table's column order, comma separated, one a line.
DECLARE @sql nvarchar(1000) = N'BULK INSERT Entry FROM ''' + REPLACE(@FullFilePath, N'''',
	N'''''') + N''' WITH (FIELDTERMINATOR = '','', ROWTERMINATOR = ''\n'')'
EXEC (@sql)
GO
CREATE PROCEDURE dbo.EntryDelete @RequestingUserID int, @StatisticID int, @EntryDate datetime, @CreateDate datetime AS
INSERT DeletedItem (ItemType, ItemID, CompanyID, EntryDate, Period, CreateDate)
SELECT 6, e.StatisticID, s.CompanyID, e.EntryDate, e.Period, e.CreateDate FROM Entry e
	JOIN Statistic s ON s.StatisticID = e.StatisticID
WHERE s.StatisticWebID IS NOT NULL AND e.StatisticID = @StatisticID AND e.EntryDate = @EntryDate
	AND e.CreateDate = @CreateDate
DELETE Entry WHERE StatisticID = @StatisticID AND EntryDate = @EntryDate AND CreateDate = @CreateDate
GO
CREATE PROCEDURE dbo.EntryDeleteExceptForPeriod @RequestingUserID int, @StatisticID int, @Period smallint AS
DELETE Entry WHERE StatisticID = @StatisticID AND Period <> @Period
GO
CREATE PROCEDURE dbo.EntryDeleteForSync @RequestingUserID int, @StatisticID int, @EntryDate datetime,
	@Period smallint AS
DELETE Entry WHERE StatisticID = @StatisticID AND EntryDate = @EntryDate AND Period = @Period
GO
CREATE PROCEDURE dbo.EntryGet @RequestingUserID int, @StatisticID int, @EntryDate datetime AS
SELECT * FROM Entry WHERE StatisticID = @StatisticID AND EntryDate = @EntryDate
GO
CREATE PROCEDURE dbo.EntryGetFirstEntryDateByStatisticID @StatisticID int AS
SELECT MIN(EntryDate) FROM Entry WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.EntryGetLastEntryDateByStatisticID @StatisticID int AS
SELECT MAX(EntryDate) FROM Entry WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.EntryGetListByStatisticIDDateRange @RequestingUserID int, @StatisticID int, @StartDate datetime,
	@EndDate datetime AS
SELECT * FROM Entry WHERE StatisticID = @StatisticID AND EntryDate BETWEEN @StartDate AND @EndDate ORDER BY EntryDate
GO
CREATE PROCEDURE dbo.EntryGetListByStatisticIDDateRangeByPeriod @RequestingUserID int, @StatisticID int,
	@StartDate datetime, @EndDate datetime, @Period int AS
SELECT * FROM Entry WHERE StatisticID = @StatisticID AND Period = @Period AND EntryDate BETWEEN @StartDate AND @EndDate
	ORDER BY EntryDate
GO
CREATE PROCEDURE dbo.EntryGetWithCreateDate @RequestingUserID int, @StatisticID int, @EntryDate datetime,
	@CreateDate datetime AS
SELECT * FROM Entry WHERE StatisticID = @StatisticID AND EntryDate = @EntryDate AND CreateDate = @CreateDate
GO
CREATE PROCEDURE dbo.EntryReplace @RequestingUserID int, @StatisticID int, @OriginalDate datetime, @EntryDate datetime,
	@CreateDate datetime, @Period tinyint, @EntryValue decimal(28,8), @Note nvarchar(1000) = NULL AS
IF @OriginalDate <> @EntryDate
BEGIN
	INSERT DeletedItem (ItemType, ItemID, CompanyID, EntryDate, Period, CreateDate)
	SELECT 6, e.StatisticID, s.CompanyID, e.EntryDate, e.Period, e.CreateDate FROM Entry e
		JOIN Statistic s ON s.StatisticID = e.StatisticID
	WHERE s.StatisticWebID IS NOT NULL AND e.StatisticID = @StatisticID AND e.EntryDate = @OriginalDate
		AND e.Period = @Period
	DELETE Entry WHERE StatisticID = @StatisticID AND EntryDate = @EntryDate AND Period = @Period
END
UPDATE Entry SET EntryDate = @EntryDate, CreateDate = ISNULL(@CreateDate, CreateDate), EntryValue = @EntryValue,
	Note = @Note, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE StatisticID = @StatisticID AND EntryDate = @OriginalDate AND Period = @Period
IF @@ROWCOUNT = 0
	INSERT Entry (StatisticID, EntryDate, CreateDate, Period, EntryValue, Note)
	VALUES (@StatisticID, @EntryDate, ISNULL(@CreateDate, GETDATE()), @Period, @EntryValue, @Note)
GO
CREATE PROCEDURE dbo.EntrySet @RequestingUserID int, @StatisticID int, @EntryDate datetime, @CreateDate datetime,
	@Period tinyint, @EntryValue decimal(28,8), @Note nvarchar(1000) = NULL AS
-- A NULL @CreateDate keeps the stored one, or takes the current time for a new entry.
UPDATE Entry SET EntryValue = @EntryValue, Note = @Note, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE StatisticID = @StatisticID AND EntryDate = @EntryDate AND Period = @Period AND (@CreateDate IS NULL
	OR CreateDate = @CreateDate)
IF @@ROWCOUNT = 0
	INSERT Entry (StatisticID, EntryDate, CreateDate, Period, EntryValue, Note)
	VALUES (@StatisticID, @EntryDate, ISNULL(@CreateDate, GETDATE()), @Period, @EntryValue, @Note)
GO
CREATE PROCEDURE dbo.EntrySetForSync @RequestingUserID int, @StatisticID int, @EntryDate datetime, @CreateDate datetime,
	@Period tinyint, @EntryValue decimal(28,8), @Note nvarchar(1000) = NULL, @LastUpdateDate datetime AS
UPDATE Entry SET EntryValue = @EntryValue, Note = @Note, IsSynced = 1, LastUpdateDate = @LastUpdateDate
WHERE StatisticID = @StatisticID AND EntryDate = @EntryDate AND Period = @Period AND (@CreateDate IS NULL
	OR CreateDate = @CreateDate)
IF @@ROWCOUNT = 0
	INSERT Entry (StatisticID, EntryDate, CreateDate, Period, EntryValue, Note, IsSynced, LastUpdateDate)
	VALUES (@StatisticID, @EntryDate, ISNULL(@CreateDate, GETDATE()), @Period, @EntryValue, @Note, 1, @LastUpdateDate)
GO
CREATE PROCEDURE dbo.EntryStagingMove @RequestingUserID int, @CompanyID int AS
UPDATE e SET EntryValue = t.EntryValue, Note = t.Note, IsSynced = 0, LastUpdateDate = GETUTCDATE()
FROM Entry e JOIN EntryStage t ON t.StatisticID = e.StatisticID AND t.EntryDate = e.EntryDate AND t.Period = e.Period
WHERE t.UserID = @RequestingUserID AND t.CompanyID = @CompanyID
INSERT Entry (StatisticID, EntryDate, Period, EntryValue, Note)
SELECT t.StatisticID, t.EntryDate, t.Period, t.EntryValue, t.Note FROM EntryStage t
WHERE t.UserID = @RequestingUserID AND t.CompanyID = @CompanyID
AND NOT EXISTS (SELECT 1 FROM Entry e WHERE e.StatisticID = t.StatisticID AND e.EntryDate = t.EntryDate
	AND e.Period = t.Period)
DELETE EntryStage WHERE UserID = @RequestingUserID AND CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.EntryStagingSet @RequestingUserID int, @CompanyID int, @StatisticID int, @EntryDate datetime,
	@Period tinyint, @EntryValue decimal(28,8), @Note nvarchar(1000) = NULL AS
UPDATE EntryStage SET EntryValue = @EntryValue, Note = @Note
WHERE UserID = @RequestingUserID AND CompanyID = @CompanyID AND StatisticID = @StatisticID AND EntryDate = @EntryDate
	AND Period = @Period
IF @@ROWCOUNT = 0
BEGIN
	INSERT EntryStage (UserID, CompanyID, StatisticID, EntryDate, Period, EntryValue, Note)
	VALUES (@RequestingUserID, @CompanyID, @StatisticID, @EntryDate, @Period, @EntryValue, @Note)
END
GO
CREATE PROCEDURE dbo.EquationDelete @RequestingUserID int, @EquationID int AS
DELETE EquationElement WHERE EquationID = @EquationID
DELETE Equation WHERE EquationID = @EquationID
GO
CREATE PROCEDURE dbo.EquationElementClear @RequestingUserID int, @EquationID int AS
DELETE EquationElement WHERE EquationID = @EquationID
GO
CREATE PROCEDURE dbo.EquationElementGetListByEquationID @RequestingUserID int, @EquationID int AS
-- One row set that fills the element and statistic tables alike.
SELECT el.EquationID, el.Sequence, el.PeriodsPrior, el.Operator, s.* FROM EquationElement el LEFT
	JOIN Statistic s ON s.StatisticID = el.StatisticID
WHERE el.EquationID = @EquationID ORDER BY el.Sequence
GO
CREATE PROCEDURE dbo.EquationElementSet @RequestingUserID int, @EquationID int, @Sequence smallint, @StatisticID int,
	@PeriodsPrior int, @Operator varchar(20) = NULL AS
UPDATE EquationElement SET StatisticID = @StatisticID, PeriodsPrior = @PeriodsPrior, Operator = @Operator
WHERE EquationID = @EquationID AND Sequence = @Sequence
IF @@ROWCOUNT = 0
BEGIN
	INSERT EquationElement (EquationID, Sequence, StatisticID, PeriodsPrior, Operator)
	VALUES (@EquationID, @Sequence, @StatisticID, @PeriodsPrior, @Operator)
END
GO
CREATE PROCEDURE dbo.EquationGet @RequestingUserID int, @EquationID int AS
SELECT * FROM Equation WHERE EquationID = @EquationID
GO
CREATE PROCEDURE dbo.EquationGetListByStatisticID @RequestingUserID int, @StatisticID int AS
SELECT * FROM Equation WHERE StatisticID = @StatisticID ORDER BY StartDate
GO
CREATE PROCEDURE dbo.EquationSet @RequestingUserID int, @EquationID int OUTPUT, @StatisticID int, @StartDate datetime AS
UPDATE Equation SET StatisticID = @StatisticID, StartDate = @StartDate
WHERE EquationID = @EquationID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Equation (StatisticID, StartDate)
	VALUES (@StatisticID, @StartDate)
	SET @EquationID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.EventLogDelete @RequestingUserID int AS
DELETE EventLog
GO
CREATE PROCEDURE dbo.EventLogDeleteBeforeDate @RequestingUserID int, @BeforeDate datetime AS
DELETE EventLog WHERE TimeOfOccurence < @BeforeDate
GO
CREATE PROCEDURE dbo.EventLogGetList @RequestingUserID int, @FromDate datetime AS
SELECT * FROM EventLog WHERE TimeOfOccurence >= @FromDate ORDER BY TimeOfOccurence DESC
GO
CREATE PROCEDURE dbo.EventLogGetListByType @RequestingUserID int, @FromDate datetime, @EventType smallint AS
SELECT * FROM EventLog WHERE TimeOfOccurence >= @FromDate AND EventType = @EventType ORDER BY TimeOfOccurence DESC
GO
CREATE PROCEDURE dbo.EventLogSet @EventLogID int OUTPUT, @TimeOfOccurence datetime, @EventType smallint,
	@MessageText nvarchar(500) = NULL, @ModuleName nvarchar(50) = NULL, @FunctionName nvarchar(50) = NULL,
	@MBSUserName nvarchar(50) = NULL, @WindowsUser nvarchar(100) = NULL, @Computer nvarchar(50) = NULL,
	@IPAddress nvarchar(50) = NULL, @ProgramData nvarchar(1000) = NULL AS
UPDATE EventLog SET TimeOfOccurence = @TimeOfOccurence, EventType = @EventType, MessageText = @MessageText,
	ModuleName = @ModuleName, FunctionName = @FunctionName, MBSUserName = @MBSUserName, WindowsUser = @WindowsUser,
	Computer = @Computer, IPAddress = @IPAddress, ProgramData = @ProgramData
WHERE EventLogID = @EventLogID
IF @@ROWCOUNT = 0
BEGIN
	INSERT EventLog (TimeOfOccurence, EventType, MessageText, ModuleName, FunctionName, MBSUserName, WindowsUser, Computer,
		IPAddress, ProgramData)
	VALUES (@TimeOfOccurence, @EventType, @MessageText, @ModuleName, @FunctionName, @MBSUserName, @WindowsUser, @Computer,
		@IPAddress, @ProgramData)
	SET @EventLogID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.GraphScaleForSyncSet @RequestingUserID int, @StatisticID int OUTPUT, @DailyIsAutoScale bit,
	@DailyVerticalDivisions smallint, @DailyTop decimal(28,8), @DailyBottom decimal(28,8),
	@DailyUnitsPerYDivision decimal(28,8), @DailyViable decimal(28,8), @WeeklyIsAutoScale bit,
	@WeeklyVerticalDivisions smallint, @WeeklyTop decimal(28,8), @WeeklyBottom decimal(28,8),
	@WeeklyUnitsPerYDivision decimal(28,8), @WeeklyViable decimal(28,8), @BiWeeklyIsAutoScale bit,
	@BiWeeklyVerticalDivisions smallint, @BiWeeklyTop decimal(28,8), @BiWeeklyBottom decimal(28,8),
	@BiWeeklyUnitsPerYDivision decimal(28,8), @BiWeeklyViable decimal(28,8), @SemiMonthlyIsAutoScale bit,
	@SemiMonthlyVerticalDivisions smallint, @SemiMonthlyTop decimal(28,8), @SemiMonthlyBottom decimal(28,8),
	@SemiMonthlyUnitsPerYDivision decimal(28,8), @SemiMonthlyViable decimal(28,8), @MonthlyIsAutoScale bit,
	@MonthlyVerticalDivisions smallint, @MonthlyTop decimal(28,8), @MonthlyBottom decimal(28,8),
	@MonthlyUnitsPerYDivision decimal(28,8), @MonthlyViable decimal(28,8), @QuarterlyIsAutoScale bit,
	@QuarterlyVerticalDivisions smallint, @QuarterlyTop decimal(28,8), @QuarterlyBottom decimal(28,8),
	@QuarterlyUnitsPerYDivision decimal(28,8), @QuarterlyViable decimal(28,8), @YearlyIsAutoScale bit,
	@YearlyVerticalDivisions smallint, @YearlyTop decimal(28,8), @YearlyBottom decimal(28,8),
	@YearlyUnitsPerYDivision decimal(28,8), @YearlyViable decimal(28,8), @LastUpdateDate datetime AS
-- Writes the values as GraphScaleSettingSet does, then keeps the web copy's time and marks them synced.
EXEC dbo.GraphScaleSettingSet @RequestingUserID, @StatisticID OUTPUT, @DailyIsAutoScale, @DailyVerticalDivisions,
	@DailyTop, @DailyBottom, @DailyUnitsPerYDivision, @DailyViable, @WeeklyIsAutoScale, @WeeklyVerticalDivisions,
	@WeeklyTop, @WeeklyBottom, @WeeklyUnitsPerYDivision, @WeeklyViable, @BiWeeklyIsAutoScale, @BiWeeklyVerticalDivisions,
	@BiWeeklyTop, @BiWeeklyBottom, @BiWeeklyUnitsPerYDivision, @BiWeeklyViable, @SemiMonthlyIsAutoScale,
	@SemiMonthlyVerticalDivisions, @SemiMonthlyTop, @SemiMonthlyBottom, @SemiMonthlyUnitsPerYDivision,
	@SemiMonthlyViable, @MonthlyIsAutoScale, @MonthlyVerticalDivisions, @MonthlyTop, @MonthlyBottom,
	@MonthlyUnitsPerYDivision, @MonthlyViable, @QuarterlyIsAutoScale, @QuarterlyVerticalDivisions, @QuarterlyTop,
	@QuarterlyBottom, @QuarterlyUnitsPerYDivision, @QuarterlyViable, @YearlyIsAutoScale, @YearlyVerticalDivisions,
	@YearlyTop, @YearlyBottom, @YearlyUnitsPerYDivision, @YearlyViable
UPDATE GraphScaleSetting SET LastUpdateDate = @LastUpdateDate, IsSynced = 1 WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.GraphScaleSettingGet @RequestingUserID int, @StatisticID int AS
SELECT * FROM GraphScaleSetting WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.GraphScaleSettingsDelete @RequestingUserID int, @StatisticID int AS
DELETE GraphScaleSetting WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.GraphScaleSettingSet @RequestingUserID int, @StatisticID int OUTPUT, @DailyIsAutoScale bit,
	@DailyVerticalDivisions smallint, @DailyTop decimal(28,8), @DailyBottom decimal(28,8),
	@DailyUnitsPerYDivision decimal(28,8), @DailyViable decimal(28,8), @WeeklyIsAutoScale bit,
	@WeeklyVerticalDivisions smallint, @WeeklyTop decimal(28,8), @WeeklyBottom decimal(28,8),
	@WeeklyUnitsPerYDivision decimal(28,8), @WeeklyViable decimal(28,8), @BiWeeklyIsAutoScale bit,
	@BiWeeklyVerticalDivisions smallint, @BiWeeklyTop decimal(28,8), @BiWeeklyBottom decimal(28,8),
	@BiWeeklyUnitsPerYDivision decimal(28,8), @BiWeeklyViable decimal(28,8), @SemiMonthlyIsAutoScale bit,
	@SemiMonthlyVerticalDivisions smallint, @SemiMonthlyTop decimal(28,8), @SemiMonthlyBottom decimal(28,8),
	@SemiMonthlyUnitsPerYDivision decimal(28,8), @SemiMonthlyViable decimal(28,8), @MonthlyIsAutoScale bit,
	@MonthlyVerticalDivisions smallint, @MonthlyTop decimal(28,8), @MonthlyBottom decimal(28,8),
	@MonthlyUnitsPerYDivision decimal(28,8), @MonthlyViable decimal(28,8), @QuarterlyIsAutoScale bit,
	@QuarterlyVerticalDivisions smallint, @QuarterlyTop decimal(28,8), @QuarterlyBottom decimal(28,8),
	@QuarterlyUnitsPerYDivision decimal(28,8), @QuarterlyViable decimal(28,8), @YearlyIsAutoScale bit,
	@YearlyVerticalDivisions smallint, @YearlyTop decimal(28,8), @YearlyBottom decimal(28,8),
	@YearlyUnitsPerYDivision decimal(28,8), @YearlyViable decimal(28,8) AS
UPDATE GraphScaleSetting SET DailyIsAutoScale = @DailyIsAutoScale, DailyVerticalDivisions = @DailyVerticalDivisions,
	DailyTop = @DailyTop, DailyBottom = @DailyBottom, DailyUnitsPerYDivision = @DailyUnitsPerYDivision,
	DailyViable = @DailyViable, WeeklyIsAutoScale = @WeeklyIsAutoScale, WeeklyVerticalDivisions = @WeeklyVerticalDivisions,
	WeeklyTop = @WeeklyTop, WeeklyBottom = @WeeklyBottom, WeeklyUnitsPerYDivision = @WeeklyUnitsPerYDivision,
	WeeklyViable = @WeeklyViable, BiWeeklyIsAutoScale = @BiWeeklyIsAutoScale,
	BiWeeklyVerticalDivisions = @BiWeeklyVerticalDivisions, BiWeeklyTop = @BiWeeklyTop, BiWeeklyBottom = @BiWeeklyBottom,
	BiWeeklyUnitsPerYDivision = @BiWeeklyUnitsPerYDivision, BiWeeklyViable = @BiWeeklyViable,
	SemiMonthlyIsAutoScale = @SemiMonthlyIsAutoScale, SemiMonthlyVerticalDivisions = @SemiMonthlyVerticalDivisions,
	SemiMonthlyTop = @SemiMonthlyTop, SemiMonthlyBottom = @SemiMonthlyBottom,
	SemiMonthlyUnitsPerYDivision = @SemiMonthlyUnitsPerYDivision, SemiMonthlyViable = @SemiMonthlyViable,
	MonthlyIsAutoScale = @MonthlyIsAutoScale, MonthlyVerticalDivisions = @MonthlyVerticalDivisions,
	MonthlyTop = @MonthlyTop, MonthlyBottom = @MonthlyBottom, MonthlyUnitsPerYDivision = @MonthlyUnitsPerYDivision,
	MonthlyViable = @MonthlyViable, QuarterlyIsAutoScale = @QuarterlyIsAutoScale,
	QuarterlyVerticalDivisions = @QuarterlyVerticalDivisions, QuarterlyTop = @QuarterlyTop,
	QuarterlyBottom = @QuarterlyBottom, QuarterlyUnitsPerYDivision = @QuarterlyUnitsPerYDivision,
	QuarterlyViable = @QuarterlyViable, YearlyIsAutoScale = @YearlyIsAutoScale,
	YearlyVerticalDivisions = @YearlyVerticalDivisions, YearlyTop = @YearlyTop, YearlyBottom = @YearlyBottom,
	YearlyUnitsPerYDivision = @YearlyUnitsPerYDivision, YearlyViable = @YearlyViable, IsSynced = 0,
	LastUpdateDate = GETUTCDATE()
WHERE StatisticID = @StatisticID
IF @@ROWCOUNT = 0
BEGIN
	INSERT GraphScaleSetting (StatisticID, DailyIsAutoScale, DailyVerticalDivisions, DailyTop, DailyBottom,
		DailyUnitsPerYDivision, DailyViable, WeeklyIsAutoScale, WeeklyVerticalDivisions, WeeklyTop, WeeklyBottom,
		WeeklyUnitsPerYDivision, WeeklyViable, BiWeeklyIsAutoScale, BiWeeklyVerticalDivisions, BiWeeklyTop, BiWeeklyBottom,
		BiWeeklyUnitsPerYDivision, BiWeeklyViable, SemiMonthlyIsAutoScale, SemiMonthlyVerticalDivisions, SemiMonthlyTop,
		SemiMonthlyBottom, SemiMonthlyUnitsPerYDivision, SemiMonthlyViable, MonthlyIsAutoScale, MonthlyVerticalDivisions,
		MonthlyTop, MonthlyBottom, MonthlyUnitsPerYDivision, MonthlyViable, QuarterlyIsAutoScale, QuarterlyVerticalDivisions,
		QuarterlyTop, QuarterlyBottom, QuarterlyUnitsPerYDivision, QuarterlyViable, YearlyIsAutoScale,
		YearlyVerticalDivisions, YearlyTop, YearlyBottom, YearlyUnitsPerYDivision, YearlyViable)
	VALUES (@StatisticID, @DailyIsAutoScale, @DailyVerticalDivisions, @DailyTop, @DailyBottom, @DailyUnitsPerYDivision,
		@DailyViable, @WeeklyIsAutoScale, @WeeklyVerticalDivisions, @WeeklyTop, @WeeklyBottom, @WeeklyUnitsPerYDivision,
		@WeeklyViable, @BiWeeklyIsAutoScale, @BiWeeklyVerticalDivisions, @BiWeeklyTop, @BiWeeklyBottom,
		@BiWeeklyUnitsPerYDivision, @BiWeeklyViable, @SemiMonthlyIsAutoScale, @SemiMonthlyVerticalDivisions, @SemiMonthlyTop,
		@SemiMonthlyBottom, @SemiMonthlyUnitsPerYDivision, @SemiMonthlyViable, @MonthlyIsAutoScale, @MonthlyVerticalDivisions,
		@MonthlyTop, @MonthlyBottom, @MonthlyUnitsPerYDivision, @MonthlyViable, @QuarterlyIsAutoScale,
		@QuarterlyVerticalDivisions, @QuarterlyTop, @QuarterlyBottom, @QuarterlyUnitsPerYDivision, @QuarterlyViable,
		@YearlyIsAutoScale, @YearlyVerticalDivisions, @YearlyTop, @YearlyBottom, @YearlyUnitsPerYDivision, @YearlyViable)
END
GO
CREATE PROCEDURE dbo.GroupDelete @RequestingUserID int, @GroupID int AS
DELETE StatisticGroup WHERE GroupID = @GroupID
DELETE [Group] WHERE GroupID = @GroupID
GO
CREATE PROCEDURE dbo.GroupGet @RequestingUserID int, @GroupID int AS
SELECT * FROM [Group] WHERE GroupID = @GroupID
GO
CREATE PROCEDURE dbo.GroupGetListAllByCompany @RequestingUserID int, @CompanyID int AS
SELECT * FROM [Group] WHERE CompanyID = @CompanyID ORDER BY GroupName
GO
CREATE PROCEDURE dbo.GroupGetListByCompanyID @RequestingUserID int, @CompanyID int AS
SELECT * FROM [Group] WHERE CompanyID = @CompanyID AND IsUserCustomGroup = 0 ORDER BY GroupName
GO
CREATE PROCEDURE dbo.GroupGetUserCustomizedList @RequestingUserID int, @CompanyID int, @IncludePublicGroups bit AS
SELECT * FROM [Group] WHERE CompanyID = @CompanyID
AND (IsUserCustomGroup = 1 AND OwningUserID = @RequestingUserID OR IsUserCustomGroup = 0 AND @IncludePublicGroups = 1)
	ORDER BY GroupName
GO
CREATE PROCEDURE dbo.GroupSet @RequestingUserID int, @GroupID int OUTPUT, @CompanyID int,
	@GroupName nvarchar(50) = NULL, @GroupDescription nvarchar(250) = NULL, @IsUserCustomGroup bit, @OwningUserID int AS
UPDATE [Group] SET CompanyID = @CompanyID, GroupName = @GroupName, GroupDescription = @GroupDescription,
	IsUserCustomGroup = @IsUserCustomGroup, OwningUserID = @OwningUserID, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE GroupID = @GroupID
IF @@ROWCOUNT = 0
BEGIN
	INSERT [Group] (CompanyID, GroupName, GroupDescription, IsUserCustomGroup, OwningUserID)
	VALUES (@CompanyID, @GroupName, @GroupDescription, @IsUserCustomGroup, @OwningUserID)
	SET @GroupID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.GroupStatisticRelationshipDelete @RequestingUserID int, @GroupID int AS
DELETE StatisticGroup WHERE GroupID = @GroupID
GO
CREATE PROCEDURE dbo.IsPost1SeniorToPost2 @RequestingUserID int, @PostID1 int, @PostID2 int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM PostJuniorPost WHERE PostID = @PostID1
	AND JuniorPostID = @PostID2) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.IsRecalcDone @RecalcQueueID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM CalculationQueue WHERE QueueID = @RecalcQueueID
	AND CompletionTime IS NULL) THEN 0 ELSE 1 END AS bit)
GO
CREATE PROCEDURE dbo.IsStatisticUsedInAnEquationAnywhere @RequestingUserID int, @StatisticID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM EquationElement WHERE StatisticID = @StatisticID) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.IsStatisticUsedInAnEquationAnywhereReturnName @RequestingUserID int, @StatisticID int AS
-- The names of the statistics whose equations use it, comma separated.
SELECT ISNULL(STUFF((SELECT N', ' + Name FROM Statistic WHERE StatisticID IN (SELECT e.StatisticID FROM Equation e
	JOIN EquationElement el ON el.EquationID = e.EquationID WHERE el.StatisticID = @StatisticID) ORDER BY Name
	FOR XML PATH(''), TYPE).value('.', 'nvarchar(max)'), 1, 2, N''), N'')
GO
CREATE PROCEDURE dbo.IsUserAccountAdminForAccount @RequestingUserID int, @UserID int, @AccountID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM [User] WHERE UserID = @UserID AND AccountID = @AccountID
	AND AccountRoleID = 2) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.IsUserAccountAdminForCompany @RequestingUserID int, @UserID int, @CompanyID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM [User] u JOIN Company c ON c.AccountID = u.AccountID
	WHERE u.UserID = @UserID AND c.CompanyID = @CompanyID AND u.AccountRoleID = 2) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.IsUserSiteLogIDActive @RequestingUserID int, @SiteLogID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM SiteLog WHERE SiteLogID = @SiteLogID AND UserID = @RequestingUserID
	AND SignOutTime IS NULL) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.IsValidUserEX @AccountName nvarchar(50) = NULL, @UserName nvarchar(50) = NULL,
	@Passphrase nvarchar(50) = NULL AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM [User] u JOIN Account a ON a.AccountID = u.AccountID
	WHERE a.AccountName = @AccountName AND u.UserName = @UserName AND u.Pwd = @Passphrase AND u.IsActive = 1
		AND a.IsActive = 1) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.LanguageActivateByLanguageCode @LanguageCode nvarchar(10) = NULL AS
UPDATE [Language] SET IsActive = 1 WHERE LanguageCode = @LanguageCode
GO
CREATE PROCEDURE dbo.LanguageDelete @LanguageID int AS
DELETE [Language] WHERE LanguageID = @LanguageID
GO
CREATE PROCEDURE dbo.LanguageGet @LanguageID int AS
SELECT * FROM [Language] WHERE LanguageID = @LanguageID
GO
CREATE PROCEDURE dbo.LanguageGetByCode @LanguageCode nvarchar(10) AS
SELECT * FROM [Language] WHERE LanguageCode = @LanguageCode
GO
CREATE PROCEDURE dbo.LanguageGetList AS
SELECT * FROM [Language] ORDER BY LanguageName
GO
CREATE PROCEDURE dbo.LanguageSet @LanguageID int OUTPUT, @LanguageCode varchar(10) = NULL,
	@LanguageName nvarchar(50) = NULL, @IsActive bit AS
UPDATE [Language] SET LanguageCode = @LanguageCode, LanguageName = @LanguageName, IsActive = @IsActive
WHERE LanguageID = @LanguageID
IF @@ROWCOUNT = 0
BEGIN
	INSERT [Language] (LanguageCode, LanguageName, IsActive)
	VALUES (@LanguageCode, @LanguageName, @IsActive)
	SET @LanguageID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.NoteDelete @RequestingUserID int, @NoteID int AS
DELETE NoteEmployee WHERE NoteID = @NoteID
DELETE NotePost WHERE NoteID = @NoteID
DELETE NoteStatistic WHERE NoteID = @NoteID
DELETE Note WHERE NoteID = @NoteID
GO
CREATE PROCEDURE dbo.NoteEmployeeDeleteByNoteID @NoteID int AS
DELETE NoteEmployee WHERE NoteID = @NoteID
GO
CREATE PROCEDURE dbo.NoteEmployeeInsert @NoteID int, @EmployeeID int AS
IF NOT EXISTS (SELECT 1 FROM NoteEmployee WHERE NoteID = @NoteID
	AND EmployeeID = @EmployeeID) INSERT NoteEmployee (NoteID, EmployeeID) VALUES (@NoteID, @EmployeeID)
GO
CREATE PROCEDURE dbo.NoteGet @NoteID int AS
SELECT * FROM Note WHERE NoteID = @NoteID
GO
CREATE PROCEDURE dbo.NoteGetListByCompanyIDDate @CompanyID int, @FromDate datetime, @ToDate datetime,
	@SearchString nvarchar(100) AS
SELECT * FROM Note WHERE CompanyID = @CompanyID AND NoteDate BETWEEN @FromDate AND @ToDate AND (ISNULL(@SearchString,
	N'') = N'' OR NoteText LIKE N'%' + @SearchString + N'%') ORDER BY NoteDate DESC
GO
CREATE PROCEDURE dbo.NoteGetListByEmployeeIDDate @RequestingUserID int, @EmployeeID int, @FromDate datetime,
	@ToDate datetime, @SearchString nvarchar(100), @ForAllObjects bit, @IncludeAllJuniors bit AS
-- Juniors: the employees on posts junior to the employee's; all objects: also the notes of
-- the employee's posts and their statistics.
WITH P AS (SELECT PostID FROM CurrentPost WHERE EmployeeID = @EmployeeID),
E AS (SELECT @EmployeeID AS EmployeeID UNION SELECT c.EmployeeID FROM CurrentPost c
	JOIN PostJuniorPost j ON j.JuniorPostID = c.PostID
	JOIN P ON P.PostID = j.PostID WHERE @IncludeAllJuniors = 1)
SELECT * FROM Note WHERE NoteDate BETWEEN @FromDate AND @ToDate AND (ISNULL(@SearchString, N'') = N''
	OR NoteText LIKE N'%' + @SearchString + N'%') AND NoteID IN (SELECT NoteID FROM NoteLink
	WHERE EmployeeID IN (SELECT EmployeeID FROM E)
	OR @ForAllObjects = 1 AND (PostID IN (SELECT PostID FROM P) OR StatisticID IN (SELECT StatisticID FROM Statistic
		WHERE PostID IN (SELECT PostID FROM P))))
ORDER BY NoteDate DESC
GO
CREATE PROCEDURE dbo.NoteGetListByPostIDDate @RequestingUserID int, @PostID int, @FromDate datetime, @ToDate datetime,
	@SearchString nvarchar(100), @ForAllObjects bit, @IncludeAllJuniors bit AS
-- Juniors: the posts under it too; all objects: also the notes of their statistics and employees.
WITH P AS (SELECT @PostID AS PostID UNION SELECT JuniorPostID FROM PostJuniorPost WHERE PostID = @PostID
	AND @IncludeAllJuniors = 1)
SELECT * FROM Note WHERE NoteDate BETWEEN @FromDate AND @ToDate AND (ISNULL(@SearchString, N'') = N''
	OR NoteText LIKE N'%' + @SearchString + N'%') AND NoteID IN (SELECT NoteID FROM NoteLink
	WHERE PostID IN (SELECT PostID FROM P)
	OR @ForAllObjects = 1 AND (StatisticID IN (SELECT StatisticID FROM Statistic WHERE PostID IN (SELECT PostID FROM P))
	OR EmployeeID IN (SELECT EmployeeID FROM CurrentPost WHERE PostID IN (SELECT PostID FROM P))))
ORDER BY NoteDate DESC
GO
CREATE PROCEDURE dbo.NoteGetListByStatisticIDDate @RequestingUserID int, @StatisticID int, @FromDate datetime,
	@ToDate datetime, @SearchString nvarchar(100), @ForAllObjects bit, @IncludeAllJuniors bit AS
-- Juniors: the statistics of its post and the posts under it; all objects: also those posts' notes.
WITH P AS (SELECT PostID FROM Statistic WHERE StatisticID = @StatisticID
	UNION SELECT j.JuniorPostID FROM PostJuniorPost j JOIN Statistic s ON s.PostID = j.PostID
		WHERE s.StatisticID = @StatisticID AND @IncludeAllJuniors = 1),
S AS (SELECT @StatisticID AS StatisticID UNION SELECT StatisticID FROM Statistic WHERE PostID IN (SELECT PostID FROM P)
	AND @IncludeAllJuniors = 1)
SELECT * FROM Note WHERE NoteDate BETWEEN @FromDate AND @ToDate AND (ISNULL(@SearchString, N'') = N''
	OR NoteText LIKE N'%' + @SearchString + N'%') AND NoteID IN (SELECT NoteID FROM NoteLink
	WHERE StatisticID IN (SELECT StatisticID FROM S)
	OR @ForAllObjects = 1 AND PostID IN (SELECT PostID FROM P))
ORDER BY NoteDate DESC
GO
CREATE PROCEDURE dbo.NoteGetListForGraph @RequestingUserID int, @StatisticID int, @FromDate datetime,
	@ToDate datetime AS
SELECT * FROM Note WHERE NoteDate BETWEEN @FromDate AND @ToDate AND NoteID IN (SELECT NoteID FROM NoteLink
	WHERE StatisticID = @StatisticID) ORDER BY NoteDate
GO
CREATE PROCEDURE dbo.NotePostDeleteByNoteID @NoteID int AS
DELETE NotePost WHERE NoteID = @NoteID
GO
CREATE PROCEDURE dbo.NotePostInsert @NoteID int, @PostID int AS
IF NOT EXISTS (SELECT 1 FROM NotePost WHERE NoteID = @NoteID AND PostID = @PostID) INSERT NotePost (NoteID,
	PostID) VALUES (@NoteID, @PostID)
GO
CREATE PROCEDURE dbo.NoteSet @RequestingUserID int, @NoteID int OUTPUT, @CompanyID int, @PostID int, @EmployeeID int,
	@StatisticID int, @NoteText nvarchar(1000) = NULL, @NoteDate datetime AS
UPDATE Note SET CompanyID = @CompanyID, PostID = @PostID, EmployeeID = @EmployeeID, StatisticID = @StatisticID,
	NoteText = @NoteText, NoteDate = @NoteDate, LastUpdateDate = GETUTCDATE()
WHERE NoteID = @NoteID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Note (CompanyID, PostID, EmployeeID, StatisticID, NoteText, NoteDate, UserID)
	VALUES (@CompanyID, @PostID, @EmployeeID, @StatisticID, @NoteText, @NoteDate, @RequestingUserID)
	SET @NoteID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.NoteStatisticDeleteByNoteID @NoteID int AS
DELETE NoteStatistic WHERE NoteID = @NoteID
GO
CREATE PROCEDURE dbo.NoteStatisticInsert @NoteID int, @StatisticID int AS
IF NOT EXISTS (SELECT 1 FROM NoteStatistic WHERE NoteID = @NoteID
	AND StatisticID = @StatisticID) INSERT NoteStatistic (NoteID, StatisticID) VALUES (@NoteID, @StatisticID)
GO
CREATE PROCEDURE dbo.PostActivate @RequestingUserID int, @PostID int AS
UPDATE Post SET IsActive = 1, IsSynced = 0, LastUpdateDate = GETUTCDATE() WHERE PostID = @PostID
GO
CREATE PROCEDURE dbo.PostDelete @RequestingUserID int, @PostID int AS
DECLARE @CompanyID int = (SELECT CompanyID FROM Post WHERE PostID = @PostID)
UPDATE Post SET SeniorPostID = NULL WHERE SeniorPostID = @PostID
UPDATE Statistic SET PostID = NULL WHERE PostID = @PostID
DELETE EmployeePostHistory WHERE PostID = @PostID
DELETE NotePost WHERE PostID = @PostID
DELETE Post WHERE PostID = @PostID
EXEC PostJuniorPostBuildTable @CompanyID
GO
CREATE PROCEDURE dbo.PostGet @RequestingUserID int, @PostID int AS
SELECT * FROM Post WHERE PostID = @PostID
GO
CREATE PROCEDURE dbo.PostGetAllJuniorsByUserIDCompanyID @RequestingUserID int, @UserID int, @CompanyID int AS
SELECT * FROM Post WHERE PostID IN (SELECT j.JuniorPostID FROM PostJuniorPost j JOIN dbo.UserPosts(@UserID,
	@CompanyID) u ON u.PostID = j.PostID) ORDER BY IndentLevel, JuniorSequence
GO
CREATE PROCEDURE dbo.PostGetByTitleAndCompanyID @RequestingUserID int, @PostTitle nvarchar(50), @CompanyID int AS
SELECT * FROM Post WHERE Title = @PostTitle AND CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.PostGetListByCompanyID @RequestingUserID int, @CompanyID int, @ShowFilter int AS
SELECT * FROM Post WHERE CompanyID = @CompanyID AND (@ShowFilter = 2 OR IsActive = 1 - @ShowFilter)
	ORDER BY IndentLevel, JuniorSequence
GO
CREATE PROCEDURE dbo.PostGetListByCompanyIDEmployeeID @RequestingUserID int, @CompanyID int, @EmployeeID int AS
-- One row set that fills the post and history tables alike.
SELECT p.*, h.EmployeePostHistoryID, h.EmployeeID, h.DateAssigned, h.DateRemoved, h.EmployeePostHistoryWebID
FROM Post p JOIN EmployeePostHistory h ON h.PostID = p.PostID WHERE p.CompanyID = @CompanyID
	AND h.EmployeeID = @EmployeeID ORDER BY h.DateAssigned
GO
CREATE PROCEDURE dbo.PostGetListByDepartmentID @RequestingUserID int, @DepartmentID int AS
SELECT * FROM Post WHERE DepartmentID = @DepartmentID ORDER BY JuniorSequence
GO
CREATE PROCEDURE dbo.PostGetListByDivisionID @RequestingUserID int, @DivisionID int AS
SELECT * FROM Post WHERE DivisionID = @DivisionID ORDER BY JuniorSequence
GO
CREATE PROCEDURE dbo.PostGetListByEmployeeID @RequestingUserID int, @EmployeeID int AS
SELECT * FROM Post WHERE PostID IN (SELECT PostID FROM CurrentPost WHERE EmployeeID = @EmployeeID)
GO
CREATE PROCEDURE dbo.PostGetListByNoteID @NoteID int AS
SELECT * FROM Post WHERE PostID IN (SELECT PostID FROM NoteLink WHERE NoteID = @NoteID)
GO
CREATE PROCEDURE dbo.PostGetListBySeniorPostID @RequestingUserID int, @SeniorPostID int AS
SELECT * FROM Post WHERE SeniorPostID = @SeniorPostID ORDER BY JuniorSequence
GO
CREATE PROCEDURE dbo.PostGetListByUserID @RequestingUserID int, @UserID int AS
SELECT * FROM Post WHERE PostID IN (SELECT PostID FROM dbo.UserPosts(@UserID, NULL))
GO
CREATE PROCEDURE dbo.PostGetListByUserIDCompanyID @RequestingUserID int, @UserID int, @CompanyID int AS
SELECT * FROM Post WHERE PostID IN (SELECT PostID FROM dbo.UserPosts(@UserID, @CompanyID))
GO
CREATE PROCEDURE dbo.PostHasRelationships @RequestingUserID int, @PostID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM Post WHERE SeniorPostID = @PostID UNION ALL SELECT 1 FROM Statistic
	WHERE PostID = @PostID
	UNION ALL SELECT 1 FROM EmployeePostHistory WHERE PostID = @PostID UNION ALL SELECT 1 FROM BattlePlan
		WHERE PostID = @PostID
	UNION ALL SELECT 1 FROM ConditionWriteup WHERE PostID = @PostID UNION ALL SELECT 1 FROM Doc
		WHERE PostID = @PostID) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.PostInactivate @RequestingUserID int, @PostID int AS
UPDATE Post SET IsActive = 0, IsSynced = 0, LastUpdateDate = GETUTCDATE() WHERE PostID = @PostID
GO
CREATE PROCEDURE dbo.PostJuniorPostBuildTable @CompanyID int AS
DELETE PostJuniorPost WHERE CompanyID = @CompanyID;
WITH J AS (SELECT SeniorPostID AS PostID, PostID AS JuniorPostID FROM Post WHERE CompanyID = @CompanyID
	AND SeniorPostID IS NOT NULL
	UNION ALL SELECT J.PostID, p.PostID FROM J JOIN Post p ON p.SeniorPostID = J.JuniorPostID)
INSERT PostJuniorPost (CompanyID, PostID, JuniorPostID) SELECT DISTINCT @CompanyID, PostID, JuniorPostID FROM J
GO
CREATE PROCEDURE dbo.PostSet @RequestingUserID int, @PostID int OUTPUT, @CompanyID int, @Title nvarchar(50) = NULL,
	@SeniorPostID int, @IsActive bit, @Products nvarchar(500) = NULL, @IsSeniorExecutive bit, @IndentLevel smallint,
	@Style smallint, @XPosition int, @YPosition int, @JuniorSequence smallint, @DivisionID int, @DepartmentID int AS
UPDATE Post SET CompanyID = @CompanyID, Title = @Title, SeniorPostID = @SeniorPostID, IsActive = @IsActive,
	Products = @Products, IsSeniorExecutive = @IsSeniorExecutive, IndentLevel = @IndentLevel, Style = @Style,
	XPosition = @XPosition, YPosition = @YPosition, JuniorSequence = @JuniorSequence, DivisionID = @DivisionID,
	DepartmentID = @DepartmentID, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE PostID = @PostID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Post (CompanyID, Title, SeniorPostID, IsActive, Products, IsSeniorExecutive, IndentLevel, Style, XPosition,
		YPosition, JuniorSequence, DivisionID, DepartmentID)
	VALUES (@CompanyID, @Title, @SeniorPostID, @IsActive, @Products, @IsSeniorExecutive, @IndentLevel, @Style, @XPosition,
		@YPosition, @JuniorSequence, @DivisionID, @DepartmentID)
	SET @PostID = SCOPE_IDENTITY()
END
EXEC PostJuniorPostBuildTable @CompanyID
GO
CREATE PROCEDURE dbo.QuotaDelete @RequestingUserID int, @StatisticID int, @Period smallint, @EndingDate datetime AS
INSERT DeletedItem (ItemType, ItemID, CompanyID, EntryDate, Period)
SELECT 8, q.StatisticID, s.CompanyID, q.EndingDate, q.Period FROM Quota q
	JOIN Statistic s ON s.StatisticID = q.StatisticID
WHERE s.StatisticWebID IS NOT NULL AND q.StatisticID = @StatisticID AND q.Period = @Period
	AND q.EndingDate = @EndingDate
DELETE Quota WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate = @EndingDate
GO
CREATE PROCEDURE dbo.QuotaDeleteForSync @RequestingUserID int, @StatisticID int, @Period smallint,
	@EndingDate datetime AS
DELETE Quota WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate = @EndingDate
GO
CREATE PROCEDURE dbo.QuotaGetByStatistic @RequestingUserID int, @StatisticID int AS
SELECT * FROM Quota WHERE StatisticID = @StatisticID ORDER BY Period, EndingDate
GO
CREATE PROCEDURE dbo.QuotaGetByStatisticByPeriod @RequestingUserID int, @StatisticID int, @Period smallint AS
SELECT * FROM Quota WHERE StatisticID = @StatisticID AND Period = @Period ORDER BY EndingDate
GO
CREATE PROCEDURE dbo.QuotaGetByStatisticByPeriodByDate @RequestingUserID int, @StatisticID int, @Period smallint,
	@EndingDate datetime AS
SELECT * FROM Quota WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate = @EndingDate
GO
CREATE PROCEDURE dbo.QuotaGetByStatisticByPeriodDateRange @RequestingUserID int, @StatisticID int, @Period smallint,
	@StartDate datetime, @EndDate datetime AS
SELECT * FROM Quota WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate BETWEEN @StartDate
	AND @EndDate ORDER BY EndingDate
GO
CREATE PROCEDURE dbo.QuotaGetNotSynced @RequestingUserID int, @AccountID int AS
SELECT * FROM Quota WHERE IsSynced = 0 AND StatisticID IN (SELECT s.StatisticID FROM Statistic s
	JOIN Company c ON c.CompanyID = s.CompanyID WHERE c.AccountID = @AccountID)
GO
CREATE PROCEDURE dbo.QuotaGetValue @RequestingUserID int, @StatisticID int, @Period smallint, @EndingDate datetime AS
SELECT Quota FROM Quota WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate = @EndingDate
GO
CREATE PROCEDURE dbo.QuotaReplaceDate @RequestingUserID int, @StatisticID int, @Period smallint, @EndingDate datetime,
	@NewEndingDate datetime AS
DELETE Quota WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate = @NewEndingDate
	AND @NewEndingDate <> @EndingDate
UPDATE Quota SET EndingDate = @NewEndingDate, IsSynced = 0, LastUpdateDate = GETUTCDATE() WHERE StatisticID = @StatisticID
	AND Period = @Period AND EndingDate = @EndingDate
GO
CREATE PROCEDURE dbo.QuotaSet @RequestingUserID int, @StatisticID int, @Period smallint, @EndingDate datetime,
	@Quota decimal(28,8) AS
UPDATE Quota SET Quota = @Quota, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate = @EndingDate
IF @@ROWCOUNT = 0
BEGIN
	INSERT Quota (StatisticID, Period, EndingDate, Quota)
	VALUES (@StatisticID, @Period, @EndingDate, @Quota)
END
GO
CREATE PROCEDURE dbo.QuotaSetForSync @RequestingUserID int, @StatisticID int, @Period smallint, @EndingDate datetime,
	@Quota decimal(28,8), @LastUpdateDate datetime AS
UPDATE Quota SET Quota = @Quota, LastUpdateDate = @LastUpdateDate, IsSynced = 1
WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate = @EndingDate
IF @@ROWCOUNT = 0
BEGIN
	INSERT Quota (StatisticID, Period, EndingDate, Quota, LastUpdateDate, IsSynced)
	VALUES (@StatisticID, @Period, @EndingDate, @Quota, @LastUpdateDate, 1)
END
GO
CREATE PROCEDURE dbo.ServerStatus @UserID int OUTPUT AS
-- Answers in @UserID: 1 when the user is an active user of an active account, else 0.
SET @UserID = CASE WHEN EXISTS (SELECT 1 FROM [User] u JOIN Account a ON a.AccountID = u.AccountID
	WHERE u.UserID = @UserID AND u.IsActive = 1 AND a.IsActive = 1) THEN 1 ELSE 0 END
GO
CREATE PROCEDURE dbo.SetAccountIsSyncedFlag @RequestingUserID int, @AccountID int, @IsSynced bit AS
UPDATE Account SET IsSynced = @IsSynced WHERE AccountID = @AccountID
GO
CREATE PROCEDURE dbo.SetBattlePlanIsSyncedFlag @RequestingUserID int, @BattlePlanID int, @IsSynced bit AS
UPDATE BattlePlan SET IsSynced = @IsSynced WHERE BattlePlanID = @BattlePlanID
GO
CREATE PROCEDURE dbo.SetBattlePlanWebID @RequestingUserID int, @BattlePlanID int, @BattlePlanWebID int AS
UPDATE BattlePlan SET BattlePlanWebID = @BattlePlanWebID WHERE BattlePlanID = @BattlePlanID
GO
CREATE PROCEDURE dbo.SetCompanyEnableWebAccess @RequestingUserID int, @CompanyID int, @EnableWebAccess bit AS
UPDATE Company SET EnableWebAccess = @EnableWebAccess, IsSynced = 0, LastUpdateDate = GETUTCDATE()
	WHERE CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.SetCompanyForWebDisabled @RequestingUserID int, @CompanyID int AS
-- Drops the company's links to its web copy, so enabling it again uploads it afresh.
UPDATE Post SET PostWebID = NULL, IsSynced = 0 WHERE CompanyID = @CompanyID
UPDATE Employee SET EmployeeWebID = NULL, IsSynced = 0 WHERE CompanyID = @CompanyID
UPDATE Statistic SET StatisticWebID = NULL, IsSynced = 0 WHERE CompanyID = @CompanyID
UPDATE [Group] SET GroupWebID = NULL, IsSynced = 0 WHERE CompanyID = @CompanyID
DELETE DeletedItem WHERE CompanyID = @CompanyID
UPDATE Company SET EnableWebAccess = 0, CompanyWebID = NULL, IsSynced = 0, LastUpdateDate = GETUTCDATE()
	WHERE CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.SetCompanyIsSyncedFlag @RequestingUserID int, @CompanyID int, @IsSynced bit AS
UPDATE Company SET IsSynced = @IsSynced WHERE CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.SetCompanyWebID @RequestingUserID int, @CompanyID int, @CompanyWebID int AS
UPDATE Company SET CompanyWebID = @CompanyWebID WHERE CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.SetConditionWriteupIsSyncedFlag @RequestingUserID int, @ConditionWriteupID int, @IsSynced bit AS
UPDATE ConditionWriteup SET IsSynced = @IsSynced WHERE ConditionWriteupID = @ConditionWriteupID
GO
CREATE PROCEDURE dbo.SetConditionWriteupWebID @RequestingUserID int, @ConditionWriteupID int,
	@ConditionWriteupWebID int AS
UPDATE ConditionWriteup SET ConditionWriteupWebID = @ConditionWriteupWebID
	WHERE ConditionWriteupID = @ConditionWriteupID
GO
CREATE PROCEDURE dbo.SetEmployeeIsSyncedFlag @RequestingUserID int, @EmployeeID int, @IsSynced bit AS
UPDATE Employee SET IsSynced = @IsSynced WHERE EmployeeID = @EmployeeID
GO
CREATE PROCEDURE dbo.SetEmployeePostHistoryWebID @RequestingUserID int, @EmployeeID int,
	@EmployeePostHistoryWebID int AS
-- 004 sends the history row's id under the name @EmployeeID.
UPDATE EmployeePostHistory SET EmployeePostHistoryWebID = @EmployeePostHistoryWebID
	WHERE EmployeePostHistoryID = @EmployeeID
GO
CREATE PROCEDURE dbo.SetEmployeeWebID @RequestingUserID int, @EmployeeID int, @EmployeeWebID int AS
UPDATE Employee SET EmployeeWebID = @EmployeeWebID WHERE EmployeeID = @EmployeeID
GO
CREATE PROCEDURE dbo.SetEntryIsSyncedFlag @RequestingUserID int, @StatisticID int, @EntryDate datetime,
	@Period smallint, @IsSynced bit AS
UPDATE Entry SET IsSynced = @IsSynced WHERE StatisticID = @StatisticID AND EntryDate = @EntryDate AND Period = @Period
GO
CREATE PROCEDURE dbo.SetGroupEnableWebAccess @RequestingUserID int, @GroupID int, @EnableWebAccess bit AS
UPDATE [Group] SET EnableWebAccess = @EnableWebAccess, IsSynced = 0, LastUpdateDate = GETUTCDATE() WHERE GroupID = @GroupID
GO
CREATE PROCEDURE dbo.SetGroupIsSyncedFlag @RequestingUserID int, @GroupID int, @IsSynced bit AS
UPDATE [Group] SET IsSynced = @IsSynced WHERE GroupID = @GroupID
GO
CREATE PROCEDURE dbo.SetGroupWebID @RequestingUserID int, @GroupID int, @GroupWebID int AS
UPDATE [Group] SET GroupWebID = @GroupWebID WHERE GroupID = @GroupID
GO
CREATE PROCEDURE dbo.SetPostIsSyncedFlag @RequestingUserID int, @PostID int, @IsSynced bit AS
UPDATE Post SET IsSynced = @IsSynced WHERE PostID = @PostID
GO
CREATE PROCEDURE dbo.SetPostWebID @RequestingUserID int, @PostID int, @PostWebID int AS
UPDATE Post SET PostWebID = @PostWebID WHERE PostID = @PostID
GO
CREATE PROCEDURE dbo.SetQuotaIsSyncedFlag @RequestingUserID int, @StatisticID int, @EntryDate datetime,
	@Period smallint, @IsSynced bit AS
UPDATE Quota SET IsSynced = @IsSynced WHERE StatisticID = @StatisticID AND Period = @Period AND EndingDate = @EntryDate
GO
CREATE PROCEDURE dbo.SetScaleIsSyncedFlag @RequestingUserID int, @StatisticID int, @IsSynced bit AS
UPDATE GraphScaleSetting SET IsSynced = @IsSynced WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.SetStatIsSyncedFlag @RequestingUserID int, @StatisticID int, @IsSynced bit AS
UPDATE Statistic SET IsSynced = @IsSynced WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.SetStatisticEnableWebAccess @RequestingUserID int, @StatisticID int, @EnableWebAccess bit AS
UPDATE Statistic SET EnableWebAccess = @EnableWebAccess, IsSynced = 0, LastUpdateDate = GETUTCDATE()
	WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.SetStatisticWebID @RequestingUserID int, @StatisticID int, @StatisticWebID int AS
UPDATE Statistic SET StatisticWebID = @StatisticWebID WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.SetUserEnableWebAccess @RequestingUserID int, @TargetUserID int, @EnableWebAccess bit AS
UPDATE [User] SET EnableWebAccess = @EnableWebAccess, IsSynced = 0, LastUpdateDate = GETUTCDATE()
	WHERE UserID = @TargetUserID
GO
CREATE PROCEDURE dbo.SetUserIsSyncedFlag @RequestingUserID int, @TargetUserID int, @IsSynced bit AS
UPDATE [User] SET IsSynced = @IsSynced WHERE UserID = @TargetUserID
GO
CREATE PROCEDURE dbo.SetUserWebID @RequestingUserID int, @UserID int, @UserWebID int AS
UPDATE [User] SET UserWebID = @UserWebID WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.SiteLogDelete @RequestingUserID int AS
DELETE SiteLog WHERE SignOutTime IS NOT NULL
GO
CREATE PROCEDURE dbo.SiteLogDeleteBeforeDate @RequestingUserID int, @BeforeDate datetime AS
DELETE SiteLog WHERE SignOutTime IS NOT NULL AND SignInTime < @BeforeDate
GO
CREATE PROCEDURE dbo.SiteLogGet @LogID int AS
SELECT *, SignOutReason AS Reason FROM SiteLog WHERE SiteLogID = @LogID
GO
CREATE PROCEDURE dbo.SiteLogGetByUserID @RequestingUserID int, @TargetUserID int, @FromDate datetime,
	@SignedInOnly bit AS
SELECT *, SignOutReason AS Reason FROM SiteLog WHERE UserID = @TargetUserID AND SignInTime >= @FromDate
	AND (@SignedInOnly = 0 OR SignOutTime IS NULL) ORDER BY SignInTime DESC
GO
CREATE PROCEDURE dbo.SiteLogGetList @RequestingUserID int, @FromDate datetime, @SignedInOnly bit AS
SELECT *, SignOutReason AS Reason FROM SiteLog WHERE SignInTime >= @FromDate AND (@SignedInOnly = 0
	OR SignOutTime IS NULL) ORDER BY SignInTime DESC
GO
CREATE PROCEDURE dbo.StatGetDependsOnThisStat @RequestingUserID int, @StatisticID int AS
SELECT s.StatisticID, s.Name FROM Statistic s JOIN Statistic t ON t.StatisticID = @StatisticID
WHERE s.StatisticID IN (SELECT e.StatisticID FROM Equation e JOIN EquationElement el ON el.EquationID = e.EquationID
	WHERE el.StatisticID = @StatisticID)
OR s.SumByCategory <> N'' AND s.SumByCategory = t.Category AND s.CompanyID = t.CompanyID
	AND s.StatisticID <> t.StatisticID
GO
CREATE PROCEDURE dbo.StatGetStatDependsOn @RequestingUserID int, @StatisticID int AS
SELECT s.StatisticID, s.Name FROM Statistic s JOIN Statistic t ON t.StatisticID = @StatisticID
WHERE s.StatisticID IN (SELECT el.StatisticID FROM Equation e JOIN EquationElement el ON el.EquationID = e.EquationID
	WHERE e.StatisticID = @StatisticID)
OR t.SumByCategory <> N'' AND s.Category = t.SumByCategory AND s.CompanyID = t.CompanyID
	AND s.StatisticID <> t.StatisticID
GO
CREATE PROCEDURE dbo.StatisticDelete @RequestingUserID int, @StatisticID int AS
DELETE Entry WHERE StatisticID = @StatisticID
DELETE Quota WHERE StatisticID = @StatisticID
DELETE GraphScaleSetting WHERE StatisticID = @StatisticID
DELETE EquationElement WHERE EquationID IN (SELECT EquationID FROM Equation WHERE StatisticID = @StatisticID)
DELETE Equation WHERE StatisticID = @StatisticID
DELETE StatisticGroup WHERE StatisticID = @StatisticID
DELETE NoteStatistic WHERE StatisticID = @StatisticID
DELETE DeletedItem WHERE ItemType IN (6, 8) AND ItemID = @StatisticID
DELETE Statistic WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.StatisticGet @RequestingUserID int, @StatisticID int AS
SELECT * FROM Statistic WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.StatisticGetDependentEquationStatistics @RequestingUserID int, @StatisticID int,
	@SinceDate datetime AS
-- The statistics whose equations use it, leaving out equations replaced by a later one before @SinceDate.
SELECT * FROM Statistic WHERE StatisticID IN (SELECT e.StatisticID FROM Equation e
	JOIN EquationElement el ON el.EquationID = e.EquationID
	WHERE el.StatisticID = @StatisticID AND NOT EXISTS (SELECT 1 FROM Equation n WHERE n.StatisticID = e.StatisticID
		AND n.StartDate > e.StartDate AND n.StartDate <= @SinceDate))
GO
CREATE PROCEDURE dbo.StatisticGetDependentSumByCategoryStatistics @RequestingUserID int, @StatisticID int AS
SELECT s.* FROM Statistic s JOIN Statistic t ON t.StatisticID = @StatisticID
WHERE s.SumByCategory <> N'' AND s.SumByCategory = t.Category AND s.CompanyID = t.CompanyID
	AND s.StatisticID <> t.StatisticID
GO
CREATE PROCEDURE dbo.StatisticGetListByAccountIDGraphType @AccountID int, @GraphType int AS
SELECT * FROM Statistic WHERE GraphType = @GraphType AND CompanyID IN (SELECT CompanyID FROM Company
	WHERE AccountID = @AccountID) ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByCompanyIDCategory @RequestingUserID int, @CompanyID int,
	@Category nvarchar(30) AS
SELECT * FROM Statistic WHERE CompanyID = @CompanyID AND Category = @Category
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) ORDER BY DisplayOrder,
	Name
GO
CREATE PROCEDURE dbo.StatisticGetListByCompanyIDForView @RequestingUserID int, @CompanyID int AS
SELECT * FROM Statistic WHERE IsActive = 1
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) ORDER BY DisplayOrder,
	Name
GO
CREATE PROCEDURE dbo.StatisticGetListByCompanyIDGraphTypePeriodType @RequestingUserID int, @CompanyID int,
	@GraphType int, @PeriodType int AS
SELECT * FROM Statistic WHERE GraphType = @GraphType AND Period = @PeriodType
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) ORDER BY DisplayOrder,
	Name
GO
CREATE PROCEDURE dbo.StatisticGetListByCompanyIDPeriodType @CompanyID int, @PeriodType int AS
SELECT * FROM Statistic WHERE CompanyID = @CompanyID AND Period = @PeriodType ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByCompanyIDUserIDOwnOnly @RequestingUserID int, @CompanyID int AS
SELECT * FROM Statistic WHERE PostID IN (SELECT PostID FROM dbo.UserPosts(@RequestingUserID, @CompanyID))
	ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByCompanyIDUserIDWithJuniors @RequestingUserID int, @CompanyID int AS
SELECT * FROM Statistic WHERE PostID IN (SELECT PostID FROM dbo.UserPostsWithJuniors(@RequestingUserID, @CompanyID))
	ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByGroupID @RequestingUserID int, @GroupID int, @CompanyID int AS
SELECT s.* FROM Statistic s JOIN StatisticGroup g ON g.StatisticID = s.StatisticID
WHERE g.GroupID = @GroupID AND s.StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID,
	@CompanyID)) ORDER BY g.SortOrder
GO
CREATE PROCEDURE dbo.StatisticGetListByGroupIDForEntry @RequestingUserID int, @GroupID int, @CompanyID int AS
SELECT s.* FROM Statistic s JOIN StatisticGroup g ON g.StatisticID = s.StatisticID
WHERE g.GroupID = @GroupID AND s.IsActive = 1
	AND s.StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) ORDER BY g.SortOrder
GO
CREATE PROCEDURE dbo.StatisticGetListByNoteID @NoteID int AS
SELECT * FROM Statistic WHERE StatisticID IN (SELECT StatisticID FROM NoteLink WHERE NoteID = @NoteID)
GO
CREATE PROCEDURE dbo.StatisticGetListByPostID @RequestingUserID int, @PostID int, @CompanyID int AS
SELECT * FROM Statistic WHERE PostID = @PostID AND CompanyID = @CompanyID ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByPostIDByDisplayOrder @UserID int, @PostID int AS
SELECT * FROM Statistic WHERE PostID = @PostID ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByPostIDByEntryOrder @UserID int, @PostID int AS
SELECT * FROM Statistic WHERE PostID = @PostID ORDER BY EntryOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByPostIDGraphTypePeriodType @PostID int, @GraphType int, @PeriodType int AS
SELECT * FROM Statistic WHERE PostID = @PostID AND GraphType = @GraphType AND Period = @PeriodType
	ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByReportID @RequestingUserID int, @ReportID int, @CompanyID int AS
SELECT s.* FROM Statistic s JOIN StatisticGroup g ON g.StatisticID = s.StatisticID
WHERE g.GroupID = @ReportID AND s.StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID,
	@CompanyID)) ORDER BY g.SortOrder
GO
CREATE PROCEDURE dbo.StatisticGetListByUserID @RequestingUserID int, @CompanyID int AS
SELECT * FROM Statistic WHERE StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID,
	@CompanyID)) ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByUserIDGraphType @RequestingUserID int, @GraphType int, @CompanyID int AS
SELECT * FROM Statistic WHERE GraphType = @GraphType
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) ORDER BY DisplayOrder,
	Name
GO
CREATE PROCEDURE dbo.StatisticGetListByUserIDGraphTypePeriodType @UserID int, @GraphType int, @PeriodType int AS
SELECT * FROM Statistic WHERE GraphType = @GraphType AND Period = @PeriodType
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@UserID, NULL)) ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListByUserIDGraphTypePeriodTypeCompanyID @RequestingUserID int, @GraphType int,
	@PeriodType int, @CompanyID int AS
SELECT * FROM Statistic WHERE GraphType = @GraphType AND Period = @PeriodType
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) ORDER BY DisplayOrder,
	Name
GO
CREATE PROCEDURE dbo.StatisticGetListByUserIDOwnOnly @RequestingUserID int AS
SELECT * FROM Statistic WHERE PostID IN (SELECT PostID FROM dbo.UserPosts(@RequestingUserID, NULL))
	ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListForUserEditByCompanyID @RequestingUserID int, @CompanyID int, @ShowFilter int AS
-- @ShowFilter 0 hidden (inactive), 1 unavailable (active, not the user's), 2 available (active, the user's).
SELECT * FROM Statistic WHERE CompanyID = @CompanyID AND (@ShowFilter = 0 AND IsActive = 0
	OR @ShowFilter > 0 AND IsActive = 1 AND CASE WHEN StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) THEN 2 ELSE 1 END = @ShowFilter) ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListForUserQuotaUpdate @RequestingUserID int AS
SELECT * FROM Statistic WHERE IsActive = 1
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, NULL)) ORDER BY EntryOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListForUserQuotaUpdateByCompanyID @RequestingUserID int, @CompanyID int AS
SELECT * FROM Statistic WHERE IsActive = 1
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) ORDER BY EntryOrder,
	Name
GO
CREATE PROCEDURE dbo.StatisticGetListForUserUpdate @UserID int, @GraphType int, @PeriodType int, @RoleID int,
	@CompanyID int AS
-- The company's statistics of the graph and period type, all of them for an admin role.
SELECT * FROM Statistic WHERE CompanyID = @CompanyID AND GraphType = @GraphType AND Period = @PeriodType
	AND IsActive = 1
AND (@RoleID IN (1, 2, 3) OR StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@UserID, @CompanyID)))
	ORDER BY EntryOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListForUserValueUpdate @RequestingUserID int AS
SELECT * FROM Statistic WHERE IsActive = 1
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, NULL)) ORDER BY EntryOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGetListForUserValueUpdateByCompanyID @RequestingUserID int, @CompanyID int AS
SELECT * FROM Statistic WHERE IsActive = 1
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@RequestingUserID, @CompanyID)) ORDER BY EntryOrder,
	Name
GO
CREATE PROCEDURE dbo.StatisticGetListWithAdminRightsForEQ @UserID int, @CompanyID int AS
SELECT * FROM Statistic WHERE CompanyID = @CompanyID OR dbo.UserRole(@UserID, CompanyID) IN (1, 2, 3)
	ORDER BY DisplayOrder, Name
GO
CREATE PROCEDURE dbo.StatisticGroupDelete @GroupID int, @StatisticID int AS
DELETE StatisticGroup WHERE GroupID = @GroupID AND StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.StatisticGroupDeleteByGroupID @GroupID int AS
DELETE StatisticGroup WHERE GroupID = @GroupID
GO
CREATE PROCEDURE dbo.StatisticGroupSet @RequestingUserID int, @GroupID int, @StatisticID int, @SortOrder smallint AS
UPDATE StatisticGroup SET SortOrder = @SortOrder
WHERE GroupID = @GroupID AND StatisticID = @StatisticID
IF @@ROWCOUNT = 0
BEGIN
	INSERT StatisticGroup (GroupID, StatisticID, SortOrder)
	VALUES (@GroupID, @StatisticID, @SortOrder)
END
GO
CREATE PROCEDURE dbo.StatisticHasRelationships @RequestingUserID int, @StatisticID int AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM Entry WHERE StatisticID = @StatisticID UNION ALL SELECT 1 FROM Quota
	WHERE StatisticID = @StatisticID
	UNION ALL SELECT 1 FROM EquationElement WHERE StatisticID = @StatisticID UNION ALL SELECT 1 FROM Equation
		WHERE StatisticID = @StatisticID
	UNION ALL SELECT 1 FROM StatisticGroup WHERE StatisticID = @StatisticID UNION ALL SELECT 1 FROM ConditionWriteup
		WHERE StatisticID = @StatisticID
	UNION ALL SELECT 1 FROM NoteLink WHERE StatisticID = @StatisticID UNION ALL SELECT 1 FROM Statistic
		WHERE @StatisticID IN (CombinationStat1ID, CombinationStat2ID, CombinationStat3ID,
		CombinationStat4ID)) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.StatisticSet @RequestingUserID int, @StatisticID int OUTPUT, @CompanyID int, @PostID int,
	@Abbreviation nvarchar(50) = NULL, @Name nvarchar(50) = NULL, @GraphType int, @UnitType int, @NumDecPlaces int,
	@NumberPrefix nvarchar(4) = NULL, @Measurement nvarchar(20) = NULL, @Period int, @SumByCategory nvarchar(30) = NULL,
	@Category nvarchar(30) = NULL, @Description nvarchar(1000) = NULL, @InformationCenter bit, @UpsideDown bit,
	@AddsValues bit, @RandomPeriod bit, @EntryOrder int, @DisplayOrder int, @LastRecalcTime datetime,
	@CombinationMatchScales bit, @CombinationGraphType int, @CombinationStat1ID int,
	@CombinationStat1ShiftLeftDays smallint, @CombinationStat2ID int, @CombinationStat2ShiftLeftDays smallint,
	@CombinationStat3ID int, @CombinationStat3ShiftLeftDays smallint, @CombinationStat4ID int,
	@CombinationStat4ShiftLeftDays smallint, @IsPrivate bit, @IsActive bit AS
UPDATE Statistic SET CompanyID = @CompanyID, PostID = @PostID, Abbreviation = @Abbreviation, Name = @Name,
	GraphType = @GraphType, UnitType = @UnitType, NumDecPlaces = @NumDecPlaces, NumberPrefix = @NumberPrefix,
	Measurement = @Measurement, Period = @Period, SumByCategory = @SumByCategory, Category = @Category,
	Description = @Description, InformationCenter = @InformationCenter, UpsideDown = @UpsideDown, AddsValues = @AddsValues,
	RandomPeriod = @RandomPeriod, EntryOrder = @EntryOrder, DisplayOrder = @DisplayOrder, LastRecalcTime = @LastRecalcTime,
	CombinationMatchScales = @CombinationMatchScales, CombinationGraphType = @CombinationGraphType,
	CombinationStat1ID = @CombinationStat1ID, CombinationStat1ShiftLeftDays = @CombinationStat1ShiftLeftDays,
	CombinationStat2ID = @CombinationStat2ID, CombinationStat2ShiftLeftDays = @CombinationStat2ShiftLeftDays,
	CombinationStat3ID = @CombinationStat3ID, CombinationStat3ShiftLeftDays = @CombinationStat3ShiftLeftDays,
	CombinationStat4ID = @CombinationStat4ID, CombinationStat4ShiftLeftDays = @CombinationStat4ShiftLeftDays,
	IsPrivate = @IsPrivate, IsActive = @IsActive, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE StatisticID = @StatisticID
IF @@ROWCOUNT = 0
BEGIN
	INSERT Statistic (CompanyID, PostID, Abbreviation, Name, GraphType, UnitType, NumDecPlaces, NumberPrefix, Measurement,
		Period, SumByCategory, Category, Description, InformationCenter, UpsideDown, AddsValues, RandomPeriod, EntryOrder,
		DisplayOrder, LastRecalcTime, CombinationMatchScales, CombinationGraphType, CombinationStat1ID,
		CombinationStat1ShiftLeftDays, CombinationStat2ID, CombinationStat2ShiftLeftDays, CombinationStat3ID,
		CombinationStat3ShiftLeftDays, CombinationStat4ID, CombinationStat4ShiftLeftDays, IsPrivate, IsActive)
	VALUES (@CompanyID, @PostID, @Abbreviation, @Name, @GraphType, @UnitType, @NumDecPlaces, @NumberPrefix, @Measurement,
		@Period, @SumByCategory, @Category, @Description, @InformationCenter, @UpsideDown, @AddsValues, @RandomPeriod,
		@EntryOrder, @DisplayOrder, @LastRecalcTime, @CombinationMatchScales, @CombinationGraphType, @CombinationStat1ID,
		@CombinationStat1ShiftLeftDays, @CombinationStat2ID, @CombinationStat2ShiftLeftDays, @CombinationStat3ID,
		@CombinationStat3ShiftLeftDays, @CombinationStat4ID, @CombinationStat4ShiftLeftDays, @IsPrivate, @IsActive)
	SET @StatisticID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.StatisticSetLastRecalcTime @RequestingUserID int, @StatisticID int, @LastRecalcTime datetime AS
UPDATE Statistic SET LastRecalcTime = @LastRecalcTime WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.StatListUserCanEnterValuesForByGroup @UserID int, @GroupID int AS
SELECT * FROM Statistic WHERE IsActive = 1 AND StatisticID IN (SELECT StatisticID FROM StatisticGroup
	WHERE GroupID = @GroupID) AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@UserID, NULL))
	ORDER BY EntryOrder, Name
GO
CREATE PROCEDURE dbo.StatListUserCanEnterValuesForByPost @UserID int, @PostID int AS
SELECT * FROM Statistic WHERE IsActive = 1 AND PostID = @PostID
	AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@UserID, NULL)) ORDER BY EntryOrder, Name
GO
CREATE PROCEDURE dbo.StatListUserCanEnterValuesForByReport @UserID int, @ReportID int AS
SELECT * FROM Statistic WHERE IsActive = 1 AND StatisticID IN (SELECT StatisticID FROM StatisticGroup
	WHERE GroupID = @ReportID) AND StatisticID IN (SELECT StatisticID FROM dbo.UserStatistics(@UserID, NULL))
	ORDER BY EntryOrder, Name
GO
CREATE PROCEDURE dbo.StatQuotaResetGet @RequestingUserID int, @StatisticID int AS
SELECT ResetWebQuotas FROM Statistic WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.StatQuotaResetSet @RequestingUserID int, @StatisticID int, @Reset bit AS
UPDATE Statistic SET ResetWebQuotas = @Reset WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.StatValueResetGet @RequestingUserID int, @StatisticID int AS
SELECT ResetWebValues FROM Statistic WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.StatValueResetSet @RequestingUserID int, @StatisticID int, @Reset bit AS
UPDATE Statistic SET ResetWebValues = @Reset WHERE StatisticID = @StatisticID
GO
CREATE PROCEDURE dbo.SyncEndEntrySync @RequestingUserID int, @AccountID int, @SyncTime datetime AS
UPDATE Entry SET IsSynced = 1 WHERE LastUpdateDate < @SyncTime
	AND StatisticID IN (SELECT s.StatisticID FROM Statistic s JOIN Company c ON c.CompanyID = s.CompanyID
	WHERE c.AccountID = @AccountID)
UPDATE Account SET EntrySyncTime = @SyncTime WHERE AccountID = @AccountID
GO
CREATE PROCEDURE dbo.SyncEndQuotaSync @RequestingUserID int, @AccountID int, @SyncTime datetime AS
UPDATE Quota SET IsSynced = 1 WHERE LastUpdateDate < @SyncTime
	AND StatisticID IN (SELECT s.StatisticID FROM Statistic s JOIN Company c ON c.CompanyID = s.CompanyID
	WHERE c.AccountID = @AccountID)
UPDATE Account SET QuotaSyncTime = @SyncTime WHERE AccountID = @AccountID
GO
CREATE PROCEDURE dbo.SyncNeededByAccount @AccountID int, @DateSince datetime AS
SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM [User] WHERE AccountID = @AccountID AND LastUpdateDate > @DateSince
	UNION ALL SELECT 1 FROM Company c WHERE c.AccountID = @AccountID AND (c.LastUpdateDate > @DateSince OR EXISTS (
		SELECT 1 FROM Post WHERE CompanyID = c.CompanyID AND LastUpdateDate > @DateSince
		UNION ALL SELECT 1 FROM Employee WHERE CompanyID = c.CompanyID AND LastUpdateDate > @DateSince
		UNION ALL SELECT 1 FROM [Group] WHERE CompanyID = c.CompanyID AND LastUpdateDate > @DateSince
		UNION ALL SELECT 1 FROM DeletedItem WHERE CompanyID = c.CompanyID AND LastUpdateDate > @DateSince
		UNION ALL SELECT 1 FROM Statistic s WHERE s.CompanyID = c.CompanyID AND (s.LastUpdateDate > @DateSince
			OR EXISTS (SELECT 1 FROM Entry WHERE StatisticID = s.StatisticID AND LastUpdateDate > @DateSince)
			OR EXISTS (SELECT 1 FROM Quota WHERE StatisticID = s.StatisticID
		AND LastUpdateDate > @DateSince))))) THEN 1 ELSE 0 END AS bit)
GO
CREATE PROCEDURE dbo.SystemUserSignIn @LogID int OUTPUT, @AccountName nvarchar(50) = NULL,
	@UserName nvarchar(50) = NULL, @Passphrase nvarchar(50) = NULL, @Software nvarchar(50) = NULL,
	@WindowsUser nvarchar(100) = NULL, @WebSessionID nvarchar(100) = NULL, @Computer nvarchar(50) = NULL,
	@IPAddress nvarchar(50) = NULL AS
-- @LogID is 0 unless the account and user are the active system ones (role 1). The system user
-- is made without a password (CreateMBSSystemUser), so the services' passphrase is not compared.
SET @LogID = 0
DECLARE @UserID int
SELECT @UserID = u.UserID FROM [User] u JOIN Account a ON a.AccountID = u.AccountID
WHERE a.AccountName = @AccountName AND u.UserName = @UserName AND u.IsActive = 1
	AND a.IsActive = 1 AND u.AccountRoleID = 1
IF @UserID IS NULL RETURN
INSERT SiteLog (UserID, AccountName, UserName, Software, WindowsUser, WebSessionID, Computer, IPAddress)
VALUES (@UserID, @AccountName, @UserName, @Software, @WindowsUser, @WebSessionID, @Computer, @IPAddress)
SET @LogID = SCOPE_IDENTITY()
GO
CREATE PROCEDURE dbo.SystemUserSignOut @LogID int, @Reason nvarchar(200) = NULL AS
UPDATE SiteLog SET SignOutTime = GETDATE(), SignOutReason = @Reason WHERE SignOutTime IS NULL AND SiteLogID = @LogID
GO
CREATE PROCEDURE dbo.UserDelete @RequestingUserID int, @UserID int AS
DELETE CompanyUserRole WHERE UserID = @UserID
DELETE UserEmployee WHERE UserID = @UserID
DELETE UserViewSettings WHERE UserID = @UserID
DELETE [User] WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.UserDeleteViewSettings @UserID int AS
DELETE UserViewSettings WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.UserEmployeeDeleteByUserID @RequestingUserID int, @UserID int AS
DELETE UserEmployee WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.UserEmployeeDeleteByUserIDCompanyID @RequestingUserID int, @UserID int, @CompanyID int AS
DELETE UserEmployee WHERE UserID = @UserID AND CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.UserEmployeeGetForCompany @RequestingUserID int, @CompanyID int AS
SELECT u.*, ue.CompanyID, ue.EmployeeID FROM UserEmployee ue JOIN [User] u ON u.UserID = ue.UserID
	WHERE ue.CompanyID = @CompanyID
GO
CREATE PROCEDURE dbo.UserEmployeeSet @RequestingUserID int, @UserID int, @CompanyID int, @EmployeeID int AS
UPDATE UserEmployee SET EmployeeID = @EmployeeID, UserName = (SELECT UserName FROM [User] WHERE UserID = @UserID)
WHERE UserID = @UserID AND CompanyID = @CompanyID
IF @@ROWCOUNT = 0
BEGIN
	INSERT UserEmployee (UserID, CompanyID, EmployeeID, UserName)
	VALUES (@UserID, @CompanyID, @EmployeeID, (SELECT UserName FROM [User] WHERE UserID = @UserID))
END
GO
CREATE PROCEDURE dbo.UserGet @RequestingUserID int, @UserID int AS
SELECT * FROM [User] WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.UserGetActiveCountByAccountID @RequestingUserID int, @AccountID int AS
SELECT COUNT(*) FROM [User] WHERE AccountID = @AccountID AND IsActive = 1
GO
CREATE PROCEDURE dbo.UserGetActivePostCount @RequestingUserID int, @UserID int AS
SELECT COUNT(*) FROM dbo.UserPosts(@UserID, NULL) u JOIN Post p ON p.PostID = u.PostID WHERE p.IsActive = 1
GO
CREATE PROCEDURE dbo.UserGetByEmployee @RequestingUserID int, @EmployeeID int AS
SELECT * FROM [User] WHERE UserID IN (SELECT UserID FROM UserEmployee WHERE EmployeeID = @EmployeeID)
GO
CREATE PROCEDURE dbo.UserGetByLogID @LogID int AS
SELECT * FROM [User] WHERE UserID = (SELECT UserID FROM SiteLog WHERE SiteLogID = @LogID)
GO
CREATE PROCEDURE dbo.UserGetByName @RequestingUserID int, @AccountName nvarchar(50), @UserName nvarchar(50) AS
SELECT u.* FROM [User] u JOIN Account a ON a.AccountID = u.AccountID WHERE a.AccountName = @AccountName
	AND u.UserName = @UserName
GO
CREATE PROCEDURE dbo.UserGetExternalList @RequestingUserID int, @AccountID int AS
-- Users of other accounts that have a role in a company of this one.
SELECT * FROM [User] WHERE AccountID <> @AccountID AND UserID IN
	(SELECT r.UserID FROM CompanyUserRole r JOIN Company c ON c.CompanyID = r.CompanyID WHERE c.AccountID = @AccountID)
		ORDER BY UserName
GO
CREATE PROCEDURE dbo.UserGetID @UserName nvarchar(50) = NULL AS
SELECT UserID FROM [User] WHERE UserName = @UserName
GO
CREATE PROCEDURE dbo.UserGetList @RequestingUserID int AS
SELECT * FROM [User] WHERE AccountID = (SELECT AccountID FROM [User] WHERE UserID = @RequestingUserID) ORDER BY UserName
GO
CREATE PROCEDURE dbo.UserGetListByAccountID @RequestingUserID int, @AccountID int, @ShowFilter int AS
-- @ShowFilter 0 disabled, 1 enabled, 2 all.
SELECT * FROM [User] WHERE AccountID = @AccountID AND (@ShowFilter = 2 OR IsActive = @ShowFilter) ORDER BY UserName
GO
CREATE PROCEDURE dbo.UserGetListByAccountIDNamesOnly @RequestingUserID int, @AccountID int, @ShowFilter int AS
SELECT UserID, AccountID, UserName FROM [User] WHERE AccountID = @AccountID AND (@ShowFilter = 2
	OR IsActive = @ShowFilter) ORDER BY UserName
GO
CREATE PROCEDURE dbo.UserGetListByAccountIDRoleID @RequestingUserID int, @AccountID int, @RoleID int AS
-- One row set that fills the user and role tables alike.
SELECT u.*, r.CompanyID, r.RoleID FROM [User] u JOIN CompanyUserRole r ON r.UserID = u.UserID
	JOIN Company c ON c.CompanyID = r.CompanyID
WHERE c.AccountID = @AccountID AND r.RoleID = @RoleID ORDER BY u.UserName
GO
CREATE PROCEDURE dbo.UserGetListHasRoleInCompany @RequestingUserID int, @CompanyID int AS
SELECT * FROM [User] WHERE UserID IN (SELECT UserID FROM CompanyUserRole WHERE CompanyID = @CompanyID) ORDER BY UserName
GO
CREATE PROCEDURE dbo.UserGetPostsInCompanyCount @RequestingUserID int, @UserID int, @CompanyID int AS
SELECT COUNT(*) FROM dbo.UserPosts(@UserID, @CompanyID)
GO
CREATE PROCEDURE dbo.UserGetViewSettings @UserID int AS
SELECT * FROM UserViewSettings WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.UserHasRelationships @RequestingUserID int, @TargetUserID int AS
SELECT CASE WHEN EXISTS (SELECT 1 FROM UserEmployee
	WHERE UserID = @TargetUserID UNION ALL SELECT 1 FROM CompanyUserRole WHERE UserID = @TargetUserID
	UNION ALL SELECT 1 FROM Note WHERE UserID = @TargetUserID UNION ALL SELECT 1 FROM [Group]
		WHERE OwningUserID = @TargetUserID) THEN 1 ELSE 0 END
GO
CREATE PROCEDURE dbo.UserInactivate @RequestingUserID int, @UserID int AS
UPDATE [User] SET IsActive = 0, IsSynced = 0, LastUpdateDate = GETUTCDATE() WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.UserIsOnPostFromApp @RequestingUserID int, @UserID int, @PostID int AS
SELECT CASE WHEN @PostID IN (SELECT PostID FROM dbo.UserPosts(@UserID, NULL)) THEN 1 ELSE 0 END
GO
CREATE PROCEDURE dbo.UserResetPassword @RequestingUserID int, @UserID int, @Pwd nvarchar(50) = NULL AS
UPDATE [User] SET Pwd = @Pwd, IsSynced = 0, LastUpdateDate = GETUTCDATE() WHERE UserID = @UserID
GO
CREATE PROCEDURE dbo.UserRightsForObject @RequestingUserID int, @ObjectID int, @ObjectType int,
	@AccessRights nvarchar(300) OUTPUT AS
-- @ObjectType 0 is a statistic. Admins of its company hold every right; whoever works with it
-- (dbo.UserStatistics) may view it, enter values and quotas and keep its notes and conditions.
DECLARE @Admin nvarchar(5) = N'false', @Work nvarchar(5) = N'false'
IF @ObjectType = 0
BEGIN
	IF (SELECT dbo.UserRole(@RequestingUserID, CompanyID) FROM Statistic WHERE StatisticID = @ObjectID) IN (1, 2,
		3) SET @Admin = N'true'
	IF EXISTS (SELECT 1 FROM dbo.UserStatistics(@RequestingUserID, NULL) WHERE StatisticID = @ObjectID) SET @Work = N'true'
END
SET @AccessRights = N'Create:' + @Admin + N',View:' + @Work + N',Edit:' + @Admin + N',Delete:' + @Admin + N',TakeOwnership:' + @Admin
	+ N',ValueEntry:' + @Work + N',QuotaChange:' + @Work + N',CreateCondition:' + @Work + N',EditCondition:' + @Work
	+ N',CreateNote:' + @Work + N',ViewNote:' + @Work + N',EditNote:' + @Work + N',DeleteNote:' + @Admin
GO
CREATE PROCEDURE dbo.UserSet2 @RequestingUserID int, @UserID int OUTPUT, @AccountID int, @UserName nvarchar(50) = NULL,
	@LanguageID int, @AccountRole int, @ViewsPrivateStats bit, @IsActive bit, @Email nvarchar(60) = NULL AS
UPDATE [User] SET AccountID = @AccountID, UserName = @UserName, LanguageID = @LanguageID, AccountRoleID = @AccountRole,
	ViewsPrivateStats = @ViewsPrivateStats, IsActive = @IsActive, Email = @Email, IsSynced = 0, LastUpdateDate = GETUTCDATE()
WHERE UserID = @UserID
IF @@ROWCOUNT = 0
BEGIN
	INSERT [User] (AccountID, UserName, LanguageID, AccountRoleID, ViewsPrivateStats, IsActive, Email)
	VALUES (@AccountID, @UserName, @LanguageID, @AccountRole, @ViewsPrivateStats, @IsActive, @Email)
	SET @UserID = SCOPE_IDENTITY()
END
GO
CREATE PROCEDURE dbo.UserSetViewSettings @UserID int, @ViewName nvarchar(100) = NULL, @SettingName nvarchar(100) = NULL,
	@Setting nvarchar(4000) = NULL AS
UPDATE UserViewSettings SET Setting = @Setting
WHERE UserID = @UserID AND ViewName = @ViewName AND SettingName = @SettingName
IF @@ROWCOUNT = 0
BEGIN
	INSERT UserViewSettings (UserID, ViewName, SettingName, Setting)
	VALUES (@UserID, @ViewName, @SettingName, @Setting)
END
GO
CREATE PROCEDURE dbo.UserSignIn @LogID int OUTPUT, @AccountName nvarchar(50) = NULL, @UserName nvarchar(50) = NULL,
	@Passphrase nvarchar(50) = NULL, @Software nvarchar(50) = NULL, @WindowsUser nvarchar(100) = NULL,
	@WebSessionID nvarchar(100) = NULL, @Computer nvarchar(50) = NULL, @IPAddress nvarchar(50) = NULL,
	@MaxNumOfSignIns int, @AutoSignOut bit AS
-- @LogID is 0 for an unknown user or a wrong passphrase, and -1 when the user already has
-- @MaxNumOfSignIns open sessions of this software (with @AutoSignOut those are closed first).
SET @LogID = 0
DECLARE @UserID int
SELECT @UserID = u.UserID FROM [User] u JOIN Account a ON a.AccountID = u.AccountID
WHERE a.AccountName = @AccountName AND u.UserName = @UserName AND u.Pwd = @Passphrase AND u.IsActive = 1
	AND a.IsActive = 1
IF @UserID IS NULL RETURN
IF @AutoSignOut = 1
	UPDATE SiteLog SET SignOutTime = GETDATE(), SignOutReason = N'Signed in again' WHERE UserID = @UserID
		AND Software = @Software AND SignOutTime IS NULL
IF (SELECT COUNT(*) FROM SiteLog WHERE UserID = @UserID AND Software = @Software
	AND SignOutTime IS NULL) >= @MaxNumOfSignIns
BEGIN
	SET @LogID = -1
	RETURN
END
INSERT SiteLog (UserID, AccountName, UserName, Software, WindowsUser, WebSessionID, Computer, IPAddress, AutoSignOut)
VALUES (@UserID, @AccountName, @UserName, @Software, @WindowsUser, @WebSessionID, @Computer, @IPAddress, @AutoSignOut)
SET @LogID = SCOPE_IDENTITY()
GO
CREATE PROCEDURE dbo.UserSignOut @LogID int, @Reason nvarchar(200) = NULL AS
UPDATE SiteLog SET SignOutTime = GETDATE(), SignOutReason = @Reason WHERE SignOutTime IS NULL AND SiteLogID = @LogID
GO
CREATE PROCEDURE dbo.UserSignOutByAccountUserName @AccountName nvarchar(50) = NULL, @UserName nvarchar(50) = NULL,
	@Software nvarchar(50) = NULL, @Reason nvarchar(200) = NULL AS
UPDATE SiteLog SET SignOutTime = GETDATE(), SignOutReason = @Reason WHERE SignOutTime IS NULL
	AND AccountName = @AccountName AND UserName = @UserName AND Software = @Software
GO
CREATE PROCEDURE dbo.UserSignOutByUserID @UserID int, @Software nvarchar(50) = NULL, @Reason nvarchar(200) = NULL AS
UPDATE SiteLog SET SignOutTime = GETDATE(), SignOutReason = @Reason WHERE SignOutTime IS NULL AND UserID = @UserID
	AND Software = @Software
GO

--------------------------------------------------------------------------------------------------
-- Procedures the 3520, 3526 and 3530 upgrade steps define (3535 drops DeletedItem_SetSynced and
-- DeletedItem_GetItemsNotSynced, so they are not made)
--------------------------------------------------------------------------------------------------
CREATE PROCEDURE [UserEmployee_GetForCompany] (@Company int) AS SELECT UserEmployee.* FROM UserEmployee INNER JOIN Employees ON UserEmployee.EmployeeID = Employees.ID WHERE Employees.Company = @Company
GO
CREATE PROCEDURE [Conditions_LoadForSyncByCompany] (@Company int) AS SELECT Conditions.* FROM Conditions INNER JOIN TargetLeads ON TargetLeads.ID = Conditions.TargetLeadID INNER JOIN Employees ON TargetLeads.EmployeeID = Employees.ID WHERE Employees.Company = @Company
GO
CREATE PROCEDURE [BattlePlans_LoadForSyncByCompany] (@Company int) AS SELECT BattlePlans.* FROM BattlePlans INNER JOIN TargetLeads ON TargetLeads.ID = BattlePlans.TargetLeadID INNER JOIN Employees ON TargetLeads.EmployeeID = Employees.ID WHERE Employees.Company = @Company
GO
CREATE PROCEDURE [Account_DeactivateForWeb] (@UserName varchar(255)) AS BEGIN DECLARE @EmployeeID int SELECT @EmployeeID = EmployeeID FROM UserEmployee WHERE UserName = @UserName UPDATE Account SET enabled = 0 WHERE Owner = @EmployeeID END
GO
CREATE PROCEDURE [CalculationQueueStatistic_Set](@queue_id int,@targetLeadId int,@profitabilityPlanId int,@weekType smallint,@zoneTypeId int,@beforeTotalAmount money,@afterTotalAmount money,@plannedChange money,@unplannedChange money,@factoredInChange money) AS BEGIN INSERT [CalculationQueueStatistic] ([queue_id],[targetLeadId],[profitabilityPlanId],[weekType],[zoneTypeId],[beforeTotalAmount],[afterTotalAmount],[plannedChange],[unplannedChange],[factoredInChange])VALUES (@queue_id,@targetLeadId,@profitabilityPlanId,@weekType,@zoneTypeId,@beforeTotalAmount,@afterTotalAmount,@plannedChange,@unplannedChange,@factoredInChange)END;
GO
CREATE PROCEDURE [CalculationQueueStatistic_GetListByQueueID](@queueId int) AS BEGIN SELECT [queue_id],[targetLeadId],[profitabilityPlanId],[weekType],[zoneTypeId],[beforeTotalAmount],[afterTotalAmount],[plannedChange],[unplannedChange],[factoredInChange],[sequence] FROM [CalculationQueueStatistic] WHERE queue_id = @queueId END;
GO
CREATE PROCEDURE [Note_Set](@ID int,@employeeId int,@targetId int,@text nvarchar(4000),@date datetime,@attach smallint,@UID uniqueidentifier,@dateModified datetime,@companyID int,@version int,@dateProcessed datetime,@sourceID uniqueidentifier) AS DECLARE @intErrorCode int BEGIN INSERT Note ([EmployeeID],[TargetID],[Text],[Date],[Attach],[UID],[DateModified],[Company],[Version],[DateProcessed],[SourceUID] ) VALUES (@EmployeeId,@TargetId,@Text,@Date,@Attach,@UID,@DateModified,@CompanyID,@Version,@DateProcessed,@SourceID); SELECT @intErrorCode = @@ERROR IF (@intErrorCode <> 0) GOTO PROBLEM; IF @@TRANCOUNT > 0 COMMIT TRANSACTION RETURN; PROBLEM: IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION END
GO

-- The grants of those steps, and execute rights on the rest for the programs' user.
GRANT EXEC ON [UserEmployee_GetForCompany] TO MyHomePage;
GRANT EXEC ON [Conditions_LoadForSyncByCompany] TO MyHomePage;
GRANT EXEC ON [BattlePlans_LoadForSyncByCompany] TO MyHomePage;
GRANT EXEC ON [Account_DeactivateForWeb] TO MyHomePage;
GRANT EXEC ON [CalculationQueueStatistic_Set] TO MyHomePage;
GRANT EXEC ON [CalculationQueueStatistic_GetListByQueueID] TO MyHomePage;
GRANT EXEC ON [Note_Set] TO MyHomePage;
GRANT EXECUTE TO MyHomePage
GO
INSERT MBSDBVersion (Version) VALUES (N'3535')
GO
