/*
 * Turns file, project and lock-token operations of the cloud service into HTTP calls, with most
 * personal "Files/..." routes mirrored by a "Projects/..." route. Each public method builds a
 * relative URL, sometimes with a JSON or multipart body, and hands it to one of the Get, Post or
 * Delete helpers. Those helpers attach the bearer token and pass the request to
 * SendRequestAsyncRaw, which sends it through a named client from the injected resolver and turns
 * the HTTP status into an IonStatus. Callers then get either the JSON body parsed into the
 * requested type or, for downloads, the unbuffered response stream with its length. The resolver
 * is the only state the class holds.
 */
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Cloud.Service.Models.Interfaces;
using Ion.Cloud.Service.Models.WebApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service.Models.Delegates;
using HeyRed.Mime;
using System.IO;

namespace Ion.Cloud.WebApi
{
    /// <summary>
    /// No method here retries or caches, so each public call makes exactly one HTTP round trip.
    /// </summary>
    public class ApiDataAccess : IApiDataAccess
    {
        /// <summary>
        /// Supplies the HttpClient for every request, through SendRequestAsyncRaw.
        /// </summary>
        private readonly IHttpResolver? _httpResolver;

        public ApiDataAccess(IHttpResolver httpResolver) { _httpResolver = httpResolver; }

        /// <summary>
        /// Only the status is kept; a successful body is parsed as a plain object and then dropped.
        /// </summary>
        public async Task<IonStatus> GetStatusAsync(string token, CancellationToken cancellationToken)
            => (await GetAsync<object>("Status", token, cancellationToken)).Status;

        /// <summary>
        /// page becomes the CurrentPage query value, e.g. path "docs" with page 2 gives
        /// "Files/docs?CurrentPage=2".
        /// </summary>
        public async Task<IonResult<Content>> GetFilesAsync(string path, string token, int page, CancellationToken cancellationToken)
            => await GetAsync($"Files/{path}?CurrentPage={page}", token, cancellationToken);

        /// <summary>
        /// The answer is carried by the status alone; the parsed response body is dropped.
        /// </summary>
        public async Task<IonStatus> CheckPathExistsAsync(string path, string token, CancellationToken cancellationToken)
            => (await PostAsync($"Files/CheckIfPathExsists/{path}", token, cancellationToken)).Status;

        /// <summary>
        /// path selects the parent folder in the route, while folderName travels as the Name query
        /// value.
        /// </summary>
        public async Task<IonResult<Content>> CreateFolderAsync(string path, string folderName, string token, CancellationToken cancellationToken)
            => await PostAsync($"Files/CreateFolder/{path}?Name={folderName}", token, cancellationToken);

        public async Task<IonResult<Content>> GetContentInfoAsync(string path, string token, CancellationToken cancellationToken)
            => await GetAsync($"Files/ContentInfo/{path}", token, cancellationToken);

        /// <summary>
        /// IsFolder=true requests the whole folder on the same route used for single files, and the
        /// result is a stream like any other download.
        /// </summary>
        public async Task<IonResult<Tuple<long?, Stream?>>> DownloadFolderAsync(string path, string token, CancellationToken cancellationToken)
            => await GetAsyncStream($"Files/Download/{path}?IsFolder=true", token, cancellationToken);

        public async Task<IonResult<Tuple<long?, Stream?>>> DownloadFileAsync(string path, string token, CancellationToken cancellationToken)
            => await GetAsyncStream($"Files/Download/{path}", token, cancellationToken);

        /// <summary>
        /// This overload differs only by the version query value, e.g. version 4 gives
        /// "Files/Download/{path}?version=4".
        /// </summary>
        public async Task<IonResult<Tuple<long?, Stream?>>> DownloadFileAsync(string path, int version, string token, CancellationToken cancellationToken)
            => await GetAsyncStream($"Files/Download/{path}?version={version}", token, cancellationToken);

