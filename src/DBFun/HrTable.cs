/*
 * Reads table, field and code-dictionary metadata for an HR database by concatenating SQL and
 * running it through THRDAL. Code and look strings are parsed by the short overloads, and all of
 * them end in the six-argument GetCodesByLookString. That method adds row restrictions for the
 * B01, A01 and BM_KK tables when UserID is positive, and hides disabled rows for code lists. Field
 * lists come from HrDictionary, pass through HrUserFun.CheckFieldPermission and are copied into
 * HrField objects, while table lists are read from WebTables by GetTablesBySqlExp. UserID, conStr
 * and FPage are shared instance state, so UserID must be set before a lookup for the permission
 * filters to apply.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using TelleLia.DBObject;
using TelleLia.Pub;
using MyHRDAL;

namespace TelleLia.DBFun
{
	/// <summary>
	/// HrTable 的摘要说明。
	/// </summary>
	public class HrTable : HrDBTable
	{
		/// <summary>
		/// Object handed to the HrTable(object) constructor. When it is non-null, department rows
		/// come from HrShareData and field definitions from an HrDictionary built on it, instead of
		/// from direct queries.
		/// </summary>
		private object FPage;

		public HrTable()
		{
		}

		/// <summary>
		/// Sets TableName, then copies the label and the three language captions from a separate
		/// HrDBTable built for the same name. The inherited part of this object is created by the
		/// base parameterless constructor, not from that name.
		/// </summary>
		public HrTable(string TableName)
		{
			this.TableName = TableName;
			HrDBTable DBTable = new HrDBTable(TableName);
			TableLabel = DBTable.TableLabel;
			EnUs = DBTable.EnUs;
			ZhTw = DBTable.ZhTw;
			OtherLanguage = DBTable.OtherLanguage;
		}

		/// <summary>
		/// TableName stays unset here, so the overloads that read it need it assigned before they
		/// are called.
		/// </summary>
		public HrTable(object APage)
		{
			FPage = APage;
		}

        /// <summary>
        ///     检查字段是否存在，使用表名
        /// </summary>
        /// <param name="ColName"></param>
        /// <returns></returns>
        public int CheckFieldExist(string ColName)
        {
            // Looks the column up under this instance's TableName.
            return CheckFieldExist(TableName, ColName);
        }

        /// <summary>
        ///     检查字段是否存在，使用表名
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColName"></param>
        /// <returns></returns>
        public int CheckFieldExist(string TableName, string ColName)
        {
            // Stays 0 when WebColumns has no matching row, so 0 means the column is not
            // registered.
            var ColumnID = 0;
            var thr = new THRDAL();
            // Both names are compared with LIKE, so any % or _ in them acts as a wildcard.
            // SqlQuote doubles quotes so each name stays inside its literal.
            var strSql = "select ColumnID from WebColumns where TableName like '" + SqlQuote(TableName) +
                         "' and ColName like '" + SqlQuote(ColName) + "'";
            var o = thr.ExecuteScalar(strSql);
            // A non-null result is parsed through its string form into the ColumnID that is
            // returned.
            if (o != null) ColumnID = int.Parse(o.ToString());
            return ColumnID;
        }

        /// <summary>
        ///     根据表名和字段名获取字典项目的行
        /// </summary>
        /// <param name="CodeString">字典项目的相关描述</param>
        /// <param name="CodeID">代码</param>
        /// <returns>字典列表</returns>
        public string GetCodeLabelByCodeId(string CodeString, string CodeID)
        {
            // Filters the code table to the given code and takes the caption of the first item
            // returned; an empty string comes back when nothing matches.
            var items = GetCodesByCodeString(CodeString, CodeID);
            var sCodeCaption = "";
            // Items sit in the untyped list as boxed BmItemStruct values, hence the cast.
            if (items.Count > 0) sCodeCaption = ((BmItemStruct) items[0]).CodeCaption;
            return sCodeCaption;
        }

        /// <summary>
        ///     根据字段Look参数获取字典项目的行
        /// </summary>
        /// <param name="CodeString">字典项目的相关描述</param>
        /// <param name="CodeID">代码</param>
        /// <returns>字典列表</returns>
        public string GetCodeLabelByLookId(string CodeString, string CodeID)
        {
            // Works like GetCodeLabelByCodeId, but CodeString is parsed as a look string: table|id
            // field|caption field, with an optional condition part.
            var items = GetCodesByLookString(CodeString, CodeID);
            var sCodeCaption = "";
            if (items.Count > 0) sCodeCaption = ((BmItemStruct) items[0]).CodeCaption;
            return sCodeCaption;
        }

        /// <summary>
        ///     根据表名、ID字段、Caption字段获取字典项目
        /// </summary>
        /// <param name="CodeString"></param>
        /// <returns></returns>
        public BmItemList GetCodesByCodeString(string CodeString)
        {
            // An empty CodeID adds no code condition, so every item of the table is returned.
            return GetCodesByCodeString(CodeString, "");
        }

        /// <summary>
        ///     根据表名、ID字段、Caption字段和代码，获取字典项目
        /// </summary>
        /// <param name="CodeString"></param>
        /// <param name="CodeID"></param>
        /// <returns></returns>
        public BmItemList GetCodesByCodeString(string CodeString, string CodeID)
        {
            int ndex;
            string sRelation;
            // CodeString has the form table|relation. With no '|', IndexOf returns -1 and the
            // Substring call throws ArgumentOutOfRangeException.
            ndex = CodeString.IndexOf("|");

            var sTable = CodeString.Substring(0, ndex);
            sRelation = CodeString.Substring(ndex + 1);
            // A non-empty value other than 0 becomes an unquoted ENDMARK comparison. For example,
            // "BM_X|2" gives table BM_X and " ENDMARK =2 ", while "BM_X|0" or "BM_X|" gives no
            // condition.
            if ((sRelation.Length > 0) && (sRelation != "0"))
                sRelation = " ENDMARK =" + sRelation + " ";
            else if (sRelation == "0") sRelation = "";

            return GetCodesByCodeString(sTable, sRelation, CodeID);
        }

        /// <summary>
        ///     根据表名、ID字段、Caption字段，其他条件和代码获取字典项目
        /// </summary>
        public BmItemList GetCodesByCodeString(string CodeTable, string Relation, string CodeID)
        {
            // Code tables always use BM0000 as the ID column and MC0000 as the caption. Passing
            // isLook as false lets the Disable filter further down apply.
            return GetCodesByLookString(CodeTable, "BM0000", "MC0000", Relation, CodeID, false);
        }

        /// <summary>
        ///     根据字段编辑格式获取字典项目
        /// </summary>
        /// <param name="codeFormat"></param>
        /// <returns></returns>
        public BmItemList GetCodesByEditFormat(string codeFormat)
        {
            // The format is trimmed and lowercased, so table names and conditions reach SQL in
            // lower case. The first four characters pick the kind, and the text from index 5 up to
            // the last character is kept: "code(bm_x|0)" has length 12 and gives Substring(5, 6) =
            // "bm_x|0". A trimmed format shorter than six characters throws.
            var sFormat = codeFormat.Trim().ToLower();
            var head = sFormat.Substring(0, 4);
            sFormat = sFormat.Substring(5, sFormat.Length - 6);
            // Any head other than code or look leaves the result null.
            BmItemList items = null;

            switch (head)
            {
                case "code":
                    items = GetCodesByCodeString(sFormat);
                    break;
                case "look":
                    items = GetCodesByLookString(sFormat);
                    break;
            }

            return items;
        }

        /// <summary>
        ///     根据Look字符串获取字典项目
        /// </summary>
        /// <param name="CodeString"></param>
        /// <returns></returns>
        public BmItemList GetCodesByLookString(string CodeString)
        {
            // Passes an empty CodeID, so all rows matching the look condition are returned.
            return GetCodesByLookString(CodeString, string.Empty);
        }

        public BmItemList GetCodesByLookString(string CodeString, string CodeID)
        {
            // The look string is table|id field|caption field with an optional fourth condition
            // part; fewer than three parts throws IndexOutOfRangeException.
            var CSS = CodeString.Split('|');
            var sTable = CSS[0];
            var sIDField = CSS[1];
            var sCaptionField = CSS[2];
            var sRelation = string.Empty;
            if (CSS.Length > 3) sRelation = CSS[3];
            // A condition that still contains both braces is dropped, so the lookup runs
            // unfiltered rather than being sent with braces in it.
            if (sRelation.Contains("{") && sRelation.Contains("}")) sRelation = string.Empty;
            // The condition and the user ID go through HrSqlFun.HandleParamSql, and its result is
            // used as the where condition.
            sRelation = HrSqlFun.HandleParamSql(sRelation, UserID.ToString());
            // isLook true keeps disabled rows in look lists.
            return GetCodesByLookString(sTable, sIDField, sCaptionField, sRelation, CodeID, true);
        }

        /// <summary>
        ///     根据表名、ID字段、Caption字段，其他条件和代码获取字典项目
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="IDField"></param>
        /// <param name="CaptionField"></param>
        /// <param name="Relation"></param>
        /// <param name="CodeID"></param>
        /// <returns>List</returns>
        public BmItemList GetCodesByLookString(string TableName, string IDField, string CaptionField,
            string Relation, string CodeID, bool isLook)
        {
            // conStr is filled once from THRDAL.GetConnectString2 when it is null, and it is what
            // the HrUserFun instances below receive.
            THRDAL thr = new THRDAL();
            if (conStr == null) conStr = THRDAL.GetConnectString2();

            string strSql;
            // Tables whose trimmed name starts with BM_ (any case) also return the three language
            // columns, defaulted to '' by isnull. The same check at the reader must match this
            // one, or those columns will not exist. E01 (an exact, case-sensitive compare) is
            // capped at 1000 rows without DISTINCT, and every other table gets DISTINCT.
            if (TableName.Trim().ToUpper().IndexOf("BM_") == 0)
                strSql = "select " + IDField + " as ID, " + CaptionField
                         + " as Caption,isnull(enus,'') enus,isnull(zhtw,'') zhtw,isnull(OtherLanguage,'') OtherLanguage from " +
                         TableName;
            else if (string.Compare(TableName, "E01") == 0)
                strSql = "select top 1000 " + IDField + " as ID, " + CaptionField
                                            + " as Caption from " + TableName;
            else
                strSql = "select DISTINCT " + IDField + " as ID, " + CaptionField
                                            + " as Caption from " + TableName;

            // Relation comes first and the code equality is joined to it with and. For example,
            // Relation " ENDMARK =2 ", CodeID "5" and IDField BM0000 give "... where  ENDMARK =2
            // and BM0000 ='5'".
            if ((Relation.Length > 0) || (CodeID.Length > 0))
            {
                if (Relation.Length > 0)
                {
                    strSql = strSql + " where " + Relation;
                    if (CodeID.Length > 0) strSql = strSql + " and " + IDField + " ='" + SqlQuote(CodeID) + "'";
                }
                else
                {
                    strSql = strSql + " where " + IDField + " ='" + SqlQuote(CodeID) + "'";
                }
            }

            var sQueryClauseDept = string.Empty;
            // For the department table with a user set, the visible set is the departments the
            // user may see plus all their ancestors up to root, so a tree built from the result
            // has no orphan nodes.
            if ((TableName.ToUpper() == "B01") && (UserID > 0))
            {
                DataSet SourceDataSet, OutputDataSet;
                // Without FPage, both the full B01 list (used for ancestor lookups) and the
                // permitted rows are queried directly.
                if (FPage == null)
                {
                    var deptSql = "select DEPT_CODE,CONTENT,PARENTCODE from B01";
                    var SourceAllDeptList = thr.ExecuteWithQuery(deptSql);
                    // Rows.Find needs a primary key, so DEPT_CODE is made the key on each table
                    // Find is called on.
                    SourceAllDeptList.Tables[0].PrimaryKey = new[] {SourceAllDeptList.Tables[0].Columns["DEPT_CODE"]};

                    var userFun = new HrUserFun(UserID, conStr);
                    deptSql = "select DEPT_CODE,CONTENT,PARENTCODE  from " + TableName + " where " +
                             userFun.GetDeptPermission();
                    SourceDataSet = thr.ExecuteWithQuery(deptSql);
                    SourceDataSet.Tables[0].PrimaryKey = new[] {SourceDataSet.Tables[0].Columns["DEPT_CODE"]};
                    // The output starts as a copy of the permitted rows, and missing ancestors are
                    // appended to it.
                    OutputDataSet = SourceDataSet.Copy();


                    for (int i = 0; i < SourceDataSet.Tables[0].Rows.Count; i++)
                    {
                        var ParentDeptCode = SourceDataSet.Tables[0].Rows[i]["PARENTCODE"].ToString();
                        OutputDataSet.Tables[0].PrimaryKey = new[] {OutputDataSet.Tables[0].Columns["DEPT_CODE"]};

                        if ((ParentDeptCode.ToLower() != "root") && (OutputDataSet.Tables[0].Rows.Find(ParentDeptCode) == null))
                            while ((ParentDeptCode.ToLower() != "root") &&
                                   (OutputDataSet.Tables[0].Rows.Find(ParentDeptCode) == null))
                            {
                                // Climbs from each row's parent. A parent not yet in the output is
                                // copied from the full list, then its own parent is checked,
                                // stopping at root (any case) or at a code already present. For
                                // example, permitted 0102 with parent 01, whose parent is root,
                                // adds 01 and stops. Every parent code other than root must exist
                                // in B01; otherwise Find returns null and the indexer throws
                                // NullReferenceException.
                                DataRow dr = OutputDataSet.Tables[0].NewRow();
                                dr["DEPT_CODE"] =
                                    SourceAllDeptList.Tables[0].Rows.Find(ParentDeptCode)["DEPT_CODE"].ToString();
                                dr["CONTENT"] = SourceAllDeptList.Tables[0].Rows.Find(ParentDeptCode)["CONTENT"]
                                    .ToString();
                                dr["PARENTCODE"] =
                                    SourceAllDeptList.Tables[0].Rows.Find(ParentDeptCode)["PARENTCODE"].ToString();
                                OutputDataSet.Tables[0].Rows.Add(dr);
                                ParentDeptCode = dr["PARENTCODE"].ToString();
                            }
                    }
                }
                else
                {
                    // With FPage set, departments come from HrShareData. DataSet.Copy makes a deep
                    // copy, so the filter and key set below do not change the DataSet that
                    // GetB01DataSet returned.
                    HrShareData dataObj = new HrShareData(FPage);
                    DataSet AllDeptList = dataObj.GetB01DataSet().Copy();

                    var userfun = new HrUserFun(UserID, conStr);

                    // rtnDataSet keeps the B01 schema but is emptied and then refilled with only
                    // the permitted rows.
                    DataSet rtnDataSet = AllDeptList.Copy();
                    var PrimaryDeptColumnList = new DataColumn[] {rtnDataSet.Tables[0].Columns["DEPT_CODE"]};
                    rtnDataSet.Tables[0].PrimaryKey = PrimaryDeptColumnList;
                    rtnDataSet.Tables[0].Rows.Clear();
                    // The permission expression is used here as a DataView RowFilter and in the
                    // other branch as a SQL where clause, so it has to be valid in both syntaxes.
                    AllDeptList.Tables[0].DefaultView.RowFilter = userfun.GetDeptPermission();
                    foreach (DataRowView dr in AllDeptList.Tables[0].DefaultView)
                    {
                        DataRow row = rtnDataSet.Tables[0].NewRow();
                        // The source columns are read as Dept_Code, Content and ParentCode.
                        // DataRow lookups by name fall back to a case-insensitive match, so these
                        // reach the upper-case columns.
                        row["DEPT_CODE"] = dr["Dept_Code"].ToString();
                        row["CONTENT"] = dr["Content"].ToString();
                        row["PARENTCODE"] = dr["ParentCode"].ToString();
                        rtnDataSet.Tables[0].Rows.Add(row);
                    }

                    // Clears the permission filter on the default view before the full list is
                    // used for parent lookups.
                    AllDeptList.Tables[0].DefaultView.RowFilter = "1=1";
                    var AllDeptListPrimaryDeptColumnList = new DataColumn[]
                    {
                        AllDeptList.Tables[0].Columns["DEPT_CODE"]
                    };
                    AllDeptList.Tables[0].PrimaryKey = AllDeptListPrimaryDeptColumnList;

                    var SourceDeptColumnList = new DataColumn[] {rtnDataSet.Tables[0].Columns["DEPT_CODE"]};
                    rtnDataSet.Tables[0].PrimaryKey = SourceDeptColumnList;

                    OutputDataSet = rtnDataSet.Copy();
                    var OutPutDeptColumnList = new DataColumn[] {OutputDataSet.Tables[0].Columns["DEPT_CODE"]};
                    OutputDataSet.Tables[0].PrimaryKey = OutPutDeptColumnList;

                    //添加父节点
                    for (int i = 0; i < rtnDataSet.Tables[0].Rows.Count; i++)
                    {
                        var ParentDeptCode = rtnDataSet.Tables[0].Rows[i]["PARENTCODE"].ToString();
                        var OutPutDeptColumnList1 = new DataColumn[] {OutputDataSet.Tables[0].Columns["DEPT_CODE"]};
                        OutputDataSet.Tables[0].PrimaryKey = OutPutDeptColumnList1;


                        // Same upward walk as in the other branch, taking missing ancestors from
                        // the full department copy.
                        while ((ParentDeptCode.ToLower() != "root") &&
                               (OutputDataSet.Tables[0].Rows.Find(ParentDeptCode) == null))
                        {
                            DataRow dr = OutputDataSet.Tables[0].NewRow();
                            dr["DEPT_CODE"] = AllDeptList.Tables[0].Rows.Find(ParentDeptCode)["DEPT_CODE"].ToString();
                            dr["CONTENT"] = AllDeptList.Tables[0].Rows.Find(ParentDeptCode)["CONTENT"].ToString();
                            dr["PARENTCODE"] =
                                AllDeptList.Tables[0].Rows.Find(ParentDeptCode)["PARENTCODE"].ToString();
                            OutputDataSet.Tables[0].Rows.Add(dr);
                            ParentDeptCode = dr["PARENTCODE"].ToString();
                        }
                    }
                }


                // Joins every output DEPT_CODE into a quoted, comma-separated list, for example
                // '01','0102'.
                for (int i = 0; i < OutputDataSet.Tables[0].Rows.Count; i++)
                {
                    if (i == 0)
                        sQueryClauseDept = "'" + OutputDataSet.Tables[0].Rows[i]["DEPT_CODE"] + "'";
                    else
                        sQueryClauseDept = sQueryClauseDept + ",'" + OutputDataSet.Tables[0].Rows[i]["DEPT_CODE"] + "'";
                }

                // An empty set becomes '' so the IN list is still valid SQL.
                if (sQueryClauseDept.Trim() == "") sQueryClauseDept = "''";
                // With no where clause yet, the query is skipped and the items are built straight
                // from the department set, sorted by DEPT_CODE. CONTENT becomes the caption
                // whatever IDField and CaptionField name, and there are no language fields and no
                // Disable filter. With a where clause present, the department list is added as one
                // more condition instead.
                if (strSql.ToUpper().IndexOf(" WHERE ") <= 0)
                {
                    var retc = new BmItemList();
                    var dv = OutputDataSet.Tables[0].DefaultView;
                    dv.Sort = "DEPT_CODE";
                    for (var i = 0; i < dv.Count; i++)
                    {
                        BmItemStruct rec = default(BmItemStruct);
                        rec.CodeID = dv[i]["DEPT_CODE"].ToString();
                        rec.CodeCaption = dv[i]["CONTENT"].ToString();
                        retc.Add(rec);
                    }

                    return retc;
                }
                else
                {
                    strSql = strSql + " and dept_Code in (" + sQueryClauseDept + ")";
                }
            }

            // For the employee table, the user's row filter from GetTableFilterSql plus deleted=0
            // is appended as one parenthesized condition.
            if ((TableName.ToUpper() == "A01") && (UserID > 0))
            {
                var userfun = new HrUserFun(UserID, conStr);
                var sQueryClauseEmployee = userfun.GetTableFilterSql("A01");
                sQueryClauseEmployee = sQueryClauseEmployee + " and (deleted=0)";
                if (sQueryClauseEmployee.Trim() != "")
                    if (strSql.ToUpper().IndexOf(" WHERE ") > 0)
                        strSql = strSql + " and  (" + sQueryClauseEmployee + ")";
                    else
                        strSql = strSql + " where  (" + sQueryClauseEmployee + ")";
            }

            // For BM_KK, the employee permission clause is reused with its A0191 column renamed to
            // BM0000. An empty clause becomes 1=2, so the user sees no rows.
            if ((TableName.ToUpper() == "BM_KK") && (UserID > 0))
            {
                var userfun = new HrUserFun(UserID, conStr);
                var sQueryClauseEmployee = userfun.GetEmployeePermission().Replace("A0191", "BM0000");
                if (sQueryClauseEmployee.Trim() == "") sQueryClauseEmployee = "1=2";
                if (strSql.ToUpper().IndexOf(" WHERE ") > 0)
                    strSql = strSql + " and " + sQueryClauseEmployee;
                else
                    strSql = strSql + " where " + sQueryClauseEmployee;
            }

            string sDisableFieldSql;
            // Checks whether the table has a Disable column, via information_schema on MySQL and
            // syscolumns otherwise; a non-null scalar means the column exists.
            if (THRDAL.DBType == DBType.MySql)
                sDisableFieldSql =
                    $"SELECT 1 FROM information_schema.`COLUMNS` WHERE Table_Schema = DATABASE() AND Table_Name = '{SqlQuote(TableName)}' AND Column_Name = 'Disable'; ";
            else
                sDisableFieldSql = "Select Name From Syscolumns Where Id=Object_Id('" + SqlQuote(TableName) +
                                   "') And Name='Disable'";

            // Only code lists (isLook false) drop rows whose Disable is set; a null Disable counts
            // as enabled.
            if (thr.ExecuteScalar(sDisableFieldSql) != null && !isLook)
            {
                if (strSql.ToUpper().IndexOf(" WHERE ") > 0)
                    strSql += " and ISNULL(Disable,0)=0 ";
                else
                    strSql += " where ISNULL(Disable,0)=0 ";
            }

            // Each row becomes a BmItemStruct holding ID and Caption. Language fields are read
            // only for BM_ tables, matching the select built above.
            var rc = new BmItemList();
            var reader = thr.ExecuteReader(strSql);
            while (reader.Read())
            {
                BmItemStruct rec = default(BmItemStruct);
                rec.CodeID = reader["ID"].ToString();
                rec.CodeCaption = reader["Caption"].ToString();
                if (TableName.Trim().ToUpper().IndexOf("BM_") == 0)
                {
                    rec.EnUs = reader["enus"].ToString();
                    rec.ZhTw = reader["zhtw"].ToString();
                    rec.OtherLanguage = reader["OtherLanguage"].ToString();
                }

                rc.Add(rec);
            }

            // The reader and the connection are both closed before the fully read list is
            // returned.
            reader.Close();
            thr.Close();
            return rc;
        }

        /// <summary>
        ///     获取字段列表
        /// </summary>
        /// <returns></returns>
        public HrFieldList GetFieldList()
        {
            // Uses this instance's TableName and UserID.
            return GetFieldList(TableName, UserID);
        }

        public HrFieldList GetFieldList(string TableName, int UserID)
        {
            // The dictionary source follows FPage, the same switch used for the department lookup.
            var CompxDictionary = FPage == null ? new HrDictionary() : new HrDictionary(FPage);

            var FieldList = CompxDictionary.GetDbFieldList(TableName, UserID);
            var HrUserFun = new HrUserFun(UserID);
            // false selects the non-ESS permission check. Its return value is not used, so the
            // check reaches the result only through changes it makes to FieldList.
            HrUserFun.CheckFieldPermission(FieldList, TableName, string.Empty, false);
            var FullFieldList = new HrFieldList();

            // Each permitted HrDBField is copied member by member into a new HrField, MultiSel
            // included.
            foreach (HrDBField DBField in FieldList)
            {
                var field = new HrField
                {
                    ColumnID = DBField.ColumnID,
                    DisplayLabel = DBField.DisplayLabel,
                    ColVisible = DBField.ColVisible,
                    ColType = DBField.ColType,
                    EditFormat = DBField.EditFormat,
                    ColRight = DBField.ColRight,
                    ColName = DBField.ColName,
                    TableName = DBField.TableName,
                    ColNull = DBField.ColNull,
                    ColProperty = DBField.ColProperty,
                    DisplayWidth = DBField.DisplayWidth,
                    ColDefault = DBField.ColDefault,
                    ColWidth = DBField.ColWidth,
                    EnUs = DBField.EnUs,
                    ZhTw = DBField.ZhTw,
                    OtherLanguage = DBField.OtherLanguage,
                    PopupWindow = DBField.PopupWindow,
                    ColSaveChanged = DBField.ColSaveChanged,
                    ColTag = DBField.ColTag,
                    MultiSel = DBField.MultiSel
                };
                FullFieldList.Add(field);
            }

            return FullFieldList;
        }

        /// <summary>
        /// Same as GetFieldList, except that CheckFieldPermission receives true and MultiSel is not
        /// copied, so it keeps its default on the returned fields.
        /// </summary>
        public HrFieldList GetFieldListEss(string TableName, int UserID)
        {
            var CompxDictionary = FPage == null ? new HrDictionary() : new HrDictionary(FPage);

            var FieldList = CompxDictionary.GetDbFieldList(TableName, UserID);
            var HrUserFun = new HrUserFun(UserID);
            HrUserFun.CheckFieldPermission(FieldList, TableName, string.Empty, true);
            var FullFieldList = new HrFieldList();

            foreach (HrDBField DBField in FieldList)
            {
                var field = new HrField
                {
                    ColumnID = DBField.ColumnID,
                    DisplayLabel = DBField.DisplayLabel,
                    ColVisible = DBField.ColVisible,
                    ColType = DBField.ColType,
                    EditFormat = DBField.EditFormat,
                    ColRight = DBField.ColRight,
                    ColName = DBField.ColName,
                    TableName = DBField.TableName,
                    ColNull = DBField.ColNull,
                    ColProperty = DBField.ColProperty,
                    DisplayWidth = DBField.DisplayWidth,
                    ColDefault = DBField.ColDefault,
                    ColWidth = DBField.ColWidth,
                    EnUs = DBField.EnUs,
                    ZhTw = DBField.ZhTw,
                    OtherLanguage = DBField.OtherLanguage,
                    PopupWindow = DBField.PopupWindow,
                    ColSaveChanged = DBField.ColSaveChanged,
                    ColTag = DBField.ColTag
                };

                FullFieldList.Add(field);
            }

            return FullFieldList;
        }

        /// <summary>
        ///     根据字段ID集合获取字段列表
        /// </summary>
        /// <param name="IDList"></param>
        /// <returns></returns>
        public HrFieldList GetFieldListByIds(string IDList)
        {
            // The IDs pass through ToIdList, so a non-numeric entry throws before any SQL runs.
            return GetFieldListBySql(" ColumnID in (" + ToIdList(IDList) + ")");
        }

        /// <summary>
        ///     通过表达式获取
        /// </summary>
        private HrFieldList GetFieldListBySql(string ConExp)
        {
            // ConExp is appended as the whole where condition. Only six HrField members are
            // filled; the rest keep their defaults.
            var strSql =
                " SELECT ColumnID, TableName, ColName, ColType, DisplayLabel, EditFormat FROM WebColumns where " + ConExp;
            var thr = new THRDAL();
            var reader = thr.ExecuteReader(strSql);
            var Fields = new HrFieldList();

            while (reader.Read())
            {
                var field = new HrField
                {
                    ColumnID = (int) reader["ColumnID"],
                    DisplayLabel = reader["DisplayLabel"].ToString(),
                    TableName = reader["TableName"].ToString(),
                    ColName = reader["ColName"].ToString(),
                    ColType = reader["ColType"].ToString(),
                    EditFormat = reader["EditFormat"].ToString()
                };
                Fields.Add(field);
            }

            reader.Close();
            thr.Close();
            return Fields;
        }

        /// <summary>
        ///     根据表ID集合跟主表名获取表名集合
        /// </summary>
        /// <param name="PrimaryTable"></param>
        /// <param name="ColumnIDList"></param>
        /// <returns></returns>
        public HrTableList GetForeignTablesByIds(string PrimaryTable, string ColumnIDList)
        {
            var Tables = new HrTableList();
            // An empty ID list returns an empty list without touching the database.
            if (ColumnIDList.Length > 0)
            {
                // Finds the distinct tables that own the given columns, leaving out the primary
                // table by NOT LIKE, so wildcards in its name leave out more tables.
                var strSql = " SELECT distinct TableName from WebColumns where ColumnID in (" + ToIdList(ColumnIDList) +
                             ") and TableName not like '" + SqlQuote(PrimaryTable) + "' ";
                var thr = new THRDAL();
                var reader = thr.ExecuteReader(strSql);
                while (reader.Read())
                {
                    // Only TableName is set on each returned HrTable.
                    var _table = new HrTable {TableName = reader["TableName"].ToString()};
                    Tables.Add(_table);
                }

                reader.Close();
                thr.Close();
            }

            return Tables;
        }

        /// <summary>
        ///     按子系统获取表
        /// </summary>
        /// <returns></returns>

        public HrTableList GetTablesAcesseByModuleId(string ModuleId)
        {
            // acessModule is a flag string in which the character at position ModuleId+1 marks
            // access, since SQL substring is 1-based: ModuleId "0" tests the first character and
            // "3" the fourth. Hidden tables and type 1 tables are left out, and a non-numeric
            // ModuleId throws FormatException.
            var strExp = new StringBuilder(" TableVisible <> 0 and tabletypeid <>1");
            strExp.AppendFormat(" and substring(acessModule,{0} ,1 ) ='1' ", int.Parse(ModuleId) + 1);

            return GetTablesBySqlExp(strExp.ToString());
        }

        /// <summary>
        ///     按子系统获取表
        /// </summary>
        /// <returns></returns>

        public HrTableList GetTablesByAcessModule(string ModuleId)
        {
            // Same as GetTablesAcesseByModuleId, but tables with a null ModuleId are also
            // excluded.
            var strExp = new StringBuilder(" TableVisible <> 0 and tabletypeid <>1");
            strExp.AppendFormat(" and substring(acessModule,{0} ,1 ) ='1' and ModuleId is not null ",
                int.Parse(ModuleId) + 1);

            return GetTablesBySqlExp(strExp.ToString());
        }

        /// <summary>
        ///     根据字段ID列表获取表集合
        /// </summary>
        public HrTableList GetTablesByIds(string IDList)
        {
            // Selects the tables that own any of the given column IDs.
            return GetTablesBySqlExp("  TableName in (select TableName from Webcolumns where columnid in  (" + ToIdList(IDList) +
                                     "))");
        }

        /// <summary>
        ///     根据表名列表获取表列表
        /// </summary>
        public HrTableList GetTablesByTableNames(string TableList)
        {
            // Turns a comma list into quoted literals, so "A01,B01" becomes 'A01','B01'. Spaces
            // after commas stay inside the quotes.
            TableList = SqlQuote(TableList);
            TableList = TableList.Replace(",", "','");
            TableList = "'" + TableList + "'";
            return GetTablesBySqlExp(" TableName in (" + TableList + ")");
        }

        /// <summary>
        ///     通过表达式获取列表
        /// </summary>
        private HrTableList GetTablesBySqlExp(string SqlExp)
        {
            // Option 1 treats SqlExp as a where condition on WebTables.
            return GetTablesBySqlExp(SqlExp, 1);
        }

        public HrTableList GetTablesBySqlExp(string SqlExp, int Option)
        {
            //			Option:1-标准
            //				   2-自定义


            string strSql;
            // Option 1 wraps SqlExp as the where condition and orders by moduleid and tableorder.
            // Any other value runs SqlExp as a complete statement, which must return TableName,
            // TableLabel, enus, zhtw and OtherLanguage or reading fails.
            if (Option == 1)
                strSql =
                    " select TableName,TableLabel,isnull(enus,'') enus,isnull(zhtw,'') zhtw,isnull(OtherLanguage,'') OtherLanguage from WebTables where " +
                    SqlExp + " order by moduleid,tableorder ";
            else
                strSql = SqlExp;

            var Tables = new HrTableList();
            var thr = new THRDAL();
            var reader = thr.ExecuteReader(strSql);
            while (reader.Read())
            {
                var viewTable = new HrTable();
                viewTable.TableName = reader["TableName"].ToString();
                viewTable.TableLabel = reader["TableLabel"].ToString();
                viewTable.EnUs = reader["enus"].ToString();
                viewTable.ZhTw = reader["zhtw"].ToString();
                viewTable.OtherLanguage = reader["OtherLanguage"].ToString();
                Tables.Add(viewTable);
            }

            reader.Close();
            thr.Close();
            return Tables;
        }

        /// <summary>
        ///     按模块获取转换表列表
        /// </summary>
        public HrTableList GetTablesTransByModuleId(string ModuleId)
        {
            // Matches tables whose type belongs to the module (compared with LIKE) and has
            // TransFlag 1.
            var strExp = new StringBuilder();
            strExp.AppendFormat(
                "  TableTypeID in (select TableTypeID from WebTableType where ModuleId like '{0}' and TransFlag =1 )",
                SqlQuote(ModuleId));

            return GetTablesBySqlExp(strExp.ToString());
        }

        private static string SqlQuote(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal; null is passed through
            // unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string ToIdList(string idList)
        {
            // Each entry is trimmed and round-tripped through int.Parse, so " 3, 12" becomes
            // "3,12". An empty string splits into one empty entry and throws FormatException, as
            // does any non-integer entry.
            var ids = idList.Split(',');
            for (var i = 0; i < ids.Length; i++) ids[i] = int.Parse(ids[i].Trim()).ToString();
            return string.Join(",", ids);
        }

        /// <summary>
        /// Connection string handed to HrUserFun; GetCodesByLookString fills it from THRDAL when it
        /// is null.
        /// </summary>
        public string conStr { get; set; }

        private int _iUserID;

        /// <summary>
        /// A value of 0 or below turns off the B01, A01 and BM_KK row filters in
        /// GetCodesByLookString.
        /// </summary>
        public int UserID
        {
            get { return _iUserID; }
            set { _iUserID = value; }
        }
    }
}
