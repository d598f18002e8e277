/*
 * Base for report classes that prepares SQL before it runs. HandleParamSql first expands
 * brace-wrapped multi-select blocks and lets HrSqlFun handle its expressions. It then replaces
 * each :name token with a value passed in by the caller or, failing that, with the same-named
 * column of the current DataView row. HandleSqlAddTableFilter adds each involved table's
 * permission condition for the user set at construction, merging it with any existing WHERE.
 * Caught errors go to the report log.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using MyHRDAL;
using TelleLia.Pub;
using TelleLia.HrLog;
using System.Collections.Generic;
using System.Text;



namespace TelleLia.Rpt
{


    [Serializable]
    public class ReportClassBase
    {
        protected readonly ArrayList listCodeData;
        protected readonly ArrayList listCodeTables;
        public ArrayList CurrentParams;
        /// <summary>
        /// Row index into dsMain used whenever a parameter takes its value from a column.
        /// </summary>
        public int CurrentMark;

        public int DefaultCols = 50;
        public int DefaultRows = 10;

        public PageModeEnum Pagination = PageModeEnum.PnFixRow;
        public int MaxRowsOfPage = 40;

        /// <summary>
        /// Zero, left by the parameterless constructor, and -99 both skip the permission filter in
        /// HandleSqlAddTableFilter.
        /// </summary>
        protected readonly int UserId;
        protected readonly string GlobalLanguage = "zh-cn";

        /// <summary>
        /// Ten-slot arrays that every constructor allocates again.
        /// </summary>
        public int[] GroupMark = new int[10];
        public int[] GroupRows = new int[10];
        public int[] GroupIndex = new int[10];
        public ArrayList sltAutoFields = new ArrayList();
        public ArrayList sltValues = new ArrayList();
        public ReportClassBase()
        {
            this.GroupMark = new int[10];
            this.GroupRows = new int[10];
            this.GroupIndex = new int[10];
            this.sltAutoFields = new ArrayList();
            this.sltValues = new ArrayList();
            this.CurrentParams = new ArrayList();
            this.listCodeTables = new ArrayList();
            this.listCodeData = new ArrayList();
            
        }
        public ReportClassBase(int userId)
        {
            this.GroupMark = new int[10];
            this.GroupRows = new int[10];
            this.GroupIndex = new int[10];
            this.sltAutoFields = new ArrayList();
            this.sltValues = new ArrayList();
            this.CurrentParams = new ArrayList();
            this.listCodeTables = new ArrayList();
            this.listCodeData = new ArrayList();
            this.UserId = userId;
            
        }
		/// <summary>
		/// Also sets GlobalLanguage, which otherwise stays zh-cn.
		/// </summary>
		public ReportClassBase(int userId,string language)
        {
            this.GroupMark = new int[10];
            this.GroupRows = new int[10];
            this.GroupIndex = new int[10];
            this.sltAutoFields = new ArrayList();
            this.sltValues = new ArrayList();
            this.CurrentParams = new ArrayList();
            this.listCodeTables = new ArrayList();
            this.listCodeData = new ArrayList();
            this.UserId = userId;
			GlobalLanguage=language;
        }
        #region handle Parem Sql

        //返回替换参数后的SQL语句
        //AParams:参数列表
        //dsMain：数据集
        // 扩展参数的功能，能够将数组型的参数转化为n个单参数
        public bool HandleParamSql(ref string SQL, SqlPama[] AParams, DataView dsMain)
        {
			string userId=this.UserId.ToString();
            return HandleParamSql(ref SQL, AParams, dsMain, userId);
        }
        /// <summary>
        /// Always returns true; when a lookup throws, the error is logged and the token is left as
        /// written.
        /// </summary>
        public bool HandleParamSql(ref string SQL, SqlPama[] AParams, DataView dsMain, string userId)
        {
			//先替换$开头的表达式，否则下面的函数搜索参数时会把$IF(S.JSON.SP_GROUP_PERSON_INFO(:IP_OID)).CODE认为是参数
			//一定要先处理这些
			//===========================================================
			//可能存在多选参数
            HandleMultiSelParamSql(ref SQL, AParams, dsMain);
			string sqlTmp = HrSqlFun.HandleParamSql(SQL,userId);
			SQL = string.Empty;//再重新构造后改为真正的SQL语句;
			//===========================================================

            int i = sqlTmp.IndexOf(":");
            // Each colon starts a name running to the next space, comma, bracket, arithmetic or
            // comparison sign, semicolon, tab or line break. Example: "A0100=:EMPID and x" gives
            // EMPID; the text before the colon moves to SQL followed by the value.
            while (i >= 0)
            {
                int iEnd = i + 1;
                while (iEnd < sqlTmp.Length)
                {
                    char c = sqlTmp[iEnd];
                    if (c == ' ' || c == ',' || c == ')' || c == '(' || c == '*' || c == '/' || c == '+' || c == '-' || c == '<' || c == '>' || c == '=' || c == ';' || c == '\n' || c == '\r' || c == '\t')
                    {
                        break;
                    }
                    iEnd++;
                }
                string param_name = sqlTmp.Substring(i + 1, iEnd - i - 1);
                string param_value = ":" + param_name;
                try
                {
                    // 动态参数优先取窗口传入的参数值
                    param_value = GetParamValue(AParams, param_name);
                    // 如果参数还没赋值（动态参数）就直接取参数对应的列数据
					//参数名称与数据集列名是相同的,该参数值可能有问题
                    if (param_value == (":" + param_name))
                    { 
						//是参数，并且列名中含有该参数，才需要执行下面的语句
						if(dsMain != null && dsMain.Table.Columns.Contains(param_name))
						{
							// Char, String and DateTime values are quoted with inner single quotes
							// doubled; other types go in as plain text.
							if ((dsMain.Table.Columns[param_name].DataType == typeof(System.Char)) || (dsMain.Table.Columns[param_name].DataType == typeof(System.String)) || (dsMain.Table.Columns[param_name].DataType == typeof(System.DateTime)))
							{
                                param_value = "'" + dsMain[this.CurrentMark][param_name].ToString().Trim().Replace("'", "''") + "'";
							}
							else
							{
                                param_value = dsMain[this.CurrentMark][param_name].ToString();
							}
						}
                    }
                }
                catch (Exception e)
                {
                    this.WriteLog(e);
                }
                SQL += sqlTmp.Substring(0, i) + param_value;
                // A name reaching the end leaves nothing to scan; otherwise scanning resumes at
                // the delimiter, which is kept.
                if (iEnd >= sqlTmp.Length)
                {
                    sqlTmp = string.Empty;
                    break;
                }
                sqlTmp = sqlTmp.Substring(iEnd, sqlTmp.Length - iEnd);
                i = sqlTmp.IndexOf(":");
            }
            // Appends the text after the last parameter, or the whole text when there was none.
            SQL += sqlTmp;
            return true;
        }



        // 处理可能存在的多选的语句
        private void HandleMultiSelParamSql(ref string SQL, SqlPama[] AParams, DataView dsMain)
        {
            string sql = SQL;
            // Blocks are matched lazily to the first closing brace, so they cannot nest. Inside a
            // block the parameter is the first colon token followed by a delimiter, the block's
            // own } counting as one.
            MatchCollection mMulitSels = System.Text.RegularExpressions.Regex.Matches(sql, "{.*?}"); // 多选是 {:xx}
            foreach (Match m in mMulitSels)
            {
                Match mParam = System.Text.RegularExpressions.Regex.Match(m.Value, @":.*?(?=[\s|(|)|\+|-|\*|/|,|>|<|=|{|}])");
                if (mParam.Success)
                {
                    string strParam = mParam.Value.Substring(1);
                    try
                    {
                        string param_value = GetParamValue(AParams, strParam);
                        // 如果参数就是字段取字段值
                        if (param_value == (":" + strParam) && dsMain != null)
                        {
                            // Unlike HandleParamSql, the column is not checked first; a name
                            // neither passed in nor a column throws, is logged and leaves that
                            // block unchanged.
                            if ((dsMain.Table.Columns[strParam].DataType == typeof(System.Char)) || (dsMain.Table.Columns[strParam].DataType == typeof(System.String)) || (dsMain.Table.Columns[strParam].DataType == typeof(System.DateTime)))
                            {
                                param_value = "'" + dsMain[this.CurrentMark][strParam].ToString().Trim().Replace("'", "''") + "'";
                            }
                            else
                            {
                                param_value = dsMain[this.CurrentMark][strParam].ToString();
                            }
                        }
                        // A comma in the value means several choices, and the block becomes an OR
                        // of copies, one per value. Example: {A0191 = :DEPT} with value '01,02'
                        // (quotes included) becomes ((A0191 = '01') or (A0191 = '02')). An
                        // unquoted 1,2 gives ((A0191 = 1) or (A0191 = 2)).
                        string[] ps = param_value.Split(',');
                        if (ps.Length > 1)
                        {
                            string subSql = m.Value.Substring(1, m.Value.Length - 2);
                            StringBuilder sb = new StringBuilder();
                            if (ps[0].StartsWith("'"))
                            {
                                ps[0] = ps[0].Substring(1);
                                ps[ps.Length - 1] = ps[ps.Length - 1].Remove(ps[ps.Length - 1].Length - 1);// 去掉首尾引号
                                foreach (string a in ps)
                                {
                                    if (sb.Length != 0) sb.Append(" or ");
                                    sb.Append("(").Append(subSql.Replace(mParam.Value, "'" + a + "'")).Append(")");
                                }
                            }
                            else
                            {
                                foreach (string a in ps)
                                {
                                    if (sb.Length != 0) sb.Append(" or ");
                                    sb.Append("(").Append(subSql.Replace(mParam.Value, a)).Append(")");
                                }
                            }
                            sql = sql.Replace(m.Value, "(" + sb + ")");
                        }
                        else
                        {
                            // A single value replaces the parameter and the braces are dropped.
                            // String.Replace changes every identical block at once.
                            string strNew = m.Value.Replace(mParam.Value, param_value);
                            sql = sql.Replace(m.Value, strNew.Substring(1, strNew.Length - 2));
                        }
                    }
                    catch (Exception e)
                    {
                        this.WriteLog(e);
                    }
                }
            }
            SQL = sql;
        }

        // 从前台传入的参数集合中取得对应的参数值， 如果取不到返回原始值 ，也就是": paramname"
        public string GetParamValue(SqlPama[] sqlParams, string paramName)
        {
            // An unmatched name returns ":name" unchanged, which callers compare against to detect
            // a missing value. An empty value becomes '' so the SQL still gets a literal.
            string strReturn = ":" + paramName;
            // Names compare case-sensitively and the first match wins; a null array throws in the
            // foreach.
            foreach (SqlPama a in sqlParams)
            {
                if (a.ParamName == paramName)
                {
                    strReturn = a.ParamValue;
                    if (strReturn.Length == 0)
                        return "''";
                    return  strReturn;
                }
            }
            return strReturn;

        }

        #endregion



        /// <summary>
        /// Tabs and line breaks become spaces so keyword searches padded with spaces find them. For
        /// other user ids, each table in sqlBuilder.Tables gets its condition from
        /// GetTableFilterSql, and the conditions are joined with and.
        /// </summary>
        public string HandleSqlAddTableFilter(string strSql, HrSqlFun sqlBuilder)
        {
            strSql = strSql.Replace("\n", " ").Replace("\r", " ").Replace("\t", " ");
            string strTmpSql = strSql.Trim();
            if (this.UserId != 0 && this.UserId != -99)
            {
                //得到当前语句涉及表的权限过滤语句。
                string tmpTable;
                string strTableAllsql;
                string strAddSql = string.Empty;

                ArrayList atab = sqlBuilder.Tables;
                ArrayList atabAllia = sqlBuilder.TableAllias;

                HrUserFun HrUserFunTmp = new HrUserFun(this.UserId, THRDAL.GetConnectString2());
                // 子集表中的所有记录都必须符合主表的用户权限过滤条件
                for (int i = 0; i < atab.Count; i++)
                {
                    tmpTable = atab[i].ToString().Trim().ToUpper();
					// B34 and tables starting with C70_ or C80_ get no condition.
					if(tmpTable=="B34" || tmpTable.StartsWith("C70_") || tmpTable.StartsWith("C80_"))
					{
						continue;
					}
                    strTableAllsql = HrUserFunTmp.GetTableFilterSql(atab[i].ToString(), string.Empty);
                    if (strTableAllsql.Length > 0 && strTableAllsql != "(1=1)")
                    {
                        // TableAllias is read at the same index as Tables, so the two lists must
                        // line up. The prefix replaced is the upper-cased table name; an empty or
                        // (1=1) condition is not rewritten but is still appended.
                        string strAlias = atabAllia[i].ToString();
                        if (strAlias.Length > 0)
                        {
                            strTableAllsql = strTableAllsql.Replace(tmpTable + ".", strAlias + ".");
                        }
                    }

                    if (strAddSql.Length == 0)
                        strAddSql = strTableAllsql;
                    else
                        strAddSql = strAddSql + " and " + strTableAllsql;
                }

                //在语句where之后增加条件
                if (strAddSql.Length > 0)
                {
                    strSql = this.GetstrSql(strTmpSql, strAddSql);
                }
            }
            return strSql;
        }

        /// <summary>
        /// Without a WHERE, a new clause goes before the first GROUP or ORDER or at the end:
        /// "select * from A01 order by c" with filter F becomes "select * from A01 where F  order
        /// by c".
        /// </summary>
        private string GetstrSql(string strSql, string tableFilter)
        {

            string strSqlTmp;//当前生成的语句
            string strRest;//需要保留的sql字段，一般在group，order等关键词之后
            string strTmpSql = strSql.Trim();
            strSqlTmp = strTmpSql.ToUpper();
            int iWhere = HrString.GetCauseIndex(strSqlTmp, " WHERE ");
            if (iWhere < 0)
            {
                iWhere = strSqlTmp.IndexOf(" GROUP ");
                if (iWhere < 0)
                    iWhere = strSqlTmp.IndexOf(" ORDER ");
                if (iWhere < 0)
                    iWhere = strSqlTmp.Length;

                string sTmp1 = strTmpSql.Substring(0, iWhere);
                strRest = strTmpSql.Substring(iWhere, strTmpSql.Length - iWhere);
                strSqlTmp = sTmp1 + " where " + tableFilter + " " + strRest;
            }
            else
            {
                // iWhere + 6 spans the leading space and WHERE. Example: "select * from A01 where
                // a=1 or b=2 order by c" becomes "select * from A01 where F and ( a=1 or b=2)
                // order by c".
                string sTmp1 = strTmpSql.Substring(0, iWhere + 6);
                strRest = strTmpSql.Remove(0, iWhere + 6);
                //报表自身的条件（到最外层的group、order为止）加括号，其中的or不越过权限条件
                string sRestUpper = strSqlTmp.Remove(0, iWhere + 6);
                int iEnd = HrString.GetCauseIndex(sRestUpper, " GROUP ");
                if (iEnd < 0)
                    iEnd = HrString.GetCauseIndex(sRestUpper, " ORDER ");
                if (iEnd < 0)
                    iEnd = strRest.Length;
                strSqlTmp = sTmp1 + " " + tableFilter + " and (" + strRest.Substring(0, iEnd) + ")" + strRest.Substring(iEnd);
            }
            return strSqlTmp;
        }

        /// <summary>
        /// Records only the exception message, under HrReportLog.
        /// </summary>
        protected void WriteLog(Exception ex)
        {
            HrLogClass.WriteLog(ex.Message, "HrReportLog");
        }
    }
}
