namespace Ion.Tools.Status
{
    /// <summary>
    /// Outcome of one step of an instrument operation, ordered by severity, so the worst of a list
    /// is its highest value. Ok names the same value as Success.
    /// </summary>
    public enum OperationResult
    {
        Success = 0,
        Ok = Success,
        Warning = 1,
        OperationFailure = 2,
        TryConnectFailed = 3,
        Error = 4
    }

    public enum MessageCode
    {
        None,
        CommunicationNoResponseFromInstrument,
        MaxNumberModulesCreated
    }
}
