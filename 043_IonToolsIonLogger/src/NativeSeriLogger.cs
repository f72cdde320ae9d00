/*
 * Builds a Serilog ILogger from an IonLoggerConfig through the base class with the flag false. It
 * installs that logger as the static Log.Logger, then logs the start level, the folder and each
 * InfoLogList entry. Create returns only that ILogger.
 */
using Ion.Tools.IonLogger.Base;
using Ion.Tools.IonLogger.Config;

using Serilog;

using System;
using System.IO;

namespace Ion.Tools.IonLogger
{
    public class NativeSeriLogger : IonSeriLoggerBase, IDisposable
    {
        private readonly IonLoggerConfig _loggerConfig;
        private bool _disposedValue;

        public static ILogger Create(IonLoggerConfig loggerConfig)
        {
            var helper = new NativeSeriLogger(loggerConfig);
            return helper.ILogger;
        }

        private NativeSeriLogger(IonLoggerConfig loggerConfig)
        {
            CreateSeriLogLoggerFromConfig(loggerConfig, false);
            _loggerConfig = loggerConfig;
            Log.Logger = ILogger;
            if (_loggerConfig != null)
            {
                ILogger.Information("Synchronous Logger started with level: {level}", _loggerConfig.MinimumLevel);
            }
            ILogger.Information("Synchronous Logger initiated in folder: {folder}", _seriLogFolder);
            foreach (var info in InfoLogList.Value)
            {
                ILogger.Information(info);
            }
        }

        /// <summary>
        /// DirectoryInfo.FullName resolves a relative folder against the current directory without
        /// checking that it exists. For example, "logs" with current directory C:\app gives
        /// C:\app\logs.
        /// </summary>
        public string GetLoggerFolder()
        {
            return new DirectoryInfo(_seriLogFolder).FullName;
        }

        ~NativeSeriLogger()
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
                // The cast throws InvalidCastException if ILogger does not implement IDisposable.
                // The finalizer path skips it.
                if (disposing)
                {
                    ((IDisposable)ILogger).Dispose();
                }
                _disposedValue = true;
            }
        }
    }
}
