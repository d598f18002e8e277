-- Personnel changes (TelleLia.Change) and employees (TelleLia.Emp)

-- change templates, their field lists, instances, approval opinions and to-dos
CREATE TABLE RYTransTemplates (TemplateID INTEGER PRIMARY KEY AUTOINCREMENT, ModuleId NVARCHAR(2), Caption NVARCHAR(60), CaptionEnus NVARCHAR(200), CaptionZhtw NVARCHAR(200),
  TransTableName NVARCHAR(20), CreateDate DATETIME, TemplateType INT, ApproveNeeded SMALLINT, RYLeibie NVARCHAR(255), Active SMALLINT, Description TEXT,
  SelectShowSql TEXT, SelectBeforeSql TEXT, InsertFields TEXT, InsertSql TEXT, Stage SMALLINT, NoticeCode NVARCHAR(30), SelectUpdateChangeSql TEXT,
  SelectUpdateLogSql TEXT, SelectInsertRYLeibieSql TEXT, AllowEss INT, NoDuplicate INT, Condition NVARCHAR(4000), ConditionSetID INT, FilterEmp INT, EnableType INT, NeedAttach INT);
CREATE TABLE RYTransFields (FieldID INTEGER PRIMARY KEY AUTOINCREMENT, TemplateID INT, FieldType INT, ColumnID INT, SourceColumnID INT, TargetColumnID INT, ColumnValue NVARCHAR(255));
CREATE TABLE RYTransInstances (TransactionID INTEGER PRIMARY KEY AUTOINCREMENT, Stage SMALLINT, Result SMALLINT, ApplyTime DATETIME, SignTime DATETIME, NoticeCode NVARCHAR(30),
  TemplateID INT, A0188 INT, Signer INT, Applyer INT, Active SMALLINT DEFAULT 1, OPName NVARCHAR(100));
CREATE TABLE RySpyj (ID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INT, Signer INT, SignTime DATETIME, Spyj NVARCHAR(500), Stage INT);
CREATE TABLE OAInfoService (ID INTEGER PRIMARY KEY AUTOINCREMENT, TransID INT, Template NVARCHAR(20), Stage NVARCHAR(50), Flag INT, Signer INT, Title NVARCHAR(200), Func_Url NVARCHAR(500));

-- employee photos, attachments and AD servers
CREATE TABLE A20 (A0188 INT PRIMARY KEY, photo BLOB, type INT, lifephoto BLOB, lifetype INT, cardphoto BLOB, cardtype INT, AutographPhoto BLOB, Autographtype INT);
CREATE TABLE ZPPhoto (A0188 INT PRIMARY KEY, photo BLOB, type INT);
CREATE TABLE RYDocuments (RecordID INTEGER PRIMARY KEY AUTOINCREMENT, A0188 INT, DName NVARCHAR(100), DFile BLOB, DFileName NVARCHAR(200));
CREATE TABLE HDocuments (RecordID INTEGER PRIMARY KEY AUTOINCREMENT, A0188 INT, DName NVARCHAR(100), DFile BLOB, DFileName NVARCHAR(200), Url1 NVARCHAR(500));
CREATE TABLE WebADServer (ADNo NVARCHAR(20), ADServer NVARCHAR(200), DefaultServer INT);

-- employee add/delete log and change notices to payroll
CREATE TABLE EmpChangeLog (LogID INTEGER PRIMARY KEY AUTOINCREMENT, ChgDate DATETIME, ChgType SMALLINT, A0188 INT, UserID INT, LogFlag NVARCHAR(30));
CREATE TABLE EmpChangeLogHistory (LogID INT, ChgDate DATETIME, ChgType SMALLINT, A0188 INT, UserID INT, LogFlag NVARCHAR(30));
CREATE TABLE GZ_ChangeLog (LogType INT, LogID INT, Patbm NVARCHAR(20), State INT, OperateA0188 INT, OperateDate DATETIME);
CREATE TABLE gz_stat (patbm NVARCHAR(20), gz_ym NVARCHAR(10), A_id INT, condition NVARCHAR(2000));
CREATE TABLE gz_patset (BM0000 NVARCHAR(10), PAT_TABLE NVARCHAR(50));
