using System;

namespace RenleMex
{
    /// <summary>
    /// A file kept in the local cache; Version is the local one, CloudVersion the one last seen in
    /// the cloud.
    /// </summary>
    public interface ICachedFile
    {
        string Fullname { get; set; }
        string FolderHash { get; set; }
        string Filename { get; set; }
        string ProjectKey { get; set; }
        int Version { get; set; }
        int CloudVersion { get; set; }
        DateTime? LastModifiedAt { get; set; }
        DateTime? LastSyncStartAt { get; set; }
        long FileSize { get; set; }
        string Hash { get; set; }
    }
}
