/*
 * Lets SQL written for SQL Server run on SQLite. Open creates a connection in WAL mode and
 * registers C# versions of the SQL Server functions the SQL calls. CreateCommand turns a
 * SqlCommand into a SqliteCommand by running its text through Translate and copying its
 * parameters. Translate masks the string literals, applies a fixed chain of regex rewrites, then
 * puts the literals back, so the rewrites see placeholders instead of the quoted text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace MyHRDAL
{
    /// <summary>
    /// SQLite 代替 SQL Server 时，让本库 SQL 中用到的 SQL Server 写法在 SQLite 上可用：
    /// 函数注册到连接上（isnull 是 SQLite 的关键字，改写为 ifnull），其余几种写法在执行前改写。只处理本库用到的写法。
    /// </summary>
    internal static class SqliteDialect
    {
        /// <summary>
        /// The lookbehind skips an N that ends a word or follows a quote, so only a standalone N
        /// prefix is removed.
        /// </summary>
        private static readonly Regex NString = new Regex(@"(?<![\w'])N'", RegexOptions.Compiled);
        private static readonly Regex Identity = new Regex(@"SCOPE_IDENTITY\(\)|@@IDENTITY", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex Dbo = new Regex(@"(?<![\w.])dbo\.", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // T-SQL 批中相邻语句可不加分号：在不以 ; 或 ( 结尾的文字后开始的 update/delete/insert 语句前补上分号
        private static readonly Regex Batch = new Regex(@"(?<=[^;\s(])(\s+)(?=(?:update\s+[\w.]+\s+set|delete\s+from|insert\s+into)\s)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex DateAdd = new Regex(@"\bdateadd\s*\(\s*(day|month|year)\s*,", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex DateDiff = new Regex(@"\bdatediff\s*\(\s*day\s*,", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // insert into t (列) (select ...)：去掉 select 外的括号；列名前的表名（H18.MaxValue）去掉
        private static readonly Regex InsertSelect = new Regex(@"(\binsert\s+into\s+[\w.]+\s*\([^()]*\)\s*)\((\s*select\b(?>[^()]+|\((?<d>)|\)(?<-d>))*(?(d)(?!)))\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex InsertColumn = new Regex(@"(?<=\binsert\s+into\s+[\w.]+\s*\([^()]*)\b\w+\.(?=\w)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex InsertInto = new Regex(@"\binsert\s+(?!into\b|or\b)(?=[A-Za-z_])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // delete 表 where …（省略 from）；紧挨字符串常量的 +（常量之外）是字符串相接，改为 ||
        private static readonly Regex DeleteFrom = new Regex(@"\bdelete\s+(?!from\b)(?=[\w.]+\s+where\b)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches a whole quoted placeholder with an optional trailing +, or a + just before a
        /// quote, so only a + next to a string becomes ||. Example: 'x' + name becomes 'x'|| name,
        /// while a + b stays arithmetic.
        /// </summary>
        private static readonly Regex PlusConcat = new Regex(@"'(?:[^']|'')*'(?:\s*\+)?|\+(?=\s*')", RegexOptions.Compiled);
        // update 的 set 子句中列前的目标表名（update T set T.Col=…）去掉
        private static readonly Regex SetColumns = new Regex(@"\b(update\s+(\w+)\s+set\s)(.*?)(?=\s(?:from|where)\s|;|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
        // 子查询中的 (select top n …)；substring(…)=1 比较数字时（SQL Server 隐式转换）改为与文本比较
        private static readonly Regex SubTop = new Regex(@"\(\s*select\s+top\s+(\d+)\s+([^()]*)\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex SubstringNumber = new Regex(@"(\bsubstring\s*\([^()]*\)\s*=\s*)(\d+)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // SQL Server 比较 substring(...) 与数字时把文字转成数字；SQLite 里文字总大于数字
        private static readonly Regex SubstringCompare = new Regex(@"\b(substring\([^()]*\))\s*([<>]=?)\s*(\d+)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // 日期部分：year(…)、month(…)、day(…) 注册为函数；DatePart(Hour, …) 的部分名改为字符串
        private static readonly Regex DatePart = new Regex(@"\bdatepart\s*\(\s*(\w+)\s*,", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // update T set … from A, T where …：SQLite 的 from 中不能再列出目标表，去掉它
        private static readonly Regex UpdateFrom = new Regex(@"\b(update\s+(\w+)\s+set\s(?:(?!\bwhere\b)[^();]|\((?:[^()]|\([^()]*\))*\))*?\s)from\s+([\w\s,]+?)(?=\s+where\b|\s*;|\s*$)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
        // delete from T from X, Y where …：改为按 rowid 删除子查询选出的行
        private static readonly Regex DeleteFromFrom = new Regex(@"\bdelete\s+from\s+(\w+)\s+from\s+([^;]*?)\s+where\s+([^;]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // IF NOT EXISTS (select …) BEGIN insert … values (…) END：改为 insert … select … where not exists (…)
        private static readonly Regex IfNotExistsInsert = new Regex(@"\bif\s+not\s+exists\s*(\((?>[^()]+|\((?<d>)|\)(?<-d>))*(?(d)(?!))\))\s*begin\s+(insert\s+into\s+[\w.]+\s*\([^()]*\))\s*values\s*\(((?>[^()]+|\((?<v>)|\)(?<-v>))*(?(v)(?!)))\)\s*;?\s*end\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // 联接提示 Inner Loop Join 等：SQLite 不认，去掉提示
        private static readonly Regex JoinHint = new Regex(@"\b(inner|left|right|full)(\s+outer)?\s+(?:loop|hash|merge|remote)\s+join\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // 字符串常量原样交给数据库：改写前换成占位符（序号的各位数写成私用区字符），改写后放回
        private static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'", RegexOptions.Compiled);
        private static readonly Regex Held = new Regex("'([\uE000-\uE009]+)'", RegexOptions.Compiled);
        /// <summary>
        /// Only a select at the very start of the text is rewritten. Example: select top 5 * from
        /// t; becomes select * from t limit 5, with the trailing semicolon dropped.
        /// </summary>
        private static readonly Regex Top = new Regex(@"^(\s*select\s+(?:distinct\s+)?)top\s*\(?\s*(\d+)\s*\)?\s+(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

        public static SqliteConnection Open(string connectString)
        {
            SqliteConnection connection = new SqliteConnection(connectString);
            connection.Open();
            // SQL Server 允许一个连接读着时另一个连接写入（本库常这样做）；SQLite 要 WAL 日志模式才行
            using (SqliteCommand wal = connection.CreateCommand()) { wal.CommandText = "PRAGMA journal_mode=WAL"; wal.ExecuteNonQuery(); }
            // Dates come back as text in the form yyyy-MM-dd HH:mm:ss, which the date functions
            // below parse and which sorts in date order as a string.
            connection.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            // As in SQL Server, trailing spaces aren't counted: len('ab  ') is 2, and NULL stays
            // NULL.
            connection.CreateFunction("len", (string value) => value?.TrimEnd(' ').Length);
            // Gives the 1-based position, ignoring case, or 0 when not found (IndexOf's -1 plus
            // 1). Example: charindex('c','abc') is 3.
            connection.CreateFunction("charindex", (string find, string value) => find == null || value == null ? (int?)null : value.IndexOf(find, StringComparison.OrdinalIgnoreCase) + 1);
            // Example: stuff('abcdef', 2, 3, 'X') removes bcd and inserts X, giving aXef. A start
            // outside 1..length gives NULL.
            connection.CreateFunction("stuff", (string value, int start, int length, string insert) => value == null || start < 1 || start > value.Length ? null : value.Remove(start - 1, Math.Min(length, value.Length - start + 1)).Insert(start - 1, insert ?? ""));
            connection.CreateFunction("right", (string value, int length) => value == null ? null : value.Substring(Math.Max(0, value.Length - Math.Max(0, length))));
            // Year or month are matched by name and any other part adds days; DateAdd below quotes
            // the part name, so it arrives here as a string.
            connection.CreateFunction("dateadd", (string part, int n, string date) => date == null ? null : (part.ToLowerInvariant() == "year" ? DateTime.Parse(date, CultureInfo.InvariantCulture).AddYears(n) : part.ToLowerInvariant() == "month" ? DateTime.Parse(date, CultureInfo.InvariantCulture).AddMonths(n) : DateTime.Parse(date, CultureInfo.InvariantCulture).AddDays(n)).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            connection.CreateFunction("year", (string date) => Date(date)?.Year);
            connection.CreateFunction("month", (string date) => Date(date)?.Month);
            connection.CreateFunction("day", (string date) => Date(date)?.Day);
            connection.CreateFunction("datepart", (string part, string date) => Date(date) is DateTime d ? (int?)(part.ToLowerInvariant() switch { "year" => d.Year, "month" => d.Month, "day" => d.Day, "hour" => d.Hour, "minute" => d.Minute, _ => d.Second }) : null);
            // Returns the lowercased name with brackets trimmed rather than a number, so the
            // result is NULL only when the argument is NULL.
            connection.CreateFunction("object_id", (string name) => name?.Trim('[', ']').ToLowerInvariant());
            // Counts whole calendar days and ignores the time and the part argument, so 23:00 one
            // day to 01:00 the next gives 1; an empty string stands for 1900-01-01.
            connection.CreateFunction("datediff", (string part, string start, string end) => start == null || end == null ? (int?)null : (int)(DateTime.Parse(end == "" ? "1900-01-01" : end, CultureInfo.InvariantCulture).Date - DateTime.Parse(start == "" ? "1900-01-01" : start, CultureInfo.InvariantCulture).Date).TotalDays);
            return connection;
        }

        private static DateTime? Date(string value)
        {
            // Empty or NULL input gives NULL; other text is parsed with the invariant culture and
            // throws if it isn't a date.
            return string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string Translate(string sql)
        {
            List<string> literals = new List<string>();
            // Each literal is saved and replaced by its list index, written with one private-use
            // character per digit: index 11 becomes a quoted pair of U+E001 characters.
            sql = Literal.Replace(sql, m => { literals.Add(m.Value); return "'" + string.Concat((literals.Count - 1).ToString(CultureInfo.InvariantCulture).Select(c => (char)(c - '0' + 0xE000))) + "'"; });
            sql = NString.Replace(sql, "'");
            sql = Identity.Replace(sql, "last_insert_rowid()");
            sql = Dbo.Replace(sql, "");
            sql = IsNull.Replace(sql, "ifnull(");
            // DeleteFrom adds the missing from first, then each + next to a string becomes ||.
            sql = PlusConcat.Replace(DeleteFrom.Replace(sql, "delete from "), m => m.Value.EndsWith("+") ? m.Value.Substring(0, m.Value.Length - 1) + "||" : m.Value);
            sql = DateAdd.Replace(sql, "dateadd('$1',");
            sql = DateDiff.Replace(sql, "datediff('day',");
            // InsertInto runs first so that a block using insert t (…) still fits; if not exists
            // (select 1 from t where k=1) begin insert into t (k) values (1) end becomes insert
            // into t (k) select 1 where not exists(…).
            sql = IfNotExistsInsert.Replace(InsertInto.Replace(sql, "insert into "), "$2 select $3 where not exists$1");
            sql = DatePart.Replace(JoinHint.Replace(sql, "$1$2 join"), "datepart('$1',");
            sql = SubstringCompare.Replace(sql, "cast($1 as integer) $2 $3");
            // Splitting comes before the rewrites below, whose patterns stop at a semicolon and so
            // work inside one statement. Example: update a set x=1 delete from b gets a ; before
            // delete.
            sql = Batch.Replace(sql, ";$1");
            // Example: delete from T from X, T where c becomes delete from T where rowid in
            // (select T.rowid from X, T where c).
            sql = DeleteFromFrom.Replace(sql, "delete from $1 where rowid in (select $1.rowid from $2 where $3)");
            // The target table is dropped from the from list, so update T set x=A.x from A, T
            // where … keeps from A; if T was the only table listed, the from clause is removed.
            sql = UpdateFrom.Replace(sql, m => { string list = string.Join(",", m.Groups[3].Value.Split(',').Where(t => !t.Trim().Equals(m.Groups[2].Value, StringComparison.OrdinalIgnoreCase))); return list.Trim() == "" ? m.Groups[1].Value.TrimEnd() : m.Groups[1].Value + "from " + list; });
            sql = SetColumns.Replace(sql, m => m.Groups[1].Value + Regex.Replace(m.Groups[3].Value, @"\b" + m.Groups[2].Value + @"\.", "", RegexOptions.IgnoreCase));
            sql = InsertColumn.Replace(InsertSelect.Replace(sql, "$1$2"), "");
            // SubTop only handles subqueries without inner parentheses. Example: (select top 1 a
            // from b) becomes (select a from b limit 1).
            sql = SubstringNumber.Replace(SubTop.Replace(sql, "(select $2 limit $1)"), "$1'$2'");
            sql = Top.Replace(sql, "$1$3 limit $2");
            // Placeholders are decoded back to indexes and swapped for the saved literals, so
            // literal text reaches SQLite unchanged.
            return Held.Replace(sql, m => literals[int.Parse(string.Concat(m.Groups[1].Value.Select(c => (char)(c - 0xE000 + '0'))), CultureInfo.InvariantCulture)]);
        }

        public static SqliteCommand CreateCommand(SqliteConnection connection, SqlCommand source)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = Translate(source.CommandText);
            foreach (SqlParameter parameter in source.Parameters)
            {
                object value = parameter.Value;
                if (value is decimal number) value = (double)number;
                else if (value is Guid || value is char) value = value.ToString();
                // SQL Server 的参数名不分大小写：按 SQL 中的写法传给 SQLite
                Match spelled = Regex.Match(command.CommandText, Regex.Escape(parameter.ParameterName) + @"(?!\w)", RegexOptions.IgnoreCase);
                command.Parameters.AddWithValue(spelled.Success ? spelled.Value : parameter.ParameterName, value ?? DBNull.Value);
            }
            return command;
        }
    }
}
