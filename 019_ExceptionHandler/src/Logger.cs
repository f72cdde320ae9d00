/*
 * Holds one process-wide logger, built lazily on first read of IonLogger unless SetIonLogger
 * supplied one earlier. The builder always adds text and compact JSON file targets at Information,
 * and adds a console target at _logLevel only if console output was switched on. Both settings are
 * read once, when that build happens, so changing them after first access does not affect the
 * built logger.
 */
using Ion.Tools.IonLogger;
using Ion.Tools.IonLogger.Config;
using System;

namespace ExceptionHandler
{
    public class Logger
    {
        private static object locker = new object();

        private static bool _isConsole = false;

        /// <summary>
        /// Console target level used when no SetLogLevel call matches; defaults to Warning.
        /// </summary>
        private static EventLevel _logLevel = EventLevel.Warning;

        private static IIonLogger _seriLogger;

        /// <summary>
        /// Built on first access to IonLogger, so SetConsoleTarget and SetLogLevel must be called
        /// before then to add the console target at the level set.
        /// </summary>
        private static Lazy<IIonLogger> _lazySeriLogger = new Lazy<IIonLogger>(() =>
        {
            IonLoggerConfig config = IonLoggerConfig.CreateDefaultProductionConfig("Ion.Dd.InterLayer", EventLevel.Information);

            config.AddTargets(new[] { IonLoggerConfig.CreateTxtFileTarget(EventLevel.Information), IonLoggerConfig.CreateCompactJsonFileTarget(EventLevel.Information) });

            if (_isConsole)
            {
                config.AddTarget(IonLoggerConfig.CreateConsoleTarget(_logLevel));
            }

            return Ion.Tools.IonLogger.Logger.Create(config);
        });

        public static IIonLogger IonLogger
        {
            get
            {
                if (_seriLogger != null)
                {
                    return _seriLogger;
                }

                // The null check above runs without the lock, so two first callers may both get
                // here, but Lazy in its default thread-safe mode hands both the same instance.
                Logger.SetIonLogger(_lazySeriLogger.Value);

                return _seriLogger;
            }
        }

        public static void SetIonLogger(IIonLogger logger)
        {
            lock (locker)
            {
                _seriLogger = logger;
            }
        }

        public static void SetConsoleTarget(bool isConsole)
        {
            _isConsole = isConsole;
        }

        /// <summary>
        /// Matches by case-sensitive suffix, so "LOG_DEBUG" selects Debug while "debug" matches
        /// nothing and leaves the level unchanged; a null string throws.
        /// </summary>
        public static void SetLogLevel(string logLevel)
        {
            if (logLevel.EndsWith("DEBUG"))
            {
                _logLevel = EventLevel.Debug;
            }

            if (logLevel.EndsWith("INFO") || logLevel.EndsWith("Information".ToUpper()))
            {
                _logLevel = EventLevel.Information;
            }

            if (logLevel.EndsWith("Warning".ToUpper()))
            {
                _logLevel = EventLevel.Warning;
            }

            if (logLevel.EndsWith("Error".ToUpper()))
            {
                _logLevel = EventLevel.Error;
            }

            if (logLevel.EndsWith("Fatal".ToUpper()))
            {
                _logLevel = EventLevel.Fatal;
            }
        }
    }
}
