/*
 * Ribbon MDI container whose tabbed children are report wizards, with two ribbon actions that work
 * on all of them at once. Saving asks for a folder, creates a time-stamped subfolder and writes
 * one PDF per wizard child. Printing collects every child's pages into one document and prints it
 * through a print dialog. Children that are not ReportWizardForm are skipped by both actions, and
 * the container disposes itself once its last child tab closes.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Manager.WindowsComponents;
using System.Drawing.Printing;
using DevExpress.XtraPdfViewer;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using DevExpress.Pdf;
using PdfiumViewer;
using Manager.Database.Interfaces;
using System.Linq;
using Manager.Database.GUIDataHelper;

namespace Manager.ReportWizard
{
    public partial class ReportMDIWizardForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        public ReportMDIWizardForm()
        {
            this.InitializeComponent();
        }

        private void btnPrintAllToPDF_ItemClick(object sender, ItemClickEventArgs e)
        {
            string selectedFolderPath = null;
            // The folder dialog runs on its own single-threaded-apartment thread, which the shell
            // dialog needs; Join blocks the UI thread until the user closes the dialog.
            using (var saveDialog = new FolderBrowserDialog())
            {
                var result = DialogResult.No;
                saveDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                Thread thread = new Thread(new ParameterizedThreadStart(param =>
                {
                    result = saveDialog.ShowDialog();
                }));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                selectedFolderPath = saveDialog.SelectedPath;
                if (result != DialogResult.OK)
                    return;
            }
            // An OK with no folder chosen also ends here.
            if (string.IsNullOrEmpty(selectedFolderPath))
                return;

            // Each export gets a new subfolder named Reports_ plus the current time to the second,
            // so its files sit apart from earlier exports.
            DirectoryInfo directory = Directory.CreateDirectory(Path.Combine(selectedFolderPath, "Reports_" + DateTime.Now.ToString("yyyyMMddhhmmss")));
            using (new WaitCursor())
            {
                foreach (Form mdiChildForm in this.MdiChildren)
                {
                    string fullName = "";
                    if (mdiChildForm is ReportWizardForm)
                    {
                        lock (directory)
                        {
                            fullName = directory.FullName;
                            var tvItem = (mdiChildForm as ReportWizardForm)._SelectTVD?.FirstOrDefault();
                            // Each file is named after the first selected tree item. When there is
                            // no item, or the item has no name, the certificate name from the
                            // wizard header is used instead, and the path goes through
                            // MFile.CreateNewFileName before saving.
                            fullName = Util.MFile.CreateNewFileName(string.IsNullOrEmpty(tvItem?.Name) == false ? Path.Combine(fullName, tvItem.Name + ".pdf") : Path.Combine(directory.FullName, ((ReportWizardForm)mdiChildForm).WizardData.Header.CertificateName + ".pdf"));
                            // SaveToPdf returns true when writing failed, after it has shown its
                            // own error, so the remaining children are not saved and the folder
                            // message is skipped.
                            if ((mdiChildForm as ReportWizardForm).SaveToPdf(fullName, openFile: false))
                                return;
                        }
                    }
                }
            }
            Prompt.ShowMessageBoxInfo(string.Format(ResourceDealer.Properties.Messages.ReportCreatedInFolder, directory));
        }

        private void btnPrintAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            PdfSharp.Pdf.PdfDocument pdf = null;
            PdfSharp.Pdf.PdfDocument pdfTotal = new PdfSharp.Pdf.PdfDocument();
            PdfDocumentProcessor pdfPro = new PdfDocumentProcessor();

            using (new WaitCursor())
            {
                foreach (var form in this.MdiChildren)
                {
                    if (!(form is ReportWizardForm))
                        continue;
                    // Pages can go into pdfTotal only from a document opened for import, so each
                    // child's PDF is saved to memory and read back in Import mode.
                    pdf = (form as ReportWizardForm).createPDFDocument();
                    using (var ms = new MemoryStream())
                    {
                        pdf.Save(ms, false);
                        pdf = PdfReader.Open(ms, PdfDocumentOpenMode.Import);
                    }

                    int pageCount = pdf.PageCount;
                    for (int idx = 0; idx < pageCount; ++idx)
                    {
                        PdfSharp.Pdf.PdfPage newPage = pdf.Pages[idx];
                        pdfTotal.AddPage(newPage);
                    }
                }
            }

            using (PrintDialog dlgPrint = new PrintDialog())
            {
                try
                {
                    using (var ms = new MemoryStream())
                    {
                        pdfTotal.Save(ms, false);
                        // The merged bytes are reloaded into PdfiumViewer, whose print document
                        // does the rendering; the range is preset to every page.
                        PdfiumViewer.PdfDocument doc = PdfiumViewer.PdfDocument.Load(ms);
                        PrintDocument printDoc = doc.CreatePrintDocument(PdfPrintMode.CutMargin);
                        dlgPrint.AllowCurrentPage = true;
                        dlgPrint.AllowSelection = true;
                        dlgPrint.AllowSomePages = true;
                        dlgPrint.ShowHelp = false;
                        dlgPrint.ShowNetwork = true;
                        dlgPrint.Document = printDoc;
                        dlgPrint.Document.PrinterSettings.FromPage = 1;
                        dlgPrint.Document.PrinterSettings.ToPage = doc.PageCount;
                        DialogResult result = dlgPrint.ShowDialog();
                        // Printing happens only on OK and when the chosen start page exists in the
                        // document.
                        if (DialogResult.OK == result && dlgPrint.Document.PrinterSettings.FromPage <= doc.PageCount)
                        {
                            dlgPrint.Document.Print();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures while loading or printing are only logged; the user sees no
                    // message.
                    Util.MLogger.WriteError("Error: " + ex.Message);
                }
            }
        }

        private void xtraTabbedMdiManager1_PageRemoved(object sender, DevExpress.XtraTabbedMdi.MdiTabPageEventArgs e)
        {
            // Pending messages are processed before the container disposes itself; the IsDisposed
            // check keeps it from disposing twice if that processing already closed it.
            if (this.MdiChildren.Length == 0)
            {
                Application.DoEvents();
                if (this.IsDisposed == false)
                    this.Dispose();
            }
        }

        /// <summary>
        /// disable printing in printAll and printAll to PDF ribbon group
        /// </summary>
        internal void DisablePrinting()
        {
            this.btnPrintAll.Enabled = false;
            this.btnPrintAllToPDF.Enabled = false;
        }
    }
}
