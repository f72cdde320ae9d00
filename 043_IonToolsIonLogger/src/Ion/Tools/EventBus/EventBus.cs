/*
 * Keeps a list of token and handler pairs for each exact event type. Subscribe adds a pair and
 * Unsubscribe removes pairs by token. Publish copies the handlers for the event's runtime type
 * under the lock, then calls them outside it. Because matching uses the exact runtime type, a
 * handler subscribed to a base event type does not receive derived events.
 */
using Ion.Tools.EventBus.Config.Interfaces;
using Ion.Tools.EventBus.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Tools.EventBus
{
    /// <summary>
    /// In-process publish/subscribe. Publish calls the subscribers of the event's type on the
    /// publishing thread, in the order they subscribed.
    /// </summary>
    public class EventBus
    {
        private readonly IEventBusConfiguration _configuration;
        private readonly Dictionary<Type, List<(SubscriptionToken token, Action<EventBase> action)>> _subscriptions = new Dictionary<Type, List<(SubscriptionToken, Action<EventBase>)>>();
        /// <summary>
        /// Guards _subscriptions. Handlers never run while it is held.
        /// </summary>
        private readonly object _lock = new object();

        public EventBus(IEventBusConfiguration configuration)
        {
            _configuration = configuration;
        }

        public SubscriptionToken Subscribe<TEvent>(Action<TEvent> action) where TEvent : EventBase
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // The token records the event type, so Unsubscribe can go straight to the right list.
            var token = new SubscriptionToken(typeof(TEvent));
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TEvent), out var list))
                {
                    list = new List<(SubscriptionToken, Action<EventBase>)>();
                    _subscriptions[typeof(TEvent)] = list;
                }

                // The handler is wrapped to accept EventBase. The cast holds because Publish looks
                // up lists by the event's exact runtime type.
                list.Add((token, e => action((TEvent)e)));
            }

            return token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            if (token == null)
            {
                return;
            }

            lock (_lock)
            {
                if (_subscriptions.TryGetValue(token.EventType, out var list))
                {
                    // Matches by reference to this token. An unknown or already removed token
                    // changes nothing, and an emptied list stays in the dictionary.
                    list.RemoveAll(s => s.token == token);
                }
            }
        }

        public void Publish<TEvent>(TEvent eventItem) where TEvent : EventBase
        {
            if (eventItem == null)
            {
                return;
            }

            List<Action<EventBase>> actions;
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(eventItem.GetType(), out var list))
                {
                    return;
                }

                // Taking a snapshot lets handlers subscribe or unsubscribe without disturbing the
                // loop below.
                actions = list.Select(s => s.action).ToList();
            }

            foreach (var action in actions)
            {
                // An exception from a handler propagates to the publisher, and the remaining
                // handlers are not called.
                action(eventItem);
            }
        }
    }
}
