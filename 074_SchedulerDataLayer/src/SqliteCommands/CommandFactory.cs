/*
 * Turns a command type into an executable command bound to a connector and SQL text.
 */
using System;

namespace SchedulerDataLayer.SqliteCommands
{
    public class CommandFactory
    {
        public static SchedulerDataLayer.SqliteCommands.ISQLiteCommand CreateCommand(SqlCommandType commandType, SqliteConnector connector, string query)
        {
            switch (commandType)
            {
                // The three writing types share one class, since none of them returns rows.
                case SqlCommandType.Insert:
                case SqlCommandType.Update:
                case SqlCommandType.Delete:
                    return new NonQueryCommand(connector, query);
                // Select and any value outside the enum throw; reads go through SqliteConnector's
                // ExecuteWhereQuery and GetTable instead.
                case SqlCommandType.Select:
                default:
                    throw new Exception("Not defined command");
            }
        }
    }
}
