/*
 * A breadcrumb node that also carries the file-system item it stands for, so code handling a
 * selected node can reach that item directly.
 */
using DevExpress.XtraEditors;
using Manager.Database.FileSystemItem;

namespace CommonControls.ExtendedControls
{
    /// <summary>
    /// Same as BreadCrumbNode, but has extra FileSystemItem property
    /// </summary>
    public class CloudBreadCrumbNode : BreadCrumbNode
    {        
        public IFileSystemItem FileSystemItem { get; set; }

        public CloudBreadCrumbNode(string caption, object value, bool populateOnDemand, IFileSystemItem fileSystemItem) : base(caption, value, populateOnDemand)
        {
            this.FileSystemItem = fileSystemItem;
        }
    }
}
