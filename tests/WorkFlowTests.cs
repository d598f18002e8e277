/*
 * Drives the workflow engine through eWorkFlow and checks the results by reading the flow tables.
 * FlowExeMain holds a Flag and PassType for each run, and FlowOnApprove holds a Stat for each node
 * and dealer. The constructor seeds the people, form row LV01 ID 7, the flow type and flow 1.
 * Tests reroute it with Node and Action before calling Apply. Approvals look up the open ApproveID
 * of a node and dealer and pass it on, so they only work after Apply has opened those steps. Later
 * tests cover check runs, refusal, cancellation, dealer changes, admin passes, settings, easy
 * approvals and sub-flows.
 */
using System;
using System.Collections.Generic;
using HrBLL.WorkFlow;
using TelleLia.WorkFlow;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>
    /// The workflow through eWorkFlow with WebParams eWorkFlowVersion=2 (engine 2), on a leave
    /// form LV01: flow 1 is begin → n1 (dealer 2) → n2 (dealer 3) → end; 1 applies, 4 and 5 stand by.
    /// </summary>
    public class WorkFlowTests
    {
        private const string Now = "2026-01-05 09:00:00";
        /// <summary>
        /// One engine per test, for user 1; LastException holds the error of its last call.
        /// </summary>
        private readonly eWorkFlow wf = new eWorkFlow(null, "1");

        public WorkFlowTests()
        {
            TestDb.Create();
            // The error log tokens name eWorkFlow2, which shows that this setting routes calls to
            // engine 2. FlowType 0101 ties LV01 to flow 1, and its approve and refuse updates set
            // State, which many tests read back.
            TestDb.Exec(@"insert into WebParams values ('eWorkFlowVersion', '2');
insert into A01 (A0188, A0101, A0190, A0191, Deleted) values (1, '张三', 'E1', '1', 0), (2, '李四', 'E2', '1', 0), (3, '王五', 'E3', '1', 0), (4, '赵六', 'E4', '1', 0), (5, '钱七', 'E5', '1', 0);
create table LV01 (ID INT, A0188 INT, Days INT, State NVARCHAR(20));
insert into LV01 values (7, 1, 5, '草稿');
insert into FlowType (BM0000, PrimaryTable, ForeignTable, JoinKey, PrimaryKey, FormCode, ApproveUpdateSql, ApproveSp, RefuseUpdateSql, RefuseSp) values ('0101', 'LV01', '', '', 'LV01.ID', '', 'State=''通过''', '', 'State=''撤销''', '');
insert into FlowPatSet (PatName, PatEnable) values ('默认', 1);
insert into FlowMain (PatSetId, FlowType, FlowName, FlowEnable, FlowGrade, FlowCondition, FlowGroup) values (1, '0101', '请假', '1', '1', '', '假勤');");
            // begin has no dealer; n1 and n2 go to persons 2 and 3, and the three links form a
            // straight path to end.
            Node("begin", "");
            Node("n1", "2");
            Node("n2", "3");
            Action("begin", "n1");
            Action("n1", "n2");
            Action("n2", "end");
        }

        /// <summary>
        /// Inserts a node with every option off; set is an extra SQL assignment applied afterwards,
        /// for example to turn on hand-picked dealers.
        /// </summary>
        private static void Node(string code, string dealer, string set = null, int flow = 1)
        {
            TestDb.Exec($@"insert into FlowNode (NodeCode, NodeName, FlowID, DealType, Dealer, NodeDealType, NodeRelation, UnFindDealer, PastDealer, SelectDealerByHand, InsideRelation, NoticeMsg, SamePrevDealerPass, SameBefDealerPass, MApprove, SubFlowType, SubFlowAsync, SubFlowTitle, SubFlowFieldMap, RecordDealer)
values ('{code}', '{code}', {flow}, 0, '{dealer}', '审批', '普通', '', '否', '否', 1, '', '否', '否', 0, '', 0, '', '', '否')");
            if (set != null) TestDb.Exec($"update FlowNode set {set} where NodeCode = '{code}' and FlowID = {flow}");
        }

        private static void Action(string begin, string end, string condition = "", int conditionType = 0, int flow = 1)
        {
            // Begin and End are quoted as identifiers, and quotes in the condition are doubled so
            // that conditions can contain string literals. In the tests, type 0 conditions are
            // expressions on the form and type 1 conditions are selects.
            TestDb.Exec($"insert into FlowAction (FlowId, \"Begin\", \"End\", ConditionType, Condition) values ({flow}, '{begin}', '{end}', {conditionType}, '{condition.Replace("'", "''")}')");
        }

        private int Apply()
        {
            // Applies as person 1 for LV01 row 7. The call returns 0 when the flow starts and a
            // WorkFlowResult value otherwise.
            return wf.flowApply("请假", "1", Now, "", "LV01", "ID", "7");
        }

        /// <summary>
        /// The newest run; tests that have one run use it as the current ExeID.
        /// </summary>
        private static int ExeId => Convert.ToInt32(TestDb.Scalar("select max(ExeID) from FlowExeMain"));

        private static object Stat(string node, int dealer, string table = "FlowOnApprove")
        {
            // Joins every Stat of the node and dealer with commas, so a dealer with two rows shows
            // two values. Returns null when there are none.
            object stat = TestDb.Scalar($"select group_concat(Stat) from {table} where NodeCode = '{node}' and Dealer = '{dealer}'");
            return stat is DBNull ? null : stat;
        }

        private static int ApproveId(string node, int dealer)
        {
            // The open step's ApproveID, or the latest one if a dealer has several.
            return Convert.ToInt32(TestDb.Scalar($"select max(ApproveID) from FlowOnApprove where NodeCode = '{node}' and Dealer = '{dealer}' and Stat = '审批中'"));
        }

        private int Approve(string node, int dealer, out string nextNode, out string nextDealer)
        {
            nextNode = nextDealer = string.Empty;
            // Approves the open step of that node and dealer in the current run; FindNode fills
            // the next node and dealer, for example '3|' after n1.
            return wf.FindNode(ExeId, node, "同意", ApproveId(node, dealer), dealer.ToString(), ref nextNode, ref nextDealer);
        }

        private int Approve(string node, int dealer)
        {
            return Approve(node, dealer, out _, out _);
        }

        [Fact]
        public void W01_Apply_StartsTheFlowAtItsFirstDealer()
        {
            // A normal start returns 0, records begin as the applicant's step and opens n1 for
            // dealer 2.
            Assert.Equal(0, Apply());
            Assert.Null(wf.LastException);
            Assert.Equal("发起", Stat("begin", 1));
            Assert.Equal("审批中", Stat("n1", 2));
            Assert.Equal("审批中", TestDb.Scalar("select Flag from FlowExeMain"));
            Assert.Equal(1, TestDb.Scalar("select FlowId from FlowExeMain"));
        }

        [Fact]
        public void W01_Apply_WithNoFlowForTheTable_PassesAtOnce()
        {
            // With the only flow disabled no flow is found. The run is still recorded and passed
            // at once, PassType notes the reason, and the approval update sets State.
            TestDb.Exec("update FlowMain set FlowEnable = '0'");
            Assert.Equal((int)WorkFlowResult.FlowOver, Apply());
            Assert.Equal("找不到流程", TestDb.Scalar("select PassType from FlowExeMain where Flag = '通过'"));
            Assert.Equal("通过", TestDb.Scalar("select State from LV01"));
        }

        [Fact]
        public void W02_ReviewersDryRun_RunsOnTheCheckTablesAndACopyOfTheForm()
        {
            TestDb.Exec(@"insert into WebTables (TableName, TableLabel, TableTypeID) values ('LV01', '请假', 1);
insert into WebColumns (TableName, ColName, ColType, ColWidth, ColOrder, ColNull, ColPrecision, ColProperty, ColVisible, DisplayWidth) values ('LV01', 'ID', 'INT', 4, 1, 0, 0, 1, 1, 10), ('LV01', 'A0188', 'INT', 4, 2, 1, 0, 0, 1, 10), ('LV01', 'Days', 'INT', 4, 3, 1, 0, 0, 1, 10), ('LV01', 'State', 'NVARCHAR', 20, 4, 1, 0, 0, 1, 10);");
            // With CheckerId 9_x the check engine copies the form row into FlowCheck_LV01_9 and
            // records its steps in the Check tables with CheckA0188 9, leaving FlowOnApprove
            // empty. The WebTables and WebColumns rows describe LV01 for that copy.
            var check = new eWorkFlow2Check(null, "1") { CheckerId = "9_x" };

            Assert.Equal(0, check.flowApply("请假", "1", Now, "", "LV01", "LV01.ID", "7"));

            Assert.Null(check.LastException);
            Assert.Equal(5, TestDb.Scalar("select Days from FlowCheck_LV01_9 where ID = 7"));
            Assert.Equal("审批中", Stat("n1", 2, "FlowOnApproveCheck"));
            Assert.Equal(9, TestDb.Scalar("select CheckA0188 from FlowExeMainCheck"));
            Assert.Equal(0, TestDb.Scalar("select count(*) from FlowOnApprove"));
        }

        [Fact]
        public void W03_Approve_MovesToTheNextNodeAndAtTheLastEndsTheFlow()
        {
            Apply();
            // nextDealer lists the dealer IDs, each one followed by '|'.
            Assert.Equal(0, Approve("n1", 2, out _, out string nextDealer));
            Assert.Equal("3|", nextDealer);
            Assert.Equal("通过", Stat("n1", 2));
            Assert.Equal("审批中", Stat("n2", 3));

            // Approving the last node returns FlowOver, marks the run passed with a normal-end
            // PassType, runs the approval update on LV01 and writes an end row.
            Assert.Equal((int)WorkFlowResult.FlowOver, Approve("n2", 3));
            Assert.Equal("通过", TestDb.Scalar("select Flag from FlowExeMain"));
            Assert.Equal("流程正常结束", TestDb.Scalar("select PassType from FlowExeMain"));
            Assert.Equal("通过", TestDb.Scalar("select State from LV01"));
            Assert.Equal("结束", TestDb.Scalar("select Stat from FlowOnApprove where NodeCode = 'end'"));
        }

        [Fact]
        public void W03_Approve_ABadApproveIdReportsAnErrorAndLogsIt()
        {
            Apply();
            string node = "", dealer = "";
            // ApproveID 999 matches no step, so the call returns OpError, sets LastException and
            // logs the engine method's name as OpToken.
            Assert.Equal((int)WorkFlowResult.OpError, wf.FindNode(ExeId, "n1", "", 999, "2", ref node, ref dealer));
            Assert.NotNull(wf.LastException);
            Assert.Equal("eWorkFlow2.FindNode", TestDb.Scalar("select OpToken from WorkFlowErrorLog"));
        }

        [Fact]
        public void W03_Approve_ALinkTakenLeavesTheEndLinkAsTheFallback()
        {
            // Days 10 meets the condition on the added link n2→n3, so approving n2 moves to n3
            // instead of ending the flow.
            TestDb.Exec("update LV01 set Days = 10");
            Node("n3", "4");
            Action("n2", "n3", "Days>=9"); Action("n3", "end");
            Apply();
            Approve("n1", 2);

            Assert.Equal(0, Approve("n2", 3));
            // The run, n3's step and the form all stay open until n3 approves; the flow then ends
            // with a single end row.
            Assert.Equal(("审批中", "审批中", "草稿"), (TestDb.Scalar("select Flag from FlowExeMain"), Stat("n3", 4), TestDb.Scalar("select State from LV01")));
            Assert.Equal((int)WorkFlowResult.FlowOver, Approve("n3", 4));
            Assert.Equal(1, TestDb.Scalar("select count(*) from FlowOnApprove where NodeCode = 'end'"));
        }

        [Fact]
        public void W04_Refuse_SendsTheStepBackToTheChosenNode()
        {
            Apply();
            Approve("n1", 2);
            string back = "n1", dealer = "";
            // Refusing at n2 with back set to n1 marks n2 as refused, appends the refusal to n1's
            // earlier Stat and opens a new n1 step for dealer 2 whose message names the refusing
            // person. The run stays open.
            Assert.Equal(0, wf.FlowRefuse(ExeId.ToString(), "n2", "不行", ApproveId("n2", 3), "3", ref back, ref dealer));

            Assert.Equal("驳回", Stat("n2", 3));
            Assert.Equal("通过-被驳回,审批中", Stat("n1", 2));
            Assert.Equal("由王五驳回，请您处理", TestDb.Scalar("select PreMessage from FlowOnApprove where NodeCode = 'n1' and Stat = '审批中'"));
            Assert.Equal("审批中", TestDb.Scalar("select Flag from FlowExeMain"));
        }

        [Fact]
        public void W05_CancelByTheApplicant_WithdrawsTheFlowAndClearsWaitingDealers()
        {
            // n3 needs a hand-picked dealer and replaces n2 after n1, so approving n1 leaves one
            // row in FlowWaitSelDealer.
            Node("n3", "4", "SelectDealerByHand = '是'");
            Action("n1", "n3");
            TestDb.Exec("delete from FlowAction where \"Begin\" = 'n1' and \"End\" = 'n2'");
            Apply();
            Approve("n1", 2);
            Assert.Equal(1, TestDb.Scalar("select count(*) from FlowWaitSelDealer"));

            // Cancelling through the applicant's begin step withdraws the run, applies the refusal
            // update to the form and removes the waiting row; the call returns 1.
            Assert.Equal(1, wf.FlowCancle(Convert.ToInt32(TestDb.Scalar("select ApproveID from FlowOnApprove where NodeCode = 'begin'")), "不请了", 1, true));

            Assert.Equal("撤销", TestDb.Scalar("select Flag from FlowExeMain"));
            Assert.Equal("撤销", TestDb.Scalar("select State from LV01"));
            Assert.Equal(0, TestDb.Scalar("select count(*) from FlowWaitSelDealer"));
            Assert.Equal("待选审批人", Stat("n1", 2));
        }

        [Fact]
        public void W05_Cancel_ABadApproveIdReportsAnErrorAndWritesNothing()
        {
            // An unknown ApproveID logs the error under the cancel method's token and creates no
            // run or step rows.
            Assert.Equal((int)WorkFlowResult.OpError, wf.FlowCancle(999, "不请了", 1, false));
            Assert.Equal("eWorkFlow2.FlowCancle", TestDb.Scalar("select OpToken from WorkFlowErrorLog"));
            Assert.Equal((0, 0), (TestDb.Scalar("select count(*) from FlowExeMain"), TestDb.Scalar("select count(*) from FlowOnApprove")));
        }

        [Fact]
        public void W06_ChangeDealer_CancelsTheOpenStepAndHandsItToTheNewDealer()
        {
            Apply();
            // Person 5 hands n1 from dealer 2 to dealer 4. The old step is marked cancelled, and
            // the new step's message names person 5.
            wf.FlowChangeDealer(ExeId, "n1", "4", 5);
            Assert.Null(wf.LastException);
            Assert.Equal("被取消", Stat("n1", 2));
            Assert.Equal("审批中", Stat("n1", 4));
            Assert.Equal("由钱七进行异常处理，流转到您这里", TestDb.Scalar("select PreMessage from FlowOnApprove where Dealer = '4'"));
        }

        [Fact]
        public void W06_ChangeDealer_ABadExeIdReportsAnErrorAndWritesNothing()
        {
            // ExeID 999 has no run, so the call logs the error and writes nothing.
            wf.FlowChangeDealer(999, "n1", "4", 5);
            Assert.Equal("eWorkFlow2.FlowChangeDealer", TestDb.Scalar("select OpToken from WorkFlowErrorLog"));
            Assert.Equal((0, 0), (TestDb.Scalar("select count(*) from FlowExeMain"), TestDb.Scalar("select count(*) from FlowOnApprove")));
        }

        [Fact]
        public void W07_AdminPass_VoidsOpenStepsAndEndsTheFlow()
        {
            Apply();
            // The admin pass by person 5 voids the open n1 step, writes the extra text into
            // PassType and runs the approval update on the form.
            wf.FlowGrantByAdmin(ExeId, "加急", "5");
            Assert.Null(wf.LastException);
            Assert.Equal("作废", TestDb.Scalar("select Stat from FlowOnApprove where NodeCode = 'n1'"));
            Assert.Equal("由管理员强行通过，附加信息：加急", TestDb.Scalar("select PassType from FlowExeMain where Flag = '通过'"));
            Assert.Equal("通过", TestDb.Scalar("select State from LV01"));
        }

        [Fact]
        public void W08_HandPickedDealer_WaitsUntilTheApplicantChoosesThem()
        {
            TestDb.Exec("update FlowNode set SelectDealerByHand = '是' where NodeCode = 'n1'");
            Apply();
            // While a step waits for a hand-picked dealer, WorkComplete returns false and reports
            // the waiting count, the run, and the nodes before and after the wait.
            Assert.False(wf.WorkComplete(out int count, out int exeId, out string pre, out string next, out _));
            Assert.Equal((1, ExeId, "begin", "n1"), (count, exeId, pre, next));
            Assert.Equal("待选审批人", Stat("begin", 1));
            Assert.True(wf.CheckSelDealer(exeId.ToString(), "begin"));

            // The applicant picks dealer 4 for n1. The step opens for that dealer, begin gets back
            // its applied Stat and the wait row is removed.
            Assert.True(wf.ApproveWithSelDealer(exeId.ToString(), "n1", "begin", "1", "4", "请赵六审批"));

            Assert.Equal("审批中", Stat("n1", 4));
            Assert.Equal("发起", Stat("begin", 1));
            Assert.Equal(0, TestDb.Scalar("select count(*) from FlowWaitSelDealer"));
            // A second pick finds no waiting row and returns false.
            Assert.False(wf.ApproveWithSelDealer(exeId.ToString(), "n1", "begin", "1", "4", ""));
        }

        [Fact]
        public void W09_ResetToDraft_RunsTheRefuseUpdate()
        {
            Apply();
            var wf2 = new eWorkFlow2(null, "1");
            // Sp_FlowUnCheck sets the run back to draft and runs RefuseUpdateSql on the form.
            wf2.SpFlowUnCheck.Sp_FlowUnCheck(wf2, ExeId);
            Assert.Equal("草稿", TestDb.Scalar("select Flag from FlowExeMain"));
            Assert.Equal("撤销", TestDb.Scalar("select State from LV01"));
        }

        [Fact]
        public void W10_InboxFilter_ListsTheFlowsWaitingForTheUserOrAppliedByThem()
        {
            Apply();
            var waiting = new Dictionary<string, string>();
            // Dealer 2 has an open step, so flow type 1 is listed after the entry with the empty
            // key; dealer 3 has nothing waiting and gets only the empty key.
            wf.initFlowType(waiting, "2", "1", "zh-cn");
            Assert.Equal(new[] { "", "1" }, waiting.Keys);

            var nothing = new Dictionary<string, string>();
            wf.initFlowType(nothing, "3", "1", "en-us");
            Assert.Equal(new[] { "" }, nothing.Keys);
        }

        [Fact]
        public void W10_InboxFilter_FillsTheCallersFlowGroupAndTypeLists()
        {
            Apply();
            var mains = new List<FlowMain>();
            var groups = new Dictionary<string, string>();
            var types = new Dictionary<string, string>();
            // This overload fills the FlowMain list and the group and type maps, and both maps
            // start with an empty key.
            wf.initFlowType(mains, groups, types, "1", "4");
            Assert.Equal("假勤", Assert.Single(mains).FlowGroup);
            Assert.Equal(new[] { "", "假勤" }, groups.Keys);
            Assert.Equal(new[] { "", "1" }, types.Keys);
        }

        [Fact]
        public void W11_FlowDefinitions_SaveUpdateCopyAndDelete()
        {
            // Save assigns FlowId, which Update then uses to change the name.
            var main = new FlowMain { PatSetId = 1, FlowType = "0102", FlowName = "出差", FlowEnable = "1" };
            Assert.True(main.Save());
            Assert.True(FlowMain.Update(main.FlowId, "出差申请", "1", "2", "", "", "", "", 0, 0, "差旅", 0, 0, ""));
            Assert.Equal("出差申请", new FlowMain(main.FlowId).FlowName);

            // Copying flow 1 to type 0103 duplicates its three nodes and three links. The chart's
            // flowId is rewritten to the new ID and editField is cleared.
            TestDb.Exec("insert into FlowChart values (1, '<WebFlow flowId=\"1\"><Steps><Step><FlowProperties conditionSetID=\"\" editField=\"Days\"/></Step></Steps><Actions/></WebFlow>')");
            Assert.True(FlowMain.Copy(1, "0103", false, false, false));
            int copy = Convert.ToInt32(TestDb.Scalar("select FlowId from FlowMain where FlowType = '0103'"));
            Assert.Equal(3, TestDb.Scalar($"select count(*) from FlowNode where FlowID = {copy}"));
            Assert.Equal(3, TestDb.Scalar($"select count(*) from FlowAction where FlowId = {copy}"));
            Assert.Contains($"flowId=\"{copy}\"", FlowChart.Get(copy).Chart);
            Assert.Contains("editField=\"\"", FlowChart.Get(copy).Chart);

            // After Delete, the flow loads with a null name and looking up its chart throws.
            Assert.True(FlowMain.Delete(main.FlowId));
            Assert.Null(new FlowMain(main.FlowId).FlowName);
            Assert.Throws<Exception>(() => FlowChart.Get(main.FlowId));
        }

        [Fact]
        public void W12_EasyApproval_ApplyThenApproveUpdatesTheForm()
        {
            // Type 09 has one grade 0901 whose condition Days>1 holds for the form's 5 days.
            TestDb.Exec(@"insert into EasyApproveType (BM0000, PrimaryTable, ForeignTable, JoinKey, PrimaryKey, ApproveUpdateSql, RefuseUpdateSql, ApproveUpdateProcedure) values ('09', 'LV01', '', '', 'LV01.ID', 'State=''通过''', 'State=''驳回''', '');
insert into EasyApproveGrade (BM0000, MC0000, Condition, Grade) values ('0901', '主管', 'Days>1', 1);");
            var apv = new ApvInstance();
            // Applying creates an instance keyed by SignID 7 with a process Result of 0. Approving
            // grade 0901 as person 2 sets the instance Result to 2 and runs the approval update.
            apv.ApvApply("09", "7", "1", "");
            string transId = TestDb.Scalar("select TransID from EasyApproveInstance where SignID = '7'").ToString();
            Assert.Equal(0, TestDb.Scalar("select Result from EasyApproveProcess"));

            apv.ApvApprove("09", transId, "0901", "2", "");

            Assert.Equal(2, TestDb.Scalar("select Result from EasyApproveInstance"));
            Assert.Equal("通过", TestDb.Scalar("select State from LV01"));
        }

        [Fact]
        public void W12_EasyApproval_ApproveWithFieldValues_WritesThemToTheForm()
        {
            // ApproveUpdateSql only assigns Days to itself, so the State value checked afterwards
            // can only come from the field values passed to ApvApprove.
            TestDb.Exec(@"insert into EasyApproveType (BM0000, PrimaryTable, ForeignTable, JoinKey, PrimaryKey, ApproveUpdateSql, RefuseUpdateSql, ApproveUpdateProcedure, AnnexTable, AnnexField) values ('09', 'LV01', '', '', 'LV01.ID', 'Days=Days', '', '', 'LV01A', 'State');
insert into EasyApproveGrade (BM0000, MC0000, Condition, Grade) values ('0901', '主管', 'Days>1', 1);");
            var apv = new ApvInstance();
            apv.ApvApply("09", "7", "1", "");
            string transId = TestDb.Scalar("select TransID from EasyApproveInstance").ToString();

            apv.ApvApprove("09", transId, "0901", "2", "", new System.Collections.Hashtable { { "State", "同意" } });

            Assert.Equal("同意", TestDb.Scalar("select State from LV01"));
        }

        [Fact]
        public void W12_EasyApproval_RejectUpdatesTheForm()
        {
            TestDb.Exec(@"insert into EasyApproveType (BM0000, PrimaryTable, ForeignTable, JoinKey, PrimaryKey, ApproveUpdateSql, RefuseUpdateSql, ApproveUpdateProcedure) values ('09', 'LV01', '', '', 'LV01.ID', 'State=''通过''', 'State=''驳回''', '');
insert into EasyApproveGrade (BM0000, MC0000, Condition, Grade) values ('0901', '主管', 'Days>1', 1);");
            var apv = new ApvInstance();
            apv.ApvApply("09", "7", "1", "");
            string transId = TestDb.Scalar("select TransID from EasyApproveInstance").ToString();

            // ApvReject takes an array of TransIDs. Rejecting sets the instance Result to 3 and
            // runs RefuseUpdateSql.
            apv.ApvReject("09", new[] { transId }, "0901", "2");

            Assert.Equal(3, TestDb.Scalar("select Result from EasyApproveInstance"));
            Assert.Equal("驳回", TestDb.Scalar("select State from LV01"));
        }

        [Fact]
        public void W14_Settings_AreReadThroughTheCacheUntilCleared()
        {
            // AutoSubmitFlowInterval is absent from the row, yet Get returns 600 for it.
            TestDb.Exec("insert into WorkFlowParas (ParaName, ReApproveAfterRefuse, AddNotice) values ('默认', 1, null)");
            Assert.Equal(1, WorkFlowParas.Get().ReApproveAfterRefuse);
            Assert.Equal(600, WorkFlowParas.Get().AutoSubmitFlowInterval);
            // The row changes, but Get keeps returning the cached 1 until ClearDictionary empties
            // the cache.
            TestDb.Exec("update WorkFlowParas set ReApproveAfterRefuse = 0");
            Assert.Equal(1, WorkFlowParas.Get().ReApproveAfterRefuse);
            WorkFlowParas.ClearDictionary();
            Assert.Equal(0, WorkFlowParas.Get().ReApproveAfterRefuse);
        }

        // the look-up's join hints run; with no check procedure set the step may go on
        [Fact]
        public void W15_PassAndRefuseCheck_WithNoCheckProcedureRaisesNoObjection()
        {
            Apply();
            eWorkFlow.DoPassAndRefuseCheckSP(ApproveId("n1", 2), 0, 1, out int flag, out string tips);
            Assert.Equal((0, ""), (flag, tips));
        }

        [Fact]
        public void W13_PersonnelChange_IsClosedWhenItsFlowEnds()
        {
            // With no flow defined for the personnel-change business, the apply ends at once with
            // FlowOver, sets Result 2 on transaction 3 and fills SignTime.
            TestDb.Exec("insert into RYTransInstances (TransactionID, Result) values (3, 1)");
            var wf2 = new eWorkFlow2(null, "1") { BussinessType = "RYYW" };
            Assert.Equal((int)WorkFlowResult.FlowOver, wf2.flowApply("人员变动", "1", Now, "", "RY01", "TransactionID", "3"));
            Assert.Equal(2, TestDb.Scalar("select Result from RYTransInstances"));
            Assert.NotNull(TestDb.Scalar("select SignTime from RYTransInstances"));
        }

        [Fact]
        public void Rule_AndSplit_TheJoinWaitsForEveryBranch()
        {
            // Setting NodeRelation on begin splits it to both n1 and n2; n3, which both branches
            // lead to, opens only after both approve.
            TestDb.Exec("delete from FlowAction; update FlowNode set NodeRelation = '与' where NodeCode = 'begin'");
            Node("n3", "4");
            Action("begin", "n1"); Action("begin", "n2"); Action("n1", "n3"); Action("n2", "n3"); Action("n3", "end");
            Apply();
            Assert.Equal(("审批中", "审批中"), (Stat("n1", 2), Stat("n2", 3)));

            Approve("n1", 2);
            Assert.Null(Stat("n3", 4));
            Approve("n2", 3);
            Assert.Equal("审批中", Stat("n3", 4));
        }

        [Fact]
        public void Rule_OrSplit_TheFirstBranchApprovedVoidsTheOthers()
        {
            // With this relation, the first branch to approve voids the other branch's step and
            // opens n3.
            TestDb.Exec("delete from FlowAction; update FlowNode set NodeRelation = '或' where NodeCode = 'begin'");
            Node("n3", "4");
            Action("begin", "n1"); Action("begin", "n2"); Action("n1", "n3"); Action("n2", "n3"); Action("n3", "end");
            Apply();

            Approve("n1", 2);
            Assert.Equal("作废", Stat("n2", 3));
            Assert.Equal("审批中", Stat("n3", 4));
        }

        [Theory]
        [InlineData(0, "Days>3", 5, "n1")]
        [InlineData(0, "Days>3", 1, "n2")]
        [InlineData(1, "select 1 from LV01 where ID=[关键字段值] and Days>3", 5, "n1")]
        [InlineData(1, "select 1 from LV01 where ID=[关键字段值] and Days>3", 1, "n2")]
        public void Rule_ActionConditions_TheFirstActionWhoseConditionHoldsIsTaken(int conditionType, string condition, int days, string reached)
        {
            // The conditional link to n1 is inserted first. With Days 5 its condition holds; with
            // Days 1 the flow falls through to the plain link to n2. Type 1 selects have the
            // form's key put in place of the bracketed placeholder.
            TestDb.Exec($"delete from FlowAction; update LV01 set Days = {days}");
            Action("begin", "n1", condition, conditionType); Action("begin", "n2"); Action("n1", "end"); Action("n2", "end");
            Apply();
            Assert.Equal(reached, TestDb.Scalar("select NodeCode from FlowOnApprove where Stat = '审批中'"));
        }

        [Fact]
        public void Rule_NodeWithNoDealer_IsSkippedWhenSetSo_ElseTheApplyReportsIt()
        {
            // With no dealer and UnFindDealer set to move on, n1 is recorded as passed for dealer
            // -1 and n2 opens.
            TestDb.Exec("update FlowNode set Dealer = '', UnFindDealer = '进入下一节点' where NodeCode = 'n1'");
            Assert.Equal(0, Apply());
            Assert.Equal("无审批人通过", Stat("n1", -1));
            Assert.Equal("审批中", Stat("n2", 3));

            // With the setting cleared, a second apply returns 2 and leaves n1 open in that new
            // run.
            TestDb.Exec("update FlowNode set UnFindDealer = '' where NodeCode = 'n1'");
            Assert.Equal(2, wf.flowApply("请假", "1", Now, "", "LV01", "ID", "7"));
            Assert.Equal("审批中", TestDb.Scalar($"select Stat from FlowOnApprove where ExeID = {ExeId} and NodeCode = 'n1'"));
        }

        [Theory]
        [InlineData("2099-12-31", 4, "通知")]
        [InlineData("2021-01-01", 2, null)]
        public void Rule_Proxy_TakesTheStepOnlyWithinItsDates(string endDate, int dealer, string principal)
        {
            // Proxy rows move dealer 2's steps to 4 for the listed types, which include 0101.
            // Within the dates, dealer 4 gets the open step and dealer 2 a notice row; after the
            // end date, dealer 2 keeps the step and dealer 4 gets nothing.
            TestDb.Exec($"insert into FlowProxy (A0188, A0188_2, Status, BeginDate, EndDate, AllFlowType, FlowTypes) values (2, 4, 1, '2020-01-01', '{endDate}', 0, '0100,0101')");
            Apply();
            Assert.Equal("审批中", Stat("n1", dealer));
            Assert.Equal(principal, dealer == 4 ? Stat("n1", 2) : Stat("n1", 4));
        }

        [Fact]
        public void Rule_MultiApprover_DealersApproveOneAfterAnotherInTheirOrder()
        {
            // With MApprove and dealers '2,3', dealer 2 opens first and dealer 3 waits with MOrder
            // 2. n2 opens only after both have approved.
            TestDb.Exec("update FlowNode set MApprove = 1, Dealer = '2,3' where NodeCode = 'n1'");
            Apply();
            Assert.Equal(("审批中", "等待"), (Stat("n1", 2), Stat("n1", 3)));
            Assert.Equal(2, TestDb.Scalar("select MOrder from FlowOnApprove where NodeCode = 'n1' and Dealer = '3'"));

            Approve("n1", 2);
            Assert.Equal(("通过", "审批中"), (Stat("n1", 2), Stat("n1", 3)));
            Assert.Null(Stat("n2", 3));
            Approve("n1", 3);
            Assert.Equal("审批中", Stat("n2", 3));
        }

        [Fact]
        public void Rule_MultiApproverNodePassedByItself_ReportsTheNextDealer()
        {
            // n2's only dealer is 2, the same as n1's, so with SamePrevDealerPass n2 passes by
            // itself with a comment and n3 opens. The nextDealer reported by FindNode then
            // includes dealer 4.
            TestDb.Exec("delete from FlowAction where \"End\" = 'end'; update FlowNode set MApprove = 1, Dealer = '2', SamePrevDealerPass = '是' where NodeCode = 'n2'");
            Node("n3", "4");
            Action("n2", "n3"); Action("n3", "end");
            Apply();

            Approve("n1", 2, out _, out string nextDealer);

            Assert.Equal("上一节点审批人相同跳过", TestDb.Scalar("select Comment from FlowOnApprove where NodeCode = 'n2'"));
            Assert.Equal("审批中", Stat("n3", 4));
            Assert.Contains("4", nextDealer);
        }

        /// <summary>Makes the node start a hand-over sub-flow (LV02, flow 2: begin → s1 (dealer 5) → end).</summary>
        private static void SubFlow(string node, int async)
        {
            // LV02's ID autoincrements, so the sub-flow's form row gets its own key.
            // SubFlowFieldMap copies A0188 and Days from LV01 to LV02, and the bracketed part of
            // the title takes the parent flow's title.
            TestDb.Exec(@"create table LV02 (ID INTEGER PRIMARY KEY AUTOINCREMENT, A0188 INT, Days INT);
insert into FlowType (BM0000, PrimaryTable, ForeignTable, JoinKey, PrimaryKey, FormCode, ApproveUpdateSql, ApproveSp, RefuseUpdateSql, RefuseSp, KeyValueType) values ('0102', 'LV02', '', '', 'LV02.ID', '', '', '', '', '', 0);
insert into FlowMain (PatSetId, FlowType, FlowName, FlowEnable, FlowGrade, FlowCondition) values (1, '0102', '交接', '1', '1', '');");
            TestDb.Exec($"update FlowNode set SubFlowType = '0102', SubFlowAsync = {async}, SubFlowTitle = '[主题]-交接', SubFlowFieldMap = 'A0188,Days|||A0188,Days' where NodeCode = '{node}' and FlowID = 1");
            Node("begin", "", null, 2); Node("s1", "5", null, 2);
            Action("begin", "s1", "", 0, 2); Action("s1", "end", "", 0, 2);
        }

        [Fact]
        public void Rule_SyncSubFlow_ReachedByALink_TheParentWaitsForItThenForTheStepsDealer()
        {
            // n2 starts a synchronous sub-flow. The link into it needs Days>=2, which holds for 5,
            // and a fallback link to end is added after it.
            SubFlow("n2", 0);
            TestDb.Exec("update FlowAction set Condition = 'Days>=2' where \"Begin\" = 'n1'");
            Action("n1", "end");
            Apply();

            // Approving n1 opens s1 in the sub-flow, while the parent run and its form stay open
            // with no end row.
            Assert.Equal(0, Approve("n1", 2));
            Assert.Equal(("审批中", "审批中", "草稿"), (Stat("s1", 5), TestDb.Scalar("select Flag from FlowExeMain where ExeID = 1"), TestDb.Scalar("select State from LV01")));
            Assert.Equal(0, TestDb.Scalar("select count(*) from FlowOnApprove where ExeID = 1 and NodeCode = 'end'"));

            // Ending the sub-flow opens n2 for dealer 3; only the approval of n2 ends the parent
            // and writes its single end row.
            Approve("s1", 5);
            Assert.Equal("审批中", Stat("n2", 3));
            string node = "", dealer = "";
            Assert.Equal((int)WorkFlowResult.FlowOver, wf.FindNode(1, "n2", "同意", ApproveId("n2", 3), "3", ref node, ref dealer));
            Assert.Equal(("通过", "通过"), (TestDb.Scalar("select Flag from FlowExeMain where ExeID = 1"), TestDb.Scalar("select State from LV01")));
            Assert.Equal(1, TestDb.Scalar("select count(*) from FlowOnApprove where ExeID = 1 and NodeCode = 'end'"));
        }

        [Fact]
        public void Rule_AsyncSubFlow_WhenItEndsTheParentIsNotMovedAgain()
        {
            // An asynchronous sub-flow at n1 starts on apply, copying Days into LV02 under a title
            // built from the parent's.
            SubFlow("n1", 1);
            Apply();
            Assert.Equal(5, TestDb.Scalar("select Days from LV02"));
            Assert.Equal("请假-交接", TestDb.Scalar("select FlowTitle from FlowExeMain where ParentExeId = 1"));
            Assert.Equal("审批中", Stat("n1", 2));

            // Ending the asynchronous sub-flow passes it but leaves the parent's n1 step open.
            Approve("s1", 5);

            Assert.Equal("通过", TestDb.Scalar("select Flag from FlowExeMain where ParentExeId = 1"));
            Assert.Equal("审批中", Stat("n1", 2));
        }
    }
}
