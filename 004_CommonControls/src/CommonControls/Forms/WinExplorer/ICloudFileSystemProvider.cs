/*
 * Extends the general file system provider contract with a key property and a cloud upload.
 * Callers choose the target project, a folder path and the stored name, and can pass an optional
 * progress callback.
 */
using CommonControls.Forms.WinExplorer.FileSystemItem;
using Ion.Cloud.Service.Models;
using System.IO;
using System.Threading.Tasks;

namespace CommonControls.Forms.WinExplorer
{
    public interface ICloudFileSystemProvider : IFileSystemProvider
    {
        string PrivateKey { get; set; }

        /// <summary>
        /// A null project targets non-project storage in the shown implementation.
        /// </summary>
        Task<Ion.Tools.Results.Result<bool>> SendFile(IonProject project, ListSelectedFolderPath folderPath, FileInfo fullName, string targetFileName, Ion.Cloud.Service.Models.Delegates.StreamProgressDelegate progressHandler);
    }
}
