/*
 * Models one condition set: a WebConditionSet row holding a caption, a logical expression written
 * with label numbers and symbols, and the SQL generated from it, together with the set's ConItem
 * rows. In the logical expression, '+' means AND, ',' means OR, '!' means NOT, and parentheses
 * group terms. GetSqlExpression replaces each label with its item's predicate from
 * ConItem.GetConditionSql, and GetConSqlExpress replaces labels with captions for display. Save
 * writes the set, saves each item under the set's ID, then deletes the set's items that this call
 * did not save.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Linq;
using TelleLia.DBFun;
using TelleLia.Pub;
using MyHRDAL;

namespace TelleLia.Qry
{
    /// <summary>
    ///     ConditionSet 的描述，相当于一个Where字句。
    /// </summary>
    public class ConSet
    {
        /// <summary>
        ///     Set名
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        ///     ConItem的集合，记录Where字句条件集。
        /// </summary>
        private ConItemList _colConditions;

        /// <summary>
        ///     与：
        /// </summary>
        public const string conConSignalAnd = "+";

        /// <summary>
        ///     括号左：
        /// </summary>
        public const string conConSignalLeft = "(";

        /// <summary>
        ///     非：
        /// </summary>
        public const string conConSignalNot = "!";

        /// <summary>
        ///     或：
        /// </summary>
        public const string conConSignalOr = ",";

        /// <summary>
        ///     括号右：
        /// </summary>
        public const string conConSignalRight = ")";

        /// <summary>
        ///     与：AND
        /// </summary>
        public const string conConSqlAnd = "  AND  ";

        /// <summary>
        ///     括号左：(
        /// </summary>
        public const string conConSqlLeft = "  (  ";

        /// <summary>
        ///     非：NOT
        /// </summary>
        public const string conConSqlNot = "  NOT  ";

        /// <summary>
        ///     或：OR
        /// </summary>
        public const string conConSqlOr = "  OR  ";

        /// <summary>
        ///     括号右：)
        /// </summary>
        public const string conConSqlRight = "  )  ";

        /// <summary>
        ///     查询条件集合属性(ConItemList集合)
        /// </summary>
        public ConItemList ConditionCollection
        {
            // The collection is null until it is assigned or loaded by the constructor with option
            // 1. CheckIsPre(), GetConSqlExpress, GetSqlExpression and Save all dereference it.
            get { return _colConditions; }
            set { _colConditions = value; }
        }

        /// <summary>
        ///     逻辑表达式
        /// </summary>
        public string ConditionExpression { get; set; }

        /// <summary>
        ///     查询条件集ID
        /// </summary>
        public int SetId { get; set; }

        /// <summary>
        ///     SQL 表达式。
        /// </summary>
        public string SQLExpression { get; set; }

        #region construction

        /// <summary>
        ///     初始化类ConSet的新实例。
        /// </summary>
        public ConSet()
        {
            // Defaults to empty strings so that later Replace and concatenation calls work on
            // non-null text.
            ConditionExpression = string.Empty;
            SQLExpression = string.Empty;
            Caption = string.Empty;
        }

        /// <summary>
        ///     初始化类ConSet的新实例。
        /// </summary>
        /// <param name="setId">条件集ID</param>
        /// <param name="option">访问类别。 1 对ConItemList 属性进行访问。</param>
        public ConSet(int setId, int option)
        {
            ConditionExpression = string.Empty;
            SQLExpression = string.Empty;
            Caption = string.Empty;

            SetId = setId;

            var thrdal = new THRDAL();

            // Loads the set header. If no row matches, the caption and both expressions stay empty
            // while SetId still holds the requested value.
            var strSql = "SELECT SetCaption, LogicalExpression, SQLExpression, SetId " +
                         "FROM WebConditionSet " +
                         "WHERE SetId = " + setId;

            var dr = thrdal.ExecuteReader(strSql);
            if (dr.Read())
            {
                Caption = dr["SetCaption"].ToString();
                ConditionExpression = dr["LogicalExpression"].ToString();
                SQLExpression = dr["SQLExpression"].ToString();
            }
            dr.Close();
            thrdal.Close();

            // Only option 1 loads the items; any other value leaves ConditionCollection null.
            if (option == 1)
                ConditionCollection = GetConditionList();
        }

        #endregion construction

        #region public method

        /// <summary>
        ///     查询用户自定义条件中是否有预查询条件
        /// </summary>
        /// <returns></returns>
        public bool CheckIsPre()
        {
            // True when any loaded item is marked as a pre-condition. The items must be loaded
            // first.
            return _colConditions.Cast<ConItem>().Any(aConItem => aConItem.PreCondition == PreConEnum.Yes);
        }

        /// <summary>
        ///     查询用户自定义条件中是否有预查询条件
        /// </summary>
        /// <returns></returns>
        public bool CheckIsPre(int setId)
        {
            // Asks the database rather than the loaded items: a non-null scalar means at least one
            // IsPre=1 row exists for the set.
            var cmd = new THRCommand("select top 1 0 from WebConditionItem where SetId =@SetId and IsPre=1");
            cmd.Parameters.AddWithValue("@SetId", setId);
            var dal = new THRDAL();
            return dal.ExecuteScalar(cmd) != null;
        }

        /// <summary>
        ///     删除本类实例对应的ConditionSet记录
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            return Delete(SetId);
        }

        /// <summary>
        ///     删除指定ID的ConditionSet记录
        /// </summary>
        /// <param name="setId">ConditionSet ID</param>
        /// <returns></returns>
        public bool Delete(int setId)
        {
            // Deletes only the WebConditionSet row; the set's WebConditionItem rows are left in
            // place.
            var cmd = new THRCommand(" delete from WebConditionSet where SetId =@SetId");
            cmd.Parameters.Add("@SetId", SqlDbType.Int).Value = setId;
            var thrdal = new THRDAL();
            var R = thrdal.ExecuteNonQuery(cmd);
            return R;
        }

        /// <summary>
        ///     得到类所属ConditionSet的所有查询条件集
        /// </summary>
        /// <returns>ConItemList</returns>
        public ConItemList GetConditionList()
        {
            return GetConditionList(SetId);
        }

        /// <summary>
        ///     得到类指定ID的ConditionSet的所有查询条件集
        /// </summary>
        /// <param name="SetId"></param>
        /// <returns></returns>
        public ConItemList GetConditionList(int SetId)
        {
            var thrdal = new THRDAL();

            // Items are read in LabelNo order. Numeric columns are converted through their string
            // form and cast to the enums, so those columns must hold numbers.
            var strSql = " select ItemID, ColumnID, IsPre, Operator, ItemValue, Caption, LabelNo,FunExp  from WebConditionItem " +
                         "where SetId =" + SetId + " order by LabelNo";

            var ans = new ConItemList();
            var dr = thrdal.ExecuteReader(strSql);
            while (dr.Read())
            {
                var cItem = new ConItem
                {
                    Caption = dr["Caption"].ToString(),
                    ColumnID = int.Parse(dr["ColumnID"].ToString()),
                    ConditionID = int.Parse(dr["ItemID"].ToString()),
                    Operator = (OperationType)int.Parse(dr["Operator"].ToString()),
                    PreCondition = (PreConEnum)int.Parse(dr["IsPre"].ToString()),
                    Value = dr["ItemValue"].ToString(),
                    LabelNo = int.Parse(dr["LabelNo"].ToString()),
                    FunExp = dr["FunExp"].ToString()
                };
                ans.Add(cItem);
            }
            dr.Close();
            thrdal.Close();
            return ans;
        }

        //===提供给表达式构造器============================================//
        /// <summary>
        ///     获取附带标签的条件表达式
        /// </summary>
        /// <returns>条件表达式</returns>
        public string GetConSqlExpress()
        {
            // Builds display text by replacing the label numbers in ConditionExpression with item
            // captions. A duplicate LabelNo makes Hashtable.Add throw ArgumentException.
            var exp = ConditionExpression;
            var dic = new Hashtable();
            foreach (ConItem aConItem in ConditionCollection)
                dic.Add(aConItem.LabelNo.ToString(), aConItem.Caption);

            // Scans right to left. Each pass finds, over all labels, the match that starts
            // furthest right at or before i, replaces it, and moves i in front of it, so captions
            // already inserted are never scanned again.
            for (var i = exp.Length - 1; i > -1; i--)
            {
                //n指向开始的位置
                int n;
                n = 0;
                var strKey = "";
                foreach (string key in dic.Keys)
                {
                    var m = exp.LastIndexOf(key, i);
                    //标签须完整匹配：前后不能紧接数字（"1" 不能匹配 "11" 的一部分）
                    while (m >= 0 && ((m > 0 && char.IsDigit(exp[m - 1])) || (m + key.Length <= i && char.IsDigit(exp[m + key.Length]))))
                        m = m > 0 ? exp.LastIndexOf(key, m - 1) : -1;
                    // Trace for "1+11" with labels 1 and 11: at i=3, matches of label 1 at
                    // positions 3 and 2 lie inside "11" and are skipped, leaving position 0, while
                    // label 11 matches at 2. So "11" is replaced first, and the next pass replaces
                    // the "1" at 0.
                    if (m >= n)
                    {
                        n = m;
                        strKey = key;
                    }
                }

                // When no label is found, n stays 0 and strKey is empty. dic[""] is null, so the
                // text is unchanged and i becomes -1, which ends the loop.
                exp = exp.Substring(0, n) + (string)dic[strKey] + exp.Substring(n + strKey.Length);
                i = n - 1;
            }
            return exp;
        }

        /// <summary>
        ///     查找某个关联表之外的关联的表
        /// </summary>
        /// <param name="ExcludeTable">排除的主表</param>
        /// <returns>查询相关的表</returns>
        public HrTableList GetRelatedTableList(string ExcludeTable)
        {
            // Starts with "0" so the ID list is never empty, even for an empty collection.
            var strIds = "0";
            foreach (ConItem aConItem in ConditionCollection)
                strIds = strIds + "," + aConItem.ColumnID;

            var aHrTable = new HrTable();
            return aHrTable.GetForeignTablesByIds(ExcludeTable, strIds);
        }

        /// <summary>
        ///     -得到类已有条件属性 ConditionCollection 生成的条件表达式。
        /// </summary>
        /// <returns>SQL 表达式</returns>
        public string GetSqlExpression()
        {
            // Stores the result in SQLExpression so that a later Save writes it. isPre 0 makes the
            // result empty if any item is a pre-condition.
            SQLExpression = GetSqlExpression(0);
            return SQLExpression;
        }

        /// <summary>
        ///     得到类已有条件属性 ConditionCollection 生成的条件表达式。
        /// </summary>
        /// <returns>返回修改后的条件表达式</returns>
        public string GetSqlExpression(int isPre)
        {
            return GetSqlExpression(ConditionExpression, ConditionCollection, isPre);
        }

        /// <summary>
        ///     得到表达式
        /// </summary>
        /// <param name="conditionExpression">要替换的表达式</param>
        /// <param name="conditions">替换标签需要的数据</param>
        /// <param name="isPre">是否为预设查询条件</param>
        /// <returns>返回修改后的条件表达式</returns>
        public string GetSqlExpression(string conditionExpression, ConItemList conditions, int isPre)
        {
            // All item predicates are built first and inserted only after the symbol rewriting, so
            // commas, parentheses and '!' inside them (IN lists, function calls) are not turned
            // into OR, brackets or NOT. With isPre 0, the first pre-condition item ends the method
            // with an empty string; otherwise pre-condition items are built with isPre 1.
            var ht = new Hashtable();
            foreach (ConItem aConItem in conditions)
                if (isPre == 0 && aConItem.PreCondition == PreConEnum.Yes)
                    return "";
                else
                    ht.Add(aConItem.LabelNo.ToString(), aConItem.GetConditionSql(aConItem.PreCondition == PreConEnum.Yes ? 1 : 0, ForceMulSel));

            //转化，以免有用户直接输入全角符( ，）
            conditionExpression = conditionExpression.Replace("，", ",");
            conditionExpression = conditionExpression.Replace("！", "!");
            conditionExpression = conditionExpression.Replace("（", "(");
            conditionExpression = conditionExpression.Replace("）", ")");

            //为了简化后面的替换步骤。我们将控制字符更换为其可用于SQL的等价表达方式
            conditionExpression = conditionExpression.Replace(",", conConSqlOr);
            conditionExpression = conditionExpression.Replace("+", conConSqlAnd);
            conditionExpression = conditionExpression.Replace("!", conConSqlNot);

            // Parentheses are padded too, so a label next to a bracket, as in "(1)", still has
            // spaces on both sides and matches the " key " search below.
            conditionExpression = conditionExpression.Replace("(", conConSqlLeft);
            conditionExpression = conditionExpression.Replace(")", conConSqlRight);

            //添加空格 使得条件表达达式的起始位置为第一个条件而不是左括号
            conditionExpression = " " + conditionExpression;
            // With padding at both ends, every label, including the first and the last, has a
            // space on each side, e.g. "1+2" becomes " 1  AND  2 ".
            conditionExpression += " ";

            //在条件标签的左右添加空格
            for (var i = conditionExpression.Length - 1; i > -1; i--)
            {
                //n指向开始的位置
                int n;
                n = 0;
                var strKey = "";

                //找到一个距离最远的 标签位置
                foreach (string key in ht.Keys)
                {
                    // Requiring a space on each side keeps "1" from matching inside "11". As in
                    // GetConSqlExpress, the furthest-right match wins each pass.
                    var m = conditionExpression.LastIndexOf(" " + key + " ", i);
                    if (m >= n)
                    {
                        n = m;
                        strKey = key;
                    }
                }

                //替换掉最远标签所在的位置
                conditionExpression = conditionExpression.Substring(0, n) + (string)ht[strKey] +
                                      conditionExpression.Substring(n + 1 + strKey.Length);

                //把记数器指向此时找到的位置
                i = n - 1;
            }
            // Each replacement drops the space before the label and keeps the one after it, and
            // Trim removes the remaining padding, so "1+2" ends as "<item 1 SQL>  AND  <item 2
            // SQL>". A label with no matching item stays in the text as typed.
            return conditionExpression.Trim();
        }

        /// <summary>
        ///     保存类ConSet的当前数据到数据库中
        /// </summary>
        /// <returns></returns>
        public int Save()
        {
            int ans;
            string strSql;

            var thrdal = new THRDAL();

            // SetId 0 inserts the set and writes the new ID back. Otherwise the row is updated,
            // and ans becomes SetId, or 0 if the update reports failure.
            if (SetId == 0)
            {
                //如果没有记录则添加
                var cmd = new THRCommand();
                strSql = "INSERT INTO WebConditionSet(SetCaption, LogicalExpression, SQLExpression) VALUES (@SetCaption, @LogicalExpression, @SQLExpression)";
                cmd.Parameters.Add("@SetCaption", SqlDbType.VarChar, 255).Value = Caption;
                cmd.Parameters.Add("@LogicalExpression", SqlDbType.VarChar, 255).Value = ConditionExpression;
                cmd.Parameters.Add("@SQLExpression", SqlDbType.Text).Value = SQLExpression;
                // Retrieves the identity the same way as ConItem.Save: a returning clause on
                // Oracle, SCOPE_IDENTITY() elsewhere.
                if (THRDAL.DBType == DBType.Oracle)
                {
                    strSql = strSql + " returning SetId;";
                }
                else
                {
                    strSql = strSql + "; Select SCOPE_IDENTITY();";
                }
                cmd.CommandText = strSql;
                ans = int.Parse(thrdal.ExecuteScalar(cmd).ToString());

                SetId = ans;
            }
            else
            {
                //如果存在则更新
                strSql = "UPDATE WebConditionSet " +
                         "SET SetCaption ='" + CommonFun.Soften4Sql(Caption) + "', LogicalExpression ='" + CommonFun.Soften4Sql(ConditionExpression) + "', SQLExpression ='" + CommonFun.Soften4Sql(SQLExpression) + "' " +
                         "WHERE SetId =" + SetId;

                //通过更新的结果
                ans = thrdal.ExecuteNonQuery(strSql) ? SetId : 0;
            }


            #region 增加相应的ConditionItem

            // Starts with "0" so the exclusion list is never empty. Each saved item's ID is
            // appended, e.g. items saved as 4 and 9 give "0,4,9".
            var delConIDs = "0";

            if (_colConditions.Count > 0)
            {
                foreach (ConItem aConItem in _colConditions)
                {
                    // Every item is moved to this set's ID before saving, so new items are
                    // inserted under it and existing ones are updated to it.
                    aConItem.SetId = ans;
                    var iSave = aConItem.Save();
                    delConIDs = delConIDs + "," + iSave;
                }
            }

            //删除未曾保存的条件项
            var citem = new ConItem();
            // Deletes every item of the set whose ID is not in the list, which removes rows
            // dropped from the collection. With no items, every row of the set is deleted.
            citem.DeleteConItems(ans, delConIDs, IncludeEnum.Exclude);

            #endregion

            return ans;
        }

        /// <summary>
        ///     查询用户自定义条件中是否有预查询条件
        /// </summary>
        public string CheckExistDeptIDPre(int SetID)
        {
            var ExistDeptID = "";
            var strSql = "";
            var thrdal = new THRDAL();
            // Joins the set's pre-condition items with WebColumns to get each item's table name
            // and column name.
            strSql = "select B.TableName,B.ColName from WebConditionItem a,WebColumns b where a.SetID =" + SetID + " and a.IsPre=1 and A.ColumnID=b.ColumnId";
            var ds = thrdal.ExecuteWithQuery(strSql);
            // Only a single pre-condition whose column is DEPT_ID (trimmed, any letter case) gives
            // "Table.DEPT_ID". Zero or several pre-conditions, or any other column, give an empty
            // string.
            if (ds != null && ds.Tables[0].Rows.Count == 1 && ds.Tables[0].Rows[0][1].ToString().Trim().ToUpper() == "DEPT_ID")
            {
                ExistDeptID = ds.Tables[0].Rows[0][0].ToString().Trim() + ".DEPT_ID";
            }
            thrdal.Close();
            return ExistDeptID;
        }

        /// <summary>
        ///     条件是否直接用
        /// </summary>
        public bool ForceMulSel { get; set; }

        #endregion
    }
}
