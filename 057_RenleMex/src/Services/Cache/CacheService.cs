using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.BaseModels;
using Ion.Cloud.Service.Models.Delegates;
using Ion.Tools.Results;
using Newtonsoft.Json;
using RenleMex.Events;
using Serilog;

namespace RenleMex.Services.Cache
{
    /// <summary>
    /// The local copies of cloud files. A file opened from the cloud is downloaded once into the
    /// cache and opened from there; a save writes the cache copy first (Version above CloudVersion)
    /// and then uploads it. The entries are kept in files.json in the cache folder, and a sync pass
    /// (Synchronize) brings the rest up to date both ways.
    /// </summary>
    public class CacheService : ICacheOperations
    {
        private const string IndexFileName = "files.json";

        private readonly object syncObject = new object();
        private readonly ICloudService cloudService;
        private readonly CacheOptions options;
        private readonly SyncAgentWorker worker = new SyncAgentWorker();
        private readonly List<CachedFile> files;

        public CacheService(ICloudService cloudService, CacheOptions options)
        {
            this.cloudService = cloudService;
            this.options = options;
            Directory.CreateDirectory(options.CacheDirectoryPath);

            var index = Path.Combine(options.CacheDirectoryPath, IndexFileName);
            this.files = File.Exists(index)
                ? JsonConvert.DeserializeObject<List<CachedFile>>(File.ReadAllText(index)) ?? new List<CachedFile>()
                : new List<CachedFile>();
        }

        #region Open, save and clear

        /// <summary>
        /// Gives the path of the cache copy, downloading the file first when the cache has no copy
        /// or an older version. A copy with local changes not yet uploaded is kept as it is.
        /// </summary>
        public async Task<Result<string>> OpenFromCloud(IonFile file, StreamProgressDelegate progress, CancellationToken cancellationToken)
        {
            var entry = Find(Path.Combine(file.FolderPath, file.Name)) ?? new CachedFile().From(file);
            var location = entry.GetLocationInCache(this.options);
            if (entry.ExistsInCache(this.options) && Contains(entry) && (entry.Version > entry.CloudVersion || entry.CloudVersion >= file.Version))
            {
                return Result.Ok(location);
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return Result.Fail<string>("Operation cancelled");
            }

            Event.Publish(new FileStatusChanged(this, entry, FileStatus.DownloadInProgress));
            var downloaded = await this.Download(file, location, progress);
            if (downloaded.IsFailed)
            {
                Event.Publish(new FileStatusChanged(this, entry, FileStatus.Error));
                return new Result<string>().WithReasons(downloaded.Reasons);
            }

            this.Store(entry.From(file));
            Event.Publish(new FileStatusChanged(this, entry, FileStatus.UpToDate));
            return Result.Ok(location);
        }

