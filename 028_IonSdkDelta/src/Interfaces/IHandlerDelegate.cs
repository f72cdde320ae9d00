/*
 * Declares the progress and action-state event signatures that a reporting object exposes to its
 * subscribers.
 */
namespace Ion.Sdk.Delta.Interfaces
{
    public delegate void ProgressChangedHandler(long currentValue, long finalValue);
    public delegate void ActionStateHandler(string actionName, string actionState);
    
    public interface IHandlerDelegate
    {
        event ProgressChangedHandler ProgressUpdateEvent;
        event ActionStateHandler ActionStateEvent;
    }
}
