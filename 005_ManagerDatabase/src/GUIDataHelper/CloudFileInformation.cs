/*
 * Holds where a cloud file lives (folder, file name, project key and project name) and renders
 * that as one slash-joined location. The values come from a cloud service file record, from
 * another ICloudFileInfo, or from plain strings. Alongside it, an event-args type carries a tree
 * item to add, and a static helper copies attachment entries from one zip archive into another,
 * replacing destination entries that have an equal relative path.
 */
using System.Collections.Generic;
using System.IO;
using Manager.AppUtility;
using Manager.Database.Interfaces;
using Manager.Util;
using Ionic.Zip;
using System.Linq;
using Common;
using Ion.Cloud.Service.Models;

namespace Manager.Database.GUIDataHelper
{
    public class CloudFileInformation : ICloudFileInfo
    {
        public CloudFileInformation(IonFile cloudIonFile, string projectName = "")
        {
            // A root folder path "/" is stored as empty, so a file at the root reads as having no
            // folder.
            FolderName = cloudIonFile.FolderPath == "/" ? "" : cloudIonFile.FolderPath;
            FileName = cloudIonFile.Name;
            ProjectKey = cloudIonFile.ProjectKey;
            ProjectName = projectName;
        }

        public CloudFileInformation(ICloudFileInfo file)
        {
            FolderName = file.FolderName;
            FileName = file.FileName;
            ProjectKey = file.ProjectKey;
            ProjectName = file.ProjectName;
        }

        /// <summary>
        /// With this constructor ProjectKey and ProjectName stay null, and GetFriendlyLocation then
        /// drops the project part.
        /// </summary>
        public CloudFileInformation(string folderName, string fileName)
        {
            FolderName = folderName;
            FileName = fileName;
        }

        public CloudFileInformation(string folderName, string projectKey, string fileName, string projectName) : this(folderName, fileName)
        {
            ProjectKey = projectKey;
            ProjectName = projectName;
        }

        public string FolderName { get; }
        public string FileName { get; }
        public string ProjectKey { get; }
        public string ProjectName { get; }

        /// <summary>
        /// Where the file is in the cloud, as the tab tooltip shows it: the project name, the
        /// folder and the file name joined by '/', e.g. "Site A/2024/Building.solrerel".
        /// </summary>
        public string GetFriendlyLocation()
        {
            // Backslashes become '/', outer slashes are trimmed, and null or empty parts are
            // dropped, e.g. project "P", folder "\a\b\" and file "f.x" give "P/a/b/f.x", and a
            // null folder gives "P/f.x".
            return string.Join("/", new[] { ProjectName, FolderName?.Replace("\\", "/").Trim('/'), FileName }.Where(x => !string.IsNullOrEmpty(x)));
        }
    }

    public class ElementMergedEventArgs : System.EventArgs
    {
        public ITreeViewData ElementToAdd { get; set; }
    }

    public static class ListTreeViewDataHelper
    {
        /// <summary>
        /// Copies every entry under the attachment folder. A destination entry with an equal
        /// relative path is replaced. Returns, for each copied entry, its normalized source path
        /// and the name it has in the destination, for rewriting the references to it.
        /// </summary>
        public static Dictionary<string, string> CopyAttachments(ZipFileInfo sourceZipFile, ZipFileInfo destinationZipFile)
        {
            // Keys compare case-insensitively, so two source paths differing only in case share
            // one slot and the later entry's name wins.
            var attachmentMap = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            // When the destination holds any empty entry whose name contains a backslash, the
            // destination is saved first, which writes it to disk and reopens it.
            if (destinationZipFile.ZipArchive.Entries.Any(a => a.UncompressedSize == 0 && a.FileName.Contains(@"\")))
            {
                destinationZipFile.Save();
            }

            foreach (var att in sourceZipFile.ZipArchive.Entries.Where(x => x.FileName.StartsWith(Constants.ATTACHMENT_FOLDER)))
            {
                // The match is by relative-path equality, but the removal goes by the source
                // entry's exact name.
                if (destinationZipFile.ZipArchive.Entries.Any(x => MPath.IsEqualRelativePath(att.FileName, x.FileName)))
                {
                    destinationZipFile.ZipArchive.RemoveEntry(att.FileName);
                }
                using (var stream = new MemoryStream())
                {
                    // The whole entry is read into memory, and ToArray hands AddEntry its own byte
                    // copy, so the stream can be disposed when the block ends.
                    att.Extract(stream);
                    stream.Position = 0;
                    destinationZipFile.ZipArchive.AddEntry(att.FileName, stream.ToArray());
                }
                // The key is the normalized source path and the value is the raw entry name, so
                // callers can look up a reference in either form and get the stored name.
                attachmentMap[MPath.NormalizePath(att.FileName)] = att.FileName;
            }
            return attachmentMap;
        }

        /// <summary>
        /// Copies only the named entries and returns no map; every name is taken as the exact entry
        /// name in both archives.
        /// </summary>
        public static void CopyAttachments(ZipFileInfo sourceZipFile, ZipFileInfo destinationZipFile, IEnumerable<string> attachments)
        {
            foreach (var att in attachments)
            {
                if (destinationZipFile.ZipArchive.Entries.Any(x => MPath.IsEqualRelativePath(att, x.FileName)))
                {
                    destinationZipFile.ZipArchive.RemoveEntry(att);
                }
                using (var stream = new MemoryStream())
                {
                    // A name missing from the source leaves the stream empty, so an empty entry is
                    // still added under that name.
                    sourceZipFile.ZipArchive[att]?.Extract(stream);
                    stream.Position = 0;
                    destinationZipFile.ZipArchive.AddEntry(att, stream.ToArray());
                }
            }
        }
    }
}
