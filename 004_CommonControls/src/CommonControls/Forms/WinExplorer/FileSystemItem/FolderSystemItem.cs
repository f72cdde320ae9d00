/*
 * Wraps a cloud folder model as an explorer item. Name is read live from Folder and throws if
 * Folder is null. ItemType is always Folder, which DeleteItem uses to cast back to this class.
 */
using Ion.Cloud.Service.Models;

namespace CommonControls.Forms.WinExplorer.FileSystemItem
{
    public class FolderSystemItem : IFileSystemItem
    {
        public IonFolder Folder { get; set; }

        #region Constructors...

        public FolderSystemItem(IonFolder folder)
        {
            Folder = folder;
        }

        #endregion

        #region IFileSystemItem Members...

        public string Name => Folder.Name;

        public FileSystemItemType ItemType => FileSystemItemType.Folder;

        #endregion IFileSystemEntry Members...
    }
}
