using System;

namespace Ion.Tools.EventBus
{
    /// <summary>
    /// Returned by Subscribe and handed back to Unsubscribe.
    /// </summary>
    public sealed class SubscriptionToken
    {
        internal SubscriptionToken(Type eventType)
        {
            EventType = eventType;
        }

        public Type EventType { get; }
    }
}
