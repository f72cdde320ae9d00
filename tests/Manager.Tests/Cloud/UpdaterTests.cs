/*
 * Checks the update lookup against a local cloud fixture. Put writes files under the fixture's
 * static folder, which its server answers from BaseUrl. HtmlUpdater reads latest.txt to find a
 * repository address, then narrows it by category and model with Filter, reads that folder's
 * update.info and downloads the file it names. A second check runs the JSON-based UpdateChecker
 * for the Software category, and a theory pins down how VersionNumber compares.
 */
using System.IO;
using System.Threading;
using RenreNex;
using Xunit;

namespace Manager.Tests.Cloud
{
    public class UpdaterTests
    {
        /// <summary>
        /// Creates any missing folders first, so nested paths such as updates/v2/firmware/KOPA1 can
        /// be written in one call.
        /// </summary>
        private static void Put(CloudFixture cloud, string path, string text)
        {
            var file = Path.Combine(cloud.DataRoot, "static", path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        [Fact]
        public void FindsAndDownloadsTheLatestFirmwareUpdate()
        {
            using (var cloud = new CloudFixture())
            {
                Put(cloud, "latest.txt", cloud.Server.BaseUrl + "updates/v2");
                Put(cloud, "updates/v2/firmware/KOPA1/update.info",
                    "<Update><FileName>fw.bin</FileName><ReleaseNotesFileName>notes.zip</ReleaseNotesFileName><FirmwareVersion>1.10.2</FirmwareVersion>" +
                    "<Importance>Critical</Importance><Category>Firmware</Category><Hash>abc=</Hash></Update>");
                Put(cloud, "updates/v2/firmware/KOPA1/fw.bin", "firmware image");

                var updater = new HtmlUpdater(cloud.Server.BaseUrl);
                Assert.Equal(cloud.Server.BaseUrl + "updates/v2/", updater.LatestPath);
                var update = updater.GetRepository().Filter("firmware").Filter("KOPA1").GetLatestUpdate();
                Assert.Equal(Importance.Critical, update.Importance);
                // The comparison is numeric, so 1.10.2 is newer than 1.9 even though ordinal
                // string order would put it first ('1' < '9').
                Assert.True(new VersionNumber(update.FirmwareVersion).CompareTo(new VersionNumber("1.9")) > 0);

                var target = Path.Combine(cloud.DataRoot, "download");
                Directory.CreateDirectory(target);
                // Start returns before the transfer ends, so the loop polls HasDownloadFinished
                // every 50 ms.
                update.Download.Start(target);
                while (!update.Download.HasDownloadFinished)
                    Thread.Sleep(50);
                Assert.True(update.Download.WasDownloadSuccessful);
                Assert.Equal("firmware image", File.ReadAllText(Path.Combine(target, "fw.bin")));
            }
        }

        [Fact]
        public void MissingRepositoryOrUpdateInfoIsReported()
        {
            using (var cloud = new CloudFixture())
            {
                // With no latest.txt the constructor itself throws. After one is written, the
                // updates/ repository has no firmware/update.info, so only GetLatestUpdate fails.
                Assert.Throws<LatestPathNotFoundException>(() => new HtmlUpdater(cloud.Server.BaseUrl));
                Put(cloud, "latest.txt", cloud.Server.BaseUrl + "updates/");
                var repository = new HtmlUpdater(cloud.Server.BaseUrl).GetRepository().Filter("firmware");
                Assert.Throws<UpdateNotFoundException>(() => repository.GetLatestUpdate());
            }
        }

        [Fact]
        public void SoftwareUpdateCheckIsAnsweredWithTheUpdateOfItsCategory()
        {
            using (var cloud = new CloudFixture())
            {
                // The file name matches the Software category the checker is built with, and its
                // SoftwareVersion is what FoundUpdate reports.
                Put(cloud, "latest/Software.json", "{\"SoftwareVersion\":\"9.0\",\"PackageUrl\":\"files/Manager-9.0.zip\"}");
                var checker = new Ion.Tools.Updates.UpdateChecker(Ion.Tools.Updates.UpdateCategory.Software, "MESM",
                    new Ion.Tools.Updates.VersionNumber("1.0"), cloud.DataRoot, cloud.DataRoot, cloud.Server.BaseUrl);

                Assert.True(checker.CheckForUpdateAsync(CancellationToken.None).Result.IsSuccess);
                Assert.Equal("9.0", checker.FoundUpdate.SoftwareVersion);
            }
        }

        [Theory]
        [InlineData("1.2", "1.2.0.0", 0)]
        [InlineData("1.10", "1.9", 1)]
        [InlineData("2.0.0.1", "2.0.0.2", -1)]
        public void VersionNumbersCompareByNumericParts(string a, string b, int sign)
        {
            Assert.Equal(sign, System.Math.Sign(new VersionNumber(a).CompareTo(new VersionNumber(b))));
        }
    }
}
