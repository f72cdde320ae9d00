namespace Manager.AppUtility
{
    /// <summary>
    /// Three-way outcome where Skip sits beside success and failure.
    /// </summary>
    public enum ThreeStateStatus
    {
        Success,
        Failure,
        Skip
    }
}
