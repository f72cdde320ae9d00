/*
 * Turns a cloud object into the matching tree item and returns null for anything it does not
 * recognize.
 */
using Ion.Cloud.Service.Models;
using InterLayer.Core;

namespace Manager.Database.FileSystemItem
{
    public class FileSystemFactory
    {
        public static IFileSystemItem Create(object ionObject, string projectName = "")
        {
            var ionCloudFolder = ionObject as IonFolder;

            var ionCloudFile = ionObject as IonFile;

            var ionProject = ionObject as IonProject;

            // Checks run in the order file, folder, project. A project item ignores projectName,
            // because it takes its name from the project.
            if (ionCloudFile != null)
                return new CloudFileItem(ionCloudFile, projectName);
            else if (ionCloudFolder != null)
                return new CloudFolderItem(ionCloudFolder, projectName);
            else if (ionProject != null)
                return new CloudProjectItem(ionProject);

            // Null input ends up here too, because each 'as' cast yields null.
            return null;
        }
    }
}
