/*
 * Base types for published events; the generic form carries a payload fixed when the event is
 * built.
 */
namespace Ion.Tools.Common
{
    public abstract class PubSubEvent
    {
        protected PubSubEvent()
        {
        }
    }

    public abstract class PubSubEvent<TPayload> : PubSubEvent
    {
        public TPayload Payload { get; }

        protected PubSubEvent(TPayload payload)
        {
            Payload = payload;
        }
    }
}
