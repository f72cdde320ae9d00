/*
 * Contract for adding telemetry events, built from a type or passed in.
 */
namespace Ion.Tools.Telemetry
{
    public interface ITelemetryQueue
    {
        void Enqueue<TEvent>() where TEvent : TelemetryEvent, new();

        void Enqueue(TelemetryEvent telemetryEvent);
    }
}
