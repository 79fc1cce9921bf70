// Stand-in for System.Data.SqlServerCe (SQL Server Compact) on this machine: handed on to SQLite through
// Mono.Data.Sqlite. This file: SqlCeCommand (with the rewrite of SQL CE forms SQLite lacks), SqlCeParameter
// and SqlCeParameterCollection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>A SQL statement; each Execute runs it through a fresh SqliteCommand on the open connection.</summary>
    public sealed class SqlCeCommand : DbCommand
    {
        private SqlCeConnection _connection;
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();

        public SqlCeCommand() : this(null, null) { }

        public SqlCeCommand(string commandText) : this(commandText, null) { }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            _connection = connection;
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (SqlCeConnection)value; }
        }

        public new SqlCeParameterCollection Parameters
        {
            get { return _parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        /// <summary>
        /// In this stub the transaction is always null and setting any non-null transaction throws
        /// NotSupportedException, whereas the real SqlCeCommand accepts a SqlCeTransaction.
        /// </summary>
        protected override DbTransaction DbTransaction
        {
            get { return null; }
            set { if (value != null) throw new NotSupportedException("Transactions are not part of this stand-in."); }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        public override int ExecuteNonQuery()
        {
            SqliteCommand c = Build("ExecuteNonQuery");
            try
            {
                return SqlCeException.Wrap(() => c.ExecuteNonQuery());
            }
            finally
            {
                c.Dispose();
            }
        }

        public override object ExecuteScalar()
        {
            SqliteCommand c = Build("ExecuteScalar");
            try
            {
                return SqlCeException.Wrap(() => c.ExecuteScalar());
            }
            finally
            {
                c.Dispose();
            }
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return (SqlCeDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand c = Build("ExecuteReader");
            try
            {
                // CloseConnection is kept here: the reader closes the SqlCeConnection itself.
                SqliteDataReader r = SqlCeException.Wrap(() => c.ExecuteReader(behavior & ~CommandBehavior.CloseConnection));
                return new SqlCeDataReader(r, c, (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null);
            }
            catch
            {
                c.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Does nothing in this stub, whereas the real SqlCeCommand.Prepare creates a compiled
        /// version of the command on the data source.
        /// </summary>
        public override void Prepare() { }

        public override void Cancel() { }

        private SqliteCommand Build(string method)
        {
            if (_connection == null)
                throw new InvalidOperationException(method + ": Connection property has not been initialized.");
            if (_connection.Inner == null)
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is Closed.");
            // The real SQL Server Compact also accepts CommandType.TableDirect, but this stub
            // rejects every type other than Text.
            if (CommandType != CommandType.Text)
                throw new NotSupportedException("SQL Server Compact supports only CommandType.Text.");

            var c = new SqliteCommand(SqlCeSqlRewriter.Rewrite(CommandText ?? ""), _connection.Inner);
            foreach (SqlCeParameter p in _parameters)
                c.Parameters.Add(p.ToSqlite());
            return c;
        }
    }

    /// <summary>
    /// Rewrites the SQL CE forms that SQLite lacks, outside string literals:
    /// GETDATE() -> datetime('now','localtime');
    /// CONVERT(nvarchar(n), x, 3) -> dd/mm/yy text; CONVERT(nvarchar(n), x, 101) -> mm/dd/yyyy text.
    /// </summary>
    internal static class SqlCeSqlRewriter
    {
        internal static string Rewrite(string sql)
        {
            var sb = new StringBuilder(sql.Length + 64);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    int end = SkipQuoted(sql, i);
                    sb.Append(sql, i, end - i);
                    i = end;
                }
                else if (IsIdentStart(c) && (i == 0 || !IsIdentPart(sql[i - 1])))
                {
                    int j = i;
                    while (j < sql.Length && IsIdentPart(sql[j])) j++;
                    string word = sql.Substring(i, j - i);
                    int open = j;
                    while (open < sql.Length && char.IsWhiteSpace(sql[open])) open++;
                    if (open < sql.Length && sql[open] == '(' &&
                        (word.Equals("GETDATE", StringComparison.OrdinalIgnoreCase) || word.Equals("CONVERT", StringComparison.OrdinalIgnoreCase)))
                    {
                        int close = MatchingParen(sql, open);
                        if (close > 0)
                        {
                            List<string> args = SplitArgs(sql.Substring(open + 1, close - open - 1));
                            string replaced = word.Equals("GETDATE", StringComparison.OrdinalIgnoreCase)
                                ? (args.Count == 0 ? "datetime('now','localtime')" : null)
                                : Convert(args);
                            if (replaced != null)
                            {
                                sb.Append(replaced);
                                i = close + 1;
                                continue;
                            }
                        }
                    }
                    sb.Append(word);
                    i = j;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }

        // CONVERT(type, expr, style) for the two date styles the code uses; anything else is left for SQLite to reject.
        private static string Convert(List<string> args)
        {
            if (args.Count != 3) return null;
            string type = args[0].Trim();
            string expr = Rewrite(args[1].Trim());
            string style = args[2].Trim();
            string text;
            if (style == "3")
                text = "(strftime('%d/%m/', " + expr + ") || substr(strftime('%Y', " + expr + "), 3, 2))";
            else if (style == "101")
                text = "strftime('%m/%d/%Y', " + expr + ")";
            else
                return null;

            // nvarchar(n) truncates to n characters.
            int p = type.IndexOf('(');
            int q = type.IndexOf(')');
            int n;
            if (p > 0 && q > p && int.TryParse(type.Substring(p + 1, q - p - 1).Trim(), out n))
                text = "substr(" + text + ", 1, " + n + ")";
            return text;
        }

        private static bool IsIdentStart(char c)
        {
            return char.IsLetter(c) || c == '_';
        }

        private static bool IsIdentPart(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '$' || c == '#';
        }

        // Index just past a quoted run starting at i ('...', "..." or [...]; '' and "" are escapes).
        private static int SkipQuoted(string s, int i)
        {
            char close = s[i] == '[' ? ']' : s[i];
            int j = i + 1;
            while (j < s.Length)
            {
                if (s[j] == close)
                {
                    if (close != ']' && j + 1 < s.Length && s[j + 1] == close) { j += 2; continue; }
                    return j + 1;
                }
                j++;
            }
            return s.Length;
        }

        private static int MatchingParen(string s, int open)
        {
            int depth = 0;
            int i = open;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '\'' || c == '"' || c == '[') { i = SkipQuoted(s, i); continue; }
                if (c == '(') depth++;
                else if (c == ')' && --depth == 0) return i;
                i++;
            }
            return -1;
        }

        private static List<string> SplitArgs(string s)
        {
            var args = new List<string>();
            if (s.Trim().Length == 0) return args;
            int depth = 0, start = 0, i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '\'' || c == '"' || c == '[') { i = SkipQuoted(s, i); continue; }
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ',' && depth == 0)
                {
                    args.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
                i++;
            }
            args.Add(s.Substring(start));
            return args;
        }
    }

    /// <summary>A command parameter. Its value is handed to SQLite as it stands (Guid as text, DateTime as ISO 8601 text).</summary>
    public sealed class SqlCeParameter : DbParameter
    {
        private SqlDbType _sqlDbType = SqlDbType.NVarChar;
        private bool _typeSet;

        public SqlCeParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
            SourceColumn = "";
            ParameterName = "";
        }

        public SqlCeParameter(string parameterName, object value) : this()
        {
            ParameterName = parameterName;
            Value = value;
        }

        public SqlCeParameter(string parameterName, SqlDbType dbType) : this()
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public SqlCeParameter(string parameterName, SqlDbType dbType, int size, string sourceColumn) : this(parameterName, dbType)
        {
            Size = size;
            SourceColumn = sourceColumn;
        }

        public SqlDbType SqlDbType
        {
            get { return _typeSet ? _sqlDbType : Infer(Value); }
            set { _sqlDbType = value; _typeSet = true; }
        }

        public override DbType DbType
        {
            get { return ToDbType(SqlDbType); }
            set { SqlDbType = FromDbType(value); }
        }

        public override void ResetDbType()
        {
            _typeSet = false;
        }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        /// <summary>
        /// The SQLite parameter for one execution. The type is taken from the value itself, so a DateTime or Guid is
        /// stored the same way whatever SqlDbType was declared; null and DBNull become NULL.
        /// </summary>
        internal SqliteParameter ToSqlite()
        {
            string name = ParameterName ?? "";
            if (name.Length > 0 && name[0] != '@' && name[0] != ':' && name[0] != '$')
                name = "@" + name;
            object v = Value ?? DBNull.Value;
            var p = new SqliteParameter(name);
            if (v is DBNull)
                p.DbType = ToDbType(SqlDbType);
            else if (v is Guid)
                p.DbType = DbType.Guid;
            else if (v is DateTime)
                p.DbType = DbType.DateTime;
            else if (v is string || v is char[])
                p.DbType = DbType.String;
            else
                p.DbType = ToDbType(Infer(v));
            p.Value = v;
            return p;
        }

        private static SqlDbType Infer(object v)
        {
            if (v == null || v is DBNull || v is string) return SqlDbType.NVarChar;
            if (v is long || v is ulong || v is uint) return SqlDbType.BigInt;
            if (v is int || v is ushort) return SqlDbType.Int;
            if (v is short || v is sbyte) return SqlDbType.SmallInt;
            if (v is byte) return SqlDbType.TinyInt;
            if (v is bool) return SqlDbType.Bit;
            if (v is double) return SqlDbType.Float;
            if (v is float) return SqlDbType.Real;
            if (v is decimal) return SqlDbType.Decimal;
            if (v is DateTime) return SqlDbType.DateTime;
            if (v is Guid) return SqlDbType.UniqueIdentifier;
            if (v is byte[]) return SqlDbType.VarBinary;
            return SqlDbType.NVarChar;
        }

        private static DbType ToDbType(SqlDbType t)
        {
            switch (t)
            {
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.Decimal:
                case SqlDbType.Money: return DbType.Decimal;
                case SqlDbType.DateTime: return DbType.DateTime;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image: return DbType.Binary;
                case SqlDbType.NChar: return DbType.StringFixedLength;
                default: return DbType.String;
            }
        }

        private static SqlDbType FromDbType(DbType t)
        {
            switch (t)
            {
                case DbType.Int64: return SqlDbType.BigInt;
                case DbType.Int32: return SqlDbType.Int;
                case DbType.Int16: return SqlDbType.SmallInt;
                case DbType.Byte: return SqlDbType.TinyInt;
                case DbType.Boolean: return SqlDbType.Bit;
                case DbType.Double: return SqlDbType.Float;
                case DbType.Single: return SqlDbType.Real;
                case DbType.Decimal:
                case DbType.Currency: return SqlDbType.Decimal;
                case DbType.Date:
                case DbType.DateTime: return SqlDbType.DateTime;
                case DbType.Guid: return SqlDbType.UniqueIdentifier;
                case DbType.Binary: return SqlDbType.VarBinary;
                case DbType.StringFixedLength:
                case DbType.AnsiStringFixedLength: return SqlDbType.NChar;
                default: return SqlDbType.NVarChar;
            }
        }
    }

    /// <summary>The parameters of a SqlCeCommand. Names are matched without regard to case or a leading '@'.</summary>
    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();

        internal SqlCeParameterCollection() { }

        public new SqlCeParameter this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public new SqlCeParameter this[string parameterName]
        {
            get
            {
                int i = IndexOf(parameterName);
                if (i < 0) throw new IndexOutOfRangeException("A SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
                return _items[i];
            }
            set
            {
                int i = IndexOf(parameterName);
                if (i < 0) throw new IndexOutOfRangeException("A SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
                _items[i] = value;
            }
        }

        public SqlCeParameter Add(SqlCeParameter value)
        {
            if (value == null) throw new ArgumentNullException("value");
            _items.Add(value);
            return value;
        }

        public SqlCeParameter Add(string parameterName, SqlDbType type)
        {
            return Add(new SqlCeParameter(parameterName, type));
        }

        public SqlCeParameter Add(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public override int Add(object value)
        {
            Add((SqlCeParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values) Add(v);
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return _items.Contains(value as SqlCeParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return this[parameterName];
        }

        public override int IndexOf(object value)
        {
            return _items.IndexOf(value as SqlCeParameter);
        }

        public override int IndexOf(string parameterName)
        {
            string want = Bare(parameterName);
            for (int i = 0; i < _items.Count; i++)
                if (string.Equals(Bare(_items[i].ParameterName), want, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, (SqlCeParameter)value);
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override void Remove(object value)
        {
            _items.Remove((SqlCeParameter)value);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            _items.RemoveAt(IndexOf(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = (SqlCeParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            this[parameterName] = (SqlCeParameter)value;
        }

        public override object SyncRoot
        {
            get { return ((ICollection)_items).SyncRoot; }
        }

        private static string Bare(string name)
        {
            name = name ?? "";
            return name.Length > 0 && (name[0] == '@' || name[0] == ':' || name[0] == '$') ? name.Substring(1) : name;
        }
    }
}
