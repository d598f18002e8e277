/*
 * Tests of the department-level appraisal classes in TelleLia.PerformDept, against a database
 * rebuilt before every test. Plans and cases live in the Dept tables (H21Dept, H12Dept, H13Dept
 * and so on), while indicators stay in H17 and people and departments in A01 and B01. Each test
 * seeds rows with TestDb.Exec, calls a plan, case, index, target, paper or feedback class, and
 * reads the outcome with TestDb.Scalar. SQL text returned by PaperFun is run through RunSql.
 */
using System.Collections;
using MyHRDAL;
using TelleLia.PerformDept;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>The department-level appraisal module (TelleLia.PerformDept) on SQLite.</summary>
    public class PerformDeptTests
    {
        public PerformDeptTests()
        {
            TestDb.Create();
        }

        /// <summary>
        /// Runs a SQL text on its own THRDAL connection. If ExecuteNonQuery returns false, the test
        /// fails with the data layer's last exception message, or with no message when there is
        /// none.
        /// </summary>
        private static void RunSql(string sql)
        {
            using (THRDAL dal = new THRDAL())
            {
                Assert.True(dal.ExecuteNonQuery(sql), dal.LastException?.Message);
            }
        }

        // a department case 0101 (id 5) with indicators 010101 > 01010101; people 1, 2 judged by 9 and department D1 by 9, under relation R1
        private static void CaseWithIndicators()
        {
            // Case 5 has KpiWeight 60 and WorkWeight 40, and relation R1 has Power 100. These
            // values reappear in the paper rows: H24's KpiWeight and H29's H2903.
            TestDb.Exec("insert into H21Dept (H2101,H2102,H2105) values (1,'P1','2026');"
                + "insert into H12Dept (id,BM0000,EndMark,ObjectType,KpiWeight,WorkWeight) values (5,'0101',1,'02',60,40);"
                + "insert into H13Dept (BM0000,H0402,Power) values ('0101','R1',100);"
                + "insert into H17 (BM0000,MC0000,ParentBM,Grade,Proportion,EndMark,H1702) values ('010101','业绩','0101',1,100,0,'01'),('01010101','回款','010101',2,100,1,'01');"
                + "insert into A01 (A0188,Dept_Code) values (1,'D1'),(2,'D1'),(9,'D1'); insert into B01 (Dept_Code) values ('D1');"
                + "insert into H08 (ASID,MainID,H0402) values (9,1,'R1'),(9,2,'R1'); insert into H09Dept (MainID,ASDept_Code,H0402) values (9,'D1','R1')");
        }

        [Fact]
        public void A12_PerPlan_StatesAndRemovingACase()
        {
            // Plan 1 starts in state '03', and case 5 is linked to it through H22Dept with both of
            // its states at '01'.
            TestDb.Exec("insert into H21Dept (H2101,H2102,H2109) values (1,'P1','03'); insert into H12Dept (id,BM0000,Used) values (5,'0101',1);"
                + "insert into H22Dept (H2101,H12id,H2202,H2203) values (1,5,'01','01')");
            PerPlan plan = new PerPlan(1);
            // Moving straight to executing is refused. After passing review, executing is allowed
            // and H2109 becomes '04'.
            Assert.False(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanExcute));
            Assert.True(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanCheckPass));
            Assert.True(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanExcute));
            // Closing is refused while the linked case's H22Dept states are still '01'.
            Assert.False(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanClose));
            Assert.Equal("04", TestDb.Scalar("select H2109 from H21Dept where H2101=1"));
            // RemovePlanProj takes the case ids in an ArrayList and sets the case's Used back to
            // 0. With no unfinished case left, the plan can close.
            Assert.True(plan.RemovePlanProj(1, new ArrayList { 5 }));
            Assert.Equal(0, TestDb.Scalar("select Used from H12Dept where id=5"));
            Assert.True(plan.CheckPlanState(1, PerResx.EPLanStates.resPlanClose));
        }

        [Fact]
        public void A12_PerCase_StateStringAndAnotherCode()
        {
            // The six-place State has one place each for H13Dept, H14Dept, H15Dept, H16Dept and
            // H17, in that order, and a sixth for the overall state.
            TestDb.Exec("insert into H12Dept (id,BM0000,EndMark,State) values (5,'0101',1,'000000'),(6,'0102',1,'000000');"
                + "insert into H13Dept (BM0000) values ('0101'),('0102'); insert into H14Dept (BM0000) values ('0101'); insert into H15Dept (BM0000) values ('0101');"
                + "insert into H16Dept (BM0000) values ('0101'); insert into H17 (BM0000,EndMark) values ('010101',1)");
            PerCase sort = new PerCase("0101");
            Assert.Equal(CaseStateEnum.complete, sort.GetStateEnum(PerPropertyEnum.Sort));
            // Every definition exists for 0101, so the places read 11111 and the sixth is 2
            // (complete).
            Assert.Equal("111112", TestDb.Scalar("select State from H12Dept where id=5"));
            // GetStateEnum with another code recomputes that case: 0102 has only H13Dept, giving
            // "100001" and used.
            Assert.Equal(CaseStateEnum.used, sort.GetStateEnum("0102", PerPropertyEnum.Method));
            Assert.Equal("100001", TestDb.Scalar("select State from H12Dept where id=6"));
        }

        [Fact]
        public void A12_PerCaseGradeFuncId_NextCodes()
        {
            TestDb.Exec("insert into H12Dept (id,BM0000,ParentBM,Grade,EndMark) values (1,'A01','',1,0),(2,'A0101','A01',2,0)");
            // ADDNEXT gives the next child code under A01: A0101 exists, so A0102. ADDSAME gives
            // the next sibling, A02.
            PerCaseGradeFuncId node = new PerCaseGradeFuncId("A01") { AddNewMode = "ADDNEXT" };
            Assert.Equal("A0102", node.GetInsertId());
            node.AddNewMode = "ADDSAME";
            Assert.Equal("A02", node.GetInsertId());
            // a full level (99) gives no code, not the parent's
            TestDb.Exec("insert into H12Dept (id,BM0000,ParentBM,Grade,EndMark) values (3,'A0199','A01',2,0)");
            // Once the child A0199 exists the level is full, and the result is an empty string.
            Assert.Equal("", new PerCaseGradeFuncId("A01") { AddNewMode = "ADDNEXT" }.GetInsertId());
        }

        [Fact]
        public void A12_PerIndex_TreeCodesAndTypeMarks()
        {
            TestDb.Exec("insert into H17 (BM0000,ParentBM,Grade,EndMark,H1702) values ('0101','',0,0,null),('010101','0101',1,0,null),('01010101','010101',2,1,'01')");
            // The child code follows the last existing child: 01010101 becomes 01010102.
            Assert.Equal("01010102", new PerIndex("010101") { AddNewMode = "ADDNEXT" }.GetInsertId());
            // CheckByParentCode sets H1702 of 010101 and of its ancestor 0101 from the types of
            // the leaves below them. Here every leaf is '01'.
            new PerIndexClass("H17").CheckByParentCode("010101");
            Assert.Equal("01", TestDb.Scalar("select H1702 from H17 where BM0000='010101'"));
            Assert.Equal("01", TestDb.Scalar("select H1702 from H17 where BM0000='0101'"));
        }

        [Fact]
        public void A12_PerIndexClass_UpdateEndMarkWithoutFilter()
        {
            TestDb.Exec("insert into H17 (BM0000,ParentBM,EndMark) values ('0101','',0),('010102','0101',0)");
            // Built without a filter, PerIndexClass still turns 010102, which has no children,
            // into a leaf (EndMark 1).
            new PerIndexClass("H17").UpdateEndMark("010102");
            Assert.Equal(1, TestDb.Scalar("select EndMark from H17 where BM0000='010102'"));
        }

        [Fact]
        public void A12_PerIndex_CopyIndexChangesOnlyTheLeadingCode()
        {
            TestDb.Exec("insert into H17 (BM0000,ParentBM,Grade,EndMark) values ('0103','01',1,1);"
                + "insert into H02 (BM0000,ParentBM,Grade,EndMark) values ('01','',0,0),('0101','01',1,1)");
            // CopyIndex copies H02's tree under SaleChild '01' beneath 0103. H02's 01 becomes the
            // new child 010301, and its child 0101 becomes 01030101 under that.
            Assert.True(new PerIndex("0103") { AddNewMode = "ADDNEXT", SaleChild = "01" }.CopyIndex());
            Assert.Equal("010301", TestDb.Scalar("select ParentBM from H17 where BM0000='01030101'"));
            // a full level (99) gives no code, and nothing is copied
            TestDb.Exec("insert into H17 (BM0000,ParentBM,Grade,EndMark) values ('010399','0103',2,1)");
            // With 010399 taking the last child code there is no code left. Nothing is copied, so
            // H17 keeps 4 rows: 0103, the two copies and 010399.
            Assert.False(new PerIndex("0103") { AddNewMode = "ADDNEXT", SaleChild = "01" }.CopyIndex());
            Assert.Equal(4, TestDb.Scalar("select count(*) from H17"));
        }

        [Fact]
        public void A12_PerStandAndPerTarget()
        {
            // GradeType '02' reads as grade. ObjectType '01' makes the targets departments, so the
            // filter is built on B01.Dept_Code.
            TestDb.Exec("insert into H12Dept (id,BM0000,GradeType,ObjectType) values (5,'0101','02','01'); insert into B01 (Dept_Code) values ('D1'),('D2')");
            Assert.Equal(PerStandEnum.grade, new PerStand("0101").GetGradeType);
            PerTarget target = new PerTarget("0101");
            Assert.True(target.SaveSelect(new[] { "D1", "D2" }));
            // The filter is an or-list of every chosen code in parentheses, with a space before
            // the closing bracket.
            Assert.Equal("(B01.Dept_Code='D1' or B01.Dept_Code='D2' )", TestDb.Scalar("select H1404 from H14Dept where BM0000='0101'"));
            // DeleteSelect rebuilds the filter from the codes that remain.
            Assert.True(new PerTarget("0101").DeleteSelect(new[] { "D1" }));
            Assert.Equal("(B01.Dept_Code='D2' )", TestDb.Scalar("select H1404 from H14Dept where BM0000='0101'"));
        }

        [Fact]
        public void A12_PaperFun_InsertTestObjAndTesters()
        {
            CaseWithIndicators();
            // People 1 and 2 each get one H24 paper carrying the plan year and KpiWeight 60, one
            // H26 row for judge 9 under R1, one leaf row in H28 and one H29 row with the
            // relation's power 100.
            RunSql(PaperFun.InsertTestObj("1", "5", "a01.A0188 in (1,2)", PerTargetEnum.YuanGong));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H24 where H2101=1 and H2105='2026' and KpiWeight=60"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H26 where A0188_2=9 and H0402='R1'"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H28 where BM0000='01010101'"));
            Assert.Equal(2, TestDb.Scalar("select count(*) from H29 where H2903=100"));
            // For department D1 judged by 9, InsertTester writes one H33 row and the leaf
            // indicator into H35.
            RunSql(PaperFun.InsertTester("1", "5", "D1", "9", "R1", PerTargetEnum.BuMen));
            Assert.Equal(1, TestDb.Scalar("select count(*) from H33 where Dept_Code='D1' and A0188=9"));
            Assert.Equal("01010101", TestDb.Scalar("select BM0000 from H35 where Dept_Code='D1'"));
            // With "02" the call returns SQL text instead of running anything. The text calls
            // AddWorkPlanObjectCustomerDept with the plan, the case, the quoted condition and 2.
            Assert.Equal(" exec AddWorkPlanObjectCustomerDept 1,5,'x',2;", PaperFun.AddWorkPlanObject("1", "5", "x", PerTargetEnum.YuanGong, "02"));
        }

        [Fact]
        public void A12_PaperFun_GenPaperWithPickedObjectsAlsoPublishesTheirReportsAndFeedback()
        {
            // Uses the shared helper in PerformTests, passing the department PaperFun with a
            // picked-object condition and "1" as the last argument.
            PerformTests.GenPaperAlsoPublishesReportsAndFeedback(() => PaperFun.GenPaper4PublishedCase("1", "5", "A01.A0188=1", PerTargetEnum.YuanGong, "1"));
        }

        [Fact]
        public void A12_PerCaseGradeFunc_NextCodeFollowsTheLastId()
        {
            TestDb.Exec("insert into H12Dept (id,BM0000) values (42,'0101')");
            // GetNextCode takes the last id, 42, adds one and pads 43 on the left with '0' to 5
            // characters.
            Assert.Equal("00043", new PerCaseGradeFunc().GetNextCode(5, '0'));
        }

        [Fact]
        public void A12_FeedBackColumn_CheckItems()
        {
            // Both columns are H24 columns with ColProperty 3, which makes them selectable as
            // check items.
            TestDb.Exec("insert into WebColumns (ColumnId,TableName,ColName,DisplayLabel,ColProperty) values (11,'H24','H2402','得分',3),(12,'H24','H2405','名次',3)");
            FeedBackColumn column = new FeedBackColumn(1, 5, 2);
            Assert.True(column.MaintCheckItemByName("名次"));
            // A fresh FeedBackColumn for plan 1, case 5, type 2 reads back the stored name.
            Assert.Equal("名次", new FeedBackColumn(1, 5, 2).CheckItemName);
            // SetCheckItem with case "6" leaves two Type 2 rows for plan 1: the one saved above
            // and one more.
            Assert.True(column.SetCheckItem(new[] { "6" }));
            Assert.Equal(2, TestDb.Scalar("select count(*) from HCheck where H2101=1 and Type=2"));
        }
    }
}
