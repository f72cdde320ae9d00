/*
 * Two string constants: a log file name prefix and a default folder name.
 */
namespace Ion.Tools.IonLogger.Persistence
{
    public class Constants
    {
        public const string LogFilePrefix = "Ion.Logger-";
        public const string DefaultAppFolder = "IonLogger";
    }
}
