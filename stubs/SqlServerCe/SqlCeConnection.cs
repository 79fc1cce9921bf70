// Stand-in for System.Data.SqlServerCe (SQL Server Compact) on this machine: handed on to SQLite through
// Mono.Data.Sqlite. This file: SqlCeConnection, SqlCeEngine, SqlCeException and the connection-string mapping.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>An error from the database, as SQL CE reports it. Wraps the SQLite error.</summary>
    public sealed class SqlCeException : DbException
    {
        internal SqlCeException(string message, Exception inner) : base(message, inner) { }

        /// <summary>Runs an action against SQLite and turns provider errors into SqlCeException.</summary>
        internal static T Wrap<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
            catch (DbException ex) when (!(ex is SqlCeException))
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }
    }

    /// <summary>The SQL CE connection string, parsed: only Data Source counts; Password and the rest are ignored.</summary>
    internal static class SqlCeConnectionString
    {
        /// <summary>
        /// The database file named by "Data Source", as a path on this machine. The caller builds it from
        /// Assembly CodeBase ("file:/dir\Patroller2.sdf"): a leading "file:" is stripped and '\' becomes '/'.
        /// </summary>
        internal static string DatabasePath(string connectionString)
        {
            string source = null;
            foreach (string part in Split(connectionString ?? ""))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Replace(" ", "").Replace("\t", "").ToLowerInvariant();
                if (key == "datasource" || key == "data_source")
                    source = Unquote(part.Substring(eq + 1).Trim());
            }
            if (string.IsNullOrEmpty(source))
                throw new ArgumentException("The connection string has no Data Source.");

            string path = source;
            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                path = path.Substring(5);
            path = path.Replace('\\', '/');
            while (path.StartsWith("//", StringComparison.Ordinal))
                path = path.Substring(1);
            return path;
        }

        /// <summary>The SQLite connection string for that file. Guids are kept as text, dates as ISO 8601 text.</summary>
        internal static string SqliteConnectionString(string path)
        {
            var b = new SqliteConnectionStringBuilder();
            b.DataSource = path;
            b.DateTimeFormat = SQLiteDateFormats.ISO8601;
            b["BinaryGUID"] = "False";
            return b.ConnectionString;
        }

        // Splits on ';' outside quotes.
        private static IEnumerable<string> Split(string s)
        {
            var sb = new StringBuilder();
            char quote = '\0';
            foreach (char c in s)
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                    sb.Append(c);
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                    sb.Append(c);
                }
                else if (c == ';')
                {
                    yield return sb.ToString();
                    sb.Length = 0;
                }
                else sb.Append(c);
            }
            if (sb.Length > 0) yield return sb.ToString();
        }

        private static string Unquote(string v)
        {
            if (v.Length >= 2 && (v[0] == '"' || v[0] == '\'') && v[v.Length - 1] == v[0])
                return v.Substring(1, v.Length - 2);
            return v;
        }
    }

    /// <summary>Creates the database file.</summary>
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>Creates an empty database file; an existing file is an error, as in SQL CE.</summary>
        public void CreateDatabase()
        {
            string path = SqlCeConnectionString.DatabasePath(_connectionString);
            if (File.Exists(path))
                throw new SqlCeException("The database file already exists. [ Database name = " + path + " ]", null);
            try
            {
                SqliteConnection.CreateFile(path);
            }
            catch (IOException ex)
            {
                throw new SqlCeException("The database file cannot be created. [ Database name = " + path + " ] " + ex.Message, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new SqlCeException("The database file cannot be created. [ Database name = " + path + " ] " + ex.Message, ex);
            }
        }

        public void Dispose() { }
    }

    /// <summary>A connection to the database file, over a SqliteConnection.</summary>
    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString;
        private SqliteConnection _inner;

        public SqlCeConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>The open SQLite connection (null while closed).</summary>
        internal SqliteConnection Inner
        {
            get { return _inner; }
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                if (_inner != null) throw new InvalidOperationException("The connection is open.");
                _connectionString = value;
            }
        }

        public override string Database
        {
            get { return SqlCeConnectionString.DatabasePath(_connectionString); }
        }

        public override string DataSource
        {
            get { return SqlCeConnectionString.DatabasePath(_connectionString); }
        }

        public override string ServerVersion
        {
            get { return "3.5"; }
        }

        public override ConnectionState State
        {
            get { return _inner == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>Opens the file. A missing file is an error, as in SQL CE; opening an open connection throws.</summary>
        public override void Open()
        {
            if (_inner != null)
                throw new InvalidOperationException("The connection is already open.");
            string path = SqlCeConnectionString.DatabasePath(_connectionString);
            if (!File.Exists(path))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + path + " ]", null);
            var c = new SqliteConnection(SqlCeConnectionString.SqliteConnectionString(path));
            SqlCeException.Wrap<object>(() => { c.Open(); return null; });
            _inner = c;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            SqliteConnection c = _inner;
            if (c == null) return;
            _inner = null;
            c.Dispose();
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException("Transactions are not part of this stand-in.");
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}
