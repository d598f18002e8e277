-- SQLite schema of the tables and views the jobs read and write (the product's database is SQL Server).
-- Files in db/ are run in name order: this one holds the tables that many areas share.

-- SQL Server's catalogue, as the SQLite branches query it
CREATE VIEW sysobjects AS
SELECT name COLLATE NOCASE AS name,
       CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE type END AS xtype,
       CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE type END AS type
FROM sqlite_master;
-- its columns: id is object_id(table name) as the connection registers object_id (the name in lower case)
CREATE VIEW syscolumns AS
SELECT lower(m.name) AS id, p.name COLLATE NOCASE AS name, p.cid + 1 AS colid
FROM sqlite_master m, pragma_table_info(m.name) p
WHERE m.type IN ('table', 'view');

CREATE TABLE WebParams (ParamName NVARCHAR(100) PRIMARY KEY, ParamValue NVARCHAR(4000));

CREATE TABLE WebGridPageSize (Func_Code NVARCHAR(50), A0188 INT, Size INT);
CREATE TABLE WebGridNumRecord (Func_Code NVARCHAR(50), A0188 INT, NumRecord NVARCHAR(50));
CREATE TABLE WebGridFrozenColumnsCount (Func_Code NVARCHAR(50), A0188 INT, FrozenColumnsCount INT);


-- employees, departments and the web column metadata
CREATE TABLE A01 (A0188 INTEGER PRIMARY KEY, A0101 NVARCHAR(50), A0190 NVARCHAR(50), A0191 NVARCHAR(20), Dept_Code NVARCHAR(50), Deleted INT, OPDate DATETIME, Email NVARCHAR(100), ADAccountName NVARCHAR(50), ADTitle NVARCHAR(100), ADPassword NVARCHAR(100), E0101 INT, CellPhone NVARCHAR(40), CorpId NVARCHAR(50), PasswordString NVARCHAR(100), PasswordForSelf NVARCHAR(100), Signed INT, KqPatSet NVARCHAR(20), A0107 NVARCHAR(10), A0111 DATETIME, A0141 DATETIME, WeiXinID NVARCHAR(100), AbnormalAtt INT, JoinDays INT, TeamCount INT, A0152 NVARCHAR(20), A0177 NVARCHAR(18), CardNo NVARCHAR(50), ADNo NVARCHAR(20), ADPrincipalName NVARCHAR(100));
CREATE TABLE B01 (Dept_Code NVARCHAR(50) PRIMARY KEY, Content NVARCHAR(100), ParentCode NVARCHAR(50), EndMark NVARCHAR(1), Grade INT, Kind NVARCHAR(20), B0110 NVARCHAR(50), ContentEnus NVARCHAR(100), ContentZhtw NVARCHAR(100), ContentOtherLanguage NVARCHAR(100), HeadCount INT, Disable INT, Dept_Id INT, DeptDummy INT, Signed INT, BossE0101 INT, BossA0188 INT, OPDate DATETIME);
CREATE TABLE WebColumns (ColumnId INTEGER PRIMARY KEY AUTOINCREMENT, TableName NVARCHAR(50), ColName NVARCHAR(50), DisplayLabel NVARCHAR(100), ColTag NVARCHAR(200), ColProperty INT, ColOrder INT, ColType NVARCHAR(15), ColWidth INT, ColPrecision INT, ColNull INT, ColDefault NVARCHAR(60), DisplayWidth INT, DisplayFormat NVARCHAR(80), EditFormat NVARCHAR(1000), ColVarify NVARCHAR(255), VarifyMsg NVARCHAR(255), ColVisible INT, ColGroup NVARCHAR(200), ColGroupEnus NVARCHAR(200), ColGroupZhtw NVARCHAR(200), EnUs NVARCHAR(50), ZhTw NVARCHAR(50), OtherLanguage NVARCHAR(50), PopupWindow CHAR(1), ColSaveChanged CHAR(1), MinValue NVARCHAR(30), MaxValue NVARCHAR(30), Encrypt INT, GridShowMaxLen INT, QuerySql NVARCHAR(500), QuerySqlTarget NVARCHAR(200), QuerySqlRight INT, NewRow INT, MultiSel INT, AppScope NVARCHAR(50), NavigateUrl NVARCHAR(1000), Sorting NVARCHAR(1), PlaceHolder NVARCHAR(100), PlaceHolderEnus NVARCHAR(200), PlaceHolderZhtw NVARCHAR(200), GridColumnAlign NVARCHAR(20), Tip NVARCHAR(500));

-- table, form and module metadata, code tables (DBObject, DBFun, Qry, Rpt and others)
CREATE TABLE WebTables (TableName NVARCHAR(50) PRIMARY KEY, TableLabel NVARCHAR(100), TableOrder INT, Grades INT, TableTypeID INT, Acessable NVARCHAR(10), TableVisible INT, ModuleId NVARCHAR(100), AcessModule NVARCHAR(100), enus NVARCHAR(100), zhtw NVARCHAR(100), OtherLanguage NVARCHAR(100), TableDes NVARCHAR(500), TableTag NVARCHAR(200), EnableAttachManage NVARCHAR(10), LinkCalculate NVARCHAR(500));
CREATE TABLE FormMain (Id INTEGER PRIMARY KEY AUTOINCREMENT, FormCode NVARCHAR(50), PrimaryTable NVARCHAR(50), AfterApprove NVARCHAR(2000), AfterCancle NVARCHAR(2000));
CREATE TABLE FormColumns (Id INTEGER PRIMARY KEY AUTOINCREMENT, FormID INT, ColSpan INT, RowHeight INT, SysTag NVARCHAR(20), ColumnID INT, TableName NVARCHAR(50), ColName NVARCHAR(50), DisplayLabel NVARCHAR(100), ColTag NVARCHAR(200), ColProperty INT, ColOrder INT, ColType NVARCHAR(15), ColWidth INT, ColPrecision INT, ColNull INT, ColDefault NVARCHAR(60), DisplayWidth INT, DisplayFormat NVARCHAR(80), EditFormat NVARCHAR(1000), ColVarify NVARCHAR(255), VarifyMsg NVARCHAR(255), ColVisible INT, ColGroup NVARCHAR(200), ColGroupEnus NVARCHAR(200), ColGroupZhtw NVARCHAR(200), EnUs NVARCHAR(50), ZhTw NVARCHAR(50), OtherLanguage NVARCHAR(50), PopupWindow CHAR(1), ColSaveChanged CHAR(1), MinValue NVARCHAR(30), MaxValue NVARCHAR(30), Encrypt INT, GridShowMaxLen INT, QuerySql NVARCHAR(500), QuerySqlTarget NVARCHAR(200), QuerySqlRight INT, NewRow INT, MultiSel INT, AppScope NVARCHAR(50), NavigateUrl NVARCHAR(1000), Sorting NVARCHAR(1), PlaceHolder NVARCHAR(100), PlaceHolderEnus NVARCHAR(200), PlaceHolderZhtw NVARCHAR(200), GridColumnAlign NVARCHAR(20), Tip NVARCHAR(500));
CREATE TABLE WebModuleInfo (ModuleId NVARCHAR(10) PRIMARY KEY, ModuleName NVARCHAR(100), MainTable NVARCHAR(50), KeyFields NVARCHAR(200), AnnexKeys NVARCHAR(200), Enus NVARCHAR(100), Zhtw NVARCHAR(100), OtherLanguage NVARCHAR(100), Morder NVARCHAR(10), ClassId NVARCHAR(10));
CREATE TABLE WebConditionSet (SetId INTEGER PRIMARY KEY AUTOINCREMENT, SetCaption NVARCHAR(255), LogicalExpression NVARCHAR(255), SQLExpression NVARCHAR(4000));
CREATE TABLE WebConditionItem (ItemID INTEGER PRIMARY KEY AUTOINCREMENT, SetId INT, ColumnID INT, IsPre INT, Operator INT, ItemValue NVARCHAR(255), Caption NVARCHAR(255), LabelNo INT, FunExp NVARCHAR(255));
CREATE TABLE BM_KK (BM0000 NVARCHAR(50) PRIMARY KEY, MC0000 NVARCHAR(100), PARENTBM NVARCHAR(50), Grade INT, PYDM NVARCHAR(50), ENDMARK INT, enus NVARCHAR(100), zhtw NVARCHAR(100), OtherLanguage NVARCHAR(100), Disable INT, TableName NVARCHAR(50));
CREATE TABLE E01 (E0101 INTEGER PRIMARY KEY, MC0000 NVARCHAR(100), Enus NVARCHAR(100), Zhtw NVARCHAR(100), OtherLanguage NVARCHAR(100), E0107 INT);
CREATE TABLE BM_ZWTX (ID INTEGER PRIMARY KEY AUTOINCREMENT, BM0000 NVARCHAR(50), MC0000 NVARCHAR(100), PARENTBM NVARCHAR(50), Grade INT, ENDMARK INT, Independent INT);
