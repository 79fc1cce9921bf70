/*
 * Creates and upgrades the application's SQL Server Compact database file, which sits in the
 * directory of the executing assembly's code base. The constructor fixes the file path and the
 * connection string. Every public method opens its own connection from that string and closes it
 * in a finally block. CreateDB makes a fresh file with the Area, Permalog and Log tables,
 * CreateLsAndVersionTables adds LiftAndShift and Version, and CheckVersion reads the stored
 * version back. TableExists and ExecuteCommand run on a connection that their caller has already
 * opened.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data.SqlServerCe;

namespace Patroller2.Utilities
{
    /// <summary>
    /// Creates the Patroller2 database (Patroller2.sdf beside the exe, the file CDatabase opens)
    /// and its tables.
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// Written into the Version table only when CreateLsAndVersionTables creates that table; a
        /// database whose Version table already exists keeps its old value.
        /// </summary>
        private const string DB_VERSION = "5.0.6";

        private string _dbFile;
        private string _sConn;

        public DBHelper()
        {
            _dbFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase), "Patroller2.sdf");
            _sConn = "Data Source =" + _dbFile + ";Password =\"DATABASE_PASSWORD\";";
        }

        public bool CheckDBExists()
        {
            return File.Exists(_dbFile);
        }

        /// <summary>
        /// Creates a new, empty database with the Area, Permalog and Log tables,
        /// replacing the existing file.
        /// </summary>
        public void CreateDB()
        {
            // The old file and all its rows are removed before the engine creates a new one.
            if (CheckDBExists())
                File.Delete(_dbFile);

            SqlCeEngine engine = new SqlCeEngine(_sConn);
            engine.CreateDatabase();

            // A database made here has no Version table, so CheckVersion returns an empty string
            // until CreateLsAndVersionTables has run.
            ExecuteCommands(
                "CREATE TABLE Area (DMA nvarchar(50) NOT NULL PRIMARY KEY, GridRef nvarchar(50), PostCode nvarchar(50), GUID uniqueidentifier)",
                "CREATE TABLE Permalog (SerialNumber bigint NOT NULL PRIMARY KEY, Location nvarchar(50), Address1 nvarchar(50), " +
                    "AdditionalInfo nvarchar(50), TimeDate datetime, Address2 nvarchar(50), DMA nvarchar(50))",
                "CREATE TABLE Log (GUID uniqueidentifier NOT NULL PRIMARY KEY, SerialNumber bigint NOT NULL, Level int, Spread int, " +
                    "LeakStatus nvarchar(50), TimeDate datetime)");
        }

        /// <summary>
        /// Adds the LiftAndShift and Version tables to a database that lacks them.
        /// </summary>
        public void CreateLsAndVersionTables()
        {
            SqlCeConnection conn = new SqlCeConnection(_sConn);
            conn.Open();
            try
            {
                // Each table is checked on its own, so a database that already has one of the two
                // gets only the other.
                if (!TableExists(conn, "LiftAndShift"))
                    ExecuteCommand(conn, "CREATE TABLE LiftAndShift (SerialNumber bigint NOT NULL PRIMARY KEY, DMA nvarchar(50), " +
                        "LiftedStatus nchar(1), DeployedStatus nchar(1), TimeDate datetime)");
                if (!TableExists(conn, "Version"))
                {
                    ExecuteCommand(conn, "CREATE TABLE Version (Version nvarchar(20))");
                    ExecuteCommand(conn, "INSERT INTO Version (Version) VALUES ('" + DB_VERSION + "')");
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the database's version, or an empty string for a database made before
        /// the Version table.
        /// </summary>
        public string CheckVersion()
        {
            SqlCeConnection conn = new SqlCeConnection(_sConn);
            conn.Open();
            try
            {
                if (!TableExists(conn, "Version"))
                    return "";
                SqlCeCommand sqlCommand = conn.CreateCommand();
                sqlCommand.CommandText = "SELECT Version FROM Version";
                object version = sqlCommand.ExecuteScalar();
                // An empty Version table also gives an empty string, because ExecuteScalar then
                // yields null.
                return (version == null || version == DBNull.Value) ? "" : (string)version;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// The probe query is the test: any SqlCeException it raises, not only one for a missing
        /// table, makes this return false.
        /// </summary>
        private bool TableExists(SqlCeConnection conn, string table)
        {
            SqlCeCommand sqlCommand = conn.CreateCommand();
            sqlCommand.CommandText = "SELECT COUNT(*) FROM " + table;
            try
            {
                sqlCommand.ExecuteScalar();
                return true;
            }
            catch (SqlCeException)
            {
                return false;
            }
        }

        /// <summary>
        /// A command that throws stops the ones after it, but those already run stay applied, and
        /// the connection is still closed.
        /// </summary>
        private void ExecuteCommands(params string[] commands)
        {
            SqlCeConnection conn = new SqlCeConnection(_sConn);
            conn.Open();
            try
            {
                foreach (string command in commands)
                    ExecuteCommand(conn, command);
            }
            finally
            {
                conn.Close();
            }
        }

        private void ExecuteCommand(SqlCeConnection conn, string command)
        {
            SqlCeCommand sqlCommand = conn.CreateCommand();
            sqlCommand.CommandText = command;
            sqlCommand.ExecuteNonQuery();
        }
    }
}
