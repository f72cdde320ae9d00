using RenleMex;

namespace Manager.Cloud
{
    /// <summary>
    /// The name the main window compares CloudAgent.CloudStatus with.
    /// </summary>
    public static class CloudServiceStatus
    {
        public const CloudStatus Disconnected = CloudStatus.Disconnected;
    }
}
