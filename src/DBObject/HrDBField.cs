/*
 * Holds the definition of one table column together with its screen settings: labels in several
 * languages, formats, visibility and validation. Each constructor first calls FormatData to set
 * non-null defaults, then either copies a stored definition found through HrWebColumns (by
 * ColumnID, by alias, or by table and column name) or takes the values passed in. CreateColumn,
 * UpdateColumn and DeleteColumn run DDL through THRDAL and keep the WebColumns metadata row in
 * step, with GetCommand binding every stored property as a parameter. The EditFormat helpers read
 * CHECK(, CODE(, CODD(, CORE( and LOOK( markers, and GetFieldDisplayValue uses them to turn a raw
 * value carried in ColDefault into display text. Database failures are stored in PException and
 * reported as -1 or false.
 */
using System;
using System.Data;
using System.Data.Common;

namespace TelleLia.DBObject
{
    /// <summary>
    /// HrDBField 的摘要说明 字段类
    /// </summary>
    [Serializable]
    public class HrDBField : System.ICloneable
    {
        /// <summary>
        /// Backing field for ColAliasName. It stays null until something assigns it, because
        /// FormatData does not touch it, so the getter builds an alias instead.
        /// </summary>
        private string colAliasName;

        /// <summary>
        /// Backing field for DisplayLabel. FormatData and the two long constructors write it
        /// directly, so those values skip the setter's removal of parentheses and commas.
        /// </summary>
        private string displayLabel;

        #region 属性信息

        /// <summary>
        /// 字段默认值
        /// </summary>
        public string ColDefault { get; set; }

        /// <summary>
        /// 字段所属分组显示名
        /// </summary>
        public string ColGroup { get; set; }

        /// <summary>
        /// English group name. FormatData does not set it, so it starts null, and GetCommand stores
        /// null or empty as a database NULL.
        /// </summary>
        public string ColGroupEnus { get; set; }

        /// <summary>
        /// Traditional Chinese group name. It starts null and, like ColGroupEnus, is stored as a
        /// database NULL when null or empty.
        /// </summary>
        public string ColGroupZhtw { get; set; }


        /// <summary>
        /// 字段名称
        /// </summary>
        public string ColName { get; set; }

        /// <summary>
        /// 栏位是否可为 NULL    1：允许为空    0：不允许为空
        /// </summary>
        public int ColNull { get; set; }

        /// <summary>
        /// 字段排列序号
        /// </summary>
        public int ColOrder { get; set; }

        /// <summary>
        /// 精度
        /// </summary>
        public int ColPrecision { get; set; }

        /// <summary>
        /// 字段的类型
        /// 0：可更改字段 1：ID（不可改），2：固定项（新增可见，不可更改，修改不可见） =3（不可修改字段）， > 3：完全可更改字段
        /// </summary>
        public int ColProperty { get; set; }

        /// <summary>
        /// 字段属性
        /// 升序（A），降序（D）
        /// </summary>
        public string Sorting { get; set; }

        /// <summary>
        /// 字段的类型
        /// </summary>
        public string ColType { get; set; }

        /// <summary>
        /// WEB界面列ID
        /// </summary>
        public int ColumnID { get; set; }

        /// <summary>
        /// 字段的校验正则表达式
        /// </summary>
        public string ColVarify { get; set; }


        /// <summary>
        /// 栏位是否可见 2：在修改页不可见 1：在查看页也可见
        /// </summary>
        public int ColVisible { get; set; }

        /// <summary>
        /// 字段的宽度
        /// </summary>
        public int ColWidth { get; set; }

        /// <summary>
        /// 接受输入之显示格式
        /// </summary>
        public string DisplayFormat { get; set; }

        /// <summary>
        /// 界面显示名称
        /// </summary>
        public string DisplayLabel
        {
            // Assigning null throws at ToUpper. A label that contains "CASE ", "LEFT(" or
            // "CONVERT(" (in any letter case) is kept whole as an SQL expression. Any other label
            // loses all '(', ')' and ',' characters, so "Pay(Base,Net)" becomes "PayBaseNet".
            set
            {
                displayLabel = value;
                var upperValue = displayLabel.ToUpper();

                // IndexOf returns -1 when the text is absent, so this branch runs only when none
                // of the three expression markers appears.
                if (upperValue.IndexOf("CASE ", StringComparison.Ordinal) <= -1 &&
                    upperValue.IndexOf("LEFT(", StringComparison.Ordinal) <= -1 &&
                    upperValue.IndexOf("CONVERT(", StringComparison.Ordinal) <= -1)
                {
                    displayLabel = displayLabel.Replace("(", "").Replace(")", "").Replace(",", "");
                }
            }

            // Returns the text exactly as stored, either cleaned by the setter or written directly
            // to the field.
            get => displayLabel;
        }

        /// <summary>
        /// 真正显示控件所占的的宽度
        /// </summary>
        public int DisplayWidth { get; set; }

        /// <summary>
        /// 编辑以接受数据之输入格式
        /// </summary>
        public string EditFormat { get; set; }

        /// <summary>
        /// 本界面是否弹出小窗口来选择
        /// </summary>
        public string PopupWindow { get; set; }

        /// <summary>
        /// 本字段值发生更改后是否进行数据保存
        /// </summary>
        public string ColSaveChanged { get; set; }

        /// <summary>
        /// 说明本字段的TAG标识
        /// </summary>
        public string ColTag { get; set; }

        /// <summary>
        /// //英文标识
        /// </summary>
        public string EnUs { get; set; }

        /// <summary>
        /// //其他标识
        /// </summary>
        public string OtherLanguage { get; set; }

        /// <summary>
        /// 类的异常报错信息
        /// </summary>
        public Exception PException { get; set; }

        /// <summary>
        /// 表所属的名称
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 表所属的类型，
        /// -1：表示不定义 0：主表 1..2：明细表1..2
        /// </summary>
        public int TableTypeID { get; set; }

        /// <summary>
        /// 校验不正确时的提示信息（一般可以由ES语言直接提供）
        /// </summary>
        public string VarifyMsg { get; set; }

        /// <summary>
        /// 中文繁体
        /// </summary>
        public string ZhTw { get; set; }

        /// <summary>
        /// 显示名称如果为空，则为表名.列名
        /// </summary>
        public string ColAliasName
        {
            // Any value, including an empty string, replaces the derived alias. Only null brings
            // the derivation back.
            set => colAliasName = value;

            // When no alias has been set, an empty TableName yields the display label. Otherwise
            // the alias is TableName + "_" + ColName, so table "A01" and column "A0101" give
            // "A01_A0101", which is the form the alias constructor splits apart.
            get
            {
                if (colAliasName == null)
                {
                    return string.IsNullOrEmpty(TableName) ? displayLabel : TableName + "_" + ColName;
                }

                return colAliasName;
            }
        }

