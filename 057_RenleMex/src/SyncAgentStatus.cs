namespace RenleMex
{
    /// <summary>
    /// State of the sync agent itself: waiting, running a pass, or stopped by an error.
    /// </summary>
    public enum SyncAgentStatus
    {
        Idle,
        Updating,
        Error,
    }
}
