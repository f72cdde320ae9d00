// Stand-in for System.Data.SQLite.SQLiteException: carries the errors that Mono.Data.Sqlite raises.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    [Serializable]
    public class SQLiteException : DbException
    {
        public SQLiteException(string message) : base(message)
        {
        }

        public SQLiteException(string message, Exception innerException) : base(message, innerException)
        {
        }

        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SqliteException e)
            {
                // Keeps only the message and inner exception; System.Data.SQLite's exception also
                // reports the SQLite result code.
                throw new SQLiteException(e.Message, e);
            }
        }
    }
}
