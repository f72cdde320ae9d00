/*
 * Kinds of log output; each active target becomes one sink or, for SelfLog, Serilog's diagnostic
 * output.
 */
namespace Ion.Tools.IonLogger.Config
{
    public enum LogTargets
    {
        Console,
        DebugWindow,
        TxtFile,
        CompactJsonFile,
        JsonFile,
        ElasticSearch,
        Seq,
        SelfLog,
        EventBus
    }
}
