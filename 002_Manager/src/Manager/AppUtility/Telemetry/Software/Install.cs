using Ion.Tools.Telemetry;

namespace Manager.AppUtility.Telemetry.Software
{
    /// <summary>
    /// Queued by the main window at start when the application sends statistics.
    /// </summary>
    public class Install : TelemetryEvent
    {
    }
}
