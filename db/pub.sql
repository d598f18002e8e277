-- Pub, HRPublic, Authorize and the small folders (jobs P1-P36, issue 5): rights, messages, prompts,
-- auto-calculation, languages, attendance and self-service settings, outgoing queues.

-- roles and what they grant
CREATE TABLE WebActor (ActorID INTEGER PRIMARY KEY, ActorName NVARCHAR(100), EnableCurDeptRight INT, DeptRightKind NVARCHAR(20));
CREATE TABLE WebActorAssign (ActorAssignID INTEGER PRIMARY KEY AUTOINCREMENT, A0188 INT, ActorID INT, ActorOrder INT, Origin INT, ValidLife DATETIME);
CREATE TABLE WebFunAssign (FunAssignID INTEGER PRIMARY KEY AUTOINCREMENT, ActorID INT, Func_Code NVARCHAR(30), Inherited INT);
CREATE TABLE WebFuncFrame (Func_Code NVARCHAR(30) PRIMARY KEY, ModuleID NVARCHAR(10), Func_Name NVARCHAR(100), Func_Des NVARCHAR(200), Func_Url NVARCHAR(500), Func_Parent NVARCHAR(30), enus NVARCHAR(100), zhtw NVARCHAR(100), OtherLanguage NVARCHAR(100),
  Func_Desenus NVARCHAR(200), Func_Deszhtw NVARCHAR(200), Func_DesOtherLanguage NVARCHAR(200), Disable INT, FOrder NVARCHAR(20), HideDept INT, NeedPassword INT, fa NVARCHAR(50), FunTag INT, PageNote NVARCHAR(500), MGroup NVARCHAR(100), MGroupzhtw NVARCHAR(100), MGroupenus NVARCHAR(100), BaseTable NVARCHAR(50), PromptCon NVARCHAR(500));
CREATE TABLE WebTableAssign (TableAssignID INTEGER PRIMARY KEY AUTOINCREMENT, TableName NVARCHAR(50), ActorID INT, AllowInsert INT, AllowEdit INT, AllowDelete INT, SelectLimit NVARCHAR(500), Inherited INT);
CREATE TABLE WebColumnAssign (ColumnAssignID INTEGER PRIMARY KEY AUTOINCREMENT, ActorID INT, ColumnID INT, AllowEdit INT, Inherited INT);
CREATE TABLE WebDeptAssign (DeptAssignID INTEGER PRIMARY KEY AUTOINCREMENT, ActorID INT, Dept_Code NVARCHAR(50), RightType INT, Inherited INT);
CREATE TABLE WebMulOrgAssign (AssignID INTEGER PRIMARY KEY AUTOINCREMENT, ActorID INT, OrgCode NVARCHAR(50), RightType INT, Inherited INT);
CREATE TABLE WebWorkerAssign (WorkerAssignID INTEGER PRIMARY KEY AUTOINCREMENT, ActorID INT, BM NVARCHAR(20), RightType INT, Inherited INT);
CREATE TABLE WebRecordRight (RecordRightID INTEGER PRIMARY KEY AUTOINCREMENT, ActorID INT, TableName NVARCHAR(50), ConText NVARCHAR(4000), SetId INT);
CREATE TABLE WebRptAssign (RptAssignID INTEGER PRIMARY KEY AUTOINCREMENT, Rpt_ID INT, ActorID INT, RightType INT, Inherited INT, ReadOnlyType INT);
CREATE TABLE WebDeptLeader (Dept_Code NVARCHAR(50), BossE0101 INT, BossA0188 INT);
CREATE TABLE WebPasswordRule (EnableRule INT, MinLenth INT, NeedChar INT, NeedUpperCase INT, NeedLowerCase INT, NeedNumber INT, NeedSpecialChar INT, SpecialCharList NVARCHAR(100), EnableLoginPwdRule INT, MaxLenth INT);
CREATE TABLE WebUserId (A0188 INT PRIMARY KEY, WebUserId NVARCHAR(36), LogTime DATETIME);
-- a second organisation tree (MulOrg) and its code table with rights (RightCode)
CREATE TABLE MulOrg (OrgID INTEGER PRIMARY KEY AUTOINCREMENT, OrgCode NVARCHAR(50), OrgName NVARCHAR(100), ParentCode NVARCHAR(50), Endmark NVARCHAR(1), Grade INT, FullName NVARCHAR(200), Enus NVARCHAR(100), Zhtw NVARCHAR(100), Disable INT, ChiefLeader INT);

