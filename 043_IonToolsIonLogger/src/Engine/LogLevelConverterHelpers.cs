/*
 * Maps each EventLevel member to the Serilog LogEventLevel of the same name, so that configured
 * levels can be handed to Serilog.
 */
using Ion.Tools.IonLogger.Config;
using Serilog.Events;
using System;

namespace Ion.Tools.IonLogger.Engine
{
    public static class LogLevelConverterHelpers
    {
        public static LogEventLevel ToLogEventLevel(this EventLevel eventLevel)
        {
            // Any value outside the six named members, such as an integer cast to EventLevel,
            // throws NotImplementedException instead of being passed through.
            return eventLevel switch
            {
                EventLevel.Verbose => LogEventLevel.Verbose,
                EventLevel.Debug => LogEventLevel.Debug,
                EventLevel.Information => LogEventLevel.Information,
                EventLevel.Warning => LogEventLevel.Warning,
                EventLevel.Error => LogEventLevel.Error,
                EventLevel.Fatal => LogEventLevel.Fatal,
                _ => throw new NotImplementedException(),
            };
        }
    }
}
