/*
 * Tests of the appraisal classes in TelleLia.Perform, against a database rebuilt before every
 * test: plans (H21/H22), cases (H12 and their definition tables H13 to H17), indicators (H17, H02,
 * H18), targets, generated papers (H24 to H30 and their drafts), ranking and quality scoring,
 * feedback columns and settings. Each test seeds only the rows it needs, calls one class, and
 * reads the effect back through TestDb.Scalar. SQL text returned by PaperFun is executed through
 * RunSql. GenPaperAlsoPublishesReportsAndFeedback is internal and static so the department tests
 * can run the same check with their own PaperFun.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MyHRDAL;
using TelleLia.Perform;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>Appraisal (TelleLia.Perform) on SQLite.</summary>
    public class PerformTests
    {
        public PerformTests()
        {
            TestDb.Create();
        }

        /// <summary>
        /// Runs a SQL text on its own THRDAL connection and fails the test with the data layer's
        /// last exception message when ExecuteNonQuery returns false.
        /// </summary>
        private static void RunSql(string sql)
        {
            using (THRDAL dal = new THRDAL())
            {
                Assert.True(dal.ExecuteNonQuery(sql), dal.LastException?.Message);
            }
        }

        // a case 0101 (id 5) with indicators 010101 (non-leaf) > 01010101 (leaf), and two people judged by 9 under relation R1
        private static void CaseWithIndicators()
        {
            // Plan 1 is already in state '04' and case 5's State starts at '000000'. People 1 and
            // 2 are the appraised and 9 their judge, so most paper counts below are 2, one per
            // person.
            TestDb.Exec("insert into H21 (H2101,H2102,H2105,H2109) values (1,'P1','2026','04');"
                + "insert into H12 (id,BM0000,MC0000,EndMark,State,ObjectType,KpiWeight,WorkWeight) values (5,'0101','销售',1,'000000','02',60,40);"
                + "insert into H13 (BM0000,H0402,Power) values ('0101','R1',100);"
                + "insert into H17 (BM0000,MC0000,ParentBM,Grade,Proportion,EndMark,H1702) values ('010101','业绩','0101',1,100,0,'01'),('01010101','回款','010101',2,100,1,'01');"
                + "insert into A01 (A0188,A0101,A0190,A0191,Dept_Code) values (1,'张三','E1','01','D1'),(2,'李四','E2','01','D1'),(9,'王五','E9','01','D1');"
                + "insert into H08 (ASID,MainID,H0402) values (9,1,'R1'),(9,2,'R1')");
        }

        [Fact]
        public void A1_PerPlan_InsertPlanProjRaisesUsedOnceAndRemoveLowersIt()
        {
            TestDb.Exec("insert into H21 (H2101,H2102,H2109) values (1,'P1','01'); insert into H12 (id,BM0000,EndMark,Used) values (5,'0101',1,0)");
            PerPlan plan = new PerPlan();
            // A second insert of the same link adds no H22 row and does not raise Used again, so
            // Used counts plans, not calls.
            Assert.True(plan.InsertPlanProj(1, new ArrayList { 5 }));
            Assert.True(plan.InsertPlanProj(1, new ArrayList { 5 }));
            Assert.Equal(1, TestDb.Scalar("select count(*) from H22 where H2101=1 and H12id=5"));
            Assert.Equal(1, TestDb.Scalar("select Used from H12 where id=5"));
            Assert.True(plan.CheckPlanHasProj(1));
            // The two-int overload removes one case from the plan, lowers its Used to 0 and leaves
            // the plan with no case.
            Assert.True(plan.RemovePlanProj(1, 5));
            Assert.Equal(0, TestDb.Scalar("select Used from H12 where id=5"));
            Assert.False(plan.CheckPlanHasProj(1));
        }

        // update … from H22, H12: removing the plan lowers Used of each case it held
        [Fact]
        public void A1_PerPlan_RemovePlanLowersUsedOfItsCases()
        {
            // Case 5 (Used 2) is in the plan and case 6 (Used 1) is not.
            TestDb.Exec("insert into H21 (H2101,H2102,H2109) values (1,'P1','01'); insert into H12 (id,BM0000,EndMark,Used) values (5,'0101',1,2),(6,'0102',1,1); insert into H22 (H2101,H12id) values (1,5)");
            Assert.True(new PerPlan().RemovePlan(1));
            // Only the linked case drops by one (2 to 1). Case 6 keeps 1 and the plan row is
            // deleted.
            Assert.Equal((1, 1, 0), (TestDb.Scalar("select Used from H12 where id=5"), TestDb.Scalar("select Used from H12 where id=6"), TestDb.Scalar("select count(*) from H21")));
        }

        [Fact]
        public void A1_PerPlan_StatesMoveOnlyAlongTheAllowedPaths()
        {
            TestDb.Exec("insert into H21 (H2101,H2102,H2103,H2109) values (1,'P1','年度','01'); insert into H22 (H2101,H12id,H2202,H2203) values (1,5,'01','01')");
            // The string constructor finds the plan by its code H2102, and Name returns H2103.
            PerPlan plan = new PerPlan("P1");
            Assert.Equal("年度", plan.Name);
            // From '01' the plan cannot go straight to executing. It must pass review first, after
            // which executing sets H2109 to '04'.
            Assert.False(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanExcute));
            Assert.True(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanCheckPass));
            Assert.True(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanExcute));
            Assert.Equal("04", TestDb.Scalar("select H2109 from H21 where H2101=1"));
            // 方案下指标未评估完毕时不能关闭
            Assert.False(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanClose));
            // Setting both H22 states to '05' marks the case as evaluated, and closing is then
            // allowed.
            TestDb.Exec("update H22 set H2202='05', H2203='05'");
            Assert.True(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanClose));
            // A closed plan cannot go back to its initial state through CheckPlanState.
            // UnCheckPlan does that instead and resets H2109 to '01'.
            Assert.False(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanInit));
            Assert.True(plan.UnCheckPlan(1, 0, ""));
            Assert.Equal("01", TestDb.Scalar("select H2109 from H21 where H2101=1"));
        }

        [Fact]
        public void A2_PerCase_StateStringFollowsTheDefinitions()
        {
            TestDb.Exec("insert into H12 (id,BM0000,EndMark,State) values (5,'0101',1,'000000'); insert into H13 (BM0000) values ('0101'); insert into H15 (BM0000) values ('0101')");
            PerCase sort = new PerCase("0101");
            // SortId is the case's H12 id.
            Assert.Equal(5, sort.SortId);
            // With H13 and H15 present the case counts as used, while the object part (H14) is
            // still init. The state string records this as "101001", one place each for H13 to H17
            // plus the overall state.
            Assert.Equal(CaseStateEnum.used, sort.GetStateEnum(PerPropertyEnum.Method));
            Assert.Equal(CaseStateEnum.init, sort.GetStateEnum(PerPropertyEnum.Object));
            Assert.Equal("101001", TestDb.Scalar("select State from H12 where id=5"));
            TestDb.Exec("insert into H14 (BM0000) values ('0101'); insert into H16 (BM0000,JudgeId) values ('0101',1); insert into H17 (BM0000,EndMark) values ('010101',1)");
            // Adding H14, an H16 judge row and a leaf in H17 fills all five places, and the
            // overall state becomes 2 (complete).
            Assert.Equal(CaseStateEnum.complete, sort.GetStateEnum(PerPropertyEnum.Sort));
            Assert.Equal("111112", TestDb.Scalar("select State from H12 where id=5"));
            TestDb.Exec("insert into H22 (H2101,H12id,H2202) values (1,5,'02')");
            // Once the case is linked to a plan with H2202 '02' its state reads noway, and
            // CheckDeleted returns true.
            Assert.Equal(CaseStateEnum.noway, sort.GetStateEnum(PerPropertyEnum.Sort));
            Assert.True(sort.CheckDeleted());
        }

        [Fact]
        public void A2_PerCase_StateOfAnotherCodeIsRefreshedBeforeItIsRead()
        {
            TestDb.Exec("insert into H12 (id,BM0000,EndMark,State) values (5,'0101',1,'000000'),(6,'0102',1,'000000'); insert into H13 (BM0000) values ('0102')");
            // 0102's stored State is still '000000'. Only H13 exists for it, so getting used shows
            // the state was recomputed before it was read.
            Assert.Equal(CaseStateEnum.used, new PerCase("0101").GetStateEnum("0102", PerPropertyEnum.Method));
        }

        [Fact]
        public void A2_PerCaseGradeFuncId_NextCodesOfChildAndSibling()
        {
            TestDb.Exec("insert into H12 (id,BM0000,ParentBM,Grade,EndMark) values (1,'A01','',1,0),(2,'A0101','A01',2,0),(3,'0101','A0101',3,1)");
            PerCaseGradeFuncId node = new PerCaseGradeFuncId("A01") { AddNewMode = "ADDNEXT" };
            Assert.Equal("A0102", node.GetInsertId());
            // The parent of a new child is the node itself.
            Assert.Equal("A01", node.GetInsertParentId());
            node.AddNewMode = "ADDSAME";
            Assert.Equal("A02", node.GetInsertId());
            // A01 has an empty ParentBM and counts as a root.
            Assert.True(node.IsRoot());
            // Case 0101 has EndMark 1, so it is a leaf. It is not a standard case.
            PerCaseGradeFunc leaf = new PerCaseGradeFunc { KhSortBM0000 = "0101" };
            Assert.True(leaf.IsEndMark);
            Assert.False(leaf.IsStandard);
            // GetNextCode adds one to the last H12 id, 3, and pads the result to 2 characters with
            // '0', giving "04".
            Assert.Equal("04", leaf.GetNextCode(2, '0'));
            // a full level (99) gives no code, not the parent's
            TestDb.Exec("insert into H12 (id,BM0000,ParentBM,Grade,EndMark) values (4,'A0199','A01',2,0)");
            // With A0199 present no child code is left, and the result is empty rather than A01.
            Assert.Equal("", new PerCaseGradeFuncId("A01") { AddNewMode = "ADDNEXT" }.GetInsertId());
        }

        [Fact]
        public void A3_PerIndexClass_CheckByParentCodeMarksEveryAncestor()
        {
            TestDb.Exec("insert into H17 (BM0000,ParentBM,EndMark,H1702) values ('0101','',0,null),('010101','0101',0,null),('01010101','010101',1,'01')");
            // Both ancestors take the type '01' of their only leaf.
            new PerIndexClass("H17").CheckByParentCode("010101");
            Assert.Equal("01", TestDb.Scalar("select H1702 from H17 where BM0000='010101'"));
            Assert.Equal("01", TestDb.Scalar("select H1702 from H17 where BM0000='0101'"));
            // 一个间接非末级的末级指标使祖先成为混合型（03），但只改非末级节点
            TestDb.Exec("insert into H17 (BM0000,ParentBM,EndMark,H1702) values ('01010102','010101',1,'02')");
            new PerIndexClass("H17").CheckByParentCode("010101");
            // Leaves of type '01' and '02' under the same ancestor make it '03'. The leaf's own
            // '01' stays.
            Assert.Equal("03", TestDb.Scalar("select H1702 from H17 where BM0000='0101'"));
            Assert.Equal("01", TestDb.Scalar("select H1702 from H17 where BM0000='01010101'"));
        }

        [Fact]
        public void A3_PerIndex_AddChildThenEndMarksOfTheTree()
        {
            TestDb.Exec("insert into H17 (BM0000,ParentBM,Grade,EndMark) values ('0101','',0,0),('010101','0101',1,1)");
            PerIndex index = new PerIndex("010101") { AddNewMode = "ADDNEXT" };
            // The first child of 010101 gets suffix 01, its parent is 010101, and its grade is one
            // below 010101's grade 1, so 2.
            Assert.Equal("01010101", index.GetInsertId());
            Assert.Equal("010101", index.GetInsertParentId());
            Assert.Equal(2, index.GetInsertGrade());
            // UpdateEndMark on the parent marks it as a non-leaf (EndMark 0) before the child row
            // exists.
            Assert.True(index.UpdateEndMark());
            Assert.Equal(0, TestDb.Scalar("select EndMark from H17 where BM0000='010101'"));
            TestDb.Exec("insert into H17 (BM0000,ParentBM,Grade,EndMark) values ('01010101','010101',2,1)");
            Assert.Equal("01010102", new PerIndex("010101") { AddNewMode = "ADDNEXT" }.GetInsertId());
            // ADDSAME gives the next sibling of 010101, which is 010102.
            Assert.Equal("010102", new PerIndex("010101") { AddNewMode = "ADDSAME" }.GetInsertId());
            // 无下级时父节点恢复为末级；四位及以下的体系根节点不改
            TestDb.Exec("delete from H17 where BM0000='01010101'");
            // The second constructor argument is a SQL condition on the table. " (1=1) " lets
            // every row take part.
            new PerIndexClass("H17", " (1=1) ").UpdateEndMark("010101");
            Assert.Equal(1, TestDb.Scalar("select EndMark from H17 where BM0000='010101'"));
            TestDb.Exec("delete from H17 where BM0000='010101'");
            new PerIndexClass("H17", " (1=1) ").UpdateEndMark("0101");
            Assert.Equal(0, TestDb.Scalar("select EndMark from H17 where BM0000='0101'"));
        }

        [Fact]
        public void A3_PerIndexClass_UpdateEndMarkWithoutFilter()
        {
            TestDb.Exec("insert into H17 (BM0000,ParentBM,EndMark) values ('0101','',0),('010102','0101',0)");
            // Without a filter, a node with no children still becomes a leaf.
            new PerIndexClass("H17").UpdateEndMark("010102");
            Assert.Equal(1, TestDb.Scalar("select EndMark from H17 where BM0000='010102'"));
        }

        [Fact]
        public void A3_PerIndex_CopyIndexChangesOnlyTheLeadingCode()
        {
            TestDb.Exec("insert into H17 (BM0000,ParentBM,Grade,EndMark) values ('0103','01',1,1);"
                + "insert into H02 (BM0000,ParentBM,Grade,EndMark) values ('01','',0,0),('0101','01',1,1)");
            // H02's 01 and 0101 are copied under 0103 as 010301 and 01030101. Only the leading
            // code is replaced.
            Assert.True(new PerIndex("0103") { AddNewMode = "ADDNEXT", SaleChild = "01" }.CopyIndex());
            Assert.Equal("010301", TestDb.Scalar("select ParentBM from H17 where BM0000='01030101'"));
            // a full level (99) gives no code, and nothing is copied
            TestDb.Exec("insert into H17 (BM0000,ParentBM,Grade,EndMark) values ('010399','0103',2,1)");
            Assert.False(new PerIndex("0103") { AddNewMode = "ADDNEXT", SaleChild = "01" }.CopyIndex());
            // With 010399 taking the last child code, CopyIndex returns false and H17 keeps its 4
            // rows.
            Assert.Equal(4, TestDb.Scalar("select count(*) from H17"));
            // the bounds of a grading row linked to no grade stay
            TestDb.Exec("insert into H12 (id,BM0000) values (5,'0103'); insert into H18 (BM0000,H1803,MaxValue,MinValue) values ('0201','完成',100,60)");
            // The H18 row 0201 belongs to no grade of case 0103, and UpdateBedfellow leaves its
            // MaxValue of 100 as it was.
            Assert.True(new PerIndex("0103").UpdateBedfellow());
            Assert.Equal(100m, System.Convert.ToDecimal(TestDb.Scalar("select MaxValue from H18 where BM0000='0201'")));
        }

        [Fact]
        public void A4_PerStandAndTemplate_GradeTypeAndStandards()
        {
            TestDb.Exec("insert into H12 (id,BM0000,GradeType,BalancePartResult) values (5,'0101','01','0');"
                + "insert into H15 (BM0000,GradeName,GradeMax,GradeMin) values ('0101','良',89,75),('0101','优',100,90),('0101','差',74,0);"
                + "insert into H18 (BM0000,H1803,MaxValue,MinValue) values ('010101','完成',100,60),('010101','未完成',59,0)");
            PerStand stand = new PerStand("0101");
            // GradeType '01' reads as text, and a code with no H12 row reads as error.
            Assert.Equal(PerStandEnum.text, stand.GetGradeType);
            Assert.Equal(PerStandEnum.error, new PerStand("0199").GetGradeType);
            DataView view = PerTemplate.GetPfbzDataView(5);
            List<string> list = null;
            string max = "", min = "";
            // GetPfbz fills the null list through ref with "max,min,name" entries ordered by
            // GradeMax from high to low. It also returns the highest GradeMax (100) and the lowest
            // GradeMin (0).
            PerTemplate.GetPfbz(view, ref list, ref max, ref min);
            Assert.Equal(new[] { "100,90,优", "89,75,良", "74,0,差" }, list.ToArray());
            Assert.Equal("100", max);
            Assert.Equal("0", min);
            // Case 5 stores BalancePartResult '0'. Case 6 has no row and gives "1".
            Assert.Equal("0", PerTemplate.GetBalancePartResult("5"));
            Assert.Equal("1", PerTemplate.GetBalancePartResult("6"));
            // The indicator standards come from H18 for 010101. Both rows come back, with '完成'
            // first.
            DataView pfbz = PanelFun.GetIndexPfbz("1", "5", "1", "010101", "0");
            Assert.Equal("完成", pfbz[0]["H1803"]);
            Assert.Equal(2, pfbz.Count);
        }

        // an expression column keeps each row's value: 79.5 after a first row of 100
        [Fact]
        public void A4_IndexStandards_KeepTheirFractions()
        {
            TestDb.Exec("insert into H18 (BM0000,H1803,MaxValue,MinValue) values ('010101','完成',100,80),('010101','基本完成',79.5,60)");
            DataView pfbz = PanelFun.GetIndexPfbz("1", "5", "1", "010101", "0");
            // The second row must keep 79.5 rather than being rounded or taking the type of the
            // first row's whole 100.
            Assert.Equal(79.5m, System.Convert.ToDecimal(pfbz[1]["MaxValue"]));
        }

        [Fact]
        public void A5_PerTarget_SaveAndDeleteChosenPeople()
        {
            TestDb.Exec("insert into H12 (id,BM0000,ObjectType) values (5,'0101','02'); insert into A01 (A0188) values (1),(2),(3)");
            PerTarget target = new PerTarget("0101");
            // For ObjectType '02' the mode is "02", and the state is "00" until something is
            // saved.
            Assert.Equal("02", target.SetMode);
            Assert.Equal("00", target.SetState);
            Assert.True(target.SaveSelect(new[] { "1", "2" }));
            // Saving sets H1403 to "01" and H1404 to an or-list over A01.A0188 in parentheses,
            // with a space before the closing bracket.
            Assert.Equal("01", TestDb.Scalar("select H1403 from H14 where BM0000='0101'"));
            Assert.Equal("(A01.A0188=1 or A01.A0188=2 )", TestDb.Scalar("select H1404 from H14 where BM0000='0101'"));
            target = new PerTarget("0101");
            Assert.True(target.DeleteSelect(new[] { "1" }));
            Assert.Equal("(A01.A0188=2 )", TestDb.Scalar("select H1404 from H14 where BM0000='0101'"));
            Assert.True(target.DeleteSelect(new[] { "2" }));
            // Deleting the last chosen person leaves H1404 NULL rather than empty parentheses.
            Assert.Null(TestDb.Scalar("select H1404 from H14 where BM0000='0101'"));
        }

        [Fact]
        public void A6_PaperFun_InsertTestObjWritesThePapersOfEachPerson()
        {
            CaseWithIndicators();
            RunSql(PaperFun.InsertTestObj("1", "5", "a01.A0188 in (1,2)", PerTargetEnum.YuanGong, ""));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H24 where H2101=1 and H12id=5 and H2105='2026' and KpiWeight=60"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H26 where A0188_2=9 and H0402='R1'"));
            // H27 holds non-leaf indicators and H28 leaf ones, one of each per person.
            Assert.Equal(2, TestDb.Scalar("select count(*) from H27 where BM0000='010101'"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H28 where BM0000='01010101'"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H29 where H2903=100"));
            // H30 has 4 rows: 2 people times the 2 indicators 010101 and 01010101.
            Assert.Equal(4, TestDb.Scalar("select count(*) from H30"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H43"));
            // With "02" the call returns exec text for AddKPIObjectCustomer. The single quotes in
            // the condition are doubled so it fits inside a quoted SQL string.
            Assert.Equal("exec AddKPIObjectCustomer 1,5,'a01.A0101=''张三''',2;", PaperFun.InsertTestObj("1", "5", "a01.A0101='张三'", PerTargetEnum.YuanGong, "02"));
        }

        [Fact]
        public void A6_PaperFun_InsertTesterAddsOneJudge()
        {
            CaseWithIndicators();
            // Adds judge 2 for person 1 under R1: one H26 row, the non-leaf indicator in H27 and
            // the leaf in H28.
            RunSql(PaperFun.InsertTester("1", "5", "1", "2", "R1", PerTargetEnum.YuanGong));
            Assert.Equal(1, TestDb.Scalar("select count(*) from H26 where A0188=1 and A0188_2=2"));
            Assert.Equal("010101", TestDb.Scalar("select BM0000 from H27 where A0188=1 and A0188_2=2"));
            Assert.Equal("01010101", TestDb.Scalar("select BM0000 from H28 where A0188=1 and A0188_2=2"));
        }

        [Fact]
        public void A6_PaperFun_PublishCaseThenGenPaperMovesTheDraftsToThePlan()
        {
            CaseWithIndicators();
            TestDb.Exec("insert into H18 (BM0000,H1803,MaxValue,MinValue) values ('01010101','完成',100,60)");
            // Publishing under plan -1 writes draft rows: papers in H24, standards in H48 with
            // H18's MaxValue 100, leaves in H49 and H12Check rows with SPResult 2.
            RunSql(PaperFun.PublishCase("-1", "5", "a01.A0188 in (1,2)", PerTargetEnum.YuanGong));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H24 where H2101=-1"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H48 where H2101=-1 and MaxValue=100"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H49 where H2101=-1 and BM0000='01010101'"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H12Check where H2101=-1 and SPResult=2"));
            // Generating for plan 1 with the condition A0188=1 moves just that person's papers, so
            // H24 and H28 each hold one plan 1 row.
            RunSql(PaperFun.GenPaper4PublishedCase("1", "5", "A0188=1", PerTargetEnum.YuanGong, "0"));
            Assert.Equal(1, TestDb.Scalar("select count(*) from H24 where H2101=1"));
            Assert.Equal(1, TestDb.Scalar("select count(*) from H28 where H2101=1"));
        }

        [Fact]
        public void A6_PaperFun_GenPaperWithPickedObjectsAlsoPublishesTheirReportsAndFeedback()
        {
            GenPaperAlsoPublishesReportsAndFeedback(() => PaperFun.GenPaper4PublishedCase("1", "5", "A01.A0188=1", PerTargetEnum.YuanGong, "1"));
        }

        // person 1's check, report, report document and feedback rows of case 5 (plan -1) all move to plan 1
        internal static void GenPaperAlsoPublishesReportsAndFeedback(System.Func<string> genPaper)
        {
            // Person 1 gets one row under plan -1 and case 5 in each of H12Check (SPResult 2),
            // H12Report, H12ReportDocument and H12Feedback.
            TestDb.Exec("insert into A01 (A0188) values (1); insert into H12Check (H2101,H12id,A0188,SPResult) values (-1,5,1,2);"
                + "insert into H12Report (H2101,H12id,A0188) values (-1,5,1); insert into H12ReportDocument (H2101,H12id,A0188) values (-1,5,1);"
                + "insert into H12Feedback (H2101,H12id,A0188) values (-1,5,1)");
            // genPaper only returns SQL text. RunSql executes it, and all four rows must then
            // carry plan 1.
            RunSql(genPaper());
            Assert.Equal((1, 1, 1, 1), (TestDb.Scalar("select H2101 from H12Check"), TestDb.Scalar("select H2101 from H12Report"),
                TestDb.Scalar("select H2101 from H12ReportDocument"), TestDb.Scalar("select H2101 from H12Feedback")));
        }

        [Fact]
        public void A7_PaperFun_GenWorkPlanObjectCreatesTasksAndLines()
        {
            CaseWithIndicators();
            // '默认' WorkParas allows work plans to be added automatically. The case is marked as a
            // work plan with 3 default lines, relation R1 is marked for planning, and the H14
            // filter picks people 1 and 2.
            TestDb.Exec("insert into WorkParas (ParaName,CanAutoAddWorkMain,IsMultiSecheme,PlanControl) values ('默认',1,1,0);"
                + "update H12 set IsWorkPlan='1', DefaultLines=3 where id=5; update H13 set IsPlan=1, H0407='1', PlanResultColName='Plan';"
                + "insert into H14 (BM0000,H1404) values ('0101','A01.A0188 in (1,2)'); insert into H22 (H2101,H12id) values (1,5)");
            // Creates one WorkMain in status '00' at a stage starting with 目标制定- for each person,
            // one WorkH26 row for judge 9 with PlanCheck 0 and InterviewCheck 9, and 3 default
            // lines each, so 6 WorkDetail rows.
            PaperFun.GenWorkPlanObject(1, "9");
            Assert.Equal(2, TestDb.Scalar("select count(*) from WorkMain where H2101=1 and H12id=5 and Status='00' and StatusStage like '目标制定-%'"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from WorkH26 where A0188_2=9 and PlanCheck=0 and InterviewCheck=9"));
            Assert.Equal(6, TestDb.Scalar("select count(*) from WorkDetail"));
            // Outside the department module the procedure is AddWorkPlanObjectCustomer, and the
            // text has no leading space.
            Assert.Equal("exec AddWorkPlanObjectCustomer 1,5,'x',2;", PaperFun.AddWorkPlanObject("1", "5", "x", PerTargetEnum.YuanGong, "02"));
        }

        [Fact]
        public void A8_PerFunc_SetOrderGivesTiesOneRankAndSkips()
        {
            // Only plan 1, case 5 rows are ranked. Row 5 belongs to plan 2 and keeps no rank.
            TestDb.Exec("insert into H24 (H2401,H2101,H12id,H2402) values (1,1,5,80),(2,1,5,90),(3,1,5,90),(4,1,5,null),(5,2,5,99)");
            Assert.True(new PerFunc().SetOrder("1", "5", "02"));
            // The scores 90, 90 and 80 give ranks 1, 1 and 3, skipping 2. The row with no score
            // comes after them as 4.
            Assert.Equal(new object[] { 3, 1, 1, 4, null }, new[] { 1, 2, 3, 4, 5 }.Select(i => Rank(i)).ToArray());
        }

        /// <summary>
        /// Reads H2405 for one row and turns DBNull into null, so unranked rows compare equal to
        /// null in the expected array.
        /// </summary>
        private static object Rank(int id)
        {
            object value = TestDb.Scalar("select H2405 from H24 where H2401=" + id);
            return value is System.DBNull ? null : value;
        }

        [Fact]
        public void A8_PerFunc_CalQualityIndexResultWeighsTheTopItems()
        {
            TestDb.Exec("insert into H12 (id,BM0000,BalancePartResult) values (5,'0101','1'); insert into H22 (H2101,H12id) values (1,5);"
                + "insert into H24 (H2101,H12id,A0188) values (1,5,1),(1,5,2);"
                + "insert into H30 (H2101,H12id,A0188,BM0000,ParentBM,H3002,H3003,H3004) values (1,5,1,'010101','','02',25,80),(1,5,1,'010102','','02',35,100),"
                + "(1,5,1,'01010101','010101','02',100,50),(1,5,2,'010101',null,'02',25,40)");
            // Only top items count, those whose ParentBM is empty or NULL. Person 1: 25% of 80 is
            // 20, plus 35% of 100 is 35, giving 55. The child 01010101 is ignored. Person 2: 25%
            // of 40 is 10.
            PerFunc.CalQualityIndexResult("1");
            Assert.Equal(55m, TestDb.Scalar("select QIndexResult from H24 where A0188=1"));
            // The scaled result divides by the weights used: 55 / (25 + 35) × 100, about 91.67,
            // checked to 2 places.
            Assert.Equal(55m / 60 * 100, (decimal)TestDb.Scalar("select QIndexFakeResult from H24 where A0188=1"), 2);
            Assert.Equal(10m, TestDb.Scalar("select QIndexResult from H24 where A0188=2"));
        }

        [Fact]
        public void A9_FeedBackColumn_CheckItemsByNameAndAForm()
        {
            TestDb.Exec("insert into WebColumns (ColumnId,TableName,ColName,DisplayLabel,ColProperty) values (11,'H24','H2402','得分',3),(12,'H24','H2405','名次',3),(13,'H24','H2413','备注',0)");
            FeedBackColumn column = new FeedBackColumn(1, 5, 2);
            // Only columns with ColProperty 3 are offered, so 13 (ColProperty 0) is left out.
            Assert.Equal("11,12", column.GetColumnIds());
            // Names are matched to column ids and stored in id order, "11,12", whatever order they
            // are given in.
            Assert.True(column.MaintCheckItemByName("名次,得分"));
            Assert.Equal("11,12", TestDb.Scalar("select CheckItem from HCheck where H2101=1 and H12id=5 and Type=2"));
            // The ids are cases. Case 5 keeps its one row and case 6 gets another, so plan 1 has
            // two rows.
            Assert.True(column.SetCheckItem(new[] { "5", "6" }));
            Assert.Equal(2, TestDb.Scalar("select count(*) from HCheck where H2101=1"));
            // CheckItemName lists the names in column id order.
            Assert.Equal("得分,名次", new FeedBackColumn(1, 5, 2).CheckItemName);
            // With two HCheck rows present, GetMaxId returns "0003", padded to four digits.
            Assert.Equal("0003", new FeedBack().GetMaxId("HCheck_ID"));
        }

        // H22's pid and state: the plans not yet fed back
        [Fact]
        public void A9_FeedBack_StatusListsThePlansStillOpen()
        {
            TestDb.Exec("insert into H22 (H2101,H12id,pid,state) values (1,5,'7,8',0)");
            // From a state 0 row with pid '7,8', GetStatus returns "7," with a trailing comma.
            Assert.Equal("7,", new FeedBack().GetStatus("01", "1"));
            // every plan's row is read, the last one too
            TestDb.Exec("delete from H22; insert into H22 (H2101,H12id,pid,state) values (1,5,'7',0),(2,5,'8',1)");
            // Plan 2's row has state 1, and its pid 8 is not listed.
            Assert.Equal("7,", new FeedBack().GetStatus("01", "1"));
        }

        [Fact]
        public void A10_WorkParasAndElementTree()
        {
            TestDb.Exec("insert into WorkParas (ParaName,PlanControl,KHDWEnable,MulScoreColWidth,FontSize,ScoreOrder) values ('默认',1,0,8,null,'desc');"
                + "insert into H02 (BM0000,MC0000,ParentBM,EndMark) values ('01','财务','root',0),('0101','收入','01',1),('0102','成本','01',1)");
            WorkParas paras = WorkParas.GetWorkParas();
            // PlanControl 1 reads as true and KHDWEnable 0 as false. A NULL FontSize gives 12.
            Assert.True(paras.PlanControl);
            Assert.False(paras.KHDWEnable);
            Assert.Equal(8, paras.MulScoreColWidth);
            Assert.Equal(12, paras.FontSize);
            Assert.Equal("desc", paras.ScoreOrder);
            // The H02 row whose ParentBM is 'root' is the only root. Its children are listed by
            // code.
            List<PerH02> roots = PerH02.GetH02Root("1", "-1");
            Assert.Single(roots);
            Assert.Equal(new[] { "0101", "0102" }, roots[0].ChildNodes.ToArray());
            Assert.Equal(1, PerH02.GetPerH02("0102", "1", "-1").EndMark);
            TestDb.Exec("insert into Per_Paras (ParamID) values (3),(4); insert into WebFunAssign (ActorID,Func_Code) values (1,'1201103'),(1,'120110'),(2,'1201104');"
                + "insert into WebActorAssign (A0188,ActorID,ValidLife) values (7,1,null),(7,2,'2000-01-01')");
            // Person 7's actor 1 has Func_Code 1201103, which is 120110 followed by Per_Paras
            // ParamID 3, so it gives unit 3. Actor 2's 1201104 adds nothing, since its ValidLife
            // has passed. Person 8 has no actor and gets "-1".
            Assert.Equal("3", PerKhdwList.GetKhdwIds("7"));
            Assert.Equal("-1", PerKhdwList.GetKhdwIds("8"));
        }

        [Fact]
        public void A11_PerEvaluate_GetMaxOrderIsNextJudgeNumber()
        {
            PerEvaluate evaluate = new PerEvaluate();
            // With no judges the first order number is 1.
            Assert.Equal(1, evaluate.GetMaxOrder("0101"));
            TestDb.Exec("insert into H16 (BM0000,JudgeId) values ('0101',1),('0101',4),('0102',9)");
            // The next order is the largest JudgeId of the case plus one (4 + 1). Case 0102's
            // judge 9 does not count.
            Assert.Equal(5, evaluate.GetMaxOrder("0101"));
        }
    }
}
