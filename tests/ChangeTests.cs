/*
 * Tests personnel-change templates and their instances end to end against a SQLite test database.
 * Before every test, the constructor seeds two employees, a department, a category code, the A01
 * and A15 column metadata and the business-table type. SaveTransferTemplate then saves a template
 * whose business table gets before and after columns for each changed field, and Start opens one
 * instance per employee and fills in the after department. Each test then drives submit, approve,
 * reject, cancel or notice calls on ChangeInstanceClass and EmpChangeNotice. It reads A01, A15 and
 * the log, to-do and message tables back through TestDb to see what was applied.
 */
using System;
using TelleLia.Change;
using TelleLia.DBFun;
using TelleLia.Emp;
using TelleLia.Qry;
using TelleLia.WorkFlow;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>
    /// Personnel changes on a "调动" template that changes A01.Dept_Code (logged into A15.A1502) and A01.E0101.
    /// Employees 1 and 2 are in department 01; columns: 1 A01.A0188, 2 A01.A0101, 3 A01.Dept_Code, 4 A01.E0101, 5 A15.A1502.
    /// </summary>
    public class ChangeTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this seeding runs before
        /// every test. Counts and names asserted below, such as A41 for the first saved template,
        /// assume that only these rows exist.
        /// </summary>
        public ChangeTests()
        {
            TestDb.Create();
            // The WebTableType row of type 9 with prefix A4 is what the tests expect new business
            // tables to be named from (A41, then A42). The BM_KK row for category '1' is what lets
            // Approve2 apply a change. A15 is created by hand because WebTables only holds its
            // metadata.
            TestDb.Exec(@"insert into A01 (A0188, A0101, A0190, A0191, Dept_Code, Deleted, Signed) values (1, '张三', 'E001', '1', '01', 0, 1), (2, '李四', 'E002', '1', '01', 0, 1);
insert into BM_KK (BM0000, MC0000, TableName) values ('1', '在职', 'K1');
insert into B01 (Dept_Code, Content, ParentCode, Grade, Dept_Id, Signed) values ('01', '总公司', 'ROOT', 1, 1, 1);
insert into WebTables (TableName, TableLabel, TableTypeID, ModuleId, TableVisible, TableOrder, Grades) values ('A01', '员工', 1, '03', 1, 1, 1), ('A15', '调动记录', 2, '03', 1, 15, 1);
insert into WebColumns (TableName, ColName, DisplayLabel, ColType, ColWidth, ColPrecision, ColNull, ColOrder, ColProperty, ColVisible, DisplayWidth) values
 ('A01', 'A0188', '编号', 'INT', 4, 0, 0, 1, 1, 1, 10), ('A01', 'A0101', '姓名', 'NVARCHAR', 50, 0, 1, 2, 0, 1, 10), ('A01', 'DEPT_CODE', '部门', 'NVARCHAR', 50, 0, 1, 3, 0, 1, 10),
 ('A01', 'E0101', '岗位', 'INT', 4, 0, 1, 4, 0, 1, 10), ('A15', 'A1502', '调后部门', 'NVARCHAR', 50, 0, 1, 2, 0, 1, 10);
create table A15 (RecordID INTEGER PRIMARY KEY AUTOINCREMENT, A0188 INT, A_ID INT, A1502 NVARCHAR(50), A1503 NVARCHAR(50), Signed INT);
insert into WebTableType (TableTypeID, TableTypeDes, TableVisible, AcessModule, ModuleId, TablePreFix) values (9, '业务表', 1, '03', '03', 'A4');
insert into WebTableTemplate (TableTypeID, ColName, ColOrder, ColType, ColWidth, ColPrecision, ColNull, DisplayLabel, DisplayWidth, ColVisible, ColProperty) values
 (9, 'TransactionID', 1, 'INT', 4, 0, 1, '业务号', 10, 0, 0), (9, 'EnableTime', 2, 'DATETIME', 8, 0, 1, '生效日期', 10, 1, 0);");
        }

        /// <summary>
        /// The tests pass 1 or 2 for that many approval levels, with one rights code per level.
        /// They pass 0 for the payroll notice cases and -2 for the case handed to the workflow.
        /// </summary>
        private static ChangeTemplateClass SaveTransferTemplate(int approveLevel)
        {
            ChangeFieldList changes = new ChangeFieldList();
            // Column ids follow WebColumns insert order: 3 is A01.Dept_Code and 5 is A15.A1502, so
            // a department change is logged into A15. Saving gives it the before and after columns
            // t1 and t2, t being the business table name.
            changes.Add(new ChangeField { SourceColumnID = 3, TargetColumnID = 5 });
            // E0101 (column 4) changes without a log target; its before and after columns become
            // t3 and t4.
            changes.Add(new ChangeField { SourceColumnID = 4 });
            ChangeFieldList shown = new ChangeFieldList();
            // Column 2, A0101, is only shown beside each instance; ConcatShowSql is expected to
            // list it.
            shown.Add(new ChangeField { ColumnID = 2 });
            ChangeTemplateClass template = new ChangeTemplateClass
            {
                ModuleId = "03", Caption = "调动", ApproveLevel = approveLevel, TransactionTypeEnum = TelleLia.Change.ChangeTypeEnum.AdditionType,
                RYLeibieList = "", AllowEss = "0", NoDuplicate = "0", FilterEmp = "0", ConditionSet = new ConSet { ConditionCollection = new ConItemList() },
                ChangeFieldList = changes, AffectFieldList = new ChangeFieldList(), LogFieldList = new ChangeFieldList(),
                ReserveFieldList = new ChangeFieldList(), ShownFieldList = shown
            };
            // Saving creates the business table, the RYTransFields rows, the insert SQL and one
            // rights code per approval level. It also fills in the TemplateID and TransTableName
            // that the callers read.
            template.SaveTemplate();
            return template;
        }

        /// <summary>Starts instances for employees 1 and 2 and writes the new department into each after column.</summary>
        private static string[] Start(ChangeTemplateClass template, string newDept)
        {
            // User 9 becomes the applicant; E10 adds an A01 row for 9 to receive messages.
            // InsertTrans returns the new instance ids as a comma list in the order of "1,2", so
            // ids[0] belongs to employee 1, as the later Dept(1) and message checks rely on.
            string[] ids = new ChangeInstanceClass { UserID = 9 }.InsertTrans(template.TemplateID, "1,2").Split(',');
            // With no where clause, every instance of the template gets the new department in its
            // after column t2. That column is what an approval copies into A01.Dept_Code.
            TestDb.Exec("update " + template.TransTableName + " set " + template.TransTableName + "2 = '" + newDept + "'");
            return ids;
        }

        /// <summary>
        /// Counts the rows a SQL string returns through the application's own data layer; it is
        /// used on the generated notice queries.
        /// </summary>
        private static int Rows(string sql) => new MyHRDAL.THRDAL().ExecuteWithQuery(sql).Tables[0].Rows.Count;

        /// <summary>
        /// Reads the employee's current A01.Dept_Code to see whether an approval has been applied
        /// yet.
        /// </summary>
        private static object Dept(int a0188) => TestDb.Scalar("select Dept_Code from A01 where A0188 = " + a0188);

        /// <summary>
        /// Two FieldType 1 rows (the before columns) are expected, and the Dept_Code after column
        /// carries A15.A1502 as its target. The insert SQL fills only t1, t3 and TransactionID.
        /// With level 2, the highest rights code ends in ":2". NoticeCode is 30 ones while A15 is
        /// outside module 01.
        /// </summary>
        [Fact]
        public void E1_SaveTemplate_MakesTheBusinessTableItsFieldListsSqlAndRights()
        {
            ChangeTemplateClass saved = SaveTransferTemplate(2);
            string t = saved.TransTableName;

            Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from RYTransFields where FieldType = 1")));
            Assert.Equal(t + "1", TestDb.Scalar("select c.ColName from RYTransFields f, WebColumns c where f.ColumnID = c.ColumnId and f.FieldType = 1 and f.SourceColumnID = 3"));
            Assert.Equal(t + "2", TestDb.Scalar("select c.ColName from RYTransFields f, WebColumns c where f.ColumnID = c.ColumnId and f.FieldType = 2 and f.SourceColumnID = 3 and f.TargetColumnID = 5"));
            Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from RYTransFields where FieldType = 6")));
            TestDb.Exec("insert into " + t + " (TransactionID, " + t + "1, " + t + "2, " + t + "3, " + t + "4) values (0, '01', '02', 1, 2)");
            Assert.Equal("insert into " + t + " (" + t + "1, " + t + "3, TransactionID) values('@" + t + "1', @" + t + "3, '@TransactionID')", new ChangeTemplateClass(saved.TemplateID, ChangeFieldTypeEnum.None).InsertSql);
            Assert.Equal("030403:" + saved.TemplateID + ":2", TestDb.Scalar("select max(Func_Code) from WebFuncFrame where Func_Code like '030403:%'"));
            Assert.Equal(new string('1', 30), saved.NoticeCode);
        }

        /// <summary>
        /// Both saves sit in one tuple, which evaluates left to right, so the first saved template
        /// must be A41 and the second A42.
        /// </summary>
        [Fact]
        public void E1_TwoNewTemplates_GetTwoBusinessTables()
        {
            Assert.Equal(("A41", "A42"), (SaveTransferTemplate(1).TransTableName, SaveTransferTemplate(1).TransTableName));
        }

        /// <summary>
        /// A fixed value '7' on the E0101 after fields must survive loading with Reserve and saving
        /// again. The reread template still logs into A15, its log SQL naming A15_A1502, and writes
        /// '7' in its insert SQL.
        /// </summary>
        [Fact]
        public void E1_SaveTemplate_LoadedAndSavedAgainKeepsItsLogTargetsAndFixedValues()
        {
            int id = SaveTransferTemplate(2).TemplateID;
            TestDb.Exec("update RYTransFields set ColumnValue = '7' where FieldType in (2, 6) and SourceColumnID = 4");
            new ChangeTemplateClass(id, ChangeFieldTypeEnum.Reserve).SaveTemplate();
            ChangeTemplateClass read = new ChangeTemplateClass(id, ChangeFieldTypeEnum.None);
            Assert.Contains("A15_A1502", read.SelectUpdateLogSql);
            Assert.Contains("'7'", read.InsertSql);
        }

        /// <summary>
        /// Once A15 belongs to module 01, a template logging into it stores a NoticeCode that
        /// starts with "10" instead of "11". It is read here from the RYTransTemplates row.
        /// </summary>
        [Fact]
        public void E1_SaveTemplate_ANewTemplateOfPayrollFieldsIsNoticedToPayroll()
        {
            TestDb.Exec("update WebTables set ModuleId = '01' where TableName = 'A15'");
            int id = SaveTransferTemplate(0).TemplateID;
            Assert.Equal("10" + new string('1', 28), TestDb.Scalar("select NoticeCode from RYTransTemplates where TemplateID = " + id));
        }

        /// <summary>
        /// Loading with Affect fills two after fields and two affect fields, one per changed
        /// column, and one shown field. The source-field ids for columns 3 and 4 are expected two
        /// apart. The template is the only active one in module 03. A level 1 template has a single
        /// rights code, ending in ":1".
        /// </summary>
        [Fact]
        public void E2_ReadAndListTemplates()
        {
            int id = SaveTransferTemplate(1).TemplateID;
            ChangeTemplateClass read = new ChangeTemplateClass(id, ChangeFieldTypeEnum.Affect);
            Assert.Equal("调动", read.Caption);
            Assert.Equal(2, read.AfterFieldList.Count);
            Assert.Equal(2, read.AffectFieldList.Count);
            Assert.Single(read.ShownFieldList);
            Assert.Equal(3, new ChangeField().GetSourceFieldId(id, 4) - new ChangeField().GetSourceFieldId(id, 3) + 1);
            Assert.Single(read.GetTransList("03", DataStatEnum.Yes));
            Assert.True(read.IsExistCaption("调动", 0));
            Assert.Equal(new[] { "030403:" + id + ":1" }, read.GetApproveFuncCodeList(id).ToArray());
            Assert.Contains("A01.A0101", read.ConcatShowSql());
        }

        /// <summary>
        /// A template with a submitted instance can be neither stopped nor deleted. After the
        /// reject, StopTemplate succeeds and drops it from the active list, and ResumeTemplate
        /// brings it back. Delete removes both its RYTransTemplates row and its business table.
        /// </summary>
        [Fact]
        public void E3_StopResumeAndDeleteATemplate()
        {
            ChangeTemplateClass template = SaveTransferTemplate(1);
            string[] ids = Start(template, "02");
            new ChangeInstanceClass().SubmitTrans(int.Parse(ids[0]), 9);
            Assert.False(template.StopTemplate(template.TemplateID));
            Assert.False(template.Delete(template.TemplateID));

            new ChangeInstanceClass().RejectTrans(ids[0], 9);
            Assert.True(template.StopTemplate(template.TemplateID));
            Assert.Empty(template.GetTransList("03", DataStatEnum.Yes));
            Assert.True(template.ResumeTemplate(template.TemplateID));
            Assert.True(template.Delete(template.TemplateID));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from RYTransTemplates")));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from sqlite_master where name = '" + template.TransTableName + "'")));
        }

        /// <summary>
        /// With two levels, approver 7 moves the first instance to stage 1, but it stays Signing
        /// and A01 is untouched. Approver 8 finishes it: A01.Dept_Code becomes 02, an A15 row with
        /// A_ID 1 is added, and RySpyj holds one opinion per approval. The rejected second instance
        /// can't be approved, so employee 2 keeps 01.
        /// </summary>
        [Fact]
        public void E4_to_E7_TwoLevelApproval_AppliesTheChangeToA01WithItsLog_AndARejectedOneLeavesA01()
        {
            ChangeTemplateClass template = SaveTransferTemplate(2);
            string[] ids = Start(template, "02");
            Assert.Equal(2, ids.Length);
            Assert.Equal("01", TestDb.Scalar("select " + template.TransTableName + "1 from " + template.TransTableName + " where TransactionID = " + ids[0]));
            int first = int.Parse(ids[0]), second = int.Parse(ids[1]);
            ChangeInstanceClass instance = new ChangeInstanceClass();

            Assert.Equal(0, instance.SubmitTrans(first, 9));
            Assert.Equal(0, instance.SubmitTrans(second, 9));
            Assert.Equal(ApproveResultTypeEnum.Signing, new ChangeInstanceClass(first).Result);

            Assert.True(instance.ApproveTrans(first, 7, false));
            Assert.Equal(ApproveResultTypeEnum.Signing, instance.ResultTypeEnum);
            Assert.Equal(1, new ChangeInstanceClass(first).Stage);
            Assert.Equal("01", Dept(1));

            Assert.True(instance.ApproveTrans(first, 8, false));
            Assert.Equal(ApproveResultTypeEnum.Approved, new ChangeInstanceClass(first).Result);
            Assert.Equal("02", Dept(1));
            Assert.Equal("02", TestDb.Scalar("select A1502 from A15 where A0188 = 1 and A_ID = 1"));
            Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from RySpyj where TransactionID = " + first)));

            instance.RejectTrans(ids[1], 7);
            Assert.Equal(ApproveResultTypeEnum.Reject, new ChangeInstanceClass(second).Result);
            Assert.False(instance.ApproveTrans(second, 7, false));
            Assert.Equal("01", Dept(2));
        }

        /// <summary>
        /// Level -2 sends the submit to the workflow. The FlowType row makes the business table the
        /// flow's table, keyed by TransactionID, and the flow runs begin → n1 → end with dealer 2
        /// at n1. After the submit, the stage stays -2, FlowExeMain holds the instance id, and n1
        /// is pending for dealer 2.
        /// </summary>
        [Fact]
        public void E5_SubmitToTheWorkflow_HandsTheInstanceToeWorkFlow2()
        {
            ChangeTemplateClass template = SaveTransferTemplate(-2);
            TestDb.Exec(@"insert into FlowType (BM0000, PrimaryTable, ForeignTable, JoinKey, PrimaryKey, FormCode, ApproveUpdateSql, ApproveSp, RefuseUpdateSql, RefuseSp) values ('0302', '" + template.TransTableName + @"', '', '', '" + template.TransTableName + @".TransactionID', '', '', '', '', '');
insert into FlowPatSet (PatName, PatEnable) values ('默认', 1);
insert into FlowMain (PatSetId, FlowType, FlowName, FlowEnable, FlowGrade, FlowCondition, FlowGroup) values (1, '0302', '调动', '1', '1', '', '人事');
insert into FlowNode (NodeCode, NodeName, FlowID, DealType, Dealer, NodeDealType, NodeRelation, UnFindDealer, PastDealer, SelectDealerByHand, InsideRelation, NoticeMsg, SamePrevDealerPass, SameBefDealerPass, MApprove, SubFlowType, SubFlowAsync, SubFlowTitle, SubFlowFieldMap, RecordDealer)
 values ('begin', 'begin', 1, 0, '', '审批', '普通', '', '否', '否', 1, '', '否', '否', 0, '', 0, '', '', '否'), ('n1', 'n1', 1, 0, '2', '审批', '普通', '', '否', '否', 1, '', '否', '否', 0, '', 0, '', '', '否');
insert into FlowAction (FlowId, ""Begin"", ""End"", ConditionType, Condition) values (1, 'begin', 'n1', 0, ''), (1, 'n1', 'end', 0, '');");
            int id = int.Parse(Start(template, "02")[0]);
            ChangeInstanceClass instance = new ChangeInstanceClass { WorKFlowClass = new eWorkFlow2(null, "9") };

            Assert.Equal(0, instance.SubmitTrans(id, 9));

            Assert.Null(instance.LastException);
            Assert.Equal(-2, new ChangeInstanceClass(id).Stage);
            Assert.Equal(id.ToString(), TestDb.Scalar("select KeyFieldValue from FlowExeMain where FlowTable = '" + template.TransTableName + "'").ToString());
            Assert.Equal("审批中", TestDb.Scalar("select Stat from FlowOnApprove where NodeCode = 'n1' and Dealer = '2'"));
        }

        /// <summary>
        /// A15.A1503 is added with ColNull 0, which makes that log field required. ClearDictionary
        /// drops the cached column metadata so that the next submit sees the new column. The submit
        /// then returns -1 with the asserted message.
        /// </summary>
        [Fact]
        public void E5_Submit_ChecksRequiredLogFieldsAndHeadCount()
        {
            ChangeTemplateClass template = SaveTransferTemplate(1);
            int id = int.Parse(Start(template, "02")[0]);
            TestDb.Exec("insert into WebColumns (TableName, ColName, DisplayLabel, ColType, ColWidth, ColPrecision, ColNull, ColOrder, ColProperty, ColVisible, DisplayWidth) values ('A15', 'A1503', '调动原因', 'NVARCHAR', 50, 0, 0, 3, 0, 1, 10)");
            TelleLia.DBObject.HrWebColumns.ClearDictionary();
            ChangeInstanceClass instance = new ChangeInstanceClass();
            Assert.Equal(-1, instance.SubmitTrans(id, 9));
            Assert.Equal("错误：调动记录的调动原因是必填项，不能为空！", instance.LastException.Message);

            // The required column is removed again, and position 10 gets E0107 1 with employee 2
            // placed in it. The ForceE01CheckA0191 parameter is set, and every instance's after
            // E0101 (t4) becomes 10. Moving employee 1 into position 10 therefore fails the
            // head-count check, and the instance stays Initial.
            TestDb.Exec("delete from WebColumns where ColName = 'A1503'; insert into E01 (E0101, MC0000, E0107) values (10, '专员', 1); update A01 set E0101 = 10 where A0188 = 2; insert into WebParams values ('ForceE01CheckA0191', '''1''');"
                + "update " + template.TransTableName + " set " + template.TransTableName + "4 = 10");
            TelleLia.DBObject.HrWebColumns.ClearDictionary();
            Assert.Equal(-1, instance.SubmitTrans(id, 9));
            Assert.Equal("错误：岗位“专员”超编！", instance.LastException.Message);
            Assert.Equal(ApproveResultTypeEnum.Initial, new ChangeInstanceClass(id).Result);
        }

        /// <summary>
        /// Actor 1 holds department 01 and both rights codes of the template and is given to
        /// employee 7, so submit leaves a level 1 to-do in OAInfoService for signer 7. Approve1
        /// marks the instance Approved1 with no to-do for the ":2" code and applies nothing.
        /// Approve2 then applies it, moving employee 1 to department 03.
        /// </summary>
        [Fact]
        public void E6_E7_Approve1MarksTheLastLevelWithoutANextToDo_ThenApprove2AppliesIt()
        {
            ChangeTemplateClass template = SaveTransferTemplate(1);
            TestDb.Exec("insert into WebActor (ActorID, ActorName) values (1, '人事');"
                + "insert into WebDeptAssign (ActorID, Dept_Code, RightType) values (1, '01', 1); insert into WebActorAssign (A0188, ActorID) values (7, 1); insert into WebFunAssign (ActorID, Func_Code) values (1, '030403:" + template.TemplateID + ":1'), (1, '030403:" + template.TemplateID + ":2')");
            int id = int.Parse(Start(template, "03")[0]);
            ChangeInstanceClass instance = new ChangeInstanceClass();
            Assert.Equal(0, instance.SubmitTrans(id, 9));
            Assert.Null(instance.LastException);
            Assert.Equal("调动[业务审批]1级审批", TestDb.Scalar("select Title from OAInfoService where Signer = 7"));

            Assert.True(instance.Approve1(id, 7, false));
            Assert.Equal(ApproveResultTypeEnum.Approved1, new ChangeInstanceClass(id).Result);
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from OAInfoService where Stage = '030403:" + template.TemplateID + ":2'")));
            Assert.Equal("01", Dept(1));
            // an employee whose category has no BM_KK row can't be applied: Approve2 fails and leaves the instance as it was
            TestDb.Exec("update A01 set A0191 = '9' where A0188 = 1");
            Assert.False(instance.Approve2(id, 7, false));
            Assert.Equal(ApproveResultTypeEnum.Approved1, new ChangeInstanceClass(id).Result);
            TestDb.Exec("update A01 set A0191 = '1' where A0188 = 1");

            Assert.True(instance.Approve2(id, 7, false));
            Assert.Equal(ApproveResultTypeEnum.Approved, new ChangeInstanceClass(id).Result);
            Assert.Equal("03", Dept(1));
        }

        /// <summary>
        /// CancelTrans takes the id as a string, while CancelTransInApplyTime takes an int and the
        /// table name. Both return a submitted instance to Initial, after which ApproveTrans fails
        /// and neither employee's department changes.
        /// </summary>
        [Fact]
        public void E8_CancelAndCancelInApplyTime_SendTheInstanceBackUnapplied()
        {
            ChangeTemplateClass template = SaveTransferTemplate(1);
            string[] ids = Start(template, "02");
            ChangeInstanceClass instance = new ChangeInstanceClass();
            instance.SubmitTrans(int.Parse(ids[0]), 9);
            instance.SubmitTrans(int.Parse(ids[1]), 9);

            instance.CancelTrans(ids[0]);
            ChangeInstanceClass.CancelTransInApplyTime(int.Parse(ids[1]), template.TransTableName);

            Assert.Equal(ApproveResultTypeEnum.Initial, new ChangeInstanceClass(int.Parse(ids[0])).Result);
            Assert.Equal(ApproveResultTypeEnum.Initial, new ChangeInstanceClass(int.Parse(ids[1])).Result);
            Assert.False(instance.ApproveTrans(int.Parse(ids[0]), 7, false));
            Assert.Equal("01", Dept(1));
            Assert.Equal("01", Dept(2));
        }

        /// <summary>
        /// DeleteTrans only sets Active to No, and EnableTrans sets it back. RemoveTrans takes a
        /// comma list and deletes the rows from RYTransInstances.
        /// </summary>
        [Fact]
        public void E9_DeleteEnableAndRemoveInstances()
        {
            string[] ids = Start(SaveTransferTemplate(1), "02");
            ChangeInstanceClass instance = new ChangeInstanceClass();
            instance.DeleteTrans(ids[0]);
            Assert.Equal(DataStatEnum.No, new ChangeInstanceClass(int.Parse(ids[0])).Active);
            instance.EnableTrans(ids[0]);
            Assert.Equal(DataStatEnum.Yes, new ChangeInstanceClass(int.Parse(ids[0])).Active);
            instance.RemoveTrans(string.Join(",", ids));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from RYTransInstances")));
        }

        /// <summary>
        /// Employee 9 is the applicant set by Start, so the one pass and the one reject each map a
        /// message to them, giving two WebMessageMap rows. The instances were never submitted, and
        /// the pass title shows level 0.
        /// </summary>
        [Fact]
        public void E10_PassAndRejectMessagesGoToTheApplicant()
        {
            TestDb.Exec("insert into A01 (A0188, A0101, A0190, Deleted) values (9, '申请人', 'E009', 0)");
            string[] ids = Start(SaveTransferTemplate(1), "02");
            ChangeInstanceClass instance = new ChangeInstanceClass();
            Assert.True(instance.SendPassMessage(int.Parse(ids[0]), 7));
            Assert.True(instance.SendRejectMessage(ids[1], 8));
            Assert.Equal("张三 调动(0级审批) 被通过并生效", TestDb.Scalar("select Title from WebShortMessage where Title like '张三%'"));
            Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from WebMessageMap where A0188 = 9")));
        }

        /// <summary>
        /// One call with both ids sends one message per instance. The titles are sorted before
        /// group_concat, so the expected order is fixed.
        /// </summary>
        [Fact]
        public void E10_RejectingTwoInstancesAtOnce_SendsTwoMessages()
        {
            TestDb.Exec("insert into A01 (A0188, A0101, A0190, Deleted) values (9, '申请人', 'E009', 0)");
            string[] ids = Start(SaveTransferTemplate(1), "02");
            Assert.True(new ChangeInstanceClass().SendRejectMessage(string.Join(",", ids), 8));
            Assert.Equal("张三 调动 被拒绝,李四 调动 被拒绝", TestDb.Scalar("select group_concat(Title) from (select Title from WebShortMessage order by Title)"));
        }
        /// <summary>
        /// With A15 in module 01, the template is noticed to payroll. The pattern t_ matches
        /// exactly one more character, so it counts t1 to t4 but not TransactionID.
        /// </summary>
        [Fact]
        public void E23_ChangeNotices_ListChangesThatTouchPayrollAndMarkThemSent()
        {
            TestDb.Exec("update WebTables set ModuleId = '01' where TableName = 'A15'");
            ChangeTemplateClass template = SaveTransferTemplate(0);
            Assert.Equal("10" + new string('1', 28), template.NoticeCode);
            Assert.Equal(4L, Convert.ToInt64(TestDb.Scalar("select count(*) from WebColumns where TableName = '" + template.TransTableName + "' and ColName like '" + template.TransTableName + "_'")));
            string[] ids = Start(template, "02");
            ChangeInstanceClass instance = new ChangeInstanceClass();
            Assert.Equal(0, instance.SubmitTrans(int.Parse(ids[0]), 9));
            Assert.Equal(0, instance.SubmitTrans(int.Parse(ids[1]), 9));
            EmpChangeNotice notice = new EmpChangeNotice();

            // SelectSqlExp lists the pending changes for pay module 01 of the given type. Both
            // instances appear at first, none after Apply marks them, one after the first is
            // suspended, and both under NotExec.
            EmpChangeNoticeFieldList items = notice.GetChangeItems(template.TemplateID, "01", ChangeNoticeTypeEnum.Active);
            // Passes only when the first item's before field is read from the business table.
            Assert.Equal("A01", ((EmpChangeNoticeField)items[0]).BeforeHrField.TableName == template.TransTableName ? "A01" : "");
            Assert.Equal(2, Rows(items.SelectSqlExp));
            Assert.True(notice.UpdateTransFlag(string.Join(",", ids), "01", ChangeNoticeTypeEnum.Apply));
            Assert.Equal(0, Rows(items.SelectSqlExp));
            Assert.True(notice.UpdateTransFlag(ids[0], "01", ChangeNoticeTypeEnum.Suspend));
            Assert.Equal(1, Rows(notice.GetChangeItems(template.TemplateID, "01", ChangeNoticeTypeEnum.Suspend).SelectSqlExp));
            Assert.True(notice.UpdateTransFlag(string.Join(",", ids), "01", ChangeNoticeTypeEnum.NotExec));
            Assert.Equal(2, Rows(notice.GetChangeItems(template.TemplateID, "01", ChangeNoticeTypeEnum.NotExec).SelectSqlExp));

            // The list overload needs the following setup. Actor 1 gives employee 7 department 01,
            // and gz_stat describes pay set 01 with condition 1=1 and its data table. NoticeCode
            // takes the payroll form, and after E0101 becomes 0. A FieldType 6 row maps source 4
            // through t4 onto a new A0199 column.
            TestDb.Exec(@"insert into WebActor (ActorID, ActorName) values (1, '人事'); insert into WebActorAssign (A0188, ActorID) values (7, 1); insert into WebDeptAssign (ActorID, Dept_Code, RightType) values (1, '01', 1);
insert into gz_stat (patbm, gz_ym, A_id, condition) values ('01', '202601', 1, '1=1'); create table gz_patsetdata01 (A0188 INT, Dept_Code NVARCHAR(50));
update RYTransInstances set NoticeCode = '10' || substr(NoticeCode, 3, 30); update " + template.TransTableName + " set " + template.TransTableName + @"4 = 0;
insert into WebColumns (TableName, ColName, ColType, ColWidth, ColPrecision, ColNull, ColOrder, ColProperty, ColVisible, DisplayWidth) values ('A01', 'A0199', 'INT', 4, 0, 1, 9, 0, 1, 10);
insert into RYTransFields (TemplateID, FieldType, ColumnID, SourceColumnID, TargetColumnID) select " + template.TemplateID + ", 6, c.ColumnId, 4, (select ColumnId from WebColumns where ColName = 'A0199') from WebColumns c where c.ColName = '" + template.TransTableName + "4'");
            // For employee 7, module 01 and pay set 01, the one active template is listed by its
            // caption.
            EmpChangeNoticeList list = notice.GetChangeList(7, MyHRDAL.THRDAL.ConnectString, "01", "01", ChangeNoticeTypeEnum.Active);
            Assert.Equal("调动", ((EmpChangeNotice)Assert.Single(list)).Caption);

            // Suspend writes log rows with State 1, which the Suspend list then shows (A0199Flag 0; the A0199 part lists unlogged
            // rows whatever the type); NotExec (undo) deletes them
            string conn = MyHRDAL.THRDAL.ConnectString;
            Func<int> suspended = () => ((EmpChangeNotice)Assert.Single(notice.GetChangeList(7, conn, "01", "01", ChangeNoticeTypeEnum.Suspend))).A0199Flag;
            Assert.Equal(1, suspended());
            // This overload returns "" on success. Suspending both ids writes two type-2
            // GZ_ChangeLog rows for pay set 01 and removes the template from the Active list.
            Assert.Equal("", notice.UpdateTransFlag(7, conn, template.TemplateID, string.Join(",", ids), "01", "01", ChangeNoticeTypeEnum.Suspend, "", "", "", ""));
            Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from GZ_ChangeLog where LogType = 2 and Patbm = '01' and State = 1")));
            Assert.Equal(0, suspended());
            Assert.Empty(notice.GetChangeList(7, conn, "01", "01", ChangeNoticeTypeEnum.Active));
            Assert.Equal("", notice.UpdateTransFlag(7, conn, template.TemplateID, string.Join(",", ids), "01", "01", ChangeNoticeTypeEnum.NotExec, "", "", "", ""));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from GZ_ChangeLog")));
            Assert.Equal(1, suspended());
            // a pay set code with a quote in it is logged and undone too
            Assert.Equal("", notice.UpdateTransFlag(7, conn, template.TemplateID, ids[0], "01", "0'1", ChangeNoticeTypeEnum.Suspend, "", "", "", ""));
            // The pay set code is stored as written, quote included, and NotExec still finds and
            // deletes its row.
            Assert.Equal("0'1", TestDb.Scalar("select Patbm from GZ_ChangeLog"));
            Assert.Equal("", notice.UpdateTransFlag(7, conn, template.TemplateID, ids[0], "01", "0'1", ChangeNoticeTypeEnum.NotExec, "", "", "", ""));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from GZ_ChangeLog")));
            // a pay set condition that starts with A01.Dept_Code is tested on the new department: moved to 02, employee 1 leaves pay set 01
            TestDb.Exec("update gz_stat set condition = 'A01.Dept_Code like ''01%'''; alter table gz_patsetdata01 add C21Used INT; insert into gz_patsetdata01 values (1, '01', 0)");
            string after = template.TransTableName + "." + template.TransTableName + "2";
            // after names the business table's after department column (t.t2, here 02). It is used
            // in the update statement passed in and is also passed on its own.
            Assert.Equal("", notice.UpdateTransFlag(7, conn, template.TemplateID, ids[0], "01", "01", ChangeNoticeTypeEnum.Apply, "update gz_patsetdata01 set Dept_Code = " + after, after, "", ""));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from gz_patsetdata01")));
        }
    }
}
