/*
 * Static helpers that turn package files into XML and FileData rows and keep each duplicated
 * retest visible only once. ParseFile opens the zip package, parses its .padf entry and computes a
 * region, and findAllRetestDatesFromXml picks SO elements with a retest property.
 * SelectFilesFromTable reads every Files row back, and InsertFileData saves each file through
 * FileDataMask. CheckDuplicates adjusts Visible across files that share an SO unique id.
 */
using Ionic.Zip;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace SchedulerDataLayer
{
    public class SchedulerTransactionHelper
    {
        private IEnumerable<string> viewedFiles;
        public SchedulerTransactionHelper(IEnumerable<string> viewedFiles)
        {
            this.viewedFiles = viewedFiles;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null stays null,
        /// which string.Format writes as empty text.
        /// </summary>
        internal static string EscapeSqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Entry names are read as UTF-8, and a failure while opening the zip is reported as a
        /// generic exception after disposal. Every .padf entry is parsed, so with several the last
        /// one wins, and errors while reading are only written to the console.
        /// </summary>
        public static XDocument ParseFile(FileInfo file, out int RegionId)
        {
            ZipFile zip = null;
            XDocument xdoc = null;
            try
            {
                zip = ZipFile.Read(file.FullName);
                zip.AlternateEncodingUsage = ZipOption.Always;
                zip.AlternateEncoding = Encoding.UTF8;
            }
            catch
            {
                zip?.Dispose();
                throw new Exception("Can not set Datasource.");
            }
            try
            {
                foreach (ZipEntry item in zip.Entries)
                {

                    if (item.FileName.EndsWith(".padf"))
                    {
                        item.AlternateEncoding = Encoding.UTF8;
                        using (var contentstream = item.OpenReader())
                        {
                            using (StreamReader sr = new StreamReader(contentstream, Encoding.UTF8))
                            {
                                //Read Data from file                        
                                xdoc = XDocument.Parse(sr.ReadToEnd());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                zip.Dispose();
            }

            // The region is the sum of the first RegionId and the first ChildRegionId values, so 3
            // and 12 give 15. With no .padf entry, xdoc is still null here and this line throws.
            RegionId = int.Parse(xdoc.Descendants("RegionId").First().Value) + int.Parse(xdoc.Descendants("ChildRegionId").First().Value);


            return xdoc;

        }

        /// <summary>
        /// Returns every row, including those flagged deleted, with IsNew false and Retests left
        /// null.
        /// </summary>
        public static List<FileData> SelectFilesFromTable(SqliteConnector SQLiteConn)
        {
            List<FileData> tableFiles = new List<FileData>();
            try
            {
                var reader = SQLiteConn.ExecuteWhereQuery("SELECT * FROM Files");

                while (reader.Read())
                {
                    tableFiles.Add(new FileData()
                    {
                        Id = Convert.ToInt64(reader["Id"]),
                        FilePath = (string)reader["FullPath"],
                        CreatedDate = (DateTime)reader["CreatedDate"],
                        ModifiedDate = (DateTime)reader["ModifiedDate"],
                        Size = Convert.ToInt64(reader["Size"]),
                        RegionId = Convert.ToInt32(reader["RegionId"]),
                        Deleted = Convert.ToBoolean(reader["Deleted"]),
                        IsNew = false
                    });
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return tableFiles;
        }

        /// <summary>
        /// A failure on one file is logged and the loop moves on. UpdateFileData runs right after
        /// the insert, so the freshly written retests are matched to themselves, rewritten with
        /// Visible set to 1, and then passed to CheckDuplicates against rows of other files.
        /// </summary>
        public static void InsertFileData(List<FileData> list, SqliteConnector sqLiteConn)
        {
            try
            {
                foreach (var file in list)
                {
                    try
                    {
                        var fileData = new FileDataMask(file, sqLiteConn);
                        fileData.InsertToDB();
                        fileData.UpdateFileData();
                    }
                    catch (Exception ex)
                    {
                        MLogger.WriteTrace(ex.Message);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The null-conditional calls skip an SO without a Ps child, but a P without an Id
        /// attribute throws.
        /// </summary>
        public static List<XElement> findAllRetestDatesFromXml(XDocument xdoc)
        {
            List<XElement> found = new List<XElement>();
            try
            {
                foreach (var item in xdoc.Descendants("SO"))
                {
                    var ps = item.Element("Ps");
                    var prperies = ps?.Descendants("P");

                    var Retestdate = prperies?.FirstOrDefault(x => x.Attribute("Id").Value == "257");

                    if (Retestdate != null)
                    {
                        found.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return found;
        }

        
        /// <summary>
        /// AffectedSoUniqueId is a comma list of quoted ids, e.g. 'a','b'. For each listed id
        /// stored more than once in rows not marked deleted, every such row is hidden and then the
        /// one with the latest RetestDate is shown again. The order matters: hiding last would
        /// leave none visible.
        /// </summary>
        public static void CheckDuplicates(SqliteConnector SQLiteConn, string AffectedSoUniqueId)
        {
            if (string.IsNullOrEmpty(AffectedSoUniqueId))
                return;
            List<Tuple<string, string>> duplicates = RetestDataMaskHelper.GetTupleList($"select Id, SOUniqueID from RetestDates WHERE Deleted='0' AND SOUniqueId in (select SOUniqueId from RetestDates WHERE Deleted='0' group by SOUniqueId having count(*) > 1) AND SOUniqueId IN ({AffectedSoUniqueId}) ", SQLiteConn);
            // SQLite fills the bare columns of a MAX aggregate from the row holding the maximum,
            // so Id here is the latest non-deleted row for each unique id.
            List<Tuple<string, string>> duplicatedRetestDates = RetestDataMaskHelper.GetTupleList($"SELECT a.SOUniqueID, a.Id, a.RetestDate FROM RetestDates a INNER JOIN(SELECT Id, MAX(RetestDate), RetestDate FROM RetestDates WHERE Deleted='0' GROUP BY SOUniqueID) b ON a.Id = b.Id AND a.RetestDate = b.RetestDate WHERE SOUniqueId in (select SOUniqueId from RetestDates WHERE Deleted='0' group by SOUniqueId having count(*) > 1) AND SOUniqueId IN ({AffectedSoUniqueId})", SQLiteConn);
            List<string> idsForChangingVisibaleTo0 = new List<string>();
            // Only duplicated ids that also have a latest row are hidden. Example: unique id a
            // stored as rows 4 and 9, with row 9 newer, hides 4 and 9 here and then shows 9 again.
            foreach (Tuple<string, string> item in duplicates)
            {
                if (duplicatedRetestDates.Any(x => x.Item2.Equals(item.Item2)))
                {
                    idsForChangingVisibaleTo0.Add(item.Item1);
                }
            }
            SQLiteConn.ExecuteNonQuery("Update RetestDates Set Visible='0' WHERE Id IN (" + string.Join(",", idsForChangingVisibaleTo0.Distinct()) + ")");
                        
            String EXEC = String.Format(@"Update RetestDates Set Visible='{0}' WHERE Id IN ({1})", 1, string.Join(",", duplicatedRetestDates.Select(x => x.Item1).Distinct()));
            SQLiteConn.ExecuteNonQuery(EXEC);
        }

      
    }
}
