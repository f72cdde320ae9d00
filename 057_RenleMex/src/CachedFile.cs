/*
 * Describes a cloud file's copy in a local cache. From fills the entry from an IonFile and returns
 * the same instance, so it can be chained after construction. The cache path puts the file name
 * under a folder named by a hash of the cloud folder path.
 */
using System;
using System.IO;
using Ion.Cloud.Service.Models;

namespace RenleMex
{
    internal sealed class CachedFile : ICachedFile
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

        internal CachedFile From(IonFile file)
        {
            Fullname        = Path.Combine(file.FolderPath, file.Name);
            FolderHash      = Utils.ComputeHash(file.FolderPath);
            Filename        = file.Name;
            ProjectKey      = file.ProjectKey;
            Version         = file.Version;
            // Version and CloudVersion both start from the cloud value, and LastSyncStartAt is
            // left untouched.
            CloudVersion    = file.Version;
            LastModifiedAt  = file.Modified;
            FileSize        = file.Size;
            Hash            = file.Hash;

            return this;
        }

        internal bool ExistsInCache(CacheOptions options)
        {
            return File.Exists(GetLocationInCache(options));
        }

        internal string GetLocationInCache(CacheOptions options)
        {
            // Files from one cloud folder share a subdirectory, for example
            // CacheDirectoryPath/hash-of-FolderPath/Name.
            return Path.Combine(options.CacheDirectoryPath, FolderHash, Filename);
        }
    }
}
