/*
 * Declares the contract for a SQL command tied to a connector, and the kinds of statement the
 * factory accepts.
 */
namespace SchedulerDataLayer.SqliteCommands
{
    public interface ISQLiteCommand
    {
        SqliteConnector SqLiteConnection { get; }
        void ExecuteQuery();
        string Query { get; }
    }

    public enum SqlCommandType
    {
        Insert,
        Update,
        Delete,
        Select
    }
}
