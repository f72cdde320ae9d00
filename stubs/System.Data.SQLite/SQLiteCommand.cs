// Stand-in for System.Data.SQLite.SQLiteCommand: hands every call on to Mono.Data.Sqlite.SqliteCommand.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteCommand : DbCommand
    {
        private readonly SqliteCommand _inner = new SqliteCommand();
        private SQLiteConnection _connection;
        private SQLiteTransaction _transaction;

        public SQLiteCommand()
        {
        }

        public SQLiteCommand(SQLiteConnection connection)
        {
            Connection = connection;
        }

        public SQLiteCommand(string commandText, SQLiteConnection connection) : this(connection)
        {
            CommandText = commandText;
        }

        public new SQLiteConnection Connection
        {
            get { return _connection; }
            set
            {
                _connection = value;
                _inner.Connection = value == null ? null : value.Inner;
            }
        }

        public override string CommandText { get { return _inner.CommandText; } set { _inner.CommandText = value; } }
        public override int CommandTimeout { get { return _inner.CommandTimeout; } set { _inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _inner.CommandType; } set { _inner.CommandType = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return _inner.UpdatedRowSource; } set { _inner.UpdatedRowSource = value; } }
        public override bool DesignTimeVisible { get { return _inner.DesignTimeVisible; } set { _inner.DesignTimeVisible = value; } }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (SQLiteConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }
        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set
            {
                _transaction = (SQLiteTransaction)value;
                _inner.Transaction = _transaction == null ? null : _transaction.Inner;
            }
        }

        public override void Cancel()
        {
            _inner.Cancel();
        }

        public override void Prepare()
        {
            _inner.Prepare();
        }

        protected override DbParameter CreateDbParameter()
        {
            return _inner.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            return SQLiteException.Run(() => _inner.ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            return SQLiteException.Run(() => _inner.ExecuteScalar());
        }

        public new SQLiteDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SQLiteDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new SQLiteDataReader(SQLiteException.Run(() => _inner.ExecuteReader(behavior)));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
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
}
