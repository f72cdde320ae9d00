/*
 * Synchronous client for a document-management web API: each public method appends a route to the
 * configured base address and hands it, with the access token, to a private helper. The helpers
 * run the matching async WebApiCommon call on the thread pool and block for its result. In the
 * helpers that return data, a non-negative status leads to a deserialized Content, a Content list
 * or a byte array, while a negative status yields that status with a null payload. Download and
 * upload progress reaches callers through the ProgressUpdate event.
 */
using Ion.Cloud.WebApi.Interfaces;
using Ion.Cloud.WebApi.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Content = Ion.Cloud.Service.Models.WebApi.Content;

namespace Ion.Cloud.WebApi
{
    /// <summary>
    /// Each public call blocks the calling thread until the request completes, so callers that want
    /// progress must subscribe to ProgressUpdate before calling DownloadFile, DownloadProject or
    /// UploadFile.
    /// </summary>
    public class ApiCalls : IApiCalls
    {
        /// <summary>
        /// Raised from inside the transfer callback, so handlers run on whatever thread
        /// WebApiCommon reports progress from, which is not necessarily the caller's thread.
        /// </summary>
        public event ProgressChangedHandler ProgressUpdate;

        /// <summary>
        /// Read once per process from the DmsApiEndPoint app setting, with a built-in fallback when
        /// the setting is absent; routes are concatenated directly, so the value must end with a
        /// slash, e.g. a base ending in '/' followed by 'Files/x'.
        /// </summary>
        private static readonly string basePath = System.Configuration.ConfigurationManager.AppSettings["DmsApiEndPoint"] ?? "https://testdms-api.example/";

        #region API calls

        public IonStatus GetStatus(string accessToken)
        {
            string finalPath = $"{basePath}Status";
            // The status is built from the integer that RawGet returns rather than from a JSON
            // body.
            return new IonStatus(GetRaw(finalPath, accessToken));
        }

        public (IonStatus, Content) GetFiles(string path, string accessToken)
        {
            // path is appended as given, so any slashes in it become further URL segments.
            string finalPath = $"{basePath}Files/{path}";
            return Get(finalPath, accessToken);
        }

        public (IonStatus, Content) GetFilesContentInfo(string path, string accessToken)
        {
            string finalPath = $"{basePath}Files/ContentInfo/{path}";
            return Get(finalPath, accessToken);
        }

        public (IonStatus, Content) GetFilesContentVersions(string path, string accessToken)
        {
            string finalPath = $"{basePath}Files/ContentVersions/{path}";
            return Get(finalPath, accessToken);
        }

        public (IonStatus, Content) CreateFolder(string path, string folderName, string accessToken)
        {
            // folderName goes into a Name query parameter as given; path a/b and name New give
            // Files/CreateFolder/a/b?Name=New.
            var pth = $"{path}?Name={folderName}";
            string finalPath = $"{basePath}Files/CreateFolder/{pth}";
            return Post(finalPath, accessToken);
        }

        public (IonStatus, byte[]) DownloadFile(string path, string accessToken)
        {
            string finalPath = $"{basePath}Files/Download/{path}";
            return Download(finalPath, accessToken);
        }

        public (IonStatus, Content) UploadFile(string path, string fileName, byte[] data, string accessToken)
        {
            string finalPath = $"{basePath}Files/FormUpload/{path}";
            return Upload(finalPath, fileName, data, accessToken);
        }

        public IonStatus DeleteFile(string fileName, string accessToken)
        {
            string finalPath = $"{basePath}Files/Delete";
            // A single name is wrapped in a one-element array so the body has the same JSON array
            // shape that DeleteFiles sends.
            return Delete(finalPath, new[] { fileName }, accessToken);
        }

        public IonStatus DeleteFiles(string[] fileNames, string accessToken)
        {
            string finalPath = $"{basePath}Files/Delete";
            return Delete(finalPath, fileNames, accessToken);
        }

        public (IonStatus, List<Content>) GetProjects(string accessToken)
        {
            string finalPath = $"{basePath}Projects";
            // This route returns a JSON array, so it goes through GetList instead of Get.
            return GetList(finalPath, accessToken);
        }

