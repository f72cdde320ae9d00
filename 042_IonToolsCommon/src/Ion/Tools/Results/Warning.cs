namespace Ion.Tools.Results
{
    /// <summary>
    /// A reason that is reported with a result but leaves it successful.
    /// </summary>
    public class Warning : ResultWarningErrorValueBase<Warning>
    {
        public Warning() : base(NoValue)
        {
        }

        public Warning(int status) : base(status)
        {
        }

        /// <summary>
        /// The file was kept locally and still has to be uploaded to the cloud.
        /// </summary>
        public sealed class PendingUploadToCloud : Warning
        {
            public PendingUploadToCloud()
            {
                MessageCode = nameof(PendingUploadToCloud);
            }
        }
    }
}
