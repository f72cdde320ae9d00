/*
 * Subclasses the DevExpress breadcrumb node so that each crumb carries the cloud file-system item
 * it stands for.
 */
using DevExpress.XtraEditors;
using Manager.Database.FileSystemItem;

namespace CommonControls.Forms.WinExplorer
{
    public class CloudBreadCrumbNode : BreadCrumbNode
    {
        /// <summary>
        /// Set once by the constructor; callers read it back to find which item a clicked crumb
        /// refers to.
        /// </summary>
        public IFileSystemItem FileSystemItem { get; set; }

        public CloudBreadCrumbNode(string caption, string value, bool populateOnDemand, IFileSystemItem item) : base(caption, value, populateOnDemand)
        {
            FileSystemItem = item;
        }
    }
}
