/*
 * Converts between report definitions and their tagged-string form. String2RptFile reads each
 * known item with a non-greedy regex and converts it to the ReportFile field's type; a field keeps
 * its default when its item is absent or can't be parsed. String2Filter and FilterInfo2Str turn
 * one filter into and from a semicolon-separated string. Item does the tag lookup and ToInt the
 * lenient integer conversion.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TelleLia.Rpt
{
    /// <summary>
    /// 报表定义与字符串之间的转换（WebReports.Rpt_Other、过滤器树）。
    /// 代码中没有写 Rpt_Other 的一方，其格式按 SqlParams 的写法取：每项写成 &lt;项名&gt;值&lt;/项名&gt;，
    /// 项名即 ReportFile 的字段名；SqlParams 用 ThirdReportClass.GetSqlPamasFrom 的格式，
    /// ColCondition/RowCondition 用过滤器树字符串（FilterStruct.TransToTreeString），
    /// GroupItems 为若干 &lt;GROUP&gt;FieldName;Grade;IsDept&lt;/GROUP&gt;。缺少的项保持 ReportFile() 的默认值。
    /// </summary>
    public static class ReportFun
    {
        public static ReportFile String2RptFile(string rptOther)
        {
            ReportFile rpt = new ReportFile();
            // Null or empty input returns a default ReportFile instead of throwing.
            if (string.IsNullOrEmpty(rptOther))
                return rpt;
            string s;
            // Numeric items go through ToInt, so a non-numeric value becomes 0, which for enums
            // means the enum value 0.
            if ((s = Item(rptOther, "RptType")) != null) rpt.RptType = (ReportCategoryEnum)ToInt(s);
            if ((s = Item(rptOther, "PageType")) != null) rpt.PageType = (PageModeEnum)ToInt(s);
            if ((s = Item(rptOther, "MaxRow")) != null) rpt.MaxRow = ToInt(s);
            if ((s = Item(rptOther, "RptClass")) != null) rpt.RptClass = s;
            if ((s = Item(rptOther, "RptVisible")) != null) rpt.RptVisible = ToInt(s);
            if ((s = Item(rptOther, "RptRight")) != null) rpt.RptRight = ToInt(s);
            if ((s = Item(rptOther, "CrtUser")) != null) rpt.CrtUser = s;
            if ((s = Item(rptOther, "ModUser")) != null) rpt.ModUser = s;
            DateTime d;
            // Dates are parsed with the invariant culture; a value that fails to parse leaves the
            // default time.
            if ((s = Item(rptOther, "CrtTime")) != null && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) rpt.CrtTime = d;
            if ((s = Item(rptOther, "ModTime")) != null && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) rpt.ModTime = d;
            decimal m;
            if ((s = Item(rptOther, "ValidLife")) != null && decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out m)) rpt.ValidLife = m;
            if ((s = Item(rptOther, "MainSql")) != null) rpt.MainSql = s;
            if ((s = Item(rptOther, "MainSql2")) != null) rpt.MainSql2 = s;
            if ((s = Item(rptOther, "ColCondition")) != null) FilterStruct.TransToFilterStruct(ref rpt.ColCondition, ref s);
            if ((s = Item(rptOther, "RowCondition")) != null) FilterStruct.TransToFilterStruct(ref rpt.RowCondition, ref s);
            if ((s = Item(rptOther, "SqlParams")) != null) rpt.SqlParams = ThirdReportClass.GetSqlPamasFrom(s);
            if ((s = Item(rptOther, "GroupItems")) != null)
            {
                // GROUP tags are searched only inside the GroupItems value. If that item is
                // present but holds no GROUP tags, an empty array replaces the default.
                MatchCollection groups = Regex.Matches(s, "<GROUP>(.*?)</GROUP>", RegexOptions.Singleline);
                GroupStruct[] items = new GroupStruct[groups.Count];
                for (int i = 0; i < groups.Count; i++)
                {
                    // Example: "DeptCode;2;1" gives FieldName DeptCode, Grade 2, IsDept true;
                    // "Name" alone sets only FieldName; a non-numeric grade becomes 0.
                    string[] p = groups[i].Groups[1].Value.Split(';');
                    items[i] = new GroupStruct();
                    items[i].FieldName = p[0];
                    if (p.Length > 1) items[i].Grade = ToInt(p[1]);
                    if (p.Length > 2) items[i].IsDept = p[2] == "1" || string.Equals(p[2], "true", StringComparison.OrdinalIgnoreCase);
                }
                rpt.GroupItems = items;
            }
            return rpt;
        }

        /// <summary>
        /// 一个过滤器的字符串：FilterName;FilterType;Content;Grade; （FilterStruct 的字段顺序）
        /// </summary>
        public static FilterStruct String2Filter(string strFilter)
        {
            // Fields are taken by position, and missing parts keep their defaults. The trailing
            // ';' written by FilterInfo2Str yields an empty fifth part, which is ignored.
            // Round-tripping needs FilterName and Content without ';'.
            FilterStruct filter = new FilterStruct();
            string[] p = strFilter.Split(';');
            filter.FilterName = p[0];
            if (p.Length > 1) filter.FilterType = ToInt(p[1]);
            if (p.Length > 2) filter.Content = p[2];
            if (p.Length > 3) filter.Grade = ToInt(p[3]);
            return filter;
        }

        public static string FilterInfo2Str(FilterStruct filter)
        {
            // Writes the fields in the order String2Filter reads them: name A, type 1, content x,
            // grade 2 gives "A;1;x;2;".
            return filter.FilterName + ";" + filter.FilterType + ";" + filter.Content + ";" + filter.Grade + ";";
        }

        private static string Item(string text, string name)
        {
            // Returns the inner text of the first occurrence, even across line breaks, or null
            // when the tag pair is absent. Null, not empty, is what tells callers to keep the
            // default.
            Match m = Regex.Match(text, "<" + name + ">(.*?)</" + name + ">", RegexOptions.Singleline);
            return m.Success ? m.Groups[1].Value : null;
        }

        private static int ToInt(string s)
        {
            int i;
            // Surrounding whitespace is trimmed; anything int.TryParse rejects, including
            // overflow, yields 0.
            return int.TryParse(s.Trim(), out i) ? i : 0;
        }
    }
}
