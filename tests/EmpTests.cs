/*
 * Tests the employee record layer: reading an employee, checking numbers and ID cards, deletion,
 * restore, signing and purge, photos, AD look-ups, attachments, employee categories, table lists
 * filtered by rights, department-right SQL, page codes, the part-time column rewrite and the
 * change log that feeds payroll. Each test rebuilds the database with two departments and two
 * employees; tests add the parameter, rights or payroll rows they need. One test starts a local
 * FileService so an attachment can be downloaded by URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HrBLL.Tests.Services;
using TelleLia.Emp;
using TelleLia.Pub;
using Xunit;

namespace HrBLL.Tests
{
    public class EmpTests
    {
        public EmpTests()
        {
            TestDb.Create();
            TestDb.Exec("insert into B01 (Dept_Code, Content) values ('01', '总公司'), ('0101', '人事部')");
            // Employee 1 has an ID card number and an empty ADNo; employee 2 has no ID card number
            // and ADNo 'AD2'.
            TestDb.Exec("insert into A01 (A0188, A0101, A0190, A0191, Dept_Code, Deleted, Signed, A0177, ADAccountName, ADNo) values "
                + "(1, '张三', 'E001', '1', '0101', 0, 1, '110105199003051238', 'zhangsan', ''), (2, '李四', 'E002', '1', '01', 0, 1, '', 'lisi', 'AD2')");
        }

        [Fact]
        public void E11_Employee_ReadsAnActiveEmployeeButNotADeletedOne()
        {
            Employee emp = new Employee(1);
            Assert.Equal("张三", emp.ChineseName);
            Assert.Equal("E001", emp.EmployeeNo);
            // The seed sets no ParentCode for B01 here, yet the full name of 0101 is expected to
            // include 总公司 before 人事部.
            Assert.Equal("//总公司/人事部", emp.GetDeptFullName("0101"));
            TestDb.Exec("update A01 set Deleted = 1 where A0188 = 2");
            // Once Deleted is 1 the employee is no longer read.
            Assert.False(new Employee().GetEmpInfo(2));
        }

        [Fact]
        public void E12_CheckExistEmpNo_TestsTheNumberAgainstOtherEmployees()
        {
            Employee emp = new Employee();
            // True when some employee other than the given id already holds the number; employee 1
            // holds E001.
            Assert.True(emp.CheckExistEmpNo(2, "E001"));
            Assert.False(emp.CheckExistEmpNo(1, "E001"));
            Assert.False(emp.CheckExistEmpNo(1, "E999"));
            // With id 0 the number is tested against every employee.
            Assert.True(emp.CheckExistA0190(0, "E002"));
            Assert.False(emp.CheckExistA0190(2, "E002"));
        }

        [Fact]
        public void E12_CheckIdCardvalid_ChecksBirthdayGenderChecksumAndDuplicates()
        {
            Employee emp = new Employee();
            DateTime born = new DateTime(1990, 3, 5);
            // The employee's own stored card number passes.
            Assert.Equal("", emp.CheckIdCardvalid(1, "110105199003051238", born, "1"));
            // The same number for another employee is reported as a duplicate.
            Assert.Equal("输入的身份证号已经存在。", emp.CheckIdCardvalid(2, "110105199003051238", born, "1"));
            // The card encodes 1990-03-05, so the next day does not match.
            Assert.Equal("输入的身份证号码和出生日期不匹配。", emp.CheckIdCardvalid(2, "110105199003051238", born.AddDays(1), "1"));
            // The expected answer treats gender "2" as not matching this card.
            Assert.Equal("输入的身份证号码和性别不匹配。", emp.CheckIdCardvalid(2, "110105199003051238", born, "2"));
            // Only the last digit differs from the valid number, and the check digit no longer
            // fits.
            Assert.Equal("您输入的身份证号码有误。", emp.CheckIdCardvalid(2, "110105199003051239", born, "1"));
            // A card ending in X passes; with birth date 9999-01-01 no birthday mismatch is
            // reported.
            Assert.Equal("", emp.CheckIdCardvalid(2, "11010519491231002X", new DateTime(9999, 1, 1), "2"));
            // The 15-digit form of the card is accepted.
            Assert.Equal("", emp.CheckIdCardvalid(2, "110105900305123", born, "1"));
            // Ten digits are neither 15 nor 18 long.
            Assert.Equal("输入的身份证号码的长度不正确。", emp.CheckIdCardvalid(2, "1101051990", born, ""));
        }

        [Fact]
        public void E13_DeleteRestoreSignAndPurge()
        {
            Employee emp = new Employee();
            // Both ids in one comma-separated string are flagged as deleted.
            Assert.True(emp.UpdateDeleteFlag("1,2"));
            TestDb.Exec("update A01 set Signed = 0 where A0188 = 1");
            // With this second constructor argument the deleted, unsigned employee 1 is still
            // read.
            Assert.True(new Employee(1, 0).ChineseName == "张三");
            // Restoring clears Deleted and leaves Signed at 1, as the next assertion checks.
            Assert.True(emp.ResumeEmployee("1"));
            Assert.Equal(1, TestDb.Scalar("select Signed from A01 where A0188 = 1 and Deleted = 0"));

            // SetSign is run with the RYApprove parameter set to '1'.
            TestDb.Exec("insert into WebParams (ParamName, ParamValue) values ('RYApprove', '1')");
            Assert.True(emp.SetSign(1));
            Assert.Equal(1, TestDb.Scalar("select Signed from A01 where A0188 = 1"));
            Assert.True(emp.SetSign(1, NewEmpSignEnum.No));
            Assert.Equal(0, TestDb.Scalar("select Signed from A01 where A0188 = 1"));
            // The count for HDocuments goes from 0 to 1 once a row for the employee exists.
            Assert.Equal(0, emp.GetAnnexIentity("HDocuments"));
            TestDb.Exec("insert into HDocuments (A0188, DName) values (1, '合同')");
            Assert.Equal(1, emp.GetAnnexIentity("HDocuments"));

            // DeleteEmployee removes the row itself, leaving only employee 1.
            Assert.True(emp.DeleteEmployee("2"));
            Assert.Equal(1L, Convert.ToInt64(TestDb.Scalar("select count(*) from A01")));
        }

        [Fact]
        public void E14_SavePicture_InsertsThenUpdatesTheOneA20Row()
        {
            Employee emp = new Employee();
            // Each save writes one picture column of the employee's A20 row; the first insert
            // creates the row and later saves update it.
            Assert.True(emp.SavePicture(1, ImageTypeEnum.JPEG, new byte[] { 1, 2, 3 }));
            Assert.True(emp.SavePicture(1, ImageTypeEnum.PNG, new byte[] { 4, 5 }, "cardphoto"));
            Assert.True(emp.SavePicture(1, ImageTypeEnum.GIF, new byte[] { 6 }));
            Assert.True(emp.SavePicture(1, ImageTypeEnum.PNG, new byte[] { 7 }, "AutographPhoto"));

            // An empty name reads the plain photo, which the GIF save overwrote after the JPEG.
            Assert.True(emp.GetPicture(1, ""));
            Assert.Equal(new byte[] { 6 }, emp.PhotoFile);
            Assert.Equal(ImageTypeEnum.GIF, emp.PhotoType);
            Assert.True(emp.GetPicture(1, "cardphoto"));
            Assert.Equal(new byte[] { 4, 5 }, emp.PhotoFile);
            Assert.True(emp.GetPicture(1, "AutographPhoto"));
            Assert.Equal(new byte[] { 7 }, emp.PhotoFile);
            // Employee 2 has no picture row, so the read fails.
            Assert.False(emp.GetPicture(2));
        }

        [Fact]
        public void E15_AdLookUps_FindTheNumberAndTheServerOrTheDefault()
        {
            // AD1 is the default server and AD2 is not.
            TestDb.Exec("insert into WebADServer (ADNo, ADServer, DefaultServer) values ('AD1', 'ldap://one', 1), ('AD2', 'ldap://two', 0)");
            // The AD account name maps to the employee number.
            Assert.Equal("E001", Employee.GetUserNameBy("zhangsan"));
            Assert.Equal("", Employee.GetUserNameBy("nobody"));
            // lisi's ADNo AD2 selects that server.
            Assert.Equal("ldap://two", Employee.GetADServerBy("lisi"));
            // zhangsan's ADNo is empty, so the default server is returned.
            Assert.Equal("ldap://one", Employee.GetADServerBy("zhangsan"));
        }

        [Fact]
        public void E16_EmpDoc_SavesListsAndReadsAnAttachment_AndDownloadsAUrlOne()
        {
            EmpDoc doc = new EmpDoc { EmployeeID = 1, Caption = "合同", FileName = "a.txt", FileStream = new byte[] { 7, 8 } };
            Assert.True(doc.Save());
            // With 0 as the id to exclude, the saved caption is found for employee 1.
            Assert.True(doc.IsSameCaption("合同", 1, 0));
            // Excluding the document's own id leaves no other with that caption.
            Assert.False(doc.IsSameCaption("合同", 1, doc.DocumentID));
            Assert.Single(doc.GetDocList(1));
            EmpDoc read = new EmpDoc();
            // Empty folder and options read the stored bytes directly.
            Assert.True(read.GetFileById(doc.DocumentID, "", ""));
            Assert.Equal(new byte[] { 7, 8 }, read.FileStream);

            // FileService serves the text at a local URL and is disposed when the block ends.
            using (FileService files = new FileService("/r.txt", "证书内容"))
            {
                // This attachment has no stored bytes, only a URL to the served file.
                TestDb.Exec("insert into HDocuments (A0188, DName, DFileName, Url1) values (1, '任免', 'r.txt', '" + files.Url + "/r.txt')");
                // A unique temporary folder ending in a separator, so runs do not share files.
                string dir = Path.Combine(Path.GetTempPath(), "empdoc-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                // Reads HDocuments with RecordID as the key and A0188 as the employee column.
                EmpDoc h = new EmpDoc("HDocuments", "RecordID", "A0188");
                // Record 1 is the URL-only row; the file is fetched and loaded into FileStream.
                Assert.True(h.GetFileById(1, dir, "QUARANEX"));
                Assert.Equal("证书内容", System.Text.Encoding.UTF8.GetString(h.FileStream));
            }
            Assert.True(doc.DropDoc(doc.DocumentID.ToString()));
            Assert.Empty(doc.GetDocList(1));
        }
        [Fact]
        public void E17_EmpType_CreatesRenamesListsAndDeletesACategory()
        {
            // Table type 8 with prefix A9 and one template column, used when a category table is
            // built.
            TestDb.Exec(@"insert into WebTableType (TableTypeID, TableTypeDes, TableVisible, AcessModule, ModuleId, TablePreFix) values (8, '类别表', 1, '03', '03', 'A9');
insert into WebTableTemplate (TableTypeID, ColName, ColOrder, ColType, ColWidth, ColPrecision, ColNull, DisplayLabel, DisplayWidth, ColVisible, ColProperty) values (8, 'A0188', 1, 'INT', 4, 0, 1, '编号', 10, 0, 0)");
            EmpType type = new EmpType();
            // Saving a new category also creates its physical table.
            Assert.True(type.SaveEmpType("3", "实习"));
            string table = type.GetTableNameByCode("3");
            Assert.Equal(1L, Convert.ToInt64(TestDb.Scalar("select count(*) from sqlite_master where name = '" + table + "'")));
            // Saving the same code again renames the category.
            Assert.True(type.SaveEmpType("3", "见习"));
            Assert.Equal("见习", new EmpType("3").Caption);
            // True when a different code already uses the caption; the same code does not count.
            Assert.True(type.CheckExistSameCaption("4", "见习"));
            Assert.False(type.CheckExistSameCaption("3", "见习"));
            // The seeded employees carry A0191 '1', so category 1 is in use.
            Assert.True(type.CheckExistEmpTypeToA01("1"));
            Assert.Single(type.GetTypeList());

            // Deleting the category also drops its table.
            Assert.True(type.DeleteEmpType("3", table));
            Assert.Empty(type.GetTypeList());
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from sqlite_master where name = '" + table + "'")));
        }

        [Fact]
        public void E18_EmpTable_ListsTheMainSubAndTypeTablesAndKeepsThoseTheUserMaySee()
        {
            // A16 is hidden, A91 is of category type 8, and user 7 holds rights only on A01 and
            // A14.
            TestDb.Exec(@"insert into WebTables (TableName, TableLabel, TableTypeID, TableVisible, TableOrder, Grades) values ('A01', '员工', 1, 1, 1, 1), ('A15', '调动', 6, 1, 2, 1), ('A14', '学历', 6, 1, 1, 1), ('A16', '隐藏', 6, 0, 3, 1), ('A91', '实习', 8, 1, 1, 1);
insert into WebActorAssign (A0188, ActorID) values (7, 1); insert into WebTableAssign (ActorID, TableName, AllowEdit) values (1, 'A01', 1), (1, 'A14', 2)");
            EmpTable empTable = new EmpTable();
            EmpTableList all = empTable.GetAllTableList();
            // Hidden A16 is left out; A14 sorts before A15 by TableOrder.
            Assert.Equal(new[] { "A01", "A14", "A15", "A91" }, all.ToArray().Select(t => ((EmpTable)t).TableName));
            // Only tables granted to user 7 through actor 1 are kept.
            Assert.Equal(new[] { "A01", "A14" }, empTable.GetHasRightTables(empTable.GetJoinTableList(), 7, "").ToArray().Select(t => ((EmpTable)t).TableName));
        }

        [Fact]
        public void E19_DeptRightSql_GrantsASubtreeLessADeniedLeaf()
        {
            // Tree: 01 is the root with leaves 0101 and 0102; actor 1 is granted 01 with RightType
            // 1 and 0102 with RightType 0. Employee 3 sits in 0102.
            TestDb.Exec(@"update B01 set ParentCode = 'ROOT', Grade = 1, Dept_Id = 1, Signed = 1, EndMark = '0' where Dept_Code = '01';
update B01 set ParentCode = '01', Grade = 2, Dept_Id = 2, Signed = 1, EndMark = '1' where Dept_Code = '0101';
insert into B01 (Dept_Code, Content, ParentCode, Grade, Dept_Id, Signed, EndMark) values ('0102', '财务部', '01', 2, 3, 1, '1');
insert into A01 (A0188, A0101, Dept_Code, Deleted) values (3, '王五', '0102', 0);
insert into WebActor (ActorID, ActorName) values (1, '人事');
insert into WebActorAssign (A0188, ActorID) values (7, 1); insert into WebDeptAssign (ActorID, Dept_Code, RightType) values (1, '01', 1), (1, '0102', 0)");
            // Both builders return a WHERE fragment for A01.
            foreach (string sql in new[] { EmpPublic.FnGetDeptRightSql2(7, ""), EmpPublic.FnGetDeptRightSql(7, "") })
            {
                // Employees 1 (0101) and 2 (01) are in the granted subtree; employee 3 in 0102 is
                // left out, giving 2.
                Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from A01 where " + sql)));
            }
            // User 8 has no actor, so no employee matches.
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from A01 where " + EmpPublic.FnGetDeptRightSql2(8, ""))));
            Assert.Equal(6, EmpPublic.GetAnnexTableTypeId("RY"));
            Assert.Equal(81, EmpPublic.GetAnnexTableTypeId("KQ"));
        }

        [Fact]
        public void E20_E21_PageFuncCodeAndPartTimeColumnRewrite()
        {
            // RY maps to a function code; RC has none and gives an empty string.
            Assert.Equal("030101", EmpPubPageClass.GetPageFuncCode("RY"));
            Assert.Equal("", EmpPubPageClass.GetPageFuncCode("RC"));
            // Only A01B's Dept_Code is tagged ReplaceA01.
            TestDb.Exec("insert into WebColumns (TableName, ColName, ColTag) values ('A01B', 'Dept_Code', 'ReplaceA01'), ('A01B', 'A0191', '')");
            // The tagged column moves to A01B, both as A01.Dept_Code and as A01_Dept_Code, while
            // untagged A0191 stays on A01; the whole statement comes back upper-cased.
            Assert.Equal("SELECT A01B.DEPT_CODE, A01.A0191 FROM A01 WHERE A01B_DEPT_CODE = 1", new PartTime().FieldReplace("select A01.Dept_Code, A01.A0191 from A01 where A01_Dept_Code = 1"));
        }

        [Fact]
        public void E22_EmpLog_QueuesAddsForPayrollAndAppliesThem()
        {
            // An Add entry written by user 9.
            EmpLog log = new EmpLog { LogType = ChangeTypeEnum.Add, UserID = 9 };
            // One log row is queued for each id in the list.
            log.InsertLog("1,2");
            EmpLogList pending = log.GetEmpLogList("01", ChangeTypeEnum.Add, ChangeNoticeTypeEnum.Active);
            Assert.Equal(2, pending.Count);
            Assert.Equal("E001", ((EmpLog)pending[0]).EmployeeNo);
            Assert.Equal(9, ((EmpLog)pending[0]).UserID);
            // Both pending entries are grouped into one data row with AffectCount 2.
            Assert.Equal(2, ((EmpLogData)log.GetLogDataList("01", ChangeNoticeTypeEnum.Active)[0]).AffectCount);

            string ids = ((EmpLog)pending[0]).LogID + "," + ((EmpLog)pending[1]).LogID;
            // This overload moves the entries from the Active state to Apply.
            Assert.True(log.ApplyLogItem(ids, "01", ChangeNoticeTypeEnum.Apply));
            Assert.Empty(log.GetLogDataList("01", ChangeNoticeTypeEnum.Active));
            Assert.Equal("新增", ((EmpLogData)log.GetLogDataList("01", ChangeNoticeTypeEnum.Apply)[0]).LogTypeCaption);

            // Payroll set 01 has one stat month, 202601, with condition 1=1, and a data table the
            // apply step can fill.
            TestDb.Exec(@"insert into gz_patset values ('01', 'GZ01'); insert into gz_stat (patbm, gz_ym, A_id, condition) values ('01', '202601', 1, '1=1');
create table gz_patsetdata01 (patbm NVARCHAR(10), gz_ym NVARCHAR(10), A_id INT, A0188 INT, Dept_code NVARCHAR(50), A0191 NVARCHAR(20))");
            // This overload copies the employees into the payroll data table, moves the log rows
            // to history and writes GZ_ChangeLog rows.
            Assert.True(log.ApplyLogItem(ids, "01", "01", ChangeTypeEnum.Add, ChangeNoticeTypeEnum.Apply, "9"));
            Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from gz_patsetdata01 where gz_ym = '202601'")));
            Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from EmpChangeLogHistory")));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Scalar("select count(*) from EmpChangeLog")));
            Assert.Equal(2L, Convert.ToInt64(TestDb.Scalar("select count(*) from GZ_ChangeLog where LogType = 1 and State = 0")));
        }

        // delete from T from X where …: a leaver is taken out of the payroll set
        [Fact]
        public void E22_EmpLog_ApplyingADeleteTakesThePersonOutOfThePayrollSet()
        {
            EmpLog log = new EmpLog { LogType = ChangeTypeEnum.Delete, UserID = 9 };
            // A Delete entry for employee 1 only.
            log.InsertLog("1");
            // A payroll data table with employees 1 and 2.
            TestDb.Exec("create table gz_patsetdata01 (A0188 INT, C21Used INT); insert into gz_patsetdata01 values (1, 0), (2, 0)");
            Assert.True(log.ApplyLogItem(TestDb.Scalar("select LogID from EmpChangeLog").ToString(), "01", "01", ChangeTypeEnum.Delete, ChangeNoticeTypeEnum.Apply, "9"));
            // Only employee 2 is left in the payroll set.
            Assert.Equal("2", TestDb.Scalar("select group_concat(A0188) from gz_patsetdata01"));
        }
    }
}
