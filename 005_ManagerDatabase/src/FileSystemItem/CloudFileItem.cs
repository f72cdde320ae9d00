/*
 * File entry in a cloud file tree that wraps an IonFile. Its name and Id come from that file. The
 * project name is given once at construction.
 */
using Ion.Cloud.Service.Models;
using System.Drawing;

namespace Manager.Database.FileSystemItem
{
    public class CloudFileItem : IFileSystemItem, Common.ICloudFileInfo
    {
        public IonFile IonFile { get; set; }

        public CloudFileItem(IonFile ionFile, string projectName = "")
        {
            IonFile = ionFile;

            ProjectName = projectName;
        }

        public string Name => IonFile.Name;

        public string ProjectName { get; }

        public FileSystemItemType ItemType => FileSystemItemType.File;

        public Image Image => Properties.Resources.home_5;

        public string Id => IonFile.CloudId;

        /// <summary>
        /// Explicit implementations are only reachable through ICloudFileInfo; FileName and Name
        /// both read IonFile.Name.
        /// </summary>
        string Common.ICloudFileInfo.FolderName => IonFile.FolderPath;
        string Common.ICloudFileInfo.FileName => IonFile.Name;
        string Common.ICloudFileInfo.ProjectKey => IonFile.ProjectKey;
    }
}
