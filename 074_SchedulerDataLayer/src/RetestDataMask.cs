/*
 * Writes single RetestDates rows for one RetestData through a SqliteConnector, building each
 * statement with string.Format and escaping text through EscapeSqlText. RetestDataMaskHelper runs
 * arbitrary SELECTs and reads Id, and optionally SOUniqueId, into strings; CheckDuplicates relies
 * on the tuple form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SchedulerDataLayer
{
    public class RetestDataMask : IDisposable
    {
        public SqliteConnector Connector { get; set; } 
        public RetestData RetestData { get; set; }

        public const string InsertQuery = @"INSERT INTO RetestDates (FileId, SOUniqueId, BaseId, RetestDate, TestDate, Caption, AppID, Location, Description, Status) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}')";
        public const string DeletedQuery = "Delete from RetestDates Where Deleted='1'";
        public const string DeletedAllQuery = "Delete from RetestDates";
        public const string SetAsDeleteQuery = "";
        /// <summary>
        /// Deleting also hides the row, so a deleted entry is not shown even before DeletedQuery
        /// purges it.
        /// </summary>
        public const string MarkDeletedQuery = @"Update RetestDates Set Deleted='1', Visible='0' WHERE Id='{0}'";
        public const string MarkVisibleQuery = @"Update RetestDates Set Visible='{0}' WHERE Id IN ({1})";
        public const string MarkDeletedQueryByFileID = @"Update RetestDates Set Deleted='1', Visible='0' WHERE FileId = '{0}'";
        /// <summary>
        /// Every update forces Visible to 1, so a row hidden as a duplicate reappears until
        /// CheckDuplicates runs again.
        /// </summary>
        public const string UpdateQuery = @"UPDATE RetestDates SET RetestDate = '{0}', TestDate = '{1}', Caption = '{2}',AppID = '{3}',Location = '{4}',Description= '{5}', Visible='1' WHERE Id = '{6}'";

        public const string SelectByUniqueIdQuery = "Select * FROM RetestDates WHERE SOUniqueId='{0}' AND Deleted='0'";
        public const string SelectByFileIdQuery = "Select * FROM RetestDates WHERE FileId='{0}'";
        
        public const string SelectRetestDatesGroupByFileId = "Select * From RetestDates Where Deleted=0 Group By FileId, RetestDate ";
        
        public RetestDataMask(RetestData _retestData, SqliteConnector connector)
        {
            this.Connector = connector;
            this.RetestData = _retestData;
        }
        /// <summary>
        /// Returns the connector's ExecuteNonQuery result for the single row keyed by
        /// RetestData.Id.
        /// </summary>
        public int MarkDeleted()
        {
            string query = string.Format(MarkDeletedQuery, RetestData.Id);
            return Connector.ExecuteNonQuery(query);           
        }

        /// <summary>
        /// Changes visibale to 1 or 0 where Id is in List of integers
        /// </summary>
        public int MarkVisible(int visible, List<int> ids)
        {
            // Ids are joined with commas and left unquoted, so visible 0 with ids 3 and 7 gives
            // Set Visible='0' WHERE Id IN (3,7).
            string query = string.Format(MarkVisibleQuery, visible, string.Join(",", ids));
            return Connector.ExecuteNonQuery(query);
        }

        /// <summary>
        /// FileId comes from the owning FileData, so its Id must already be set by
        /// FileDataMask.InsertToDB. The Description column always receives the literal text
        /// description, and Deleted and Visible are not listed, so they take the table's defaults.
        /// </summary>
        internal void InsertToDB()
        {
            try
            {
                //Insert record when file is imported
                var query = string.Format(RetestDataMask.InsertQuery, RetestData.FileId, SchedulerTransactionHelper.EscapeSqlText(RetestData.StructureObjectUniqueId), SchedulerTransactionHelper.EscapeSqlText(RetestData.BaseObjectId), RetestData.RetestDate.ToString("yyyy-MM-ddTHH:mm:ss"), RetestData.TestDate.ToString("yyyy-MM-ddTHH:mm:ss"), SchedulerTransactionHelper.EscapeSqlText(RetestData.Caption), SchedulerTransactionHelper.EscapeSqlText(RetestData.AppID), SchedulerTransactionHelper.EscapeSqlText(RetestData.Location), "description", RetestData.Status);
                Connector.ExecuteNonQuery(query);


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateRetestInfo()
        {
            try
            {
                // Changes only the date and text columns and sets Visible. Status, BaseId,
                // SOUniqueId and Deleted keep their stored values, and Description is overwritten
                // with the literal description.
                var query = string.Format(RetestDataMask.UpdateQuery, RetestData.RetestDate.ToString("yyyy-MM-ddTHH:mm:ss"), RetestData.TestDate.ToString("yyyy-MM-ddTHH:mm:ss"), SchedulerTransactionHelper.EscapeSqlText(RetestData.Caption), SchedulerTransactionHelper.EscapeSqlText(RetestData.AppID), SchedulerTransactionHelper.EscapeSqlText(RetestData.Location), "description", RetestData.Id);
                Connector.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Nothing to release; Connector is shared and left open.
        /// </summary>
        public void Dispose()
        {
            
        }
    }

    public static class RetestDataMaskHelper
    {
        /// <summary>
        /// Reads only the Id column of each row, as text, so the query must select a column named
        /// Id; an empty result gives an empty list.
        /// </summary>
        public static List<string> GetStringList(string WhereQuery, SqliteConnector sqlConn)
        {
            List<string> list = new List<string>();
            try
            {
                var reader = sqlConn.ExecuteWhereQuery(WhereQuery);
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        list.Add(Convert.ToInt32(reader["Id"]).ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }

        /// <summary>
        /// Item1 is Id and Item2 is SOUniqueId, both read by column name, so the order of columns
        /// in the SELECT does not matter.
        /// </summary>
        public static List<Tuple<string, string>> GetTupleList(string WhereQuery, SqliteConnector sqlConn)
        {
            List<Tuple<string, string>> list = new List<Tuple<string, string>>();
            try
            {
                var reader = sqlConn.ExecuteWhereQuery(WhereQuery);
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        list.Add(new Tuple<string, string>(Convert.ToInt32(reader["Id"]).ToString(), (string)reader["SOUniqueId"]));
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }

    }
}