        public async Task<IonResult<Content>> UploadFileAsync(string path, string fileName, Stream data, string lockToken, string token, CancellationToken cancellationToken, 
            int? lastVersion = null, StreamProgressDelegate? progressDelegate = null)
        {
            // Builds a multipart form body with a single file part.
            var content = new MultipartFormDataContent();
            // Wrapping the data stream hands progressDelegate and cancellationToken to the content
            // object that writes the body.
            var sc = new HttpStreamContentWithProgress(data, progressDelegate, cancellationToken);
            // The MIME type is looked up from the file name's extension, so an unknown extension
            // gets the library's fallback type.
            var mime = MimeTypesMap.GetMimeType(fileName);
            sc.Headers.ContentType = MediaTypeHeaderValue.Parse(mime);
            // The part is named "Upload File", and the file name is wrapped in quotes for the
            // part's Content-Disposition header.
            content.Add(sc, "Upload File", "\"" + fileName + "\"");
            // LockToken is always sent, LastVersion only when given, e.g. lock "abc" with
            // lastVersion 3 gives "?LockToken=abc&LastVersion=3", and without a version just
            // "?LockToken=abc".
            var parameters = new List<string> { $"LockToken={lockToken}" };
            if (lastVersion.HasValue)
                parameters.Add($"LastVersion={lastVersion.Value}");
            // Personal uploads use the FormUpload route, while the project variant below posts to
            // "Projects/Upload".
            return await PostAsync($"Files/FormUpload/{path}?{string.Join("&", parameters)}", token, cancellationToken, content);
        }

        public async Task<IonStatus> DeleteFileAsync(string fileName, string token, CancellationToken cancellationToken)
        {
            // Even a single name is sent as a one-element JSON array, e.g. ["a.txt"], so the
            // server gets the same shape as from DeleteFilesAsync.
            var content = new StringContent(JsonConvert.SerializeObject(new[] { fileName }), Encoding.UTF8, "application/json");
            return (await DeleteAsync<string>("Files/Delete", token, cancellationToken, content)).Status;
        }

        public async Task<IonStatus> DeleteFilesAsync(string[] fileNames, string token, CancellationToken cancellationToken)
        {
            // The names are serialized as they are, e.g. ["a.txt","b.txt"], and sent as the body
            // of a DELETE request.
            var content = new StringContent(JsonConvert.SerializeObject(fileNames), Encoding.UTF8, "application/json");
            return (await DeleteAsync<string>("Files/Delete", token, cancellationToken, content)).Status;
        }

        #region Project methods

        /// <summary>
        /// Projects are paged like file listings, e.g. page 1 gives "Projects?CurrentPage=1".
        /// </summary>
        public async Task<IonResult<Content>> GetProjectsAsync(string token, int page, CancellationToken cancellationToken)
            => await GetAsync<Content>($"Projects?CurrentPage={page}", token, cancellationToken);

        /// <summary>
        /// Unlike the file check, the project key and path travel as query values rather than in
        /// the route.
        /// </summary>
        public async Task<IonStatus> CheckProjectPathExistsAsync(string projectUrlKey, string path, string token, CancellationToken cancellationToken)
            => (await PostAsync($"Projects/CheckIfPathExsists?projectUrlKey={projectUrlKey}&Path={path}", token, cancellationToken)).Status;

        /// <summary>
        /// Same route as GetProjectFilesAsync, but without a CurrentPage value.
        /// </summary>
        public async Task<IonResult<Content>> GetProjectFolderContentInfoAsync(string path, string token, CancellationToken cancellationToken)
            => await GetAsync<Content>($"Projects/FolderContent/{path}", token, cancellationToken);

        public async Task<IonResult<Content>> GetProjectContentInfoAsync(string path, string token, CancellationToken cancellationToken)
            => await GetAsync<Content>($"Projects/ContentInfo/{path}", token, cancellationToken);

        public async Task<IonResult<Content>> GetProjectFilesAsync(string path, string token, int page, CancellationToken cancellationToken)
            => await GetAsync<Content>($"Projects/FolderContent/{path}?CurrentPage={page}", token, cancellationToken);

        public async Task<IonResult<Content>> CreateProjectFolderAsync(string path, string folderName, string token, CancellationToken cancellationToken)
            => await PostAsync($"Projects/CreateFolder/{path}?Name={folderName}", token, cancellationToken);

        public async Task<IonResult<Tuple<long?, Stream?>>> DownloadProjectFolderAsync(string path, string token, CancellationToken cancellationToken)
            => await GetAsyncStream($"Projects/Download/{path}?IsFolder=true", token, cancellationToken);

        public async Task<IonResult<Tuple<long?, Stream?>>> DownloadProjectFileAsync(string path, string token, CancellationToken cancellationToken)
            => await GetAsyncStream($"Projects/Download/{path}", token, cancellationToken);

        public async Task<IonResult<Tuple<long?, Stream?>>> DownloadProjectFileAsync(string path, int version, string token, CancellationToken cancellationToken)
            => await GetAsyncStream($"Projects/Download/{path}?version={version}", token, cancellationToken);

