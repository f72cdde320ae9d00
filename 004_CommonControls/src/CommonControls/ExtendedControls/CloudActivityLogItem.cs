using RenleMex;

namespace CommonControls.ExtendedControls
{
    /// <summary>
    /// A cloud file in the activity log and its last sync state.
    /// </summary>
    public class CloudActivityLogItem
    {
        public ICachedFile File { get; set; }

        public FileStatus Status { get; set; }
    }
}
