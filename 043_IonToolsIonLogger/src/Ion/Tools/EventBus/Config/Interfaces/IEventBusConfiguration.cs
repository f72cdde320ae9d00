namespace Ion.Tools.EventBus.Config.Interfaces
{
    /// <summary>
    /// Settings handed to an EventBus; a null configuration gives the defaults.
    /// </summary>
    public interface IEventBusConfiguration
    {
    }
}
