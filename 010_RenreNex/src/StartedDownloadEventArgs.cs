using System;

namespace RenreNex
{
    /// <summary>
    /// This class is responsible to supply informaion about event
    /// "StartedDownload" in updater classes
    /// </summary>
    public class StartedDownloadEventArgs : EventArgs
    {
        private string fullPath;
        /// <summary>
        /// Holds the full path the file is copied to.
        /// </summary>
        public StartedDownloadEventArgs(string fullPath) 
        {
            this.fullPath = fullPath;
        }
    }
}
