/*
 * Asks the cloud service whether the file exists, using a project-relative path with forward
 * slashes when a project key is set and a plain folder path otherwise.
 */
using System.Threading.Tasks;
using Common;
using Ion.Tools.Results;
using Manager.Cloud;

namespace CommonControls.Cloud
{
    public static class CloudFileInfoExtensions
    {
        public static Task<Result<bool>> CheckIfExists(this ICloudFileInfo fileInfo)
        {
            if (!string.IsNullOrEmpty(fileInfo.ProjectKey))
            {
                return CloudAgent.CloudService.CheckIfProjectPathExist(
                    fileInfo.ProjectKey + "/" + (fileInfo.FolderName.Replace("\\", "/")) + "/" +
                    (fileInfo.FileName));
            }

            return CloudAgent.CloudService.CheckIfPathExistAsync(
                fileInfo.FolderName + "/" + fileInfo.FileName);
        }
    }
}
