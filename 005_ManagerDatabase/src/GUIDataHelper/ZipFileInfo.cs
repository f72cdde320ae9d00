/*
 * Wraps a DotNetZip archive together with the file it is loaded from, reading it with UTF-8 entry
 * names allowed where needed. Init opens the archive only when the file exists, so after the
 * parameterless constructor or with a missing file ZipArchive stays null until it is set. Save
 * writes to FileInfo and then disposes the archive, while SaveAs writes elsewhere without moving
 * FileInfo. Attachments go under the attachment folder constant and XML reports under "reports",
 * which GetReportInfoList reads back.
 */
using Ionic.Zip;
using InterLayer.Core;
using Manager.Util;
using ResourceDealer.Properties;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using Manager.WindowsComponents;

using DevExpress.Utils.Extensions;

namespace Manager.Database.GUIDataHelper
{
    [Serializable]
    public class ZipFileInfo : IDisposable
    {
        private FileInfo fileInfo;
        /// <summary>
        /// Only stored and returned here; no member in this class reads it.
        /// </summary>
        private bool isVirtual;
        public ZipFile ZipArchive { get; set; }

        public FileInfo FileInfo
        {
            get { return fileInfo; }
            set
            {
                fileInfo = value;
            }
        }


        public bool IsVirtual
        {
            get { return isVirtual; }
            set { isVirtual = value; }
        }

        #region constructors

        public ZipFileInfo(FileInfo file)
        {
            fileInfo = file;
            Init();
        }

        public ZipFileInfo()
        {
            
        }

        public ZipFileInfo(FileInfo fileInfo, bool isVirtual)
            : this(fileInfo)
        {
           this.isVirtual =isVirtual;
        }

        #endregion

        /// <param name="sourceZip"> </param>
        /// <param name="destinationZip"> </param>
        public static void CopyZipFile(ZipFile sourceZip, ZipFile destinationZip)
        {
            // Each entry is read into its own memory stream and updated into the destination,
            // replacing any entry of the same name.
            foreach (ZipEntry zipEntry in sourceZip.Entries)
            {
                MemoryStream stream = new MemoryStream();
                zipEntry.Extract(stream);
                stream.Position = 0;
                destinationZip.UpdateEntry(zipEntry.FileName, stream);
            }
            // The memory streams must stay open until Save has written them, so they are disposed
            // only afterwards.
            destinationZip.Save();
            destinationZip.Entries.ForEach(entry => (entry.InputStream as MemoryStream)?.Dispose());
        }

        /// <param name="showMessage"></param>
        public void Save(bool showMessage)
        {
            // Without an archive nothing is saved; showMessage is not used.
            if (ZipArchive != null)
            {
                try
                {
                    // A fresh FileInfo re-reads the file's properties from disk rather than
                    // keeping values cached before the save.
                    FileInfo = new FileInfo(FileInfo.FullName);
                    ZipArchive.Save(FileInfo.FullName);
                    ZipArchive.Dispose(); 

                    // Reopens the saved file with UTF-8 names allowed, then disposes it again so
                    // the file is not held open; the disposed archive reopens it when next read.
                    ZipArchive = new ZipFile(FileInfo.FullName);
                    ZipArchive.AlternateEncodingUsage = ZipOption.AsNecessary;
                    ZipArchive.AlternateEncoding = Encoding.UTF8;
                    ZipArchive.Dispose();

                }
                catch (Exception ex)
                {
                    MLogger.ShowErrorinDebug("Error saving file  --> " + ex.StackTrace);
                    
                    // The stack trace is logged in debug, then the exception is rethrown to the
                    // caller.
                    throw ex;
                }
            }
        }


        public void SaveAs(string filePath, bool showMessage)
        {
            if (ZipArchive != null)
            {
                try
                {
                    // FileInfo keeps its old path, so a later Save still writes to the original
                    // file.
                    ZipArchive.Save(filePath);
                }
                catch (Exception ex)
                {
                    MLogger.ShowErrorinDebug("Error saving file  --> " + ex.StackTrace);
                    throw ex;
                }
            }
        }

        internal void Save()
        {
            Save(true);
        }


        internal void SaveAs(string filePath)
        {
            SaveAs(filePath, true);
        }

        /// <param name="pathname"></param>
        public void SaveToFile(String pathname)
        {
            // FileInfo is pointed at the new path before saving, so later saves also go there.
            FileInfo = new FileInfo(pathname);
            Save(true);
        }

        /// <param name="attachedFile"></param>
        public string AddAttachment(System.IO.FileInfo attachedFile)
        {
            string path = attachedFile.FullName;
            string directoryName = AppUtility.Constants.ATTACHMENT_FOLDER;

            //If there is a file in the zip archive, with the same name as the file that should be added, it is not possible to add the same file into the zip archive and a Exception is thrown,
            //so if there is a file with the same name in the archive, the prompt "Attachment already exits" is shown.

            
            if (ZipArchive[directoryName + "\\" + attachedFile.Name] == null)
            {
                // The file is added under the attachment folder and then renamed with a unique key
                // prefix, e.g. photo.jpg becomes "<folder>\<key>_photo.jpg"; that new name is
                // returned for references.
                ZipEntry entry = ZipArchive.AddFile(path, directoryName);
                entry.FileName = directoryName + "\\" + Util.DatabaseUtils.GetUniqueKey() + "_" + attachedFile.Name;
                return entry.FileName;
            }
            else
            {
                // When the plain name already exists, the user is told and null is returned.
                Prompt.ShowMessageBoxInfo(ResourceDealer.Properties.Messages.AttachmentExists);
                return null;
            }
        }



