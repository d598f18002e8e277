/*
 * Exercises log-in, user lookup, password storage and the right filters against a small database
 * that the constructor seeds before each test, since xUnit builds a new instance of the class for
 * every test. Each test adds its own grants and parameters, then calls HrUserFun, TSysUser,
 * WebRightAssign and related classes. It checks either the literal SQL condition they return or,
 * through Rows, which rows that condition keeps. Column registers column metadata for the rights
 * that depend on it. Several tests clear static caches, because parameters, views and roots are
 * otherwise read once and kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MyHRDAL;
using TelleLia.Authorize;
using TelleLia.HRPublic;
using TelleLia.Pub;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>
    /// Log-in, rights and the rules they rest on: the right filters'
    /// branches and HrSqlFun.HandleParamSql. User 5 holds role 1; the department tree is 01 (root),
    /// 0101 and 0102 (a leaf).
    /// </summary>
    public class PubRightTests
    {
        /// <summary>
        /// Seeds the shared fixture. Departments 0101 and 0102 sit under 01, and only 0102 is
        /// marked as a leaf. Employees 1 and 2 are signed staff of category 01. Employee 3 is in
        /// category 02, and employee 4 is unsigned. Employee 5, code U005 in department 0101, is
        /// the user who holds role 1.
        /// </summary>
        public PubRightTests()
        {
            TestDb.Create();
            TestDb.Exec("insert into B01 (Dept_Code, Content, ParentCode, EndMark, Grade, Dept_Id, Signed) values ('01', '总部', 'ROOT', '0', 1, 1, 1), ('0101', '人事部', '01', '0', 2, 2, 1), ('0102', '财务部', '01', '1', 2, 3, 1)");
            TestDb.Exec("insert into A01 (A0188, A0101, A0190, A0191, Dept_Code, Deleted, Signed, E0101) values (1, '张三', 'E001', '01', '0101', 0, 1, 1), (2, '李四', 'E002', '01', '0102', 0, 1, 2), (3, '王五', 'E003', '02', '0101', 0, 1, null), (4, '赵六', 'E004', '01', '0101', 0, 0, null), (5, '用户', 'U005', '01', '0101', 0, 1, null)");
            TestDb.Exec("insert into BM_KK (BM0000, MC0000, Grade) values ('01', '正式工', 1), ('02', '临时工', 1)");
            TestDb.Exec("insert into WebActorAssign (A0188, ActorID) values (5, 1)");
        }

        /// <summary>Web column metadata for one column; returns its ColumnId.</summary>
        private static int Column(string table, string column)
        {
            // "insert or ignore" lets several columns of one table register the table row only
            // once.
            TestDb.Exec("insert or ignore into WebTables (TableName, TableTypeID, TableVisible) values ('" + table + "', 2, 1)");
            TestDb.Exec("insert into WebColumns (TableName, ColName, ColType, ColNull, ColOrder, ColPrecision, ColProperty, ColVisible, ColWidth, DisplayWidth) values ('" + table + "', '" + column + "', 'VARCHAR', 1, 1, 0, 0, 1, 20, 20)");
            // The largest ColumnId is the row just inserted, so callers get the id to put in
            // grants.
            return (int)TestDb.Scalar("select max(ColumnId) from WebColumns");
        }

        /// <summary>The codes of a table's rows that pass a filter, in order.</summary>
        private static string Rows(string select, string filter)
        {
            // The filter is pasted after "where", so it must be a whole boolean condition. "order
            // by 1" sorts on the first selected column, which keeps the joined list stable; no
            // rows give "".
            DataSet ds = new THRDAL().ExecuteWithQuery(select + " where " + filter + " order by 1");
            return string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        [Fact]
        public void P1_SystemAdminLogsInWithThePasswordInWebParams()
        {
            // Stores the encrypted admin password, which SystemAdmin log-ins are then checked
            // against.
            TestDb.Exec("insert into WebParams (ParamName, ParamValue) values ('NewPsd4Admin', '" + HrPasswordClass.EncryptSuperPassword("s3cret") + "')");
            // SystemAdmin resolves to id -99, and a wrong password gives -1.
            Assert.Equal(-99, new TSysUser(0).Login("SystemAdmin", "s3cret"));
            Assert.Equal(-1, new TSysUser(0).Login("SystemAdmin", "wrong"));
            HrUserFun fun = new HrUserFun(0);
            // With the last argument true, this overload is given the MD5 of the password rather
            // than the password itself.
            Assert.Equal(-99, fun.Login("SystemAdmin", TelleLia.Pub.MD5.Md5String("s3cret"), true));
            string name = "SystemAdmin";
            Assert.Equal(-99, fun.Login("1", "", ref name, "s3cret", false));
        }

        [Fact]
        public void P1_StaffLogsInThroughCheckIn_WithTheirPasswordOnly()
        {
            // Role 1 gets a function right here, so user 5 counts as staff with a right when
            // logging in.
            TestDb.Exec("insert into WebFunAssign (ActorID, Func_Code) values (1, '0301')");
            Assert.True(new HrUserFun(5).ChangePwd("n3w"));
            // Log-in by employee code returns the employee's A0188, here 5.
            Assert.Equal(5, new TSysUser(0).Login("U005", "n3w"));
            Assert.Equal(-1, new HrUserFun(0).Login("U005", "wrong"));
        }

        [Fact]
        public void P2_UserIdsAndLogInNames_AreResolved()
        {
            // Employee 4 is marked deleted, so the lookup by E004 below is expected to give -1.
            TestDb.Exec("update A01 set Deleted = 1 where A0188 = 4");
            Assert.Equal((1, -1, -99), (HrUserFun.GetUserIdByA0190("E001"), HrUserFun.GetUserIdByA0190("E004"), new TSysUser(0).GetUserId("SystemAdmin")));
            Assert.Equal((2, "E002"), (HrUserFun.GetUserIdByField("A0101", "李四"), HrUserFun.GetUserNameByField("A0188", "2")));
            // The domain part before the backslash is dropped and only the employee code remains.
            Assert.Equal("E003", HrUserFun.GetA0190FromIdentityName(@"CORP\E003"));
            // LoginUserNameField lists the fields searched for a log-in name, so the name of
            // employee 2 resolves to E002.
            TestDb.Exec("insert into WebParams (ParamName, ParamValue) values ('LoginUserNameField', 'A0101,A0190')");
            Assert.Equal("E002", HrUserFun.GetA0190ByLoginName("李四"));

            // With a function right the id is the user's; without one, only categories in SelfHelpRange may enter.
            TestDb.Exec("insert into WebFunAssign (ActorID, Func_Code) values (1, '0301')");
            Assert.Equal(5, new HrUserFun(0).GetUserId("U005"));
            // Employee 3 holds no role and is in category 02, so entry is refused until
            // SelfHelpRange lists 02.
            Assert.Equal(-1, new HrUserFun(0).GetUserId("E003"));
            TestDb.Exec("insert into WebParams (ParamName, ParamValue) values ('SelfHelpRange', '01,02,')");
            Assert.Equal(3, new HrUserFun(0).GetUserId("E003"));
        }

        [Fact]
        public void P3_PasswordChanges_StoreTheSaltedLowerCaseHash()
        {
            // Both password fields are written for employee 1. The plain password must never
            // appear in them.
            HrUserFun fun = new HrUserFun(1);
            Assert.True(fun.ChangePwd("n3w"));
            Assert.True(fun.ChangePwdSelf("s3lf"));
            // The stored hash is the lower-case MD5 of the password followed by the fixed seed,
            // which gives 32 hex characters.
            string expected = TelleLia.Pub.MD5.Md5String("n3w" + HrPasswordClass.EncryptSeed4UserPassWord).ToLower();
            Assert.Equal(expected, TestDb.Scalar("select PasswordString from A01 where A0188 = 1"));
            Assert.Equal(HrPasswordClass.EncryptCommonPassword("s3lf"), TestDb.Scalar("select PasswordForSelf from A01 where A0188 = 1"));
            Assert.Equal(32, expected.Length);
        }

        [Fact]
        public void P5_DepartmentFilter_Branches()
        {
            // Users 6, 7 and 9 get roles 2, 3 and 4. Role 4 has a ValidLife in the past, so user
            // 9's grant should count for nothing.
            TestDb.Exec("insert into WebActorAssign (A0188, ActorID) values (6, 2), (7, 3), (9, 4)");
            TestDb.Exec("update WebActorAssign set ValidLife = '2000-01-01' where A0188 = 9");
            // Role 2 holds the root 01. Role 3 holds 01 but has 0102 with RightType 0, which takes
            // that branch out again.
            TestDb.Exec("insert into WebDeptAssign (ActorID, Dept_Code, RightType) values (1, '0101', 1), (2, '01', 1), (3, '01', 1), (3, '0102', 0), (4, '01', 1)");
            const string b01 = "select Dept_Code from B01";
            // User 5's role holds only 0101, so only that row passes.
            Assert.Equal("0101", Rows(b01, new HrUserFun(5).GetDeptPermission()));
            // The root grant yields the bare "1=1" instead of a list of codes.
            Assert.Equal("1=1", new HrUserFun(6).GetDeptPermission(""));
            // Role 3 traced: 01 brings in 01, 0101 and 0102, and the RightType 0 grant on 0102
            // leaves 01 and 0101.
            Assert.Equal("01,0101", Rows(b01, new HrUserFun(7).GetDeptPermission("")));
            // User 8 has no role, and the filter keeps no department.
            Assert.Equal("", Rows(b01, new HrUserFun(8).GetDeptPermission("")));
            Assert.Equal("", Rows(b01, new HrUserFun(9).GetDeptPermission("")));
            // The admin id -99 gets "(1=1)", with brackets, unlike the root-grant case above.
            Assert.Equal("(1=1)", new HrUserFun(-99).GetDeptPermission(""));
            Assert.Equal(new HrUserFun(5).GetDeptPermission(""), new TSysUser(5).GetDeptRight(""));

            // Builds an organisation tree of A with the leaves A1 and A2. Role 1 is then granted
            // A1 alone.
            TestDb.Exec("insert into MulOrg (OrgCode, OrgName, ParentCode, Endmark, Grade) values ('A', '集团', 'ROOT', '0', 1), ('A1', '一厂', 'A', '1', 2), ('A2', '二厂', 'A', '1', 2)");
            TestDb.Exec("insert into WebMulOrgAssign (ActorID, OrgCode, RightType) values (1, 'A1', 1)");
            Assert.Equal("A1", Rows("select OrgCode from MulOrg", new HrUserFun(5).GetMulOrgPermission("MulOrg", "")));
            Assert.Equal(new List<string> { "A1" }, MulOrg.GetOrgCodesInRight(5, "MulOrg"));
        }

        [Fact]
        public void P6_CodeTableFilter_FollowsTheFunctionGrantsOfIndependentCodes()
        {
            // Registers the INDEPENDENT column, which the code-table rights below read.
            Column("BM_ZWTX", "INDEPENDENT");
            TestDb.Exec("insert into BM_ZWTX (ID, BM0000, MC0000, Independent) values (1, '01', '管理', 1), (2, '02', '技术', 1), (3, '03', '操作', 0), (22, '22', '研发', 1)");
            // Each grant is a function code followed by a code ID. 09012 names code 2 under
            // function 0901, 09013 names code 3, and 2222 names code 22 under function 22.
            TestDb.Exec("insert into WebFunAssign (ActorID, Func_Code) values (1, '09012'), (1, '09013'), (1, '2222')");
            // Only 02 passes. Code 01 is independent but not granted, and code 03 is granted but
            // not independent.
            Assert.Equal("02", Rows("select BM0000 from BM_ZWTX", new HrUserFun(5).GetBMRightSql("0901", "BM_ZWTX")));
            // The tree-view route with FnGetBmRight must agree with GetBMRightSql.
            Assert.Equal("02", Rows("select BM0000 from BM_ZWTX", new HrUserFun(5).GetTreeViewRight("FnGetBmRight", "BM_ZWTX", "0901")));
            // The lower-case table name finds the same single code, ID 2.
            Assert.Equal(2, Assert.Single(WebRightAssign.GetBMRight(5, "0901", "bm_zwtx")).ID);
            Assert.Empty(WebRightAssign.GetBMRight(5, "0801", "BM_ZWTX"));
            // the function code repeats in the grant 2222, whose code ID is 22
            Assert.Equal(22, Assert.Single(WebRightAssign.GetBMRight(5, "22", "BM_ZWTX")).ID);
            // Without a role, the code filter is "(1=2)", which keeps nothing.
            Assert.Equal("(1=2)", new HrUserFun(8).GetBMRightSql("0901", "BM_ZWTX"));
            Assert.Equal("(1=1)", new HrUserFun(-99).GetBMRightSql("0901", "BM_ZWTX"));
        }

        [Fact]
        public void P7_EmployeeCategoryAndRecordFilters_Branches()
        {
            // User 6 holds roles 2 and 3, and between them they grant categories 01 and 02.
            TestDb.Exec("insert into WebActorAssign (A0188, ActorID) values (6, 2), (6, 3)");
            TestDb.Exec("insert into WebWorkerAssign (ActorID, BM, RightType) values (1, '01', 1), (2, '01', 1), (3, '02', 1)");
            // A single granted category is written as an in-list on A0191.
            Assert.Equal("(A0191 in ('01'))", new HrUserFun(5).GetEmployeePermission());
            // With both categories of BM_KK granted, user 6 gets "(1=1)" and no list.
            Assert.Equal("(1=1)", new HrUserFun(6).GetEmployeePermission(""));
            // No role gives "(1=0)", and the admin gets an unbracketed "1=1".
            Assert.Equal("(1=0)", new HrUserFun(8).GetEmployeePermission(""));
            Assert.Equal("1=1", new HrUserFun(-99).GetEmployeePermission(""));

            // Role 2 sees A01 with a rule, role 3 sees it through a column grant and has none.
            int column = Column("A01", "A0101");
            TestDb.Exec("insert into WebTableAssign (TableName, ActorID, AllowEdit) values ('A01', 2, 2)");
            TestDb.Exec("insert into WebColumnAssign (ActorID, ColumnID, AllowEdit) values (3, " + column + ", 2)");
            // Role 2's rule is stored under the lower-case "a01", so the table name must match
            // without regard to case. Role 3's only rule is for B01.
            TestDb.Exec("insert into WebRecordRight (ActorID, TableName, ConText) values (2, 'a01', 'A01.A0191=''01'''), (3, 'B01', 'x')");
            // Each role that reaches A01 adds one entry, and role 3 reaches it only through its
            // column grant, with no rule, so it adds "".
            Assert.Equal(new List<string> { "A01.A0191='01'", "" }, WebRecordRightAssign.GetRecordRights(6, "A01"));
            // The empty entry is left out, and the one rule is bracketed twice.
            Assert.Equal("((A01.A0191='01'))", new HrUserFun(6).GetRecordPermission("A01", ""));
            Assert.Equal("1=1", new HrUserFun(5).GetRecordPermission("A01", ""));
            // Sets RecordRightType. The next two lines clear the cached values, and only then does
            // user 6 get "1=1".
            TestDb.Exec("insert into WebParams (ParamName, ParamValue) values ('RecordRightType', '1')");
            HrUserFun.ClearDictionary();
            WebParams.ClearDictionary();
            Assert.Equal("1=1", new HrUserFun(6).GetRecordPermission("A01", ""));
        }

        [Fact]
        public void P8_TableFilter_CombinesDepartmentCategorySignedAndRecordRights()
        {
            // Registers the department and category columns of A01, so the table filter can apply
            // those rights to A01.
            Column("A01", "DEPT_CODE");
            Column("A01", "A0191");
            TestDb.Exec("insert into WebDeptAssign (ActorID, Dept_Code, RightType) values (1, '0101', 1)");
            TestDb.Exec("insert into WebWorkerAssign (ActorID, BM, RightType) values (1, '01', 1)");
            TestDb.Exec("insert into WebTableAssign (TableName, ActorID, AllowEdit) values ('A01', 1, 1)");
            // The record rule compares with $UserID, which is filled with the user's id when the
            // filter is built.
            TestDb.Exec("insert into WebRecordRight (ActorID, TableName, ConText) values (1, 'A01', 'A01.A0188 <> $UserID')");
            HrUserFun fun = new HrUserFun(5);
            string filter = fun.GetTableFilterSql("A01");
            Assert.Contains("A01.A0188 <> 5", filter);
            // Department 0101 and category 01 keep employees 1, 4 and 5. Signed drops 4 and the
            // rule drops 5, which leaves "1".
            Assert.Equal("1", Rows("select A0188 from A01", filter));
            // With the last argument false, unsigned employee 4 stays in, and the rule still drops
            // 5.
            Assert.Equal("1,4", Rows("select A0188 from A01", fun.GetTableFilterSql("a01", "", false)));
            // The admin passes all rights but is still limited to signed rows, so only employee 4
            // is missing.
            Assert.Equal("1,2,3,5", Rows("select A0188 from A01", new HrUserFun(-99).GetTableFilterSql("A01")));
        }

        [Fact]
        public void P8_HandleParamSql_FillsTheUsersParametersAndLeavesOthers()
        {
            // $UserID and $a0188 match without regard to case and are replaced by the bare id. The
            // longer $A01880, the time literal and the :A0188 placeholder stay as they are.
            Assert.Equal("A0188=5 or x=5 and y=$A01880 and t='08:00' and z=:A0188", HrSqlFun.HandleParamSql("A0188=$UserID or x=$a0188 and y=$A01880 and t='08:00' and z=:A0188", "5"));
            TestDb.Exec("update A01 set A0101 = 'O''Neil' where A0188 = 5");
            // Text fields are quoted, and an embedded quote is doubled, as in O''Neil.
            Assert.Equal("A0190='U005' and A0101='O''Neil' and A0191='01'", HrSqlFun.HandleParamSql("A0190=$A0190 and A0101=$a0101 and A0191=$A0191", "5"));
            Assert.Equal("Dept_Code='0101'", HrSqlFun.HandleParamSql("Dept_Code=$Dept_Code", "5"));
            // The admin id -99 has no employee row, so the field comes out as an empty quoted
            // string.
            Assert.Equal("A0190=''", HrSqlFun.HandleParamSql("A0190=$A0190", "-99"));
            Assert.Equal("", HrSqlFun.HandleParamSql("", "5"));
        }

        [Fact]
        public void P9_FunctionRightsAndMenus()
        {
            // Role 1 gets 030101 and 0302, and actor -1 gets 2101. 0302 is disabled in
            // WebFuncFrame below.
            TestDb.Exec("insert into WebFunAssign (ActorID, Func_Code) values (1, '030101'), (1, '0302'), (-1, '2101')");
            TestDb.Exec("insert into WebFuncFrame (Func_Code, ModuleID, Func_Name, Disable, FOrder) values ('0301', '03', '档案', 0, '1'), ('030101', '03', '查询', 0, '2'), ('0302', '03', '停用', 1, '3'), ('2101', '21', '自助', 0, '1')");
            HrUserFun fun = new HrUserFun(5);
            // GetFunPermission accepts a code under which a grant lies, so 0301 passes through
            // 030101. The Rigor form needs the exact code.
            Assert.Equal((true, false, true, false), (fun.GetFunPermission("0301"), fun.GetFunPermission("04"), fun.GetFunPermissionRigor("030101"), fun.GetFunPermissionRigor("0301")));
            Assert.True(new HrUserFun(-99).GetFunPermission("0001"));
            Assert.False(new HrUserFun(8).GetFunPermission(""));
            Assert.True(new TSysUser(5).GetFunRight("03"));
            // Disabled 0302 is left out, and the grant 2101 from actor -1 comes before role 1's
            // 030101.
            Assert.Equal(new[] { "2101", "030101" }, WebRightAssign.GetFuncViewForMgr("", 5).Select(f => f.Func_Code));
            // With "MSS", only 2101, the grant from actor -1, is listed.
            Assert.Equal(new[] { "2101" }, WebRightAssign.GetFuncViewForMgr("MSS", 5).Select(f => f.Func_Code));
            Assert.Equal(new[] { "2101" }, WebRightAssign.GetFuncViewForEss().Select(f => f.Func_Code));
            Assert.True(fun.GetFunPermissionEss("21"));
        }

        [Fact]
        public void P9_MenusWithSelfService_LeaveTheCachedManagerMenusAsTheyWere()
        {
            // Role 1 holds 2102, and actor -1 holds 2101 and 210101, all in module 21.
            TestDb.Exec("insert into WebFunAssign (ActorID, Func_Code) values (1, '2102'), (-1, '2101'), (-1, '210101')");
            TestDb.Exec("insert into WebFuncFrame (Func_Code, ModuleID, Func_Name, Disable, FOrder) values ('2101', '21', '自助', 0, '1'), ('210101', '21', '查询', 0, '2'), ('2102', '21', '审批', 0, '3')");
            // Role 1's grant is listed first, followed by the grants from actor -1.
            Assert.Equal(new[] { "2102", "2101", "210101" }, WebRightAssign.GetFuncViewWithEss(5, "21").Select(f => f.Func_Code));
            // Asked afterwards, the manager menu still holds only 2102, so the earlier call must
            // not change the cached list.
            Assert.Equal(new[] { "2102" }, WebRightAssign.GetFuncViewForMgr(5, "21").Select(f => f.Func_Code));
        }

        [Fact]
        public void P10_ColumnTableAndReportRights_TakeTheStrongestGrant()
        {
            int name = Column("A01", "A0101");
            int code = Column("A01", "A0190");
            // Role 1 gets AllowEdit 2 on the whole of A01 and AllowEdit 1 on column A0101.
            TestDb.Exec("insert into WebTableAssign (TableName, ActorID, AllowEdit) values ('A01', 1, 2)");
            TestDb.Exec("insert into WebColumnAssign (ActorID, ColumnID, AllowEdit) values (1, " + name + ", 1)");
            TestDb.Exec("insert into WebRptAssign (Rpt_ID, ActorID, RightType, Inherited, ReadOnlyType) values (9, 1, 1, 0, 1)");
            HrUserFun fun = new HrUserFun(5);
            // The column grant decides A0101 (1), A0190 falls back to the table grant (2), and the
            // admin gets 1.
            Assert.Equal((1, 2, 1), (fun.GetColumnPermission(name), fun.GetColumnPermission(code), new HrUserFun(-99).GetColumnPermission(code)));
            Assert.Equal(-1, new HrUserFun(8).GetColumnPermission(code));
            Assert.Equal(1, fun.GetTableEditPermission("A01"));
            Assert.Equal((true, false), (fun.GetTableSelectPermission("A01"), fun.GetTableSelectPermission("B01")));
            // Adds grants to actor -1 on A01 and B01 before the delete rights are asked for.
            TestDb.Exec("insert into WebTableAssign (TableName, ActorID, AllowEdit) values ('A01', -1, 2), ('B01', -1, 1)");
            Assert.Equal((false, true), (fun.GetTableDeletePermission("A01"), fun.GetTableDeletePermission("B01")));
            // Report 9 is granted with ReadOnlyType 1. Ungranted report 10 gives -1 for the right
            // and 0 for read-only.
            Assert.Equal((1, -1, 1, 0), (fun.GetReportPermission(9), fun.GetReportPermission(10), fun.GetReportReadOnlyPermission(9), fun.GetReportReadOnlyPermission(10)));
            Assert.Equal(2, new TSysUser(5).GetColumnRight(code));
        }

        [Fact]
        public void P11_RoleGrants_AreAddedWithOriginAndLifeAndRemoved()
        {
            // User 8 starts with no role in the seed.
            HrUserClass user = new HrUserClass { UserIdentity = 8 };
            // The origin "null" is stored as a database null, and it shows as the empty part in
            // "3:".
            Assert.True(user.AddRoleAssign(3, "null"));
            Assert.True(user.AddRoleAssign(4, "2", "2030-01-01"));
            Assert.Equal("3:,4:2", Rows("select ActorID || ':' || ifnull(Origin, '') from WebActorAssign", "A0188 = 8"));
            Assert.True(user.DeleteRoleAssign(3, "null"));
            // Role 4 was added with origin 2, so deleting it with origin 1 leaves it in place.
            Assert.True(user.DeleteRoleAssign(4, "1"));
            Assert.Equal("4", Rows("select ActorID from WebActorAssign", "A0188 = 8"));
            Assert.Equal(4, Assert.Single(WebRightAssign.GetWebActorAssigns(8)).ActorId);
        }

        [Fact]
        public void P12_WebUserId_IsMadeOnceAndResolvesBack()
        {
            // The id is 32 upper-case hex characters.
            string id = HrUserFun.GenWebUserId(5);
            Assert.Matches("^[0-9A-F]{32}$", id);
            // A second call returns the same id instead of making a new one.
            Assert.Equal(id, HrUserFun.GenWebUserId(5));
            Assert.Equal(id, HrUserFun.GetWebUserId(5));
            // An unknown id resolves to -1, and an employee with no id made gets "".
            Assert.Equal((5, -1, ""), (HrUserFun.GetUserIdByWebUserId(id), HrUserFun.GetUserIdByWebUserId("X"), HrUserFun.GetWebUserId(6)));
        }

        [Fact]
        public void P15_FieldMetadataLookUps()
        {
            int id = Column("A01", "A0101");
            // Only A01.A0101 is registered here, so A0190 reports as absent and the unused id 999
            // gives "".
            Assert.Equal(id, new HrDictionary().GetDbField("A01", "A0101").ColumnID);
            Assert.Equal(("A0101", true, false), (HrShareData.GetColNameByColumnId(id), HrShareData.IsExistColumnId(id), HrShareData.IsExistColumnId("A01", "A0190")));
            Assert.Equal("", HrShareData.GetColNameByColumnId(999));
        }

        [Fact]
        public void P16_SharedData_AndTheVisibleDepartmentsWithTheirParents()
        {
            TestDb.Exec("insert into WebDeptAssign (ActorID, Dept_Code, RightType) values (1, '0101', 1)");
            // The view counts all five employees, whether signed or not.
            Assert.Equal(5, HrShareData.GetA01View().Count);
            Assert.Equal(3, HrShareData.GetB01View().Count);
            // The granted 0101 comes first, then its parent 01, so the tree can be drawn down to
            // the granted node.
            DataSet visible = HrShareData.GetHasRightDeptAndParent("B01", 5);
            Assert.Equal(new[] { "0101", "01" }, visible.Tables[0].Rows.Cast<DataRow>().Select(r => r["Dept_Code"].ToString()));
            // The deleted employee still counts until the A01 data set is cleared.
            TestDb.Exec("delete from A01 where A0188 = 4");
            Assert.Equal(5, HrShareData.GetA01View().Count);
            HrShareData.ClearTablesDataSetDs_A01();
            Assert.Equal(4, HrShareData.GetA01View().Count);
        }

        [Fact]
        public void P17_MasterData_DepartmentsPositionsEmployeesOrgsAndCodes()
        {
            TestDb.Exec("insert into E01 (E0101, MC0000, Enus) values (1, '经理', 'Manager'), (2, '会计', 'Accountant')");
            TestDb.Exec("insert into MulOrg (OrgCode, OrgName, ParentCode, Endmark, Grade) values ('A', '集团', 'ROOT', '0', 1), ('A1', '一厂', 'A', '1', 2)");
            Assert.Equal(("01", 2), (Dept.GetRoot().Dept_Code, Dept.GetDept("01").SubDepts.Count));
            // Codes may be quoted, and a code that is not found, such as 9, is passed through
            // unchanged.
            Assert.Equal("人事部,9", Dept.GetContents("'0101',9"));
            // "en-us" selects the English names, and the unknown 7 is passed through.
            Assert.Equal("Manager,Accountant,7", DPos.GetMC0000s("1,2,7", "en-us"));
            // Unknown employee 99 comes back as its id.
            Assert.Equal(("李四", "张三,99"), (DEmp.GetEmpByA0190("E002").A0101, DEmp.GetA0101s("1,99")));
            Assert.Equal(("A", "一厂"), (MulOrg.GetRoot("MulOrg").OrgCode, MulOrg.GetMulOrg("A1", "MulOrg").OrgName));
            Assert.Equal(new[] { "01", "02" }, Code.GetCodes("BM_KK").Select(c => c.BM0000));
            Column("BM_ZWTX", "INDEPENDENT");
            // One independent code is inserted, and RightCode returns its Independent flag.
            TestDb.Exec("insert into BM_ZWTX (BM0000, MC0000, Grade, Independent) values ('01', '管理', 1, 1)");
            Assert.Equal(1, Assert.Single(RightCode.GetRightCodes("BM_ZWTX")).Independent);
        }

        [Fact]
        public void P17_MulOrgRoot_IsReadAgainAfterClearDictionary()
        {
            // A single-node tree. The test checks that the root stays cached until ClearDictionary
            // is called for that table.
            TestDb.Exec("insert into MulOrg (OrgCode, OrgName, ParentCode, Endmark, Grade) values ('A', '集团', 'ROOT', '1', 1)");
            Assert.Equal("A", MulOrg.GetRoot("MulOrg").OrgCode);
            TestDb.Exec("update MulOrg set OrgCode = 'B'");
            MulOrg.ClearDictionary("MulOrg");
            Assert.Equal("B", MulOrg.GetRoot("MulOrg").OrgCode);
        }

        [Fact]
        public void P18_Approval_SignsAndUnsignsOnlyValidTargets()
        {
            HRPublicFuntion fun = new HRPublicFuntion();
            // Signs employees 3 and 4. Employee 3 was signed already, and afterwards no row is
            // left unsigned.
            Assert.True(fun.ApproveItems("A01", "A0188", "3,4"));
            Assert.Equal(0, TestDb.Scalar("select count(*) from A01 where Signed <> 1"));
            Assert.True(fun.ApproveCancleItems("A01", "A0188", "4", "管理员"));
            Assert.Equal(4, TestDb.Scalar("select A0188 from A01 where Signed = 0"));
            // The static overload takes quoted keys and a sign value, here "1", and signs employee
            // 4 again.
            Assert.True(HRPublicFuntion.ApproveItems("A01", "A0188", "'4'", "1", "管理员"));
            Assert.Equal(0, TestDb.Scalar("select count(*) from A01 where Signed = 0"));
            // A table name carrying a second statement, and a key list that widens the condition,
            // are both refused with false.
            Assert.False(fun.ApproveItems("A01;drop table A01", "A0188", "1"));
            Assert.False(fun.ApproveCancleItems("A01", "A0188", "1) or (1=1", ""));
            Assert.Equal("1,2", fun.GetStringFromSelKey(new[] { "1", "2" }));
        }

        [Fact]
        public void P21_AutoCalculation_InsertedRunWithParametersListedTimedAndDeleted()
        {
            // Registers a function row for module 03, the module the calculation belongs to.
            TestDb.Exec("insert into WebFuncFrame (Func_Code, ModuleID, Func_Name) values ('0399', '03', '自动计算')");
            HrCal cal = new HrCal { CalName = "工龄", ModuleId = "03", BaseTable = "A01", Expression = "update A01 set TeamCount = $UserID where A0188 = 1", RightControl = 0 };
            Assert.True(cal.InsertCal());
            HrCal saved = Assert.Single(HrCal.GetCalList("03"));
            string message = null;
            // $UserID in the expression is filled with the user id 5 before the statement runs.
            Assert.True(new HrCal(saved.CalId).ExecuteCal(5, ref message, true));
            Assert.Equal(5, TestDb.Scalar("select TeamCount from A01 where A0188 = 1"));

            saved.Expression = "update A01 set JoinDays = 7";
            Assert.True(saved.UpdateCal());
            // Cycle 4 at the current hour, with the last run a day ago, makes the calculation due
            // when CheckTimingCal runs.
            HrCal timed = new HrCal(saved.CalId) { CalCycle = 4, CalTime = DateTime.Now.Hour.ToString(), LastTime = DateTime.Now.AddDays(-1), CalAuto = 1 };
            Assert.True(timed.CalAutoSetting());
            HrCal.CheckTimingCal();
            // The timed run updates all five rows and sets LastTime to today.
            Assert.Equal(5, TestDb.Scalar("select count(*) from A01 where JoinDays = 7"));
            Assert.Equal(DateTime.Today, new HrCal(saved.CalId).LastTime.Date);
            // under right control the filter holds for the whole condition of the statement
            saved.Expression = "update A01 set TeamCount = (select 9 where 1 = 1) where A0188 = 4 or A0188 = 2";
            saved.RightControl = 1;
            Assert.True(saved.UpdateCal());
            Assert.True(new HrCal(saved.CalId).ExecuteCal(5, ref message));
            // With RightControl 1, user 5's rights limit the rows of the statement, so employee 4
            // must keep its old TeamCount.
            Assert.Equal(0, TestDb.Scalar("select count(*) from A01 where A0188 = 4 and TeamCount = 9"));

            Assert.True(saved.DeleteCal(saved.CalId));
            // After the delete, the list with an empty module holds nothing.
            Assert.Empty(HrCal.GetCalList(""));
        }

        [Fact]
        public void P34_OutgoingSmsMailAndWeiXin_AreQueued()
        {
            Assert.True(global::HrBLL.Pub.HrMsg.SendToSms("张三", "13800000000", "提醒", "请打卡"));
            // A null CC list is stored as an empty string, next to mail type 2.
            Assert.True(global::HrBLL.Pub.HrMsg.SendToEmail("a@x.cn;b@x.cn", null, "通知", "正文", 2));
            // A queued SMS starts with SendCount 0.
            Assert.Equal("13800000000:0", TestDb.Scalar("select MobilePhone || ':' || SendCount from SmsList"));
            Assert.Equal(":2", TestDb.Scalar("select CCList || ':' || MailType from WebEmailOutBox"));

            // WeiXin_Paras names A0190 as the field that maps a target to an employee. The next
            // line sets CorpId on every employee.
            TestDb.Exec("insert into WeiXin_Paras (ParaName, A01WeixinIdField) values ('默认', 'A0190')");
            TestDb.Exec("update A01 set CorpId = 'corp1'");
            Assert.True(global::HrBLL.Pub.HrMsg.SendToWeiXin("E002", null, "标题", "内容", null, null));
            // A target that matches no employee is not queued, and the call returns false.
            Assert.False(global::HrBLL.Pub.HrMsg.SendToWeiXin("nobody", null, "标题", "内容", null, null));
            // The queued message carries the target's code, the employee's CorpId and the type
            // "news".
            Assert.Equal("E002:corp1:news", TestDb.Scalar("select ToUser || ':' || CorpId || ':' || MessgeType from WeiXin_OutBox"));
        }
    }
}
