/*
 * Matches a cache entry to a cloud file by project key and full path, both compared ordinally.
 */
using System.IO;
using Ion.Cloud.Service.Models;

namespace RenleMex
{
    public static class CachedFileExtensions
    {
        public static bool IsCloudFile(this ICachedFile cachedFile, IonFile cloudFile)
        {
            // Null project keys count as empty, so null and empty match, while path comparison is
            // case-sensitive.
            return string.CompareOrdinal(cachedFile.ProjectKey ?? string.Empty, cloudFile.ProjectKey ?? string.Empty) == 0 && 
                   string.CompareOrdinal(cachedFile.Fullname, Path.Combine(cloudFile.FolderPath, cloudFile.Name)) == 0;
        }
    }
}
