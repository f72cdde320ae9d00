/*
 * A Serilog sink that renders each log event to text and publishes it on the in-process EventBus
 * as an IonMessage. When the event has an exception, the exception goes with it.
 * EventBusSinkCreator attaches this sink to a logger configuration.
 */
using Ion.Tools.EventBus;
using Ion.Tools.IonLogger.Config;
using Ion.Tools.IonLogger.Models;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;
using Serilog.Formatting.Display;
using System;
using System.IO;

namespace Ion.Tools.IonLogger.EventBusInMemory
{
    public class EventBusSink : ILogEventSink
    {
        private IFormatProvider _formatProvider;
        private EventBus.EventBus _eventBus;
        private readonly ITextFormatter _textFormatter = new MessageTemplateTextFormatter("{Timestamp} [{Level}] {Message}{Exception}");

        public EventBusSink(EventBus.EventBus eventBus, IFormatProvider formatProvider)
        {
            _eventBus = eventBus;
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            if (logEvent == null)
            {
                throw new ArgumentNullException(nameof(logEvent));
            }

            string renderedMessage = "";

            // With a format provider, only the message itself is rendered, without timestamp or
            // level. Otherwise the fixed template puts timestamp and level in front and appends
            // the exception text.
            if (_formatProvider != null)
            {
                renderedMessage = logEvent.RenderMessage(_formatProvider);
            }
            else
            {
                var stringWriter = new StringWriter();
                _textFormatter.Format(logEvent, stringWriter);
                renderedMessage = stringWriter.ToString();
            }

            if (logEvent.Exception != null)
            {
                // The level is cast by number rather than mapped by name as ToLogEventLevel does,
                // so it is right only while EventLevel and LogEventLevel keep matching values.
                _eventBus.Publish(new IonMessage((EventLevel)logEvent.Level, logEvent.Exception, renderedMessage, logEvent.Timestamp));
                return;
            }

            _eventBus.Publish(new IonMessage((EventLevel)logEvent.Level, renderedMessage, logEvent.Timestamp));
            return;
        }
    }
}
