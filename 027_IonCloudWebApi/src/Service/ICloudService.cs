using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.BaseModels;
using Ion.Cloud.Service.Models.Delegates;
using Ion.Cloud.Service.RestApi;
using Ion.Tools.Results;

namespace Ion.Cloud.Service
{
    /// <summary>
    /// The program's way to the cloud store. Every call signs in with the key given to Login and
    /// reports failure as a failed Result whose status is the negated HTTP code; project paths start
    /// with the project key.
    /// </summary>
    public interface ICloudService
    {
        Task<Result<bool>> Login(string apiKey, bool persistent);
        Task<Result> IsAvailableAsync();

        Task<Result<IEnumerable<IonProject>>> GetProjectsAsync();
        Task<Result<IEnumerable<IonFileFolder>>> GetFolderContentAsync(string path);
        Task<Result<IEnumerable<IonFileFolder>>> GetProjectFolderContentAsync(string path);
        Task<Result<IEnumerable<IonFileFolder>>> GetProjectFolderContentAsync(string projectKey, string path);
        Task<Result<IonFileFolder>> GetContentInfoAsync(string path);
        Task<Result<IonFileFolder>> GetProjectContentInfoAsync(string path);
        Task<Result<bool>> CheckIfPathExistAsync(string path);
        Task<Result<bool>> CheckIfProjectPathExist(string path);

        Task<Result> CreateFolderAsync(string path, string folderName);
        Task<Result> CreateProjectFolderAsync(string path, string folderName);
        Task<Result> CreateProjectFolderAsync(string projectKey, string path, string folderName);
        Task<Result> CreateProjectAsync(string projectName);

        Task<Result> DeleteFileOrFolderAsync(IonFileFolder item);
        Task<Result> DeleteProjectFileOrFolderAsync(IonFileFolder item);
        Task<Result> DeleteProjectFileOrFolderAsync(string projectKey, IonFileFolder item);
        Task<Result> DeleteProjectAsync(string projectKey);

        /// <summary>
        /// A lastVersion above 0 makes the upload fail when the cloud holds another version.
        /// </summary>
        Task<Result<bool>> UploadFileAsync(FileInfo file, string path, string targetFileName, int lastVersion, StreamProgressDelegate progress, CancellationToken cancellationToken);
        Task<Result<bool>> UploadFileAsync(FileInfo file, string path, string targetFileName, StreamProgressDelegate progress);
        Task<Result<bool>> UploadProjectFileAsync(FileInfo file, string path, string targetFileName, int lastVersion, StreamProgressDelegate progress, CancellationToken cancellationToken);
        Task<Result<bool>> UploadProjectFileAsync(FileInfo file, string projectKey, string path, string targetFileName, StreamProgressDelegate progress);
        Task<Result<bool>> DownloadFileAsync(IonFile file, string targetPath, StreamProgressDelegate progress);

        Task<Result<ClientData[]>> GetClientDataAsync();
        Task<Result> SetClientDataAsync(ClientData[] clientData);
    }
}
