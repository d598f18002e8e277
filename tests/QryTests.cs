/*
 * Exercises the query layer on a seeded SQLite database. ConSet and ConItem turn numbered
 * conditions and a logical expression into WHERE text. QryProject saves query suites and rebuilds
 * their SELECT, QryProjectType manages suite classes, and QryCase stores per-user filters. The
 * constructor registers A01 and C01 and their columns, which conditions refer to by ColumnId, and
 * fills both tables so the generated SQL can be run and counted.
 */
using System.Collections;
using MyHRDAL;
using TelleLia.DBFun;
using TelleLia.Qry;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>Condition sets, saved query suites, suite classes, personal filters.</summary>
    public class QryTests
    {
        private static int Count(string sql)
        {
            // The scalar result is converted to int so it compares equal to int literals.
            return System.Convert.ToInt32(TestDb.Scalar(sql));
        }

        public QryTests()
        {
            TestDb.Create();
            // ColumnIds 1 to 3 are A01's A0101, A0188 and OPDate, and 4 and 5 are C01's C0102 and
            // A0188. Employee 3 is marked Deleted, and employees 1 and 3 share 本科.
            TestDb.Exec(@"insert into WebTables (TableName, TableLabel, TableTypeID, TableVisible, AcessModule) values ('A01', '人员', 0, 1, '1111'), ('C01', '学历', 2, 1, '1111');
insert into WebColumns (ColumnId, TableName, ColName, DisplayLabel, ColType, ColWidth, ColPrecision, ColNull, ColOrder, ColProperty, ColVisible, DisplayWidth, EditFormat) values
 (1, 'A01', 'A0101', '姓名', 'varchar', 50, 0, 1, 1, 3, 1, 10, ''), (2, 'A01', 'A0188', '编号', 'int', 4, 0, 0, 2, 1, 1, 10, ''),
 (3, 'A01', 'OPDate', '入职日期', 'datetime', 8, 0, 1, 3, 3, 1, 10, ''), (4, 'C01', 'C0102', '学历', 'varchar', 20, 0, 1, 1, 3, 1, 10, ''), (5, 'C01', 'A0188', '编号', 'int', 4, 0, 0, 2, 1, 1, 10, '');
create table C01 (A0188 INT, C0102 NVARCHAR(20));
insert into A01 (A0188, A0101, Deleted, OPDate) values (1, '张三', 0, '2020-03-05'), (2, '李四', 0, '2021-07-01'), (3, '王五', 1, '2020-01-01');
insert into C01 values (1, '本科'), (2, '硕士'), (3, '本科');");
        }

        private static ConItem Item(int label, int columnId, OperationType op, string value)
        {
            // Caption is "条件" plus the label number, and GetConSqlExpress shows it in place of the
            // number.
            return new ConItem { LabelNo = label, ColumnID = columnId, Operator = op, Value = value, Caption = "条件" + label, FunExp = "" };
        }

        private static ConSet Set(string expression, params ConItem[] items)
        {
            ConItemList list = new ConItemList();
            list.AddRange(items);
            return new ConSet { ConditionExpression = expression, ConditionCollection = list, Caption = "条件集" };
        }

        [Fact]
        public void Q1_ConSet_TurnsTheLogicalExpressionIntoWhereSqlAndSavesIt()
        {
            // In the expression, + becomes AND, the comma becomes OR and ! becomes NOT, with
            // parentheses kept. AllMatch wraps the value in like CONCAT('%',…,'%').
            ConSet set = Set("1+(2,!3)", Item(1, 1, OperationType.Equal, "张三"), Item(2, 2, OperationType.MoreThan, "1"), Item(3, 4, OperationType.AllMatch, "本"));
            string sql = set.GetSqlExpression();
            Assert.Equal("A01.A0101 = '张三'  AND    ( A01.A0188 > 1  OR    NOT C01.C0102 like CONCAT('%','本','%')  )", sql);
            // With the name test replaced by 1=1, row 1 (本科) fails both A0188 > 1 and NOT like
            // '%本%'. Rows 2 and 3 pass the first, which gives 2, since Deleted is not filtered.
            Assert.Equal(2, Count("select count(*) from A01, C01 where A01.A0188 = C01.A0188 and (" + sql.Replace("A01.A0101 = '张三'", "1=1") + ")"));

            int setId = set.Save();
            ConSet loaded = new ConSet(setId, 1);
            Assert.Equal("条件集", loaded.Caption);
            Assert.Equal(sql, loaded.GetSqlExpression());
            // Deleting the first loaded item removes only that item, so two conditions remain on
            // reload.
            Assert.True(((ConItem)loaded.ConditionCollection[0]).Delete());
            Assert.Equal(2, new ConSet(setId, 1).ConditionCollection.Count);
        }

        [Fact]
        public void Q1_LabelsAreMatchedWholeSoOneIsNotFoundInEleven()
        {
            ConItem[] items = new ConItem[11];
            for (int i = 0; i < 11; i++) items[i] = Item(i + 1, 2, OperationType.Equal, (i + 1).ToString());
            ConSet set = Set("1+11", items);
            // Labels are replaced as whole numbers, so 11 is not read as two 1s.
            Assert.Equal("条件1+条件11", set.GetConSqlExpress());
            Assert.Equal("A01.A0188 = 1  AND A01.A0188 = 11", set.GetSqlExpression());
        }

        [Fact]
        public void Q1_ConditionSqlFollowsTheValueTypeAndOperator()
        {
            // An empty value with Equal on a varchar column matches both an empty string and null.
            Assert.Equal("(A01.A0101 =  '' or A01.A0101 is null )", Item(1, 1, OperationType.Equal, "").GetConditionSql(0, false));
            Assert.Equal("A01.A0188 is not null", Item(1, 2, OperationType.NotEqual, "").GetConditionSql(0, false));
            // A comma list becomes IN, each value quoted and the apostrophe doubled.
            Assert.Equal("A01.A0101 IN ('张三','O''Neil')", Item(1, 1, OperationType.Equal, "张三,O'Neil").GetConditionSql(0, false));
            Assert.Equal("A01.A0101 like CONCAT('张','%')", Item(1, 1, OperationType.LeftMatch, "张").GetConditionSql(0, false));
            // Date columns compare as a yyyymmdd number: 2020-3-5 gives 2020*10000 + 3*100 + 5 =
            // 20200305.
            Assert.Equal("year(A01.OPDATE)*10000 + month(A01.OPDATE)*100 + day(A01.OPDATE)  >= 20200305", Item(1, 3, OperationType.NotLessThan, "2020-3-5").GetConditionSql(0, false));
            // A first argument of 1 puts a parameter named table_column in place of the value, and
            // true as the second argument wraps the condition in braces.
            Assert.Equal("A01.A0101 = :A01_A0101", Item(1, 1, OperationType.Equal, "").GetConditionSql(1, false));
            Assert.Equal("{A01.A0188 <= 2}", Item(1, 2, OperationType.NotMoreThan, "2").GetConditionSql(0, true));
            Assert.Equal("{A01.OPDATE >= :A01_OPDATE}", Item(1, 3, OperationType.NotLessThan, "").GetConditionSql(1, true));
            Assert.Equal("A01.A0188 IN (select A0188 from C01)", Item(1, 2, OperationType.SelectIn, "select A0188 from C01").GetConditionSql(0, false));
        }

        [Fact]
        public void Q1_UpdateSqlKeepsAQuoteInTheValue()
        {
            // Both GetUpdateSql forms, by HrField and by column name, give an assignment whose
            // apostrophe survives into the stored value.
            TestDb.Exec("update A01 set " + Item(1, 1, OperationType.Equal, "O'Neil").GetUpdateSql(new HrField(1)) + " where A0188 = 1");
            Assert.Equal("O'Neil", TestDb.Scalar("select A0101 from A01 where A0188 = 1"));
            TestDb.Exec("update A01 set " + Item(1, 1, OperationType.Equal, "D'Arcy").GetUpdateSql("A0101") + " where A0188 = 2");
            Assert.Equal("D'Arcy", TestDb.Scalar("select A0101 from A01 where A0188 = 2"));
        }

        // year(), month(), day() and DatePart(Hour|Minute, …) of date and date-time conditions run
        [Fact]
        public void Q1_DateConditionsSelectTheRightRows()
        {
            // Column 6 is OPDate again, but with EditFormat datetime, so its condition takes the
            // time of day into account.
            TestDb.Exec("insert into WebColumns (ColumnId, TableName, ColName, DisplayLabel, ColType, ColWidth, ColPrecision, ColNull, ColOrder, ColProperty, ColVisible, DisplayWidth, EditFormat) values (6, 'A01', 'OPDate', '入职时间', 'datetime', 8, 0, 1, 4, 3, 1, 10, 'datetime')");
            ConSet set = Set("1+2", Item(1, 3, OperationType.NotLessThan, "2020-3-5"), Item(2, 6, OperationType.LessThan, "2021-7-1 0:00"));
            // Employee 1 (2020-03-05) passes both conditions, employee 2 (2021-07-01 0:00) fails
            // LessThan and employee 3 (2020-01-01) fails the first, which gives 1.
            Assert.Equal(1, Count("select count(*) from A01 where " + set.GetSqlExpression()));
        }

        private static QryProject Project(QryEnum type)
        {
            HrModule module = new HrModule("03");
            // The primary table and join keys come from module 03 through HrModule, so tests
            // insert that module row first.
            return new QryProject { PrimaryTable = module.PrimaryTable, JoinFields = module.JoinKeys, AnnexKeys = new ArrayList(), joinTypeEnum = JoinTypeEnum.InnerJoin, QueryType = type, ModuleId = "03", GroupCode = "RYA01", Caption = "学历查询", Description = "" };
        }

        [Fact]
        public void Q2_QryProject_SavesASuiteAndBuildsItsSqlAgainWhenLoaded()
        {
            TestDb.Exec("insert into WebModuleInfo (ModuleId, ModuleName, MainTable, KeyFields) values ('03', '人事', 'A01', 'A0188')");
            QryProject project = Project(QryEnum.UserQuery);
            project.SelectHrFields = new HrFieldList { new SelField { ColumnID = 1, OrderNo = 1, Caption = "姓名" }, new SelField { ColumnID = 4, OrderNo = 2, Caption = "学历" } };
            project.SortHrFields = new HrFieldList { new SortField { ColumnID = 1, OrderNo = 1, Direction = SortDirectionEnum.DESC } };
            project.ConditionSet = Set("1", Item(1, 4, OperationType.Equal, "本科"));
            int suiteId = project.CaseSave();
            Assert.True(suiteId > 0);

            QryProject loaded = new QryProject(suiteId);
            // The loaded suite is given its table and join keys before GetSql, which builds the
            // FROM list and join from them.
            loaded.PrimaryTable = "A01";
            loaded.JoinFields = new ArrayList { "A0188" };
            loaded.AnnexKeys = new ArrayList();
            string sql = loaded.GetSql("");
            // The chosen fields are listed by OrderNo with the key appended, C01 is joined on
            // A0188, the condition is bracketed, deleted rows are excluded and the result is
            // sorted by name descending.
            Assert.Equal(" select A01.A0101, C01.C0102,A01.A0188 from A01,C01 where  1=1  and A01.A0188 = C01.A0188 and (C01.C0102 = '本科') and A01.Deleted =0  Order By A01.A0101 DESC", sql);
            // Of the two 本科 employees, number 3 is deleted, so the first cell is employee 1's
            // name.
            Assert.Equal("张三", TestDb.Scalar(sql));
            Assert.Equal("学历查询", loaded.Caption);

            // CaseDelete removes both the suite and its condition set.
            Assert.True(loaded.CaseDelete(suiteId.ToString()));
            Assert.Equal(0, Count("select count(*) from RYQuerySuites"));
            Assert.Equal(0, Count("select count(*) from WebConditionSet"));
        }

        [Fact]
        public void Q2_StatisticsQueryCountsAndGroupsByTheSortFields()
        {
            TestDb.Exec("insert into WebModuleInfo (ModuleId, ModuleName, MainTable, KeyFields) values ('03', '人事', 'A01', 'A0188')");
            QryProject project = Project(QryEnum.UserStat);
            // StatCount turns the field into Count(A01.A0188), aliased by its caption in double
            // quotes.
            project.SelectHrFields = new HrFieldList { new SelField { ColumnID = 2, OrderNo = 1, StatFun = StatFunEnum.StatCount, Caption = "人数" } };
            project.SortHrFields = new HrFieldList { new SortField { ColumnID = 4, OrderNo = 1, Direction = SortDirectionEnum.ASC } };
            project.ConditionSet = Set("", new ConItem[0]);
            int suiteId = project.CaseSave();

            QryProject loaded = new QryProject(suiteId);
            loaded.PrimaryTable = "A01";
            loaded.JoinFields = new ArrayList { "A0188" };
            loaded.AnnexKeys = new ArrayList();
            string sql = loaded.GetSql("");
            Assert.Equal(" select Count(A01.A0188)  \"人数\" from A01,C01 where  1=1  and A01.A0188 = C01.A0188 and A01.Deleted =0  Group By C01.C0102 order by C01.C0102", sql);
            // In a statistics query the sort field becomes the Group By column. The two
            // non-deleted employees form two groups of one, so the first count is 1.
            Assert.Equal(1, Count(sql));
        }

        [Fact]
        public void Q2_SuiteList_ListsOnlySuitesWhoseNameHoldsTheGivenName()
        {
            TestDb.Exec("insert into RYQuerySuites (Caption, Description, ModuleId, GroupCode, QueryType) values ('学历查询', '', '03', 'RYA01', 1), ('工资查询', '', '03', 'RYA01', 1)");
            // Only the caption containing 学历 is listed, and RecordCount agrees with the single
            // item.
            QryProjectList list = new QryProject().GetQueryCaseList("03", "RYA01", "学历", QryEnum.None, 0, 0);
            Assert.Equal((1, "学历查询"), (list.RecordCount, ((QryProject)Assert.Single(list)).Caption));
        }

        [Fact]
        public void Q3_QryProjectType_ListsFindsUseAndDeletesClasses()
        {
            TestDb.Exec("insert into RYQuerySuiteClass (ClassID, Caption, Description, ModuleId, GroupCode) values (7, '常用', null, '03', 'RYA01'), (8, '其他', '', '03', 'RYA01'); insert into RYQuerySuites (Caption, ClassID, ModuleId) values ('s', 7, '03')");
            QryProjectType type = new QryProjectType();
            QryProjectTypeList list = type.GetQryProjectList("03", "RYA01");
            Assert.Equal(2, list.Count);
            Assert.True(type.IsExistSuites(7));
            // After these calls Caption holds class 7's caption.
            Assert.Equal("常用", type.Caption);
            Assert.False(type.IsExistSuites(8));
            // The given class id is left out of the check. Asking with 7 finds class 8's 其他, but
            // asking with 8 finds no other class with that name.
            Assert.True(type.IsExistCaption("其他", 7, "03", "RYA01"));
            Assert.False(type.IsExistCaption("其他", 8, "03", "RYA01"));
            Assert.True(type.Delete("8"));
            // An id carrying extra SQL text returns false and deletes nothing, so class 7 is the
            // only class left.
            Assert.False(type.Delete("8 or 1=1"));
            Assert.Single(type.GetQryProjectList("03", "RYA01"));
        }

        [Fact]
        public void Q4_QryCase_SavesUnderItsOwnCaptionLoadsListsAndDeletes()
        {
            QryCase qryCase = new QryCase { Caption = "本科人员", UserID = 5, ModuleId = "03", GroupCode = "RYA01", PrimaryTable = "A01", JoinKeys = new ArrayList { "A0188" }, IsShare = QryCaseShareEnum.No };
            qryCase.ConditionSet = Set("1", Item(1, 4, OperationType.Equal, "本科"));
            int saverId = qryCase.Save();
            Assert.True(saverId > 0);

            QryCase loaded = new QryCase();
            Assert.True(loaded.LoadCase(saverId, 1));
            Assert.Equal("本科人员", loaded.Caption);
            // ConExp holds the condition as SQL, and TableList holds the primary table followed by
            // the condition's table.
            Assert.Equal("C01.C0102 = '本科'", loaded.ConExp);
            Assert.Equal("A01,C01", loaded.TableList);
            // The list is per user: user 5 owns the filter, and user 6 sees none.
            Assert.Single(new QryCase().GetCaseList("03", "RYA01", 5));
            Assert.Empty(new QryCase().GetCaseList("03", "RYA01", 6));
            Assert.True(new QryCase().Delete(saverId.ToString(), 5));
            Assert.Equal(0, Count("select count(*) from RYQuerySavers"));
        }

        [Fact]
        public void Q4_QryCase_IsHasForeignTableLooksForTheFieldsInTheTables()
        {
            // Column 4 belongs to C01, which is listed, so the result is true. Columns 1 and 2 are
            // A01's, which "C01" lacks, so the result is false.
            Assert.True(new QryCase().IsHasForeignTable("B01,C01", "1,4"));
            Assert.False(new QryCase().IsHasForeignTable("C01", "1,2"));
        }

        [Fact]
        public void Q4_QryCase_DeleteByAnotherUserLeavesTheOwnersFilter()
        {
            QryCase qryCase = new QryCase { Caption = "本科人员", UserID = 5, ModuleId = "03", GroupCode = "RYA01", PrimaryTable = "A01", JoinKeys = new ArrayList { "A0188" }, IsShare = QryCaseShareEnum.No };
            qryCase.ConditionSet = Set("1", Item(1, 4, OperationType.Equal, "本科"));
            int saverId = qryCase.Save();
            // Deleting as user 6 rather than owner 5 leaves the filter loadable with its
            // expression "1".
            new QryCase().Delete(saverId.ToString(), 6);
            QryCase loaded = new QryCase();
            Assert.True(loaded.LoadCase(saverId, 1));
            Assert.Equal("1", loaded.ConditionSet.ConditionExpression);
        }
    }
}