        /// <summary>
        /// Only the status is returned; any data about the created project is parsed and then
        /// dropped.
        /// </summary>
        public async Task<IonStatus> CreateProjectAsync(string projectName, string token, CancellationToken cancellationToken)
            => (await PostAsync($"Projects/Create?Name={projectName}", token, cancellationToken)).Status;

        /// <summary>
        /// Built the same way as UploadFileAsync; only the target route differs.
        /// </summary>
        public async Task<IonResult<Content>> UploadProjectFileAsync(string path, string fileName, Stream data, string lockToken, string token, CancellationToken cancellationToken, 
            int? lastVersion = null, StreamProgressDelegate? progressDelegate = null)
        {
            var content = new MultipartFormDataContent();
            var sc = new HttpStreamContentWithProgress(data, progressDelegate, cancellationToken);
            var mime = MimeTypesMap.GetMimeType(fileName);
            sc.Headers.ContentType = MediaTypeHeaderValue.Parse(mime);
            content.Add(sc, "Upload File", "\"" + fileName + "\"");

            var parameters = new List<string> { $"LockToken={lockToken}" };
            if (lastVersion.HasValue)
                parameters.Add($"LastVersion={lastVersion.Value}");
            return await PostAsync($"Projects/Upload/{path}?{string.Join("&", parameters)}", token, cancellationToken, content);
        }

        /// <summary>
        /// The project key selects the project in the query, while the JSON array in the body lists
        /// the entries to delete.
        /// </summary>
        public async Task<IonStatus> DeleteProjectFileAsync(string projectUrlKey, string fileName, string token, CancellationToken cancellationToken = default)
        {
            var content = new StringContent(JsonConvert.SerializeObject(new[] { fileName }), Encoding.UTF8, "application/json");
            return (await DeleteAsync<string>($"Projects/DeleteContent?ProjectUrlKey={projectUrlKey}", token, cancellationToken, content)).Status;
        }

        public async Task<IonStatus> DeleteProjectFilesAsync(string projectUrlKey, string[] fileNames, string token, CancellationToken cancellationToken)
        {
            var content = new StringContent(JsonConvert.SerializeObject(fileNames), Encoding.UTF8, "application/json");
            return (await DeleteAsync<string>($"Projects/DeleteContent?ProjectUrlKey={projectUrlKey}", token, cancellationToken, content)).Status;
        }

        /// <summary>
        /// Here the project key itself is the item deleted, sent as a one-element JSON array to
        /// "Projects/Delete".
        /// </summary>
        public async Task<IonStatus> DeleteProjectAsync(string projectUrlKey, string token, CancellationToken cancellationToken)
        {
            var content = new StringContent(JsonConvert.SerializeObject(new[] { projectUrlKey }), Encoding.UTF8, "application/json");
            return (await DeleteAsync<string>("Projects/Delete", token, cancellationToken, content)).Status;
        }

        #endregion

        #region Lock token

        /// <summary>
        /// Requests a lock on filePath that the server holds for timeOutInS seconds.
        /// </summary>
        public async Task<IonResult<LockToken>> GetLockToken(string filePath, int timeOutInS, string bearerToken, CancellationToken cancellationToken)
        {
            var ionResult = await GetAsync<LockToken>($"Files/GetLockToken/{filePath}?LockTimeOutInSeconds={timeOutInS}", bearerToken, cancellationToken);
            // Any negative code counts as failure, and the result then carries only that code,
            // without the server's error text, plus a null value; any other code is reported as
            // plain Success with the parsed token.
            if (ionResult.Status.Code < 0)
                return new IonResult<LockToken>(new IonStatus(ionResult.Status.Code), null);
            else
                return new IonResult<LockToken>(new IonStatus(StatusCode.Success), ionResult.Value);
        }

        /// <summary>
        /// Extends an existing lock by sending its token and a new timeout as query values.
        /// </summary>
        public async Task<IonResult<LockToken>> UpdateLockToken(string lockToken, int timeOutInS, string bearerToken, CancellationToken cancellationToken)
        {
            var ionResult = await PostAsync<LockToken>($"Files/UpdateLockToken?Token={lockToken}&LockTimeOutInSeconds={timeOutInS}", bearerToken, cancellationToken);
            if (ionResult.Status.Code < 0)
                return new IonResult<LockToken>(new IonStatus(ionResult.Status.Code), null);
            else
                return new IonResult<LockToken>(new IonStatus(StatusCode.Success), ionResult.Value);
        }

