// Stand-in for System.Data.SQLite.SQLiteConnection: hands every call on to Mono.Data.Sqlite.SqliteConnection.
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public delegate bool SQLiteBackupCallback(SQLiteConnection source, string sourceName, SQLiteConnection destination, string destinationName, int pages, int remainingPages, int totalPages, bool retry);

    public class SQLiteConnection : DbConnection
    {
        internal readonly SqliteConnection Inner;

        public SQLiteConnection() : this(string.Empty)
        {
        }

        public SQLiteConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString);
        }

        /// <summary>
        /// parseViaFramework only changes how the string is parsed; Mono's parser takes UNC paths as they are.
        /// </summary>
        public SQLiteConnection(string connectionString, bool parseViaFramework) : this(connectionString)
        {
        }

        public static void CreateFile(string databaseFileName)
        {
            SqliteConnection.CreateFile(databaseFileName);
        }

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        public override void Open()
        {
            SQLiteException.Run(() => { Inner.Open(); return 0; });
        }

        public override void Close()
        {
            Inner.Close();
        }

        public new SQLiteCommand CreateCommand()
        {
            return new SQLiteCommand(this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public new SQLiteTransaction BeginTransaction()
        {
            return new SQLiteTransaction(this, Inner.BeginTransaction());
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new SQLiteTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        /// <summary>
        /// The rowid of the last row inserted on this connection.
        /// </summary>
        public long LastInsertRowId
        {
            get
            {
                // Runs a SELECT through a fresh command, where System.Data.SQLite reads the native
                // value directly; the query inserts nothing, so the rowid it reports is unchanged.
                using (var command = CreateCommand())
                {
                    command.CommandText = "SELECT last_insert_rowid()";
                    return Convert.ToInt64(command.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// Copies sourceName of this database into destinationName of destination through SQLite's
        /// online backup API; pages below 1 copies everything in one step.
        /// </summary>
        public void BackupDatabase(SQLiteConnection destination, string destinationName, string sourceName, int pages, SQLiteBackupCallback callback, int retryMilliseconds)
        {
            var destinationDb = destination.Handle();
            var backup = NativeMethods.sqlite3_backup_init(destinationDb, destinationName, Handle(), sourceName);
            if (backup == IntPtr.Zero)
            {
                throw new SQLiteException(Marshal.PtrToStringAnsi(NativeMethods.sqlite3_errmsg(destinationDb)));
            }
            int rc;
            while (true)
            {
                rc = NativeMethods.sqlite3_backup_step(backup, pages);
                var retry = rc == NativeMethods.SQLITE_BUSY || rc == NativeMethods.SQLITE_LOCKED;
                if (rc != NativeMethods.SQLITE_OK && !retry)
                {
                    break;
                }
                if (callback != null && !callback(this, sourceName, destination, destinationName, pages,
                        NativeMethods.sqlite3_backup_remaining(backup), NativeMethods.sqlite3_backup_pagecount(backup), retry))
                {
                    break;
                }
                if (retry && retryMilliseconds > 0)
                {
                    System.Threading.Thread.Sleep(retryMilliseconds);
                }
            }
            NativeMethods.sqlite3_backup_finish(backup);
            if (rc != NativeMethods.SQLITE_DONE && rc != NativeMethods.SQLITE_OK)
            {
                throw new SQLiteException(Marshal.PtrToStringAnsi(NativeMethods.sqlite3_errmsg(destinationDb)));
            }
        }

        /// <summary>
        /// The native sqlite3 handle that Mono's connection keeps in its private SQLite3 object.
        /// </summary>
        private IntPtr Handle()
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var sqlite = typeof(SqliteConnection).GetField("_sql", flags).GetValue(Inner);
            if (sqlite == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            var handle = (CriticalHandle)sqlite.GetType().GetField("_sql", flags).GetValue(sqlite);
            return (IntPtr)typeof(CriticalHandle).GetField("handle", flags).GetValue(handle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    internal static class NativeMethods
    {
        internal const int SQLITE_OK = 0;
        internal const int SQLITE_BUSY = 5;
        internal const int SQLITE_LOCKED = 6;
        internal const int SQLITE_DONE = 101;

        // "sqlite3" is mapped to libsqlite3.so.0 by Mono's dllmap.
        [DllImport("sqlite3")]
        internal static extern IntPtr sqlite3_backup_init(IntPtr destination, string destinationName, IntPtr source, string sourceName);

        [DllImport("sqlite3")]
        internal static extern int sqlite3_backup_step(IntPtr backup, int pages);

        [DllImport("sqlite3")]
        internal static extern int sqlite3_backup_remaining(IntPtr backup);

        [DllImport("sqlite3")]
        internal static extern int sqlite3_backup_pagecount(IntPtr backup);

        [DllImport("sqlite3")]
        internal static extern int sqlite3_backup_finish(IntPtr backup);

        [DllImport("sqlite3")]
        internal static extern IntPtr sqlite3_errmsg(IntPtr db);
    }
}
