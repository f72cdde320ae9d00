/*
 * Log target of kind Seq holding the server address and an optional API key. The two-argument
 * constructor leaves ApiKey null; the internal parameterless one leaves both properties null for
 * code inside this assembly.
 */
namespace Ion.Tools.IonLogger.Config
{
    /// <summary>
    /// <see href="https://github.com/datalust/serilog-sinks-seq"/>
    /// <see href="https://datalust.co/"/>
    /// </summary>
    public class SeqLogTarget : LogTarget
    {
        public string? HttpAddress { get; set; }
        public string? ApiKey { get; set; }

        public SeqLogTarget(string httpUrl, EventLevel level) : base(LogTargets.Seq, level)
        {
            HttpAddress = httpUrl;
        }

        public SeqLogTarget(string httpUrl, string apiKey, EventLevel level) : base(LogTargets.Seq, level)
        {
            HttpAddress = httpUrl;
            ApiKey = apiKey;
        }

        internal SeqLogTarget() { }
    }
}
