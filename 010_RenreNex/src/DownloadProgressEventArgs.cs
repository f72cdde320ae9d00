using System;

namespace RenreNex
{
    /// <summary>
    /// This class is responsible to supply informaion about event
    /// "DownloadProgress" in updater classes
    /// </summary>
    public class DownloadProgressEventArgs : EventArgs
    {
        private int progressPercentage;
        public int ProgressPercentage { get { return progressPercentage; } }

        /// <summary>
        /// The updaters shown raise this only with 100, after the copy has finished.
        /// </summary>
        public DownloadProgressEventArgs(int progressPercentage) 
        {
            this.progressPercentage = progressPercentage;
        }
    }
}
