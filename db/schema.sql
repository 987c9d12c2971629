-- =====================================================================================
-- db/schema.sql -- the PRIRONOR shop and content site's database, in T-SQL
--
-- The code (PRIRONOR.Web, PRIRONOR.DBUtility, PRIRONOR.TemplateAction,
-- PRIRONOR.DAL) talks to Microsoft SQL Server, but its schema and stored procedures
-- were never shipped. This file rebuilds them from what the code reads and writes:
--   1. tables (column types as the readers expect them: bit where the code casts to
--      bool, bigint where it casts to long, int where it casts to int or int.Parse()s),
--   2. read-only views (MT_Proclass, sysmcartBody, sysmtbang, systemcartuse, syswebconfig),
--   3. stored procedures, written from their callers,
--   4. the rows the site needs to start and be used (site settings, administrator
--      admin / admin888, channels, default template scheme and templates, member grade,
--      payment methods, ...).
-- Run it on an empty database with a Chinese, case-insensitive collation
-- (Chinese_PRC_CI_AS): the code names tables and columns in more than one case and
-- writes Chinese text in plain '...' literals and VarChar parameters.
-- Statements and batches are separated by lines holding only GO.
-- =====================================================================================

-- -------------------------------------------------------------------------------------
-- 1. Tables
-- -------------------------------------------------------------------------------------

-- Site settings. The code uses the row id=1 (sp_Config_Select, "where id=1").
CREATE TABLE MT_Config (
    id              int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    webName         nvarchar(50)  NOT NULL DEFAULT '',
    webUrl          nvarchar(100) NOT NULL DEFAULT '',
    webInstallDir   nvarchar(50)  NOT NULL DEFAULT '/',
    webAdminName    nvarchar(50)  NOT NULL DEFAULT '',
    webAdminEmail   nvarchar(50)  NOT NULL DEFAULT '',
    companyName     nvarchar(100) NOT NULL DEFAULT '',
    companyTel      nvarchar(100) NOT NULL DEFAULT '',
    companyAddr     nvarchar(100) NOT NULL DEFAULT '',
    companyPost     nvarchar(20)  NOT NULL DEFAULT '',
    companyBankNo   nvarchar(50)  NOT NULL DEFAULT '',
    companyBankName nvarchar(100) NOT NULL DEFAULT '',
    webCopyRight    ntext         NOT NULL DEFAULT '',
    webOpen         int           NOT NULL DEFAULT 1,
    webCloseDes     ntext         NOT NULL DEFAULT '',
    companyFax      nvarchar(200) NOT NULL DEFAULT '',
    QQ              nvarchar(200) NOT NULL DEFAULT '',
    moneyper        int           NOT NULL DEFAULT 10,
    emailsmtp       nvarchar(50)  NOT NULL DEFAULT '',
    emailpwd        nvarchar(50)  NOT NULL DEFAULT '',
    score           ntext         NOT NULL DEFAULT '',
    userReg         ntext         NOT NULL DEFAULT '',
    paycontent      ntext         NOT NULL DEFAULT ''
)
GO

-- Administrators. ID must stay the FIRST column: Adminstrator.Login runs
-- "select * from MT_admin where ..." through ExecuteScalar and casts the result to int.
-- Password holds the upper-case MD5 hex of the password
-- (FormsAuthentication.HashPasswordForStoringInConfigFile(pw, "md5")).
CREATE TABLE MT_admin (
    ID              int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    username        nvarchar(30)  NOT NULL,
    realName        nvarchar(30)  NULL,
    Sex             int           NOT NULL DEFAULT 1,
    Password        nvarchar(100) NOT NULL,
    lastLoginIP     nvarchar(100) NULL,
    lastLoginTime   datetime      NULL,
    isOnline        bit           NOT NULL DEFAULT 0,
    isManyUserLogin bit           NOT NULL DEFAULT 1,
    roleList        nvarchar(1000) NOT NULL DEFAULT '',
    CX_Stat         int           NOT NULL DEFAULT 0
)
GO

CREATE TABLE MT_loginLog (
    ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    userName     nvarchar(50)  NULL,
    loginIP      nvarchar(50)  NULL,
    loginInTime  datetime      NULL DEFAULT getdate(),
    loginOutTime datetime      NULL,
    loginResult  nvarchar(50)  NULL,
    tryPWD       nvarchar(100) NULL,
    operate      nvarchar(200) NULL
)
GO

-- Information channels; some ids are fixed in the code (seed rows below).
CREATE TABLE MT_InforChannel (
    MT_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MT_Name    nvarchar(50)  NOT NULL DEFAULT '',
    MT_DirName nvarchar(50)  NOT NULL DEFAULT '',
    Type       int           NOT NULL DEFAULT 0,
    bz         nvarchar(50)  NOT NULL DEFAULT '',
    IsUse      int           NOT NULL DEFAULT 1,
    CusCol1    nvarchar(50)  NOT NULL DEFAULT '自定义类型1',
    CusCol2    nvarchar(50)  NOT NULL DEFAULT '自定义类型2',
    CusCol3    nvarchar(50)  NOT NULL DEFAULT '自定义类型3'
)
GO

CREATE TABLE MT_ChannelTemplates (
    MT_ID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ChannelID int      NOT NULL DEFAULT 0,
    type      int      NOT NULL DEFAULT 1,
    Content   ntext    NULL,
    IsUse     int      NOT NULL DEFAULT 0
)
GO

-- The category tree of every channel. Class_Path is the '|'-separated list of ids from
-- the root down to the class itself (root "7", child "7|12"); Class_Depth is 1 for a
-- root; Class_Order sorts the whole table in tree (pre-)order.
-- Column order: Class_ID, Class_Name, Parent_ID, ... (read by ordinal 0 and 1).
CREATE TABLE Class (
    Class_ID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Class_Name   nvarchar(50)   NOT NULL DEFAULT '',
    Parent_ID    int            NOT NULL DEFAULT 0,
    Class_Path   nvarchar(500)  NOT NULL DEFAULT '',
    Class_Depth  int            NOT NULL DEFAULT 1,
    Class_Order  int            NOT NULL DEFAULT 0,
    Class_Des    nvarchar(1000) NULL,
    Channel_ID   int            NOT NULL DEFAULT 0,
    mt_order     int            NOT NULL DEFAULT 0,
    Class_typeid int            NOT NULL DEFAULT 0
)
GO

CREATE TABLE MT_Article (
    articleID    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    channelID    int           NOT NULL DEFAULT 0,
    classID      int           NOT NULL DEFAULT 0,
    title        nvarchar(100) NOT NULL DEFAULT '',
    subTitle     nvarchar(100) NULL,
    author       nvarchar(50)  NULL,
    copyFrom     nvarchar(50)  NULL,
    linkUrl      nvarchar(100) NULL,
    inputer      nvarchar(50)  NULL,
    cusCol1      nvarchar(50)  NULL,
    keyWord      nvarchar(200) NULL,
    hits         int           NOT NULL DEFAULT 0,
    articleInstr ntext         NULL,
    createTime   datetime      NOT NULL DEFAULT getdate(),
    updateTime   datetime      NOT NULL DEFAULT getdate(),
    onTop        bit           NOT NULL DEFAULT 0,
    elite        bit           NOT NULL DEFAULT 0,
    content      ntext         NULL,
    isPic        bit           NOT NULL DEFAULT 0,
    cusCol2      nvarchar(50)  NULL,
    cusCol3      nvarchar(50)  NULL,
    stateNow     smallint      NOT NULL DEFAULT 0,
    picPath      nvarchar(100) NOT NULL DEFAULT ''
)
GO

CREATE TABLE MT_Link (
    MT_LinkID    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MT_Http      nvarchar(200) NULL,
    MT_WebName   nvarchar(100) NULL,
    MT_ZhanZhang nvarchar(50)  NULL,
    MT_Type      int           NOT NULL DEFAULT 0,
    MT_Order     int           NOT NULL DEFAULT 0,
    MT_Pic       nvarchar(200) NULL
)
GO

-- Trade classes ("select *" read by ordinal: [0] id, [1] name).
CREATE TABLE MT_TradeClass (
    Class_ID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Class_Name nvarchar(50) NOT NULL DEFAULT ''
)
GO

CREATE TABLE MT_TradeClass_Sec (
    Sec_Class_ID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Class_Name     nvarchar(50) NOT NULL DEFAULT '',
    Class_ParentID int          NULL
)
GO

CREATE TABLE MT_about (
    id        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    aboutname nvarchar(50) NOT NULL DEFAULT '',
    aboutdes  ntext        NULL,
    classID   int          NOT NULL DEFAULT 0
)
GO

