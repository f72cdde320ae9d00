/*
 * Checks that a file cache over the cloud service opens cloud files into local copies, saves edits
 * back with version checks, keeps its entries across cache instances, and lets a sync pass pull
 * newer versions or push saves made while the cloud was unreachable. Each cache test builds a
 * CloudFixture, connects a CloudService to its server, uploads site.solrerel holding "v1" into
 * docs, and then drives a CacheService whose folder lies under the fixture's data root. Results
 * are checked by downloading the cloud copy and reading its version and text. Sync behaviour is
 * checked by collecting the status events published while subscriptions are open. The last test
 * publishes events directly and follows CloudAgent's connection flag and activity log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Ion.Cloud.Auth;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using Manager.Cloud;
using RenleMex;
using RenleMex.Events;
using RenleMex.Services.Cache;
using Serilog;
using Xunit;

namespace Manager.Tests.Cloud
{
    /// <summary>
    /// Cloud files opened and saved through the file cache against the stand-in, and the sync pass.
    /// One class, so that the process-wide cloud events of one test don't reach another.
    /// </summary>
    public class CloudCacheTests
    {
        /// <summary>
        /// Points both the HTTP resolver and the auth service at baseUrl, then blocks until login
        /// with the fixture's API key completes; whatever result the login task carries is
        /// discarded.
        /// </summary>
        private static ICloudService Connect(string baseUrl)
        {
            var service = new CloudService(new HttpResolver(new DmsWsAppConfig(baseUrl)), AuthService.CreateInstance(new AuthConfigData(baseUrl), Logger.Create(Log.Logger)));
            service.Login(CloudFixture.ApiKey, true).Wait();
            return service;
        }

        /// <summary>
        /// The GUID in "N" format gives each call a distinct file name, so no two uploads share a
        /// local source file.
        /// </summary>
        private static string LocalFile(CloudFixture cloud, string text)
        {
            var file = Path.Combine(cloud.DataRoot, Guid.NewGuid().ToString("N"));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Every cache built here uses the same DataRoot/cache folder, which is how a later cache
        /// in the same test sees the entries an earlier one recorded.
        /// </summary>
        private static CacheService NewCache(CloudFixture cloud, ICloudService service)
        {
            return new CacheService(service, new CacheOptions { CacheDirectoryPath = Path.Combine(cloud.DataRoot, "cache") });
        }

        /// <summary>
        /// Puts site.solrerel holding "v1" into the folder docs, of the project when one is asked for,
        /// and gives the listed file and the project key.
        /// </summary>
        private static (IonFile file, string projectKey) PutSite(CloudFixture cloud, ICloudService service, bool inProject)
        {
            // Stays null for the plain folder case, and callers pass that null straight on to
            // SaveToCloud.
            string projectKey = null;
            if (inProject)
            {
                service.CreateProjectAsync("Plant").Wait();
                // Single assumes "Plant" is the only project the server has; any other project
                // would make it throw.
                projectKey = service.GetProjectsAsync().Result.Value.Single().ProjectKey;
                service.CreateProjectFolderAsync(projectKey, "", "docs").Wait();
                service.UploadProjectFileAsync(new FileInfo(LocalFile(cloud, "v1")), projectKey, "docs", "site.solrerel", null).Wait();
                // The folder holds only the uploaded file, so Single picks it and the cast gives
                // the IonFile the cache later opens.
                return ((IonFile)service.GetProjectFolderContentAsync(projectKey, "docs").Result.Value.Single(), projectKey);
            }

            service.CreateFolderAsync("", "docs").Wait();
            service.UploadFileAsync(new FileInfo(LocalFile(cloud, "v1")), "docs", "site.solrerel", null).Wait();
            return ((IonFile)service.GetFolderContentAsync("docs").Result.Value.Single(), projectKey);
        }

        private static string CloudText(CloudFixture cloud, ICloudService service, IonFile file)
        {
            // Fetches fresh metadata by file.IsProject, so the version read reflects the latest
            // upload rather than the one captured in PutSite.
            var info = (IonFile)(file.IsProject ? service.GetProjectContentInfoAsync(file.Path) : service.GetContentInfoAsync(file.Path)).Result.Value;
            var target = Path.Combine(cloud.DataRoot, Guid.NewGuid().ToString("N"));
            service.DownloadFileAsync(info, target, null).Wait();
            // Returns "version:text", for example "2:v2" after a second upload whose content was
            // "v2".
            return info.Version + ":" + File.ReadAllText(target);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OpensACloudFileFromTheCacheAndSavesItBack(bool inProject)
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud.Server.BaseUrl);
                var (file, projectKey) = PutSite(cloud, service, inProject);
                var cache = NewCache(cloud, service);

                // The result's value is the local path of the cached copy, which holds the first
                // upload's "v1".
                var opened = cache.OpenFromCloud(file, null, CancellationToken.None).Result;
                Assert.Equal("v1", File.ReadAllText(opened.Value));

                // Saving to the same folder and name makes version 2; the next asserts show the
                // cloud holds "2:v2" and the already opened cached path now reads "v2" as well.
                Assert.True(cache.SaveToCloud(LocalFile(cloud, "v2"), "docs", "site.solrerel", projectKey, false, null).Result.IsSuccess);
                Assert.Equal("2:v2", CloudText(cloud, service, file));
                Assert.Equal("v2", File.ReadAllText(opened.Value));

                // The entries outlive the session: a new cache over the folder knows the file at version 2.
                var entry = NewCache(cloud, service).GetFiles().Single();
                // Both the local version and the recorded cloud version read 2 after the save.
                Assert.Equal(new[] { 2, 2 }, new[] { entry.Version, entry.CloudVersion });
                // A fresh cache opening the same file returns the same local path, so it reuses
                // the stored entry instead of making another copy.
                Assert.Equal(opened.Value, NewCache(cloud, service).OpenFromCloud(file, null, CancellationToken.None).Result.Value);
            }
        }

        [Fact]
        public void SyncPassDownloadsANewerCloudVersionAndReportsItsStates()
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud.Server.BaseUrl);
                var (file, _) = PutSite(cloud, service, false);
                var cache = NewCache(cloud, service);
                var path = cache.OpenFromCloud(file, null, CancellationToken.None).Result.Value;
                // Uploading through the service directly raises the cloud file to version 2 while
                // the cached copy stays at version 1.
                service.UploadFileAsync(new FileInfo(LocalFile(cloud, "other")), "docs", "site.solrerel", null).Wait();

                var fileStates = new List<FileStatus>();
                var cloudStates = new List<CloudStatus>();
                var agentStates = new List<SyncAgentStatus>();
                // The payload's first item is the sending cache and its third the status, so the
                // filter drops events from other caches; disposing the subscriptions after
                // Synchronize keeps only this pass's events.
                using (Event.Get<FileStatusChanged>().Subscribe(e => { if (e.Payload.Item1 == cache) fileStates.Add(e.Payload.Item3); }))
                using (Event.Get<CloudStatusChanged>().Subscribe(e => cloudStates.Add(e.Payload)))
                using (Event.Get<SyncAgentStatusChanged>().Subscribe(e => agentStates.Add(e.Payload)))
                {
                    // The lists are read right after this call without waiting, so the events
                    // arrive before it returns.
                    cache.Synchronize(CancellationToken.None);
                }

                Assert.Equal("other", File.ReadAllText(path));
                // The file is first seen as pending, then downloading, then up to date; the cloud
                // goes Checking, PendingUpdate, UpToDate and the agent Updating then Idle.
                Assert.Equal(new[] { FileStatus.PendingDownload, FileStatus.Downloading, FileStatus.UpToDate }, fileStates.ToArray());
                Assert.Equal(new[] { CloudStatus.Checking, CloudStatus.PendingUpdate, CloudStatus.UpToDate }, cloudStates.ToArray());
                Assert.Equal(new[] { SyncAgentStatus.Updating, SyncAgentStatus.Idle }, agentStates.ToArray());
            }
        }

        [Fact]
        public void ASaveOverAnotherClientsVersionIsAConflictAndOverwritesNothing()
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud.Server.BaseUrl);
                var (file, _) = PutSite(cloud, service, false);
                var cache = NewCache(cloud, service);
                // The cache records version 1 here; the upload below moves the cloud to version 2.
                cache.OpenFromCloud(file, null, CancellationToken.None).Wait();
                service.UploadFileAsync(new FileInfo(LocalFile(cloud, "other")), "docs", "site.solrerel", null).Wait();

                var fileStates = new List<FileStatus>();
                using (Event.Get<FileStatusChanged>().Subscribe(e => { if (e.Payload.Item1 == cache) fileStates.Add(e.Payload.Item3); }))
                {
                    var saved = cache.SaveToCloud(LocalFile(cloud, "mine"), "docs", "site.solrerel", null, false, null).Result;
                    // The cache knows version 1 while the cloud is at 2, so the save fails with a
                    // version error.
                    Assert.True(saved.HasError(e => e.MessageType == Message.PredefinedType.VersionError));

                    // The sync pass keeps the local change and holds the file in conflict.
                    cache.Synchronize(CancellationToken.None);
                }

                // Only the final status is checked: after the pass the file is held in
                // VersionConflict.
                Assert.Equal(FileStatus.VersionConflict, fileStates.Last());
                // The other client's version 2 is still in the cloud, so neither the save nor the
                // sync pass replaced it.
                Assert.Equal("2:other", CloudText(cloud, service, file));
            }
        }

        [Fact]
        public void ASaveWhileTheCloudIsOffIsKeptAndUploadedByTheNextSyncPass()
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud.Server.BaseUrl);
                var (file, _) = PutSite(cloud, service, false);
                // A normally connected cache opens the file so the shared folder holds an entry at
                // version 1.
                NewCache(cloud, service).OpenFromCloud(file, null, CancellationToken.None).Wait();

                // This cache shares the folder, but its service is aimed at an address the test
                // expects no server on, so the upload cannot reach the cloud.
                var offline = NewCache(cloud, Connect("http://127.0.0.1:9/"));
                var saved = offline.SaveToCloud(LocalFile(cloud, "v2"), "docs", "site.solrerel", null, false, null).Result;
                // The save succeeds locally and carries a PendingUploadToCloud warning instead of
                // an error.
                Assert.True(saved.IsSuccess && saved.HasWarning<Warning.PendingUploadToCloud>());
                // The cloud is unchanged at "1:v1".
                Assert.Equal("1:v1", CloudText(cloud, service, file));

                // A third, connected cache finds the pending save in the shared folder and uploads
                // it as version 2.
                NewCache(cloud, service).Synchronize(CancellationToken.None);
                Assert.Equal("2:v2", CloudText(cloud, service, file));
            }
        }

        [Fact]
        public void TheAgentFollowsTheCloudEventsInItsStatesAndActivityLog()
        {
            // The random part of Fullname lets the lookup below find only this test's item among
            // any entries already in the log.
            var file = new LoggedFile { Fullname = "docs/" + Guid.NewGuid().ToString("N"), Filename = "x" };

            // CloudAgent reacts through static members: Offline clears IsConnected and UpToDate
            // sets it again.
            Event.Publish(new CloudStatusChanged(CloudStatus.Offline));
            Assert.False(CloudAgent.IsConnected);
            Event.Publish(new CloudStatusChanged(CloudStatus.UpToDate));
            Assert.True(CloudAgent.IsConnected);

            // No cache sends these events, so the sender is null and the log is matched by the
            // file's Fullname.
            Event.Publish(new FileStatusChanged(null, file, FileStatus.Uploading));
            // A sync error turns the item's status to Error and puts "x: Error" into the tooltip.
            Event.Publish(new FileSyncError(null, file, new Error("quota", -402)));
            var item = CloudAgent.ActivityLog.Single(a => a.File.Fullname == file.Fullname);
            Assert.Equal(FileStatus.Error, item.Status);
            Assert.Contains("x: Error", CloudAgent.ActivityLog.ToolTip);

            Event.Publish(new FileStatusChanged(null, file, FileStatus.UpToDate));
            // A later UpToDate updates the same item rather than adding another, and the tooltip
            // no longer lists the file.
            Assert.Same(item, CloudAgent.ActivityLog.Single(a => a.File.Fullname == file.Fullname));
            Assert.DoesNotContain("x:", CloudAgent.ActivityLog.ToolTip);
        }

        /// <summary>
        /// A plain ICachedFile with settable properties, so the agent test can publish events for a
        /// file no cache holds; only Fullname and Filename are set.
        /// </summary>
        internal sealed class LoggedFile : ICachedFile
        {
            public string Fullname { get; set; }
            public string FolderHash { get; set; }
            public string Filename { get; set; }
            public string ProjectKey { get; set; }
            public int Version { get; set; }
            public int CloudVersion { get; set; }
            public DateTime? LastModifiedAt { get; set; }
            public DateTime? LastSyncStartAt { get; set; }
            public long FileSize { get; set; }
            public string Hash { get; set; }
        }
    }
}
