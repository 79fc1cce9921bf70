// Stand-in for System.Data.SqlServerCe (SQL Server Compact) on this machine: handed on to SQLite through
// Mono.Data.Sqlite. This file: SqlCeDataReader (over SqliteDataReader) and SqlCeDataAdapter (DbDataAdapter).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Rows of a query, read through SqliteDataReader, which already maps the declared SQL CE column types
    /// (bigint, int, nvarchar, datetime, uniqueidentifier, bit, float) to Int64, Int32, String, DateTime, Guid,
    /// Boolean and Double.
    /// </summary>
    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader _inner;
        private readonly SqliteCommand _command;
        private readonly SqlCeConnection _closeConnection;

        internal SqlCeDataReader(SqliteDataReader inner, SqliteCommand command, SqlCeConnection closeConnection)
        {
            _inner = inner;
            _command = command;
            _closeConnection = closeConnection;
        }

        public override bool Read()
        {
            return SqlCeException.Wrap(() => _inner.Read());
        }

        public override bool NextResult()
        {
            return SqlCeException.Wrap(() => _inner.NextResult());
        }

        public override void Close()
        {
            if (_inner.IsClosed) return;
            _inner.Close();
            _command.Dispose();
            if (_closeConnection != null) _closeConnection.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override int Depth { get { return _inner.Depth; } }
        public override int FieldCount { get { return _inner.FieldCount; } }
        public override bool HasRows { get { return _inner.HasRows; } }
        public override bool IsClosed { get { return _inner.IsClosed; } }
        public override int RecordsAffected { get { return _inner.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }
        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return _inner.GetFieldType(ordinal); }
        public override object GetValue(int ordinal) { return SqlCeException.Wrap(() => _inner.GetValue(ordinal)); }
        public override int GetValues(object[] values) { return SqlCeException.Wrap(() => _inner.GetValues(values)); }
        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        /// <summary>
        /// Each typed getter converts whatever GetValue returns by way of Convert, so reading an
        /// Int64 column with GetInt32 returns an int here; the SQL CE reader does no such
        /// conversion and throws InvalidCastException when the column type differs.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

        public override Guid GetGuid(int ordinal)
        {
            object v = GetValue(ordinal);
            // A value that is not already a Guid is parsed from its text, so a text column holding
            // a Guid string reads as a Guid here, where the SQL CE reader would throw
            // InvalidCastException.
            return v is Guid ? (Guid)v : new Guid(v.ToString());
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }
    }

    /// <summary>Fills DataSets and DataTables and writes their changes back; all the work is DbDataAdapter's.</summary>
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter() { }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
        {
            SelectCommand = new SqlCeCommand(selectCommandText, selectConnection);
        }

        public new SqlCeCommand SelectCommand
        {
            get { return (SqlCeCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new SqlCeCommand InsertCommand
        {
            get { return (SqlCeCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new SqlCeCommand UpdateCommand
        {
            get { return (SqlCeCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new SqlCeCommand DeleteCommand
        {
            get { return (SqlCeCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }
}