        public (IonStatus, Content) GetProjectsFolderContent(string path, string accessToken)
        {
            string finalPath = $"{basePath}Projects/FolderContent/{path}";
            return Get(finalPath, accessToken);
        }

        public (IonStatus, Content) GetProjectsContentInfo(string path, string accessToken)
        {
            string finalPath = $"{basePath}Projects/ContentInfo/{path}";
            return Get(finalPath, accessToken);
        }

        public (IonStatus, byte[]) DownloadProject(string path, string accessToken)
        {
            string finalPath = $"{basePath}Projects/Download/{path}";
            return Download(finalPath, accessToken);
        }

        #endregion

        /// <summary>
        /// Returns RawGet's ResponseValue unchanged; there is no status check here, so GetStatus
        /// builds its status from whatever value comes back.
        /// </summary>
        private int GetRaw(string finalPath, string accessToken)
        {
            // Task.Run followed by .Result blocks the caller, and the await runs on the thread
            // pool, off the caller's synchronization context; a failure inside the task surfaces
            // as an AggregateException.
            return Task.Run(async () =>
            {
                return await WebApiCommon.RawGet(finalPath, accessToken);
            }).Result.ResponseValue;
        }

        private (IonStatus, Content) Get(string finalPath, string accessToken)
        {
            var result = Task.Run(async () =>
            {
                return await WebApiCommon.Get(finalPath, accessToken);
            }).Result;

            // A negative status value marks failure; the body is then not parsed and the caller
            // gets null content.
            if (result.Status.Value < 0)
                return (result.Status, null);

            Content content = JsonConvert.DeserializeObject<Content>(result.ResponseValue);
            return (result.Status, content);
        }

        private (IonStatus, byte[]) Download(string finalPath, string accessToken)
        {
            var result = Task.Run(async () =>
            {
                // UpdateTheProgress is passed as the callback so that transfer updates reach
                // ProgressUpdate subscribers.
                return await WebApiCommon.GetBytes(finalPath, UpdateTheProgress, accessToken);
            }).Result;

            if (result.Status.Value < 0)
                return (result.Status, null);

            return (result.Status, result.ResponseValue);
        }

        private (IonStatus, Content) Upload(string finalPath, string fileName, byte[] data, string accessToken)
        {
            var finalPth = finalPath;
            var result = Task.Run(async () =>
            {
                return await WebApiCommon.PostBytes(finalPth, data, fileName, this.UpdateTheProgress, accessToken);
            }).Result;

            if (result.Status.Value < 0)
                return (result.Status, null);

            Content content = JsonConvert.DeserializeObject<Content>(result.ResponseValue);
            return (result.Status, content);
        }

        private (IonStatus, List<Content>) GetList(string finalPath, string accessToken)
        {
            var result = Task.Run(async () =>
            {
                return await WebApiCommon.Get(finalPath, accessToken);
            }).Result;

            if (result.Status.Value < 0)
                return (result.Status, null);

            // The body is expected to be a JSON array of Content objects.
            List<Content> content = JsonConvert.DeserializeObject<List<Content>>(result.ResponseValue);
            return (result.Status, content);
        }

        private (IonStatus, Content) Post(string finalPath, string accessToken)
        {
            var result = Task.Run(async () =>
            {
                // No payload is passed to Post, so all parameters travel in the URL.
                return await WebApiCommon.Post(finalPath, accessToken);
            }).Result;

            if (result.Status.Value < 0)
                return (result.Status, null);

            Content content = JsonConvert.DeserializeObject<Content>(result.ResponseValue);
            return (result.Status, content);
        }

        private IonStatus Delete(string finalPath, string[] fileNames, string accessToken)
        {
            // Names become an indented JSON array, e.g. ["a.txt", "b.txt"], and the string is
            // passed to WebApiCommon.Delete; only the resulting status is returned.
            string json = JsonConvert.SerializeObject(fileNames, Formatting.Indented);
            return Task.Run(async () =>
            {
                return await WebApiCommon.Delete(finalPath, json, accessToken);
            }).Result.Status;
        }

        private void UpdateTheProgress(long totalFileSize, long totalBytesDownloaded)
        {
            // Does nothing when no handler is subscribed; the two values are forwarded in the
            // order the callback receives them.
            ProgressUpdate?.Invoke(totalFileSize, totalBytesDownloaded);
        }
    }
}
