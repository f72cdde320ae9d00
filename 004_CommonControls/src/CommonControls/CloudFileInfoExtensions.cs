/*
 * Resolves a cloud file descriptor to the service's content info, choosing a plain or a project
 * lookup, and then to a local copy through the cache; ToFileInfo needs that lookup to return a
 * file, not a folder.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.BaseModels;
using Ion.Tools.Results;
using Manager.Cloud;

namespace CommonControls
{
    public static class CloudFileInfoExtensions
    {
        public static Task<Result<IonFileFolder>> GetContentInfo(this ICloudFileInfo file)
        {
            // With no project key, the folder and file name go to the plain lookup.
            if (string.IsNullOrEmpty(file.ProjectKey))
            {
                return CloudAgent.CloudService.GetContentInfoAsync(Path.Combine(file.FolderName, file.FileName));
            }

            if (file.FolderName.StartsWith(file.ProjectKey))
            {
                return CloudAgent.CloudService.GetProjectContentInfoAsync(Path.Combine(file.FolderName, file.FileName));
            }

            // Backslashes become slashes and leading slashes are dropped, so key "p1" with folder
            // "\docs" gives "p1/docs" before the file name is joined.
            return CloudAgent.CloudService.GetProjectContentInfoAsync(Path.Combine(file.ProjectKey + "/" + file.FolderName.Replace("\\", "/").TrimStart('/'), file.FileName));
        }

        /// <summary>
        /// The local copy of the cloud file, taken into the cache first when it is not there; null
        /// when the file can't be found or fetched.
        /// </summary>
        public static async Task<FileInfo> ToFileInfo(this ICloudFileInfo file)
        {
            var info = await file.GetContentInfo();
            // A failed lookup or a folder result yields null.
            if (info.IsFailed || !(info.Value is IonFile ionFile))
            {
                return null;
            }
            var local = await CloudAgent.Cache.OpenFromCloud(ionFile, null, CancellationToken.None);
            return local.IsSuccess ? new FileInfo(local.Value) : null;
        }
    }
}
