using System.ComponentModel;
using System.Linq;
using CommonControls.ExtendedControls;
using RenleMex;

namespace Manager.Cloud
{
    /// <summary>
    /// One entry per cloud file the session has moved or is moving, with its last sync state;
    /// ListChanged tells the windows of every change, from whichever thread made it.
    /// </summary>
    public class CloudActivityLog : BindingList<CloudActivityLogItem>
    {
        private readonly object syncObject = new object();

        /// <summary>
        /// The files not up to date, one line each, for the status button's hint. Read without the
        /// lock: the ListChanged handlers that read it may wait for the window's thread.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return string.Join("\r\n", this.ToArray().Where(item => item.Status != FileStatus.UpToDate).Select(item => $"{item.File.Filename}: {item.Status}"));
            }
        }

        /// <summary>
        /// Sets the state of the file's entry (matched by full name), adding it when new.
        /// </summary>
        public void Set(ICachedFile file, FileStatus status)
        {
            lock (this.syncObject)
            {
                var index = this.ToList().FindIndex(item => item.File.Fullname == file.Fullname);
                if (index < 0)
                {
                    this.Add(new CloudActivityLogItem { File = file, Status = status });
                    return;
                }

                this[index].File = file;
                this[index].Status = status;
                this.ResetItem(index);
            }
        }
    }
}
