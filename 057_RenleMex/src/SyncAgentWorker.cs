/*
 * Runs one synchronization pass between the local file cache and the cloud: DoWork checks that the
 * cloud is reachable, sorts the cached files into uploads and downloads, starts those transfers
 * and blocks until all of them finish. Each pass builds a fresh WorkerState holding the pending
 * bags, the started tasks, optional semaphores that cap concurrent transfers, and the overall
 * CloudStatus, which is announced by event whenever it changes. CheckCloudVersions fills the bags
 * in parallel through UploadFile and DownLoadFile, while Upload and Download report per-file
 * status, progress and errors through published events. A flag taken under a lock makes a call
 * that arrives during a running pass return at once.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ion.Tools.Results;
using RenleMex.Events;
using Serilog;

namespace RenleMex
{
    /// <summary>
    /// State is null until DoWork first runs, and each later pass swaps in a new WorkerState, so a
    /// reference taken earlier keeps showing the previous pass.
    /// </summary>
    internal sealed class SyncAgentWorker : ISyncAgentWorker
    {
        private readonly object syncObject = new object();
        private bool isRunning;
        private WorkerState state;

        /// <summary>
        /// Read only when a pass starts, in the WorkerState constructor; zero or a negative value
        /// leaves that direction without a concurrency cap.
        /// </summary>
        public int MaxConcurrentUploads { get; set; }
        public int MaxConcurrentDownloads { get; set; }

        public ISyncAgentWorkerState State => this.state;

        public void DoWork(ICacheOperations cacheOperations, CancellationToken cancellationToken)
        {
            // Only the check-and-set of isRunning is guarded, so two overlapping calls cannot both
            // start a pass; the second simply returns without waiting.
            lock (this.syncObject)
            {
                if (this.isRunning)
                {
                    return;
                }
                this.isRunning = true;
            }

            try
            {
                // The new state starts at UpToDate, so setting Checking publishes a
                // CloudStatusChanged event on every pass.
                this.state = new WorkerState(this);
                this.state.Set(CloudStatus.Checking);
                logger.Information("Checking.");

                // Check if cloud is available
                if (cacheOperations.IsCloudAvailable().Result.IsFailed)
                {
                    this.state.Set(CloudStatus.Offline);
                    logger.Warning("Cloud not available.");
                    return;
                }

                // -----------------------------------
                // Check list of all the local cached file versions vs cloud versions.
                this.CheckCloudVersions(cacheOperations, cancellationToken);

                // Changes have been detected, and we have to sync up things both ways.
                if (!this.state.pendingDownloads.IsEmpty ||
                    !this.state.pendingUploads.IsEmpty)
                {
                    logger.Information("Synching changes with cloud.");

                    this.state.Set(CloudStatus.PendingUpdate);

                    // Upload...
                    foreach (ICachedFile file in this.state.pendingUploads)
                    {
                        // With MaxConcurrentUploads of 2 the third WaitOne blocks this thread
                        // until an earlier upload's finally releases a slot, so DoWork itself
                        // stays throttled while it starts transfers.
                        this.state.UploadsSemaphore?.WaitOne();
                        this.state.tasks.Add(this.Upload(cacheOperations, file, cancellationToken));
                    }

                    // Download...
                    foreach (ICachedFile file in this.state.pendingDownloads)
                    {
                        this.state.DownloadsSemaphore?.WaitOne();
                        this.state.tasks.Add(this.Download(cacheOperations, file, cancellationToken));
                    }

                    // The status reaches UpToDate after this wait even when individual transfers
                    // failed; per-file failures are reported only through their own events.
                    Task.WaitAll(this.state.tasks.ToArray());
                }

                logger.Information("Done.");
                this.state.Set(CloudStatus.UpToDate);
            }
            finally
            {
                this.isRunning = false;
            }
        }

        private void CheckCloudVersions(ICacheOperations cacheOperations, CancellationToken cancellationToken)
        {
            // Files whose last sync started one minute ago or less are skipped; for example, a
            // start 30 seconds ago gives 0.5 minutes, which is not above 1, while a file that
            // never synced is always checked.
            Parallel.ForEach(
                cacheOperations.GetFiles().Where(f => f.LastSyncStartAt.HasValue
                    ? DateTime.Now.Subtract(f.LastSyncStartAt.Value).TotalMinutes > 1
                    : true).ToList(),
                file =>
                {
                    // Cancellation only skips the files not yet processed; the loop still runs to
                    // the end.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // If the cached version is smaller than the cloud, there are some pending changes to download...
                    if (file.Version < file.CloudVersion)
                    {
                        this.DownLoadFile(cacheOperations, file);
                    }
                    else if (file.Version == file.CloudVersion)
                    {
                        // Check version in cloud to find file conflicts.
                        Result<int> result = cacheOperations.GetLastVersionFromCloud(file, cancellationToken).Result;
                        if (result.IsFailed)
                        {
                            return;
                        }

                        if (file.CloudVersion == result.Value)
                        {
                            return;
                        }

                        this.DownLoadFile(cacheOperations, file);
                    }
                    else if (file.Version > file.CloudVersion)
                    {
                        // Local Version ahead of CloudVersion means local changes not yet sent, so
                        // the file is queued for upload.
                        this.UploadFile(cacheOperations, file);
                    }
                });
        }

        /// <summary>
        /// Called from parallel loop threads, so it relies on the concurrent bag and on Set
        /// reporting a status change only once.
        /// </summary>
        private void UploadFile(ICacheOperations cacheOperations, ICachedFile file)
        {
            this.state.pendingUploads.Add(file);
            this.state.Set(CloudStatus.PendingUpdate);
            Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.PendingUpload));
        }

        private void DownLoadFile(ICacheOperations cacheOperations, ICachedFile file)
        {
            this.state.pendingDownloads.Add(file);
            this.state.Set(CloudStatus.PendingUpdate);
            Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.PendingDownload));
        }

        private async Task Upload(ICacheOperations cacheOperations, ICachedFile file, CancellationToken cancellationToken)
        {
            try
            {
                logger.Information($"Upload to cloud ({file.Fullname})");
                Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.Uploading));
                // The final flag is passed as false, and each progress callback is forwarded as a
                // FileProgressChanged event for this file.
                Result<ICachedFile> result = await cacheOperations.UploadToCloud(file, cancellationToken, false, (current, total) => { Event.Publish(new FileProgressChanged(cacheOperations, file, current, total)); });

                if (result.IsFailed)
                {
                    logger.Debug($"Upload failed ({file.Fullname})");

                    // In case of a version conflict, hold him and wait.
                    if (result.HasError(error => error.MessageType == Message.PredefinedType.VersionError))
                    {
                        Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.VersionConflict));
                        return;
                    }

                    Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.PendingUpload));

                    // Token errors are left unlogged and produce no FileSyncError; every other
                    // failure logs the first non-empty error message and publishes the first
                    // error.
                    if (!result.HasError<Error.TokenError>())
                    {
                        // Token errors will automatically reconnect itself
                        logger.Error(result.Errors.FirstOrDefault(e => !string.IsNullOrEmpty(e.Message))?.Message ?? "Unknown error");
                        Event.Publish(new FileSyncError(cacheOperations, file, result.Errors.First()));
                    }

                    return;
                }

                // A successful result with a null value publishes no status change, leaving the
                // file in its Uploading state.
                if (result.Value != null)
                {
                    // The PendingUploadToCloud warning keeps the file pending even though the call
                    // succeeded; otherwise the returned file is reported as UpToDate.
                    if (result.HasWarning<Warning.PendingUploadToCloud>())
                    {
                        logger.Debug($"Upload failed with warning ({file.Fullname})");
                        Event.Publish(new FileStatusChanged(cacheOperations, result.Value, FileStatus.PendingUpload));
                    }
                    else
                    {
                        logger.Debug($"Upload succedded ({file.Fullname})");
                        Event.Publish(new FileStatusChanged(cacheOperations, result.Value, FileStatus.UpToDate));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e, $"Failed to upload file ({file.Fullname})");
                Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.PendingUpload));
                Event.Publish(new FileSyncError(cacheOperations, file, new Error(e)));
            }
            finally
            {
                // Releasing in finally frees the slot that DoWork's WaitOne took, whether the
                // upload succeeded, failed or threw; without it a later WaitOne would block for
                // good.
                this.state.UploadsSemaphore?.Release();
                logger.Information($"Upload to cloud ({file.Fullname}) ended");
            }
        }

        private async Task Download(ICacheOperations cacheOperations, ICachedFile file, CancellationToken cancellationToken)
        {
            try
            {
                logger.Information($"Download from cloud ({file.Fullname})");
                Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.Downloading));
                // Same flow as Upload with the direction reversed; failures return the file to
                // PendingDownload rather than PendingUpload.
                Result<ICachedFile> result = await cacheOperations.DownloadFromCloud(file, cancellationToken, false, (current, total) => { Event.Publish(new FileProgressChanged(cacheOperations, file, current, total)); });

                if (result.IsFailed)
                {
                    // In case of a version conflict, hold him and wait.
                    if (result.HasError(error => error.MessageType == Message.PredefinedType.VersionError))
                    {
                        Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.VersionConflict));
                        return;
                    }

                    Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.PendingDownload));

                    if (!result.HasError<Error.TokenError>())
                    {
                        // Token errors will automatically reconnect itself
                        logger.Error(result.Errors.FirstOrDefault(e => !string.IsNullOrEmpty(e.Message))?.Message ?? "Unknown error");
                        Event.Publish(new FileSyncError(cacheOperations, file, result.Errors.First()));
                    }

                    return;
                }

                // Falls back to the original file when the result carries no value, so a
                // successful download always publishes UpToDate, unlike Upload.
                Event.Publish(new FileStatusChanged(cacheOperations, result.Value ?? file, FileStatus.UpToDate));
            }
            catch (Exception e)
            {
                logger.Error(e, $"Failed to download file ({file.Fullname})");
                Event.Publish(new FileStatusChanged(cacheOperations, file, FileStatus.PendingDownload));
                Event.Publish(new FileSyncError(cacheOperations, file, new Error(e)));
            }
            finally
            {
                // Returns the download slot taken in DoWork, on every exit path.
                this.state.DownloadsSemaphore?.Release();
                logger.Information($"Download from cloud ({file.Fullname}) ended");
            }
        }

        private static readonly ILogger logger = Log.ForContext<SyncAgentWorker>();

        /// <summary>
        /// Holds everything for a single pass; the bags and task collection are concurrent because
        /// CheckCloudVersions adds to them from parallel threads.
        /// </summary>
        private sealed class WorkerState : ISyncAgentWorkerState
        {
            private CloudStatus cloudStatus = CloudStatus.UpToDate;

            public readonly Semaphore UploadsSemaphore;
            public readonly Semaphore DownloadsSemaphore;
            public readonly ConcurrentBag<ICachedFile> pendingUploads = new ConcurrentBag<ICachedFile>();
            public readonly ConcurrentBag<ICachedFile> pendingDownloads = new ConcurrentBag<ICachedFile>();
            public readonly ConcurrentBag<Task> tasks = new ConcurrentBag<Task>();

            public WorkerState(SyncAgentWorker worker)
            {
                var maxUploads = worker.MaxConcurrentUploads;
                // Initial and maximum count both equal the limit, so all slots start free; a limit
                // of zero or below leaves the semaphore null and the null-conditional calls skip
                // throttling.
                this.UploadsSemaphore = maxUploads > 0 ? new Semaphore(maxUploads, maxUploads) : null;

                var maxDownloads = worker.MaxConcurrentDownloads;
                this.DownloadsSemaphore = maxDownloads > 0 ? new Semaphore(maxDownloads, maxDownloads) : null;
            }

            CloudStatus ISyncAgentWorkerState.CloudStatus => this.cloudStatus;

            /// <summary>
            /// Publishes CloudStatusChanged only on a real change, so the several PendingUpdate
            /// calls made during checking raise at most one event.
            /// </summary>
            public void Set(CloudStatus status)
            {
                if (this.cloudStatus == status)
                {
                    return;
                }

                this.cloudStatus = status;
                Event.Publish(new CloudStatusChanged(this.cloudStatus));
            }
        }
    }
}
