namespace Ion.Sdk.Ici.Data.Common
{
    /// <summary>
    /// The result status of a test, measurement or inspection, in the order the data display
    /// statuses use.
    /// </summary>
    public enum IciStatus
    {
        Nothing,
        Pass,
        Fail,
        Cancel,
        Abort,
        Empty,
    }
}
