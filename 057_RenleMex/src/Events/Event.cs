using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace RenleMex.Events
{
    /// <summary>
    /// The process-wide bus of the cloud events: Publish hands an event to every subscriber of its
    /// type, on the publishing thread.
    /// </summary>
    public static class Event
    {
        private static readonly Subject<object> Events = new Subject<object>();

        public static void Publish<T>(T e)
        {
            Events.OnNext(e);
        }

        public static IObservable<T> Get<T>()
        {
            return Events.OfType<T>();
        }
    }
}