        /// <summary>
        /// 用于校验数据范围(开始值，结束值)
        /// </summary>
        public string MinValue { get; set; }

        /// <summary>
        /// Upper end of the range check that MinValue starts. It is saved as varchar(30), and the
        /// SQL refers to its column as WebColumns.MaxValue.
        /// </summary>
        public string MaxValue { get; set; }


        /// <summary>
        /// 加密属性(0 不加密 1 单向加密 2 双向加密)
        /// </summary>
        public int Encrypt { get; set; }

        /// <summary>
        /// 是否加密
        /// </summary>
        public bool IsEncrypt { get; set; }

        /// <summary>
        /// 列表中显示的最大长度
        /// </summary>
        public int GridShowMaxLen { get; set; }

        /// <summary>
        /// 带参数的查询语句，一般用于查询子表时格式：
        /// select a001,a0101 from A01 where a001=@YOR0001_1
        /// </summary>
        public string QuerySql { get; set; }

        /// <summary>
        /// 当带参数查询返回值时，所对应的编辑控件 (一般也只定义相关的写控件）
        /// 
        /// 格式如下：
        /// 控件ID1,返回值字段名1,(和控件合的方式 0 内容替换 1 内容追加)|
        /// 控件ID2,返回值字段名2,0|
        /// 控件ID3,返回值字段名3,1
        /// </summary>
        public string QuerySqlTarget { get; set; }

        /// <summary>
        /// 带参数查询的权限, 1=只有明细表所属人能进行此项操作, 2=明细表所在部门可进行此项操作 4=主表所在人可进行此项操作 -1=有所有权限
        /// </summary>
        public int QuerySqlRight { get; set; }

        /// <summary>
        /// 是否是新的行，如果时新的行输入的组合类型，则重新组合
        /// 0 或不赋初值，则不转行 1 则 从新行开始显示
        /// </summary>
        public int NewRow { get; set; }

        /// <summary>
        /// 字段所在表的别名,使用复杂SQL语句分类
        /// </summary>
        public string TableAliasName { get; set; }

        /// <summary>
        /// 定义字段的使用范围应用领域,不定义为通用
        /// </summary>
        public string AppScope { get; set; }


        /// <summary>
        /// 提示
        /// </summary>
        public string PlaceHolder { get; set; }

        /// <summary>
        /// 提示
        /// </summary>
        public string PlaceHolderEnus { get; set; }

        /// <summary>
        /// 提示
        /// </summary>
        public string PlaceHolderZhtw { get; set; }

        /// <summary>
        /// 列对齐方式 left right center
        /// </summary>
        public string GridColumnAlign { get; set; }

        /// <summary>
        /// Tip text. FormatData does not set it, so it starts null, and GetCommand stores null or
        /// empty as a database NULL.
        /// </summary>
        public string Tip { get; set; }

        #endregion

        /// <summary>
        /// Produces a field holding only the FormatData defaults. ColumnID is -1 and the string
        /// properties are mostly empty.
        /// </summary>
        public HrDBField()
        {
            FormatData();
        }

        /// <summary>
        /// 通过 columnid 指向一个 HrDBField 对象
        /// </summary>
        /// <param name="pcolumnID">栏位的ID</param>
        public HrDBField(int pcolumnID)
        {
            // Defaults are applied first so that a failed lookup still leaves non-null strings for
            // the EditFormat and type helpers.
            FormatData();
            var thisField = HrWebColumns.GetFeild(pcolumnID);

            if (thisField == null)
            {
                // On a miss the requested id is kept and PException is set. Every other property
                // keeps its default.
                ColumnID = pcolumnID;
                PException = new Exception("没有该字段");
            }
            else
            {
                // Fills this instance from the stored definition that HrWebColumns returned.
                HrWebColumns.CopyField(this, thisField);
            }
        }

        /// <summary>
        /// Looks up a field by its alias, the same form ColAliasName produces.
        /// </summary>
        public HrDBField(string tableName_Colname)
        {
            FormatData();

            var fieldInfo = HrWebColumns.GetFeildByAliasName(tableName_Colname);

            if (fieldInfo == null)
            {
                // On a miss the text is split at the first underscore only. "A01_A0101" gives
                // TableName "A01" and ColName "A0101", and "T_COL_X" gives "T" and "COL_X" because
                // Substring keeps the later underscores. With no underscore both names stay empty
                // and PException is not set.
                var arrTemp = tableName_Colname.Split('_');

                if (arrTemp.Length > 1)
                {
                    TableName = arrTemp[0];
                    ColName = tableName_Colname.Substring(TableName.Length + 1);
                }
            }
            else
            {
                HrWebColumns.CopyField(this, fieldInfo);
            }
        }

        /// <summary>
        /// 通过表名和栏位名称构造对象
        /// </summary>
        /// <param name="tableName">表的名称</param>
        /// <param name="colName">字段名称</param>
        public HrDBField(string tableName, string colName)
        {
            FormatData();
            // The lookup uses upper-cased names. On a miss the names are kept as the caller passed
            // them, without upper-casing.
            var fieldInfo = HrWebColumns.GetFeild(tableName.ToUpper(), colName.ToUpper());
            if (fieldInfo == null)
            {
                TableName = tableName;
                ColName = colName;
            }
            else
            {
                HrWebColumns.CopyField(this, fieldInfo);
            }
        }

        /// <summary>
        /// Builds a field from explicit values with no lookup. The label is assigned to
        /// displayLabel, so its parentheses and commas are kept, and PException is cleared.
        /// </summary>
        public HrDBField(int pcolumnID, string ptableName, string pcolName, int pcolOrder, string pcolType,
            int pcolWidth, int pcolPrecision, int pcolNull, string pcolDefault, string pdisplayLabel, int pdisplayWidth,
            string pdisplayFormat, string peditFormat, string pcolVarify, string pvarifyMsg,
            int pcolVisible, int pcolProperty, string pcolGroup, string penus, string pzhtw, string pOtherLanguage)
        {
            FormatData();
            ColumnID = pcolumnID;
            TableName = ptableName;
            ColName = pcolName;
            ColOrder = pcolOrder;
            ColType = pcolType;
            ColWidth = pcolWidth;
            ColPrecision = pcolPrecision;
            ColNull = pcolNull;
            ColDefault = pcolDefault;
            displayLabel = pdisplayLabel;
            DisplayWidth = pdisplayWidth;
            DisplayFormat = pdisplayFormat;
            EditFormat = peditFormat;
            ColVarify = pcolVarify;
            VarifyMsg = pvarifyMsg;
            ColVisible = pcolVisible;
            ColProperty = pcolProperty;
            ColGroup = pcolGroup;
            EnUs = penus;
            ZhTw = pzhtw;
            OtherLanguage = pOtherLanguage;

            PException = null;
        }

