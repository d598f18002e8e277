using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace MyHRDAL
{
    /// <summary>
    /// SQLite 代替 SQL Server 时，让作业 SQL 中用到的 SQL Server 写法在 SQLite 上可用：
    /// 函数注册到连接上（isnull 是 SQLite 的关键字，改写为 ifnull），其余几种写法在执行前改写。只处理作业用到的写法。
    /// </summary>
    internal static class SqliteDialect
    {
        private static readonly Regex NString = new Regex(@"(?<![\w'])N'", RegexOptions.Compiled);
        private static readonly Regex Identity = new Regex(@"SCOPE_IDENTITY\(\)|@@IDENTITY", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex Dbo = new Regex(@"(?<![\w.])dbo\.", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex Top = new Regex(@"^(\s*select\s+(?:distinct\s+)?)top\s*\(?\s*(\d+)\s*\)?\s+(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

        public static SqliteConnection Open(string connectString)
        {
            SqliteConnection connection = new SqliteConnection(connectString);
            connection.Open();
            connection.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            connection.CreateFunction("len", (string value) => value?.TrimEnd(' ').Length);
            connection.CreateFunction("charindex", (string find, string value) => find == null || value == null ? (int?)null : value.IndexOf(find, StringComparison.OrdinalIgnoreCase) + 1);
            return connection;
        }

        public static string Translate(string sql)
        {
            sql = NString.Replace(sql, "'");
            sql = Identity.Replace(sql, "last_insert_rowid()");
            sql = Dbo.Replace(sql, "");
            sql = IsNull.Replace(sql, "ifnull(");
            return Top.Replace(sql, "$1$3 limit $2");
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
                command.Parameters.AddWithValue(parameter.ParameterName, value ?? DBNull.Value);
            }
            return command;
        }
    }
}
