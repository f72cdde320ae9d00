using System;

namespace Ion.Tools.IonLogger.Config
{
    /// <summary>
    /// Specifies the minimum event level that is sent to a console or debug log file, a simple log file or a Seq Log.
    /// </summary>
    public class LogTargetWithTemplate : LogTarget
    {
        /// <summary>
        /// Output template of every log that will be send to target.
        /// </summary>
        /// <value>The Output Template.</value>
        /// <example>"{Timestamp:yyyy-MM-dd HH:mm:ss zzz} [{Level}] {SourceContext} {Message}{NewLine}{Exception}"</example>
        public string OutputTemplate { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogTargetWithTemplate"/> class.
        /// </summary>
        /// <param name="target">The target/targets to config.</param>
        /// <param name="level">The EventLevel value, to apply to the provided target(/s).</param>
        public LogTargetWithTemplate(LogTargets target, EventLevel level) : base(target, level)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogTargetWithTemplate"/> class.
        /// </summary>
        /// <param name="target">The target/targets to config.</param>
        /// <param name="level">The EventLevel value, to apply to the provided target(/s).</param>
        /// <param name="outputTemplate">Output Template, to the provided target(/s).</param>
        public LogTargetWithTemplate(LogTargets target, EventLevel level, string outputTemplate) : base(target, level)
        { 
            // OutputTemplate stays null when the two-argument constructor is used. It is not
            // validated here, so a null or empty template is stored as given. Placeholders in
            // braces follow Serilog's output template syntax, such as {Level} and {Message} in the
            // example above.
            OutputTemplate = outputTemplate;
        }
    }

   
}
