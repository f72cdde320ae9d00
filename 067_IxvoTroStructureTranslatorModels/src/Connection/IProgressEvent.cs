/*
 * Declares a progress event whose handler gets the current and final values as longs.
 */
namespace IxvoTro.StructureTranslator.Models.Connection
{
    public interface IProgressEvent
    {
        event ProgressChangedHandler ProgressUpdateEvent;
    }

    public delegate void ProgressChangedHandler(long currentValue, long finalValue);
}
