using Ion.Tools.Telemetry;

namespace Manager.AppUtility.Telemetry.Software
{
    /// <summary>
    /// Queued by the about window after an update of the given software version was downloaded.
    /// </summary>
    public class Downloaded : TelemetryEvent
    {
        public Downloaded(string softwareVersion)
        {
            SoftwareVersion = softwareVersion;
        }

        public string SoftwareVersion { get; }
    }
}
