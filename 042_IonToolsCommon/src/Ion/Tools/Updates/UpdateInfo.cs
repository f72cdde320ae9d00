/*
 * Holds one update server answer and checks a downloaded package against its SHA-256.
 * Newtonsoft.Json fills the server fields, then UpdateChecker makes PackageUrl absolute and fills
 * the two local paths, which JSON skips.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Ion.Tools.Results;
using Newtonsoft.Json;

namespace Ion.Tools.Updates
{
    /// <summary>
    /// The update server's answer to a check, as JSON:
    /// {"SoftwareVersion", "Importance" ("Normal"/"Critical"), "PackageUrl", "PackageSha256" (hex),
    /// "ReleaseNotesUrl"}. The URLs may be relative to the repository path.
    /// </summary>
    internal class UpdateInfo : IUpdateInfo
    {
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Read and written as the enum name, such as "Critical".
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UpdateImportance Importance { get; set; }

        public string PackageUrl { get; set; }

        public string PackageSha256 { get; set; }

        public string ReleaseNotesUrl { get; set; }

        [JsonIgnore]
        public string DownloadedPackagePath { get; set; }

        [JsonIgnore]
        public string DownloadedReleaseNotesPath { get; set; }

        public Result CheckDownloadedPackageIntegrity()
        {
            if (!File.Exists(DownloadedPackagePath))
            {
                // Fails before hashing when nothing was downloaded yet.
                return Result.Fail(new Error.FileNotFound().WithMetadata("file", DownloadedPackagePath));
            }

            string hash;
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(DownloadedPackagePath))
            {
                // Gives upper-case hex without dashes, e.g. bytes AB 01 become "AB01"; the
                // case-insensitive comparison below lets lower-case server hex match too.
                hash = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "");
            }

            if (!string.Equals(hash, PackageSha256, StringComparison.OrdinalIgnoreCase))
            {
                return Result.Fail(new Error.DataIntegrityCheckFailed()
                    .WithMessage("Update package hash does not match.")
                    .WithMetadata("expected", PackageSha256)
                    .WithMetadata("actual", hash));
            }

            return Result.Ok();
        }
    }
}
