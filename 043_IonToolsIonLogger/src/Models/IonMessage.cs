/*
 * An EventBus event that carries one log entry: its level, message text and timestamp, with an
 * optional exception and optional property values. Each constructor fills one combination of
 * these, and whatever it does not take stays null. EventBusSink uses the three-argument form and
 * the four-argument form with an exception, passing text it has already rendered as the template.
 */
using Ion.Tools.EventBus.Events;
using Ion.Tools.IonLogger.Config;
using System;

namespace Ion.Tools.IonLogger.Models
{
    public class IonMessage : EventBase
    {
        /// <summary>
        /// Level and exception are internal, so subscribers outside this assembly read the level
        /// through GetEventLevel and cannot reach the exception.
        /// </summary>
        internal EventLevel EventLevel { get; }
        internal Exception Exception { get; }
        public string MessageTemplate { get; }
        /// <summary>
        /// PropertyValue and PropertyValues come from different constructors and no constructor
        /// sets both, so a reader has to check each of them.
        /// </summary>
        public object PropertyValue { get; }
        /// <summary>
        /// TimeStamp is the only property with a public setter, so it can be replaced after
        /// construction.
        /// </summary>
        public DateTimeOffset TimeStamp { get; set; }
        public object[] PropertyValues { get; }

        public IonMessage(EventLevel eventLevel, string messageTemplate, DateTimeOffset timeStamp)
        {
            EventLevel = eventLevel;
            TimeStamp = timeStamp;
            MessageTemplate = messageTemplate;
        }

        public IonMessage(EventLevel eventLevel, string messageTemplate, DateTimeOffset timeStamp, object propertyValue)
        {
            EventLevel = eventLevel;
            MessageTemplate = messageTemplate;
            TimeStamp = timeStamp;
            PropertyValue = propertyValue;
        }

        public IonMessage(EventLevel eventLevel, string messageTemplate, DateTimeOffset timeStamp, object[] propertyValues)
        {
            EventLevel = eventLevel;
            MessageTemplate = messageTemplate;
            TimeStamp = timeStamp;
            PropertyValues = propertyValues;
        }

        public IonMessage(EventLevel eventLevel, Exception exception, string messageTemplate, DateTimeOffset timeStamp)
        {
            Exception = exception;
            EventLevel = eventLevel;
            TimeStamp = timeStamp;
            MessageTemplate = messageTemplate;
        }

        public IonMessage(EventLevel eventLevel, Exception exception, string messageTemplate, DateTimeOffset timeStamp, object propertyValue)
        {
            Exception = exception;
            EventLevel = eventLevel;
            MessageTemplate = messageTemplate;
            TimeStamp = timeStamp;
            PropertyValue = propertyValue;
        }

        public IonMessage(EventLevel eventLevel, Exception exception, string messageTemplate, DateTimeOffset timeStamp, object[] propertyValues)
        {
            Exception = exception;
            EventLevel = eventLevel;
            MessageTemplate = messageTemplate;
            TimeStamp = timeStamp;
            PropertyValues = propertyValues;
        }

        public EventLevel GetEventLevel()
        {
            return EventLevel;
        }
    }
}
