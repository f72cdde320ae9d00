/*
 * Reconciles the Files table with the .solrerel files found recursively under a folder.
 * CheckFilesFromTabel refreshes rows whose file changed, marks rows whose file is gone and records
 * every path it handled in viewedFiles. CheckFileFromDisk then inserts rows for disk files missing
 * from that set, and DeleteAll removes rows flagged Deleted='1' from Files and RetestDates. Each
 * step uses its own transaction and closes and disposes its connection at the end, so the last two
 * steps each build a new SqliteConnector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SchedulerDataLayer;
using Manager.Util;
using System.Data.SQLite;

namespace SchedulerEngine
{
    /// <summary>
    /// Syncs the Files catalogue with the .solrerel files under DefaultFolder, one transaction per
    /// step.
    /// </summary>
    public class SchedulerEngine : IDisposable
    {
        public const int MaxMonthBackup = 6;
        public string DefaultFolder { get; set; }

        /// <summary>
        /// Paths handled by CheckFilesFromTabel, including rows whose check threw; while null, the
        /// disk pass's filter throws as soon as any file is found, and that step is rolled back.
        /// </summary>
        public HashSet<string> viewedFiles { get; set; }
        public SqliteConnector conn = new SqliteConnector();
        public SchedulerEngine(string defaultFolder)
        {
            DefaultFolder = defaultFolder;
        }

        /// <summary>
        /// Adds catalogue rows for .solrerel files on disk that the table pass did not see.
        /// </summary>
        public void CheckFileFromDisk()
        {
            conn = new SqliteConnector();
            if (conn.SqliteConnection.State != System.Data.ConnectionState.Open)
                conn.SqliteConnection.Open();
            try
            {
                conn.Transaction = conn.SqliteConnection.BeginTransaction();

                // Matching is exact, case-sensitive string equality against each viewed path, so a
                // catalogued file whose stored path differs only in letter case or separators is
                // listed here and inserted as a new row.
                List<string> files = Directory.GetFiles(DefaultFolder, "*.solrerel", SearchOption.AllDirectories).
                    Where(x => viewedFiles.All(y => !y.Equals(x))).ToList();

                List<FileData> fileDatas = new List<FileData>();

                foreach (string file in files)
                {
                    // A file whose FileData cannot be built is logged and left out, and the other
                    // files are still inserted.
                    try
                    {
                        fileDatas.Add(new FileData(new FileInfo(file)));
                    }
                    catch (Exception ex)
                    {
                        MLogger.WriteTrace(ex.Message);
                    }
                }
                // All new rows go in together; any exception in this method rolls back the whole
                // batch.
                SchedulerTransactionHelper.InsertFileData(fileDatas, conn);
                conn.Transaction.Commit();
            }

            catch (Exception e)
            {
                MLogger.WriteError("Error: {0}" + e.ToString(), true);

                if (conn.Transaction != null)
                {
                    try
                    {
                        conn.Transaction.Rollback();
                    }
                    catch (SQLiteException ex)
                    {

                    }
                    finally
                    {
                        conn.Transaction.Dispose();
                    }
                }
            }
            finally
            {
                if (conn.Transaction != null) conn.Transaction.Dispose();
                if (conn.SqliteConnection != null)
                {
                    try
                    {
                        conn.SqliteConnection.Close();
                    }
                    catch (SQLiteException ex)
                    {
                    }
                    finally
                    {
                        conn.SqliteConnection.Dispose();
                    }
                }
            }
        }

        internal void DeleteAll()
        {
            conn = new SqliteConnector();
            if (conn.SqliteConnection.State != System.Data.ConnectionState.Open)
                conn.SqliteConnection.Open();
            try
            {
                // Both deletes share one transaction, so on a SQLiteException neither table is
                // purged; other exception types are not caught here and reach the handler in
                // Program.
                conn.Transaction = conn.SqliteConnection.BeginTransaction();
                conn.ExecuteNonQuery("Delete from Files Where Deleted='1'");
                conn.ExecuteNonQuery("Delete from RetestDates Where Deleted='1'");
                conn.Transaction.Commit();
            }

            catch (SQLiteException sqe)
            {
                MLogger.WriteTrace(sqe.Message);
                if (conn.Transaction != null)
                {
                    try
                    {
                        conn.Transaction.Rollback();
                    }
                    catch (SQLiteException ex)
                    {

                    }
                    finally
                    {
                        conn.Transaction.Dispose();
                    }
                }
            }
            finally
            {
                if (conn.Transaction != null) conn.Transaction.Dispose();
                if (conn.SqliteConnection != null)
                {
                    try
                    {
                        conn.SqliteConnection.Close();
                    }
                    catch (SQLiteException ex)
                    {
                    }
                    finally
                    {
                        conn.SqliteConnection.Dispose();
                    }
                }
            }
        }

        public void CheckFilesFromTabel()
        {
            // Reset on each call, so the disk pass skips only paths seen in the latest table pass.
            viewedFiles = new HashSet<string>();
            try
            {
                conn.Transaction = conn.SqliteConnection.BeginTransaction();
                foreach (FileData file in SchedulerTransactionHelper.SelectFilesFromTable(conn))
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(file.FilePath);
                        if (fileInfo.Exists)
                        {
                            // The disk time is rebuilt down to whole seconds, dropping sub-second
                            // ticks: a write at 10:15:30.750 against a stored 10:15:30 counts as
                            // unchanged, so only a different second or a different Length triggers
                            // the update.
                            if (DateTime.Compare(
                                    new DateTime(fileInfo.LastWriteTime.Year, fileInfo.LastWriteTime.Month, fileInfo.LastWriteTime.Day,
                                    fileInfo.LastWriteTime.Hour, fileInfo.LastWriteTime.Minute, fileInfo.LastWriteTime.Second),
                                 file.ModifiedDate) != 0
                                 || fileInfo.Length != file.Size)
                            {
                                file.ModifiedDate = fileInfo.LastWriteTime;
                                file.Size = fileInfo.Length;
                                FileDataMask fileDataMask = new FileDataMask(file, conn);
                                fileDataMask.ReloadData();
                                fileDataMask.UpdateFileData();
                            }
                            // Recorded whether or not the file changed, so CheckFileFromDisk does
                            // not insert an existing file again.
                            viewedFiles.Add(file.FilePath);
                        }
                        else
                        {
                            //Deleted
                            using ( FileDataMask fileData = new FileDataMask(file, conn) )
                            {
                                // A path that no longer exists is not added to viewedFiles; its
                                // row is marked through a FileDataMask that is disposed straight
                                // after.
                                fileData.MarkDeleted();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MLogger.WriteTrace(ex.Message);
                        // The entry is already in the catalogue, so the disk pass must not add it again.
                        viewedFiles.Add(file.FilePath);
                    }
                }
                // Per-row failures are caught inside the loop, so the commit keeps each successful
                // update and mark even when some rows failed.
                conn.Transaction.Commit();
            }

            catch (SQLiteException sqe)
            {
                // Only SQLite errors are handled here; after the rollback none of this pass's
                // updates or marks remain, but viewedFiles keeps the paths added so far.
                MLogger.WriteTrace(sqe.Message);

                if (conn.Transaction != null)
                {
                    try
                    {
                        conn.Transaction.Rollback();
                    }
                    catch (SQLiteException ex)
                    {

                    }
                    finally
                    {
                        conn.Transaction.Dispose();
                    }
                }
            }
            finally
            {
                if (conn.Transaction != null) conn.Transaction.Dispose();
                if (conn.SqliteConnection != null)
                {
                    try
                    {
                        conn.SqliteConnection.Close();
                    }
                    catch (SQLiteException ex)
                    {
                    }
                    finally
                    {
                        conn.SqliteConnection.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Holds no resources itself; each step closes and disposes its own connection.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
