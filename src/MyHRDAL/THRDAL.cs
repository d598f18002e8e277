/*
 * Runs SQL through one lazily opened connection per instance and picks SQL Server or SQLite from
 * the static DBType. Each public execute method passes a SqlCommand to Run. Run asks CreateCommand
 * for a provider command bound to the open connection and the current transaction, then runs an
 * action on it. Any exception becomes LastException plus a log entry and a fallback result. On
 * SQLite, an EXEC of a name listed in sysprocedures is replaced by the stored body, and readers
 * are wrapped in SqliteTypedReader. BeginTransaction must come before the commands that share the
 * transaction; Commit, RollBack, Close or Dispose end it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using log4net;
using Microsoft.Data.Sqlite;

namespace MyHRDAL
{
    /// <summary>
    /// 数据访问层。出错时不抛出异常，记入 LastException，由调用者检查返回值。
    /// 连接串与数据库类型由宿主程序设置（ConnectString、DBType）。
    /// </summary>
    public class THRDAL : IDisposable
    {
        private static readonly ILog _logger = LogRecord.CreateLogger(typeof(THRDAL));

        /// <summary>数据库类型（设置）</summary>
        public static DBType DBType { get; set; }

        /// <summary>默认连接串（设置）</summary>
        public static string ConnectString { get; set; }

        public static string GetConnectString2()
        {
            return ConnectString;
        }

        public static bool IsLinux()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.Linux);
        }

        private readonly string _connectString;
        private DbConnection _connection;
        private DbTransaction _transaction;

        public Exception LastException { get; private set; }

        public THRDAL() : this(GetConnectString2())
        {
        }

        /// <summary>
        /// A null or empty string falls back to the static default, so new THRDAL() and new
        /// THRDAL("") behave the same.
        /// </summary>
        public THRDAL(string connectString)
        {
            _connectString = string.IsNullOrEmpty(connectString) ? GetConnectString2() : connectString;
        }

        /// <summary>
        /// Reuses the cached connection while it is open. Otherwise it disposes the old one and
        /// creates a new one, so a connection closed by Close is replaced rather than reopened.
        /// </summary>
        private DbConnection Open()
        {
            if (_connection == null || _connection.State != ConnectionState.Open)
            {
                _connection?.Dispose();
                _connection = DBType == DBType.SQLite ? SqliteDialect.Open(_connectString) : new SqlConnection(_connectString);
                if (_connection.State != ConnectionState.Open) _connection.Open();
            }
            return _connection;
        }

        /// <summary>
        /// On SQL Server the caller's own SqlCommand is bound to the connection and returned, so it
        /// is changed and reused. On SQLite a new command is built from the source, which may have
        /// been expanded from a procedure. Either way the command joins _transaction, which is null
        /// outside a transaction.
        /// </summary>
        private DbCommand CreateCommand(SqlCommand source)
        {
            DbConnection connection = Open();
            DbCommand command;
            if (DBType == DBType.SQLite)
            {
                command = SqliteDialect.CreateCommand((SqliteConnection)connection, Procedure((SqliteConnection)connection, source));
            }
            else
            {
                source.Connection = (SqlConnection)connection;
                command = source;
            }
            command.Transaction = _transaction;
            return command;
        }

        // SQLite 没有存储过程：EXEC[UTE] 名称 参数… 的名称在 sysprocedures（db/procedures.sql）中时，
        // 改为执行其 body（SQLite 语句），参数（@参数、'文字'、数字）按位置绑定到 params 所列的名称上
        private static readonly Regex ExecProc = new Regex(@"^\s*exec(?:ute)?\s+(?:dbo\.)?(\w+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex ExecArg = new Regex(@"@\w+|N?'(?:[^']|'')*'|[-+]?\d+(?:\.\d+)?");

        /// <summary>
        /// Returns source unchanged when the text is not an EXEC or the name is not found in
        /// sysprocedures. Otherwise the params column is split on commas and paired with the
        /// argument tokens by position, stopping at the shorter list, so extra names or arguments
        /// are dropped. The lookup joins the current transaction because it shares the connection.
        /// </summary>
        private SqlCommand Procedure(SqliteConnection connection, SqlCommand source)
        {
            Match exec = ExecProc.Match(source.CommandText);
            if (!exec.Success) return source;
            using (SqliteCommand find = connection.CreateCommand())
            {
                find.CommandText = "select params, body from sysprocedures where name = @name collate nocase";
                find.Parameters.AddWithValue("@name", exec.Groups[1].Value);
                find.Transaction = (SqliteTransaction)_transaction;
                using (SqliteDataReader reader = find.ExecuteReader())
                {
                    if (!reader.Read()) return source;
                    SqlCommand body = new SqlCommand(reader.GetString(1));
                    string[] names = reader.GetString(0).Split(',');
                    MatchCollection args = ExecArg.Matches(exec.Groups[2].Value);
                    for (int i = 0; i < names.Length && i < args.Count; i++)
                    {
                        string arg = args[i].Value;
                        // Example: for exec dbo.GetEmp @id, N'Li', 3 with params "@a, @b, @c", @a
                        // gets source's @id value, @b gets Li (the text between the first quote
                        // and the last), and @c gets long 3; 2.5 would give a double. An @ token
                        // must exist in source's parameters, and a null value becomes DBNull.
                        object value = arg.StartsWith("@") ? source.Parameters[arg].Value
                            : arg.EndsWith("'") ? arg.Substring(arg.IndexOf('\'') + 1, arg.Length - arg.IndexOf('\'') - 2).Replace("''", "'")
                            : arg.Contains(".") ? double.Parse(arg, CultureInfo.InvariantCulture) : (object)long.Parse(arg, CultureInfo.InvariantCulture);
                        body.Parameters.AddWithValue(names[i].Trim(), value ?? DBNull.Value);
                    }
                    return body;
                }
            }
        }

        /// <summary>
        /// Clears LastException first, so it reflects only this call. On any exception while
        /// building or running the command, it stores the exception, logs the SQL text and returns
        /// failed (false or null).
        /// </summary>
        private T Run<T>(SqlCommand source, Func<DbCommand, T> action, T failed)
        {
            LastException = null;
            try
            {
                return action(CreateCommand(source));
            }
            catch (Exception ex)
            {
                LastException = ex;
                _logger.Error(source.CommandText, ex);
                return failed;
            }
        }

        public bool ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(new SqlCommand(sql));
        }

        public bool ExecuteNonQuery(THRCommand command)
        {
            return ExecuteNonQuery(command.SqlCommand);
        }

        public bool ExecuteNonQuery(SqlCommand command)
        {
            return Run(command, c => { c.ExecuteNonQuery(); return true; }, false);
        }

        public object ExecuteScalar(string sql)
        {
            return ExecuteScalar(new SqlCommand(sql));
        }

        public object ExecuteScalar(THRCommand command)
        {
            return ExecuteScalar(command.SqlCommand);
        }

        /// <summary>
        /// Uses a reader rather than ExecuteScalar, so SQLite values pass through
        /// SqliteTypedReader. Returns the first column of the first row, null when there are no
        /// rows, and null on failure.
        /// </summary>
        private object ExecuteScalar(SqlCommand command)
        {
            return Run(command, c =>
            {
                using (DbDataReader reader = Wrap(c.ExecuteReader()))
                {
                    return reader.Read() ? reader.GetValue(0) : null;
                }
            }, null);
        }

        public DbDataReader ExecuteReader(string sql)
        {
            return ExecuteReader(new SqlCommand(sql));
        }

        public DbDataReader ExecuteReader(THRCommand command)
        {
            return ExecuteReader(command.SqlCommand);
        }

        /// <summary>
        /// Returns the open reader, which still uses this instance's connection and is disposed by
        /// the caller; returns null on failure.
        /// </summary>
        private DbDataReader ExecuteReader(SqlCommand command)
        {
            return Run(command, c => Wrap(c.ExecuteReader()), null);
        }

        public DataSet ExecuteWithQuery(string sql)
        {
            return ExecuteWithQuery(new SqlCommand(sql));
        }

        public DataSet ExecuteWithQuery(THRCommand command)
        {
            return ExecuteWithQuery(command.SqlCommand);
        }

        /// <summary>
        /// SQL Server results are filled by SqlDataAdapter. SQLite results are copied by hand into
        /// one DataTable per result set, named Table, Table1, Table2 and so on, like the adapter's
        /// names.
        /// </summary>
        private DataSet ExecuteWithQuery(SqlCommand command)
        {
            return Run(command, c =>
            {
                DataSet ds = new DataSet();
                if (c is SqlCommand sqlCommand)
                {
                    new SqlDataAdapter(sqlCommand).Fill(ds);
                    return ds;
                }
                using (DbDataReader reader = Wrap(c.ExecuteReader()))
                {
                    do
                    {
                        DataTable table = new DataTable(ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count);
                        // Rows are buffered first because a column's type can be chosen only after
                        // all of its values have been seen.
                        List<object[]> rows = new List<object[]>();
                        while (reader.Read())
                        {
                            object[] values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            rows.Add(values);
                        }
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            string name = reader.GetName(i);
                            // 表达式列没有声明类型，各行的值可为不同类型（100 与 79.5）：取各行共同的类型，数字不同时取 decimal，如 SQL Server
                            Type[] types = rows.Select(r => r[i]).Where(v => !(v is DBNull)).Select(v => v.GetType()).Distinct().ToArray();
                            // If every value is null, the reader's declared-type mapping is used.
                            // A single distinct type is used as it is. A mix of int, long, double
                            // and decimal becomes decimal; for example, int 100 and double 79.5
                            // give decimal. Any other mix becomes object.
                            Type type = types.Length == 0 ? reader.GetFieldType(i) : types.Length == 1 ? types[0] : types.All(t => t == typeof(int) || t == typeof(long) || t == typeof(double) || t == typeof(decimal)) ? typeof(decimal) : typeof(object);
                            // An empty or duplicate name becomes Column plus the 1-based position,
                            // so a second "Name" in position 3 becomes Column3.
                            table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + (i + 1) : name, type);
                        }
                        foreach (object[] values in rows)
                        {
                            table.Rows.Add(values);
                        }
                        // Marks the copied rows Unchanged, as a Fill would.
                        table.AcceptChanges();
                        ds.Tables.Add(table);
                    } while (reader.NextResult());
                }
                return ds;
            }, null);
        }

        private static DbDataReader Wrap(DbDataReader reader)
        {
            return reader is SqliteDataReader ? new SqliteTypedReader(reader) : reader;
        }

        /// <summary>
        /// Opens the connection if needed. On failure LastException is set and _transaction keeps
        /// its previous value.
        /// </summary>
        public void BeginTransaction()
        {
            LastException = null;
            try
            {
                _transaction = Open().BeginTransaction();
            }
            catch (Exception ex)
            {
                LastException = ex;
            }
        }

        /// <summary>
        /// Does nothing when no transaction is open. Clearing the field makes later commands run
        /// outside any transaction.
        /// </summary>
        public void Commit()
        {
            _transaction?.Commit();
            _transaction = null;
        }

        public void RollBack()
        {
            _transaction?.Rollback();
            _transaction = null;
        }

        /// <summary>
        /// Rolls back any open transaction first, so uncommitted work is discarded, then closes the
        /// connection. The next command reopens it through Open.
        /// </summary>
        public void Close()
        {
            if (_transaction != null)
            {
                RollBack();
            }
            _connection?.Close();
        }

        public void Dispose()
        {
            Close();
            _connection?.Dispose();
            _connection = null;
        }
    }
}
