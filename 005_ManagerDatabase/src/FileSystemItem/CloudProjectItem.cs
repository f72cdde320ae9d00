/*
 * Project entry in a cloud file tree. Both Name and ProjectName return the project's own name.
 */
using Ion.Cloud.Service.Models;
using System.Drawing;

namespace Manager.Database.FileSystemItem
{
    public class CloudProjectItem : IFileSystemItem
    {
        public IonProject Project { get; set; }

        public string Name => Project.Name;

        public string ProjectName => Project.Name;

        public FileSystemItemType ItemType => FileSystemItemType.Project;

        public Image Image => Properties.Resources.Project_16x16;

        /// <summary>
        /// Uses Project.Id, while the file and folder items use CloudId.
        /// </summary>
        public string Id => Project.Id;

        public CloudProjectItem(IonProject project)
        {
            Project = project;
        }
    }
}
