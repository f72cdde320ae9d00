/*
 * Extension that lets a Serilog configuration write to an EventBus by wrapping the bus in an
 * EventBusSink. A null format provider selects the sink's timestamped text template.
 */
using Ion.Tools.EventBus;
using Serilog;
using Serilog.Configuration;
using Serilog.Events;
using System;

namespace Ion.Tools.IonLogger.EventBusInMemory
{
    public static class EventBusSinkCreator
    {
        static public LoggerConfiguration EventBusSink(
            this LoggerSinkConfiguration loggerConfiguration,
            EventBus.EventBus eventBus,
            IFormatProvider fmtProvider = null)
            => loggerConfiguration.Sink(new EventBusSink(eventBus, fmtProvider));
    }
}
