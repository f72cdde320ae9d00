/*
 * Contract for the cloud storage web API: status, listing, path checks, folder creation, download,
 * upload, delete and file locking. Most operations come in a personal variant and a project
 * variant. Every call takes a bearer token and a CancellationToken. Each returns IonStatus or
 * IonResult<T>, whose Status carries the outcome code. Uploads take a lock token, which the lock
 * methods obtain, extend and release.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service.Models.Delegates;
using Ion.Cloud.Service.Models.WebApi;

namespace Ion.Cloud.Service.Models.Interfaces
{
    public interface IApiDataAccess
    {
        Task<IonStatus> GetStatusAsync(string token, CancellationToken cancellationToken);

        /// <summary>
        /// page selects one page of the listing; the returned Content has CurrentPage, RowsPerPage
        /// and NumberOfPages fields for paging.
        /// </summary>
        Task<IonResult<Content>> GetFilesAsync(string path, string token, int page, CancellationToken cancellationToken);
        Task<IonStatus> CheckPathExistsAsync(string path, string token, CancellationToken cancellationToken);
        Task<IonResult<Content>> CreateFolderAsync(string path, string folderName, string token, CancellationToken cancellationToken);
        Task<IonResult<Content>> GetContentInfoAsync(string path, string token, CancellationToken cancellationToken);

        /// <summary>
        /// Item1 of the tuple is an optional length that may be null, and Item2 is the data stream.
        /// </summary>
        Task<IonResult<Tuple<long?, Stream>>> DownloadFolderAsync(string path, string token, CancellationToken cancellationToken);
        Task<IonResult<Tuple<long?, Stream>>> DownloadFileAsync(string path, string token, CancellationToken cancellationToken);
        /// <summary>
        /// Overload that fetches one numbered version of the file instead of the current one.
        /// </summary>
        Task<IonResult<Tuple<long?, Stream>>> DownloadFileAsync(string path, int version, string token, CancellationToken cancellationToken);

        /// <summary>
        /// lastVersion and progressDelegate are optional and default to null; progressDelegate
        /// receives transfer progress as StreamProgressDelegate.
        /// </summary>
        Task<IonResult<Content>> UploadFileAsync(string path, string fileName, Stream data, string lockToken, string token, CancellationToken cancellationToken, int? lastVersion = null, StreamProgressDelegate progressDelegate = null);
        Task<IonStatus> DeleteFileAsync(string fileName, string token, CancellationToken cancellationToken);
        Task<IonStatus> DeleteFilesAsync(string[] fileNames, string token, CancellationToken cancellationToken);

        /// <summary>
        /// timeOutInS sets the lock lifetime; the returned LockToken.Token is the string later
        /// passed to UpdateLockToken, ReleaseLockToken and the upload lockToken argument.
        /// </summary>
        Task<IonResult<LockToken>> GetLockToken(string filePath, int timeOutInS, string bearerToken, CancellationToken cancellationToken);

        Task<IonResult<LockToken>> UpdateLockToken(string lockToken, int timeOutInS, string bearerToken, CancellationToken cancellationToken);

        Task<IonStatus> ReleaseLockToken(string lockToken, string bearerToken, CancellationToken cancellationToken);

        /// <summary>
        /// Project operations. Some of them name the project by projectUrlKey explicitly, while
        /// others take only a path.
        /// </summary>
        Task<IonStatus> CreateProjectAsync(string projectName, string token, CancellationToken cancellationToken);
        Task<IonResult<Content>> GetProjectsAsync(string token, int page, CancellationToken cancellationToken);
        Task<IonStatus> CheckProjectPathExistsAsync(string projectUrlKey, string path, string token, CancellationToken cancellationToken);
        Task<IonResult<Content>> GetProjectFolderContentInfoAsync(string path, string token, CancellationToken cancellationToken);
        Task<IonResult<Content>> GetProjectContentInfoAsync(string path, string token, CancellationToken cancellationToken);
        Task<IonResult<Content>> GetProjectFilesAsync(string path, string token, int page, CancellationToken cancellationToken);
        Task<IonResult<Content>> CreateProjectFolderAsync(string path, string folderName, string token, CancellationToken cancellationToken);


        Task<IonResult<Tuple<long?, Stream>>> DownloadProjectFolderAsync(string path, string token, CancellationToken cancellationToken);

        Task<IonResult<Tuple<long?, Stream>>> DownloadProjectFileAsync(string path, string token,
            CancellationToken cancellationToken);

        Task<IonResult<Tuple<long?, Stream>>> DownloadProjectFileAsync(string path, int version, string token,
            CancellationToken cancellationToken);

        Task<IonResult<Content>> UploadProjectFileAsync(string path, string fileName, Stream data, string lockToken,
            string token, CancellationToken cancellationToken, int? lastVersion = null,
            StreamProgressDelegate progressDelegate = null);

        /// <summary>
        /// Deletions name the project by projectUrlKey; DeleteProjectAsync takes only that key and
        /// the token.
        /// </summary>
        Task<IonStatus> DeleteProjectFileAsync(string projectUrlKey, string fileName, string token, CancellationToken cancellationToken);
        Task<IonStatus> DeleteProjectFilesAsync(string projectUrlKey, string[] fileNames, string token, CancellationToken cancellationToken);
        Task<IonStatus> DeleteProjectAsync(string projectUrlKey, string token, CancellationToken cancellationToken);
        Task<IonResult<LockToken>> GetProjectLockToken(string projectUrlKey, string filePath, int timeOutInS, string bearerToken, CancellationToken cancellationToken);
        Task<IonResult<LockToken>> UpdateProjectLockToken(string lockToken, int timeOutInS, string bearerToken, CancellationToken cancellationToken);
        /// <summary>
        /// Unlike ReleaseLockToken, the project release also takes the file path alongside the lock
        /// token.
        /// </summary>
        Task<IonStatus> ReleaseProjectLockToken(string filePath, string lockToken, string bearerToken, CancellationToken cancellationToken);
    }
}
