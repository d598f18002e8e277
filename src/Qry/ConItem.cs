/*
 * Represents one stored condition row of the WebConditionItem table: a column ID, an operator, a
 * value, a label number and an optional function expression. Save inserts or updates the row and
 * writes a new ID back into ConditionID. The Delete methods remove rows by item ID or by set.
 * GetConditionSql turns the item into a SQL predicate, using the column metadata that HrField
 * loads for ColumnID, and GetUpdateSql builds a single "column = value" assignment from Value.
 * Each database method opens its own THRDAL and closes it before returning.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using TelleLia.DBFun;
using TelleLia.Pub;
using MyHRDAL;

namespace TelleLia.Qry
{
    /// <summary>
    ///     查询条件的组成元素类
    /// </summary>
    public class ConItem
    {
        /// <summary>
        ///     标题
        /// </summary>
        private string _caption;

        /// <summary>
        ///     查询条件相关HrField对象的ColumnID属性值
        /// </summary>
        private int _columnId;

        /// <summary>
        ///     唯一标识符
        /// </summary>
        private int _conditionId;

        /// <summary>
        ///     标签号
        /// </summary>
        private int _labelNo;

        /// <summary>
        ///     查询条件元素所属集的ID，它的相关属类型为 int
        /// </summary>
        private int _setId;

        /// <summary>
        ///     运算符属性
        /// </summary>
        private OperationType _operator;

        /// <summary>
        ///     预查询条件属性
        /// </summary>
        private PreConEnum _preCondition;

        /// <summary>
        /// The raw condition value as entered. GetConditionSql reads it as a plain value, a comma
        /// list or a subquery, and Save stores it as ItemValue.
        /// </summary>
        private string _value;

        private string _funDataType;

        /// <summary>
        /// Optional text of the form "type/expression". When it is not empty, GetConditionSql takes
        /// the part before the first '/' as the column type and the rest as the field expression,
        /// and Save stores it in the FunExp column.
        /// </summary>
        private string _funExp;

        #region construction

        /// <summary>
        ///     初始化类 ConItem 的新实例。
        /// </summary>
        public ConItem()
        {
        }

        /// <summary>
        ///     初始化类 ConItem 的新实例。
        /// </summary>
        /// <param name="ConditionID">ConditonID</param>
        public ConItem(int ConditionID)
        {
        }

        #endregion

        #region public method

        /// <summary>
        ///     删除指定ID的条件学项
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            // Uses the item's current ConditionID. For an item that was never saved this is 0, so
            // the statement targets ItemID = 0.
            return Delete(ConditionID);
        }

        /// <summary>
        ///     删除指定ID的条件学项
        /// </summary>
        /// <param name="ConditionID">Condition ID</param>
        /// <returns></returns>
        public bool Delete(int ConditionID)
        {
            // Deletes one WebConditionItem row by ItemID. The boolean from ExecuteNonQuery is kept
            // in R before Close, then returned.
            var thrdal = new THRDAL();

            //删除schemaname.WebConditionItem 表中
            //ItemID等于变量ConditonID所指定的记录
            var strSql = " delete from WebConditionItem where ItemID =" + ConditionID;

            var R = thrdal.ExecuteNonQuery(strSql);

            thrdal.Close();
            return R;
        }

        /// <summary>
        ///     删除条件项 不属于IDList的条件项
        /// </summary>
        /// <param name="SetId">条件集ID</param>
        /// <param name="IDList">条件项ID数组</param>
        /// <param name="Include">数组包含排除与否</param>
        /// <returns></returns>
        public bool DeleteConItems(int SetId, string IDList, IncludeEnum Include)
        {
            string TmpStr;
            // Exclude keeps the listed IDs and deletes every other item of the set; ConSet.Save
            // relies on this to remove items no longer in its collection. Include deletes only the
            // listed IDs.
            if (Include == IncludeEnum.Exclude)
                TmpStr = " not in ";
            else
                TmpStr = " in ";

            // ToIdList reparses every entry as a long, so only digits and commas reach the
            // statement. An empty or null IDList becomes "0": Exclude with "" gives "ItemID not in
            // (0)" and so deletes all items of the set.
            var strSql = @" delete from WebConditionItem where SetId=" + SetId + " and ItemID " + TmpStr + "(" + ToIdList(IDList) + ")";
            var thrdal = new THRDAL();
            var R = thrdal.ExecuteNonQuery(strSql);

            thrdal.Close();
            return R;
        }

        /// <summary>
        ///     得到HrField对象的具体条件表达形式
        /// </summary>
        /// <param name="isPre"></param>
        /// <param name="mulSel"></param>
        /// <returns></returns>
        public string GetConditionSql(int isPre, bool mulSel)
        {
            // The column's alias name, type, edit format and encryption flag come from this
            // HrField and drive every branch below. ColType may be overwritten from FunExp, but
            // only on this local object.
            var hf = new HrField(ColumnID);

            var FieldName = hf.GetFieldAliasName();
            var TmpFunExp = FunExp.Trim();
            if (TmpFunExp.Length > 0)
            {
                // A non-empty FunExp must contain '/'. The text before the first '/' replaces the
                // column type and the text after it becomes the field expression, e.g.
                // "int/len(X)" gives type "int" and field "len(X)". Without a '/', n is -1 and
                // Substring throws ArgumentOutOfRangeException.
                var n = TmpFunExp.IndexOf("/");
                hf.ColType = TmpFunExp.Substring(0, n);
                // For an encrypted column, each occurrence of the alias name inside the expression
                // is wrapped by HrSqlFun.WrapTextInDFun, so the function is applied to the wrapped
                // column.
                FieldName = hf.IsEncrypt ? TmpFunExp.Substring(n + 1).Replace(FieldName, HrSqlFun.WrapTextInDFun(FieldName)) : TmpFunExp.Substring(n + 1);
            }
            else
            {
                if (hf.IsEncrypt)
                    FieldName = HrSqlFun.WrapTextInDFun(FieldName);
            }
            // Signal is the comparison text supplied by the Operator class for this operator. It
            // is placed between the field and the value in every predicate built below.
            var Signal = new Operator(Operator).Signal;
            string GetValue;

            //得到查询值
            if (isPre == 0)
            {
                // isPre 0 compares against the stored Value. Any other isPre builds the value from
                // the column instead, as below.
                GetValue = Value;
            }
            else
            {
                // For a date column outside multi-select, a fixed literal in the format matching
                // the edit format (time, date-time or date) is used, so the date arithmetic
                // further down gets text it can parse. In every other case the value is ':'
                // followed by the column alias, which stays unquoted because the char quoting
                // below requires isPre 0.
                if (DataType.IsDate(hf.ColType) && !mulSel)
                {
                    if (DataType.IsTime(hf.EditFormat))
                        GetValue = "00:00";
                    else if (DataType.IsDateTime(hf.EditFormat))
                        GetValue = "1999/01/01 00:00";
                    else
                        GetValue = "1999/01/01";
                }
                else
                {
                    GetValue = ":" + hf.ColAliasName;
                }
            }

            //如果传入值来自子查询，则得到子查询。
            if (GetValue.IndexOf("select ") >= 0)
                return FieldName + " IN (" + GetValue + ")";

            // A comma after the first character turns the value into a quoted IN list, e.g. "a,b"
            // gives Field IN ('a','b'). The value is passed through Soften4Sql first, then each
            // comma becomes "','". This applies to every column type, so numeric lists are quoted
            // too. A comma at index 0 does not trigger this branch.
            if (GetValue.IndexOf(",") > 0)
                return FieldName + " IN ('" + CommonFun.Soften4Sql(GetValue).Replace(",", "','") + "')";

            // From here on the value is treated as a single item, and it is escaped once before
            // any quoting.
            GetValue = CommonFun.Soften4Sql(GetValue);

            //如果传入值为空而 运算符是等于或不等于
            if (GetValue.Length == 0)
            {
                // An empty value with Equal or NotEqual becomes a null test rather than a
                // comparison with nothing. Other operators fall through and compare with the empty
                // value.
                if (Operator == DBFun.OperationType.Equal || Operator == DBFun.OperationType.NotEqual)
                {
                    string strSql = Operator == DBFun.OperationType.Equal ? FieldName + " is null " : FieldName + " is not null";

                    //如果该列是字符型的则判断是否为空还要判断是否为 ""
                    if (DataType.IsChar(hf.ColType))
                    {
                        // For a character column the empty string also counts as empty. Equal
                        // gives "(Field<Signal> '' or Field is null )" and NotEqual gives
                        // "Field<Signal> '' and Field is not null".
                        if (Operator == DBFun.OperationType.Equal)
                            strSql = "(" + FieldName + Signal + " " + "''" + " or " + strSql + ")";
                        else
                            strSql = FieldName + Signal + " " + "''" + " and " + strSql;
                    }
                    return strSql;
                }
            }
            // Only stored values (isPre 0) are quoted for character columns. The ':'-prefixed
            // value built above stays bare.
            if (DataType.IsChar(hf.ColType) && isPre == 0)
            {
                GetValue = "'" + GetValue + "'";
            }
            else if (DataType.IsDate(hf.ColType) && GetValue.Length > 0 && (isPre == 0 || !mulSel))
            {
                // Date values become numbers, and the column becomes a matching arithmetic
                // expression, so both sides compare as plain numbers. This runs for stored values
                // and, outside multi-select, for date columns with isPre set, which by now hold
                // the fixed literal chosen above.
                if (DataType.IsTime(hf.EditFormat))
                {
                    // The hour and minute are split at the last ':' and combined as
                    // hour*100+minute, e.g. "08:30" gives 830. A non-numeric part makes int.Parse
                    // throw FormatException.
                    var colonIndex = GetValue.LastIndexOf(":");
                    var hour = int.Parse(GetValue.Substring(0, colonIndex));
                    var minute = int.Parse(GetValue.Substring(colonIndex + 1));
                    var dtime = hour * 100 + minute;
                    // MySQL uses HOUR and MINUTE; other databases use DatePart. Both give the same
                    // hour*100+minute scale as the value.
                    if (THRDAL.DBType == DBType.MySQL)
                    {
                        FieldName = "HOUR(" + FieldName + ")*100 + MINUTE(" + FieldName + ") ";
                    }
                    else
                    {
                        FieldName = "DatePart(Hour," + FieldName + ")*100 + DatePart(Minute," + FieldName + ") ";
                    }
                    GetValue = dtime.ToString();
                }
                else if (DataType.IsDateTime(hf.EditFormat))
                {
                    var firstSeparatorIndex = 0;
                    var lastSeparatorIndex = 0;
                    // The separator is '/' if the value contains one, otherwise '-'. Its first and
                    // last occurrences enclose the month.
                    if (GetValue.IndexOf("/") < 0)
                    {
                        firstSeparatorIndex = GetValue.IndexOf("-");
                        lastSeparatorIndex = GetValue.LastIndexOf("-");
                    }
                    else
                    {
                        firstSeparatorIndex = GetValue.IndexOf("/");
                        lastSeparatorIndex = GetValue.LastIndexOf("/");
                    }
                    var spaceIndex = GetValue.LastIndexOf(" ");
                    var colonIndex = GetValue.LastIndexOf(":");
                    // Encodes the value as year*10000 + month*100 + day + hour*0.01 +
                    // minute*0.0001, e.g. year Y, month 3, day 5 at 14:07 gives Y*10000 + 305 +
                    // 0.14 + 0.0007. The year must be the first four characters, and a space and a
                    // ':' must follow the day.
                    double dtime = int.Parse(GetValue.Substring(0, 4)) * 10000 + int.Parse(GetValue.Substring(firstSeparatorIndex + 1, lastSeparatorIndex - firstSeparatorIndex - 1)) * 100 + int.Parse(GetValue.Substring(lastSeparatorIndex + 1, spaceIndex - lastSeparatorIndex - 1)) + int.Parse(GetValue.Substring(spaceIndex + 1, colonIndex - spaceIndex - 1)) * 0.01 + int.Parse(GetValue.Substring(colonIndex + 1)) * 0.0001;
                    // Both database branches build the same scale from the column, so the two
                    // numbers compare directly.
                    if (THRDAL.DBType == DBType.MySQL)
                    {
                        FieldName = "year(" + FieldName + ")*10000 + month(" + FieldName + ")*100 + day(" + FieldName + ") + HOUR(" + FieldName + ")*0.01 + MINUTE(" + FieldName + ")*0.0001 ";
                    }
                    else
                    {
                        FieldName = "year(" + FieldName + ")*10000 + month(" + FieldName + ")*100 + day(" + FieldName + ") + DatePart(Hour," + FieldName + ")*0.01 + DatePart(Minute," + FieldName + ")*0.0001 ";
                    }
                    GetValue = dtime.ToString();
                }
                else
                {
                    var firstSeparatorIndex = 0;
                    var lastSeparatorIndex = 0;
                    if (GetValue.IndexOf("/") < 0)
                    {
                        firstSeparatorIndex = GetValue.IndexOf("-");
                        lastSeparatorIndex = GetValue.LastIndexOf("-");
                    }
                    else
                    {
                        firstSeparatorIndex = GetValue.IndexOf("/");
                        lastSeparatorIndex = GetValue.LastIndexOf("/");
                    }
                    // Date only: year*10000 + month*100 + day, e.g. month 3 and day 5 give Y*10000
                    // + 305. The day is everything after the last separator, and the year is the
                    // first four characters.
                    int dtime = int.Parse(GetValue.Substring(0, 4)) * 10000 + int.Parse(GetValue.Substring(firstSeparatorIndex + 1, lastSeparatorIndex - firstSeparatorIndex - 1)) * 100 + int.Parse(GetValue.Substring(lastSeparatorIndex + 1));
                    FieldName = "year(" + FieldName + ")*10000 + month(" + FieldName + ")*100 + day(" + FieldName + ") ";
                    GetValue = dtime.ToString();
                }
            }

            // The match operators wrap the value in CONCAT with '%': LeftMatch appends one,
            // RightMatch prepends one and AllMatch adds both. All other operators leave the value
            // as it is.
            switch (Operator)
            {
                case DBFun.OperationType.LeftMatch:
                    GetValue = "CONCAT(" + GetValue + ",'%')";
                    break;
                case DBFun.OperationType.RightMatch:
                    GetValue = "CONCAT('%'," + GetValue + ")";
                    break;
                case DBFun.OperationType.AllMatch:
                    GetValue = "CONCAT('%'," + GetValue + ",'%')";
                    break;
            }

            // When mulSel is set, the finished predicate is wrapped in braces, e.g.
            // "{Field<Signal>value}"; otherwise it is returned bare.
            return !mulSel ? FieldName + Signal + GetValue : "{" + FieldName + Signal + GetValue + "}";
        }

        /// <summary>
        ///     得到字段的更新语句。
        /// </summary>
        /// <param name="aHrField"></param>
        /// <returns></returns>
        public string GetUpdateSql(HrField aHrField)
        {
            // Uses the physical ColName, not the alias name that GetConditionSql uses.
            var FieldName = aHrField.ColName;

            // An empty Value sets the column to null. For type MONEY, in any letter case, the
            // value is written unquoted and unescaped; every other type is quoted after
            // Soften4Sql.
            if (Value == "")
            {
                return FieldName + " = null ";
            }
            if (aHrField.ColType.ToUpper() == "MONEY")
            {
                return FieldName + " = " + Value;
            }
            return FieldName + " = '" + CommonFun.Soften4Sql(Value) + "'";
        }

        /// <summary>
        ///     得到指定列的更新语句。
        /// </summary>
        /// <param name="ColName"></param>
        /// <returns></returns>
        public string GetUpdateSql(string ColName)
        {
            // Works like the HrField overload but has no MONEY case, so every non-empty value is
            // quoted.
            var FieldName = ColName;

            if (Value == "")
            {
                return FieldName + " = null ";
            }
            return FieldName + " = '" + CommonFun.Soften4Sql(Value) + "'";
        }

        /// <summary>
        ///     保存本类, 根据ID的值确定是添加还是更新
        /// </summary>
        /// <returns>返回添加或更新的ID</returns>
        public int Save()
        {
            int ans;

            var strSql = "";
            var thrdal = new THRDAL();

            // ConditionID 0 means the row has not been saved yet. The new ID is written back after
            // the insert, so a second Save updates the same row.
            if (ConditionID == 0)
            {
                //如果没有记录则添加
                var cmd = new THRCommand();

                #region 创建sql语句

                // The insert values go through typed parameters, with IsPre and Operator stored as
                // their enum integers. FunDataType is not part of the row.
                strSql = "Insert Into WebConditionItem(SetId,ColumnId,IsPre,Operator,ItemValue,Caption,LabelNo,FunExp) " +
                         "VALUES (@SetId,@ColumnId,@IsPre,@Operator,@ItemValue,@Caption,@LabelNo,@FunExp)";

                cmd.Parameters.Add("@SetId", SqlDbType.Int).Value = SetId;
                cmd.Parameters.Add("@ColumnId", SqlDbType.Int).Value = ColumnID;
                cmd.Parameters.Add("@IsPre", SqlDbType.SmallInt).Value = (int)PreCondition;
                cmd.Parameters.Add("@Operator", SqlDbType.SmallInt).Value = (int)Operator;
                cmd.Parameters.Add("@ItemValue", SqlDbType.VarChar, 255).Value = Value;
                cmd.Parameters.Add("@Caption", SqlDbType.VarChar, 255).Value = Caption;
                cmd.Parameters.Add("@LabelNo", SqlDbType.Int).Value = LabelNo;

                cmd.Parameters.Add("@FunExp", SqlDbType.VarChar, 255).Value = FunExp;

                // The new ItemId comes back as a scalar: Oracle uses a returning clause, and every
                // other database runs a second statement selecting SCOPE_IDENTITY().
                if (THRDAL.DBType == DBType.Oracle)
                {
                    strSql = strSql + " returning ItemId;";
                }
                else
                {
                    strSql = strSql + "; Select SCOPE_IDENTITY();";
                }
                #endregion
                cmd.CommandText = strSql;
                // The scalar is converted through its string form, so any numeric type the
                // provider returns is parsed as an int.
                ans = int.Parse(thrdal.ExecuteScalar(cmd).ToString());
                ConditionID = ans;
            }
            else
            {
                //如果存在则更新
                #region 创建sql语句

                strSql = "UPDATE WebConditionItem " +
                         "SET SetId =" + SetId + ", ColumnID =" + ColumnID + ", IsPre =" + (int)PreCondition + ", " +
                         "Operator = " + (int)Operator + ", ItemValue ='" + CommonFun.Soften4Sql(Value) + "', " +
                         "Caption ='" + CommonFun.Soften4Sql(Caption) + "', " +
                         "LabelNo=" + LabelNo + ", FunExp = '" + CommonFun.Soften4Sql(FunExp) + "' " +
                         "WHERE ItemID = " + ConditionID;

                #endregion

                //通过更新的结果
                if (thrdal.ExecuteNonQuery(strSql))
                    ans = ConditionID;
                else
                    ans = 0;
            }
            // ans is the ID after an insert or a successful update, and 0 when the update reports
            // failure. ConSet.Save collects these values to decide which items of the set to keep.
            thrdal.Close();
            return ans;
        }

        /// <summary>
        /// Normalizes a comma list of IDs: blank entries are dropped and each entry is reparsed as
        /// a long, e.g. " 5, 07,,9" gives "5,7,9". Null or empty input gives "0", and a non-numeric
        /// entry throws FormatException.
        /// </summary>
        private static string ToIdList(string idList)
        {
            return string.Join(",", (idList ?? string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => long.Parse(s.Trim()).ToString()).DefaultIfEmpty("0"));
        }

        #endregion

        #region public const,property

        /// <summary>
        ///     Caption 用于显示的文本
        /// </summary>
        public string Caption
        {
            get { return this._caption; }
            set { this._caption = value; }
        }

        /// <summary>
        ///     columnID 条件对应的schemaname.WebColumns.columnID
        /// </summary>
        public int ColumnID
        {
            get
            {
                return _columnId;
            }
            set
            {
                _columnId = value;
            }
        }

        /// <summary>
        ///     ConditionID
        /// </summary>
        public int ConditionID
        {
            get
            {
                return _conditionId;
            }
            set
            {
                _conditionId = value;
            }
        }

        /// <summary>
        ///     FunDataType
        /// </summary>
        public string FunDataType
        {
            get
            {
                return _funDataType;
            }
            set
            {
                _funDataType = value;
            }
        }

        /// <summary>
        ///     FunExp
        /// </summary>
        public string FunExp
        {
            get
            {
                return _funExp;
            }
            set
            {
                _funExp = value;
            }
        }

        /// <summary>
        ///     LabelNo
        /// </summary>
        public int LabelNo
        {
            get
            {
                return _labelNo;
            }
            set
            {
                _labelNo = value;
            }
        }

        /// <summary>
        ///     Operator
        /// </summary>
        public OperationType Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
            }
        }

        /// <summary>
        ///     IsPre
        /// </summary>
        public PreConEnum PreCondition
        {
            get
            {
                return _preCondition;
            }
            set
            {
                _preCondition = value;
            }
        }

        /// <summary>
        ///     SetId
        /// </summary>
        public int SetId
        {
            get
            {
                return _setId;
            }
            set
            {
                _setId = value;
            }
        }

        /// <summary>
        ///     Value
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        #endregion
    }
}