CREATE TABLE MT_Notice (
    MT_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MT_Title   nvarchar(50) NOT NULL DEFAULT '',
    MT_Content ntext        NULL,
    MT_Date    datetime     NOT NULL DEFAULT getdate()
)
GO

-- Template schemes; TP_ID is read with (int) casts.
CREATE TABLE MT_TemplateProgramme (
    TP_ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TP_Name      nvarchar(50) NOT NULL DEFAULT '',
    TP_Des       nvarchar(50) NULL,
    TP_IsDefault int          NOT NULL DEFAULT 0
)
GO

-- Templates. Column order matters ("select *" read by ordinal [1]..[6]).
CREATE TABLE MT_Templates (
    Mo_ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Mo_Name      nvarchar(50) NOT NULL DEFAULT '',
    Mo_Tp        int          NOT NULL DEFAULT 1,
    Mo_Channel   int          NOT NULL DEFAULT 0,
    Mo_Type      int          NOT NULL DEFAULT 0,
    Mo_Content   ntext        NULL,
    Mo_IsDefault int          NOT NULL DEFAULT 0,
    Mo_StyleName nvarchar(50) NULL
)
GO

-- Dynamic pages; DynamicPage_Date is read as column 4.
CREATE TABLE MT_DynamicPage (
    DynamicPage_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DynamicPage_Name    nvarchar(50)  NOT NULL DEFAULT '',
    DynamicPage_Text    ntext         NULL,
    DynamicPage_Content ntext         NULL,
    DynamicPage_Date    datetime      NOT NULL DEFAULT getdate(),
    Dykindid            int           NOT NULL DEFAULT 0,
    Dyname_Name         nvarchar(200) NULL,
    Dynamekey           nvarchar(200) NULL,
    flag                int           NOT NULL DEFAULT 1
)
GO

CREATE TABLE MT_CusLabels (
    CusLabel_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CusLabel_Name    nvarchar(100) NOT NULL DEFAULT '',
    CusLabel_Des     nvarchar(200) NULL,
    CusLabel_Content ntext         NOT NULL DEFAULT '',
    CusLabel_Date    datetime      NOT NULL DEFAULT getdate(),
    CusLabel_Kind    int           NOT NULL DEFAULT 0
)
GO

CREATE TABLE MT_CusLabelKind (
    CusLabelKind_ID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CusLabelKind_Name nvarchar(50) NOT NULL DEFAULT '',
    CusLabelKind_Date datetime     NOT NULL DEFAULT getdate()
)
GO

CREATE TABLE MT_Css (
    Css_ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Css_TP        int           NOT NULL DEFAULT 1,
    Css_Name      nvarchar(50)  NOT NULL DEFAULT '',
    Css_FileName  nvarchar(100) NOT NULL DEFAULT '',
    Css_IsDefault int           NOT NULL DEFAULT 0
)
GO

-- Members. u_Pwd holds the upper-case MD5 hex of the password.
CREATE TABLE MT_User (
    u_ID         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    u_Name       nvarchar(30)  NOT NULL DEFAULT '',
    u_Pwd        nvarchar(50)  NOT NULL DEFAULT '',
    u_Email      nvarchar(50)  NULL,
    u_Sex        nvarchar(4)   NULL,
    u_RName      nvarchar(16)  NULL,
    u_BornDate   datetime      NOT NULL DEFAULT '1900-01-01',
    u_Tel        nvarchar(25)  NULL,
    u_Addr       nvarchar(100) NULL,
    u_QQ         nvarchar(25)  NULL,
    u_MSN        nvarchar(50)  NULL,
    u_Fax        nvarchar(25)  NULL,
    u_Post       nvarchar(25)  NULL,
    u_HomeUrl    nvarchar(150) NULL,
    u_AddDate    datetime      NOT NULL DEFAULT getdate(),
    u_LoginDate  datetime      NOT NULL DEFAULT getdate(),
    u_LoginTimes int           NOT NULL DEFAULT 0,
    u_Flag       int           NOT NULL DEFAULT 1,
    u_grade      int           NOT NULL DEFAULT 1,
    score        int           NOT NULL DEFAULT 0,
    passquestion nvarchar(30)  NULL,
    passkey      nvarchar(30)  NULL
)
GO

-- Member grades; gradetage is the price factor (1 = full price).
CREATE TABLE MT_grade (
    id            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    gradeName     nvarchar(50) NOT NULL DEFAULT '',
    gradetage     float        NOT NULL DEFAULT 1,
    gradeintegral int          NOT NULL DEFAULT 0,
    gradedefault  int          NOT NULL DEFAULT 0
)
GO

-- Members' delivery addresses (flag 1 = default address).
CREATE TABLE escdress (
    id     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    uid    int           NOT NULL DEFAULT 0,
    uname  nvarchar(50)  NULL,
    uphont nvarchar(50)  NULL,
    uades  nvarchar(100) NULL,
    uemail nvarchar(50)  NULL,
    flag   int           NOT NULL DEFAULT 0
)
GO

CREATE TABLE MT_Msg (
    msg_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    uid         int          NOT NULL DEFAULT 0,
    msg_Title   nvarchar(25) NULL,
    msg_Name    nvarchar(10) NULL,
    msg_Email   nvarchar(50) NULL,
    msg_Content ntext        NULL,
    msg_IP      nvarchar(50) NULL,
    msg_Browser nvarchar(50) NULL,
    msg_Flag    int          NOT NULL DEFAULT 0,
    msg_Date    datetime     NOT NULL DEFAULT getdate(),
    msg_BackDes ntext        NULL,
    msg_type    int          NOT NULL DEFAULT 0
)
GO

CREATE TABLE MT_Ad (
    ad_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ad_Name    nvarchar(20)  NOT NULL DEFAULT '',
    ad_Text    ntext         NULL,
    ad_IsPic   int           NOT NULL DEFAULT 0,
    ad_PicPath nvarchar(100) NULL,
    ad_Width   int           NOT NULL DEFAULT 0,
    ad_Height  int           NOT NULL DEFAULT 0,
    ad_Url     nvarchar(150) NULL,
    ad_Des     ntext         NULL,
    ad_IsUse   int           NOT NULL DEFAULT 1
)
GO

CREATE TABLE MT_webscrolladlist (
    id         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    scrollname nvarchar(50) NOT NULL DEFAULT '',
    souno      int          NOT NULL DEFAULT 0
)
GO

CREATE TABLE MT_webadvscroll (
    id        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    adid      int           NOT NULL DEFAULT 0,
    adpicpath nvarchar(200) NULL,
    adurl     nvarchar(200) NULL,
    adname    nvarchar(100) NULL
)
GO

-- Visit counter; counts must be bigint ((long) cast of sum(counts)).
CREATE TABLE MT_Counter (
    id       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ip       nvarchar(50)  NOT NULL DEFAULT '',
    counts   bigint        NOT NULL DEFAULT 1,
    lasttime datetime      NOT NULL DEFAULT getdate(),
    fromlink nvarchar(500) NULL
)
GO

-- Products. classID is the root class, pro_kind the class itself (Class, channel 5).
CREATE TABLE MT_Pro (
    pro_id        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    classID       int           NOT NULL DEFAULT 0,
    pro_kind      int           NOT NULL DEFAULT 0,
    pro_brandName nvarchar(50)  NULL,
    pro_type      nvarchar(50)  NOT NULL DEFAULT '',
    pro_type1     nvarchar(50)  NULL,
    pro_oldtype   nvarchar(300) NULL,
    pro_sum       nvarchar(50)  NULL,
    pro_vipprice  decimal(18,2) NOT NULL DEFAULT 0,
    pro_price     decimal(18,2) NOT NULL DEFAULT 0,
    pro_des       ntext         NULL,
    pro_ispic     int           NOT NULL DEFAULT 0,
    pro_picpath   nvarchar(150) NULL,
    flag          int           NOT NULL DEFAULT 1,
    Stock         int           NOT NULL DEFAULT 0,
    djguige       ntext         NULL,
    dxguige       nvarchar(500) NULL,
    bandID        int           NOT NULL DEFAULT 0,
    status        int           NOT NULL DEFAULT 1,
    ishot         int           NOT NULL DEFAULT 0,
    isRecomm      int           NOT NULL DEFAULT 0,
    protypeid     int           NOT NULL DEFAULT 0,
    btnid         nvarchar(500) NULL,
    score         int           NOT NULL DEFAULT 0,
    Stockst       ntext         NULL,
    proLiit       int           NOT NULL DEFAULT 0,
    points        int           NOT NULL DEFAULT 0,
    jiekouway     nvarchar(50)  NULL,
    color         nvarchar(50)  NULL,
    life          nvarchar(50)  NULL,
    addtime       datetime      NOT NULL DEFAULT getdate()
)
GO