        public void AddXMLReport(XDocument xDoc, string fileName)
        {
            try
            {
                StringWriter sw = new Utf8StringWriter();
                xDoc.Save(sw, SaveOptions.None);
                ZipArchive.AddEntry(@"reports\" + fileName, sw.ToString(), System.Text.Encoding.UTF8);
            }
            catch (ZipException e)
            {
                MLogger.WriteError("Error AddXMLReport file", e, true);
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error AddXMLReport file", e, true);
            }
            // The archive is saved even when adding the report failed, since both catch blocks
            // only log.
            this.Save();

        }

        /// <summary>
        /// Returns null when the entry is missing or would land outside the target folder;
        /// otherwise an existing file there is overwritten and the size is set.
        /// </summary>
        public string ExtractAttachment(string filepath, string directoryToExtract, out long UncompressedFileSize)
        {
            UncompressedFileSize = 0;
            try
            {
                ZipEntry ze = ZipArchive[filepath];
                if (ze == null)//attachment file does not exist
                    return null;
                // Refuses entry names that would climb out of directoryToExtract, such as
                // "..\x.txt".
                if (!IsInsideFolder(directoryToExtract, ze.FileName))
                    return null;
                MemoryStream stream = new MemoryStream();
                ze.OpenReader();
                ze.Extract(directoryToExtract, ExtractExistingFileAction.OverwriteSilently);
                UncompressedFileSize = ze.UncompressedSize; 
                // The entry's own name, with '/' separators, names the extracted file on every system.
                return System.IO.Path.Combine(directoryToExtract, ze.FileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The base path gets a trailing separator so "C:\out2\a" does not pass for base "C:\out";
        /// "C:\out" with "..\x.txt" resolves to "C:\x.txt", which fails. An empty base means the
        /// current directory, and the comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string targetPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        public System.IO.Stream GetStream(string filepath)
        {
            try
            {
                // A missing entry makes the indexer return null, so OpenReader throws and the
                // exception is rethrown.
                return ZipArchive[filepath].OpenReader();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool IsFileNameExcepted(string directoryName, string name)
        {
            // Path.Combine joins with the system separator, so the name looks up as, e.g.,
            // "folder\name" on Windows.
            if (ZipArchive[Path.Combine(directoryName, name)] != null)
                return true;
            else
                return false;
        }

        public Database.StructureHelper.ReportInfoCollection GetReportInfoList()
        {
            Database.StructureHelper.ReportInfoCollection attachmentCollection = new Database.StructureHelper.ReportInfoCollection();
            foreach (ZipEntry item in ZipArchive.Entries)
            {
                // Only files under "reports/" are read; a report that fails to parse is logged and
                // skipped, so the rest are still listed.
                if (!item.IsDirectory && item.FileName.StartsWith("reports/"))
                {
                    try
                    {
                        XDocument reportXDocument = XDocument.Load(item.OpenReader());
                        DateTime? reportCreationDate = ReportXDocumentHelper.getCreationDate(reportXDocument);
                        string reportCreatorStructureObjectId = ReportXDocumentHelper.GetReportCreatorStructureObjectId(reportXDocument);
                        string reportName = ReportXDocumentHelper.GetReportName(reportXDocument);
                        int reportId = ReportXDocumentHelper.GetReportId(reportXDocument);
                        System.Globalization.CultureInfo culture = ReportXDocumentHelper.GetCulture(reportXDocument);
                        attachmentCollection.Add(new Database.StructureHelper.ReportHeaderInformation(item.FileName, reportCreationDate, reportCreatorStructureObjectId, reportName, reportId, culture));
                    }
                    catch (Exception e)
                    {
                        MLogger.WriteError("Can not add reprot to list", e, true);
                    }
                }

            }
            return attachmentCollection;
        }

        /// <summary>
        /// This function returns a Xdocument of the given filename
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public XDocument GetXMLReportFile(string fileName)
        {
            return XDocument.Load(ZipArchive[fileName].OpenReader());
        }

        public bool CheckFileStructure()
        {

            // True when the first .padf entry lies at the archive root, with no '/' in its name;
            // an archive without any .padf entry throws here.
            return !ZipArchive.Entries.FirstOrDefault(x => x.FileName.ToLower().EndsWith(".padf")).FileName.Contains('/');
        }

        #region private methods

        /// <summary>
        /// Any earlier archive is disposed before the file is read again; when the file is missing,
        /// no new archive is opened.
        /// </summary>
        public void Init()
        {
            if (ZipArchive != null)
                ZipArchive.Dispose();

            if (fileInfo.Exists)
            {
                ZipArchive = ZipFile.Read(fileInfo.FullName);
                ZipArchive.AlternateEncodingUsage = ZipOption.AsNecessary;
                ZipArchive.AlternateEncoding = Encoding.UTF8;
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (ZipArchive != null)
                ZipArchive.Dispose();
        }

        #endregion

    }
}
