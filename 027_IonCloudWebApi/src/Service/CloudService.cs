/*
 * Turns each cloud operation into calls on the document API client and folds the returned
 * IonStatus into a Result. Every operation that reaches the server first goes through WithToken,
 * which fails with -401 and never calls the server when no access token can be had. Paths are
 * normalized by ToCloudPath, and a project key is always the first path segment, so project calls
 * take either "KEY/folder" paths or a key and a path joined by Combine. Listings flow through
 * ReadPages, ToItems and ToModel. Uploads bracket the write with a lock request and a release in a
 * finally block. Client data bypasses the API client and goes straight through an HTTP client from
 * the resolver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Auth;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Auth.Models.Enums;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.BaseModels;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.Delegates;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Cloud.Service.Models.Interfaces;
using Ion.Cloud.Service.Models.WebApi;
using Ion.Cloud.Service.RestApi;
using Ion.Cloud.WebApi;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using Newtonsoft.Json;
using Serilog;

namespace Ion.Cloud.Service
{
    /// <summary>
    /// The cloud store over the document API: the token comes from the auth service, paged listings
    /// are read to the end, and an upload holds the file's lock while it writes.
    /// </summary>
    public class CloudService : ICloudService
    {
        /// <summary>
        /// Passed as the timeout of both lock-token requests in Upload.
        /// </summary>
        private const int LockTimeOutInSeconds = 120;

        /// <summary>
        /// The same resolver backs the API client built in the constructor and the direct
        /// ClientData requests in SendClientData.
        /// </summary>
        private readonly IHttpResolver _httpResolver;
        private readonly IApiDataAccess _api;
        private readonly IAuthService _authService;

        public CloudService(IHttpResolver httpResolver, IAuthService authService)
        {
            _httpResolver = httpResolver;
            _api = new ApiDataAccess(httpResolver);
            _authService = authService;
        }

        /// <summary>
        /// Reads the addresses of the document API and the token service from ServerCfg.json in the
        /// SrvConf folder of the working directory.
        /// </summary>
        public static ICloudService CreateInstance()
        {
            // ServerCfg.SrvConfig supplies ApiUrl for the document API, and AuthUrl and ClientId
            // for the auth service. Serilog's global Log.Logger is read once here, so the auth
            // service logs through whatever logger is set at this moment.
            var cfg = ServerCfg.SrvConfig;
            var authService = AuthService.CreateInstance(new AuthConfigData(cfg.AuthUrl, cfg.ClientId), Logger.Create(Log.Logger));
            return new CloudService(new HttpResolver(new DmsWsAppConfig(cfg.ApiUrl)), authService);
        }

        #region Sign-in

        /// <summary>
        /// The token is kept in memory for the session whatever persistent asks.
        /// </summary>
        public async Task<Result<bool>> Login(string apiKey, bool persistent)
        {
            // Any status other than Ok becomes a failure whose code is the LogInStatus value
            // itself.
            var status = await _authService.LogIn(apiKey);
            if (status != LogInStatus.Ok)
            {
                return (Result<bool>)Result.Fail($"Login failed ({status})", (int)status);
            }

            return Result.Ok(true);
        }

        public async Task<Result> IsAvailableAsync()
        {
            // Same token check as WithToken; with a token, the status endpoint's IonStatus alone
            // decides success.
            var token = await _authService.GetAccessToken();
            if (token == null || token.IsFailed)
            {
                return Result.Fail("Error getting access token", -401);
            }

            return ToResult(await _api.GetStatusAsync(token.Value, CancellationToken.None));
        }

        /// <summary>
        /// A token is requested from the auth service on every call and handed to the call. A null
        /// or failed token returns -401 and the call never runs. There are two overloads because
        /// Result and Result&lt;T&gt; are separate return types.
        /// </summary>
        private async Task<Result<T>> WithToken<T>(Func<string, Task<Result<T>>> call)
        {
            var token = await _authService.GetAccessToken();
            if (token == null || token.IsFailed)
            {
                return (Result<T>)Result.Fail("Error getting access token", -401);
            }

            return await call(token.Value);
        }

        private async Task<Result> WithToken(Func<string, Task<Result>> call)
        {
            var token = await _authService.GetAccessToken();
            if (token == null || token.IsFailed)
            {
                return Result.Fail("Error getting access token", -401);
            }

            return await call(token.Value);
        }

        #endregion

        #region Listing

        public Task<Result<IEnumerable<IonProject>>> GetProjectsAsync()
            => WithToken(async token =>
            {
                // All pages are read before any mapping, so a single failed page fails the whole
                // listing, even if earlier pages succeeded.
                var pages = await ReadPages(page => _api.GetProjectsAsync(token, page, CancellationToken.None));
                if (pages.IsFailed)
                {
                    return (Result<IEnumerable<IonProject>>)Fail(pages.Errors);
                }

                return Result.Ok<IEnumerable<IonProject>>(pages.Value.Select(c => new IonProject(c.UrlKey, c.Id.ToString(), c.Name)).ToList());
            });

        /// <summary>
        /// Plain listings pass a null project key, so ToModel builds items that carry no project
        /// key.
        /// </summary>
        public Task<Result<IEnumerable<IonFileFolder>>> GetFolderContentAsync(string path)
            => WithToken(async token => ToItems(null, await ReadPages(page => _api.GetFilesAsync(ToCloudPath(path), token, page, CancellationToken.None))));

        /// <summary>
        /// The first segment of path becomes the project key of every listed item.
        /// </summary>
        public Task<Result<IEnumerable<IonFileFolder>>> GetProjectFolderContentAsync(string path)
            => WithToken(async token => ToItems(ProjectKeyOf(path), await ReadPages(page => _api.GetProjectFilesAsync(ToCloudPath(path), token, page, CancellationToken.None))));

        /// <summary>
        /// Example: key "P1" and path "\docs\" combine to "P1/docs".
        /// </summary>
        public Task<Result<IEnumerable<IonFileFolder>>> GetProjectFolderContentAsync(string projectKey, string path)
            => GetProjectFolderContentAsync(Combine(projectKey, path));

        public Task<Result<IonFileFolder>> GetContentInfoAsync(string path)
            => WithToken(async token => ToItem(null, await _api.GetContentInfoAsync(ToCloudPath(path), token, CancellationToken.None)));

        public Task<Result<IonFileFolder>> GetProjectContentInfoAsync(string path)
            => WithToken(async token => ToItem(ProjectKeyOf(path), await _api.GetProjectContentInfoAsync(ToCloudPath(path), token, CancellationToken.None)));

        public Task<Result<bool>> CheckIfPathExistAsync(string path)
            => WithToken(async token => ToExists(await _api.CheckPathExistsAsync(ToCloudPath(path), token, CancellationToken.None)));

        public Task<Result<bool>> CheckIfProjectPathExist(string path)
            => WithToken(async token =>
            {
                var cloudPath = ToCloudPath(path);
                // Example: "P1/docs/a.txt" gives key "P1" and inner path "docs/a.txt"; "P1" alone
                // gives an empty inner path.
                var projectKey = ProjectKeyOf(cloudPath);
                var inProject = cloudPath.Length > projectKey.Length ? cloudPath.Substring(projectKey.Length + 1) : "";
                // A file's folder may already start with its project key, which the caller puts
                // in front once more ("KEY/KEY/folder/file"); the path in the project is the rest.
                if (inProject.StartsWith(projectKey + "/"))
                {
                    inProject = inProject.Substring(projectKey.Length + 1);
                }
                return ToExists(await _api.CheckProjectPathExistsAsync(projectKey, inProject, token, CancellationToken.None));
            });

        /// <summary>
        /// Reads page after page until the last one the server names, and gives all the children.
        /// </summary>
        private static async Task<Result<List<Content>>> ReadPages(Func<int, Task<IonResult<Content>>> readPage)
        {
            var children = new List<Content>();
            var page = 1;
            int numberOfPages;
            // The do-while always reads page 1, even when the server reports zero pages. With
            // NumberOfPages 3, pages 1, 2 and 3 are read, then page becomes 4 and the loop ends.
            // The page count is re-read from each reply.
            do
            {
                var result = await readPage(page);
                if (result.Status.Code != StatusCode.Success)
                {
                    return (Result<List<Content>>)Fail(result.Status);
                }

                // A page without Children adds nothing instead of throwing.
                children.AddRange(result.Value.Children ?? new Content[0]);
                numberOfPages = result.Value.NumberOfPages;
                page++;
            } while (page <= numberOfPages);

            return Result.Ok(children);
        }

        /// <summary>
        /// A failed listing passes through as its first error only.
        /// </summary>
        private static Result<IEnumerable<IonFileFolder>> ToItems(string projectKey, Result<List<Content>> pages)
        {
            if (pages.IsFailed)
            {
                return (Result<IEnumerable<IonFileFolder>>)Fail(pages.Errors);
            }

            return Result.Ok<IEnumerable<IonFileFolder>>(pages.Value.Select(c => ToModel(projectKey, c)).ToList());
        }

        private static Result<IonFileFolder> ToItem(string projectKey, IonResult<Content> content)
        {
            if (content.Status.Code != StatusCode.Success)
            {
                return (Result<IonFileFolder>)Fail(content.Status);
            }

            return Result.Ok(ToModel(projectKey, content.Value));
        }

        /// <summary>
        /// Items get a project key only when one is given; a missing FileSize becomes 0.
        /// </summary>
        private static IonFileFolder ToModel(string projectKey, Content content)
        {
            if (content.IsFolder)
            {
                return projectKey == null ? new IonFolder(content) : new IonFolder(projectKey, content);
            }

            return projectKey == null
                ? new IonFile(content.Id.ToString(), content.Path, content.Name, content.FileSha256, content.DateCreated, content.DateModified, content.FileSize ?? 0, content.Version)
                : new IonFile(projectKey, content.Id.ToString(), content.Path, content.Name, content.FileSha256, content.DateCreated, content.DateModified, content.FileSize ?? 0, content.Version);
        }

        /// <summary>
        /// Not found is an answer (false) rather than an error; every other non-success status
        /// becomes a failure.
        /// </summary>
        private static Result<bool> ToExists(IonStatus status)
        {
            if (status.Code == StatusCode.Success)
            {
                return Result.Ok(true);
            }

            return status.Code == StatusCode.ResourceNotFoundError ? Result.Ok(false) : (Result<bool>)Fail(status);
        }

        #endregion

        #region Folders, projects and deleting

        public Task<Result> CreateFolderAsync(string path, string folderName)
            => WithToken(async token => ToResult((await _api.CreateFolderAsync(ToCloudPath(path), folderName, token, CancellationToken.None)).Status));

        public Task<Result> CreateProjectFolderAsync(string path, string folderName)
            => WithToken(async token => ToResult((await _api.CreateProjectFolderAsync(ToCloudPath(path), folderName, token, CancellationToken.None)).Status));

        public Task<Result> CreateProjectFolderAsync(string projectKey, string path, string folderName)
            => CreateProjectFolderAsync(Combine(projectKey, path), folderName);

        public Task<Result> CreateProjectAsync(string projectName)
            => WithToken(async token => ToResult(await _api.CreateProjectAsync(projectName, token, CancellationToken.None)));

        /// <summary>
        /// item.Path is sent unchanged, without ToCloudPath.
        /// </summary>
        public Task<Result> DeleteFileOrFolderAsync(IonFileFolder item)
            => WithToken(async token => ToResult(await _api.DeleteFileAsync(item.Path, token, CancellationToken.None)));

        public Task<Result> DeleteProjectFileOrFolderAsync(IonFileFolder item)
            => DeleteProjectFileOrFolderAsync(item.ProjectKey, item);

        public Task<Result> DeleteProjectFileOrFolderAsync(string projectKey, IonFileFolder item)
            => WithToken(async token => ToResult(await _api.DeleteProjectFileAsync(projectKey, item.Path, token, CancellationToken.None)));

        public Task<Result> DeleteProjectAsync(string projectKey)
            => WithToken(async token => ToResult(await _api.DeleteProjectAsync(projectKey, token, CancellationToken.None)));

        #endregion

        #region Upload and download

        public Task<Result<bool>> UploadFileAsync(FileInfo file, string path, string targetFileName, int lastVersion, StreamProgressDelegate progress, CancellationToken cancellationToken)
            => Upload(file, ToCloudPath(path), targetFileName, "", lastVersion, progress, cancellationToken);

        public Task<Result<bool>> UploadFileAsync(FileInfo file, string path, string targetFileName, StreamProgressDelegate progress)
            => UploadFileAsync(file, path, targetFileName, 0, progress, CancellationToken.None);

        public Task<Result<bool>> UploadProjectFileAsync(FileInfo file, string path, string targetFileName, int lastVersion, StreamProgressDelegate progress, CancellationToken cancellationToken)
            => Upload(file, ToCloudPath(path), targetFileName, ProjectKeyOf(ToCloudPath(path)), lastVersion, progress, cancellationToken);

        public Task<Result<bool>> UploadProjectFileAsync(FileInfo file, string projectKey, string path, string targetFileName, StreamProgressDelegate progress)
            => UploadProjectFileAsync(file, Combine(projectKey, path), targetFileName, 0, progress, CancellationToken.None);

        /// <summary>
        /// Takes the file's lock for the write and releases it after; a file not yet in the cloud
        /// has no lock to take. A lastVersion of 0 writes whatever version the cloud holds.
        /// </summary>
        private Task<Result<bool>> Upload(FileInfo file, string folder, string targetFileName, string projectKey, int lastVersion, StreamProgressDelegate progress, CancellationToken cancellationToken)
            => WithToken(async token =>
            {
                // The plain overload passes an empty project key, which selects the non-project
                // lock and release calls.
                var isProject = !string.IsNullOrEmpty(projectKey);
                // The lock is on the full target path, folder plus file name, while the upload
                // itself gets folder and name separately.
                var target = Combine(folder, targetFileName);
                var lockToken = isProject
                    ? await _api.GetProjectLockToken(projectKey, target, LockTimeOutInSeconds, token, cancellationToken)
                    : await _api.GetLockToken(target, LockTimeOutInSeconds, token, cancellationToken);
                // Any status other than success or not found stops the upload here, before the
                // local file is opened. In the not-found case Value may be null, so the upload
                // below is sent with a null lock token.
                if (lockToken.Status.Code != StatusCode.Success && lockToken.Status.Code != StatusCode.ResourceNotFoundError)
                {
                    return (Result<bool>)Fail(lockToken.Status);
                }

                try
                {
                    using (var stream = file.OpenRead())
                    {
                        // A lastVersion of 0 or below is sent as null. The plain upload passes an
                        // empty string as the project key.
                        var uploaded = await _api.UploadAsync(folder, targetFileName, stream, lockToken.Value?.Token, token, cancellationToken, projectKey,
                            lastVersion > 0 ? lastVersion : (int?)null, progress);
                        return uploaded.Status.Code == StatusCode.Success ? Result.Ok(true) : (Result<bool>)Fail(uploaded.Status);
                    }
                }
                finally
                {
                    // Runs whether the upload succeeded, failed or threw. CancellationToken.None
                    // keeps a cancelled upload from skipping the release. The release call's own
                    // result is ignored.
                    if (lockToken.Value != null)
                    {
                        if (isProject)
                            await _api.ReleaseProjectLockToken(target, lockToken.Value.Token, token, CancellationToken.None);
                        else
                            await _api.ReleaseLockToken(lockToken.Value.Token, token, CancellationToken.None);
                    }
                }
            });

        public Task<Result<bool>> DownloadFileAsync(IonFile file, string targetPath, StreamProgressDelegate progress)
            => WithToken(async token =>
            {
                var download = await _api.DownloadAsync(file, null, token, CancellationToken.None);
                if (download.Status.Code != StatusCode.Success)
                {
                    return (Result<bool>)Fail(download.Status);
                }

                // Item1 is the total size the download reports, and Item2 is the content stream;
                // both the stream and the target file are disposed when the copy ends.
                var total = download.Value.Item1;
                using (var source = download.Value.Item2)
                using (var target = File.Create(targetPath))
                {
                    // Copies 32768 bytes at a time. File.Create replaces any existing file at
                    // targetPath, and after each chunk progress gets the bytes written so far and
                    // the total.
                    var buffer = new byte[32768];
                    long current = 0;
                    int read;
                    while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    {
                        await target.WriteAsync(buffer, 0, read);
                        current += read;
                        progress?.Invoke(current, total);
                    }
                }

                return Result.Ok(true);
            });

        #endregion

        #region Contacts

        public Task<Result<ClientData[]>> GetClientDataAsync()
            => WithToken(async token =>
            {
                var reply = await SendClientData(HttpMethod.Get, token, null);
                if (reply.Item1.Code != StatusCode.Success)
                {
                    return (Result<ClientData[]>)Fail(reply.Item1);
                }

                // A JSON null body gives an empty array instead of null.
                return Result.Ok(JsonConvert.DeserializeObject<ClientData[]>(reply.Item2) ?? new ClientData[0]);
            });

        /// <summary>
        /// Replaces the whole list in the cloud; an empty list clears it.
        /// </summary>
        public Task<Result> SetClientDataAsync(ClientData[] clientData)
            => WithToken(async token => ToResult((await SendClientData(HttpMethod.Post, token, JsonConvert.SerializeObject(clientData))).Item1));

        /// <summary>
        /// Returns the status together with the raw body text. On failure the body becomes the
        /// error text, which Fail then uses as the message.
        /// </summary>
        private async Task<Tuple<IonStatus, string>> SendClientData(HttpMethod method, string token, string json)
        {
            var req = new HttpRequestMessage(method, "ClientData");
            // The bearer token is set on this request only, not on the shared client.
            req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            if (json != null)
                req.Content = new StringContent(json, Encoding.UTF8, "application/json");
            var res = await _httpResolver.CreateClient(HttpResolver.DmsApiClientName).SendAsync(req);
            var text = await res.Content.ReadAsStringAsync();
            // The HTTP status is translated into the service's StatusCode; the error keeps the
            // HTTP status name and the body.
            var status = new IonStatus(HttpCodeToStatusCodeTranslator.Convert(res.StatusCode));
            if (status.Code != StatusCode.Success)
                status.Error = new IonError(res.StatusCode.ToString(), text);
            return Tuple.Create(status, text);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The status goes into the failure as the negated HTTP code, with the server's text.
        /// </summary>
        private static Result Fail(IonStatus status)
            => Result.Fail(status.Error?.Text ?? status.Code.ToString(), (int)status.Code);

        /// <summary>
        /// Carries over only the first error's message and status; errors must not be empty.
        /// </summary>
        private static Result Fail(IEnumerable<Error> errors)
        {
            var error = errors.First();
            return Result.Fail(error.Message, error.Status);
        }

        private static Result ToResult(IonStatus status)
            => status.Code == StatusCode.Success ? Result.Ok() : Fail(status);

        /// <summary>
        /// Cloud paths use "/" and have no leading or trailing separator.
        /// </summary>
        private static string ToCloudPath(string path)
            => (path ?? "").Replace('\\', '/').Trim('/');

        /// <summary>
        /// Each part is normalized and empty parts are dropped, so Combine("", "a") is "a" and
        /// Combine("P1", "") is "P1".
        /// </summary>
        private static string Combine(string first, string second)
            => string.Join("/", new[] { ToCloudPath(first), ToCloudPath(second) }.Where(p => p.Length > 0));

        /// <summary>
        /// Example: "\P1\docs\" gives "P1"; a null or empty path gives "".
        /// </summary>
        private static string ProjectKeyOf(string path)
            => ToCloudPath(path).Split('/')[0];

        #endregion
    }
}
