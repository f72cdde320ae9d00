/*
 * Wraps one SQLite connection, which a derived class assigns and opens, with helpers that build
 * SQL text from table names, column-value maps and raw where clauses and run it. The query helpers
 * return a DataTable or a scalar as a string. The write helpers report failure as false instead of
 * throwing. ClearDb reads the table list from SQLITE_MASTER and empties each table through
 * ClearTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using ExceptionHandler;

namespace SqlLiteIxvoTro
{
    public class SqLiteLogic
    {
        /// <summary>
        /// Every command built in this class runs on this connection, so it must be open before any
        /// helper is called.
        /// </summary>
        protected SQLiteConnection _connection;

        internal void CreateFile(string fileName)
        {
            SQLiteConnection.CreateFile(fileName);
        }

        public DataTable GetDataTable(string sql)
        {
            var dt = new DataTable();
            try
            {
                var cmd = new SQLiteCommand(_connection)
                {
                    CommandText = sql
                };
                // An adapter fills without the keys of the reader's schema, which Load would add
                // and then merge or reject rows that repeat a key value, e.g. from a join.
                new SQLiteDataAdapter(cmd).Fill(dt);
            }
            catch (Exception e)
            {
                // Rethrows with only the message, so callers get a plain Exception without the
                // original type, stack or inner exception.
                throw new Exception(e.Message);
            }
            return dt;
        }

        public int ExecuteNonQuery(string sql)
        {
            var msystemCommand = new SQLiteCommand(_connection) { CommandText = sql };
            return msystemCommand.ExecuteNonQuery();
        }

        public string ExecuteScalar(string sql)
        {
            var msystemCommand = new SQLiteCommand(_connection)
            {
                CommandText = sql
            };
            var value = msystemCommand.ExecuteScalar();
            // A null result, as from a query with no rows, becomes an empty string; a database
            // NULL arrives as DBNull, whose text is also empty.
            return value != null ? value.ToString() : "";
        }

        public bool Update(String tableName, Dictionary<string, string> data, String where)
        {
            var vals = "";
            var returnCode = true;
            if (data.Count >= 1)
            {
                // Each pair becomes " key = 'value'," with single quotes doubled, e.g. {name:
                // O'Neil} gives " name = 'O''Neil',"; the next line cuts the final comma.
                vals = data.Aggregate(vals, (current, val) => current + (" " + val.Key + " = '" + val.Value.Replace("'", "''") + "',"));
                vals = vals.Substring(0, vals.Length - 1);
            }
            try
            {
                ExecuteNonQuery("update " + tableName + " set " + vals + " where " + where + ";");
            }
            catch
            {
                // Any failure, including a malformed where clause, is reported only as false, with
                // nothing logged.
                returnCode = false;
            }
            return returnCode;
        }

        public bool Delete(String tableName, String where)
        {
            var returnCode = true;
            try
            {
                ExecuteNonQuery("delete from " + tableName + " where " + where + ";");
            }
            catch (Exception e)
            {
                // Unlike Update and Insert, a failed delete is logged with its table and where
                // clause before returning false.
                Logger.IonLogger.Error(e, "Delete(" + tableName + ", " + where + ")");
                returnCode = false;
            }
            return returnCode;
        }

        public bool Insert(String tableName, Dictionary<String, String> data)
        {
            string cols = "";
            string vals = "";
            Boolean returnCode = true;
            foreach (KeyValuePair<string, string> val in data)
            {
                cols += " " + val.Key + ",";
                // Null and empty values both become '', since concatenating null adds nothing, so
                // they are stored as an empty string rather than SQL NULL.
                vals += " '" + (!String.IsNullOrEmpty(val.Value) ? val.Value.Replace("'", "''") : null) + "',";
            }
            // Both lists lose their trailing comma, so data must hold at least one entry.
            cols = cols.Substring(0, cols.Length - 1);
            vals = vals.Substring(0, vals.Length - 1);
            try
            {
                ExecuteNonQuery("insert into " + tableName + "(" + cols + ") values(" + vals + ");");
            }
            catch (Exception e)
            {
                returnCode = false;
            }
            return returnCode;
        }

        public bool ClearDb()
        {
            try
            {
                // Only rows of type 'table' are listed, so views and indexes are left alone, and
                // tables are emptied, not dropped.
                DataTable tables = GetDataTable("select NAME from SQLITE_MASTER where type='table' order by NAME;");

                foreach (DataRow table in tables.Rows)
                {
                    // ClearTable turns its own failures into false, which is not checked here, so
                    // ClearDb returns false only when the listing query throws.
                    ClearTable(table["NAME"].ToString());
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ClearTable(String table)
        {
            try
            {
                ExecuteNonQuery("delete from " + table + ";");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool CreateTable(String tableName, List<string> data)
        {

            Boolean returnCode = true;
            // Each entry is a full column definition such as "id integer", joined with commas; the
            // trim below needs at least one entry.
            string cols = data.Aggregate("", (current, val) => current + string.Format(" {0},", val));
            cols = cols.Substring(0, cols.Length - 1);
            try
            {
                ExecuteNonQuery("CREATE TABLE " + tableName + "(" + cols + ");");
            }
            catch (Exception e)
            {
                returnCode = false;
            }
            return returnCode;
        }
    }
}
