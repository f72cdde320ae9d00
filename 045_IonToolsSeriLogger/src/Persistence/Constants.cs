/*
 * Shared string constants: a log file name prefix and a default folder name.
 */
namespace Ion.Tools.SeriLogger.Persistence;

public class Constants
{
    public const string LogFilePrefix = "Ion.Seri.Logger-";
        
    public const string DefaultAppFolder = "IonSeriLog";
}
