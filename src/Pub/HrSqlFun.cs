/*
 * Scans SQL text with regular expressions. The constructor collects the table names and aliases
 * that follow FROM and JOIN, keeping Tables and TableAllias in step. HandleParamSql replaces
 * $-prefixed user parameters with the user id, or with quoted values from that user's A01 row,
 * which it loads through THRDAL at most once per call.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using MyHRDAL;

namespace TelleLia.Pub
{
    /// <summary>
    /// SQL语句辅助：替换当前用户的系统参数，解密函数包装，取语句涉及的表及别名
    /// </summary>
    public class HrSqlFun
    {
        /// <summary>语句中涉及的表（FROM、JOIN之后）</summary>
        public ArrayList Tables = new ArrayList();
        /// <summary>与Tables一一对应的别名，无别名为""</summary>
        public ArrayList TableAllias = new ArrayList();

        /// <summary>
        /// Keywords that can follow a table name in alias position. When one is captured there, it
        /// is not an alias and it ends the table list.
        /// </summary>
        private static readonly Regex NotAlias = new Regex(@"^(where|group|order|having|union|inner|left|right|full|cross|outer|join|on|with)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// 分析语句，取出FROM、JOIN之后的表名及别名（子查询本身不算表，其中的表另行取出）
        /// </summary>
        public HrSqlFun(string sql)
        {
            // A FROM reads a comma-separated list of tables; a JOIN reads one table. Subqueries in
            // parentheses, nested up to three levels by the pattern, are skipped, and their inner
            // FROMs are found by this same outer scan. For example, "from A01 a, B02 where" gives
            // Tables A01 and B02 with aliases a and "".
            foreach (Match m in Regex.Matches(sql, @"\b(from|join)\s", RegexOptions.IgnoreCase))
            {
                int i = m.Index + m.Length;
                bool isFrom = m.Groups[1].Value.ToLower() == "from";
                while (true)
                {
                    Match t = Regex.Match(sql.Substring(i), @"^\s*(\((?:[^()]|\((?:[^()]|\([^()]*\))*\))*\)|[^\s,()]+)(?:\s+as)?(?:\s+(\w+))?\s*(,?)", RegexOptions.IgnoreCase);
                    if (!t.Success) break;
                    string alias = t.Groups[2].Value;
                    bool aliasIsWord = alias.Length > 0 && NotAlias.IsMatch(alias);
                    if (!t.Groups[1].Value.StartsWith("("))
                    {
                        Tables.Add(t.Groups[1].Value);
                        TableAllias.Add(aliasIsWord ? string.Empty : alias);
                    }
                    if (!isFrom || aliasIsWord || t.Groups[3].Value != ",") break;
                    i += t.Length;
                }
            }
        }

        /// <summary>
        /// 把加密列的表达式包在数据库解密函数dbo.d()中
        /// </summary>
        public static string WrapTextInDFun(string expr)
        {
            return "dbo.d(" + expr + ")";
        }

        /// <summary>
        /// 替换语句中当前用户的系统参数（以$开头，不区分大小写）：$UserID、$A0188为用户的A0188；
        /// $A0190(工号)、$A0101(姓名)、$A0191(人员类别)、$Dept_Code(部门)取自该用户的A01记录，无记录时为''。
        /// 以:开头的报表参数原样保留，由报表参数替换（ReportClassBase.HandleParamSql）。
        /// </summary>
        public static string HandleParamSql(string sql, string userId)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            DataRow a01 = null;
            bool read = false;
            // The lookbehind ignores names preceded by a word character or $, and \b stops partial
            // names, so $A0188X is left unchanged.
            return Regex.Replace(sql, @"(?<![\w$])\$(UserID|A0188|A0190|A0101|A0191|Dept_Code)\b", m =>
            {
                string name = m.Groups[1].Value.ToUpper();
                // The user id is inserted unquoted, exactly as given.
                if (name == "USERID" || name == "A0188") return userId;
                // The A01 row is read on the first other parameter and then reused. A missing row
                // or a failed query leaves a01 null, so each such parameter becomes ''. Quotes in
                // values are doubled, so O'Neil is inserted as 'O''Neil'.
                if (!read)
                {
                    read = true;
                    THRCommand cmd = new THRCommand("select A0190,A0101,A0191,Dept_Code from A01 where A0188=@A0188");
                    cmd.Parameters.AddWithValue("@A0188", userId);
                    DataSet ds = new THRDAL().ExecuteWithQuery(cmd);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) a01 = ds.Tables[0].Rows[0];
                }
                return "'" + (a01 == null ? string.Empty : a01[name].ToString().Replace("'", "''")) + "'";
            }, RegexOptions.IgnoreCase);
        }
    }
}
