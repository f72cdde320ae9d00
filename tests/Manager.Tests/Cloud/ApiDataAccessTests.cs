using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.WebApi;
using Ion.Cloud.WebApi;
using Xunit;

namespace Manager.Tests.Cloud
{
    public class ApiDataAccessTests
    {
        private static readonly CancellationToken None = CancellationToken.None;

        private static Content Upload(CloudFixture cloud, string token, string folder, string name, string text, string lockToken = null, int? lastVersion = null, string projectKey = "")
        {
            var file = Path.Combine(cloud.DataRoot, name);
            File.WriteAllText(file, text);
            using (var stream = File.OpenRead(file))
            {
                var result = cloud.Api.UploadAsync(folder, name, stream, lockToken, token, None, projectKey, lastVersion).Result;
                Assert.Equal(StatusCode.Success, result.Status.Code);
                return result.Value;
            }
        }

        private static string Read(IonResult<System.Tuple<long?, Stream>> download)
        {
            Assert.Equal(StatusCode.Success, download.Status.Code);
            using (var reader = new StreamReader(download.Value.Item2))
                return reader.ReadToEnd();
        }

        [Fact]
        public void ListSaveOpenAndDeleteCloudFiles()
        {
            using (var cloud = new CloudFixture())
            {
                var token = cloud.GetToken();
                Assert.Equal("docs", cloud.Api.CreateFolderAsync("", "docs", token, None).Result.Value.Name);
                var saved = Upload(cloud, token, "docs", "report.solrerel", "measurements");

                var listing = cloud.Api.GetFilesAsync("docs", token, 1, None).Result;
                var entry = Assert.Single(listing.Value.Children);
                Assert.Equal("docs/report.solrerel", entry.Path);
                var file = new IonFile(entry.Id.ToString(), entry.Path, entry.Name, entry.FileSha256, entry.DateCreated, entry.DateModified, entry.FileSize.Value, entry.Version);
                Assert.Equal("docs/", file.FolderPath);
                Assert.Equal("measurements", Read(cloud.Api.DownloadAsync(file, null, token, None).Result));

                Assert.Equal(StatusCode.Success, cloud.Api.DeleteFileAsync(saved.Path, token, None).Result.Code);
                Assert.Empty(cloud.Api.GetFilesAsync("docs", token, 1, None).Result.Value.Children);
            }
        }

        [Fact]
        public void LockedFileTakesNoOtherLockOrWriteUntilReleased()
        {
            using (var cloud = new CloudFixture())
            {
                var token = cloud.GetToken();
                Upload(cloud, token, "", "a.txt", "one");
                var held = cloud.Api.GetLockToken("a.txt", 60, token, None).Result;
                Assert.Equal(StatusCode.Success, held.Status.Code);

                Assert.Equal(StatusCode.PermissionError, cloud.Api.GetLockToken("a.txt", 60, token, None).Result.Status.Code);
                using (var data = new MemoryStream(Encoding.UTF8.GetBytes("two")))
                    Assert.Equal(StatusCode.PermissionError, cloud.Api.UploadFileAsync("", "a.txt", data, null, token, None).Result.Status.Code);
                Assert.Equal(2, Upload(cloud, token, "", "a.txt", "two", held.Value.Token, 1).Version);
                Assert.Equal(StatusCode.Success, cloud.Api.UpdateLockToken(held.Value.Token, 30, token, None).Result.Status.Code);

                Assert.Equal(StatusCode.Success, cloud.Api.ReleaseLockToken(held.Value.Token, token, None).Result.Code);
                var released = cloud.Api.ReleaseLockToken(held.Value.Token, token, None).Result;
                Assert.Equal(StatusCode.ResourceNotFoundError, released.Code);
                Assert.Equal("LockTokenRelease", released.Error.ErrorCode);
                Assert.Equal(StatusCode.Success, cloud.Api.GetLockToken("a.txt", 60, token, None).Result.Status.Code);
            }
        }

