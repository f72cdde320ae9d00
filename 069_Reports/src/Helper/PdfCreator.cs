/*
 * Builds a PdfSharp document from report pages in two passes over a shared PdfdocumentInfo. The
 * first pass creates each visible page's CertificatePage type from its ReportPageInfo. It lets
 * that page render itself into the shared info, then disposes it. The second pass runs once every
 * page exists and the total count is known. It reopens each PDF page in append mode, recreates its
 * CertificatePage and draws page-number fields onto the page. SaveToPDF drives this into a
 * temporary file, then hands it to PDFUtils.MinimizePdfFileSize for the final path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ComponentModel;

using DevExpress.Spreadsheet;

using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Drawing.Layout;
using SdLib = System.Drawing;
using SdrLib = System.Drawing.Rectangle;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors;

using Reports;
using InterLayer.BaseClasses;
using InterLayer.Wizard.WizardParameters;
using PdfSharp.Pdf.Advanced;
using System.Windows.Forms;
using static Manager.AppUtility.ApplicationSettings;
using DevExpress.Office.History;
using DevExpress.XtraPrinting.Drawing;
using PdfSharp.Pdf.Security;
using IndependentControls;
using ResourceDealer;
using Reports.Interfaces;
using Manager.IOUtils;
using Resources = ResourceDealer.Properties.Resources;
using Manager.Util;
using System.Runtime.CompilerServices;

namespace Reports.Helper
{
    public class PdfCreator: IDisposable
    {
        private string watermark = Resources.Watermark;
        /// <summary>
        /// Static initializers run in textual order, so the font resolver is registered before the
        /// static XFont below is constructed.
        /// </summary>
        private static readonly bool fontResolverRegistered = PdfFontResolver.Register();
        private static XPdfFontOptions options = new PdfSharp.Drawing.XPdfFontOptions(PdfFontEncoding.Unicode, PdfFontEmbedding.Default);
        private static XFont watermarkfont = new XFont("Helvetica", 100, XFontStyleEx.Regular, options);

        private BindingList<ReportPageInfo> pagesToPrint;
        private IReportPlugin iReport;

        public PdfCreator(BindingList<ReportPageInfo> pages, IReportPlugin _ireport)
        {
            pagesToPrint = pages;
            iReport = _ireport;
        }

        public PdfSharp.Pdf.PdfDocument createPDFDocument(bool showProgress)
        {
            try
            {
                if (showProgress)
                {
                    SplashScreenManager.ShowForm(null, typeof(WaitProgressForm), true, true, false);
                }

                int i = 0;
                PdfdocumentInfo info = new PdfdocumentInfo(new PdfDocument());
                // Only pages with PageVisible set are rendered; hidden pages produce no PDF page.
                foreach (ReportPageInfo item in pagesToPrint.Where(x => x.PageVisible))
                {
                    if (showProgress)
                    {
                        // Progress is the loop index over the count of all pages, hidden ones
                        // included; the third visible page (i = 2) of 10 pages reports 20.
                        double d1 = ((double)i++ / (double)pagesToPrint.Count);
                        SplashScreenManager.Default?.SendCommand(WaitFormCommand.SetProgressPosition, (int)(d1 * 100));
                    }

                    // Each page type must have a public constructor taking a ReportPageInfo, or
                    // Activator.CreateInstance throws and the exception is rethrown below.
                    CertificatePage Page = (CertificatePage)Activator.CreateInstance(item.CertificatePageType, new object[] { item });
                    Page.InitializePdfPage(info);
                    ReportUtils.DisposePage(Page);
                    Page.Dispose();
                }

                // Runs after every page is added, so "TotalPages" fields see the final page count.
                DrawWatermark(info);

                return info.Document;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                // The wait form is closed in every outcome, including when it was never shown.
                SplashScreenManager.CloseForm(false);

                // Forces a collection, runs pending finalizers, then collects again so objects
                // released by those finalizers are reclaimed too.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();


            }
        }

        private void DrawWatermark(PdfdocumentInfo info)
        {
            try
            {
                foreach (PdfPageInfo pageInfo in info.Pages)
                {
                    // An empty watermark text is replaced once and stays replaced for later pages
                    // and later calls on this instance.
                    if (string.IsNullOrEmpty(watermark)) watermark = "DEMO REPORT";

                    // Append mode draws on top of the content the first pass already placed on the
                    // page.
                    using (XGraphics gfx = XGraphics.FromPdfPage(pageInfo.PdfPage, XGraphicsPdfPageOptions.Append))
                    {
                        // A fresh page instance is created because the first-pass instances were
                        // already disposed; only its controls are used here.
                        CertificatePage Page = (CertificatePage)Activator.CreateInstance(pageInfo.ReportInfo.CertificatePageType, new object[] { pageInfo.ReportInfo });
                        DrawSelfCalculatedFields(gfx, Page, pageInfo, info);

                        ReportUtils.DisposePage(Page);
                        Page.Dispose();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private void DrawSelfCalculatedFields(XGraphics gfx, CertificatePage certificatePage, PdfPageInfo pageInfo, PdfdocumentInfo pdfDocInfo)
        {
            // When the page-numbering setting is off, no fields are drawn at all.
            if (!ApplicationSettingsPOCO.CreateReportsNubersOfPages)
                return;

            string text = "";
            // Only wizard parameters whose ValueDataType.Id equals 24 are considered.
            var pageTagCollection = certificatePage.ReportPageInfo.IReport.CertificateDefinition.WizardParameters.Where(x => x.ValueDataType.Id == 24);
            XFont font = null;

            foreach (WizardParameter wPar in pageTagCollection)
            {
                foreach (DevExpress.XtraEditors.ComboBoxEdit control in certificatePage.Controls.OfType<DevExpress.XtraEditors.ComboBoxEdit>())
                {
                    if (control.Tag != null)
                    {
                        // A combo box is matched to a parameter when its Tag text equals the
                        // parameter id and the parameter has at least one value.
                        if (wPar.Id.ToString().Equals(control.Tag.ToString())
                            && wPar.Values.Count != 0)
                        {
                            text = "";

                            // The first value's Name selects the text; any other name leaves the
                            // text empty, and an empty string is still drawn.
                            switch (wPar.Values[0].Name)
                            {
                                case "PageNumber":
                                    text = pageInfo.PageIndex.ToString();
                                    break;
                                case "TotalPages":
                                    text = pdfDocInfo.Pages.Count().ToString();
                                    break;
                                case "Page_TotalPages":
                                    text = pageInfo.PageIndex.ToString() + "/" + pdfDocInfo.Pages.Count().ToString();
                                    break;

                            }

                            // The starting font takes the control's font size; MFont.ScaleFont
                            // then gets the control's width converted by CorrX along with the
                            // text.
                            font = new XFont("Helvetica", control.Font.Size, XFontStyleEx.Regular, options);

                            var newFont = MFont.ScaleFont(control.Bounds.Width * pdfDocInfo.PrintSettings.CorrX,
                                                        gfx, font, text, ' ', 5.9f);

                            // Control coordinates are mapped to PDF units by CorrX and CorrY: Left
                            // 100, Margin.Left 3, CorrX 0.75 gives x = 77.25. The width subtracts
                            // only the right margin.
                            var tf = new XTextFormatter(gfx)
                            {
                                LayoutRectangle = new XRect((control.Bounds.Left + control.Margin.Left) * pdfDocInfo.PrintSettings.CorrX,
                                                            (control.Bounds.Top + control.Margin.Top) * pdfDocInfo.PrintSettings.CorrY,
                                                            (control.Bounds.Width - control.Margin.Right) * pdfDocInfo.PrintSettings.CorrX,
                                                            control.Bounds.Height * pdfDocInfo.PrintSettings.CorrY),
                                Alignment = MXParagraphAlignment.ConvertToXParagraphAlignment(control.Properties.Appearance.HAlignment)
                            };

                            tf.DrawString(
                                       text,
                                       newFont,
                                       XBrushes.Black,
                                       new XRect((control.Bounds.Left + control.Margin.Left) * pdfDocInfo.PrintSettings.CorrX,
                                                 (control.Bounds.Top + control.Margin.Top) * pdfDocInfo.PrintSettings.CorrY,
                                                    (control.Bounds.Width - control.Margin.Right) * pdfDocInfo.PrintSettings.CorrX,
                                                      control.Bounds.Height * pdfDocInfo.PrintSettings.CorrY));
                        }
                    }
                }
            }
        }

        public static void SaveToPDF(string selectedPath, ReportInfoHolder _reportInfoHolder)
        {
            // GetTempFileName already returns a full path, so Path.Combine yields that path
            // unchanged.
            string tempPath = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            using (PdfCreator pdfCreator = new PdfCreator(_reportInfoHolder.Pages, _reportInfoHolder.Report))
            {
                using (PdfDocument pdfToSave = pdfCreator.createPDFDocument(true))
                {
                    pdfToSave.Save(tempPath);
                    pdfToSave.Close();
                }
            }
            // The output file is named after WizardName inside selectedPath; the temporary PDF is
            // removed only after minimizing returns.
            PDFUtils.MinimizePdfFileSize(tempPath, Path.Combine(selectedPath, _reportInfoHolder.WizardName));
            File.Delete(tempPath); // delete temporary file
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Disposal only records that it happened; the instance holds no resources of its own to
        /// release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
