namespace Ion.Tools.IonLogger.Config
{
    /// <summary>
    /// Same order and values as Serilog's LogEventLevel, so EventBusSink can cast between them.
    /// </summary>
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
