/*
 * Models one imported package file and mirrors it into the SQLite Files and RetestDates tables.
 * FileData holds the file's disk metadata, its region and the retest entries parsed from it.
 * FileDataMask pairs one FileData with a shared SqliteConnector and runs the SQL. The usual order
 * is to construct the FileData or call LoadFromFile so Retests is filled, then call InsertToDB,
 * which assigns Id before any retest is written. UpdateFileData later reconciles stored retests
 * against the parsed ones by StructureObjectUniqueId, and MarkDeleted flags the file row and all
 * of its retests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace SchedulerDataLayer
{
    public class FileData
    {
        public FileData()
        {

        }
        /// <summary>
        /// Reads disk metadata and parses the package at once, so any parse failure propagates out
        /// of the constructor.
        /// </summary>
        public FileData(FileInfo fi)
        {
            LoadFromFile(fi);
        }
        /// <summary>
        /// Copies disk metadata and takes the region from the caller without opening the package,
        /// so Retests stays null; InsertToDB and UpdateFileData enumerate Retests and need
        /// LoadFromFile to have run first.
        /// </summary>
        public FileData(FileInfo fi, int _region)
        {
            FilePath = fi.FullName;
            CreatedDate = fi.CreationTime;
            ModifiedDate = fi.LastWriteTime;
            Size = fi.Length;
            this.RegionId = _region;
        }
        /// <summary>
        /// Refreshes metadata, recomputes RegionId from the package and replaces Retests with a new
        /// list holding one RetestData per SO element that carries a retest property. Each entry
        /// keeps a reference to this instance, so its FileId follows Id.
        /// </summary>
        public void LoadFromFile(FileInfo fi)
        {
            try
            {
                FilePath = fi.FullName;
                CreatedDate = fi.CreationTime;
                ModifiedDate = fi.LastWriteTime;
                Size = fi.Length;

                int Region;
                var xdoc = SchedulerTransactionHelper.ParseFile(fi, out Region);
                RegionId = Region;
                List<XElement> foundStructures = SchedulerTransactionHelper.findAllRetestDatesFromXml(xdoc);
                Retests = new List<RetestData>();
                Retests.AddRange(foundStructures.Select(x => new RetestData(this, x)));
            }
            catch (Exception)
            {
                throw;
            }
        }
        public long Id { get; set; }
        public string FilePath { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public long Size { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// DefaultValue is metadata only; a new FileData still starts with IsNew false unless a
        /// caller sets it.
        /// </summary>
        [DefaultValue(true)]
        public bool IsNew { get; set; }
        public bool UpdateNeeded { get; set; }
        public int RegionId { get; set; }
        public List<RetestData> Retests { get; set; }
    }

    public class FileDataMask : IDisposable
    {
        /// <summary>
        /// Shared connection that Dispose does not close, so its lifetime belongs to whoever
        /// created it.
        /// </summary>
        private SqliteConnector SQLiteConn;
        public FileData FileData { get; set; }

        /// <summary>
        /// Values are spliced into quoted placeholders, so text must pass through EscapeSqlText
        /// first; dates are written as yyyy-MM-ddTHH:mm:ss.
        /// </summary>
        public const string InsertQuery = @"INSERT INTO Files (FullPath, CreatedDate, ModifiedDate, Size, RegionId) VALUES ('{0}','{1}','{2}','{3}','{4}')";
        public const string MarkDeletedQuery = @"Update Files Set Deleted='1' Where Id='{0}'";
        public const string UpdateQuery = @"UPDATE Files SET CreatedDate='{0}', ModifiedDate='{1}',Size='{2}', RegionId='{3}' WHERE Id='{4}'";
        public const string SelectAllQuery = "SELECT * FROM Files";
        public const string DeletedQuery = "Delete from Files Where Deleted='1'";
        public const string DeletedAllQuery = "Delete from Files";

        public FileDataMask(FileData file, SqliteConnector sqliteconn)
        {
            this.SQLiteConn = sqliteconn;
            this.FileData = file;
        }

        public SqliteConnector SqliteConnector => SQLiteConn;

            /// <summary>
            /// Writes the file row, then reads LastInsertRowId into FileData.Id before inserting
            /// retests, because each retest's FileId is read from that Id; reversing the order
            /// would store the previous Id, zero for a new object. Any failure is rethrown as a
            /// plain Exception carrying only the message.
            /// </summary>
            public void InsertToDB()
        {
            //Insert record when file is imported 
            var comm = new System.Data.SQLite.SQLiteCommand(string.Format(InsertQuery, SchedulerTransactionHelper.EscapeSqlText(FileData.FilePath), FileData.CreatedDate.ToString("yyyy-MM-ddTHH:mm:ss"), FileData.ModifiedDate.ToString("yyyy-MM-ddTHH:mm:ss"), FileData.Size, FileData.RegionId), SqliteConnector.SqliteConnection);
            try
            {
                comm.ExecuteNonQuery();
                FileData.Id = SqliteConnector.SqliteConnection.LastInsertRowId;
                foreach (var retest in FileData.Retests)
                {
                    var retestMask = new RetestDataMask(retest, this.SqliteConnector);
                    retestMask.InsertToDB();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public void ReloadData()
        {
            FileData.LoadFromFile(new FileInfo(FileData.FilePath));
        }

        /// <summary>
        /// Rewrites the Files row, then compares the stored retests of this file with the parsed
        /// Retests on StructureObjectUniqueId. Example: parsed A and B against stored B and C gives
        /// B updated under its stored Id, A inserted and C marked deleted, and CheckDuplicates then
        /// receives 'B','C'.
        /// </summary>
        public void UpdateFileData()
        {
            try
            {
                var QUERY = string.Format(UpdateQuery, FileData.CreatedDate.ToString("yyyy-MM-ddTHH:mm:ss"), FileData.ModifiedDate.ToString("yyyy-MM-ddTHH:mm:ss"), FileData.Size, FileData.RegionId, FileData.Id);
                this.SQLiteConn.ExecuteNonQuery(QUERY);

                // There is no Deleted filter, so rows already marked deleted can be matched and
                // updated again.
                var tableRetests = this.SelectRetestDatas($"Select * FROM RetestDates WHERE FileId='{FileData.Id}'");
                // The inner join yields one result per matching pair, so two stored rows with the
                // same unique id are both updated; each result takes the stored Id and every
                // parsed value.
                var retestsToUpdate = this.FileData.Retests.Join(tableRetests, //file Base Id
                                            fileBaseId => fileBaseId.StructureObjectUniqueId, // file baseId
                                            tablebaseID => tablebaseID.StructureObjectUniqueId, //table BaseId
                                             (fileBaseId, tablebaseID) => new RetestData(fileBaseId.FileData) //(file BaseId,table baseId  )
                                             {
                                                 Id = tablebaseID.Id,
                                                 BaseObjectId = fileBaseId.BaseObjectId,
                                                 AppID = fileBaseId.AppID,
                                                 Caption = fileBaseId.Caption,
                                                 Description = fileBaseId.Description,
                                                 Location = fileBaseId.Location,
                                                 RetestDate = fileBaseId.RetestDate,
                                                 Status = fileBaseId.Status,
                                                 TestDate = fileBaseId.TestDate,
                                                 StructureObjectUniqueId = fileBaseId.StructureObjectUniqueId
                                             });//inner join for same BaseObjId

                // Parsed entries with no stored counterpart; All over an empty table list is true,
                // so with nothing stored every parsed entry is inserted.
                var retestsToInsert = this.FileData.Retests.Where(x => tableRetests.All(y => (!y.StructureObjectUniqueId.Equals(x.StructureObjectUniqueId)))); // left side
                // Stored rows whose unique id no longer appears in the file.
                var retestToSetAsDelete = tableRetests.Where(x => this.FileData.Retests.All(y => (!y.StructureObjectUniqueId.Equals(x.StructureObjectUniqueId)))); // right side

                // These sequences are lazy, but tableRetests is an in-memory list, so the writes
                // below do not change what they yield.
                foreach (var retest in retestsToUpdate)
                {
                    using (var retestMask = new RetestDataMask(retest, SQLiteConn))
                    {
                        retestMask.UpdateRetestInfo();
                    }
                }
                foreach (var retest in retestsToInsert)
                {
                    using (var retestMask = new RetestDataMask(retest, this.SQLiteConn))
                    {
                        retestMask.InsertToDB();
                    }
                }
                foreach (var retest in retestToSetAsDelete)
                {
                    using (var retestMask = new RetestDataMask(retest, SQLiteConn))
                    {
                        retestMask.MarkDeleted();
                    }
                }
                // Only the ids read from the table before the writes are passed, each escaped and
                // quoted; ids inserted just now for the first time are not included. An empty
                // table list yields an empty string, which CheckDuplicates ignores.
                SchedulerTransactionHelper.CheckDuplicates(SQLiteConn, string.Join(",", tableRetests.Select(x => $"'{SchedulerTransactionHelper.EscapeSqlText(x.StructureObjectUniqueId)}'")));
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Runs the given full SELECT and builds one RetestData per row, each owned by this mask's
        /// FileData. Only Id, SOUniqueId, RetestDate, Caption, Description and Visible are read,
        /// and the other properties keep their defaults.
        /// </summary>
        public List<RetestData> SelectRetestDatas(string WhereQuery)
        {
            List<RetestData> tableRetests = new List<RetestData>();
            try
            {
                var reader = this.SqliteConnector.ExecuteWhereQuery(WhereQuery);
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        tableRetests.Add(new RetestData(FileData)
                        {
                            Id = Convert.ToInt32(reader["Id"]),
                            StructureObjectUniqueId = (string)reader["SOUniqueId"],
                            RetestDate = (DateTime)reader["RetestDate"],
                            Caption = (string)reader["Caption"],
                            Description = (string)reader["Description"],
                            Visible = Convert.ToInt32(reader["Visible"])
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tableRetests;
        }

        /// <summary>
        /// Flags the file row first, then flags every retest of that file as deleted and hidden;
        /// the rows stay in the tables until a delete query removes them.
        /// </summary>
        public void MarkDeleted()
        {
            var query = string.Format(FileDataMask.MarkDeletedQuery, FileData.Id);
            SQLiteConn.ExecuteNonQuery(query);

            query = String.Format(@"Update RetestDates Set Deleted='1', Visible='0' WHERE FileId = '{0}'", FileData.Id);
            SQLiteConn.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Nothing to release; the connector is left open.
        /// </summary>
        public void Dispose()
        {

        }
    }

}