        /// <summary>
        /// Copies the file into the cache as a new local version and uploads it to the cloud folder
        /// (below the project key for a project file). With compareModifiedDate the save is refused
        /// when the cloud copy was changed after the cached one. When the cloud can't be reached the
        /// copy stays pending for the next sync pass and the result carries PendingUploadToCloud.
        /// </summary>
        public async Task<Result> SaveToCloud(string inputFile, string folderName, string fileName, string projectKey, bool compareModifiedDate, StreamProgressDelegate progress)
        {
            // The folder of a file opened from a project already starts with the project key.
            var folder = (folderName ?? "").Replace('\\', '/').Trim('/');
            var key = folder == projectKey || folder.StartsWith(projectKey + "/") ? null : projectKey;
            var folderPath = string.Join("/", new[] { key, folder }.Select(p => (p ?? "").Replace('\\', '/').Trim('/')).Where(p => p.Length > 0));
            if (folderPath.Length > 0)
            {
                folderPath += "/";
            }

            var entry = Find(Path.Combine(folderPath, fileName));
            if (entry == null)
            {
                entry = new CachedFile
                {
                    Fullname = Path.Combine(folderPath, fileName),
                    FolderHash = Utils.ComputeHash(folderPath),
                    Filename = fileName,
                    ProjectKey = string.IsNullOrEmpty(projectKey) ? null : projectKey,
                    Hash = "",
                };
            }
            else if (compareModifiedDate)
            {
                var info = await this.GetCloudFile(entry);
                if (info.IsSuccess && info.Value.Modified > entry.LastModifiedAt)
                {
                    return Result.Fail(new Error("The file was changed in the cloud after it was opened") { MessageType = Message.PredefinedType.NovalidModifiedDate });
                }
            }

            var location = entry.GetLocationInCache(this.options);
            Directory.CreateDirectory(Path.GetDirectoryName(location));
            if (!string.Equals(Path.GetFullPath(inputFile), Path.GetFullPath(location), StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(inputFile, location, true);
            }

            entry.Version = entry.CloudVersion + 1;
            entry.LastModifiedAt = DateTime.Now;
            entry.FileSize = new FileInfo(location).Length;
            this.Store(entry);
            Event.Publish(new FileStatusChanged(this, entry, FileStatus.PendingUpload));

            if ((await this.IsCloudAvailable()).IsFailed)
            {
                return Result.Ok().WithReason(new Warning.PendingUploadToCloud());
            }

            Event.Publish(new FileStatusChanged(this, entry, FileStatus.Uploading));
            var uploaded = await this.UploadToCloud(entry, CancellationToken.None, false, progress);
            if (uploaded.IsFailed)
            {
                Event.Publish(new FileStatusChanged(this, entry, uploaded.HasError(e => e.MessageType == Message.PredefinedType.VersionError) ? FileStatus.VersionConflict : FileStatus.PendingUpload));
                return new Result().WithReasons(uploaded.Reasons);
            }

            Event.Publish(new FileStatusChanged(this, entry, FileStatus.UpToDate));
            return Result.Ok();
        }

        /// <summary>
        /// Drops every entry of that file name, and its cache copy.
        /// </summary>
        public Task<Result> ClearEntry(string fileName)
        {
            lock (this.syncObject)
            {
                foreach (var entry in this.files.Where(f => f.Filename == fileName).ToList())
                {
                    File.Delete(entry.GetLocationInCache(this.options));
                    this.files.Remove(entry);
                }

                this.Save();
            }

            return Task.FromResult(Result.Ok());
        }

        /// <summary>
        /// One sync pass over the cache, told to the windows by the agent status.
        /// </summary>
        public void Synchronize(CancellationToken cancellationToken)
        {
            Event.Publish(new SyncAgentStatusChanged(SyncAgentStatus.Updating));
            try
            {
                this.worker.DoWork(this, cancellationToken);
                Event.Publish(new SyncAgentStatusChanged(SyncAgentStatus.Idle));
            }
            catch (Exception e)
            {
                logger.Error(e, "Sync pass failed");
                Event.Publish(new SyncAgentStatusChanged(SyncAgentStatus.Error));
            }
        }

        #endregion

        #region ICacheOperations

        public Task<Result> IsCloudAvailable()
        {
            return this.cloudService.IsAvailableAsync();
        }

        public IEnumerable<ICachedFile> GetFiles()
        {
            lock (this.syncObject)
            {
                return this.files.ToList();
            }
        }

        public async Task<Result<int>> GetLastVersionFromCloud(ICachedFile file, CancellationToken cancellationToken)
        {
            var info = await this.GetCloudFile(file);
            return info.IsFailed ? new Result<int>().WithReasons(info.Reasons) : Result.Ok(info.Value.Version);
        }

        /// <summary>
        /// Uploads the cache copy. Unless forced, the cloud must still hold the version the copy was
        /// made from, or the upload fails with a VersionError; a file new to the cloud has none.
        /// </summary>
        public async Task<Result<ICachedFile>> UploadToCloud(ICachedFile file, CancellationToken cancellationToken, bool force, StreamProgressDelegate progress)
        {
            var entry = (CachedFile)file;
            if (!force && entry.CloudVersion > 0)
            {
                var last = await this.GetLastVersionFromCloud(entry, cancellationToken);
                if (last.IsFailed)
                {
                    return new Result<ICachedFile>().WithReasons(last.Reasons);
                }

                if (last.Value != entry.CloudVersion)
                {
                    return VersionError(entry, last.Value);
                }
            }

            entry.LastSyncStartAt = DateTime.Now;
            var folder = entry.Fullname.Substring(0, entry.Fullname.Length - entry.Filename.Length);
            var lastVersion = force ? 0 : entry.CloudVersion;
            var local = new FileInfo(entry.GetLocationInCache(this.options));
            var uploaded = string.IsNullOrEmpty(entry.ProjectKey)
                ? await this.cloudService.UploadFileAsync(local, folder, entry.Filename, lastVersion, progress, cancellationToken)
                : await this.cloudService.UploadProjectFileAsync(local, folder, entry.Filename, lastVersion, progress, cancellationToken);
            if (uploaded.IsFailed)
            {
                return new Result<ICachedFile>().WithReasons(uploaded.Reasons);
            }

            var info = await this.GetCloudFile(entry);
            if (info.IsFailed)
            {
                return new Result<ICachedFile>().WithReasons(info.Reasons);
            }

            this.Store(entry.From(info.Value));
            return Result.Ok<ICachedFile>(entry);
        }

        /// <summary>
        /// Replaces the cache copy by the cloud's last version. Unless forced, a copy with local
        /// changes not yet uploaded is kept, and the download fails with a VersionError.
        /// </summary>
        public async Task<Result<ICachedFile>> DownloadFromCloud(ICachedFile file, CancellationToken cancellationToken, bool force, StreamProgressDelegate progress)
        {
            var entry = (CachedFile)file;
            var info = await this.GetCloudFile(entry);
            if (info.IsFailed)
            {
                return new Result<ICachedFile>().WithReasons(info.Reasons);
            }

            if (!force && entry.Version > entry.CloudVersion)
            {
                return VersionError(entry, info.Value.Version);
            }

            entry.LastSyncStartAt = DateTime.Now;
            var downloaded = await this.Download(info.Value, entry.GetLocationInCache(this.options), progress);
            if (downloaded.IsFailed)
            {
                return new Result<ICachedFile>().WithReasons(downloaded.Reasons);
            }

            this.Store(entry.From(info.Value));
            return Result.Ok<ICachedFile>(entry);
        }

        #endregion

        #region Helpers

        private static Result<ICachedFile> VersionError(ICachedFile file, int cloudVersion)
        {
            return new Result<ICachedFile>().WithReason(new Error($"Version conflict: {file.Fullname} is at version {cloudVersion} in the cloud, the cache copy was made from {file.CloudVersion}") { MessageType = Message.PredefinedType.VersionError });
        }

        private async Task<Result<IonFile>> GetCloudFile(ICachedFile file)
        {
            Result<IonFileFolder> info = string.IsNullOrEmpty(file.ProjectKey)
                ? await this.cloudService.GetContentInfoAsync(file.Fullname)
                : await this.cloudService.GetProjectContentInfoAsync(file.Fullname);
            if (info.IsFailed)
            {
                return new Result<IonFile>().WithReasons(info.Reasons);
            }

            return info.Value is IonFile ionFile ? Result.Ok(ionFile) : Result.Fail<IonFile>("Not a file: " + file.Fullname);
        }

        /// <summary>
        /// Downloads beside the cache copy and replaces it only when the download is whole.
        /// </summary>
        private async Task<Result<bool>> Download(IonFile file, string location, StreamProgressDelegate progress)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(location));
            var part = location + ".download";
            var downloaded = await this.cloudService.DownloadFileAsync(file, part, progress);
            if (downloaded.IsFailed)
            {
                File.Delete(part);
                return downloaded;
            }

            File.Delete(location);
            File.Move(part, location);
            return downloaded;
        }

        private CachedFile Find(string fullname)
        {
            lock (this.syncObject)
            {
                return this.files.FirstOrDefault(f => f.Fullname == fullname);
            }
        }

        private bool Contains(CachedFile entry)
        {
            lock (this.syncObject)
            {
                return this.files.Contains(entry);
            }
        }

        private void Store(CachedFile entry)
        {
            lock (this.syncObject)
            {
                if (!this.files.Contains(entry))
                {
                    this.files.Add(entry);
                }

                this.Save();
            }
        }

        private void Save()
        {
            File.WriteAllText(Path.Combine(this.options.CacheDirectoryPath, IndexFileName), JsonConvert.SerializeObject(this.files, Formatting.Indented));
        }

        private static readonly ILogger logger = Log.ForContext<CacheService>();

        #endregion
    }
}
