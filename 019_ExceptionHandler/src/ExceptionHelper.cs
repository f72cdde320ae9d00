/*
 * Builds an error message from optional class, function and note parts and logs it through the
 * shared Logger.IonLogger, then throws a plain Exception carrying that text unless told not to.
 * LogFormated writes a message at a chosen level, followed by the text of a given exception and of
 * each of its nested inner exceptions. Both methods read Logger.IonLogger, so whichever runs first
 * builds the shared logger.
 */
using Ion.Tools.IonLogger.Config;
using Ion.Tools.IonLogger.Engine;
using System;
using System.Text;

namespace ExceptionHandler
{
    public class ExceptionHelper
    {
        /// <summary>
        /// Null or empty parts are skipped, but the header line is always written; with throwIt
        /// false the method only logs and returns.
        /// </summary>
        public static void ThrowException(string className, string functionName, string notes, bool throwIt = true, Exception exception = null)
        {
            var strBuilder = new StringBuilder();

            strBuilder.AppendLine($"Code generated Exception!");

            if (!string.IsNullOrEmpty(className))
            {
                strBuilder.AppendLine($"Class: {className}");
            }

            if (!string.IsNullOrEmpty(functionName))
            {
                strBuilder.AppendLine($"Function {functionName}");
            }

            if (!string.IsNullOrEmpty(notes))
            {
                strBuilder.AppendLine($"Notes: {notes}");
            }

            // The passed exception goes only to the log; the thrown one carries just the built
            // text.
            var ex = new Exception(strBuilder.ToString());

            if (exception == null)
            {
                Logger.IonLogger.Error(strBuilder.ToString());
            }
            else
            {
                Logger.IonLogger.Error(exception, strBuilder.ToString());
            }
            if (throwIt)
            {
                throw ex;
            }

        }


        public static void LogFormated(EventLevel loggingLevel, string message, Exception ex = null)
        {
            // The level name is upper-cased, so Warning shows as "Logging:: WARNING:" on its own
            // line.
            var logging = $"{Environment.NewLine}Logging:: {loggingLevel.ToString().ToUpper()}:{Environment.NewLine}";
            logging += $"{message}{Environment.NewLine}";
            if (ex != null)
            {
                logging += $"Exception::{Environment.NewLine}";
                logging += ItterateExceptions(ex);
            }

            Logger.IonLogger.Write(loggingLevel.ToLogEventLevel(), logging);

        }

        /// <summary>
        /// Recurses down the InnerException chain, prefixing each deeper level's text with
        /// "Inn.Exp:", until an exception has no inner one.
        /// </summary>
        private static string ItterateExceptions(Exception ex)
        {
            var returnMessage = ex.ToString();
            if (ex.InnerException != null)
            {
                returnMessage += $"{Environment.NewLine}Inn.Exp:{ItterateExceptions(ex.InnerException)}";
            }

            return returnMessage;
        }
    }
}
