// Stand-in for: the command and data reader of the EF4 provider "System.Data.SQLite" (part of the
// SQLite EF adapter, see SqliteEntityProviderFactory.cs). SQLite keeps no column type for computed
// or UNION ALL columns and reads INTEGER as Int64, so values are converted to the CLR types the
// command tree expects (16-byte blob -> Guid, Int64 -> Int32).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace Stubs.Servers.UserStore
{
    internal sealed class TypedResultCommand : DbCommand
    {
        private readonly SqliteCommand _inner;
        private readonly Type[] _resultTypes;

        public TypedResultCommand(SqliteCommand inner, Type[] resultTypes)
        {
            _inner = inner;
            _resultTypes = resultTypes;
        }

        public override string CommandText { get { return _inner.CommandText; } set { _inner.CommandText = value; } }

        public override int CommandTimeout { get { return _inner.CommandTimeout; } set { _inner.CommandTimeout = value; } }

        public override CommandType CommandType { get { return _inner.CommandType; } set { _inner.CommandType = value; } }

        public override bool DesignTimeVisible { get { return false; } set { } }

        public override UpdateRowSource UpdatedRowSource { get { return _inner.UpdatedRowSource; } set { _inner.UpdatedRowSource = value; } }

        protected override DbConnection DbConnection { get { return _inner.Connection; } set { _inner.Connection = (SqliteConnection)value; } }

        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }

        protected override DbTransaction DbTransaction { get { return _inner.Transaction; } set { _inner.Transaction = (SqliteTransaction)value; } }

        public override void Cancel()
        {
            _inner.Cancel();
        }

        public override int ExecuteNonQuery()
        {
            return _inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return _inner.ExecuteScalar();
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return _inner.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new TypedDataReader(_inner.ExecuteReader(behavior), _resultTypes);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    internal sealed class TypedDataReader : DbDataReader
    {
        private readonly DbDataReader _inner;
        private readonly Type[] _types;

        public TypedDataReader(DbDataReader inner, Type[] types)
        {
            _inner = inner;
            _types = types != null && types.Length == inner.FieldCount ? types : null;
        }

        private Type Expected(int ordinal)
        {
            return _types != null ? _types[ordinal] : null;
        }

        public override object GetValue(int ordinal)
        {
            var value = _inner.GetValue(ordinal);
            var expected = Expected(ordinal);
            if (expected == null || value == null || value is DBNull || expected.IsInstanceOfType(value))
            {
                return value;
            }
            if (expected == typeof(Guid))
            {
                return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
            }
            return Convert.ChangeType(value, expected, CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public override Type GetFieldType(int ordinal)
        {
            return Expected(ordinal) ?? _inner.GetFieldType(ordinal);
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }

        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        /// <summary>
        /// Each typed getter unboxes whatever GetValue returns, so it throws InvalidCastException
        /// unless that value already has exactly the requested type. For example, a column with no
        /// expected type comes back as Int64 and fails in GetInt32, whereas System.Data.SQLite's
        /// reader converts integer columns to the requested size.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }

        public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }

        public override char GetChar(int ordinal) { return (char)GetValue(ordinal); }

        public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }

        public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }

        public override double GetDouble(int ordinal) { return (double)GetValue(ordinal); }

        public override float GetFloat(int ordinal) { return (float)GetValue(ordinal); }

        public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }

        public override short GetInt16(int ordinal) { return (short)GetValue(ordinal); }

        public override int GetInt32(int ordinal) { return (int)GetValue(ordinal); }

        public override long GetInt64(int ordinal) { return (long)GetValue(ordinal); }

        public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }

        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }

        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }

        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }

        public override int Depth { get { return _inner.Depth; } }

        public override int FieldCount { get { return _inner.FieldCount; } }

        public override bool HasRows { get { return _inner.HasRows; } }

        public override bool IsClosed { get { return _inner.IsClosed; } }

        public override int RecordsAffected { get { return _inner.RecordsAffected; } }

        public override bool NextResult() { return _inner.NextResult(); }

        public override bool Read() { return _inner.Read(); }

        public override void Close() { _inner.Close(); }

        public override DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
    }
}
