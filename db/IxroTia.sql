-- IxroTia database (SQL Server). Create an empty database IxroTia and run this script in it.

CREATE TABLE sTerminal (
    TerminalNum int PRIMARY KEY,
    TerminalName nvarchar(50),
    tComID nvarchar(50),
    PortNum int,
    ListenPortNum int,
    BaudRate nvarchar(20) DEFAULT '9600,n,8,1',
    InterLock int DEFAULT 0,
    WarnTime int DEFAULT 0,
    DssMode int DEFAULT 0,
    RelayMode int DEFAULT 0,
    DoorLockDivide bit DEFAULT 0,
    SuperPwdEnabled bit DEFAULT 0
)

CREATE TABLE sDoor (
    TerminalNum int,
    DoorNum int,
    DoorName nvarchar(50),
    PRIMARY KEY (TerminalNum, DoorNum)
)

CREATE TABLE sReader (
    TerminalNum int,
    ReaderNum nvarchar(10),
    ReaderName nvarchar(50),
    PRIMARY KEY (TerminalNum, ReaderNum)
)

CREATE TABLE sDepartment (
    DepartmentID nvarchar(50) PRIMARY KEY,
    DepartmentName nvarchar(50),
    ParentID nvarchar(50)
)

CREATE TABLE sEmployee (
    Account int IDENTITY(1,1) PRIMARY KEY,
    EmployeeID nvarchar(20),
    EmployeeName nvarchar(50),
    DepartmentID nvarchar(50),
    CardID nvarchar(20),
    CardType int DEFAULT 0,
    Status nvarchar(1) DEFAULT 'N',
    Remark nvarchar(200),
    Photo image
)

CREATE TABLE mCardType (
    ID int PRIMARY KEY,
    CardType nvarchar(50)
)

CREATE TABLE mWarrant (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Account int,
    CardID nvarchar(50),
    TerminalNum int,
    DoorNum int,
    TimeNum int,
    Warrant int,
    dFlag bit,
    FirstCard bit
)

CREATE TABLE sGroup (
    GroupID int IDENTITY(1,1) PRIMARY KEY,
    GroupName nvarchar(50),
    GroupMember nvarchar(4000)
)

CREATE TABLE mData (
    CardID nvarchar(20),
    sDateTime datetime,
    rDateTime datetime,
    TerminalNum int,
    DoorNum int,
    ReaderNum int,
    OperaResult nvarchar(50),
    OperaCode int,
    Account int
)

CREATE TABLE sVersion (
    xVer nvarchar(20),
    xRemark nvarchar(50),
    xEnabled int
)

CREATE TABLE sSystemPara (
    AutoReceiveTime1 nvarchar(10),
    AutoReceiveTime2 nvarchar(10),
    AutoExitSystem bit,
    AutoReceiveOffsetTime int
)

CREATE TABLE sSignCardDevice (
    SignType int,
    ComPort int,
    BaudRate int
)

CREATE TABLE sTimeArea (
    ID int PRIMARY KEY,
    TimeNum int,
    Holiday int,
    Week1 int,
    Week2 int,
    Week3 int,
    Week4 int,
    Week5 int,
    Week6 int,
    Week7 int,
    sTime1 datetime,
    eTime1 datetime,
    sTime2 datetime,
    eTime2 datetime,
    sTime3 datetime,
    eTime3 datetime,
    sTime4 datetime,
    eTime4 datetime,
    sTime5 datetime,
    eTime5 datetime,
    sTime6 datetime,
    eTime6 datetime,
    sTime7 datetime,
    eTime7 datetime
)

CREATE TABLE sHoliday (
    ID int PRIMARY KEY,
    StartDate datetime,
    EndDate datetime
)

CREATE TABLE mDoorOftenStatus (
    ID int PRIMARY KEY,
    DoorNumCmb int,
    OftenTime int,
    WeekHoliday int
)

CREATE TABLE sOperator (
    OperaName nvarchar(50) PRIMARY KEY,
    OperaPwd nvarchar(50),
    OperaRole int
)
GO

-- Direct permissions: one row per person's card on a controller door.
CREATE VIEW vWarrant AS
SELECT mWarrant.ID, mWarrant.Account, mWarrant.CardID, sEmployee.EmployeeID, sEmployee.EmployeeName,
       sEmployee.DepartmentID, sDepartment.DepartmentName, mWarrant.TerminalNum, sTerminal.TerminalName,
       mWarrant.DoorNum, sDoor.DoorName, mWarrant.TimeNum, mWarrant.Warrant, mWarrant.dFlag, mWarrant.FirstCard
FROM mWarrant
INNER JOIN sEmployee ON mWarrant.Account = sEmployee.Account
LEFT JOIN sDepartment ON sEmployee.DepartmentID = sDepartment.DepartmentID
LEFT JOIN sTerminal ON mWarrant.TerminalNum = sTerminal.TerminalNum
LEFT JOIN sDoor ON mWarrant.TerminalNum = sDoor.TerminalNum AND mWarrant.DoorNum = sDoor.DoorNum
GO

-- Group permissions: mWarrant rows with Account 0 whose CardID is a group name; CardID here is the GroupID.
CREATE VIEW vGroupWarrant AS
SELECT mWarrant.ID, sGroup.GroupID AS CardID, sGroup.GroupName, sGroup.GroupMember, mWarrant.TerminalNum,
       sTerminal.TerminalName, mWarrant.DoorNum, sDoor.DoorName, mWarrant.TimeNum, mWarrant.Warrant,
       mWarrant.dFlag, mWarrant.FirstCard
FROM mWarrant
INNER JOIN sGroup ON mWarrant.CardID = sGroup.GroupName
LEFT JOIN sTerminal ON mWarrant.TerminalNum = sTerminal.TerminalNum
LEFT JOIN sDoor ON mWarrant.TerminalNum = sDoor.TerminalNum AND mWarrant.DoorNum = sDoor.DoorNum
WHERE mWarrant.Account = 0
GO

CREATE FUNCTION dbo.cstr(@Value sql_variant) RETURNS nvarchar(4000) AS
BEGIN
    RETURN CONVERT(nvarchar(4000), @Value)
END
GO

CREATE FUNCTION dbo.cdate(@Value nvarchar(50)) RETURNS datetime AS
BEGIN
    RETURN CONVERT(datetime, @Value, 120)
END
GO

INSERT INTO sOperator(OperaName, OperaPwd, OperaRole) VALUES('admin', 'admin', 0)
GO
