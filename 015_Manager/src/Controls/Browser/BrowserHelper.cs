using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Manager.Database.GUIDataHelper;

namespace Manager.Controls.Browser
{
    public static class BrowserHelper
    {
        /// <summary>
        /// Asks where the project is saved (a .solrerel file) and points the project at that file.
        /// False when the user cancels; the project is left as it was.
        /// </summary>
        public static bool SaveSolrerelFileDialog(IWin32Window owner, ListTreeViewData datasource, string fileName, string caption, out string filePath)
        {
            filePath = null;
            using (var sfd = new XtraSaveFileDialog())
            {
                sfd.OverwritePrompt = true;
                sfd.AddExtension = true;
                sfd.CheckPathExists = true;
                sfd.DefaultExt = ".solrerel";
                sfd.Filter = @"Project Files (*.solrerel)|*.solrerel";
                // The window's caption carries a star while the project is changed.
                sfd.FileName = fileName?.TrimEnd('*');
                if (!string.IsNullOrEmpty(caption))
                {
                    sfd.Title = caption;
                }

                if (sfd.ShowDialog(owner) != DialogResult.OK || string.IsNullOrEmpty(sfd.FileName))
                {
                    return false;
                }

                filePath = sfd.FileName;
            }

            datasource.FileArchiveInfo.FileInfo = new FileInfo(filePath);
            datasource.Name = Path.GetFileName(filePath);
            return true;
        }
    }
}
