/*
 * Checks how the update helper treats a downloaded package. A stub IUpdateInfo, whose integrity
 * result each test sets, feeds IsHashCorrect. Real zip files written to the temp folder feed
 * TryStartingUpdateInstallation. One archive holds a parent-relative entry and must be refused,
 * with nothing landing beside the download path. The other holds an explicit folder entry and must
 * end up under the setup subfolder.
 */
using System.IO;
using System.IO.Compression;
using Ion.Tools.Results;
using Ion.Tools.Updates;
using Manager.Helpers;
using Xunit;

namespace Manager.Tests.MainWindow
{
    /// <summary>
    /// About / software update: the downloaded package is installed only when its hash checks out,
    /// and it is unpacked only inside the setup folder.
    /// </summary>
    public class SoftwareUpdateTests
    {
        /// <summary>
        /// Minimal package whose integrity check returns whatever Integrity holds, so a test picks
        /// pass or fail without hashing a file; the other members are fixed values.
        /// </summary>
        private class Package : IUpdateInfo
        {
            public Result Integrity = Result.Ok();
            public string SoftwareVersion => "9.9.9.9";
            public UpdateImportance Importance => default(UpdateImportance);
            public string DownloadedPackagePath { get; set; }
            public string DownloadedReleaseNotesPath => null;
            public Result CheckDownloadedPackageIntegrity() => Integrity;
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("SHA-256 differs", false)]
        public void PackageIsAcceptedOnlyWhenItsHashMatches(string error, bool expected)
        {
            // A null error means a matching hash (Ok); any text becomes a failed result carrying
            // that message, so the SHA-256 row expects false.
            var package = new Package { Integrity = error == null ? Result.Ok() : Result.Fail(error) };

            Assert.Equal(expected, SoftwareUpdateHelper.IsHashCorrect(package));
        }

        [Fact]
        public void PackageWithAnEntryOutsideTheSetupFolderIsRefused()
        {
            // A random name in the temp folder keeps repeated runs from sharing an archive.
            string zip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            // Where "../escaped.txt" lands if resolved against download path/setup: the ".."
            // climbs back to the download path itself, and GetFullPath folds it so File.Exists
            // checks that real spot.
            string escaped = Path.GetFullPath(Path.Combine(SoftwareUpdateHelper.GetDownloadPath(), "escaped.txt"));
            using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("../escaped.txt").Open()))
                writer.Write("x");
            try
            {
                // The call must return false, and the next check confirms nothing was written
                // outside the setup folder.
                Assert.False(SoftwareUpdateHelper.TryStartingUpdateInstallation(new Package { DownloadedPackagePath = zip }));
                Assert.False(File.Exists(escaped));
            }
            finally
            {
                File.Delete(zip);
            }
        }

        [Fact]
        public void PackageWithFolderEntriesIsUnpackedIntoTheSetupFolder()
        {
            string zip = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            // A random folder name keeps this run's files apart from earlier ones and gives
            // cleanup one folder to delete.
            string folder = Path.GetRandomFileName();
            string unpacked = Path.Combine(SoftwareUpdateHelper.GetDownloadPath(), "setup", folder, "readme.txt");
            using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            {
                // Ordinary archives list each folder as an entry of its own before its files.
                archive.CreateEntry(folder + "/");
                using (var writer = new StreamWriter(archive.CreateEntry(folder + "/readme.txt").Open()))
                    writer.Write("x");
            }
            try
            {
                // No setup program is in the package, so nothing starts.
                SoftwareUpdateHelper.TryStartingUpdateInstallation(new Package { DownloadedPackagePath = zip });
                // The readme must sit at download path/setup/<folder>/readme.txt, which shows the
                // folder entry did not stop the file inside it from being extracted.
                Assert.True(File.Exists(unpacked));
            }
            finally
            {
                File.Delete(zip);
                // The whole unpacked folder is removed, not just the file, so later runs find no
                // leftovers.
                if (Directory.Exists(Path.GetDirectoryName(unpacked)))
                    Directory.Delete(Path.GetDirectoryName(unpacked), true);
            }
        }
    }
}
