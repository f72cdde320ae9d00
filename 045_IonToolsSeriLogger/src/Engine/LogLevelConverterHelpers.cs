/*
 * Converts the library's own EventLevel values into Serilog's LogEventLevel through a single
 * extension method, matching levels by name.
 */
using System;
using Ion.Tools.SeriLogger.Config;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
// ReSharper disable UnusedType.Global

namespace Ion.Tools.SeriLogger.Engine
{
    public static class LogLevelConverterHelpers
    {
        /// <summary>
        /// As an extension method it is called as level.ToLogEventLevel(); for example,
        /// EventLevel.Warning returns LogEventLevel.Warning.
        /// </summary>
        public static Serilog.Events.LogEventLevel ToLogEventLevel(this EventLevel eventLevel)
        {
            switch (eventLevel)
            {
                case EventLevel.Verbose:
                    return Serilog.Events.LogEventLevel.Verbose;   
                case EventLevel.Debug:
                    return Serilog.Events.LogEventLevel.Debug;   
                case EventLevel.Information:
                    return Serilog.Events.LogEventLevel.Information;   
                case EventLevel.Warning:
                    return Serilog.Events.LogEventLevel.Warning;   
                case EventLevel.Error:
                    return Serilog.Events.LogEventLevel.Error;   
                case EventLevel.Fatal:
                    return Serilog.Events.LogEventLevel.Fatal;
                
                // A value matching none of the six cases, such as an integer cast to EventLevel,
                // throws instead of falling back to a default level.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
