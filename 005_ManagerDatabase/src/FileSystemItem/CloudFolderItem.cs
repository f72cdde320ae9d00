/*
 * Folder entry in a cloud file tree. Name and Id come from the wrapped IonFolder, and the project
 * name is fixed at construction.
 */
using Ion.Cloud.Service.Models;
using System.Drawing;

namespace Manager.Database.FileSystemItem
{
    public class CloudFolderItem : IFileSystemItem
    {
        public IonFolder Folder { get; set; }

        public string ProjectName { get; }

        /// <summary>
        /// An empty project name is the default when the caller does not pass one.
        /// </summary>
        public CloudFolderItem(IonFolder folder, string projectName = "")
        {
            Folder = folder;

            ProjectName = projectName;
        }

        public string Name => Folder.Name;

        public FileSystemItemType ItemType => FileSystemItemType.Folder;

        public Image Image => Properties.Resources.Folder_16x16;

        public string Id => Folder.CloudId;
    }
}