CREATE TABLE MT_Propic (
    id        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    proid     int           NOT NULL DEFAULT 0,
    propicUrl nvarchar(100) NULL
)
GO

CREATE TABLE MT_ProCommen (
    id        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    proid     int           NOT NULL DEFAULT 0,
    uid       int           NOT NULL DEFAULT 0,
    Commendes nvarchar(100) NULL,
    flag      int           NOT NULL DEFAULT 0,
    userip    nvarchar(50)  NULL,
    datatime  datetime      NOT NULL DEFAULT getdate()
)
GO

CREATE TABLE MT_Fav (
    id       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pid      int          NOT NULL DEFAULT 0,
    uid      int          NOT NULL DEFAULT 0,
    pname    nvarchar(50) NULL,
    adddate  datetime     NOT NULL DEFAULT getdate(),
    price    nvarchar(50) NULL,
    vipprice nvarchar(50) NULL
)
GO

-- Points redemption requests.
CREATE TABLE MT_Integral (
    id       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    proid    int           NOT NULL DEFAULT 0,
    uid      int           NOT NULL DEFAULT 0,
    integral int           NOT NULL DEFAULT 0,
    num      int           NOT NULL DEFAULT 0,
    photo    nvarchar(50)  NULL,
    tests    nvarchar(200) NULL,
    Rname    nvarchar(50)  NULL,
    ptyoe    nvarchar(50)  NULL,
    type     int           NOT NULL DEFAULT 0,
    back     nvarchar(50)  NULL,
    phy      int           NOT NULL DEFAULT 0
)
GO

CREATE TABLE MT_prokey (
    id     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    prokey nvarchar(10) NOT NULL DEFAULT '',
    Number int          NOT NULL DEFAULT 0
)
GO

-- Product types; standardid is a comma list of MT_standard ids, spliced into "id in (...)".
CREATE TABLE MT_type (
    id         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    typename   nvarchar(50)  NOT NULL DEFAULT '',
    standardid nvarchar(100) NOT NULL DEFAULT '0',
    attributes nvarchar(50)  NULL
)
GO

CREATE TABLE MT_standard (
    id           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    standardname nvarchar(20)  NOT NULL DEFAULT '',
    standardtyoe nvarchar(200) NOT NULL DEFAULT '',
    standardnote nvarchar(50)  NULL
)
GO

CREATE TABLE MT_butes (
    id          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    typeid      int           NOT NULL DEFAULT 0,
    butesname   nvarchar(50)  NOT NULL DEFAULT '',
    butesdes    nvarchar(100) NULL,
    butestyint  int           NOT NULL DEFAULT 0
)
GO

-- Brands.
CREATE TABLE MT_band (
    ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    bandName nvarchar(50) NOT NULL DEFAULT ''
)
GO

-- Orders (header).
CREATE TABLE MT_Cart (
    cart_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    cart_UID     int           NOT NULL DEFAULT 0,
    cart_Amount  decimal(18,2) NOT NULL DEFAULT 0,
    cart_AddDate datetime      NOT NULL DEFAULT getdate(),
    cart_IsPay   int           NOT NULL DEFAULT 0,
    cart_Des     ntext         NULL,
    isshou       int           NOT NULL DEFAULT 0,
    isfa         int           NOT NULL DEFAULT 0,
    payway       int           NOT NULL DEFAULT 0,
    suser        nvarchar(20)  NULL,
    stel         nvarchar(20)  NULL,
    stel2        nvarchar(20)  NULL,
    saddr        nvarchar(80)  NULL,
    spost        nvarchar(20)  NULL,
    semail       nvarchar(50)  NULL,
    delivery     int           NOT NULL DEFAULT 0,
    deliid       int           NOT NULL DEFAULT 0,
    cart_OrderNo nvarchar(25)  NOT NULL DEFAULT '',
    admindes     ntext         NOT NULL DEFAULT '',
    o_back       nvarchar(50)  NULL,
    o_phy        int           NOT NULL DEFAULT 0
)
GO

-- Order lines.
CREATE TABLE MT_Order (
    o_ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    o_UID     int           NOT NULL DEFAULT 0,
    o_CartID  int           NOT NULL DEFAULT 0,
    o_PID     int           NOT NULL DEFAULT 0,
    o_PName   nvarchar(50)  NULL,
    o_PSum    int           NOT NULL DEFAULT 0,
    o_PPrice  decimal(18,2) NOT NULL DEFAULT 0,
    o_AddDate datetime      NOT NULL DEFAULT getdate(),
    o_IsDeal  int           NOT NULL DEFAULT 0,
    o_typestu nvarchar(100) NULL
)
GO

-- Payment methods (no INSERT in the code; fixed ids, see the seed rows).
CREATE TABLE MT_PayOnLine (
    pay_ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pay_Name     nvarchar(50)  NOT NULL DEFAULT '',
    pay_JieKou   nvarchar(200) NULL,
    pay_ZhangHao nvarchar(100) NULL,
    pay_PrentID  nvarchar(100) NULL,
    pay_Email    nvarchar(100) NULL,
    pay_ZhiChiHB nvarchar(100) NULL,
    pay_MiaoShu  nvarchar(500) NULL,
    pay_MiYao    nvarchar(200) NULL,
    pay_IsOpen   int           NOT NULL DEFAULT 0
)
GO

-- Delivery methods (flag 1 = offered at checkout).
CREATE TABLE MT_Delivery (
    id    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    dname nvarchar(20) NOT NULL DEFAULT '',
    ddes  ntext        NULL,
    flag  int          NOT NULL DEFAULT 1
)
GO

-- Couriers.
CREATE TABLE MT_phydion (
    id      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    phyname nvarchar(50)  NOT NULL DEFAULT '',
    phyUrl  nvarchar(100) NULL,
    phydes  nvarchar(100) NULL,
    phyphon nvarchar(20)  NULL
)
GO

-- Consumables catalogue (read-only in the code).
CREATE TABLE MT_Hc (
    id             int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    hc_kind        int           NOT NULL DEFAULT 0,
    hc_type        nvarchar(100) NOT NULL DEFAULT '',
    hc_type1       nvarchar(100) NULL,
    hc_typeold     nvarchar(100) NULL,
    hc_brand       int           NOT NULL DEFAULT 0,
    hctobrand      nvarchar(500) NULL,
    hctohc         nvarchar(500) NULL,
    hc_flag        int           NOT NULL DEFAULT 1,
    hc_ispic       int           NOT NULL DEFAULT 0,
    hc_picpath     nvarchar(150) NULL,
    hc_marketprice decimal(18,2) NOT NULL DEFAULT 0,
    hc_vipprice    decimal(18,2) NOT NULL DEFAULT 0,
    hc_saveprice   decimal(18,2) NOT NULL DEFAULT 0,
    hc_stockstatus nvarchar(50)  NULL,
    hc_des         ntext         NULL
)
GO

-- Printers (read-only in the code); p_applytohc is a comma list of MT_Hc ids.
CREATE TABLE MT_Print (
    id          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    p_type      nvarchar(100) NOT NULL DEFAULT '',
    p_kind      int           NOT NULL DEFAULT 0,
    pbrand      int           NOT NULL DEFAULT 0,
    p_flag      int           NOT NULL DEFAULT 1,
    p_applytohc nvarchar(1000) NOT NULL DEFAULT '0'
)
GO

CREATE TABLE MT_Provice (
    ProviceId   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProviceName nvarchar(50) NOT NULL DEFAULT ''
)
GO

CREATE TABLE MT_City (
    CityId    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CityName  nvarchar(50) NOT NULL DEFAULT '',
    ProviceId int          NOT NULL DEFAULT 0
)
GO

-- -------------------------------------------------------------------------------------
-- 2. Views (read-only, except MT_Proclass which one page updates: a single-table view)
-- -------------------------------------------------------------------------------------

-- Product categories: the classes of channel 5.
CREATE VIEW MT_Proclass AS
SELECT Class_ID, Class_Name, Parent_ID, Class_Path, Class_Depth, Class_Order, Class_Des,
       Channel_ID, mt_order, Class_typeid
FROM Class
WHERE Channel_ID = 5
GO

-- Order lines with the product's root class and brand (sales statistics).
CREATE VIEW sysmcartBody AS
SELECT o.o_ID, o.o_CartID, o.o_PID, o.o_UID, o.o_PName, o.o_PSum, o.o_PPrice, o.o_AddDate,
       o.o_IsDeal, p.classID, p.bandID, p.pro_kind
