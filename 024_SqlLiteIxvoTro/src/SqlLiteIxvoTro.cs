using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace SqlLiteIxvoTro
{
    public class SqlLiteIxvoTro : SqLiteLogic, IDisposable
    {
        private readonly string _dbConnection;
        private readonly bool _isNetworkConn;

        public SqlLiteIxvoTro()
        {
            _dbConnection = string.Empty;
        }

        public SqlLiteIxvoTro(string dbConnection)
        {
            _dbConnection = dbConnection;
            TryOpenConnection();
        }

        public SqlLiteIxvoTro(string inputFile, string password, bool isDbReadOnly, bool createFile, bool passwordProtected)
        {
            if (createFile
                && isDbReadOnly)
            {
                // The combination is rejected before any file is created or opened.
                throw new Exception("Logical exception: createFile && isDbReadOnly not allowed!");
            }

            if (createFile)
            {
                CreateFile(inputFile);
            }

            var fileTmp = inputFile;
            if (fileTmp.StartsWith(@"\\"))
            {
                // A path starting with two backslashes is a UNC share; this flag picks the
                // two-argument SQLiteConnection constructor in TryOpenConnection.
                _isNetworkConn = true;
            }
            _dbConnection = "Data Source=" + fileTmp + ";";

            if (isDbReadOnly)
            {
                _dbConnection += "Read Only=True;";
            }

            var connection = TryOpenConnection();
            using (var msystemCommand = connection.CreateCommand())
            {
                msystemCommand.CommandText = "PRAGMA cipher_license = '<cipher-license>'";
                msystemCommand.ExecuteNonQuery();
            }

            if (passwordProtected)
            {
                using (var cmd = connection.CreateCommand())
                {
                    // Quotes in the password are doubled so it stays one SQL literal, and a null
                    // password becomes an empty key.
                    cmd.CommandText = "PRAGMA key='" + (password ?? "").Replace("'", "''") + "';";
                    cmd.ExecuteNonQuery();
                }
            }

            using (var msystemCommand = connection.CreateCommand())
            {
                //https://sqlite.org/pragma.html#pragma_journal_mode
                msystemCommand.CommandText = "PRAGMA journal_mode = OFF;";
                // With the journal off, no rollback journal is written, so an interrupted write
                // cannot be rolled back.
                msystemCommand.ExecuteNonQuery();
            }

        }

        public SqlLiteIxvoTro(Dictionary<string, string> connectionOpts)
        {
            var str = "";
            foreach (var opt in connectionOpts)
                str += opt.Key + "=" + opt.Value + @"; ";
            // Each pair adds "key=value; ". Trim drops the last space, and Length is read from the
            // untrimmed text, so the Substring keeps all of it: {Data Source: a.db} gives "Data
            // Source=a.db;". The string is only stored here, not opened.
            str = str.Trim().Substring(0, str.Length - 1);
            _dbConnection = str;
        }

        public void BackupDataBaseTo(SqlLiteIxvoTro dbInterface)
        {
            // Copies the main database of this connection into the main database of the target.
            // The -1 copies all pages in one step, with no progress callback. Both connections
            // must already be open.
            _connection.BackupDatabase(dbInterface._connection, "main", "main", -1, null, 0);
        }

        private SQLiteConnection TryOpenConnection()
        {
            if (_connection == null)
            {
                // Opens only when no connection exists yet; later calls return the one already
                // cached.
                _connection = _isNetworkConn
                    ? new SQLiteConnection(_dbConnection, true)
                    : new SQLiteConnection(_dbConnection);
                _connection.Open();
            }
            return _connection;
        }

        public void Dispose()
        {
            try
            {
                if (_connection != null)
                {
                    _connection.Close();
                    _connection = null;
                    // The reference is dropped and a collection is forced after the close. Any
                    // exception raised while closing is ignored.
                    System.GC.Collect();
                }
            }
            catch (Exception e)
            {
            }
        }
    }
}
