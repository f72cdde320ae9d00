/*
 * Owns one SQLite connection to Data\Scheduler.db under the application folder, creating the file
 * with its Files and RetestDates tables on first use. Queries run as readers, as non-queries or
 * into DataTables over that connection. BeginTransaction stores a transaction in Transaction,
 * CloseOnCatch rolls it back, and CloseOnFinally disposes it and the connection.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using System.IO;
using System.Data;
using Manager.Util;

namespace SchedulerDataLayer
{
    public class SqliteConnector : IDisposable
    {
        private SQLiteConnection sqlite;
        /// <summary>
        /// This statement has no IF NOT EXISTS, so it must only run against the freshly created
        /// empty file.
        /// </summary>
        private const string CreateFilesTableStatement = "CREATE TABLE \"Files\" (\"Id\" INTEGER PRIMARY KEY  AUTOINCREMENT  NOT NULL  UNIQUE , \"FullPath\" VARCHAR NOT NULL  UNIQUE , \"CreatedDate\" DATETIME NOT NULL , \"ModifiedDate\" DATETIME NOT NULL , \"Size\" TEXT NOT NULL , \"RegionId\" INTEGER NOT NULL,\"Deleted\" INTEGER NOT NULL  DEFAULT 0)";
        private const string CreateRetestDatesTableStatement = "create table if not exists RetestDates (\"Id\" INTEGER PRIMARY KEY AUTOINCREMENT  NOT NULL  UNIQUE , \"FileId\" INTEGER NOT NULL, \"SOUniqueId\" TEXT NOT NULL ,\"BaseId\" TEXT,\"RetestDate\" DATETIME NOT NULL, \"TestDate\" DATETIME NULL, \"Caption\" TEXT NOT NULL, \"AppID\" TEXT NOT NULL, \"Location\" TEXT NOT NULL, \"Description\" TEXT NOT NULL, \"Status\" INTEGER, \"Visible\" INTEGER NOT NULL DEFAULT 1, \"Deleted\" INTEGER NOT NULL DEFAULT 0)";
        /// <summary>
        /// Both fields must name the same file, because the constructor checks existence with
        /// DBFileName but opens through ConnectionString.
        /// </summary>
        private string DBFileName = Path.Combine(Application.StartupPath, @"Data\Scheduler.db");
        private string ConnectionString = "Data Source=" + Application.StartupPath + "\\Data\\Scheduler.db;Version=3;";
        /// <summary>
        /// The scheduler's threads start together: one creates the missing file while the others
        /// wait, as a second CreateFile would empty the database the first has begun to fill.
        /// </summary>
        private static readonly object CreateLock = new object();
        public SqliteConnector()
        {
            try
            {
                FileInfo fileDB = new FileInfo(DBFileName);
                // Without braces the lock covers the whole if and else, so opening an existing
                // file is serialized as well.
                lock (CreateLock)
                if (!fileDB.Exists)
                {
                    string dir = Path.GetDirectoryName(DBFileName);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    SQLiteConnection.CreateFile(DBFileName);
                    sqlite = new SQLiteConnection(ConnectionString);
                    sqlite.Open();
                    new SQLiteCommand(CreateFilesTableStatement, sqlite).ExecuteNonQuery();
                    new SQLiteCommand(CreateRetestDatesTableStatement, sqlite).ExecuteNonQuery();
                }
                else
                {
                    try
                    {
                        sqlite = new SQLiteConnection(ConnectionString);
                        sqlite.Open();
                    }
                    catch (Exception ex)
                    {
                        MLogger.WriteError("SqliteConnector(): " + ex.Message, false);
                        throw ex;
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// The argument is used as the whole connection string, not as a file path, and the
        /// connection stays closed until BeginTransaction opens it.
        /// </summary>
        public SqliteConnector(string pathToFileDB)
        {
            sqlite = new SQLiteConnection(pathToFileDB);
        }

        public SQLiteConnection SqliteConnection
        {
            get { return sqlite; }
        }

        public SQLiteTransaction Transaction { get; set; }

        /// <summary>
        /// The reader is returned unread; the caller must consume and dispose it while the
        /// connection stays open.
        /// </summary>
        public SQLiteDataReader ExecuteWhereQuery(string query)
        {
            SQLiteCommand cmd = new SQLiteCommand(query, sqlite);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Returns the row count reported by SQLite; failures come back as a plain Exception with
        /// only the message.
        /// </summary>
        public int ExecuteNonQuery(string query)
        {
            SQLiteCommand cmd = new SQLiteCommand(query, sqlite);
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
        }

        /// <summary>
        /// Reopens a connection that GetTable closed or that was never opened, then stores the
        /// transaction for the Close methods.
        /// </summary>
        public void BeginTransaction()
        {
            if (SqliteConnection.State != ConnectionState.Open)
                SqliteConnection.Open();
            Transaction = SqliteConnection.BeginTransaction();
        }

        /// <summary>
        /// Closes the shared connection if it is open and fills from a separate connection built
        /// from the same connection string, so the shared connection is left closed afterwards.
        /// </summary>
        public DataTable GetTable(string query)
        {
            if (SqliteConnection.State == ConnectionState.Open)
                SqliteConnection.Close();
                DataTable dt = new DataTable();

                using (SQLiteDataAdapter a = new SQLiteDataAdapter(query, sqlite.ConnectionString))
                {
                    // Rows keep the Added state instead of being accepted as unchanged.
                    a.AcceptChangesDuringFill=false;
                    a.Fill(dt);
                }
                return dt;
        }

        /// <summary>
        /// Rolls back the current transaction, ignoring a SQLite failure of the rollback, and
        /// disposes it; the connection stays open and Transaction still holds the reference.
        /// </summary>
        public void CloseOnCatch()
        {
            if (Transaction != null)
                try
                {
                    Transaction.Rollback();
                }
                catch (System.Data.SQLite.SQLiteException)
                {
                }
                finally
                {
                    Transaction.Dispose();
                }
        }

        /// <summary>
        /// Disposes the transaction, then closes and disposes the connection; a SQLite error while
        /// closing is ignored so that disposal still runs.
        /// </summary>
        public void CloseOnFinally()
        {
            if (Transaction != null)
                Transaction.Dispose();

            if (SqliteConnection != null)
                try
                {
                    SqliteConnection.Close();
                }
                catch (System.Data.SQLite.SQLiteException)
                {
                }
                finally
                {
                    SqliteConnection.Dispose();
                }
        }

        public void Dispose()
        {
            sqlite.Close();
            sqlite.Dispose();
        }
    }
}
