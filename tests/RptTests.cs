/*
 * Tests the report module on a fresh database. The constructor seeds one module and two reports:
 * report 7 carries the Other settings, one lookup parameter and the linked tables A01,C01, while
 * report 8 has almost none. The tests load and list reports, record and reuse result files in
 * WebReportResult, round-trip parameter strings, rewrite report SQL with parameter values and
 * per-user filters, and parse filter trees. They depend only on the seed rows, never on each
 * other.
 */
using System;
using System.Data;
using TelleLia.Pub;
using TelleLia.Rpt;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>Report catalogue, result files, parameters, preparing the SQL, filter trees.</summary>
    public class RptTests
    {
        /// <summary>
        /// Report 7's settings as tagged text. Type 1 and page type 4 are read as the group and
        /// fixed-row enums, and RowCondition is a filter tree string whose top node has two
        /// children.
        /// </summary>
        private const string Other = "<RptType>1</RptType><PageType>4</PageType><MaxRow>40</MaxRow><RptClass>人事</RptClass><MainSql>select A0101 from A01 where A0188=:A0188</MainSql>"
            + "<RowCondition>全部;0;1=1;1;{男;0;A0107='1';0;女;0;A0107='2';0;}</RowCondition><GroupItems><GROUP>[部门];2;1</GROUP></GroupItems>";

        private static int Count(string sql)
        {
            return System.Convert.ToInt32(TestDb.Scalar(sql));
        }

        public RptTests()
        {
            TestDb.Create();
            // Quotes inside Other are doubled so the tagged text survives the SQL literal.
            // SqlParams starts with a count of 1, followed by one <PARAM> block of
            // semicolon-separated fields.
            TestDb.Exec("insert into WebModuleInfo (ModuleId, ModuleName) values ('03', '人事'); insert into WebReports (Rpt_ID, Rpt_Name, Rpt_Class, ModuleId, Rpt_Other, ValidLife, NoFilter, ResultReadOnly, SqlParams, uguid, LinkTable) values "
                + "(7, '花名册', '人事', '03', '" + Other.Replace("'", "''") + "', 2.5, 0, 1, '1;<PARAM>Dept;部门;varchar;B01;01</PARAM>', 'g7', 'A01,C01'), (8, '统计', '其他', '03', '', null, null, null, null, 'g8', 'A10')");
        }

        [Fact]
        public void R1_ReportFile_LoadsListsAndDeletesReports()
        {
            ReportFile report = new ReportFile(7);
            Assert.Equal(ReportCategoryEnum.RtGroup, report.RptType);
            Assert.Equal(PageModeEnum.PnFixRow, report.PageType);
            Assert.Equal("select A0101 from A01 where A0188=:A0188", report.MainSql);
            Assert.Equal("[部门]", report.GroupItems[0].FieldName);
            Assert.True(report.GroupItems[0].IsDept);
            // The two children are the two sub-filters inside the braces of RowCondition.
            Assert.Equal(2, report.RowCondition.Children.Count);
            Assert.Equal("Dept", report.SqlParams[0].ParamName);
            // ResultReadOnly 1 comes back as the string "1".
            Assert.Equal("1", report.ReadOnly);
            Assert.Equal("花名册", new ReportFile("g7").RptName);
            // An unknown ID yields RptID -1 rather than an exception.
            Assert.Equal(-1, new ReportFile(99).RptID);

            // Listing module 03 returns both reports. Adding the class narrows the list to report
            // 8, and the table argument C01 matches only report 7 through its LinkTable list.
            Assert.Equal(2, ReportFile.GetReportList("03", "").Length);
            Assert.Equal(8, ReportFile.GetReportList("03", "其他")[0].RptID);
            Assert.Equal(7, Assert.Single(ReportFile.GetReportList("", "", "", "", "C01", null, null)).RptID);
            // Once person 5 holds actor 2 and actor 2 is assigned report 8, listing for that
            // person returns report 8 alone.
            TestDb.Exec("insert into WebActorAssign (A0188, ActorID) values (5, 2); insert into WebRptAssign (Rpt_ID, ActorID) values (8, 2)");
            Assert.Equal(8, Assert.Single(ReportFile.GetReportList("03", "", "5")).RptID);
            Assert.Equal(7, ReportFile.GetRptIdByRptname("花名册"));
            // After Delete, a lookup by name returns -1, as it does for an unknown name.
            Assert.True(new ReportFile(8).Delete());
            Assert.Equal(-1, ReportFile.GetRptIdByRptname("统计"));
        }

        [Fact]
        public void R2_ResultFileIsRecordedThenReusedUntilRefreshed()
        {
            bool old = false;
            string time = null;
            // The first call for a report and parameter string makes a file name that starts with
            // T plus the report ID and ends in .cll, and sets old to false.
            string first = ReportFile.GetResultFileName(7, "Dept=01", false, ref old, ref time, 5);
            Assert.StartsWith("T7", first);
            Assert.EndsWith(".cll", first);
            Assert.False(old);
            // Repeating the same request returns the same name with old true, so the stored result
            // is reused. Passing true for the refresh flag resets old to false, but
            // WebReportResult still holds only one row.
            Assert.Equal(first, ReportFile.GetResultFileName(7, "Dept=01", false, ref old, ref time, 5));
            Assert.True(old);
            ReportFile.GetResultFileName(7, "Dept=01", true, ref old, ref time, 5);
            Assert.False(old);
            Assert.Equal(1, Count("select count(*) from WebReportResult"));
            // Params are stored as given, quotes included, and a null language is stored as an
            // empty ReportLanguage.
            ReportFile.GetResultFileName(7, "Dept='01'", false, ref old, ref time, 5, null);
            Assert.Equal("Dept='01'", TestDb.Scalar("select Params from WebReportResult where ReportLanguage=''"));
        }

        [Fact]
        public void R2_ResultWithLanguage_IsFoundAgainByItsQuotedParams()
        {
            bool old = false;
            string time = null;
            // A result recorded with a language is found again by a call that omits the language,
            // as long as the quoted params match.
            string file = ReportFile.GetResultFileName(7, "Dept='0101'", false, ref old, ref time, 5, "zh-cn");
            Assert.Equal(file, ReportFile.GetResultFileName(7, "Dept='0101'", false, ref old, ref time, 5));
            Assert.True(old);
        }

        [Fact]
        public void R3_ReportParametersAreStoredAndReadBack()
        {
            // The seeded block is read back field by field, giving lookup B01 and ColNull 1.
            SqlPama[] pamas = ThirdReportClass.GetSqlPamasBy(7);
            Assert.Equal("B01", pamas[0].ParamLookUp);
            Assert.Equal(1, pamas[0].ColNull);
            pamas[0].ParamValue = "02";
            // ParamToString writes one parameter back in the <PARAM> field form. Updating the
            // report with a count of 1 and that block stores the new value 02.
            Assert.True(ThirdReportClass.UpdateReportFor(7, "1;<PARAM>" + pamas[0].ParamToString() + "</PARAM>"));
            Assert.Equal("02", ThirdReportClass.GetSqlPamasBy(7)[0].ParamValue);
            // The leading count of 3 sizes the array even though only two blocks follow, so the
            // third slot stays null.
            Assert.Null(ThirdReportClass.GetSqlPamasFrom("3;<PARAM>a;b;c;d;e</PARAM><PARAM>f;g;h;i;j</PARAM>")[2]);
        }

        [Fact]
        public void R4_ReportSqlGetsItsParametersAndEachTablesRightFilter()
        {
            TestDb.Exec("insert into A01 (A0188, A0101, Dept_Code) values (5, '张三', '01')");
            // Person 5 exists in A01; $UserID is replaced by this ID.
            ReportClassBase report = new ReportClassBase(5);
            string sql = "select A0101 from A01 where A0188=$UserID and Dept_Code=:Dept and A0101<>:Name";
            SqlPama[] pamas = { new SqlPama { ParamName = "Dept", ParamValue = "'01'" }, new SqlPama { ParamName = "Name", ParamValue = "" } };
            // Each :Name is replaced by its ParamValue exactly as given, so values carry their own
            // quotes; the empty value becomes ''.
            Assert.True(report.HandleParamSql(ref sql, pamas, null));
            Assert.Equal("select A0101 from A01 where A0188=5 and Dept_Code='01' and A0101<>''", sql);

            // Braces mark a part that is repeated once for each comma-separated value, with the
            // copies joined by or, so '01,02' yields two bracketed copies.
            string multi = "select A0101 from A01 where {Dept_Code=:Dept }";
            report.HandleParamSql(ref multi, new[] { new SqlPama { ParamName = "Dept", ParamValue = "'01,02'" } }, null);
            Assert.Equal("select A0101 from A01 where ((Dept_Code='01' ) or (Dept_Code='02' ))", multi);

            string query = "select a.A0101 from A01 a where a.A0188 in (select A0188 from C01 where C0102='WHERE') order by a.A0101";
            // The filter goes after the outer WHERE and uses the alias a, and the original
            // condition is wrapped in brackets while ORDER BY stays outside. The WHERE inside the
            // subquery and the quoted one are not taken for the clause.
            string filtered = report.HandleSqlAddTableFilter(query, new HrSqlFun(query));
            Assert.Equal("select a.A0101 from A01 a where  a.SIGNED=1  and 1=1 and ( a.A0188 in (select A0188 from C01 where C0102='WHERE')) order by a.A0101", filtered);
            // For the unknown person -99 the query comes back unchanged.
            Assert.Equal(query, new ReportClassBase(-99).HandleSqlAddTableFilter(query, new HrSqlFun(query)));
        }

        [Fact]
        public void R4_ReportConditionWithOr_StaysInsideTheUsersDepartments()
        {
            // Person 5 holds actor 1, which has only department 0101; the two people in A01 belong
            // to 0101 and 0102.
            TestDb.Exec(@"insert into B01 (Dept_Code, Content, ParentCode, EndMark, Grade, Dept_Id, Signed) values ('01', '总部', 'ROOT', '0', 1, 1, 1), ('0101', '人事部', '01', '1', 2, 2, 1), ('0102', '财务部', '01', '1', 2, 3, 1);
insert into WebTables (TableName, TableTypeID, TableVisible) values ('A01', 2, 1);
insert into WebColumns (TableName, ColName, ColType, ColNull, ColOrder, ColPrecision, ColProperty, ColVisible, ColWidth, DisplayWidth) values ('A01', 'DEPT_CODE', 'VARCHAR', 1, 1, 0, 0, 1, 20, 20);
insert into WebActorAssign (A0188, ActorID) values (5, 1); insert into WebDeptAssign (ActorID, Dept_Code, RightType) values (1, '0101', 1);
insert into A01 (A0188, A0101, Dept_Code, Signed) values (1, '张三', '0101', 1), (2, '李四', '0102', 1)");
            string query = "select A0101 from A01 where A0188=1 or A0188=2 order by A0101";
            // The query's or would reach both people. Because the original condition is bracketed
            // before the department filter is added, only the person in 0101 is returned.
            Assert.Equal("张三", TestDb.Scalar("select group_concat(A0101) from (" + new ReportClassBase(5).HandleSqlAddTableFilter(query, new HrSqlFun(query)) + ")"));
        }

        [Fact]
        public void R4_CauseIndexSkipsNestedSelectsAndQuotes()
        {
            // GetCauseIndex returns where the keyword begins at the outer level: 15 here, the
            // position of ' WHERE '.
            Assert.Equal(15, HrString.GetCauseIndex("SELECT * FROM A WHERE X=1", " WHERE "));
            string nested = "SELECT (SELECT 1 FROM B WHERE Y=2) AS Z, ' WHERE ' FROM A WHERE X=1";
            // Occurrences inside brackets or quotes are skipped, so the last occurrence is found
            // here. When the keyword appears only nested or quoted, the result is -1.
            Assert.Equal(nested.LastIndexOf(" WHERE "), HrString.GetCauseIndex(nested, " WHERE "));
            Assert.Equal(-1, HrString.GetCauseIndex("SELECT * FROM A, (SELECT * FROM B WHERE Y=2) C", " WHERE "));
            Assert.Equal(-1, HrString.GetCauseIndex("SELECT ' WHERE ' FROM A", " WHERE "));
        }

        [Fact]
        public void R5_FilterTreesRoundTripAndInstancesAreKept()
        {
            FilterStruct tree = null;
            // Each node is written as name;type;condition;flag; followed by an optional {...} list
            // of its children. Here the first child has a child of its own.
            string text = "全部;0;1=1;1;{男;0;A0107='1';0;{党员;1;A0141='01';0;}女;0;A0107='2';0;}";
            string work = text;
            // The parse consumes work, which is passed by ref; text stays untouched for the
            // round-trip comparison.
            FilterStruct.TransToFilterStruct(ref tree, ref work);
            Assert.Equal("全部", tree.FilterName);
            Assert.Equal(2, tree.Children.Count);
            // AllChildren counts every descendant (three), while Children holds only the two
            // direct ones. The nested node has Level 2 and takes its FilterType of 1 from its
            // second field.
            Assert.Equal(3, tree.AllChildren.Count);
            FilterStruct member = (FilterStruct)((FilterStruct)tree.Children[0]).Children[0];
            Assert.Equal(2, member.Level);
            Assert.Equal(1, member.FilterType);
            // TransToTreeString rebuilds exactly the input text.
            Assert.Equal(text, tree.TransToTreeString());

            // RptInstance keeps a value under a key; after deletion a lookup returns the empty
            // string, not null.
            RptInstance.AddIntance("r5", "running");
            Assert.Equal("running", RptInstance.GetIntance("r5"));
            RptInstance.DeleteIntance("r5");
            Assert.Equal("", RptInstance.GetIntance("r5"));
        }
    }
}
