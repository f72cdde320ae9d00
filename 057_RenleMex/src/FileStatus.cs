namespace RenleMex
{
    /// <summary>
    /// Sync state of one cached file.
    /// </summary>
    public enum FileStatus
    {
        UpToDate,
        PendingDownload,
        DownloadInProgress,
        Downloading,
        PendingUpload,
        Uploading,
        VersionConflict,
        ResolvingConflict,
        Error,
    }
}
