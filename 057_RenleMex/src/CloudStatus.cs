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
        // Not yet known: the agent has not signed in or checked the cloud since it started.
        Unknown,
    }
}
