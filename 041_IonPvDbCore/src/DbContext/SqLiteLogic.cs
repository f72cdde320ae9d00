/*
 * Wraps one SQLiteConnection with helpers that build SQL text and run it. Connection starts null
 * and is set and opened by a derived class, so that must happen before any helper is used. Update
 * and Insert pass values as numbered parameters @p0, @p1 and so on, while table names, column
 * names and where clauses go into the SQL as given. Update, Delete, ClearTable, ClearDb and
 * CreateTable report failure as false; GetDataTable, ExecuteNonQuery, ExecuteScalar and Insert
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace Ion.PvDb.Core.DbContext
{
    public class SqLiteLogic
    {
        protected SQLiteConnection Connection = null;

        internal void CreateFile(string fileName)
        {
            // Only makes the database file; no connection is opened here.
            SQLiteConnection.CreateFile(fileName);
        }

        public System.Data.DataTable GetDataTable(string sql)
        {
            var dt = new System.Data.DataTable();
            try
            {
                var SQLiteCommand = new SQLiteCommand(Connection) { CommandText = sql };
                // An adapter fills without the keys of the reader's schema, which Load would add
                // and then merge or reject rows that repeat a key value, e.g. from a join.
                new SQLiteDataAdapter(SQLiteCommand).Fill(dt);
            }
            catch (Exception ex)
            {
                // Rethrows only the message as a plain Exception, so the caller loses the original
                // exception type and stack trace.
                throw new Exception(ex.Message);
            }
            return dt;
        }

        public int ExecuteNonQuery(string sql)
        {
            var cmd = new SQLiteCommand(Connection);
            cmd.CommandText = sql;
            return cmd.ExecuteNonQuery();
        }

        public string ExecuteScalar(string sql)
        {
            var cmd = new SQLiteCommand(Connection);
            cmd.CommandText = sql;
            var o = cmd.ExecuteScalar();
            // Both "no result row" and a SQL NULL give an empty string, since DBNull.ToString
            // returns one.
            if (o != null) return o.ToString();
            return "";
        }

        public bool Update(string tableName, Dictionary<string, string> data, string where)
        {
            var str = "";
            var ans = true;
            var cmd = new SQLiteCommand(Connection);
            if (data.Count >= 1)
            {
                var index = 0;
                foreach (var row in data)
                {
                    var parameterName = "@p" + index++;
                    // Each pair becomes "Key = @pN", e.g. {Name:"A", Power:"300"} gives " Name =
                    // @p0, Power = @p1" once the trailing comma is trimmed; a null value is stored
                    // as an empty string.
                    str = str + " " + row.Key + " = " + parameterName + ",";
                    cmd.Parameters.AddWithValue(parameterName, row.Value ?? string.Empty);
                }
                str = str.TrimEnd(',');
            }
            try
            {
                // With an empty dictionary nothing follows "set", so the statement fails and the
                // catch turns that into false.
                cmd.CommandText = "update " + tableName + " set " + str + " where " + where + ";";
                cmd.ExecuteNonQuery();
            }
            catch
            {
                ans = false;
            }
            return ans;
        }

        public bool Delete(string tableName, string where)
        {
            var ans = true;
            try
            {
                ExecuteNonQuery("delete from " + tableName + " where " + where + ";");
            }
            catch (Exception)
            {
                ans = false;
            }
            return ans;
        }

        public bool Insert(string tableName, Dictionary<string, string> data)
        {
            var str1 = "";
            var str2 = "";
            var cmd = new SQLiteCommand(Connection);
            var index = 0;
            foreach (var row in data)
            {
                var parameterName = "@p" + index++;
                str1 = str1 + " " + row.Key + ",";
                str2 = str2 + " " + parameterName + ",";
                // Null and empty values are both inserted as an empty string. Unlike Update, a
                // failing insert throws, so true is the only value returned.
                cmd.Parameters.AddWithValue(parameterName, !string.IsNullOrEmpty(row.Value) ? row.Value : string.Empty);
            }
            str1 = str1.TrimEnd(',');
            str2 = str2.TrimEnd(',');
            cmd.CommandText = "insert into " + tableName + "(" + str1 + ") values(" + str2 + ");";
            cmd.ExecuteNonQuery();
            return true;
        }

        public bool ClearDb()
        {
            try
            {
                var dataTable = GetDataTable("select NAME from SQLITE_MASTER where type='table' order by NAME;");
                foreach (System.Data.DataRow dataRow in dataTable.Rows)
                {
                    // ClearTable's result is not checked, so ClearDb returns true even when a
                    // table was not emptied; only a failure to list the tables gives false.
                    ClearTable(dataRow["NAME"].ToString());
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ClearTable(string table)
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

        public bool CreateTable(string tableName, List<string> data)
        {
            // Joins the column definitions with commas, e.g. ["Id INTEGER", "Name TEXT"] becomes "
            // Id INTEGER, Name TEXT".
            var str = data.Aggregate("", (current, val) => current + " " + val + ",");
            str = str.TrimEnd(',');
            try
            {
                ExecuteNonQuery("CREATE TABLE " + tableName + "(" + str + ");");
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public SQLiteConnection GetConnection()
        {
            return Connection;
        }
    }
}
