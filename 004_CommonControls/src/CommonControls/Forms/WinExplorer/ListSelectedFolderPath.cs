/*
 * Holds a chain of explorer items whose names, in list order, form a backslash-separated cloud
 * path.
 */
using CommonControls.Forms.WinExplorer.FileSystemItem;
using System.Collections.Generic;
using System.Linq;

namespace CommonControls.Forms.WinExplorer
{
    public class ListSelectedFolderPath : List<IFileSystemItem>
    {
        internal string Path
        {
            // For example, items named "Docs" then "Reports" give "Docs\Reports"; an empty list
            // gives "".
            get { return string.Join("\\", this.Select(x => x.Name)); }
        }
    }
}
