/*
 * Exercises the table, field and form metadata layer, the table designer, code-table pick lists,
 * module and table-type catalogues and the condition-editor vocabulary against a freshly built
 * test database. The constructor rebuilds the database and seeds two tables (A01 and C01), four
 * columns and the two-row code table BM_KK, so every test starts from the same rows; some tests
 * then add rows of their own. Reads go through the library classes, and where the library writes,
 * the effect is checked with raw SQL through TestDb.Scalar or the Count helper. Since xUnit runs
 * the constructor before each test, no test depends on another's leftovers.
 */
using System.Collections;
using TelleLia.DBFun;
using TelleLia.DBObject;
using TelleLia.Rpt;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>Table, field and form metadata, the table designer, code lists, catalogues, condition vocabulary.</summary>
    public class DBObjectTests
    {
        /// <summary>
        /// Converts the scalar to int so count(*) results compare with int literals; the provider's
        /// own integer type would otherwise not equal an int in Assert.Equal.
        /// </summary>
        private static int Count(string sql)
        {
            return System.Convert.ToInt32(TestDb.Scalar(sql));
        }

        public DBObjectTests()
        {
            // xUnit makes a new instance per test, so this rebuild and the seeding below run
            // before every test method.
            TestDb.Create();
            // The seed drives the later tests: only A01 has an enus value, only C01 has Grades 2,
            // column 2 points at BM_KK through EditFormat 'code(BM_KK|0)', column 3 is a datetime
            // with EditFormat 'DATETIME', and column 4 is a decimal with DisplayFormat '0.0'.
            TestDb.Exec(@"insert into WebTables (TableName, TableLabel, TableOrder, Grades, TableTypeID, Acessable, TableVisible, ModuleId, AcessModule, enus) values
 ('A01', '人员', 1, null, 0, '110', 1, '03', '1111', 'Employee'), ('C01', '学历', 2, 2, 2, '111', 1, '03', '1011', null);
insert into WebColumns (ColumnId, TableName, ColName, DisplayLabel, ColType, ColWidth, ColPrecision, ColNull, ColOrder, ColProperty, ColVisible, DisplayWidth, EditFormat, DisplayFormat) values
 (1, 'A01', 'A0101', '姓名', 'varchar', 50, 0, 1, 1, 3, 1, 10, '', ''), (2, 'A01', 'A0191', '人员类别', 'varchar', 20, 0, 1, 2, 3, 1, 10, 'code(BM_KK|0)', ''),
 (3, 'A01', 'OPDATE', '入职日期', 'datetime', 8, 0, 1, 3, 3, 1, 10, 'DATETIME', ''), (4, 'C01', 'C0102', '学历', 'decimal', 10, 2, 1, 1, 3, 1, 10, '', '0.0');
insert into BM_KK (BM0000, MC0000, PARENTBM, ENDMARK, enus) values ('01', '正式', 'root', 1, 'Regular'), ('02', '临时', 'root', 1, null);");
        }

        [Fact]
        public void D1_TableMetadataIsReadFromWebTables()
        {
            // The lookup uses lower case "a01" against the stored 'A01', so table names match
            // regardless of case.
            HrDBTable table = HrWebTables.GetTable("a01");
            Assert.Equal("人员", table.TableLabel);
            // The seed leaves Grades null for A01, and the expected TableGrade is still 1.
            Assert.Equal(1, table.TableGrade);
            Assert.True(table.IsAllowEdit);
            Assert.False(table.IsAllowDelete);
            Assert.Equal("Employee", new HrDBTable("A01").EnUs);
            // C01 is the only seeded table whose Grades is 2.
            Assert.Equal(new[] { "C01" }, HrWebTables.GetTableNameList(2).ToArray());
            // An unknown table name yields null instead of throwing.
            Assert.Null(HrWebTables.GetTable("X99"));
        }

        [Fact]
        public void D2_FieldMetadataIsFoundByIdNameAndAlias()
        {
            // Looked up by the ColumnId key of WebColumns.
            Assert.Equal("A0101", HrWebColumns.GetFeild(1).ColName);
            Assert.Equal("人员类别", new HrDBField("A01", "a0191").DisplayLabel);
            // The single-string "table_column" form resolves to the same row as the two-argument
            // form; OPDATE is ColumnId 3.
            Assert.Equal(3, new HrDBField("A01_OPDATE").ColumnID);
            // The stored type is 'varchar', but ColType comes back upper-cased.
            Assert.Equal("VARCHAR", new HrDBField(1).ColType);
            // A missing column id does not throw; the failure is left in PException.
            Assert.NotNull(new HrDBField(99).PException);
            // A01 has three seeded columns, columns 1 to 3.
            Assert.Equal(3, HrWebColumns.GetFeildList("a01").Count);
        }

        // names compare without regard to case, as on SQL Server: rows as a user registers them are found
        [Fact]
        public void D1_D2_NamesAreFoundWhateverTheirCase()
        {
            // Mixed-case names, as a user might register them, so the lookups below prove
            // case-insensitive matching rather than upper-cased storage.
            TestDb.Exec(@"insert into WebTables (TableName, TableLabel, TableOrder, Grades, TableTypeID, Acessable, TableVisible, ModuleId, AcessModule) values ('ZPResumeInfo', '简历', 3, null, 9, '110', 1, '03', '1111');
insert into WebColumns (ColumnId, TableName, ColName, DisplayLabel, ColType, ColWidth, ColPrecision, ColNull, ColOrder, ColProperty, ColVisible, DisplayWidth, EditFormat, DisplayFormat) values (5, 'A01', 'CardNo', '卡号', 'varchar', 50, 0, 1, 4, 3, 1, 10, '', '')");
            Assert.Equal("简历", HrWebTables.GetTable("ZPResumeInfo").TableLabel);
            Assert.Equal(5, new HrDBField("A01", "CardNo").ColumnID);
            // The dotted "table.column" form, in lower case, also finds column 5.
            Assert.Equal(5, HrWebColumns.GetFeild("a01.cardno").ColumnID);
        }

        [Fact]
        public void D3_FormColumnsAreSavedAndReadPerForm()
        {
            // The form row must exist so FormID 5 refers to a real form.
            TestDb.Exec("insert into FormMain (Id, FormCode, PrimaryTable) values (5, 'F1', 'A01')");
            HrFormField field = new HrFormField();
            // CopyField copies column 1's metadata onto the form field, which is why the row read
            // back has DisplayLabel 姓名.
            HrWebColumns.CopyField(field, HrWebColumns.GetFeild(1));
            field.FormID = 5;
            field.ColSpan = 2;
            field.SysTag = "T";
            // CreateColumn returns the new id; on failure the PException message is shown by the
            // assertion.
            int id = field.CreateColumn();
            Assert.True(id > 0, field.PException?.Message);
            HrFormField read = HrFormColumns.GetFeild(id);
            Assert.Equal(2, read.ColSpan);
            Assert.Equal("姓名", read.DisplayLabel);
            // Filtering by form and table (given in lower case) and by form alone both return only
            // the one saved row.
            Assert.Single(HrFormColumns.GetFeildList(5, "a01"));
            Assert.Single(HrFormColumns.GetFeildList(5));
        }

        [Fact]
        public void D4_TableDesignerCreatesAltersAndDropsATableWithItsMetadata()
        {
            // Table type 9 acts as a template: its columns and constraint are declared on the
            // type, then stored by the three save calls below before any table of that type is
            // created.
            HrDBTableType type = new HrDBTableType(9) { TableTypeDes = "自定义", TableVisible = 1, AccessModule = "1111", ModuleId = "03", TablePrefix = "U" };
            type.CreateColumn(new HrDBField { ColName = "U0101", ColType = "varchar", ColWidth = 20, ColNull = 1, ColProperty = 3, DisplayLabel = "名称" });
            type.CreateColumn(new HrDBField { ColName = "U0102", ColType = "int", ColNull = 1, ColProperty = 3, DisplayLabel = "数量", ColDefault = "0" });
            type.CreateConstraint(new HrDBConstraint { ConstraintName = "ix", ConstraintType = "I", ConstraintDef = "(U0101)" });
            type.SaveByTableType();
            type.Save();
            type.SaveByConstraint();
            Assert.Null(type.PException);

            // Creating U01 with type 9 copies the type's template into the new table.
            HrDBTable table = new HrDBTable("U01", "自定义表", 1, 9, "", 1, "", "");
            Assert.True(table.Create(), table.PException?.Message);
            // AccessModule is not passed to this constructor, so the expected '1111' comes from
            // the table type.
            Assert.Equal("1111", HrWebTables.GetTable("U01").AccessModule);
            // Both template columns were registered for the new table.
            Assert.Equal(2, Count("select count(*) from WebColumns where TableName='U01'"));
            // The template constraint "ix" appears as an index named ix_U01, that is, the
            // constraint name, an underscore and the table name.
            Assert.Equal(1, Count("select count(*) from sqlite_master where name='ix_U01'"));

            HrDBField column = new HrDBField { TableName = "U01", ColName = "U0103", ColType = "datetime", ColNull = 1, ColProperty = 3, DisplayLabel = "日期" };
            // Adding a column to an existing table returns a positive id on success.
            Assert.True(column.CreateColumn() > 0, column.PException?.Message);
            HrDBField saved = new HrDBField("U01", "U0103");
            saved.DisplayLabel = "开始日期";
            // UpdateColumn takes the column name, type, width, precision and two further values;
            // here the DisplayLabel change is what the following assertion checks.
            Assert.True(saved.UpdateColumn("U0103", "DATETIME", saved.ColWidth, saved.ColPrecision, 1, ""), saved.PException?.Message);
            Assert.Equal("开始日期", TestDb.Scalar("select DisplayLabel from WebColumns where ColName='U0103'"));
            Assert.True(saved.DeleteColumn(), saved.PException?.Message);
            // Deleting the same column a second time fails because it is already gone.
            Assert.False(new HrDBField { TableName = "U01", ColName = "U0103" }.DeleteColumn());

            // UpdateConstraint finds the stored constraint by its name "ix" and rewrites its type.
            HrDBConstraint constraint = new HrDBConstraint { ConstraintName = "ix", ConstraintType = "UI", ConstraintDef = "(U0102)" };
            Assert.True(constraint.UpdateConstraint());
            Assert.Equal("UI", TestDb.Scalar("select ConstraintType from WebTableConstraint where ConstraintName='ix'"));

            // DeleteTable drops the physical table and also removes its WebTables row.
            Assert.True(table.DeleteTable(), table.PException?.Message);
            Assert.Equal(0, Count("select count(*) from sqlite_master where name='U01'"));
            Assert.Equal(0, Count("select count(*) from WebTables where TableName='U01'"));
            // The table type is dropped last, after the table built from it is gone.
            Assert.True(type.DropTableType());
        }

        [Fact]
        public void D5_DisplayValueFollowsCodeTablesAndFormats()
        {
            // Code 01 is mapped through column A0191's EditFormat to its name in BM_KK.
            Assert.Equal("正式", HrDBField.GetFieldDisplayValue("A01", "A0191", "01", "zh-cn"));
            // Column id 2 is A0191; with "en-us" the label comes from BM_KK's enus column.
            Assert.Equal("Regular", HrDBField.GetFieldDisplayValue(2, "01", "en-us"));
            // Code 09 is not in BM_KK, so the raw value comes back unchanged.
            Assert.Equal("09", HrDBField.GetFieldDisplayValue("A01_A0191", "09"));
            // The DATETIME edit format rewrites "2020-3-5 8:30" with zero padding as "2020-03-05
            // 08:30".
            Assert.Equal("2020-03-05 08:30", HrDBField.GetFieldDisplayValue("A01", "OPDATE", "2020-3-5 8:30", "zh-cn"));
            // DisplayFormat '0.0' rounds 12.46 to one decimal, 12.5.
            Assert.Equal("12.5", HrDBField.GetFieldDisplayValue("C01", "C0102", "12.46", "zh-cn"));
            // An empty value gives an empty string, not null.
            Assert.Equal(string.Empty, HrDBField.GetFieldDisplayValue(1, ""));
        }

        [Fact]
        public void D6_CodePickListsComeFromTheCodeTables()
        {
            // Row for the look-up by key below.
            TestDb.Exec("insert into A01 (A0188, A0101) values (1, '张三')");
            // The code string "BM_KK|0" names the code table; both seeded codes come back.
            BmItemList items = new HrTable().GetCodesByCodeString("BM_KK|0");
            Assert.Equal(2, items.Count);
            Assert.Equal("临时", new HrTable().GetCodeLabelByCodeId("BM_KK|0", "02"));
            Assert.Equal("Regular", ((BmItemStruct)new HrTable().GetCodesByEditFormat("code(BM_KK|0)")[0]).EnUs);
            // The look string lists table, key column and label column; key 1 maps to 张三.
            Assert.Equal("张三", new HrTable().GetCodeLabelByLookId("A01|A0188|A0101", "1"));
            BMTableFunc[] list = BMTableFunc.GetBmList("BM_KK");
            Assert.Equal("正式", list[0].Mc);
            // A code-table name with a statement appended yields an empty list.
            Assert.Empty(BMTableFunc.GetBmList("BM_KK;drop table A01"));
        }

        // syscolumns and object_id(): a code table with a Disable column leaves the disabled codes out
        [Fact]
        public void D6_DisabledCodesAreLeftOutOfThePickList()
        {
            // The update succeeds only because BM_KK has a Disable column; the seed leaves every
            // code enabled.
            TestDb.Exec("update BM_KK set Disable = 1 where BM0000 = '02'");
            Assert.Equal("01", ((BmItemStruct)Assert.Single(new HrTable().GetCodesByCodeString("BM_KK|0"))).CodeID);
        }

        [Fact]
        public void D6_DepartmentPickListHoldsTheGrantedDepartmentsAndTheirParents()
        {
            // Department tree: 00 is the root, 01 and 02 are its children, 0101 sits under 01.
            // User 5 belongs to actor 2, which is granted 0101 alone.
            TestDb.Exec(@"insert into B01 (Dept_Code, Content, ParentCode, EndMark, Grade, Dept_Id, Signed) values ('00', '集团', 'ROOT', '0', 1, 1, 1), ('01', '总部', '00', '0', 2, 2, 1), ('0101', '人事部', '01', '1', 3, 3, 1), ('02', '分部', '00', '1', 2, 4, 1);
insert into WebActorAssign (A0188, ActorID) values (5, 2); insert into WebDeptAssign (ActorID, Dept_Code, RightType) values (2, '0101', 1)");
            // The list holds the granted 0101 plus its ancestors 01 and 00, ordered from the root
            // down, and leaves out the sibling branch 02.
            BmItemList items = new HrTable { UserID = 5 }.GetCodesByLookString("B01", "DEPT_CODE", "CONTENT", "", "", true);
            Assert.Equal(new[] { "00", "01", "0101" }, new[] { ((BmItemStruct)items[0]).CodeID, ((BmItemStruct)items[1]).CodeID, ((BmItemStruct)items[2]).CodeID });
            Assert.Equal(3, items.Count);
            // User 8 has no actor assignment and so gets nothing.
            Assert.Empty(new HrTable { UserID = 8 }.GetCodesByLookString("B01", "DEPT_CODE", "CONTENT", "", "", true));
            Assert.Equal(3, BMTableFunc.GetHasRightDept("B01", 5).Count);
            // With -99 as the second argument all four B01 rows come back.
            Assert.Equal(4, BMTableFunc.GetBmList("B01", -99).Length);
        }

        [Fact]
        public void D7_TableTypeAndModuleCatalogues()
        {
            // Module 03 lists its join keys as a comma-separated string; only table type 0 has
            // TransFlag 1.
            TestDb.Exec(@"insert into WebModuleInfo (ModuleId, ModuleName, MainTable, KeyFields, AnnexKeys) values ('03', '人事', 'A01', 'A0188,Dept_Code', null);
insert into WebTableType (TableTypeID, TableTypeDes, ModuleId, EditMode, TransFlag) values (0, '主表', '03', '111', 1), (2, '子集', '03', '011', 0)");
            HrModule module = new HrModule("03");
            Assert.Equal("A01", module.PrimaryTable);
            // KeyFields 'A0188,Dept_Code' is split on the comma into the two JoinKeys entries.
            Assert.Equal(new ArrayList { "A0188", "Dept_Code" }, module.JoinKeys);
            HrTableTypeList types = new HrModule().GetTableTypesByModuleId("03");
            Assert.Single(types);
            Assert.True(((HrTableType)types[0]).AllowDelete);
            // Only one module comes back, matching the single type row with TransFlag 1.
            Assert.Single(new HrModule().GetModulesByTransFlag());
            // C01 is the only seeded table of type 2.
            Assert.Equal("C01", ((HrTable)new HrTableType().GetTablesByTableType(2)[0]).TableName);
            Assert.Equal("03", new HrTableType().GetModuleIdByTableType(2));
            Assert.Equal(2, new HrTable().GetTablesByTableNames("A01,C01").Count);
            Assert.Equal(1, new HrTable().GetTablesByAcessModule("1").Count);
            // The ids are column ids; column 4 belongs to C01, so C01 is returned as a table other
            // than A01.
            Assert.Equal("C01", ((HrTable)new HrTable().GetForeignTablesByIds("A01", "1,4")[0]).TableName);
            Assert.Equal("人员类别", ((HrField)new HrTable().GetFieldListByIds("2")[0]).DisplayLabel);
            // The expected result 3 equals OPDATE's ColumnId in A01.
            Assert.Equal(3, new HrTable("C01").CheckFieldExist("A01", "OPDATE"));
            // 姓名 is A01's first column by ColOrder.
            Assert.Equal("姓名", ((HrField)new HrTable().GetFieldList("A01", -99)[0]).DisplayLabel);
        }

        [Fact]
        public void D8_ConditionEditorOffersOperatorsFunctionsAndTypes()
        {
            Assert.Single(new Operator().GetOperatorsByType(OperationTypeEnum.LogicalGroup));
            Assert.Equal(2, new Operator().GetOperatorsByType(OperationTypeEnum.BasicGroup).Count);
            Assert.Equal(6, new Operator().GetOperatorsByDataType("int", "").Count);
            Assert.Equal(9, new Operator().GetOperatorsByDataType("nvarchar", "").Count);
            // Signals carry surrounding spaces so they can be placed straight between operands in
            // SQL text.
            Assert.Equal(" between ", new Operator(OperationType.Between).Signal);
            Assert.Equal(" in ", new Operator(OperationType.SelectIn).Signal);

            // Function 1 returns Int and function 2 returns String; the second has two parameters,
            // each with a caption and a data type.
            TestDb.Exec("insert into WebInlineFuns (FunID, Caption, ReturnType, FunName, ScopeFlag, Para0, DataType0, Para1, DataType1) values (1, '年份', 'Int', 'year', '10', '日期', 'Date', null, null), (2, '子串', 'String', 'substring', '11', '文本', 'String', '开始', 'Int')");
            DbFunc fun = new DbFunc(2);
            // FormatFuncName writes FunName followed by the parameter captions in parentheses.
            Assert.Equal("substring(文本,开始)", fun.FormatFuncName());
            // Parameter 1's DataType1 'Int' is read as DataTypeEnum.Int.
            Assert.Equal(DataTypeEnum.Int, ((DbFunPara)fun.Parameters[1]).DataType);
            Assert.Equal(2, new DbFunc().GetFuncList(DataTypeEnum.None, DbFunc.EFunctionScope.ConditionFun, DbFunc.ELoadOption.All).Count);
            // Asking for String functions keeps only substring, since year returns Int.
            Assert.Single(new DbFunc().GetFuncList(DataTypeEnum.String, DbFunc.EFunctionScope.CBFun, DbFunc.ELoadOption.Simple));
            // Type-name checks ignore case and accept the variants of each type family.
            Assert.True(DataType.IsChar("NVarChar"));
            Assert.True(DataType.IsDate("smalldatetime"));
            Assert.False(DataType.IsInt("decimal"));
        }
    }
}