        /// <summary>
        /// Uses the post variant that never reads the response body, since only the HTTP outcome
        /// matters here.
        /// </summary>
        public async Task<IonStatus> ReleaseLockToken(string lockToken, string bearerToken, CancellationToken cancellationToken)
        {
            var ionResult = await PostAsyncNoResponseContent($"Files/ReleaseLock?Token={lockToken}", bearerToken, cancellationToken);

            // On failure the server's error details are replaced by a fixed "LockTokenRelease"
            // error, and only the status code is kept.
            if (ionResult.Code < 0)
                return new IonStatus(ionResult.Code, new IonError("LockTokenRelease", "Error releasing token!"));
            else
                return new IonStatus(StatusCode.Success);
        }

        /// <summary>
        /// Same as GetLockToken, with the project key added as a query value.
        /// </summary>
        public async Task<IonResult<LockToken>> GetProjectLockToken(string projectUrlKey, string filePath, int timeOutInS, string bearerToken, CancellationToken cancellationToken)
        {
            var ionResult = await GetAsync<LockToken>($"Projects/GetLockToken/{filePath}?ProjectUrlKey={projectUrlKey}&LockTimeOutInSeconds={timeOutInS}", bearerToken, cancellationToken);
            if (ionResult.Status.Code < 0)
                return new IonResult<LockToken>(new IonStatus(ionResult.Status.Code), null);
            else
                return new IonResult<LockToken>(new IonStatus(StatusCode.Success), ionResult.Value);
        }

        /// <summary>
        /// Project counterpart of UpdateLockToken, on the "Projects" route.
        /// </summary>
        public async Task<IonResult<LockToken>> UpdateProjectLockToken(string lockToken, int timeOutInS, string bearerToken, CancellationToken cancellationToken)
        {
            var ionResult = await PostAsync<LockToken>($"Projects/UpdateLockToken?Token={lockToken}&LockTimeOutInSeconds={timeOutInS}", bearerToken, cancellationToken);
            if (ionResult.Status.Code < 0)
                return new IonResult<LockToken>(new IonStatus(ionResult.Status.Code), null);
            else
                return new IonResult<LockToken>(new IonStatus(StatusCode.Success), ionResult.Value);
        }

        /// <summary>
        /// The request carries only the lock token in its query string.
        /// </summary>
        public async Task<IonStatus> ReleaseProjectLockToken(string projectUrlKey, string lockToken, string bearerToken, CancellationToken cancellationToken)
        {
            var ionResult = await PostAsyncNoResponseContent($"Projects/ReleaseLock?Token={lockToken}", bearerToken, cancellationToken);
            if (ionResult.Code < 0)
                return new IonStatus(ionResult.Code, new IonError("LockTokenRelease", "Error releasing token!"));
            else
                return new IonStatus(StatusCode.Success);
        }

        #endregion

        #region Utilities
        /// <summary>
        /// Shortcut that parses the response body as Content, the type most calls expect.
        /// </summary>
        private async Task<IonResult<Content>> GetAsync(string urlPath, string token, CancellationToken cancellationToken)
            => await GetAsync<Content>(urlPath, token, cancellationToken);

        /// <summary>
        /// The Authorization header is set only when token is non-null, so a null token sends the
        /// request without one.
        /// </summary>
        private async Task<IonResult<T>> GetAsync<T>(string urlPath, string token, CancellationToken cancellationToken)
        {
            var req = new HttpRequestMessage(HttpMethod.Get, urlPath);
            if (token != null)
                req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return await SendRequestAsync<T>(req, cancellationToken);
        }

