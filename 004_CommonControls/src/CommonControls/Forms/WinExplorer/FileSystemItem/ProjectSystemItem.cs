/*
 * Wraps a cloud project model as an explorer item. Name is read live from IonProject and throws if
 * it is null. ItemType is always Project, which DeleteItem uses to reach IonProject.ProjectKey.
 */
using Ion.Cloud.Service.Models;

namespace CommonControls.Forms.WinExplorer.FileSystemItem
{
    public class ProjectSystemItem : IFileSystemItem
    {
        public IonProject IonProject { get; set; }

        #region Constructors...

        public ProjectSystemItem(IonProject ionProject)
        {
            IonProject = ionProject;
        }

        #endregion

        #region IFileSystemItem Members...

        public string Name => IonProject.Name;

        public FileSystemItemType ItemType => FileSystemItemType.Project;

        #endregion IFileSystemEntry Members...
    }
}