FROM MT_Order o
LEFT JOIN MT_Pro p ON p.pro_id = o.o_PID
GO

-- Brands per root product class.
CREATE VIEW sysmtbang AS
SELECT DISTINCT b.ID, b.bandName, p.classID
FROM MT_band b
INNER JOIN MT_Pro p ON p.bandID = b.ID
GO

-- Members who have placed an order.
CREATE VIEW systemcartuse AS
SELECT DISTINCT cart_UID
FROM MT_Cart
GO

-- Administrator list (no password).
CREATE VIEW syswebconfig AS
SELECT ID, username, realName, Sex, lastLoginIP, lastLoginTime, isOnline, isManyUserLogin,
       roleList, CX_Stat
FROM MT_admin
GO

-- -------------------------------------------------------------------------------------
-- 3. Stored procedures
-- -------------------------------------------------------------------------------------

-- Site settings: the row id=1, columns read by name (011 Config.GetConfig).
CREATE PROCEDURE sp_Config_Select
AS
BEGIN
    SELECT id, webName, webUrl, webInstallDir, webAdminName, webAdminEmail, companyName,
           companyTel, companyAddr, companyPost, companyBankNo, companyBankName, webCopyRight,
           webOpen, webCloseDes, companyFax, QQ, moneyper, emailsmtp, emailpwd
    FROM MT_Config
    WHERE id = 1
END
GO

-- Saves the settings into the row id=1; RETURN 1 on success, 0 when the row is missing.
-- (The DAL sends @_webCopyRight and @_webCloseDes as NText of at most 1000 characters;
-- they are declared nvarchar(4000) here so that ISNULL can be applied to them.)
CREATE PROCEDURE sp_Config_Update
    @_webName         nvarchar(50),
    @_webUrl          nvarchar(100),
    @_webInstallDir   nvarchar(50),
    @_webAdminName    nvarchar(50),
    @_webAdminEmail   nvarchar(50),
    @_companyName     nvarchar(100),
    @_companyTel      nvarchar(100),
    @_companyAddr     nvarchar(100),
    @_companyPost     nvarchar(20),
    @_companyBankNo   nvarchar(50),
    @_companyBankName nvarchar(100),
    @_webCopyRight    nvarchar(4000),
    @_webOpen         tinyint,
    @_webCloseDes     nvarchar(4000),
    @_companyFax      nvarchar(200),
    @_qq              nvarchar(200),
    @_moneyper        int,
    @_emailsmtp       nvarchar(50),
    @_emailpwd        nvarchar(50)
AS
BEGIN
    DECLARE @n int
    SELECT @n = COUNT(*) FROM MT_Config WHERE id = 1
    IF @n = 0
    BEGIN
        RETURN 0
    END
    UPDATE MT_Config SET
        webName = ISNULL(@_webName, ''),
        webUrl = ISNULL(@_webUrl, ''),
        webInstallDir = ISNULL(@_webInstallDir, ''),
        webAdminName = ISNULL(@_webAdminName, ''),
        webAdminEmail = ISNULL(@_webAdminEmail, ''),
        companyName = ISNULL(@_companyName, ''),
        companyTel = ISNULL(@_companyTel, ''),
        companyAddr = ISNULL(@_companyAddr, ''),
        companyPost = ISNULL(@_companyPost, ''),
        companyBankNo = ISNULL(@_companyBankNo, ''),
        companyBankName = ISNULL(@_companyBankName, ''),
        webCopyRight = ISNULL(@_webCopyRight, ''),
        webOpen = ISNULL(@_webOpen, 1),
        webCloseDes = ISNULL(@_webCloseDes, ''),
        companyFax = ISNULL(@_companyFax, ''),
        QQ = ISNULL(@_qq, ''),
        moneyper = ISNULL(@_moneyper, 10),
        emailsmtp = ISNULL(@_emailsmtp, ''),
        emailpwd = ISNULL(@_emailpwd, '')
    WHERE id = 1
    RETURN 1
END
GO

-- Adds an article; RETURN 1 (callers need == 1; a value < 0 would mean failure).
CREATE PROCEDURE sp_Article_Insert
    @_channelID    int,
    @_classID      int,
    @_title        nvarchar(100),
    @_subTitle     nvarchar(100),
    @_author       nvarchar(50),
    @_copyFrom     nvarchar(50),
    @_linkUrl      nvarchar(100),
    @_inputerl     nvarchar(50),
    @_cusCol1      nvarchar(50),
    @_keyWord      nvarchar(200),
    @_hits         int,
    @_articleInstr ntext,
    @_createTime   datetime,
    @_updateTime   datetime,
    @_onTop        bit,
    @_elite        bit,
    @_content      ntext,
    @_isPic        bit,
    @_cusCol2      nvarchar(50),
    @_cusCol3      nvarchar(50),
    @_stateNow     smallint,
    @_picPath      nvarchar(100)
AS
BEGIN
    INSERT INTO MT_Article (channelID, classID, title, subTitle, author, copyFrom, linkUrl,
        inputer, cusCol1, keyWord, hits, articleInstr, createTime, updateTime, onTop, elite,
        content, isPic, cusCol2, cusCol3, stateNow, picPath)
    VALUES (@_channelID, @_classID, ISNULL(@_title, ''), @_subTitle, @_author, @_copyFrom,
        @_linkUrl, @_inputerl, @_cusCol1, @_keyWord, ISNULL(@_hits, 0), @_articleInstr,
        ISNULL(@_createTime, getdate()), ISNULL(@_updateTime, getdate()), ISNULL(@_onTop, 0),
        ISNULL(@_elite, 0), @_content, ISNULL(@_isPic, 0), @_cusCol2, @_cusCol3,
        ISNULL(@_stateNow, 0), ISNULL(@_picPath, ''))
    RETURN 1
END
GO

-- Changes an article; RETURN 1, or -1 when there is no article @_articleID.
CREATE PROCEDURE sp_Article_Update
    @_channelID    int,
    @_classID      int,
    @_title        nvarchar(100),
    @_subTitle     nvarchar(100),
    @_author       nvarchar(50),
    @_copyFrom     nvarchar(50),
    @_linkUrl      nvarchar(100),
    @_inputerl     nvarchar(50),
    @_cusCol1      nvarchar(50),
    @_keyWord      nvarchar(200),
    @_hits         int,
    @_articleInstr ntext,
    @_createTime   datetime,
    @_updateTime   datetime,
    @_onTop        bit,
    @_elite        bit,
    @_content      ntext,
    @_isPic        bit,
    @_cusCol2      nvarchar(50),
    @_cusCol3      nvarchar(50),
    @_stateNow     smallint,
    @_picPath      nvarchar(100),
    @_articleID    int
AS
BEGIN
    DECLARE @n int
    SELECT @n = COUNT(*) FROM MT_Article WHERE articleID = @_articleID
    IF @n = 0
    BEGIN
        RETURN -1
    END
    UPDATE MT_Article SET
        channelID = @_channelID,
        classID = @_classID,
        title = ISNULL(@_title, ''),
        subTitle = @_subTitle,
        author = @_author,
        copyFrom = @_copyFrom,
        linkUrl = @_linkUrl,
        inputer = @_inputerl,
        cusCol1 = @_cusCol1,
        keyWord = @_keyWord,
        hits = ISNULL(@_hits, 0),
        articleInstr = @_articleInstr,
        createTime = ISNULL(@_createTime, getdate()),
        updateTime = ISNULL(@_updateTime, getdate()),
        onTop = ISNULL(@_onTop, 0),
        elite = ISNULL(@_elite, 0),
        content = @_content,
        isPic = ISNULL(@_isPic, 0),
        cusCol2 = @_cusCol2,
        cusCol3 = @_cusCol3,
        stateNow = ISNULL(@_stateNow, 0),
        picPath = ISNULL(@_picPath, '')
    WHERE articleID = @_articleID
    RETURN 1
END
GO

-- Deletes an article. The DAL returns ExecuteNonQuery's row count and the pages need
-- exactly 1, so this procedure must run exactly one counted statement: the DELETE
-- (no SET NOCOUNT ON, no other INSERT/UPDATE/DELETE).
CREATE PROCEDURE sp_Article_Del
    @articleId int
AS
BEGIN
    DELETE FROM MT_Article WHERE articleID = @articleId
    RETURN 1
END
GO

-- Article actions: put on top / recommend / approve (@action 1 = on, 0 = off).
CREATE PROCEDURE sp_Article_onTop
    @articleId int,
    @action    int
AS
BEGIN
    UPDATE MT_Article SET onTop = @action WHERE articleID = @articleId
END
GO

CREATE PROCEDURE sp_Article_TJ
    @articleId int,
    @action    int
