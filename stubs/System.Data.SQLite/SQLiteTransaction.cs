// Stand-in for System.Data.SQLite.SQLiteTransaction: hands every call on to Mono.Data.Sqlite.SqliteTransaction.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteTransaction : DbTransaction
    {
        private readonly SQLiteConnection _connection;
        internal readonly SqliteTransaction Inner;

        internal SQLiteTransaction(SQLiteConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        /// <summary>
        /// Still returns the connection after Commit or Rollback, where System.Data.SQLite returns
        /// null.
        /// </summary>
        protected override DbConnection DbConnection { get { return _connection; } }

        public override void Commit()
        {
            SQLiteException.Run(() => { Inner.Commit(); return 0; });
        }

        public override void Rollback()
        {
            SQLiteException.Run(() => { Inner.Rollback(); return 0; });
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
}
