using System.Collections.Concurrent;

namespace Ion.Tools.Telemetry
{
    /// <summary>
    /// Keeps queued events in memory, oldest first, until a sender takes them with TryDequeue.
    /// </summary>
    public class TelemetryQueue : ITelemetryQueue
    {
        private readonly ConcurrentQueue<TelemetryEvent> events = new ConcurrentQueue<TelemetryEvent>();

        public void Enqueue<TEvent>() where TEvent : TelemetryEvent, new()
        {
            Enqueue(new TEvent());
        }

        public void Enqueue(TelemetryEvent telemetryEvent)
        {
            if (telemetryEvent != null)
            {
                events.Enqueue(telemetryEvent);
            }
        }

        public bool TryDequeue(out TelemetryEvent telemetryEvent)
        {
            return events.TryDequeue(out telemetryEvent);
        }
    }
}