AS
BEGIN
    UPDATE MT_Article SET elite = @action WHERE articleID = @articleId
END
GO

CREATE PROCEDURE sp_Article_Pass
    @articleId int,
    @action    int
AS
BEGIN
    UPDATE MT_Article SET stateNow = @action WHERE articleID = @articleId
END
GO

-- One article, every column (read by name; onTop/elite/isPic cast to bool).
CREATE PROCEDURE sp_Article_SingleSelect
    @articleId int
AS
BEGIN
    SELECT articleID, channelID, classID, title, subTitle, author, copyFrom, linkUrl, inputer,
           cusCol1, keyWord, hits, articleInstr, createTime, updateTime, onTop, elite, content,
           isPic, cusCol2, cusCol3, stateNow, picPath
    FROM MT_Article
    WHERE articleID = @articleId
END
GO

-- The newest @topID approved articles of a channel (and class, unless @classID is 0).
-- articleID first, title second (read with GetString(1)).
CREATE PROCEDURE sql_getArticleList
    @classID   int,
    @channelID int,
    @topID     int
AS
BEGIN
    DECLARE @sql varchar(1000)
    SET @sql = 'SELECT TOP ' + CAST(ISNULL(@topID, 10) AS varchar(20))
        + ' articleID, title, createTime, classID, channelID FROM MT_Article WHERE stateNow=1 AND channelID='
        + CAST(ISNULL(@channelID, 0) AS varchar(20))
    IF ISNULL(@classID, 0) <> 0
    BEGIN
        SET @sql = @sql + ' AND classID=' + CAST(@classID AS varchar(20))
    END
    SET @sql = @sql + ' ORDER BY articleID DESC'
    EXEC(@sql)
END
GO