        /// <summary>
        /// Same as the constructor above, but also sets PopupWindow, which otherwise keeps its
        /// default "0".
        /// </summary>
        public HrDBField(int pcolumnID, string ptableName, string pcolName, int pcolOrder, string pcolType,
            int pcolWidth, int pcolPrecision, int pcolNull, string pcolDefault, string pdisplayLabel, int pdisplayWidth,
            string pdisplayFormat, string peditFormat, string pcolVarify, string pvarifyMsg,
            int pcolVisible, int pcolProperty, string pcolGroup, string penus, string pzhtw, string pOtherLanguage,
            string pPopupWindow)
        {
            FormatData();
            ColumnID = pcolumnID;
            TableName = ptableName;
            ColName = pcolName;
            ColOrder = pcolOrder;
            ColType = pcolType;
            ColWidth = pcolWidth;
            ColPrecision = pcolPrecision;
            ColNull = pcolNull;
            ColDefault = pcolDefault;
            displayLabel = pdisplayLabel;
            DisplayWidth = pdisplayWidth;
            DisplayFormat = pdisplayFormat;
            EditFormat = peditFormat;
            ColVarify = pcolVarify;
            VarifyMsg = pvarifyMsg;
            ColVisible = pcolVisible;
            ColProperty = pcolProperty;
            ColGroup = pcolGroup;
            EnUs = penus;
            ZhTw = pzhtw;
            OtherLanguage = pOtherLanguage;

            PException = null;
            PopupWindow = pPopupWindow;
        }

        #region 方法信息

        /// <summary>
        /// 往DB中创建列 同时记录到webcolumns管理表中
        /// </summary>
        /// <returns></returns>
        public int CreateColumn()
        {
            // The table column is added first, and the WebColumns row is written only if that
            // succeeds. The result is the new ColumnID from Save, or -1 with PException set.
            if (CreateDBColumn() == -1)
            {
                return -1;
            }

            return Save();
        }

