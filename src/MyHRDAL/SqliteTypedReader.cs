/*
 * Wraps a SQLite data reader so that values come back as the .NET types implied by each column's
 * declared type name instead of SQLite's storage types. GetFieldType derives the target type from
 * that name and GetValue converts the raw value to it. The indexers and most typed getters go
 * through GetValue, so they all see the same converted value. Cursor movement, metadata and
 * streaming reads are passed straight to the inner reader, which the wrapper owns and disposes.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Globalization;

namespace MyHRDAL
{
    /// <summary>
    /// SQLite 的读取器按列的声明类型返回与 SQL Server 相同的 .NET 类型（INT→int、BIT→bool、DATETIME→DateTime……），
    /// 使调用者的 (int)dr["x"] 等写法在两种数据库上一样。
    /// </summary>
    internal class SqliteTypedReader : DbDataReader
    {
        private readonly DbDataReader _reader;

        public SqliteTypedReader(DbDataReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// Order matters: BIGINT is tested before INT so it maps to long, while INTEGER, SMALLINT
        /// and TINYINT map to int, and DATETIME is caught by the DATE test. Names that match no
        /// test, such as TEXT or NVARCHAR(50), give string.
        /// </summary>
        public override Type GetFieldType(int ordinal)
        {
            string name = _reader.GetDataTypeName(ordinal).ToUpperInvariant();
            if (name.Contains("BIGINT")) return typeof(long);
            if (name.Contains("INT")) return typeof(int);
            if (name == "BIT" || name == "BOOLEAN") return typeof(bool);
            if (name.Contains("DATE") || name.Contains("TIME")) return typeof(DateTime);
            if (name.Contains("DEC") || name.Contains("NUMERIC") || name.Contains("MONEY")) return typeof(decimal);
            if (name.Contains("REAL") || name.Contains("FLOA") || name.Contains("DOUB")) return typeof(double);
            if (name.Contains("BLOB") || name.Contains("BINARY") || name.Contains("IMAGE")) return typeof(byte[]);
            return typeof(string);
        }

        public override object GetValue(int ordinal)
        {
            object value = _reader.GetValue(ordinal);
            // DBNull is returned before any conversion, so null columns never reach Convert.
            if (value is DBNull) return value;
            Type type = GetFieldType(ordinal);
            // A value already of the target type skips conversion, for example a string in a TEXT
            // column or a byte[] in a BLOB column.
            if (type.IsInstanceOfType(value)) return value;
            try
            {
                // Text dates are parsed with the invariant culture, so the result does not depend
                // on the machine's regional settings.
                if (type == typeof(DateTime)) return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                // A BLOB column whose stored value is not a byte[] returns that value as stored.
                if (type == typeof(byte[])) return value;
                // Other targets go through ChangeType; for example, the long 5 read from an
                // INTEGER column becomes the int 5.
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Any failed conversion, such as "abc" in an INT column or a long above
                // int.MaxValue, returns the stored value unconverted, so a caller's cast can still
                // fail.
                return value;
            }
        }

        public override int GetValues(object[] values)
        {
            // Fills at most min(array length, FieldCount) slots, converting each one through
            // GetValue, and returns that count.
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }

        public override object this[int ordinal] => GetValue(ordinal);
        /// <summary>
        /// The name is resolved by the inner reader's GetOrdinal and then converted like a
        /// positional read.
        /// </summary>
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int Depth => _reader.Depth;
        public override int FieldCount => _reader.FieldCount;
        public override bool HasRows => _reader.HasRows;
        public override bool IsClosed => _reader.IsClosed;
        public override int RecordsAffected => _reader.RecordsAffected;
        /// <summary>
        /// These getters convert the already typed GetValue result. GetBytes, GetChars, GetChar and
        /// GetGuid read the inner reader directly.
        /// </summary>
        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(GetValue(ordinal));
        public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal));
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => _reader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => _reader.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override Guid GetGuid(int ordinal) => _reader.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override string GetName(int ordinal) => _reader.GetName(ordinal);
        public override int GetOrdinal(string name) => _reader.GetOrdinal(name);
        public override string GetString(int ordinal) => Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override bool IsDBNull(int ordinal) => _reader.IsDBNull(ordinal);
        public override bool NextResult() => _reader.NextResult();
        public override bool Read() => _reader.Read();
        /// <summary>
        /// Enumerates over this wrapper rather than the inner reader.
        /// </summary>
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override void Close() => _reader.Close();

        /// <summary>
        /// The wrapper owns the inner reader: disposing the wrapper disposes the reader, which the
        /// using blocks in THRDAL rely on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) _reader.Dispose();
            base.Dispose(disposing);
        }
    }
}
