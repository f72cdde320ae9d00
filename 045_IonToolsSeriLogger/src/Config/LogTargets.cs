/*
 * Output targets that the base logger looks up one at a time through GetActiveTarget.
 */
namespace Ion.Tools.SeriLogger.Config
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
        SelfLog
    }
}
