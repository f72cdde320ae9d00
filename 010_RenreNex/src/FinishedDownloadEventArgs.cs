using System;

namespace RenreNex
{
    /// <summary>
    /// This class is responsible to supply informaion about event
    /// "FinishedDownload" in updater classes
    /// </summary>
    public class FinishedDownloadEventArgs : EventArgs
    {
        /// <summary>
        /// A null Error means the download succeeded.
        /// </summary>
        private bool wasCancelled;
        public bool WasCancelled { get { return wasCancelled; } }
        private Exception error;
        public Exception Error { get { return error; } }

        public FinishedDownloadEventArgs(bool wasCancelled, Exception error)
        {
            this.wasCancelled = wasCancelled;
            this.error = error;
        }
    }
}
