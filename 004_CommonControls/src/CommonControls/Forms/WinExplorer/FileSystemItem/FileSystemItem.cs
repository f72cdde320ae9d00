/*
 * Wraps a cloud file model as an explorer item. Name is read from IonFile each time it is asked
 * for, so a null IonFile makes Name throw. ItemType is always File, and DeleteItem and
 * SendFile-side code rely on that to cast back.
 */
using Ion.Cloud.Service.Models;

namespace CommonControls.Forms.WinExplorer.FileSystemItem
{
    public class FileSystemItem : IFileSystemItem
    {
        #region Fields...

        #endregion Fields...

        #region Properties...

        public IonFile IonFile { get; set; }

        #endregion Properties...

        #region Constructors...

        public FileSystemItem(IonFile ionFile)
        {
            IonFile = ionFile;
        }

        #endregion Constructors...

        #region IFileSystemItem Members...

        public string Name => IonFile.Name;

        public FileSystemItemType ItemType => FileSystemItemType.File;

        #endregion IFileSystemEntry Members...
    }
}