        [Fact]
        public void ProjectFilesGoToTheProjectEndpoints()
        {
            using (var cloud = new CloudFixture())
            {
                var token = cloud.GetToken();
                Assert.Equal(StatusCode.Success, cloud.Api.CreateProjectAsync("Plant A", token, None).Result.Code);
                var project = Assert.Single(cloud.Api.GetProjectsAsync(token, 1, None).Result.Value.Children);
                var key = project.UrlKey;

                Upload(cloud, token, key, "p.solrerel", "in project", projectKey: key);
                Assert.Empty(cloud.Api.GetFilesAsync("", token, 1, None).Result.Value.Children);
                var content = cloud.Api.GetContentAsync(key + "/p.solrerel", token, None, true).Result.Value;
                var file = new IonFile(key, content.Id.ToString(), content.Path, content.Name, content.FileSha256, content.DateCreated, content.DateModified, content.FileSize.Value, content.Version);
                Assert.Equal("in project", Read(cloud.Api.DownloadAsync(file, null, token, None).Result));

                Assert.Equal(StatusCode.Success, cloud.Api.DeleteProjectAsync(key, token, None).Result.Code);
                Assert.Empty(cloud.Api.GetProjectsAsync(token, 1, None).Result.Value.Children);
            }
        }

        [Fact]
        public void OlderVersionStaysReadableAndStaleVersionIsRefused()
        {
            using (var cloud = new CloudFixture())
            {
                var token = cloud.GetToken();
                Upload(cloud, token, "", "v.txt", "first");
                Upload(cloud, token, "", "v.txt", "second", lastVersion: 1);
                Assert.Equal(2, cloud.Api.GetLastVersion("v.txt", token, None, false).Result.Value);

                var file = new IonFile("", "v.txt", "v.txt", null, null, null, 0, 2);
                Assert.Equal("first", Read(cloud.Api.DownloadAsync(file, 1, token, None).Result));
                using (var data = new MemoryStream(Encoding.UTF8.GetBytes("third")))
                {
                    var stale = cloud.Api.UploadFileAsync("", "v.txt", data, null, token, None, 1).Result;
                    Assert.Equal(StatusCode.UnknownError, stale.Status.Code);
                    Assert.Equal("Conflict", stale.Status.Error.ErrorCode);
                }
            }
        }

        [Fact]
        public void LastVersionOfAMissingFileIsNoneYet()
        {
            using (var cloud = new CloudFixture())
            {
                var last = cloud.Api.GetLastVersion("new.txt", cloud.GetToken(), None, false).Result;
                Assert.Equal(StatusCode.Success, last.Status.Code);
                Assert.Null(last.Value);
            }
        }

        [Fact]
        public void FailuresMapToStatusCodesWithTheHttpCodeName()
        {
            using (var cloud = new CloudFixture(quota: 10))
            {
                var token = cloud.GetToken();
                var anonymous = cloud.Api.GetFilesAsync("", null, 1, None).Result.Status;
                Assert.Equal(StatusCode.AuthError, anonymous.Code);
                Assert.Equal("Unauthorized", anonymous.Error.ErrorCode);

                var missing = cloud.Api.GetContentInfoAsync("nothing.txt", token, None).Result.Status;
                Assert.Equal(StatusCode.ResourceNotFoundError, missing.Code);
                Assert.Contains("nothing.txt", missing.Error.Text);

                using (var data = new MemoryStream(new byte[100]))
                    Assert.Equal(StatusCode.StorageQuotaExceededError, cloud.Api.UploadFileAsync("", "big.bin", data, null, token, None).Result.Status.Code);
                Assert.Equal(StatusCode.ClientError, cloud.Api.CreateProjectAsync("", token, None).Result.Code);
            }
        }

        [Theory]
        [InlineData(HttpStatusCode.OK, StatusCode.Success)]
        [InlineData(HttpStatusCode.NoContent, StatusCode.Success)]
        [InlineData(HttpStatusCode.PaymentRequired, StatusCode.StorageQuotaExceededError)]
        [InlineData(HttpStatusCode.Forbidden, StatusCode.PermissionError)]
        [InlineData(HttpStatusCode.Redirect, StatusCode.UnknownError)]
        [InlineData(HttpStatusCode.InternalServerError, StatusCode.UnknownError)]
        public void HttpCodesTranslateToStatusCodes(HttpStatusCode http, StatusCode expected)
        {
            Assert.Equal(expected, HttpCodeToStatusCodeTranslator.Convert(http));
        }
    }
}
