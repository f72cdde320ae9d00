/*
 * Offers to send corrupt page files to support after a browser's data source logs a page error.
 * The check reads the browser's data source log for two things: an error entry and an entry whose
 * text is the folder of corrupt files. When sending is allowed, a license key exists and that
 * folder holds files, it asks a yes/no question and on yes hands the folder and key to the
 * browser. Otherwise it only shows a warning.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppUtility.Licenses;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.Controls;

internal static class CorruptBinFilesChecker
{
    private static readonly Manager.AppUtility.DealerSpecificPropertiesBase dealer_Specific_Properties = DealerSpecificPropertiesBase.Current;

    public static void CheckAndSendToSupportYesNo(BaseBrowser browser, ListTreeViewData datasource = null)
    {
        // Nothing happens unless at least one log entry is a page error; the datasource parameter
        // is not read.
        if (browser.DatasourceTv.Log.Any(m => m.IsPagesError()))
        {
            // Takes the first key of the first license, or an empty string when there is no
            // license or key, which later blocks sending.
            var licenseKey = PomocnikZaDovoljenja.Licenses.FirstOrDefault()?.LicenseKeys.FirstOrDefault()?.Key ?? string.Empty;
            // The folder path is the text of the first log entry flagged as the corrupt file path;
            // with no such entry it is empty and Directory.Exists fails.
            var corruptBinPath = browser.DatasourceTv.Log.FirstOrDefault(m => m.IsCorruptBinPath())?.Text ?? string.Empty;

            if (dealer_Specific_Properties.AllowSendCorruptBinFilesToSupport && !string.IsNullOrEmpty(licenseKey) && Directory.Exists(corruptBinPath) && Directory.EnumerateFiles(corruptBinPath).Any())
            {
                // The prompt is shown on the browser's UI thread, so a call from a worker thread
                // is marshalled through Invoke.
                if (browser.InvokeRequired)
                {
                    browser.Invoke((Action)(() =>
                    {
                        if (Prompt.ShowMessageBoxQuestionYesNo(Messages.PagesErrorMessage + Environment.NewLine + Messages.SendCorruptBinFilesToSupportQuestion, browser) == DialogResult.Yes)
                            browser.PackageCorruptDataAndSendToSupport(corruptBinPath, licenseKey);
                    }));
                }
                else
                {
                    if (Prompt.ShowMessageBoxQuestionYesNo(Messages.PagesErrorMessage + Environment.NewLine + Messages.SendCorruptBinFilesToSupportQuestion, browser) == DialogResult.Yes)
                        browser.PackageCorruptDataAndSendToSupport(corruptBinPath, licenseKey);
                }
            }
            else
            {
                // Any failed condition falls back to a plain warning with no offer to send.
                Prompt.ShowMessageBoxWarning(Messages.PagesErrorMessage);
            }
        }
    }
}
