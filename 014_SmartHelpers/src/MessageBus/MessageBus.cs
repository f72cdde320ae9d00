using System;
using System.Collections.Generic;
using System.Reflection;

namespace SmartHelpers.MessageBus
{
    /// <summary>
    /// Base Msg sends an Action for used Module and an action
    /// </summary>
    public class GeneralMsgBusMessage
    {
        public string ActionEntity { get; set; }

        /// <summary>
        /// Progress || Loaded || Error
        /// </summary>
        public string ActionName { get; set; } = "Loaded";

        public TimeSpan? TimeNeeded { get; set; }
    }

    public class LoadingMsgBusMessage 
    {
        public int Value { get; set; }

        /// <summary>
        /// Progress || Loaded || Error
        /// </summary>
        public string ActionName { get; set; } = "Loaded";
    }

    public class ProgressMsgBusMessage 
    {
        public string Value { get; set; }

        /// <summary>
        /// Progress || Loaded || Error
        /// </summary>
        public string ActionName { get; set; } = "Progress";
    }


    /// <summary>
    /// Handlers are stored per exact message type as Action&lt;TMessage&gt; held in object lists.
    /// Subscribers to a base type do not receive derived messages.
    /// </summary>
    public sealed class MessageBus : IMessageBus
    {
        private static MessageBus _messageBus;

        /// <summary>
        /// Thread safe instance! 
        /// </summary>
        public static MessageBus MsgBus
        {
            get
            {
                // Lazily creates the single instance. The lock keeps two threads from each
                // building a separate bus.
                lock (_locker)
                {
                    return _messageBus ?? (_messageBus = new MessageBus());
                }
            }
        }

        // TKey = Message type, TValue is list of Closures (List<object> where object are: Action<TMessage>)
        private readonly Dictionary<Type, List<Object>> _subscribers = new Dictionary<Type, List<Object>>();
        private static readonly object _locker = new object();
        private static readonly object _lockerPublish = new object();
        private static readonly object _lockerSubscribe = _lockerPublish;

        public void Subscribe<TMessage>(Action<TMessage> handler)
        {
            lock (_lockerSubscribe)
            {

                // Subscribing the same handler twice stores it twice, and it then runs twice per
                // message.
                if (_subscribers.ContainsKey(typeof(TMessage)))
                {
                    _subscribers[typeof(TMessage)].Add(handler);
                    return;
                }

                var listClosures = new List<object> { handler };
                _subscribers[typeof(TMessage)] = listClosures;
            }
        }

        public void Unsubscribe<TMessage>(Action<TMessage> handler)
        {
            lock (_lockerSubscribe)
            {
                if (_subscribers.ContainsKey(typeof(TMessage)))
                {
                    var listHandlers = _subscribers[typeof(TMessage)];
                    // Removes one occurrence by delegate equality, so a lambda must be kept in a
                    // variable to be unsubscribed.
                    listHandlers.Remove(handler);

                    // Dropping empty lists keeps ContainsKey an exact test for whether a type has
                    // subscribers.
                    if (listHandlers.Count == 0)
                    {
                        _subscribers.Remove(typeof(TMessage));
                    }
                }
            }
        }

        public void Publish<TMessage>(TMessage message)
        {
            lock (_lockerPublish)
            {
                // Keyed by the compile-time TMessage, so a derived instance published through a
                // base-typed variable reaches only base-type subscribers.
                if (_subscribers.ContainsKey(typeof(TMessage)))
                {
                    // Handlers run synchronously, in subscription order, under the publish lock.
                    // The lock is reentrant, so a handler may publish again on the same thread. A
                    // handler that throws stops the rest, and the exception reaches the publisher.
                    foreach (var clsr in _subscribers[typeof(TMessage)])
                    {
                        ((Action<TMessage>) clsr).Invoke(message);
                    } 
                    return;
                }
            }
        }

        /// <summary>
        /// Alternative implementation of Publish above, which uses the runtime type of the message
        /// instead of the generic type (via reflection)
        /// </summary>
        /// <param name="message"></param>
        public void Publish(object message)
        {
            lock (_lockerPublish)
            {
                // A null message throws here. The runtime type selects the subscribers, so a
                // message held in a base-typed variable still reaches its own type's subscribers.
                var messageType = message.GetType();

                if (_subscribers.ContainsKey(messageType))
                {
                    foreach (var subcr in _subscribers[messageType])
                    {
                        // nutzen reflection  um die anonyme fn (subscriber) zu 'invoken' mit der message (als var type)
                        // source: https://stackoverflow.com/questions/34313494/calling-a-method-with-new-types-at-runtime-in-c-sharp
                        MethodInfo mInfoStr =
                            subcr.GetType().GetMethod("Invoke", new Type[] { messageType });
                        // The delegate stored under messageType is Action<messageType>, so its
                        // Invoke takes exactly that parameter type.
                        if (mInfoStr != null)
                        {
                            mInfoStr.Invoke(subcr, new object[] { message });

                        }
                    }

                    return;
                }
            }
        }
    }

    public interface IMessageBus
    {
        void Subscribe<TMessage>(Action<TMessage> handler);
        void Unsubscribe<TMessage>(Action<TMessage> handler);
        void Publish<TMessage>(TMessage message);
        void Publish(object message);
    }
}
