// Stand-in for System.Data.SQLite.SQLiteDataAdapter: fills tables through the SQLiteCommand stand-in.
using System.Data.Common;

namespace System.Data.SQLite
{
    public class SQLiteDataAdapter : DbDataAdapter
    {
        /// <summary>
        /// The adapter opens its own connection for the query and closes it again after each Fill.
        /// </summary>
        public SQLiteDataAdapter(string commandText, string connectionString)
        {
            SelectCommand = new SQLiteCommand(commandText, new SQLiteConnection(connectionString));
        }

        /// <summary>
        /// Fills through the given command and its connection, which Fill leaves open when it was open.
        /// </summary>
        public SQLiteDataAdapter(SQLiteCommand command)
        {
            SelectCommand = command;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && SelectCommand != null)
            {
                SelectCommand.Connection?.Dispose();
                SelectCommand.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