        /// <summary>
        /// Used for downloads, so the body is not read into memory before this method returns.
        /// </summary>
        private async Task<IonResult<Tuple<long?, Stream?>>> GetAsyncStream(string urlPath, string token, CancellationToken cancellationToken)
        {
            var req = new HttpRequestMessage(HttpMethod.Get, urlPath);
            if (token != null)
                req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            // ResponseHeadersRead lets SendAsync return as soon as the headers arrive, leaving the
            // body to be read from the stream.
            var (status, content) = await SendRequestAsyncRaw(req, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            long? size = default;
            Stream? sm = null;
            if (status.Code == StatusCode.Success)
            {
                // ContentLength is null when the server sends no Content-Length header, so size
                // can be null even on success.
                size = content.Headers.ContentLength;
                // The caller receives the open response stream and must read and dispose it.
                sm = await content.ReadAsStreamAsync();
            }
            // On failure both tuple items stay null, and only the status explains why.
            return new IonResult<Tuple<long?, Stream?>>(status, new Tuple<long?, Stream?>(size, sm));
        }


        /// <summary>
        /// Shortcut that parses the response body as Content.
        /// </summary>
        private async Task<IonResult<Content>> PostAsync(string urlPath, string token, CancellationToken cancellationToken, HttpContent content = null)
            => await PostAsync<Content>(urlPath, token, cancellationToken, content);

        /// <summary>
        /// content is optional, and without it the POST has an empty body.
        /// </summary>
        private async Task<IonResult<T>> PostAsync<T>(string urlPath, string token, CancellationToken cancellationToken, HttpContent content = null)
        {
            var req = new HttpRequestMessage(HttpMethod.Post, urlPath);
            if (token != null)
                req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            if (content != null)
                req.Content = content;
            return await SendRequestAsync<T>(req, cancellationToken);
        }

        /// <summary>
        /// Builds the same request as PostAsync but never reads the body of a successful response.
        /// </summary>
        private async Task<IonStatus> PostAsyncNoResponseContent(string urlPath, string token, CancellationToken cancellationToken, HttpContent content = null)
        {
            var req = new HttpRequestMessage(HttpMethod.Post, urlPath);
            if (token != null)
                req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            if (content != null)
                req.Content = content;
            return await SendRequestAsyncNoResponseContent(req, cancellationToken);
        }

        /// <summary>
        /// The request may carry a body, which the delete methods use for their JSON lists of
        /// names.
        /// </summary>
        private async Task<IonResult<T>> DeleteAsync<T>(string urlPath, string token, CancellationToken cancellationToken, HttpContent content = null)
        {
            var req = new HttpRequestMessage(HttpMethod.Delete, urlPath);
            if (token != null)
                req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            if (content != null)
                req.Content = content;
            return await SendRequestAsync<T>(req, cancellationToken);
        }

        /// <summary>
        /// Only on success is the whole body read as a string and parsed with Json.NET; otherwise
        /// the value stays default(T), which is null for the reference types used here.
        /// </summary>
        private async Task<IonResult<T>> SendRequestAsync<T>(HttpRequestMessage req, CancellationToken cancellationToken)
        {
            T content = default;
            var (status, resContent) = await SendRequestAsyncRaw(req, cancellationToken);
            if (status.Code == StatusCode.Success)
                content = JsonConvert.DeserializeObject<T>(await resContent.ReadAsStringAsync());
            return new IonResult<T>(status, content);
        }

        /// <summary>
        /// Keeps the status and drops the content item of the pair.
        /// </summary>
        private async Task<IonStatus> SendRequestAsyncNoResponseContent(HttpRequestMessage req, CancellationToken cancellationToken)
            => (await SendRequestAsyncRaw(req, cancellationToken)).Item1;


        /// <summary>
        /// ResponseContentRead buffers the full body before returning, so later string reads for
        /// JSON parsing do not wait on the network.
        /// </summary>
        private async Task<(IonStatus, HttpContent?)> SendRequestAsyncRaw(HttpRequestMessage req, CancellationToken cancellationToken)
            => await SendRequestAsyncRaw(req, HttpCompletionOption.ResponseContentRead, cancellationToken);

        private async Task<(IonStatus, HttpContent?)> SendRequestAsyncRaw(HttpRequestMessage req, HttpCompletionOption completionOption, CancellationToken cancellationToken)
        {
            HttpContent? content = null;
            IonStatus status;
            // Takes the client registered as "int-api"; the relative paths built above resolve
            // only if that client has a base address.
            var client = _httpResolver.CreateClient("int-api");
            // HTTP error statuses do not throw here, since they are mapped to an IonStatus below,
            // but network failures and cancellation surface as exceptions from SendAsync.
            var res = await client.SendAsync(req, completionOption, cancellationToken);
            // Any 2xx response counts as success; otherwise content stays null, ErrorCode holds
            // the HttpStatusCode name, e.g. "NotFound" for 404, and Text holds the response body.
            if (res.IsSuccessStatusCode)
            {
                status = new IonStatus(StatusCode.Success);
                // The content is handed back undisposed so that callers can still read it.
                content = res.Content;
            }
            else
                status = new IonStatus(HttpCodeToStatusCodeTranslator.Convert(res.StatusCode)) { Error = new IonError { ErrorCode = res.StatusCode.ToString(), Text = await res.Content.ReadAsStringAsync() } };
            return (status, content);
        }
        #endregion
    }
}
