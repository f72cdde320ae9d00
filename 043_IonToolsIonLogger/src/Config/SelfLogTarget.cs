/*
 * Log target of kind SelfLog whose output goes to a file or the console, console being the
 * default.
 */
namespace Ion.Tools.IonLogger.Config
{
    public class SelfLogTarget : LogTarget
    {
        public enum SelLogSink
        {
            File,
            Console,
        }

        public SelLogSink Sink { get; set; } = SelLogSink.Console;


        public SelfLogTarget(EventLevel level) : base(LogTargets.SelfLog, level)
        {
            
        }

        internal SelfLogTarget() { }
    }
}
