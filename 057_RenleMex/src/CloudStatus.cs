namespace RenleMex
{
    /// <summary>
    /// State of the cloud as the sync agent sees it.
    /// </summary>
    public enum CloudStatus
    {
        UpToDate,
        Checking,
        PendingUpdate,
        Offline,
        Disconnected,
    }
}
