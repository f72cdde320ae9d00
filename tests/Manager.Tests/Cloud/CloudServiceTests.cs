/*
 * Exercises the higher-level CloudService against a fresh CloudFixture server per test: sign-in,
 * folder and file round trips, projects, versioned uploads, contact data, and signing in again
 * after tokens expire. Connect builds an AuthService and a CloudService on the server's base URL.
 * Each test calls Login before using anything else. LocalFile writes upload sources into the
 * fixture's data folder, which the fixture deletes on Dispose.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Ion.Cloud.Auth;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Cloud.Service.RestApi;
using Ion.Tools.IonLogger;
using Serilog;
using Xunit;

namespace Manager.Tests.Cloud
{
    public class CloudServiceTests
    {
        /// <summary>
        /// Each call yields a new service that is not yet signed in; nothing is shared between
        /// tests.
        /// </summary>
        private static ICloudService Connect(CloudFixture cloud)
        {
            var auth = AuthService.CreateInstance(new AuthConfigData(cloud.Server.BaseUrl), Logger.Create(Log.Logger));
            return new CloudService(new HttpResolver(new DmsWsAppConfig(cloud.Server.BaseUrl)), auth);
        }

        private static FileInfo LocalFile(CloudFixture cloud, string name, string text)
        {
            // Upload sources live in the server's own data root, so they are cleaned up with it.
            var file = new FileInfo(Path.Combine(cloud.DataRoot, name));
            File.WriteAllText(file.FullName, text);
            return file;
        }

        [Fact]
        public void SignsInWithTheApiKeyAndRefusesAnUnknownOne()
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud);
                var refused = service.Login("wrong-key", true).Result;
                Assert.True(refused.IsFailed);
                // A refused key comes back as a failed result, not an exception, and its first
                // error carries the status -401.
                Assert.Equal(-401, refused.Errors.First().Status);

                // A successful Login has Value true, and the service then reports itself
                // available.
                Assert.True(service.Login(CloudFixture.ApiKey, true).Result.Value);
                Assert.False(service.IsAvailableAsync().Result.IsFailed);
            }
        }

        [Fact]
        public void SavesListsOpensAndDeletesCloudFiles()
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud);
                service.Login(CloudFixture.ApiKey, true).Wait();
                // An empty parent path means the root, so "docs" is created at the top level.
                Assert.False(service.CreateFolderAsync("", "docs").Result.IsFailed);
                Assert.True(service.UploadFileAsync(LocalFile(cloud, "local.solrerel", "data"), "docs", "site.solrerel", null).Result.Value);
                // Paths are the folder and the file name joined by a slash.
                Assert.True(service.CheckIfPathExistAsync("docs/site.solrerel").Result.Value);

                // The listing of "docs" holds only the uploaded file, as an IonFile that
                // DownloadFileAsync accepts.
                var file = Assert.IsType<IonFile>(Assert.Single(service.GetFolderContentAsync("docs").Result.Value));
                var target = Path.Combine(cloud.DataRoot, "opened.solrerel");
                Assert.True(service.DownloadFileAsync(file, target, null).Result.Value);
                Assert.Equal("data", File.ReadAllText(target));

                Assert.False(service.DeleteFileOrFolderAsync(file).Result.IsFailed);
                // After the delete, the existence check succeeds with false instead of failing.
                Assert.False(service.CheckIfPathExistAsync("docs/site.solrerel").Result.Value);
            }
        }

        [Fact]
        public void ProjectUploadGoesUnderTheProjectKey()
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud);
                service.Login(CloudFixture.ApiKey, true).Wait();
                Assert.False(service.CreateProjectAsync("Plant B").Result.IsFailed);
                // A fresh server has no projects, so the one just created is the only entry, and
                // its ProjectKey addresses it.
                var project = Assert.Single(service.GetProjectsAsync().Result.Value);

                Assert.True(service.UploadProjectFileAsync(LocalFile(cloud, "p.txt", "x"), project.ProjectKey, "", "p.txt", null).Result.Value);
                var item = Assert.Single(service.GetProjectFolderContentAsync(project.ProjectKey, "").Result.Value);
                Assert.Equal(project.ProjectKey, item.ProjectKey);
                // Project paths start with the project key, not the project's display name.
                Assert.True(service.CheckIfProjectPathExist(project.ProjectKey + "/p.txt").Result.Value);
                // Files uploaded to a project do not appear in the plain root listing.
                Assert.Empty(service.GetFolderContentAsync("").Result.Value);
            }
        }

        [Fact]
        public void UploadOverAnotherVersionFailsAndLeavesTheFileUnlocked()
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud);
                service.Login(CloudFixture.ApiKey, true).Wait();
                // The overload without a version creates the file. The next call uploads on top of
                // version 1, which makes version 2.
                service.UploadFileAsync(LocalFile(cloud, "a.txt", "1"), "", "a.txt", null).Wait();
                service.UploadFileAsync(LocalFile(cloud, "a.txt", "2"), "", "a.txt", 1, null, CancellationToken.None).Wait();

                // Uploading again against version 1, which is now stale, must fail.
                var stale = service.UploadFileAsync(LocalFile(cloud, "a.txt", "3"), "", "a.txt", 1, null, CancellationToken.None).Result;
                Assert.True(stale.IsFailed);
                // Uploading against the current version 2 still succeeds, which shows the failed
                // attempt left no lock behind.
                Assert.True(service.UploadFileAsync(LocalFile(cloud, "a.txt", "4"), "", "a.txt", 2, null, CancellationToken.None).Result.Value);
            }
        }

        [Fact]
        public void WritesAndReadsTheContacts()
        {
            using (var cloud = new CloudFixture())
            {
                var service = Connect(cloud);
                service.Login(CloudFixture.ApiKey, true).Wait();
                // Properties that are not set stay null, for example Organization on the second
                // contact.
                var contacts = new[] { new ClientData { ParameterId = 1, Organization = "Acme", City = "Graz" }, new ClientData { ParameterId = 2, Name = "J. Doe" } };
                Assert.False(service.SetClientDataAsync(contacts).Result.IsFailed);

                var read = service.GetClientDataAsync().Result.Value;
                // Order is kept, and the unset Organization comes back as null.
                Assert.Equal(new[] { "Acme", null }, read.Select(c => c.Organization));
                Assert.Equal("J. Doe", read[1].Name);

                // An empty array replaces the stored list instead of being ignored.
                service.SetClientDataAsync(new ClientData[0]).Wait();
                Assert.Empty(service.GetClientDataAsync().Result.Value);
            }
        }

        [Fact]
        public void ExpiredTokenSignsInAgainWithTheSameKey()
        {
            // Six-second tokens, expired at once by the server. The test does not call Login
            // again, so the service must sign in again on its own with the key it used before.
            using (var cloud = new CloudFixture(tokenLifetimeSeconds: 6))
            {
                var service = Connect(cloud);
                service.Login(CloudFixture.ApiKey, true).Wait();
                cloud.Server.ExpireTokens();
                // Waits a little over a second before the next call.
                Thread.Sleep(1200);
                Assert.False(service.GetFolderContentAsync("").Result.IsFailed);
            }
        }
    }
}
