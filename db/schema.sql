-- N25 school office: tables of the jobs, in SQL Server's own dialect.
-- Column names are spelt as the code spells them; every key is an int identity.

-- school years (002 N25_Year, 004 JalbeLio.N25_Basic_Year)
CREATE TABLE N25_Basic_Year (
    YeaId int IDENTITY(1,1) PRIMARY KEY,
    YeaName nvarchar(50) NULL,
    YeaIsLock int NOT NULL DEFAULT 0,
    YeaSort int NOT NULL DEFAULT 0,
    YeaDate datetime NOT NULL DEFAULT getdate()
)
GO

-- terms of a school year; TerNow=1 marks the current term (quanxian.get_terid)
CREATE TABLE N25_Basic_Term (
    TerId int IDENTITY(1,1) PRIMARY KEY,
    TerYeaId int NOT NULL DEFAULT 0,
    TerName nvarchar(50) NULL,
    TerIsLock int NOT NULL DEFAULT 0,
    TerSort int NOT NULL DEFAULT 0,
    TerNow int NOT NULL DEFAULT 0,
    TerDate datetime NOT NULL DEFAULT getdate()
)
GO

CREATE TABLE N25_Basic_Grade (
    GraId int IDENTITY(1,1) PRIMARY KEY,
    GraName nvarchar(50) NULL,
    GraSort int NOT NULL DEFAULT 0,
    GraDate datetime NOT NULL DEFAULT getdate()
)
GO

-- classes of a grade
CREATE TABLE N25_Basic_Class (
    ClaId int IDENTITY(1,1) PRIMARY KEY,
    ClaGraId int NOT NULL DEFAULT 0,
    ClaName nvarchar(50) NULL,
    ClaCode nvarchar(50) NULL,
    ClaSort int NOT NULL DEFAULT 0,
    ClaDate datetime NOT NULL DEFAULT getdate()
)
GO

CREATE TABLE N25_Basic_Department (
    DepId int IDENTITY(1,1) PRIMARY KEY,
    DepName nvarchar(100) NULL,
    DepSort int NOT NULL DEFAULT 0,
    DepDate datetime NOT NULL DEFAULT getdate()
)
GO

-- teachers and their accounts: TeaItemNO is the login name, Teapwd the plain-text password;
-- Tea_type 1 = full rights (login user type "1"), 0 = rights from N25_User_Manage (user type "2")
CREATE TABLE N25_Teachar_Basic (
    TeaId int IDENTITY(1,1) PRIMARY KEY,
    TeaName nvarchar(50) NULL,
    Teapwd nvarchar(50) NULL,
    TeaItemNO nvarchar(50) NULL,
    TeaEmail nvarchar(100) NULL,
    Tea_type int NOT NULL DEFAULT 0,
    Tea_Dep int NOT NULL DEFAULT 0
)
GO

-- award types
CREATE TABLE N25_Type (
    Lid int IDENTITY(1,1) PRIMARY KEY,
    LB_Name nvarchar(100) NULL,
    LB_Date datetime NOT NULL DEFAULT getdate()
)
GO

-- award levels
CREATE TABLE N25_JiBie (
    Jid int IDENTITY(1,1) PRIMARY KEY,
    JB_Name nvarchar(100) NULL,
    JB_Date datetime NOT NULL DEFAULT getdate()
)
GO

-- award grades
CREATE TABLE N25_DengJi (
    Did int IDENTITY(1,1) PRIMARY KEY,
    DJ_Name nvarchar(100) NULL,
    DJ_Date datetime NOT NULL DEFAULT getdate()
)
GO

-- award register; HJ_Check 1 = audited, HJ_date = when entered, HJ_Terid = term current at entry
CREATE TABLE N25_HuoJiang (
    HJ_id int IDENTITY(1,1) PRIMARY KEY,
    HJ_Teaid int NOT NULL DEFAULT 0,
    HJ_Dep int NOT NULL DEFAULT 0,
    HJ_Name nvarchar(200) NULL,
    HJ_from nvarchar(200) NULL,
    HJ_Typeid int NOT NULL DEFAULT 0,
    HJ_JBid int NOT NULL DEFAULT 0,
    HJ_DJid int NOT NULL DEFAULT 0,
    HJ_Time datetime NULL,
    HJ_BK nvarchar(max),
    HJ_Check int NOT NULL DEFAULT 0,
    HJ_date datetime NOT NULL DEFAULT getdate(),
    HJ_Terid int NOT NULL DEFAULT 0
)
GO

-- menu and rights tree: menu groups (menuParentID 0), screens (parent = group; page = file name
-- matched by quanxian.start_index1), guarded controls (parent = screen; menubutton = control id)
CREATE TABLE quanxian (
    menuID int IDENTITY(1,1) PRIMARY KEY,
    menuName nvarchar(50) NULL,
    menuParentID int NOT NULL DEFAULT 0,
    menuUrl nvarchar(200) NULL,
    men_title nvarchar(50) NULL,
    page nvarchar(100) NULL,
    menubutton nvarchar(50) NULL
)
GO

-- rights of a Tea_type 0 teacher: one row per granted screen or control
-- (user_mainid = group, user_partid = screen, user_page = control, or the screen itself)
CREATE TABLE N25_User_Manage (
    user_manageid int IDENTITY(1,1) PRIMARY KEY,
    user_teaid int NOT NULL DEFAULT 0,
    user_mainid int NOT NULL DEFAULT 0,
    user_partid int NOT NULL DEFAULT 0,
    user_page int NOT NULL DEFAULT 0,
    user_action nvarchar(50) NULL
)
GO