-- messages, prompts, auto-calculation
CREATE TABLE WebShortMessage (MessageID NVARCHAR(50) PRIMARY KEY, A0188 INT, Receiver NVARCHAR(2000), Title NVARCHAR(200), Content NVARCHAR(4000), SendTime DATETIME DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE WebMessageMap (Mapid INTEGER PRIMARY KEY AUTOINCREMENT, MessageID NVARCHAR(50), A0188 INT, ReadTag INT DEFAULT 0);
CREATE TABLE WebAttachMain (AttachID INTEGER PRIMARY KEY AUTOINCREMENT, TableName NVARCHAR(50), KeyFieldValue NVARCHAR(50), FileName NVARCHAR(200));
CREATE TABLE WebAutoPrompt (PromptId INTEGER PRIMARY KEY AUTOINCREMENT, PromptName NVARCHAR(100), ReceiverType INT, Receivers NVARCHAR(2000), PromptContent NVARCHAR(4000), PromptSql NVARCHAR(4000), PromptCycle INT, PromptTime INT, PromptOnSql INT, PromptType INT, PromptWithSql INT, LastTime DATETIME, A0188 INT);
CREATE TABLE WebAutoCalculate (CalId INTEGER PRIMARY KEY AUTOINCREMENT, CalName NVARCHAR(100), ModuleId NVARCHAR(10), BaseTable NVARCHAR(50), Expression NVARCHAR(4000), RightControl INT, CalCycle INT, CalTime NVARCHAR(50), LastTime DATETIME, CalAuto INT, SqlParams NVARCHAR(4000), ErrorInfo NVARCHAR(1000), OPName NVARCHAR(100));
CREATE TABLE AutoCalParas (ParaName NVARCHAR(50), EnableErrorAlarm INT);
CREATE TABLE WebLangDetail (KeyName NVARCHAR(100) PRIMARY KEY, zh_cn NVARCHAR(500), en_us NVARCHAR(500), zh_tw NVARCHAR(500));

-- attendance, self-service, WeChat settings and the outgoing queues
CREATE TABLE K_Paras (ParamId INT PRIMARY KEY, Param_Name NVARCHAR(50), Date_Start INT, StartAtLastMonth INT, LeaveMode INT, CardMode INT, OverMode INT, OutMode INT, LeaveApproveFlag INT, LeaveOnOffFlag INT);
CREATE TABLE KQParas (ParamID INT PRIMARY KEY, ParaName NVARCHAR(30), Enable INT, Issue NVARCHAR(50), DayProc NVARCHAR(100), DayFmu NVARCHAR(500), OverFmu NVARCHAR(500), OverIsWork NVARCHAR(10), ErrorCollect NVARCHAR(10), CardIsShift NVARCHAR(10), MonthProc NVARCHAR(100), MonthFmu NVARCHAR(500),
  IsDaiQing INT, DaiQingCond NVARCHAR(500), MonthApprove NVARCHAR(10), ShiftRecordLimits INT, CardRecordLimits INT, DayRecordLimits INT, FindOver NVARCHAR(10), LeaveApprove NVARCHAR(10), OutApprove NVARCHAR(10), WeekAttJoinA01B INT);
CREATE TABLE MssDefaultEmpClass (ID INTEGER PRIMARY KEY AUTOINCREMENT, A0188 INT, Dept_Code NVARCHAR(50), GroupLBBH NVARCHAR(200));
CREATE TABLE WeiXin_Basic (ServerURL NVARCHAR(500), DeptCondition NVARCHAR(2000), UserCondition NVARCHAR(2000), GoToWorkTime DATETIME, AfterWorkTime DATETIME, CorpID NVARCHAR(100), Secret NVARCHAR(200));
CREATE TABLE WeiXin_Paras (ParaName NVARCHAR(50), A01WeixinIdField NVARCHAR(50));
CREATE TABLE SmsList (ID INTEGER PRIMARY KEY AUTOINCREMENT, MobilePhone NVARCHAR(40), A0101 NVARCHAR(40), Content NVARCHAR(2000), Title NVARCHAR(100), SendCount INT, SendTime DATETIME, EID INT);
CREATE TABLE WebEmailOutBox (ID INTEGER PRIMARY KEY AUTOINCREMENT, RecipientList NVARCHAR(4000), CCList NVARCHAR(4000), Subject NVARCHAR(1000), Body NVARCHAR(4000), MailType INT);
CREATE TABLE WeiXin_OutBox (ID INTEGER PRIMARY KEY AUTOINCREMENT, FromName NVARCHAR(200), Author NVARCHAR(200), Title NVARCHAR(100), Contents NVARCHAR(2000), FileUrl NVARCHAR(200), Content_Source_Url NVARCHAR(500), ToUser NVARCHAR(100), CorpId NVARCHAR(50), AgentId INT, MessgeType NVARCHAR(50));
