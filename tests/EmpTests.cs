using System;
using System.Collections.Generic;
using System.IO;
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
            TestDb.Exec("insert into A01 (A0188, A0101, A0190, A0191, Dept_Code, Deleted, Signed, A0177, ADAccountName, ADNo) values "
                + "(1, '张三', 'E001', '1', '0101', 0, 1, '110105199003051238', 'zhangsan', ''), (2, '李四', 'E002', '1', '01', 0, 1, '', 'lisi', 'AD2')");
        }

        [Fact]
        public void E11_Employee_ReadsAnActiveEmployeeButNotADeletedOne()
        {
            Employee emp = new Employee(1);
            Assert.Equal("张三", emp.ChineseName);
            Assert.Equal("E001", emp.EmployeeNo);
            Assert.Equal("//总公司/人事部", emp.GetDeptFullName("0101"));
            TestDb.Exec("update A01 set Deleted = 1 where A0188 = 2");
            Assert.False(new Employee().GetEmpInfo(2));
        }

        [Fact]
        public void E12_CheckExistEmpNo_TestsTheNumberAgainstOtherEmployees()
        {
            Employee emp = new Employee();
            Assert.True(emp.CheckExistEmpNo(2, "E001"));
            Assert.False(emp.CheckExistEmpNo(1, "E001"));
            Assert.False(emp.CheckExistEmpNo(1, "E999"));
            Assert.True(emp.CheckExistA0190(0, "E002"));
            Assert.False(emp.CheckExistA0190(2, "E002"));
        }

        [Fact]
        public void E12_CheckIdCardvalid_ChecksBirthdayGenderChecksumAndDuplicates()
        {
            Employee emp = new Employee();
            DateTime born = new DateTime(1990, 3, 5);
            Assert.Equal("", emp.CheckIdCardvalid(1, "110105199003051238", born, "1"));
            Assert.Equal("输入的身份证号已经存在。", emp.CheckIdCardvalid(2, "110105199003051238", born, "1"));
            Assert.Equal("输入的身份证号码和出生日期不匹配。", emp.CheckIdCardvalid(2, "110105199003051238", born.AddDays(1), "1"));
            Assert.Equal("输入的身份证号码和性别不匹配。", emp.CheckIdCardvalid(2, "110105199003051238", born, "2"));
            Assert.Equal("您输入的身份证号码有误。", emp.CheckIdCardvalid(2, "110105199003051239", born, "1"));
            Assert.Equal("", emp.CheckIdCardvalid(2, "11010519491231002X", new DateTime(9999, 1, 1), "2"));
            Assert.Equal("", emp.CheckIdCardvalid(2, "110105900305123", born, "1"));
            Assert.Equal("输入的身份证号码的长度不正确。", emp.CheckIdCardvalid(2, "1101051990", born, ""));
        }

        [Fact]
        public void E13_DeleteRestoreSignAndPurge()
        {
            Employee emp = new Employee();
            Assert.True(emp.UpdateDeleteFlag("1,2"));
            TestDb.Exec("update A01 set Signed = 0 where A0188 = 1");
            Assert.True(new Employee(1, 0).ChineseName == "张三");
            Assert.True(emp.ResumeEmployee("1"));
            Assert.Equal(1, TestDb.Scalar("select Signed from A01 where A0188 = 1 and Deleted = 0"));

            TestDb.Exec("insert into WebParams (ParamName, ParamValue) values ('RYApprove', '1')");
            Assert.True(emp.SetSign(1));
            Assert.Equal(1, TestDb.Scalar("select Signed from A01 where A0188 = 1"));
            Assert.True(emp.SetSign(1, NewEmpSignEnum.No));
            Assert.Equal(0, TestDb.Scalar("select Signed from A01 where A0188 = 1"));

            Assert.True(emp.DeleteEmployee("2"));
            Assert.Equal(1L, Convert.ToInt64(TestDb.Scalar("select count(*) from A01")));
        }

        [Fact]
        public void E14_SavePicture_InsertsThenUpdatesTheOneA20Row()
        {
            Employee emp = new Employee();
            Assert.True(emp.SavePicture(1, ImageTypeEnum.JPEG, new byte[] { 1, 2, 3 }));
            Assert.True(emp.SavePicture(1, ImageTypeEnum.PNG, new byte[] { 4, 5 }, "cardphoto"));
            Assert.True(emp.SavePicture(1, ImageTypeEnum.GIF, new byte[] { 6 }));

            Assert.True(emp.GetPicture(1, ""));
            Assert.Equal(new byte[] { 6 }, emp.PhotoFile);
            Assert.Equal(ImageTypeEnum.GIF, emp.PhotoType);
            Assert.True(emp.GetPicture(1, "cardphoto"));
            Assert.Equal(new byte[] { 4, 5 }, emp.PhotoFile);
            Assert.False(emp.GetPicture(2));
        }

        [Fact]
        public void E15_AdLookUps_FindTheNumberAndTheServerOrTheDefault()
        {
            TestDb.Exec("insert into WebADServer (ADNo, ADServer, DefaultServer) values ('AD1', 'ldap://one', 1), ('AD2', 'ldap://two', 0)");
            Assert.Equal("E001", Employee.GetUserNameBy("zhangsan"));
            Assert.Equal("", Employee.GetUserNameBy("nobody"));
            Assert.Equal("ldap://two", Employee.GetADServerBy("lisi"));
            Assert.Equal("ldap://one", Employee.GetADServerBy("zhangsan"));
        }

        [Fact]
        public void E16_EmpDoc_SavesListsAndReadsAnAttachment_AndDownloadsAUrlOne()
        {
            EmpDoc doc = new EmpDoc { EmployeeID = 1, Caption = "合同", FileName = "a.txt", FileStream = new byte[] { 7, 8 } };
            Assert.True(doc.Save());
            Assert.True(doc.IsSameCaption("合同", 1, 0));
            Assert.False(doc.IsSameCaption("合同", 1, doc.DocumentID));
            Assert.Single(doc.GetDocList(1));
            EmpDoc read = new EmpDoc();
            Assert.True(read.GetFileById(doc.DocumentID, "", ""));
            Assert.Equal(new byte[] { 7, 8 }, read.FileStream);

            using (FileService files = new FileService("证书内容"))
            {
                TestDb.Exec("insert into HDocuments (A0188, DName, DFileName, Url1) values (1, '任免', 'r.txt', '" + files.Url + "/r.txt')");
                string dir = Path.Combine(Path.GetTempPath(), "empdoc-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                EmpDoc h = new EmpDoc("HDocuments", "RecordID", "A0188");
                Assert.True(h.GetFileById(1, dir, "QUARANEX"));
                Assert.Equal("证书内容", System.Text.Encoding.UTF8.GetString(h.FileStream));
            }
            Assert.True(doc.DropDoc(doc.DocumentID.ToString()));
            Assert.Empty(doc.GetDocList(1));
        }
    }
}
