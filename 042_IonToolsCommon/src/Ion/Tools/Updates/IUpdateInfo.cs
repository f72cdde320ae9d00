using Ion.Tools.Results;

namespace Ion.Tools.Updates
{
    /// <summary>
    /// An update found on the update server.
    /// </summary>
    public interface IUpdateInfo
    {
        string SoftwareVersion { get; }

        UpdateImportance Importance { get; }

        /// <summary>
        /// Where DownloadUpdateAsync puts the package; the file exists only after a download.
        /// </summary>
        string DownloadedPackagePath { get; }

        /// <summary>
        /// Where the release notes were saved during the check; null when the server names none.
        /// </summary>
        string DownloadedReleaseNotesPath { get; }

        /// <summary>
        /// Compares the SHA-256 of the downloaded package with the one the server gave.
        /// </summary>
        Result CheckDownloadedPackageIntegrity();
    }
}
