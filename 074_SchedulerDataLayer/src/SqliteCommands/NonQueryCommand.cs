/*
 * Holds one SQL statement and its connector, and runs the statement as a non-query when asked.
 */
using System;
using System.Data.SQLite;

namespace SchedulerDataLayer.SqliteCommands
{
    public class NonQueryCommand : ISQLiteCommand
    {
        public string Query { get; private set; }
        public SqliteConnector SqLiteConnection { get; private set; }

        public void ExecuteQuery()
        {
            // The connector's connection must already be open; the command only uses it and does
            // not open or close it.
            SQLiteCommand cmd = new SQLiteCommand(Query, SqLiteConnection.SqliteConnection);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                // Callers get a plain Exception carrying only the message; the SQLite error type
                // and inner exception are not kept.
                throw new Exception(exp.Message);
            }
        }

        public NonQueryCommand(SqliteConnector _sqliteConnector, string query)
        {
            SqLiteConnection = _sqliteConnector;
            Query = query;
        }
    }
}
