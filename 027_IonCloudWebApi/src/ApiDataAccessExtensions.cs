/*
 * Adds extension methods on IApiDataAccess that choose between the personal "Files" calls and the
 * "Projects" calls, so callers pass a project key or flag instead of picking the method
 * themselves. GetLastVersion builds on GetContentAsync to read a stored item's version and reports
 * a missing item as success with no version.
 */
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.Delegates;
using Ion.Cloud.Service.Models.Interfaces;
using Ion.Cloud.Service.Models.WebApi;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Cloud.WebApi
{
    public static class ApiDataAccessExtensions
    {
        /// <summary>
        /// Downloads file from defined path. (File, Path, ProjectKey) <br/> 
        /// </summary>
        /// <param name="file">File to download</param>
        /// <param name="version">File content version</param>
        /// <param name="token">Access token</param>
        public static Task<IonResult<Tuple<long?, Stream?>>> DownloadAsync(this IApiDataAccess api, IonFile file, int? version, string token, CancellationToken cancellationToken)
        {
            // A non-empty ProjectKey routes to the project endpoints, and a null version picks the
            // overload without a version, e.g. ProjectKey "p1" with version 2 calls
            // DownloadProjectFileAsync(file.Path, 2, ...).
            if (!string.IsNullOrEmpty(file.ProjectKey))
                return version == null 
                    ? api.DownloadProjectFileAsync(file.Path, token, cancellationToken) 
                    : api.DownloadProjectFileAsync(file.Path, version.Value, token, cancellationToken);
            else
                return version == null 
                    ? api.DownloadFileAsync(file.Path, token, cancellationToken) 
                    : api.DownloadFileAsync(file.Path, version.Value, token, cancellationToken);
        }

        /// <summary>
        /// Uploads a file to specified target path. (File, TargetPath, ProjectKey, LockToken)
        /// </summary>
        public static Task<IonResult<Content>> UploadAsync(this IApiDataAccess api, string targetPath, string targetFileName, FileStream dataStream, string lockToken,
            string accessToken, CancellationToken cancellationToken, string projectKey = "", int? lastVersion = null, StreamProgressDelegate? progressDelegate = null)
        {
            // projectKey only chooses the route and is never sent, so its default "" sends the
            // upload to the personal files endpoint.
            if(!string.IsNullOrEmpty(projectKey))
                return api.UploadProjectFileAsync(targetPath, targetFileName, dataStream, lockToken, accessToken, cancellationToken, lastVersion, progressDelegate);
            else
                return api.UploadFileAsync(targetPath, targetFileName, dataStream, lockToken, accessToken, cancellationToken, lastVersion, progressDelegate);
        }

        /// <summary>
        /// isProject chooses between the project and the personal content-info call.
        /// </summary>
        public static Task<IonResult<Content>> GetContentAsync(this IApiDataAccess api, string path, string accessToken, CancellationToken cancellationToken, bool isProject)
        {
            return isProject
                    ? api.GetProjectContentInfoAsync(path, accessToken, cancellationToken)
                    : api.GetContentInfoAsync(path, accessToken, cancellationToken);
        }

        public static async Task<IonResult<int?>> GetLastVersion(this IApiDataAccess api, string path, string accessToken, CancellationToken cancellationToken, bool isProject)
        {
            var ionFileResult = await api.GetContentAsync(path, accessToken, cancellationToken, isProject);
            if (ionFileResult.Status.Code < 0)
            {
                // "NotFound" matches the HttpStatusCode name that ApiDataAccess stores as
                // ErrorCode for a 404, so a missing item yields success with a null version, while
                // other failures keep their status.
                if (ionFileResult.Status.Error.ErrorCode == "NotFound")
                {
                    return new IonResult<int?>(new IonStatus(StatusCode.Success), null);
                }
                return new IonResult<int?>(ionFileResult.Status, null);
            }

            // On success the version is read from the returned Content.
            return new IonResult<int?>(ionFileResult.Status, ionFileResult.Value.Version);
        }
    }
}
