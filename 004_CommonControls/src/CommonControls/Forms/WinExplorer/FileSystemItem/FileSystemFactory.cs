/*
 * Turns a cloud service model object into an explorer item by checking its runtime type. Files,
 * folders and projects are tested in that order, and each matching object is wrapped in its item
 * class.
 */
using Ion.Cloud.Service.Models;

namespace CommonControls.Forms.WinExplorer.FileSystemItem
{
    public class FileSystemFactory
    {
        public static IFileSystemItem Create(object ionObject)
        {
            if (ionObject is IonFile ionFile)
            {
                return new FileSystemItem(ionFile);
            }

            if (ionObject is IonFolder ionFolder)
            {
                return new FolderSystemItem(ionFolder);
            }

            if (ionObject is IonProject ionProject)
            {
                return new ProjectSystemItem(ionProject);
            }

            // Null input and any unrecognised type both end here; GetFiles and GetProjects add
            // this null to their lists unchecked.
            return null;
        }
    }
}
