/*
 * Severity levels from Verbose to Fatal, which the base logger maps onto Serilog levels.
 */
namespace Ion.Tools.SeriLogger.Config
{
    public enum EventLevel
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }
}
