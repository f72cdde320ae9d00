using System;

namespace Ion.Tools.Telemetry
{
    /// <summary>
    /// Base of the usage events the application queues, such as an install or a downloaded update.
    /// </summary>
    public abstract class TelemetryEvent
    {
        public DateTime TimeStamp { get; } = DateTime.UtcNow;

        public string Name => GetType().Name;
    }
}