        /// <summary>
        /// Builds and runs "alter table &lt;table&gt; add &lt;column&gt; &lt;type&gt; ...;". Names
        /// pass through QuoteIdentifier, and the type comes from GetDBTypeDesc.
        /// </summary>
        private int CreateDBColumn()
        {
            var defaultValue = string.Empty;


            var colName = QuoteIdentifier(ColName);

            var colType = GetDBTypeDesc();

            // ColNull 1 means the column may hold NULL. Every other value is treated as NOT NULL.
            var nullDesc = ColNull == 1 ? "NULL" : "NOT NULL";

            if (!string.IsNullOrEmpty(ColDefault))
            {
                // For a NOT NULL column, the default "TODAY" is dropped and the column is made
                // nullable with no default.
                if ((ColNull == 0) && ColDefault == "TODAY")
                {
                    nullDesc = "NULL";
                    defaultValue = "";
                }
                else if ((colType.IndexOf("CHAR", StringComparison.Ordinal) >= 0) ||
                         (colType.IndexOf("DATE", StringComparison.Ordinal) >= 0) ||
                         (colType.IndexOf("TEXT", StringComparison.Ordinal) >= 0))
                {
                    // Character, date and text types get their default as a quoted literal with
                    // quotes doubled. Other types take the default text as written, for example 0.
                    defaultValue = "'" + EscapeSql(ColDefault) + "'";
                }
                else
                {
                    defaultValue = ColDefault;
                }
            }

            // Three shapes come out here. NOT NULL with a default keeps both parts. A default
            // alone leaves nullability out. Anything else is created explicitly NULL. For example,
            // on SQL Server the values table "A01", column "A0199", type "varchar", width 20,
            // ColNull 0 and default "N" give "alter table [A01] add [A0199] VARCHAR(20) NOT NULL
            // Default 'N';".
            if ((nullDesc == "NOT NULL") && (defaultValue != ""))
            {
                colName = colName + " " + colType + " " + nullDesc + " Default " + defaultValue;
            }
            else if (defaultValue.Length > 0)
            {
                colName = colName + " " + colType + " Default " + defaultValue;
            }
            else
            {
                colName = colName + " " + colType + " NULL";
            }

            colName = "alter table " + QuoteIdentifier(TableName) + " add " + colName + ";";

            var dal = new MyHRDAL.THRDAL();

            // ExecuteNonQuery reports success as a bool. On false, the DAL's LastException is
            // copied into PException.
            var bl = dal.ExecuteNonQuery(colName);

            if (!bl)
            {
                PException = dal.LastException;
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Maps ColType to a DDL type. Any type containing CHAR, or exactly BINARY, gets
        /// (ColWidth). DECIMAL, NUMERIC and FLOAT get (ColWidth,ColPrecision), so "decimal", 18 and
        /// 2 give "DECIMAL(18,2)". Any other type containing INT, such as BIGINT or SMALLINT,
        /// becomes plain INT. All other types, such as DATETIME, are returned upper-cased and
        /// trimmed.
        /// </summary>
        public string GetDBTypeDesc()
        {
            var dbFieldtype = ColType.ToUpper().Trim();

            if ((dbFieldtype.IndexOf("CHAR", StringComparison.Ordinal) >= 0) || (dbFieldtype == "BINARY"))
            {
                dbFieldtype = dbFieldtype + "(" + ColWidth + ")";
            }
            else if ((dbFieldtype == "DECIMAL") || (dbFieldtype == "NUMERIC") || (dbFieldtype == "FLOAT"))
            {
                dbFieldtype = dbFieldtype + "(" + ColWidth + "," + ColPrecision + ")";
            }
            else if (dbFieldtype.IndexOf("INT", StringComparison.Ordinal) >= 0)
            {
                dbFieldtype = "INT";
            }

            return dbFieldtype;
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        /// <returns></returns>
        public int Save()
        {
            // Inserts the metadata row, then reads SCOPE_IDENTITY() in the same batch so the new
            // ColumnID comes back from a single scalar call.
            const string commandtext = @"insert into WebColumns
(
TableName,
ColName,
ColOrder,
ColType,
ColWidth,
ColPrecision,
ColNull,
ColDefault,
DisplayLabel,
DisplayWidth,
DisplayFormat,
EditFormat,
ColVarify,
VarifyMsg,
ColVisible,
ColProperty,
ColGroup,
ColGroupEnus,
ColGroupZhtw,
EnUs,
ZhTw,
OtherLanguage,
PopupWindow,
ColSaveChanged,
ColTag,
MinValue,
WebColumns.MaxValue,
Encrypt,
GridShowMaxLen,
QuerySql,
QuerySqlTarget,
QuerySqlRight,
NewRow,
MultiSel,
AppScope,
NavigateUrl,
Sorting,
PlaceHolder,
PlaceHolderEnus,
PlaceHolderZhtw,
GridColumnAlign,
Tip)
values
(
@TableName,
@ColName,
@ColOrder,
@ColType,
@ColWidth,
@ColPrecision,
@ColNull,
@ColDefault,
@DisplayLabel,
@DisplayWidth,
@DisplayFormat,
@EditFormat,
@ColVarify,
@VarifyMsg,
@ColVisible,
@ColProperty,
@ColGroup,
@ColGroupEnus,
@ColGroupZhtw,
@EnUs,
@ZhTw,
@OtherLanguage,
@PopupWindow,
@ColSaveChanged,
@ColTag,
@MinValue,
@MaxValue,
@Encrypt,
@GridShowMaxLen,
@QuerySql,
@QuerySqlTarget,
@QuerySqlRight,
@NewRow,
@MultiSel,
@AppScope,
@NavigateUrl,
@Sorting,
@PlaceHolder,
@PlaceHolderEnus,
@PlaceHolderZhtw,
@GridColumnAlign,
@Tip); SELECT SCOPE_IDENTITY();";

            // GetCommand binds the current value of every property that the insert names.
            var command = GetCommand(commandtext);

            var dal = new MyHRDAL.THRDAL();

            var columnId = dal.ExecuteScalar(command);

            // A null scalar is treated as failure, and the DAL's LastException is copied into
            // PException.
            if (columnId == null)
            {
                PException = dal.LastException;
                return -1;
            }

            // The new identity is read by parsing the scalar's text form as an int.
            return int.Parse(columnId.ToString());
        }

        /// <summary>
        /// The parameters are only a baseline for comparison. The DDL itself uses this object's
        /// current ColName, ColType, ColWidth, ColPrecision and ColNull. Type is compared with
        /// ColType upper-cased, so a caller must pass it upper-case to count as equal. The Null and
        /// Default parameters are never read. The WebColumns row is updated every time, whether or
        /// not DDL ran.
        /// </summary>
        public bool UpdateColumn(string Name, string Type, int Width, int Precision, int Null, string Default)
        {
            var dal = new MyHRDAL.THRDAL();
            string commandtext;
            if ((ColName != Name) || (ColType.ToUpper() != Type) || (ColWidth != Width) ||
                (ColPrecision != Precision))
            {
                // Repeats the type mapping of GetDBTypeDesc. A change to one mapping has to be
                // made in both places.
                var colType = ColType.ToUpper().Trim();

                var strsql = "";

                var colname = "";

                colname = QuoteIdentifier(ColName);

                if ((colType.IndexOf("CHAR", StringComparison.Ordinal) >= 0) || (colType == "BINARY"))
                {
                    colType = colType + "(" + ColWidth + ")";
                }
                else if ((colType == "DECIMAL") || (colType == "NUMERIC") || (colType == "FLOAT"))
                {
                    colType = colType + "(" + ColWidth + "," + ColPrecision + ")";
                }
                else if (colType.IndexOf("INT", StringComparison.Ordinal) >= 0)
                {
                    colType = "INT";
                }

                // Unlike CreateDBColumn, nullability is always stated here, and the statement's
                // closing semicolon is attached to it.
                strsql = ColNull == 1 ? "NULL;" : "NOT NULL;";

                colname = colname + " " + colType + " " + strsql;

                // SQL Server uses "alter column" with a bracketed table name. Other database types
                // use "MODIFY" with the table name unquoted.
                if (MyHRDAL.THRDAL.DBType == MyHRDAL.DBType.SQLSERVER)
                {
                    strsql = "alter table " + QuoteIdentifier(TableName) + " alter column " + colname;
                }
                else
                {
                    strsql = "alter table " + TableName + "  MODIFY " + colname;
                }

                var bl = dal.ExecuteNonQuery(strsql);

                if (!bl)
                {
                    PException = dal.LastException;
                    return false;
                }
            }

            // TableName and ColName select the row and are not changed by this statement. Every
            // other saved property is rewritten from the object.
            commandtext = @"update WebColumns set 
ColOrder=@ColOrder,
ColType=@ColType,
ColWidth=@ColWidth,
ColPrecision=@ColPrecision,
ColNull=@ColNull,
ColDefault=@ColDefault,
DisplayLabel=@DisplayLabel,
DisplayWidth=@DisplayWidth,
DisplayFormat=@DisplayFormat,
EditFormat=@EditFormat,
ColVarify=@ColVarify,
VarifyMsg=@VarifyMsg,
ColVisible=@ColVisible,
ColProperty=@ColProperty,
ColGroup=@ColGroup,
ColGroupEnus=@ColGroupEnus,
ColGroupZhtw=@ColGroupZhtw,
EnUs=@EnUs,
ZhTw=@ZhTw,
OtherLanguage=@OtherLanguage,
PopupWindow=@PopupWindow,
ColSaveChanged=@ColSaveChanged,
ColTag=@ColTag,
MinValue=@MinValue,
WebColumns.MaxValue=@MaxValue,
Encrypt=@Encrypt,
GridShowMaxLen=@GridShowMaxLen,
QuerySql=@QuerySql,
QuerySqlTarget=@QuerySqlTarget,
QuerySqlRight=@QuerySqlRight,
NewRow=@NewRow,
MultiSel=@MultiSel,
AppScope=@AppScope,
NavigateUrl=@NavigateUrl,
Sorting=@Sorting,
PlaceHolder=@PlaceHolder,
PlaceHolderEnus=@PlaceHolderEnus,
PlaceHolderZhtw=@PlaceHolderZhtw,
GridColumnAlign=@GridColumnAlign,
Tip=@Tip
where TableName=@TableName and ColName=@ColName";
            var command = GetCommand(commandtext);

            var bl1 = dal.ExecuteNonQuery(command);

            if (!bl1)
            {
                PException = dal.LastException;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates one command whose parameters cover both the insert and the update text.
        /// Subclasses can override it to bind differently. Each text parameter has a fixed size,
        /// for example 40 for DisplayLabel and 1000 for EditFormat.
        /// </summary>
        protected virtual MyHRDAL.THRCommand GetCommand(string commandText)
        {
            var command = new MyHRDAL.THRCommand(commandText);

            command.Parameters.Add("@TableName", SqlDbType.VarChar, 100).Value = TableName;
            command.Parameters.Add("@ColName", SqlDbType.VarChar, 100).Value = ColName;
            command.Parameters.Add("@ColOrder", SqlDbType.Int).Value = ColOrder;
            command.Parameters.Add("@ColType", SqlDbType.VarChar, 15).Value = ColType;
            command.Parameters.Add("@ColWidth", SqlDbType.Int).Value = ColWidth;
            command.Parameters.Add("@ColPrecision", SqlDbType.Int).Value = ColPrecision;
            command.Parameters.Add("@ColNull", SqlDbType.Int).Value = ColNull;
            command.Parameters.Add("@ColDefault", SqlDbType.VarChar, 60).Value = ColDefault;
            command.Parameters.Add("@DisplayLabel", SqlDbType.VarChar, 40).Value = DisplayLabel;
            command.Parameters.Add("@DisplayWidth", SqlDbType.Int).Value = DisplayWidth;
            command.Parameters.Add("@DisplayFormat", SqlDbType.VarChar, 80).Value = DisplayFormat;
            command.Parameters.Add("@EditFormat", SqlDbType.VarChar, 1000).Value = EditFormat;
            command.Parameters.Add("@ColVarify", SqlDbType.VarChar, 255).Value = ColVarify;
            command.Parameters.Add("@VarifyMsg", SqlDbType.VarChar, 255).Value = VarifyMsg;
            command.Parameters.Add("@ColVisible", SqlDbType.Int).Value = ColVisible;
            command.Parameters.Add("@ColProperty", SqlDbType.Int).Value = ColProperty;
            // ColGroup is trimmed before the test, so a whitespace-only group is stored as NULL,
            // and a null ColGroup would throw here. The checks below use IsNullOrEmpty instead.
            if (ColGroup.Trim().Length == 0)
            {
                command.Parameters.AddWithValue("@ColGroup", DBNull.Value);
            }
            else
            {
                command.Parameters.Add("@ColGroup", SqlDbType.VarChar, 200).Value = ColGroup;
            }

            if (string.IsNullOrEmpty(ColGroupEnus))
            {
                command.Parameters.AddWithValue("@ColGroupEnus", DBNull.Value);
            }
            else
            {
                command.Parameters.Add("@ColGroupEnus", SqlDbType.VarChar, 200).Value = ColGroupEnus;
            }

            if (string.IsNullOrEmpty(ColGroupZhtw))
            {
                command.Parameters.AddWithValue("@ColGroupZhtw", DBNull.Value);
            }
            else
            {
                command.Parameters.Add("@ColGroupZhtw", SqlDbType.VarChar, 200).Value = ColGroupZhtw;
            }

            command.Parameters.Add("@EnUs", SqlDbType.VarChar, 50).Value = EnUs;
            command.Parameters.Add("@ZhTw", SqlDbType.VarChar, 50).Value = ZhTw;
            command.Parameters.Add("@OtherLanguage", SqlDbType.VarChar, 50).Value = OtherLanguage;
            command.Parameters.Add("@PopupWindow", SqlDbType.Char, 1).Value = PopupWindow;
            command.Parameters.Add("@ColSaveChanged", SqlDbType.Char, 1).Value = ColSaveChanged;
            command.Parameters.Add("@ColTag", SqlDbType.VarChar, 200).Value = ColTag;
            command.Parameters.Add("@MinValue", SqlDbType.VarChar, 30).Value = MinValue;
            command.Parameters.Add("@MaxValue", SqlDbType.VarChar, 30).Value = MaxValue;
            command.Parameters.Add("@Encrypt", SqlDbType.Int).Value = Encrypt;
            command.Parameters.Add("@GridShowMaxLen", SqlDbType.Int).Value = GridShowMaxLen;
            command.Parameters.Add("@QuerySql", SqlDbType.VarChar, 500).Value = QuerySql;
            command.Parameters.Add("@QuerySqlTarget", SqlDbType.VarChar, 200).Value = QuerySqlTarget;
            command.Parameters.Add("@QuerySqlRight", SqlDbType.Int).Value = QuerySqlRight;
            command.Parameters.Add("@NewRow", SqlDbType.Int).Value = NewRow;
            command.Parameters.Add("@MultiSel", SqlDbType.Int).Value = MultiSel;
            command.Parameters.Add("@AppScope", SqlDbType.VarChar, 50).Value = AppScope;
            command.Parameters.Add("@NavigateUrl", SqlDbType.VarChar, 1000).Value = NavigateUrl;
            command.Parameters.Add("@Sorting", SqlDbType.VarChar, 1).Value = Sorting;
            command.Parameters.Add("@PlaceHolder", SqlDbType.VarChar, 100).Value = PlaceHolder;
            command.Parameters.Add("@PlaceHolderEnus", SqlDbType.VarChar, 200).Value = PlaceHolderEnus;
            command.Parameters.Add("@PlaceHolderZhtw", SqlDbType.VarChar, 200).Value = PlaceHolderZhtw;
            command.Parameters.Add("@GridColumnAlign", SqlDbType.VarChar, 20).Value = GridColumnAlign;

            // An empty or null Tip is sent as DBNull, so the column holds NULL rather than an
            // empty string.
            if (string.IsNullOrEmpty(Tip))
            {
                command.Parameters.AddWithValue("@Tip", DBNull.Value);
            }
            else
            {
                command.Parameters.Add("@Tip", SqlDbType.VarChar, 500).Value = Tip;
            }

            return command;
        }

        /// <summary>
        /// Changes the order of the WebColumns row with id pID, which need not be this object's
        /// ColumnID. Both integers are formatted straight into the statement.
        /// </summary>
        public bool UpdateColumnOrder(int pOrder, int pID)
        {
            var dal = new MyHRDAL.THRDAL();

            var commandtext = "update WebColumns set ColOrder=" + pOrder.ToString() + " where ColumnID=" +
                              pID.ToString();

            var dbo = dal.ExecuteNonQuery(commandtext);

            if (!dbo)
            {
                PException = dal.LastException;
                return false;
            }

            return true;
        }

        public bool DeleteColumn()
        {
            // Reads the stored row first, so the delete rule below is based on the saved
            // ColProperty rather than the value held in memory.
            var selectsql = "select * from WebColumns where TableName='" + EscapeSql(TableName) + "' and ColName='" +
                            EscapeSql(ColName) + "'";

            var dal = new MyHRDAL.THRDAL();

            var dr = dal.ExecuteReader(selectsql);

            // Only the first matching row is read, and ColProperty, ColName and TableName on this
            // object are overwritten from it.
            if (dr.Read())
            {
                ColProperty = Convert.ToInt32(dr["ColProperty"].ToString());
                ColName = dr["ColName"].ToString();
                TableName = dr["TableName"].ToString();

                dr.Close();
            }
            else
            {
                dr.Close();
                PException = new Exception("您删除的字段在WebColumns中不存在！");
                return false;
            }

            try
            {
                // Only ColProperty values above 2 allow deletion. Values 0, 1 and 2 are refused
                // with a message, and the table is left untouched.
                if (ColProperty > 2)
                {
                    // The table column is dropped before the metadata row is deleted. If the drop
                    // fails, the WebColumns row stays in place.
                    selectsql = "alter table " + QuoteIdentifier(TableName) + " drop column " +
                                QuoteIdentifier(ColName) + ";";

                    var bl = dal.ExecuteNonQuery(selectsql);

                    if (!bl)
                    {
                        PException = dal.LastException;
                        return false;
                    }

                    selectsql = "delete from WebColumns where TableName='" + EscapeSql(TableName) + "' and ColName='" +
                                EscapeSql(ColName) + "'";

                    var dbo = dal.ExecuteNonQuery(selectsql);

                    if (!dbo)
                    {
                        PException = dal.LastException;
                        return false;
                    }

                    return true;
                }

                PException = new Exception("您删除的字段为主键或固定项，不能删除！");
                return false;
            }
            finally
            {
                // The finally block closes the DAL connection on every path after the row lookup.
                dal.Close();
            }
        }

        /// <summary>
        /// 取得 CheckBox 组合栏帆;) (EditFormat 有效)
        /// </summary>
        /// <returns></returns>
        public string GetCheckBoxCaption()
        {
            // Expects EditFormat in the form CHECK(caption|checkedValue|uncheckedValue) and
            // returns the text between the first '(' and the first '|'. "CHECK(Active|1|0)" gives
            // "Active". With no '|', the Substring length goes negative and the call throws.
            if (EditFormat.ToUpper().IndexOf("CHECK(", StringComparison.Ordinal) < 0)
            {
                return "";
            }

            // The marker test ignores letter case, but these positions are the first '(' and first
            // '|' anywhere in the raw text.
            var pstart = EditFormat.IndexOf("(");
            var pend = EditFormat.IndexOf("|");
            return EditFormat.Substring(pstart + 1, pend - pstart - 1);
        }

        /// <summary>
        /// 获得基本复选框 是或否的选中值赋值
        /// </summary>
        /// <returns></returns>
        public string GetValueWithCheck()
        {
            // Returns the text between the first and last '|'. "CHECK(Active|1|0)" gives "1". With
            // only one '|', the length becomes -1 and the call throws.
            if (EditFormat.ToUpper().IndexOf("CHECK(", StringComparison.Ordinal) < 0)
            {
                return "";
            }

            var pstart = EditFormat.IndexOf("|");
            var pend = EditFormat.LastIndexOf("|");

            return EditFormat.Substring(pstart + 1, pend - pstart - 1);
        }

        /// <summary>
        /// 取得条件ID 相关的文本描述填充 EditFormat，适用于下拉框选择 (EditFormat 有效)
        /// </summary>
        /// <returns></returns>
        public string GetCoddTableName()
        {
            // For CODD( formats, returns the text between the first '(' and the first '|'.
            // "CODD(T05|x)" gives "T05".
            if (EditFormat.ToUpper().IndexOf("CODD(", StringComparison.Ordinal) < 0)
            {
                return "";
            }

            var pstart = EditFormat.IndexOf("(");
            var pend = EditFormat.IndexOf("|");

            return EditFormat.Substring(pstart + 1, pend - pstart - 1);
        }

        /// <summary>
        /// 取得代码 相关的文本描述填充 EditFormat，适用于下拉框选择 (EditFormat 有效)
        /// </summary>
        /// <returns></returns>
        public string GetCodeTableName()
        {
            // For CODE( formats, returns the code table name between '(' and the first '|'.
            // GetFieldDisplayValue queries this table. "CODE(T02|1)" gives "T02".
            if (EditFormat.ToUpper().IndexOf("CODE(", StringComparison.Ordinal) < 0)
            {
                return "";
            }

            var pstart = EditFormat.IndexOf("(");
            var pend = EditFormat.IndexOf("|");


            return EditFormat.Substring(pstart + 1, pend - pstart - 1);
        }

        /// <summary>
        /// (核心表 + 表名 +<br>
        /// + 查询栏位 + ( + 只读查询空间定义<br>
        /// + || + 查询参数 + || + 核心表约束条件 + ) +<br>
        /// + :: + 查询空间定义 + :: + 查询范围定义 + )
        /// </summary>
        /// <returns></returns>
        public string GetCoreTableName()
        {
            // For CORE( formats, returns the text between the first '(' and the first '|',
            // following the same pattern as the CODE and CODD getters.
            if (EditFormat.ToUpper().IndexOf("CORE(", StringComparison.Ordinal) < 0)
            {
                return "";
            }

            var pstart = EditFormat.IndexOf("(");
            var pend = EditFormat.IndexOf("|");

            return EditFormat.Substring(pstart + 1, pend - pstart - 1);
        }

        public bool IsLookField()
        {
            // Unlike the other marker checks, this one is case-sensitive: it requires an
            // upper-case "LOOK(" prefix and a closing ')'.
            return EditFormat.StartsWith("LOOK(") && EditFormat.EndsWith(")");
        }

        private string[] GetLookInfo()
        {
            // Removes the five-character "LOOK(" prefix and the final ')', then splits on '|'.
            // "LOOK(A01|A0188|A0101|cond|flt)" gives table, key field, data field, condition and
            // filter field, in that order.
            return EditFormat.Substring(5, EditFormat.Length - 6).Split('|');
        }

        public string GetLookTableName()
        {
            if (!IsLookField())
            {
                return string.Empty;
            }

            var strs = GetLookInfo();
            if (strs.Length < 1)
            {
                return string.Empty;
            }

            // The table name is returned in its original case. The key and data fields below are
            // upper-cased.
            return strs[0];
        }

        /// <summary>
        /// 对应的代码值
        /// </summary>
        /// <returns></returns>
        public string GetLookKeyField()
        {
            if (!IsLookField())
            {
                return string.Empty;
            }

            var strs = GetLookInfo();
            if (strs.Length < 2)
            {
                return string.Empty;
            }

            // Second LOOK segment, upper-cased. It is empty when fewer than two segments are
            // present.
            return strs[1].ToUpper();
        }

        /// <summary>
        /// 对应的描述值
        /// </summary>
        /// <returns></returns>
        public string GetLookDataField()
        {
            if (!IsLookField())
            {
                return string.Empty;
            }

            var strs = GetLookInfo();
            if (strs.Length < 3)
            {
                return string.Empty;
            }

            // Third LOOK segment, upper-cased. GetFieldDisplayValue reads the display text from
            // this column.
            return strs[2].ToUpper();
        }

        public string GetLookCondition()
        {
            // Uses "-1" as the user id when the caller gives none.
            return GetLookCondition("-1");
        }

        /// <summary>
        /// 获取查询SQl的查询条件
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string GetLookCondition(string userId)
        {
            if (!IsLookField())
            {
                return string.Empty;
            }

            var strs = GetLookInfo();
            if (strs.Length < 4)
            {
                return string.Empty;
            }

            // The fourth LOOK segment, together with the user id, is handed to
            // HrSqlFun.HandleParamSql to build the final condition text.
            return TelleLia.Pub.HrSqlFun.HandleParamSql(strs[3], userId);
        }

        public string GetLookFilterField()
        {
            if (!IsLookField())
            {
                return string.Empty;
            }

            var strs = GetLookInfo();
            if (strs.Length < 5)
            {
                return string.Empty;
            }

            // Fifth LOOK segment, returned exactly as written.
            return strs[4];
        }

        /// <summary>
        /// 获取不选中的值，用于反显 比如人员的性别是 0和1
        /// </summary>
        /// <returns></returns>
        public string GetValueWithUnCheck()
        {
            // Returns the text between the last '|' and the last ')'. "CHECK(Active|1|0)" gives
            // "0".
            if (EditFormat.ToUpper().IndexOf("CHECK(", StringComparison.Ordinal) < 0)
            {
                return "";
            }

            var pstart = EditFormat.LastIndexOf("|");
            var pend = EditFormat.LastIndexOf(")");
            return EditFormat.Substring(pstart + 1, pend - pstart - 1);
        }

        #endregion

        #region private method

        /// <summary>
        /// Resets every property that other methods call string methods on, so that ToUpper, Trim
        /// and IndexOf find a value rather than null. colAliasName, ColGroupEnus, ColGroupZhtw,
        /// TableAliasName and Tip are not set here.
        /// </summary>
        private void FormatData()
        {
            ColumnID = -1;
            // -1 is the "not defined" table type in the numbering documented on TableTypeID.
            TableTypeID = -1; //表的属性
            TableName = string.Empty; //表名
            ColName = string.Empty; //字段名
            ColOrder = 0; //字段序号
            ColType = string.Empty; //字段类型
            ColWidth = 0; //字段宽度
            ColPrecision = 0;
            ColNull = 0;
            ColDefault = string.Empty;
            displayLabel = string.Empty;
            DisplayWidth = 0;
            DisplayFormat = string.Empty;
            EditFormat = string.Empty;
            ColVarify = string.Empty;
            VarifyMsg = string.Empty;
            ColVisible = 0;
            ColProperty = 0;
            ColGroup = string.Empty;
            ColRight = 0;
            PException = null;
            NavigateUrl = string.Empty;
            Target = string.Empty;
            ColReadOnly = false;
            EnUs = string.Empty;
            ZhTw = string.Empty;
            OtherLanguage = string.Empty;
            // PopupWindow and ColSaveChanged are stored as char(1), so they start as "0" rather
            // than as empty strings.
            PopupWindow = "0";
            ColSaveChanged = "0";
            ColTag = string.Empty;
            MinValue = string.Empty;
            MaxValue = string.Empty;
            Encrypt = 0;
            IsEncrypt = false;
            GridShowMaxLen = 0;
            QuerySql = string.Empty;
            QuerySqlTarget = string.Empty;
            QuerySqlRight = 0;
            AppScope = string.Empty;
            MultiSel = "0";
            Sorting = string.Empty;

            PlaceHolder = string.Empty;
            PlaceHolderEnus = string.Empty;
            PlaceHolderZhtw = string.Empty;

            GridColumnAlign = string.Empty;
        }

        /// <summary>
        /// 将文本值中的单引号转义，用于拼接到SQL字符串常量中
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so "O'Neil" becomes "O''Neil". A null value comes back as
            // null.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// 将表名或列名作为标识符引用，用于拼接到DDL语句中
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            // On SQL Server the name is wrapped in brackets, with any ']' doubled, so "a]b"
            // becomes "[a]]b]". For other database types, or a null name, the name is returned
            // unchanged.
            if (MyHRDAL.THRDAL.DBType == MyHRDAL.DBType.SQLSERVER && name != null)
            {
                return "[" + name.Replace("]", "]]") + "]";
            }

            return name;
        }

        /// <summary>
        /// EditFormat属性中是否单只结束标示有效
        /// </summary>
        /// <returns></returns>
        public bool EndMarkOnly()
        {
            // For CODE( formats, trims the text between the first '|' and the first ')' and
            // returns true only when it is "1". "CODE(T02|1)" gives true and "CODE(T02|0)" gives
            // false.
            if (EditFormat.ToUpper().IndexOf("CODE(", StringComparison.Ordinal) < 0)
            {
                return false;
            }

            var pstart = EditFormat.IndexOf("|");
            var pend = EditFormat.IndexOf(")");

            var returnValue = EditFormat.Substring(pstart + 1, pend - pstart - 1).Trim();

            return returnValue == "1";
        }

        #endregion

        #region 界面本来就存在的方法

        public static string GetFieldDisplayValue(int columnId, string colValue, string language = "zh-cn")
        {
            // Looks the field up by ColumnID, puts the value to show into ColDefault, and
            // delegates to the field overload.
            return GetFieldDisplayValue(new HrDBField(columnId) {ColDefault = colValue}, language);
        }

        /// <summary>
        /// 根据指定表名和列名与字段的值，返回显示的值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colName"></param>
        /// <param name="colValue"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string GetFieldDisplayValue(string tableName, string colName, string colValue,
            string language = "zh-cn")
        {
            // Looks the field up by table and column name, then delegates in the same way.
            return GetFieldDisplayValue(new HrDBField(tableName, colName) {ColDefault = colValue}, language);
        }

        /// <summary>
        /// 根据指定的表_列名与字段值，返回显示的值
        /// </summary>
        /// <param name="tableName_colName"></param>
        /// <param name="colValue"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string GetFieldDisplayValue(string tableName_colName, string colValue,
            string language = "zh-cn")
        {
            // Looks the field up by alias, so on a miss the table and column come from splitting
            // at the first underscore.
            return GetFieldDisplayValue(new HrDBField(tableName_colName) {ColDefault = colValue}, language);
        }

        public static string GetFieldDisplayValue(HrDBField field, string language = "zh-cn")
        {
            // The value to convert travels in ColDefault. Null or empty gives an empty result. The
            // branches are tried in this order: LOOK, CODE, A0188s, then the column type.
            if (string.IsNullOrEmpty(field.ColDefault))
            {
                return string.Empty;
            }
            var colType = field.ColType.Trim().ToUpper();
            var editformat = field.EditFormat.Trim().ToUpper();
            var displayFormat = field.DisplayFormat.Trim().ToUpper();
            var displayValue = field.ColDefault;

            if (editformat.StartsWith("LOOK("))
            {
                var keyfield = field.GetLookKeyField();
                var valtext = field.GetLookDataField();
                // When the key field and the data field are the same column, the stored value is
                // already the display text.
                if (keyfield == valtext)
                {
                    return displayValue;
                }

                var lookTable = field.GetLookTableName();
                // Looks in the shared A01 view before querying the database. If the row filter
                // finds nothing, control falls through to the direct query below.
                if (lookTable == "A01")
                {
                    var dv = TelleLia.Pub.HrShareData.GetA01View();
                    dv.RowFilter = keyfield + " = '" + EscapeSql(displayValue) + "'";
                    if ((dv.Count > 0))
                    {
                        return dv[0][valtext].ToString();
                    }
                }


                if (lookTable == "B01")
                {
                    // For B01, the display column changes with the language. Any language not
                    // listed keeps the data field from EditFormat. The new column name is also
                    // used in the fallback query.
                    if (language != "zh-cn")
                    {
                        switch (language)
                        {
                            case "en-us":
                                valtext = "Contentenus";
                                break;
                            case "zh-tw":
                                valtext = "Contentzhtw";
                                break;
                            case "otherlanguage":
                                valtext = "ContentOtherLanguage";
                                break;
                        }
                    }

                    var dv = TelleLia.Pub.HrShareData.GetB01View();
                    dv.RowFilter = keyfield + " = '" + EscapeSql(displayValue) + "'";
                    if ((dv.Count > 0))
                    {
                        return dv[0][valtext].ToString();
                    }
                }

                // Fallback for any lookup table. Only the value is escaped, while the table and
                // field names come from EditFormat as written. If no row is found, the raw value
                // is returned.
                var dal = new MyHRDAL.THRDAL();
                var sql = "select " + keyfield + "," + valtext + " from " + lookTable + " where " + keyfield + "='" +
                            EscapeSql(displayValue) + "'";
                var rows = dal.ExecuteWithQuery(sql).Tables[0].DefaultView;
                if ((rows.Count > 0))
                {
                    return rows[0][valtext].ToString();
                }

                return displayValue;
            }

            if (editformat.StartsWith("CODE("))
            {
                // Code tables are keyed by BM0000. MC0000 is the display column for zh-cn and for
                // any language not listed, and enus, zhtw and OtherLanguage serve the others.
                var valtext = "MC0000";
                if (language != "zh-cn")
                {
                    switch (language)
                    {
                        case "en-us":
                            valtext = "enus";
                            break;
                        case "zh-tw":
                            valtext = "zhtw";
                            break;
                        case "otherlanguage":
                            valtext = "OtherLanguage";
                            break;
                    }
                }

                var dal = new MyHRDAL.THRDAL();
                var sql = "select BM0000," + valtext + " from " + field.GetCodeTableName() + " where BM0000='" +
                            EscapeSql(displayValue) + "'";
                var rows = dal.ExecuteWithQuery(sql).Tables[0].DefaultView;
                if ((rows.Count > 0))
                {
                    return rows[0][valtext].ToString();
                }

                return displayValue;
            }

            // Treats the value as a comma-separated list of A0188 ids. Each id is trimmed and
            // quoted, so "12, 15" gives "in ('12','15')". The A0101 names come back joined by
            // commas in the query's row order. When nothing matches, the result is an empty string
            // rather than the raw value.
            if (editformat.Equals("A0188s", StringComparison.OrdinalIgnoreCase))
            {
                var dal = new MyHRDAL.THRDAL();
                var idList = displayValue.Split(',');
                for (var i = 0; i < idList.Length; i++)
                {
                    idList[i] = "'" + EscapeSql(idList[i].Trim()) + "'";
                }

                var sql = "select A0188,A0101 from A01 where A0188 in (" + string.Join(",", idList) + ")";
                var rows = dal.ExecuteWithQuery(sql).Tables[0].DefaultView;

                var names = new System.Text.StringBuilder(100);
                foreach (DataRowView drv in rows)
                {
                    names.Append(drv["A0101"]).Append(",");
                }

                if (names.Length > 0)
                {
                    // Drops the trailing comma that the loop adds after the last name.
                    names.Length = names.Length - 1;
                }

                displayValue = names.ToString();

                return displayValue;
            }


            // Date types are parsed with Convert.ToDateTime. EditFormat "TIME" gives hours and
            // minutes, "DATETIME" gives date and minutes, and any other format gives the date
            // alone.
            if ((colType.StartsWith("DATE")))
            {
                //日期格式转化
                var date = Convert.ToDateTime(displayValue);
                switch (editformat)
                {
                    case "TIME":
                        displayValue = date.ToString("HH:mm");
                        break;
                    case "DATETIME":
                        displayValue = date.ToString("yyyy-MM-dd HH:mm");
                        break;
                    default:
                        displayValue = date.ToString("yyyy-MM-dd");
                        break;
                }
            }

            else if ((colType.StartsWith("INT")))
            {
                // Integers are reformatted only when DisplayFormat is set, using the upper-cased
                // format. For example, "n2" becomes "N2", which turns 1234 into "1,234.00" under
                // an en-US culture.
                if (displayFormat.Length > 0)
                {
                    displayValue = Convert.ToInt32(displayValue).ToString(displayFormat);
                }
            }
            else if (colType.StartsWith("MONY") || colType.StartsWith("MONEY"))
            {
                // MONY and MONEY values use the standard currency format of the current culture.
                displayValue = Convert.ToDouble(displayValue).ToString("c");
            }
            else if ((colType.StartsWith("DECIMAL")) || (colType.StartsWith("NUMERIC")) ||
                     (colType.StartsWith("FLOAT")))
            {
                // A value that fails to parse becomes 0 before formatting. With an empty
                // DisplayFormat the default number text is used, and "F2" turns "3.14159" into
                // "3.14". Column types not matched above are returned unchanged.
                double.TryParse(displayValue, out var number);
                displayValue = number.ToString(displayFormat);
            }

            return displayValue;
        }

        #endregion


        #region 未测试的方法

        /// <summary>
        /// 是否高度多选
        /// 0 不是多选,1是多选
        /// </summary>
        public string MultiSel;


        public object Clone()
        {
            // A shallow copy: reference members such as PException point to the same objects as in
            // the original.
            return MemberwiseClone();
        }

        #endregion

        #region 网页操作用字段

        /// <summary>
        /// 权限相关字段
        /// </summary>
        public int ColRight;

        /// <summary>
        /// 如果作为超链接
        /// </summary>
        public string NavigateUrl;

        /// <summary>
        /// Target and ColReadOnly are set only in FormatData and are not among the parameters
        /// GetCommand binds.
        /// </summary>
        public string Target;

        public bool ColReadOnly;

        #endregion
    }
}
