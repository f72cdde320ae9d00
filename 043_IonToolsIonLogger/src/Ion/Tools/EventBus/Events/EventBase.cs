namespace Ion.Tools.EventBus.Events
{
    /// <summary>
    /// Base of every event published on an EventBus.
    /// </summary>
    public abstract class EventBase
    {
    }
}
