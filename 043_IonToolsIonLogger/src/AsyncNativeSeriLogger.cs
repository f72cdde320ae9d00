/*
 * Builds a Serilog ILogger from an IonLoggerConfig through the base class, installs it as
 * Serilog's static Log.Logger, and writes startup lines to it. Create keeps no reference to the
 * helper object and returns only the ILogger. The class matches NativeSeriLogger except for the
 * true flag passed to CreateSeriLogLoggerFromConfig and its message text.
 */
using Ion.Tools.IonLogger.Base;
using Ion.Tools.IonLogger.Config;

using Serilog;

using System;

namespace Ion.Tools.IonLogger
{
    public class AsyncNativeSeriLogger : IonSeriLoggerBase, IDisposable
    {
        private readonly IonLoggerConfig _loggerConfig;
        private bool _disposedValue;

        public static ILogger Create(IonLoggerConfig loggerConfig)
        {
            var helper = new AsyncNativeSeriLogger(loggerConfig);
            return helper.ILogger;
        }

        private AsyncNativeSeriLogger(IonLoggerConfig loggerConfig)
        {
            CreateSeriLogLoggerFromConfig(loggerConfig, true);
            _loggerConfig = loggerConfig;
            // Assigning Log.Logger sends Serilog's static Log calls anywhere in the process to
            // this logger, replacing any earlier one.
            Log.Logger = ILogger;
            if (_loggerConfig != null)
            {
                ILogger.Information("Async-Native Logger started with level: {level}", _loggerConfig.MinimumLevel);
            }
            ILogger.Information("Async-Native Logger initiated in folder: {folder}", _seriLogFolder);
            foreach (var info in InfoLogList.Value)
            {
                ILogger.Information(info);
            }
        }

        ~AsyncNativeSeriLogger()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    ((IDisposable)ILogger).Dispose();
                }
                _disposedValue = true;
            }
        }
    }
}
