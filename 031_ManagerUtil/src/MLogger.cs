/*
 * Wraps one shared NLog logger for the whole program. The static constructor adds a daily file
 * target only when no NLog configuration has been loaded. WriteError writes at Error level and
 * WriteTrace at Trace level. The overload taking an exception also shows a warning box when the
 * exception is a MessageBoxException.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Manager.Util.Exceptions;
using NLog;

namespace Manager.Util
{
    public static class MLogger
    {
        #region private varibles

        /// <summary>
        /// The field initializer runs before the static constructor body, so this logger exists
        /// before the fallback configuration is set. Assigning LogManager.Configuration then
        /// reconfigures loggers already handed out.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region constructor

        /// <summary>
        /// Without an NLog.config beside the program, the log goes to
        /// %APPDATA%\&lt;program&gt;\Logs\&lt;date&gt;.log, from Trace level on.
        /// </summary>
        static MLogger()
        {
            // A configuration already loaded, for example from an NLog.config file, is kept as it
            // is and not replaced.
            if (LogManager.Configuration != null)
            {
                return;
            }

            var config = new NLog.Config.LoggingConfiguration();
            // The date in the file name starts a new file each day, and the layout appends the
            // full exception text after the message.
            var file = new NLog.Targets.FileTarget("logfile")
            {
                FileName = "${specialfolder:folder=ApplicationData}/${processname}/Logs/${shortdate}.log",
                Layout = "${longdate} ${level:uppercase=true} ${logger} ${message} ${exception:format=tostring}"
            };
            // One rule sends every level from Trace through Fatal to the file.
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, file);
            LogManager.Configuration = config;
        }

        #endregion

        #region properties

        public static Logger Logger { get { return logger; } }

        #endregion

        #region methods

        public static void WriteError(string message, bool logToNLog = true)
        {
            logger.Error(message);
        }

        /// <summary>
        /// Calls to this method are removed from builds where DEBUG is not defined.
        /// </summary>
        [Conditional("DEBUG")]
        private static void ShowErrorMessage(string message)
        {
            MessageBox.Show(message);
        }

        private static void ShowErrorMessageBoxException(string message)
        {
            // The message box gets a new top-most owner form with no taskbar entry, so it appears
            // above other windows.
            XtraMessageBox.Show(new Form() { TopMost = true, ShowInTaskbar = false }, message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowErrorinDebug(string message, Exception ex)
        {
        }

        public static void ShowErrorinDebug(string message)
        {
        }

        public static void WriteError(string message, Exception ex, bool logToNLog = true)
        {
            // Only the outer exception's message and stack trace are written. Inner exceptions are
            // not.
            logger.Error(message + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);

            // Only a MessageBoxException reaches the user. Any other exception is only logged.
            if (ex is MessageBoxException)
            {
                ShowErrorMessageBoxException(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Logs the message with the reasons of a failed result, each on its own line.
        /// </summary>
        public static void WriteError(string message, Ion.Tools.Results.ResultBase result, bool logToNLog = true)
        {
            // The result is appended using its string conversion.
            logger.Error(message + Environment.NewLine + result);
        }

        public static void WriteTrace(string message)
        {
            logger.Trace(message);
        }

        #endregion
    }
}
