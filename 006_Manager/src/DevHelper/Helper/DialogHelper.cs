using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.DevHelper.Helper
{
    public static class DialogHelper
    {
        /// <summary>
        /// FileOk handler of the save dialogs: a target file that another program holds open is
        /// refused, and the dialog stays open for another name.
        /// </summary>
        public static void SaveDialog_FileOk(object sender, CancelEventArgs e)
        {
            string fileName = (sender as FileDialog)?.FileName ?? (sender as XtraSaveFileDialog)?.FileName;
            if (string.IsNullOrEmpty(fileName))
                return;

            if (MFile.IsFileinUse(new FileInfo(fileName)))
            {
                Prompt.ShowMessageBoxInfo(Messages.FileIsInUse);
                e.Cancel = true;
            }
        }
    }
}
