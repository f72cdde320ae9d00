namespace Ion.Tools.IonLogger.Config
{
    /// <summary>
    /// Single Log Target
    /// </summary>
    public class LogTarget
    {
        public LogTarget(LogTargets target, EventLevel level)
        {
            Target = target;
            Level = level;
        }

        /// <summary>
        /// Level is left at the enum default, the member whose value is zero.
        /// </summary>
        public LogTarget(LogTargets target)
        {
            Target = target;
        }

        /// <summary>
        /// Parameterless and internal, so only this assembly can create an empty instance.
        /// </summary>
        internal LogTarget() { }

        /// <summary>
        /// Logging Target
        /// </summary>
        public LogTargets Target { get; set; }

        /// <summary>
        /// Logging target event level
        /// </summary>
        public EventLevel Level { get; set; }
    }
}
