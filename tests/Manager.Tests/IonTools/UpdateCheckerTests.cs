using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ion.Tools.Results;
using Ion.Tools.Updates;
using Xunit;

namespace Manager.Tests.IonTools
{
    /// <summary>
    /// Runs the checker against a small update server on 127.0.0.1 inside the test.
    /// </summary>
    public class UpdateCheckerTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string repository;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "iontools-update-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The expected SHA-256 is computed from this same array, so it always matches the bytes
        /// that are served.
        /// </summary>
        private readonly byte[] package = Encoding.ASCII.GetBytes(new string('x', 200000));
        /// <summary>
        /// Tests set this field and the server task reads it.
        /// </summary>
        private string latestJson;
        /// <summary>
        /// Records the query string of the last latest request, so a test can check what the
        /// checker sent.
        /// </summary>
        private string lastQuery;
        // Closed while a test looks at a download in progress; the package is sent once it opens again.
        private readonly ManualResetEventSlim sendPackage = new ManualResetEventSlim(true);

        public UpdateCheckerTests()
        {
            // Binding to port 0 lets the system pick a free port. The probe is then stopped, and
            // the HttpListener prefix takes that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            repository = $"http://127.0.0.1:{port}/updates/";
            listener.Prefixes.Add(repository);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContextAsync throws once the listener is stopped or closed, and that ends the
                // serve loop.
                try { context = await listener.GetContextAsync(); } catch { return; }
                var path = context.Request.Url.AbsolutePath;
                // body stays null for an unmatched path, and for the package when sendPackage is
                // not set within 30 seconds. The answer is then a 404 with no body.
                byte[] body = null;
                if (path.EndsWith("/latest"))
                {
                    // The query is stored before the body is chosen, so it is recorded even when
                    // the answer is a 404.
                    lastQuery = context.Request.Url.Query;
                    body = latestJson == null ? null : Encoding.UTF8.GetBytes(latestJson);
                }
                else if (path.EndsWith("/files/Manager-2.0.zip") && sendPackage.Wait(TimeSpan.FromSeconds(30)))
                    body = package;
                else if (path.EndsWith("/files/notes.txt"))
                    body = Encoding.UTF8.GetBytes("What is new");
                // The length is set before the body is written, so the client receives a declared
                // size.
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                    context.Response.ContentLength64 = body.Length;
                if (body != null)
                    await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                // The response is closed after each request, whatever the status, so the loop can
                // take the next one.
                context.Response.Close();
            }
        }

        /// <summary>
        /// Builds the latest answer with Critical importance. The package and notes URLs are
        /// relative to the repository, so they resolve under /updates/files/.
        /// </summary>
        private string Latest(string version, string sha256) =>
            "{\"SoftwareVersion\":\"" + version + "\",\"Importance\":\"Critical\",\"PackageUrl\":\"files/Manager-2.0.zip\"," +
            "\"PackageSha256\":\"" + sha256 + "\",\"ReleaseNotesUrl\":\"files/notes.txt\"}";

        private UpdateChecker Checker() => new UpdateChecker(UpdateCategory.Software, "MESM", new VersionNumber("1.9.0.12"),
            folder, Path.Combine(folder, "release_notes"), repository, null);

        [Fact]
        public async Task FindsNewerUpdateAndDownloadsVerifiedPackage()
        {
            string sha;
            // Lower-case hex without dashes, the same form that Latest sends.
            using (var sha256 = SHA256.Create())
                sha = BitConverter.ToString(sha256.ComputeHash(package)).Replace("-", "").ToLower();
            latestJson = Latest("2.0", sha);
            var checker = Checker();

            Assert.True((await checker.CheckForUpdateAsync(CancellationToken.None)).IsSuccess);
            // The query shows how the checker passes its category, its code and its own version.
            Assert.Equal("?category=Software&code=MESM&version=1.9.0.12", lastQuery);
            var update = checker.FoundUpdate;
            Assert.Equal(UpdateImportance.Critical, update.Importance);
            Assert.Equal("What is new", File.ReadAllText(update.DownloadedReleaseNotesPath));

            // With the gate closed the server holds back the package, so the download is still
            // busy when IsBusy is read. Set releases the package.
            sendPackage.Reset();
            var download = checker.DownloadUpdateAsync(CancellationToken.None);
            Assert.True(checker.DownloadProgress.IsBusy);
            sendPackage.Set();
            Assert.True((await download).IsSuccess);

            Assert.False(checker.DownloadProgress.IsBusy);
            Assert.Equal(100, checker.DownloadProgress.ValuePercent);
            Assert.True(checker.LastDownloadResult.IsSuccess);
            Assert.Equal(package, File.ReadAllBytes(update.DownloadedPackagePath));
            Assert.True(update.CheckDownloadedPackageIntegrity().IsSuccess);
            Assert.Equal(UpdateChecker.UpdateCheckerState.Ready, checker.State);
        }

        [Fact]
        public async Task TamperedPackageFailsIntegrityCheck()
        {
            // A hash of 64 zeros does not match the package. The download still succeeds, and only
            // the integrity check fails with DataIntegrityCheckFailed.
            latestJson = Latest("2.0", new string('0', 64));
            var checker = Checker();
            await checker.CheckForUpdateAsync(CancellationToken.None);

            Assert.True((await checker.DownloadUpdateAsync(CancellationToken.None)).IsSuccess);
            Assert.True(checker.FoundUpdate.CheckDownloadedPackageIntegrity().HasError<Error.DataIntegrityCheckFailed>());
        }

        [Theory]
        [InlineData("1.9.0.12")]
        [InlineData("1.9")]
        [InlineData(null)]
        public async Task NoNewerVersionMeansNoUpdate(string serverVersion)
        {
            latestJson = serverVersion == null ? null : Latest(serverVersion, "");
            var checker = Checker();

            Assert.True((await checker.CheckForUpdateAsync(CancellationToken.None)).IsSuccess);
            Assert.Null(checker.FoundUpdate);
            Assert.True((await checker.DownloadUpdateAsync(CancellationToken.None)).HasError<Error.ValueMissing>());
        }

        [Fact]
        public async Task CancelledDownloadReportsCancellation()
        {
            latestJson = Latest("2.0", "");
            var checker = Checker();
            await checker.CheckForUpdateAsync(CancellationToken.None);

            // The token is cancelled before the download starts. The result is
            // OperationCanceledError, no package file is left and IsBusy is cleared.
            var result = await checker.DownloadUpdateAsync(new CancellationToken(true));

            Assert.True(result.HasError<Error.OperationCanceledError>());
            Assert.False(File.Exists(checker.FoundUpdate.DownloadedPackagePath));
            Assert.False(checker.DownloadProgress.IsBusy);
        }

        [Fact]
        public async Task UnreachableServerFailsTheCheck()
        {
            // With the listener stopped, nothing answers the request, and the check fails with
            // DownloadFailed.
            listener.Stop();
            var result = await Checker().CheckForUpdateAsync(CancellationToken.None);

            Assert.True(result.HasError<Error.DownloadFailed>());
        }

        public void Dispose()
        {
            // Stop is called only while the listener is still listening, because a test may
            // already have stopped it.
            if (listener.IsListening)
                listener.Stop();
            listener.Close();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }
}
