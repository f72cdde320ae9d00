/*
 * Wraps one shared NLog logger in static helpers that log at a chosen level and can build, log and
 * throw a generic exception. The logger is created lazily on first use through the ExceptionLogger
 * property, and every helper reaches it only through that property. Callers pick a level from the
 * local LoggingLevel enum, which GetLevel translates to the matching NLog level. Calling
 * InitExceptionHandler directly reapplies the logging configuration and replaces the shared
 * logger.
 */
using NLog;
using System;
using System.Text;

namespace ExceptionHandler
{
    public class ExceptionHandler
    {
        private static Logger _logger;

        private static readonly object LoggerLocker = new object();

        /// <summary>
        /// The outer null check skips the lock once a logger exists. The inner check stops two
        /// threads that both saw null from both running InitExceptionHandler.
        /// </summary>
        private static Logger ExceptionLogger 
        {
            get
            {
                if (_logger == null)
                {
                    lock (LoggerLocker)
                    {
                        if (_logger == null)
                        {
                            InitExceptionHandler();
                        }
                    }
                }
                return _logger;
            }
        }

        public enum LoggingLevel
        {
            Debug,
            Error,
            Fatal,
            Info,
            Off,
            Trace,
            Warn
        }

        public static void ThrowException(string className
                                          , string functionName
                                          , string notes
                                          , bool throwIt = true
                                          , Exception exception = null)
        {
            // Example: className "Repo", functionName "Save" and empty notes give three lines: the
            // header, "Class: Repo" and "Function Save". The Notes line is left out.
            StringBuilder detail = new StringBuilder();
            detail.AppendLine("Code generated Exception!");
            if (!string.IsNullOrEmpty(className))
            {
                detail.AppendLine("Class: " + className);
            }
            if (!string.IsNullOrEmpty(functionName))
            {
                detail.AppendLine("Function " + functionName);
            }
            if (!string.IsNullOrEmpty(notes))
            {
                detail.AppendLine("Notes: " + notes);
            }

            // The exception built here carries only the text, so a passed exception is logged but
            // not attached to it as an inner exception.
            Exception ex = new Exception(detail.ToString());
            if(exception == null)
            {
                ExceptionLogger.Error(detail.ToString());
            }
            else
            {
                ExceptionLogger.Error(exception, detail.ToString());
            }
            
            // With throwIt false the method only logs and returns normally.
            if (throwIt)
            {
                throw ex;
            }
        }

        public static void LogAndThrowException(Exception ex)
        {
            ExceptionLogger.Error(ex);
            // Logs at Error, then throws the same exception object to the caller.
            throw ex;
        }

        public static void LogFormated(LoggingLevel loggingLevel, string message, Exception ex = null)
        {
            // Example: Warn gives a leading newline, then "Logging:: WARN:" and another newline
            // before the message.
            string fullMessage = Environment.NewLine + "Logging:: " + loggingLevel.ToString().ToUpper() + ":" + Environment.NewLine;
            fullMessage += message + Environment.NewLine;
            if(ex != null)
            {
                fullMessage += "Exception::" + Environment.NewLine;
                fullMessage += ItterateExceptions(ex);
            }
            
            ExceptionLogger.Log(GetLevel(loggingLevel), fullMessage);
        }

        /// <summary>
        /// Recurses down the InnerException chain, adding one "Inn.Exp:" section for each inner
        /// exception until one has none.
        /// </summary>
        private static string ItterateExceptions(Exception ex)
        {
            string fullMessage = ex.ToString();
            if (ex.InnerException != null)
            {
                fullMessage += Environment.NewLine + "Inn.Exp:" + ItterateExceptions(ex.InnerException);
            }
            return fullMessage;
        }

        public static void Log(LoggingLevel loggingLevel, Exception ex, string message = null)
        {
            // A null or empty message selects the overload that logs the exception alone.
            if(string.IsNullOrEmpty(message))
            {
                ExceptionLogger.Log(GetLevel(loggingLevel), ex);
            }
            else
            {
                ExceptionLogger.Log(GetLevel(loggingLevel), ex, message);
            }
            
        }

        public static void Log(LoggingLevel loggingLevel, String message, string extMessage = null)
        {
            if (string.IsNullOrEmpty(extMessage))
            {
                ExceptionLogger.Log(GetLevel(loggingLevel), message);
            }
            else
            {
                // NLog treats message as a format string here and fills its placeholder with
                // extMessage.
                ExceptionLogger.Log(GetLevel(loggingLevel), message, extMessage);
            }
        }

        private static LogLevel GetLevel(LoggingLevel loggingLevel)
        {
            // Each enum member maps to the NLog level of the same name. The default branch is
            // reached only by values cast from integers outside the enum's seven members.
            switch (loggingLevel)
            {
                case LoggingLevel.Debug: return LogLevel.Debug;
                case LoggingLevel.Fatal: return LogLevel.Fatal;
                case LoggingLevel.Warn: return LogLevel.Warn;
                case LoggingLevel.Off: return LogLevel.Off;
                case LoggingLevel.Error: return LogLevel.Error;
                case LoggingLevel.Trace: return LogLevel.Trace;
                case LoggingLevel.Info: return LogLevel.Info;
                default:
                    throw new Exception("Level not defined!");
            }
        }

        public static void InitExceptionHandler()
        {
            // Reapplies the current configuration to loggers that already exist before this
            // class's logger is fetched and stored.
            LogManager.ReconfigExistingLoggers();
            _logger = LogManager.GetCurrentClassLogger();
        }
    }
}
