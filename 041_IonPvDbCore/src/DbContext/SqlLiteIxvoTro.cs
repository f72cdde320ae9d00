using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Ion.PvDb.Core.DbContext
{
    public class SqlLiteIxvoTro : SqLiteLogic, IDisposable
    {
        private readonly bool _isNetworkConn;

        private readonly string _dbConnection;

        public SqlLiteIxvoTro()
        {
            _dbConnection = string.Empty;
        }

        public SqlLiteIxvoTro(string dbConnection)
        {
            _dbConnection = dbConnection;
            TryOpenConnection();
        }

        /// <summary>
        /// A non-empty password marks the database as encrypted; this path never creates the file.
        /// </summary>
        public SqlLiteIxvoTro(string inputFile, string password, bool isDbReadOnly) : this(inputFile, password, isDbReadOnly, false, (!string.IsNullOrEmpty(password)))
        {
        }

        public SqlLiteIxvoTro(string inputFile, string password, bool isDbReadOnly, bool createFile, bool passwordProtected)
        {
            if (createFile && isDbReadOnly)
                throw new Exception("Logical exception: createFile && isDbReadOnly not allowed!");

            if (createFile)
                CreateFile(inputFile);

            var dbFile = inputFile;
            // A path starting with two backslashes marks a network connection, which
            // TryOpenConnection opens with parseViaFramework set to true.
            if (dbFile.StartsWith(@"\\"))
                _isNetworkConn = true;

            _dbConnection = "Data Source=" + dbFile + ";";
            if (isDbReadOnly) _dbConnection += "Read Only=True;";
            var sqLiteConnection = TryOpenConnection();

            using (var cmd = sqLiteConnection.CreateCommand())
            {
                cmd.CommandText = "PRAGMA cipher_license = '<CIPHER_LICENSE_KEY>'";
                cmd.ExecuteNonQuery();
            }

            if (passwordProtected)
                using (var cmd = sqLiteConnection.CreateCommand())
                {
                    // Single quotes are doubled so the password stays one SQL literal, e.g. ab'c
                    // is sent as 'ab''c'; a null password gives an empty key.
                    cmd.CommandText = "PRAGMA key='" + (password ?? string.Empty).Replace("'", "''") + "';";
                    cmd.ExecuteNonQuery();
                }
            else
                using (var cmd = sqLiteConnection.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA journal_mode = OFF;";
                    cmd.ExecuteNonQuery();
                }
        }

        public SqlLiteIxvoTro(Dictionary<string, string> connectionOpts)
        {
            var str = "";
            foreach (var row in connectionOpts)
                str = str + row.Key + "=" + row.Value + "; ";
            str = str.Trim().Substring(0, str.Length - 1);
            _dbConnection = str;
        }

        public void BackupDataBaseTo(SqlLiteIxvoTro dbInterface)
        {
            // Copies this connection's main database into the target's main database, all pages in
            // one step (-1) with no callback; both connections must already be open.
            Connection.BackupDatabase(dbInterface.Connection, "main", "main", -1, null, 0);
        }

        private SQLiteConnection TryOpenConnection()
        {
            // Opens at most once; later calls return the same connection.
            if (Connection is null)
            {
                Connection = _isNetworkConn ? new SQLiteConnection(_dbConnection, true) : new SQLiteConnection(_dbConnection);
                Connection.Open();
            }

            return Connection;
        }

        public void Dispose()
        {
            try
            {
                // Nulling Connection makes a second Dispose do nothing; any exception from Close
                // is ignored.
                if (Connection != null)
                {
                    Connection.Close();
                    Connection = null;
                    GC.Collect();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
