/*
 * Names four cloud explorer modes as plain enum values, numbered 0 to 3 by default.
 */
using CommonControls.Forms.WinExplorer.FileSystemItem;
using System.Windows.Forms;

namespace CommonControls.Forms.WinExplorer
{
    public enum CloudExplorerType
    {
        FileExplorer,
        FileDialog,
        OpenFileDownload,
        FileUpload,
    }
}