-- Adds a class under @Parent_ID (0 = a root class) of channel @Channel_ID.
-- Sets Class_Path (parent's path + '|' + new id), Class_Depth (parent's + 1) and
-- Class_Order (right after the parent's last descendant, shifting the later rows).
-- RETURN 1 on success, -1 when the parent does not exist.
CREATE PROCEDURE sp_Class_Insert
    @Class_Name nvarchar(50),
    @Parent_ID  int,
    @Class_Des  nvarchar(1000),
    @Channel_ID int
AS
BEGIN
    DECLARE @newID int
    DECLARE @n int
    DECLARE @path nvarchar(500)
    DECLARE @depth int
    DECLARE @order int
    SET @Parent_ID = ISNULL(@Parent_ID, 0)
    IF @Parent_ID = 0
    BEGIN
        SET @path = ''
        SET @depth = 0
        SELECT @order = ISNULL(MAX(Class_Order), 0) FROM Class
    END
    ELSE
    BEGIN
        SELECT @n = COUNT(*) FROM Class WHERE Class_ID = @Parent_ID
        IF @n = 0
        BEGIN
            RETURN -1
        END
        SELECT @path = Class_Path, @depth = Class_Depth FROM Class WHERE Class_ID = @Parent_ID
        SELECT @order = ISNULL(MAX(Class_Order), 0) FROM Class
            WHERE CHARINDEX('|' + CAST(@Parent_ID AS varchar(20)) + '|', '|' + Class_Path + '|') > 0
        UPDATE Class SET Class_Order = Class_Order + 1 WHERE Class_Order > @order
    END
    INSERT INTO Class (Class_Name, Parent_ID, Class_Path, Class_Depth, Class_Order, Class_Des, Channel_ID)
    VALUES (ISNULL(@Class_Name, ''), @Parent_ID, '', @depth + 1, @order + 1, @Class_Des, @Channel_ID)
    SET @newID = @@IDENTITY
    IF @Parent_ID = 0
    BEGIN
        UPDATE Class SET Class_Path = CAST(@newID AS varchar(20)) WHERE Class_ID = @newID
    END
    ELSE
    BEGIN
        UPDATE Class SET Class_Path = @path + '|' + CAST(@newID AS varchar(20)) WHERE Class_ID = @newID
    END
    RETURN 1
END
GO

-- The classes of a channel in tree order; ordinal 0 = Class_ID, 1 = Class_Name.
CREATE PROCEDURE sp_Class_Select
    @Channel_ID int
AS
BEGIN
    SELECT Class_ID, Class_Name, Parent_ID, Class_Path, Class_Depth, Class_Order, Class_Des,
           Channel_ID, mt_order, Class_typeid
    FROM Class
    WHERE Channel_ID = @Channel_ID
    ORDER BY Class_Order
END
GO

-- Deletes a class. RETURN 0 = deleted (or already gone), 1 = it has sub-classes.
CREATE PROCEDURE sp_Class_Delete
    @Class_ID int
AS
BEGIN
    DECLARE @n int
    SELECT @n = COUNT(*) FROM Class WHERE Parent_ID = @Class_ID
    IF @n > 0
    BEGIN
        RETURN 1
    END
    DELETE FROM Class WHERE Class_ID = @Class_ID
    RETURN 0
END
GO

-- Moves a class (with its sub-tree) under @Parent_ID (0 = make it a root class), keeping
-- Class_Path, Class_Depth and the tree order of Class_Order.
-- RETURN 0 = moved, 2 = refused (the new parent is the class itself or one of its
-- descendants), 3 = the class or the new parent does not exist.
CREATE PROCEDURE sp_Class_Update_Simple
    @Class_ID   int,
    @Parent_ID  int,
    @Channel_ID int
AS
BEGIN
    DECLARE @n int
    DECLARE @idText varchar(20)
    DECLARE @oldPath nvarchar(500)
    DECLARE @oldDepth int
    DECLARE @newPath nvarchar(500)
    DECLARE @newDepth int
    DECLARE @parentPath nvarchar(500)
    DECLARE @parentDepth int
    DECLARE @a int
    DECLARE @b int
    DECLARE @size int
    DECLARE @t int
    DECLARE @delta int
    SET @Parent_ID = ISNULL(@Parent_ID, 0)
    SET @idText = CAST(@Class_ID AS varchar(20))
    SELECT @n = COUNT(*) FROM Class WHERE Class_ID = @Class_ID
    IF @n = 0
    BEGIN
        RETURN 3
    END
    SELECT @oldPath = Class_Path, @oldDepth = Class_Depth FROM Class WHERE Class_ID = @Class_ID
    IF @Parent_ID = @Class_ID
    BEGIN
        RETURN 2
    END
    IF @Parent_ID = 0
    BEGIN
        SET @newPath = @idText
        SET @newDepth = 1
    END
    ELSE
    BEGIN
        SELECT @n = COUNT(*) FROM Class WHERE Class_ID = @Parent_ID
        IF @n = 0
        BEGIN
            RETURN 3
        END
        SELECT @parentPath = Class_Path, @parentDepth = Class_Depth FROM Class WHERE Class_ID = @Parent_ID
        IF CHARINDEX('|' + @idText + '|', '|' + @parentPath + '|') > 0
        BEGIN
            RETURN 2
        END
        SET @newPath = @parentPath + '|' + @idText
        SET @newDepth = @parentDepth + 1
    END

    -- Tree order: the sub-tree occupies Class_Order @a..@b (gaps left by deleted classes
    -- included); the block moves to just after @t,
    -- the last row of the new parent's sub-tree outside the moved one (or of the table).
    SELECT @a = MIN(Class_Order), @b = MAX(Class_Order) FROM Class
        WHERE CHARINDEX('|' + @idText + '|', '|' + Class_Path + '|') > 0
    SET @size = @b - @a + 1
    IF @Parent_ID = 0
    BEGIN
        SELECT @t = ISNULL(MAX(Class_Order), 0) FROM Class
            WHERE CHARINDEX('|' + @idText + '|', '|' + Class_Path + '|') = 0
    END
    ELSE
    BEGIN
        SELECT @t = ISNULL(MAX(Class_Order), 0) FROM Class
            WHERE CHARINDEX('|' + CAST(@Parent_ID AS varchar(20)) + '|', '|' + Class_Path + '|') > 0
            AND CHARINDEX('|' + @idText + '|', '|' + Class_Path + '|') = 0
    END
    UPDATE Class SET Class_Order = 0 - Class_Order
        WHERE CHARINDEX('|' + @idText + '|', '|' + Class_Path + '|') > 0
    IF @t > @b
    BEGIN
        SET @delta = @t - @b
        UPDATE Class SET Class_Order = Class_Order - @size WHERE Class_Order > @b AND Class_Order <= @t
    END
    ELSE
    BEGIN
        SET @delta = @t + 1 - @a
        UPDATE Class SET Class_Order = Class_Order + @size WHERE Class_Order > @t AND Class_Order < @a
    END
    UPDATE Class SET Class_Order = 0 - Class_Order + @delta WHERE Class_Order < 0

    -- Paths and depths of the class and its descendants ("old|rest" becomes "new|rest").
    UPDATE Class SET
        Class_Path = @newPath + SUBSTRING(Class_Path, LEN(@oldPath) + 1, 500),
        Class_Depth = Class_Depth - @oldDepth + @newDepth
    WHERE CHARINDEX('|' + @idText + '|', '|' + Class_Path + '|') > 0
    UPDATE Class SET Parent_ID = @Parent_ID WHERE Class_ID = @Class_ID
    RETURN 0
END
GO

-- Renames / re-describes a class. RETURN 0 = done, 1 = no such class.
CREATE PROCEDURE sp_Class_Update
    @Class_ID   int,
    @Class_Name nvarchar(50),
    @Class_Des  nvarchar(1000)
AS
BEGIN
    DECLARE @n int
    SELECT @n = COUNT(*) FROM Class WHERE Class_ID = @Class_ID
    IF @n = 0
    BEGIN
        RETURN 1
    END
    UPDATE Class SET Class_Name = ISNULL(@Class_Name, ''), Class_Des = @Class_Des
    WHERE Class_ID = @Class_ID
    RETURN 0
END
GO

-- The classes of channel @item (read by name: Class_Name, Class_ID, Channel_ID).
CREATE PROCEDURE getClassList
    @item int
AS
BEGIN
    SELECT Class_ID, Class_Name, Channel_ID, Parent_ID, Class_Depth
    FROM Class
    WHERE Channel_ID = @item
    ORDER BY Class_Order
END
GO

-- Trade classes (ids come in as text).
CREATE PROCEDURE sp_TradeClass_Add
    @className nvarchar(50)
AS
BEGIN
    INSERT INTO MT_TradeClass (Class_Name) VALUES (ISNULL(@className, ''))
END
GO

CREATE PROCEDURE sp_TradeClass_Select
AS
BEGIN
    SELECT Class_ID, Class_Name FROM MT_TradeClass ORDER BY Class_ID
END
GO

CREATE PROCEDURE sp_TradeClass_Update
    @classId   varchar(50),
    @className nvarchar(50)
AS
BEGIN
    DECLARE @id int
    SET @id = CAST(@classId AS int)
    UPDATE MT_TradeClass SET Class_Name = ISNULL(@className, '') WHERE Class_ID = @id
END
GO

CREATE PROCEDURE sp_TradeClass_Delete
    @classId varchar(50)
AS
BEGIN
    DECLARE @id int
    SET @id = CAST(@classId AS int)
    DELETE FROM MT_TradeClass WHERE Class_ID = @id
END
GO

CREATE PROCEDURE sp_TradeClassSec_Add
    @className     nvarchar(50),
    @parentClassId varchar(50)
AS
BEGIN
    DECLARE @pid int
    SET @pid = CAST(@parentClassId AS int)
    INSERT INTO MT_TradeClass_Sec (Class_Name, Class_ParentID) VALUES (ISNULL(@className, ''), @pid)
END
GO

CREATE PROCEDURE sp_TradeClassSec_Select
    @parentId varchar(50)
AS
BEGIN
    DECLARE @pid int
    SET @pid = CAST(@parentId AS int)
    SELECT Sec_Class_ID, Class_Name, Class_ParentID FROM MT_TradeClass_Sec
    WHERE Class_ParentID = @pid
    ORDER BY Sec_Class_ID
END
GO

CREATE PROCEDURE sp_TradeClassSec_Update
    @classId   varchar(50),
    @className nvarchar(50)
AS
BEGIN
    DECLARE @id int
    SET @id = CAST(@classId AS int)
    UPDATE MT_TradeClass_Sec SET Class_Name = ISNULL(@className, '') WHERE Sec_Class_ID = @id
END
GO

CREATE PROCEDURE sp_TradeClassSec_Delete
    @classId varchar(50)
AS
BEGIN
    DECLARE @id int
    SET @id = CAST(@classId AS int)
    DELETE FROM MT_TradeClass_Sec WHERE Sec_Class_ID = @id
END
GO

-- Generic paging (U/Pager.cs, T/DataSelect.cs).
-- @tblName: a table or view; @strGetFields: the column list ("*" or "a,b,c"); @fldName:
-- the sort column; @OrderType: non-zero = descending; @strWhere: a condition without
-- WHERE, may be empty; @PageIndex starts at 1.
-- Result set 1: the page's rows. Result set 2: one row, one column: the total count.
-- The page is read by sp_Data_Page_2 (below), ordered by @fldName.
CREATE PROCEDURE sp_Data_Page
    @tblName      varchar(255),
    @strGetFields varchar(1000) = '*',
    @fldName      varchar(255) = '',
    @PageSize     int = 10,
    @PageIndex    int = 1,
    @OrderType    bit = 0,
    @strWhere     varchar(2000) = ''
AS
BEGIN
    DECLARE @sort varchar(300)
    SET @sort = ''
    IF ISNULL(@fldName, '') <> ''
    BEGIN
        IF ISNULL(@OrderType, 0) <> 0
        BEGIN
            SET @sort = @fldName + ' DESC'
        END
        ELSE
        BEGIN
            SET @sort = @fldName + ' ASC'
        END
    END
    EXEC sp_Data_Page_2 @TBLName = @tblName, @PageIndex = @PageIndex, @PageSize = @PageSize,
        @FLDStr = @strGetFields, @KeyID = @fldName, @WhereStr = @strWhere, @SortStr = @sort
END
GO

-- Generic paging with a key column (T/DataSelect.cs GetData with 7 arguments).
-- @SortStr: an ORDER BY list without "ORDER BY" (may hold DESC, may be empty: then the
-- key @KeyID orders); @WhereStr: a condition without WHERE, may be empty.
-- Result set 1: the page's rows. Result set 2: the total count.
CREATE PROCEDURE sp_Data_Page_2
    @TBLName   varchar(250),
    @PageIndex int = 1,
    @PageSize  int = 10,
    @FLDStr    varchar(1000) = '*',
    @KeyID     varchar(255) = '',
    @WhereStr  varchar(2000) = '',
    @SortStr   varchar(255) = ''
AS
BEGIN
    DECLARE @sql varchar(4000)
    DECLARE @where varchar(2010)
    DECLARE @order varchar(300)
    SET @where = ''
    IF ISNULL(@WhereStr, '') <> ''
    BEGIN
        SET @where = ' WHERE ' + @WhereStr
    END
    IF ISNULL(@FLDStr, '') = ''
    BEGIN
        SET @FLDStr = '*'
    END
    IF ISNULL(@PageSize, 0) < 1
    BEGIN
        SET @PageSize = 10
    END
    IF ISNULL(@PageIndex, 0) < 1
    BEGIN
        SET @PageIndex = 1
    END
    SET @order = ''
    IF ISNULL(@SortStr, '') <> ''
    BEGIN
        SET @order = ' ORDER BY ' + @SortStr
    END
    ELSE
    BEGIN
        IF ISNULL(@KeyID, '') <> ''
        BEGIN
            SET @order = ' ORDER BY ' + @KeyID
        END
    END
    IF @PageIndex = 1 OR @order = ''
    BEGIN
        SET @sql = 'SELECT TOP ' + CAST(@PageSize AS varchar(20)) + ' ' + @FLDStr
            + ' FROM ' + @TBLName + @where + @order
    END
    ELSE
    BEGIN
        SET @sql = 'SELECT ' + @FLDStr + ' FROM ' + @TBLName + @where + @order
            + ' OFFSET ' + CAST((@PageIndex - 1) * @PageSize AS varchar(20))
            + ' ROWS FETCH NEXT ' + CAST(@PageSize AS varchar(20)) + ' ROWS ONLY'
    END
    EXEC(@sql)
    SET @sql = 'SELECT COUNT(*) AS Total FROM ' + @TBLName + @where
    EXEC(@sql)
END
GO

-- SELECT TOP @total @columns FROM @tblName [WHERE @where] [ORDER BY @orderName]
-- (T/DataSelect.cs GetData with 5 arguments). @total (a number as text), @where and
-- @orderName may be empty; an empty @total means no TOP.
CREATE PROCEDURE sp_Table_Select
    @tblName   varchar(250),
    @columns   varchar(1000) = '*',
    @total     varchar(50) = '',
    @where     varchar(1000) = '',
    @orderName varchar(255) = ''
AS
BEGIN
    DECLARE @sql varchar(4000)
    DECLARE @top varchar(60)
    SET @top = ''
    IF ISNULL(@total, '') <> ''
    BEGIN
        SET @top = 'TOP ' + CAST(CAST(@total AS int) AS varchar(20)) + ' '
    END
    IF ISNULL(@columns, '') = ''
    BEGIN
        SET @columns = '*'
    END
    SET @sql = 'SELECT ' + @top + @columns + ' FROM ' + @tblName
    IF ISNULL(@where, '') <> ''
    BEGIN
        SET @sql = @sql + ' WHERE ' + @where
    END
    IF ISNULL(@orderName, '') <> ''
    BEGIN
        SET @sql = @sql + ' ORDER BY ' + @orderName
    END
    EXEC(@sql)
END
GO

-- -------------------------------------------------------------------------------------
-- 4. Seed rows
-- -------------------------------------------------------------------------------------

-- Site settings, row id=1 (read by Application_Start through sp_Config_Select); emailsmtp is the
-- mail server that start.sh starts, which asks no password (mail is sent only when emailpwd is set).
SET IDENTITY_INSERT MT_Config ON
GO
INSERT INTO MT_Config (id, webName, webUrl, webInstallDir, webAdminName, webAdminEmail,
    companyName, companyTel, companyAddr, companyPost, companyBankNo, companyBankName,
    webCopyRight, webOpen, webCloseDes, companyFax, QQ, moneyper, emailsmtp, emailpwd,
    score, userReg, paycontent)
VALUES (1, 'PRIRONOR', 'http://localhost/', '/', 'admin', 'admin@example.com',
    'PRIRONOR', '', '', '', '', '',
    'Copyright PRIRONOR', 1, '网站维护中，请稍后访问。', '', '', 10, '127.0.0.1', 'localmail',
    '', '', '')
GO
SET IDENTITY_INSERT MT_Config OFF
GO

-- Administrator: username admin, password admin888, stored as the upper-case MD5 hex
-- that Adminstrator.Login compares with (FormsAuthentication "md5").
SET IDENTITY_INSERT MT_admin ON
GO
INSERT INTO MT_admin (ID, username, realName, Sex, Password, lastLoginIP, isOnline,
    isManyUserLogin, roleList, CX_Stat)
VALUES (1, 'admin', 'admin', 1, '7FEF6171469E80D32C0559F88B377245', '', 0, 1, '', 0)
GO
SET IDENTITY_INSERT MT_admin OFF
GO

-- Channels with the ids the code takes as given: 1 consumables (class tree, Class
-- channel 1), 2 printers, 3 news (channelID=3), 4 help (Class channel 4), 5 products
-- (Class channel 5 = MT_Proclass), 6 about us (Class channel 6). 1, 2 and 5 are left
-- out of the admin menu by the code.
SET IDENTITY_INSERT MT_InforChannel ON
GO
INSERT INTO MT_InforChannel (MT_ID, MT_Name, MT_DirName, Type, bz, IsUse) VALUES (1, '耗材', 'hc', 0, '耗材', 1)
GO
INSERT INTO MT_InforChannel (MT_ID, MT_Name, MT_DirName, Type, bz, IsUse) VALUES (2, '打印机', 'print', 0, '打印机', 1)
GO
INSERT INTO MT_InforChannel (MT_ID, MT_Name, MT_DirName, Type, bz, IsUse) VALUES (3, '新闻中心', 'news', 0, '新闻', 1)
GO
INSERT INTO MT_InforChannel (MT_ID, MT_Name, MT_DirName, Type, bz, IsUse) VALUES (4, '帮助中心', 'help', 0, '帮助', 1)
GO
INSERT INTO MT_InforChannel (MT_ID, MT_Name, MT_DirName, Type, bz, IsUse) VALUES (5, '产品中心', 'Product', 0, '产品', 1)
GO
INSERT INTO MT_InforChannel (MT_ID, MT_Name, MT_DirName, Type, bz, IsUse) VALUES (6, '关于我们', 'about', 0, '关于', 1)
GO
SET IDENTITY_INSERT MT_InforChannel OFF
GO

-- The default template scheme (TP_ID 1) and its default templates, one per
-- (Mo_Channel, Mo_Type) pair the pages ask for: (1,1) home page; (2,1) header,
-- (2,2) footer, (2,3) left column; (4,1) and (4,2) guestbook; (7,1) registration,
-- (7,2) registration terms, (7,3) member login; (3,1) the points shop (static page integral.html).
-- The home page, header, footer and left column link the front pages (the labels <!-->[*class*]...
-- and [*notice*] list rows through web.config's table aliases); the guestbook (4,1) lists the
-- published messages (msg_Flag=1) and posts its form to /Msg/MsgAction.ashx, (4,2) pages them.
SET IDENTITY_INSERT MT_TemplateProgramme ON
GO
INSERT INTO MT_TemplateProgramme (TP_ID, TP_Name, TP_Des, TP_IsDefault) VALUES (1, '默认方案', '默认模板方案', 1)
GO
SET IDENTITY_INSERT MT_TemplateProgramme OFF
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('首页', 1, 1, 1, '<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>[$WebName$]</title></head><body><div class="index">[$WebName$]</div><div class="nav"><a href="/Product/Pro.aspx">产品中心</a> <a href="/Product/Product.aspx">耗材</a> <a href="/Product/PrintBrand.aspx">打印机</a> <a href="/Product/ColorPro.aspx?kindname=色带">色带</a> <a href="/Channel/news/news.aspx">新闻中心</a> <a href="/Channel/help/main.aspx">帮助中心</a> <a href="/Msg/index.aspx">在线留言</a></div><div class="foot">[$WebCopyRight$]</div></body></html>', 1)
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('页头', 1, 2, 1, '<div class="head"><a href="/">[$WebName$]</a> <a href="/Product/Pro.aspx">产品中心</a> <a href="/Product/Product.aspx">耗材</a> <a href="/Product/PrintBrand.aspx">打印机</a> <a href="/Product/ColorPro.aspx?kindname=色带">色带</a> <a href="/Channel/news/news.aspx">新闻中心</a> <a href="/Channel/help/main.aspx">帮助中心</a> <a href="/Msg/index.aspx">在线留言</a> <a href="/integral.html">积分商城</a></div><div class="login"><span id="topName"></span><span id="loginBar"></span> <span id="guestLinks"><a href="/User/Login.aspx">登录</a> <a href="/User/Reg.aspx">注册</a></span> <a href="/User/index.aspx">会员中心</a> <a href="/Shopping/Cart.aspx">购物车(<span id="cartNum">0</span>)</a></div>
<script type="text/javascript">function headGet(url, show) { var x = new XMLHttpRequest(); x.open("GET", url); x.onload = function () { show(x.responseText); }; x.send(); }
headGet("/httphandler/topName.ashx", function (t) { document.getElementById("topName").innerHTML = t; });
headGet("/httphandler/toshttp.ashx?url=" + encodeURIComponent(location.pathname), function (t) { document.getElementById("loginBar").innerHTML = t; });
headGet("/User/loginShow.ashx", function (t) { if (t == "1") document.getElementById("guestLinks").style.display = "none"; });
headGet("/httphandler/ordernum.ashx", function (t) { document.getElementById("cartNum").innerHTML = t; });</script>[$WebCloseAndOpenMsg$]', 1)
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('页脚', 1, 2, 2, '<div class="foot"><!-->[*class*]{10 where(|channel|=6) order<|id|>}<a href="/Channel/about/info.aspx?adclassid=[id]">[name]</a> </!-->[$WebCopyRight$]</div>[$WebCounter$]', 1)
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('左栏', 1, 2, 3, '<div class="left"><ul><!-->[*class*]{20 where(|channel|=5) order<|id|>}<li><a href="/Product/Pro.aspx?classid=[id]&kindname=[name]">[name]</a></li></!--></ul><ul><!-->[*class*]{20 where(|channel|=1) order<|id|>}<li><a href="/Product/SProduct.aspx?classid=[id]&kindname=[name]">[name]</a></li></!--></ul><ul><!-->[*notice*]{5 order<|id| desc>}<li><a href="/Channel/service/info.aspx?notice=[id]">[title]</a></li></!--></ul></div>', 1)
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('留言首页', 1, 4, 1, '<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>在线留言</title></head><body><div class="msg"><a href="/">[$WebName$]</a> <a href="/Msg/Msg.aspx">全部留言</a><!-->[*msg*]{10 where(|flag|=1) order<|id| desc>}<dl><dt>[title] - [name] [time]</dt><dd>[content]</dd><dd>回复：[reply]</dd></dl></!--><form action="/Msg/MsgAction.ashx" method="post">姓名 <input type="text" name="Name" maxlength="10" /> 邮箱 <input type="text" name="Email" maxlength="50" /> 标题 <input type="text" name="Title" maxlength="25" /> 内容 <textarea name="content"></textarea> <input type="submit" value="发表留言" /></form></div></body></html>', 1)
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('留言列表', 1, 4, 2, '<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>留言列表</title></head><body><div class="msglist"><a href="/">[$WebName$]</a> <a href="/Msg/index.aspx">发表留言</a><!-->[*msg*]{where(|flag|=1) order<|id| desc>}<dl><dt>[title] - [name] [time]</dt><dd>[content]</dd><dd>回复：[reply]</dd></dl><page><pager(10,0)></page></!--></div></body></html>', 1)
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('会员注册', 1, 7, 1, '<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>会员注册</title></head><body><form method="post" action="/User/Reg_Action.ashx"><table>
<tr><td>用户名：</td><td><input type="text" name="uName" maxlength="20" onblur="regCheck(this, 0)" /> <span id="uName_msg"></span></td></tr>
<tr><td>密码：</td><td><input type="password" name="uPass" maxlength="20" /></td></tr>
<tr><td>电子邮箱：</td><td><input type="text" name="uEmail" maxlength="50" onblur="regCheck(this, 1)" /> <span id="uEmail_msg"></span></td></tr>
<tr><td>性别：</td><td><input type="radio" name="uSex" value="男" checked="checked" />男 <input type="radio" name="uSex" value="女" />女</td></tr>
<tr><td>真实姓名：</td><td><input type="text" name="uRName" maxlength="16" /></td></tr>
<tr><td>电话：</td><td><input type="text" name="uTel" maxlength="25" /></td></tr>
<tr><td>地址：</td><td><input type="text" name="uAddr" maxlength="100" /></td></tr>
<tr><td>密码提示问题：</td><td><input type="text" name="upassquestion" maxlength="30" /></td></tr>
<tr><td>密码提示答案：</td><td><input type="text" name="ukey" maxlength="30" /></td></tr>
<tr><td></td><td><input type="submit" value="注册" /></td></tr>
</table></form>
<script type="text/javascript">function regCheck(box, type) { var x = new XMLHttpRequest(); x.open("POST", "/httphandler/getNameEmail.ashx"); x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded"); x.onload = function () { document.getElementById(box.name + "_msg").innerHTML = x.responseText == "0" ? "可以使用" : "已被使用"; }; x.send("val=" + encodeURIComponent(box.value) + "&par=reg&type=" + type); }</script>
</body></html>', 1)
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('注册条款', 1, 7, 2, '<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>注册条款</title></head><body><div class="regread">欢迎注册成为本站会员。注册即表示您同意遵守国家法律法规和本站的各项规定，妥善保管自己的帐号和密码。</div>
<form method="get" action="/User/Reg.aspx"><input type="hidden" name="action" value="1" /><input type="submit" value="同意条款，继续注册" /></form>
</body></html>', 1)
GO
INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('会员登录', 1, 7, 3, '<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>会员登录</title></head><body><div id="loginState"></div>
<form method="post" action="/User/Login.ashx"><table>
<tr><td>用户名：</td><td><input type="text" name="txtUserName" maxlength="20" /></td></tr>
<tr><td>密码：</td><td><input type="password" name="txtPwd" maxlength="20" /></td></tr>
<tr><td></td><td><input type="submit" value="登录" /></td></tr>
</table></form>
<p><a href="/User/RegRead.aspx">免费注册</a> <a href="/User/GetPass.aspx">忘记密码</a> <a href="/User/index.aspx">会员中心</a></p>
<script type="text/javascript">var x = new XMLHttpRequest(); x.open("GET", "/httphandler/topName.ashx"); x.onload = function () { if (x.responseText != "") document.getElementById("loginState").innerHTML = x.responseText + "您好，您已登录！<a href=\"/User/index.aspx\">会员中心</a> <a href=\"/User/Exit.ashx\">退出</a>"; }; x.send();</script>
</body></html>', 1)
GO

INSERT INTO MT_Templates (Mo_Name, Mo_Tp, Mo_Channel, Mo_Type, Mo_Content, Mo_IsDefault) VALUES ('积分商城', 1, 3, 1, '<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>积分商城</title></head><body><div class="nav"><a href="/">[$WebName$]</a> <a href="/Product/Pro.aspx">产品中心</a> <a href="/User/index.aspx">会员中心</a></div><div id="prolist"></div>
<script type="text/javascript">var x = new XMLHttpRequest(); x.open("GET", "/httphandler/prosounr.ashx" + location.search); x.onload = function () { document.getElementById("prolist").innerHTML = x.responseText; }; x.send();</script>
<div class="foot">[$WebCopyRight$]</div></body></html>', 1)
GO

-- The default member grade (id 1 = MT_User.u_grade's default), full price.
SET IDENTITY_INSERT MT_grade ON
GO
INSERT INTO MT_grade (id, gradeName, gradetage, gradeintegral, gradedefault) VALUES (1, '普通会员', 1, 0, 1)
GO
SET IDENTITY_INSERT MT_grade OFF
GO

-- Payment methods with the ids and names the code looks for.
SET IDENTITY_INSERT MT_PayOnLine ON
GO
INSERT INTO MT_PayOnLine (pay_ID, pay_Name, pay_JieKou, pay_ZhangHao, pay_PrentID, pay_Email, pay_ZhiChiHB, pay_MiaoShu, pay_MiYao, pay_IsOpen)
VALUES (1, '网银在线', 'https://pay3.chinabank.com.cn/PayGate', '', '', '', '人民币', '网银在线支付', '', 1)
GO
INSERT INTO MT_PayOnLine (pay_ID, pay_Name, pay_JieKou, pay_ZhangHao, pay_PrentID, pay_Email, pay_ZhiChiHB, pay_MiaoShu, pay_MiYao, pay_IsOpen)
VALUES (2, '快钱', 'https://www.99bill.com/gateway/recvMerchantInfoAction.htm', '', '', '', '人民币', '快钱支付', '', 1)
GO
INSERT INTO MT_PayOnLine (pay_ID, pay_Name, pay_JieKou, pay_ZhangHao, pay_PrentID, pay_Email, pay_ZhiChiHB, pay_MiaoShu, pay_MiYao, pay_IsOpen)
VALUES (3, '支付宝', 'https://www.alipay.com/cooperate/gateway.do', '', '', '', '人民币', '支付宝支付', '', 1)
GO
INSERT INTO MT_PayOnLine (pay_ID, pay_Name, pay_JieKou, pay_ZhangHao, pay_PrentID, pay_Email, pay_ZhiChiHB, pay_MiaoShu, pay_MiYao, pay_IsOpen)
VALUES (4, '银行汇款', '', '', '', '', '人民币', '银行汇款', '', 1)
GO
INSERT INTO MT_PayOnLine (pay_ID, pay_Name, pay_JieKou, pay_ZhangHao, pay_PrentID, pay_Email, pay_ZhiChiHB, pay_MiaoShu, pay_MiYao, pay_IsOpen)
VALUES (5, '货到付款', '', '', '', '', '人民币', '货到付款', '', 1)
GO
INSERT INTO MT_PayOnLine (pay_ID, pay_Name, pay_JieKou, pay_ZhangHao, pay_PrentID, pay_Email, pay_ZhiChiHB, pay_MiaoShu, pay_MiYao, pay_IsOpen)
VALUES (6, '财付通', 'https://www.tenpay.com/cgi-bin/v1.0/pay_gate.cgi', '', '', '', '人民币', '财付通支付', '', 1)
GO
SET IDENTITY_INSERT MT_PayOnLine OFF
GO

-- Checkout options: one delivery method and one courier.
INSERT INTO MT_Delivery (dname, ddes, flag) VALUES ('快递', '快递送货上门', 1)
GO
INSERT INTO MT_phydion (phyname, phyUrl, phydes, phyphon) VALUES ('快递公司', '', '', '')
GO

-- One product specification and one product type that lists it (the code splices
-- MT_type.standardid into "id in (...)", so it must not be empty).
INSERT INTO MT_standard (standardname, standardtyoe, standardnote) VALUES ('颜色', '黑色,白色', '')
GO
INSERT INTO MT_type (typename, standardid, attributes) VALUES ('默认类型', '1', '')
GO

-- One brand (the code has no page that adds brands).
INSERT INTO MT_band (bandName) VALUES ('默认品牌')
GO

-- Address drop-downs.
INSERT INTO MT_Provice (ProviceName) VALUES ('北京')
GO
INSERT INTO MT_City (CityName, ProviceId) VALUES ('北京', 1)
GO
