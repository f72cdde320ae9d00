/*
 * Builds reports for the user's selected tree items from a report plugin, either from a saved
 * template's wizard data or without one, and then opens them in the report wizard form, writes
 * them as PDF files, or prints them. Each template path follows the same steps. It asks the plugin
 * for fresh wizard data, replaces that data's structure XML with the template tree's XML, stamps
 * the certificate header, merges the result with the template through WizardDataHelper, and wraps
 * it in a ReportInfoHolder. When exactly one item is selected or the plugin is multi-selected, one
 * report covers all items; otherwise one report is built per item while a splash form shows
 * progress. Printing renders each report with PdfSharp, joins the pages into one document, and
 * hands it to PrintDocument, which raises PrintOk or PrintCancel. The static
 * GetSelectedReportsInfo produces the SelectedReportsInfo that the constructor expects, split into
 * selected and licensed items.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraSplashScreen;
using DevExpress.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using Manager.Database;
using Manager.Database.Interfaces;
using Manager.ReportWizard;
using Manager.WindowsComponents;
using Manager.Database.GUIDataHelper;
using Reports;
using Reports.Helper;
using Reports.Interfaces;
using System.Linq;
using Manager.AppUtility;
using WData;
using WData.Exceptions;
using static InterLayer.InterLayer;
using Manager.Util;
using Manager.Database.Reports;
using Manager.IOUtils;
using PdfSharp.Pdf.IO;
using PdfiumViewer;
using System.Windows.Forms;
using PdfSharp.Pdf;
using global::AppUtility.Licenses;

namespace Manager.ReportWizard.HelperClasses
{
    /// <summary>
    /// The capacity of this class is enable generating templates based report.
    /// Report created on the base of previous template slightly more easy and quick than standard report making.
    /// </summary>
    public class ReportFormCreator: IDisposable
    {

        /// <summary>
        /// Templates datasource
        /// </summary>
        public ListTreeViewData DatasourceTV { get; set; } 
        /// <summary>
        /// Report datasource handed unchanged to the plugin's CreateWizardData and to every
        /// ReportInfoHolder, except in the per-item loop of printReportFromTemplate, which passes
        /// null instead.
        /// </summary>
        public RecursiveTreeViewdataCollection DataCollection { get; set; }

        /// <summary>
        /// Read once when the type is initialised and shared by all instances; only its
        /// LicensingDisabled flag is used, inside GetSelectedReportsInfo.
        /// </summary>
        private static DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// Template wizard data
        /// </summary>
        public WData.WizardData WData { get; set; }
        /// <summary>
        /// Plugin that creates wizard data and supplies the certificate name, definition Id,
        /// culture and multi-select flag; the template methods throw FileNotFoundException when it
        /// is null.
        /// </summary>
        public IReportPlugin IReport { get; set; }

        /// <summary>
        /// SelectedItems holds the items matched to the certificate, and LicensedItems holds those
        /// that also passed the license check; the methods below differ in which of the two lists
        /// they read.
        /// </summary>
        public SelectedReportsInfo SelectedReportsInfo { get; set; } = new SelectedReportsInfo();

        /// <summary>
        /// Constructor used in report wizard
        /// </summary>
        /// <param name="_SelectedReportsInfo">Selected report items</param>
        /// <param name="_DatasourceTV">Template datasource</param>
        /// <param name="_DataCollection">Report datasource</param>
        /// <param name="plugin">Selected report plugin</param>
        public ReportFormCreator(
            SelectedReportsInfo _SelectedReportsInfo, 
            ListTreeViewData _DatasourceTV,
            RecursiveTreeViewdataCollection _DataCollection, 
            IReportPlugin plugin,
            WData.WizardData template)
        {
            this.SelectedReportsInfo = _SelectedReportsInfo;
            this.DatasourceTV = _DatasourceTV;
            this.DataCollection = _DataCollection;
            this.IReport = plugin;
            this.WData = template;

            // load language
            var language = InterlayerUtils.GetInterlayerLanguage(plugin.MlReport?.CultureInfo, System.Globalization.CultureInfo.CurrentCulture);
            // The language is taken from the plugin report's culture, or the current culture when
            // the report has none, and is loaded into IntLayer only if it is not loaded yet, so
            // repeated construction does not reload it before it is assigned to the plugin's
            // report.
            if (!IntLayer.IsLanguageLoaded(language))
            {
                IntLayer.LoadLanguage(language);
            }
            IReport.MlReport.Language = language;
        }

        /// <summary>
        /// Opens the report wizard form non-modally with the template merged in and returns as soon
        /// as the form is shown. One selected item uses SelectedItems, a multi-selected plugin uses
        /// LicensedItems for one combined report, and any other case builds one merged report per
        /// selected item.
        /// </summary>
        public void createReportFromTemplate()
        {
            WData.WizardData wizardData = null;
            WData.WizardData mergedWizardData = null;

            // Starts at 1 so that the first progress value is already 1/n and the last one reaches
            // exactly 100 percent.
            int counter = 1;
            try
            {
                // Raised as FileNotFoundException so that the general catch below shows the
                // create-from-template error and logs it.
                if (IReport == null)
                {
                    throw new FileNotFoundException(ResourceDealer.Properties.Messages.ReportPluginNotFound);
                }

                if (SelectedReportsInfo.SelectedItems.Count == 1)
                {
                    wizardData = IReport.CreateWizardData(DataCollection, SelectedReportsInfo.SelectedItems, IReport.CertificateName);

                    //here we will add certificate and measurements info
                    wizardData.StructureXML.RemoveNodes();
                    // The plugin's own structure nodes are removed first, so the structure XML
                    // holds only the template tree's XML and not both.
                    wizardData.StructureXML.Add(DatasourceTV.ToXML());
                    // The header is stamped after the structure is replaced, with the plugin's
                    // certificate name and Id, the current time and the report culture or current
                    // culture, so that the merge receives a complete header.
                    wizardData.Header.CertificateName = IReport.CertificateName;
                    wizardData.Header.CertificateId = IReport.CertificateDefinition.Id;
                    wizardData.Header.CreationDate = DateTime.Now;
                    wizardData.Header.CertificateCulture = IReport.MlReport?.CultureInfo ?? System.Globalization.CultureInfo.CurrentCulture;


                    // The template's wizard data is passed first and the freshly built data
                    // second; the merged result is what the wizard form works on.
                    mergedWizardData = WizardDataHelper.MergeTempalateAndWizardData(this.WData, wizardData);

                    ReportWizardForm reportWizard =
                        new ReportWizardForm(new ReportInfoHolder(SelectedReportsInfo.SelectedItems, DataCollection, DatasourceTV, IReport, mergedWizardData));
                    // Show is non-modal, so the form stays open after this method returns and the
                    // finally block closes the splash form.
                    reportWizard.Show();
                }
                else if (IReport.IsMultiSelectedReport)
                {
                    // Unlike the single-item branch, the multi-selected report is built only from
                    // licensed items.
                    wizardData = IReport.CreateWizardData(DataCollection, SelectedReportsInfo.LicensedItems, IReport.CertificateName);

                    //here we will add certificate and measurements info
                    wizardData.StructureXML.RemoveNodes();
                    wizardData.StructureXML.Add(DatasourceTV.ToXML());
                    wizardData.Header.CertificateName = IReport.CertificateName;
                    wizardData.Header.CertificateId = IReport.CertificateDefinition.Id;
                    wizardData.Header.CreationDate = DateTime.Now;
                    wizardData.Header.CertificateCulture = IReport.MlReport?.CultureInfo ?? System.Globalization.CultureInfo.CurrentCulture;


                    mergedWizardData = WizardDataHelper.MergeTempalateAndWizardData(this.WData, wizardData);


                    ReportWizardForm reportWizard =
                        new ReportWizardForm(new ReportInfoHolder(SelectedReportsInfo.LicensedItems, DataCollection, DatasourceTV, IReport, mergedWizardData));
                    reportWizard.Show();
                }
                else
                {
                    // Progress is reported through the splash form, and ReportUtils.ShowProgress
                    // is switched off while the batch runs and set back to true only after the
                    // form has been shown.
                    SplashScreenManager.ShowForm(null, typeof(global::IndependentControls.WaitProgressForm), true, true, false);
                    ReportUtils.ShowProgress = false;

                    List<ReportInfoHolder> reportInfos = new List<ReportInfoHolder>();
                    foreach (ITreeViewData item in SelectedReportsInfo.SelectedItems)
                    {
                        // The value is a fraction of all selected items; with 4 items the splash
                        // form receives 25, 50, 75 and 100.
                        double progress = counter / (double)SelectedReportsInfo.SelectedItems.Count;
                        SplashScreenManager.Default?.SendCommand(global::IndependentControls.WaitFormCommand.UpdateProgress, (int)(progress * 100));

                        // Wrapping the item in a one-element list makes each generated wizard
                        // data, and so each report, cover a single item.
                        wizardData = IReport.CreateWizardData(DataCollection, new List<ITreeViewData>() { item }, IReport.CertificateName);

                        //here we will add certificate and measurements info
                        wizardData.StructureXML.RemoveNodes();
                        wizardData.StructureXML.Add(DatasourceTV.ToXML());
                        wizardData.Header.CertificateName = IReport.CertificateName;
                        wizardData.Header.CertificateId = IReport.CertificateDefinition.Id;
                        wizardData.Header.CreationDate = DateTime.Now;
                        wizardData.Header.CertificateCulture = IReport.MlReport?.CultureInfo ?? System.Globalization.CultureInfo.CurrentCulture;


                        mergedWizardData = WizardDataHelper.MergeTempalateAndWizardData(this.WData, wizardData);

                        // Each item gets its own ReportInfoHolder with its own merged template,
                        // and all of them are collected for one wizard form.
                        reportInfos.Add(new ReportInfoHolder(new List<ITreeViewData>() { item }, DataCollection, DatasourceTV, IReport, mergedWizardData));
                        counter++;
                    }

                    // A single form receives the whole list, so all per-item reports open
                    // together.
                    ReportWizardForm reportWizard =
                        new ReportWizardForm(reportInfos);
                    reportWizard.Show();
                    ReportUtils.ShowProgress = true;
                }
            }
            catch (WizardDataException exc)
            {
                // A missing structure element gets a specific message naming the structure
                // object's caption and the certificate name; any other wizard-data error gets the
                // generic message. The return still runs the finally block.
                if (exc.wizardDataErrorType == WizardDataErrorType.StructureObjectElementNotFound)
                {
                    Prompt.ShowMessageBoxError(string.Format(ResourceDealer.Properties.Messages.WrongStructureElementInCertificate, 
                        IntLayer.StructureObjects.GetById(exc.StructureObjectId).Caption,
                        exc.WizardData.Header.CertificateName));
                    return;
                }

                Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.ErrorOccured);
            }
            catch (Exception ex)
            {
                Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.CreateFromTemplateError);
                MLogger.WriteError("Error on creating report from template.", ex, true);
            }
            finally
            {
                // Runs on every path, including the branches that never showed a splash form.
                SplashScreenManager.CloseForm(false);
            }
        }


        /// <summary>
        /// Writes the template-merged report as PDF files into selectedPath through
        /// CreateAndSavePDFReport, and reports errors to the user in the same way as
        /// createReportFromTemplate.
        /// </summary>
        public void createPDFFromTemplate(string selectedPath)
        {
            WData.WizardData wizardData = null;
            WData.WizardData mergedWizardData = null;

            try
            {
                if (IReport == null)
                {
                    throw new FileNotFoundException(ResourceDealer.Properties.Messages.ReportPluginNotFound);
                }
                // The wait cursor and the splash form cover the whole generation, and the cursor
                // is restored when the using block ends.
                using (new WaitCursor())
                {
                    SplashScreenManager.ShowForm(null, typeof(global::IndependentControls.WaitProgressForm), true, true, false);

                    // One licensed item or a multi-selected plugin gives one file named after the
                    // first licensed item; with a multi-selected plugin and no licensed items, the
                    // [0] index throws and the general catch reports it.
                    if (SelectedReportsInfo.LicensedItems.Count == 1 || IReport.IsMultiSelectedReport)
                    {
                        wizardData = IReport.CreateWizardData(DataCollection, SelectedReportsInfo.LicensedItems, IReport.CertificateName);

                        //here we will add certificate and measurements info
                        wizardData.StructureXML.RemoveNodes();
                        wizardData.StructureXML.Add(DatasourceTV.ToXML());
                        wizardData.Header.CertificateName = IReport.CertificateName;
                        wizardData.Header.CertificateId = IReport.CertificateDefinition.Id;
                        wizardData.Header.CreationDate = DateTime.Now;
                        wizardData.Header.CertificateCulture = IReport.MlReport?.CultureInfo ?? System.Globalization.CultureInfo.CurrentCulture;


                        mergedWizardData = WizardDataHelper.MergeTempalateAndWizardData(this.WData, wizardData);

                        // The whole licensed list goes into a single report, and the file name
                        // comes from the first licensed item.
                        CreateAndSavePDFReport(selectedPath, SelectedReportsInfo.LicensedItems[0].Name, SelectedReportsInfo.LicensedItems, mergedWizardData);
                    }
                    else
                    {
                        ReportUtils.ShowProgress = false;

                        int i = 1;
                        // Iterates only over licensed items; when there are none, no file is
                        // written and no message is shown.
                        foreach (ITreeViewData item in SelectedReportsInfo.LicensedItems)
                        {
                            double progress = i / (double)SelectedReportsInfo.LicensedItems.Count;
                            SplashScreenManager.Default?.SendCommand(global::IndependentControls.WaitFormCommand.UpdateProgress, (int)(progress * 100));

                            wizardData = IReport.CreateWizardData(DataCollection, new List<ITreeViewData>() { item }, IReport.CertificateName);

                            //here we will add certificate and measurements info
                            wizardData.StructureXML.RemoveNodes();
                            wizardData.StructureXML.Add(DatasourceTV.ToXML());
                            wizardData.Header.CertificateName = IReport.CertificateName;
                            wizardData.Header.CertificateId = IReport.CertificateDefinition.Id;
                            wizardData.Header.CreationDate = DateTime.Now;
                            wizardData.Header.CertificateCulture = IReport.MlReport?.CultureInfo ?? System.Globalization.CultureInfo.CurrentCulture;

                            mergedWizardData = WizardDataHelper.MergeTempalateAndWizardData(this.WData, wizardData);

                            // Every per-item file is requested under the first licensed item's
                            // name, and that name passes through MFile.GetNewFileName inside
                            // CreateAndSavePDFReport.
                            CreateAndSavePDFReport(selectedPath, SelectedReportsInfo.LicensedItems[0].Name, new List<ITreeViewData>() { item }, mergedWizardData);
                            i++;
                        }
                        ReportUtils.ShowProgress = true;
                    }
                }
            }
            catch (WizardDataException exc)
            {
                if (exc.wizardDataErrorType == WizardDataErrorType.StructureObjectElementNotFound)
                {
                    Prompt.ShowMessageBoxError(string.Format(ResourceDealer.Properties.Messages.WrongStructureElementInCertificate,
                        IntLayer.StructureObjects.GetById(exc.StructureObjectId).Caption,
                        exc.WizardData.Header.CertificateName));
                    return;
                }

                Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.ErrorOccured);
            }
            catch (Exception ex)
            {
                Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.CreateFromTemplateError);
                MLogger.WriteError("Error on creating pdf report from template.", ex, true);
            }
            finally
            {
                SplashScreenManager.CloseForm(false);
            }
        }

        /// <summary>
        /// Renders the template-merged reports into one PdfSharp document and opens the print
        /// dialog for it. All documents and wizard data are disposed in the finally block, whatever
        /// the outcome.
        /// </summary>
        public void printReportFromTemplate()
        {
            WData.WizardData wizardData = null;
            WData.WizardData mergedWizardData = null;
            PdfSharp.Pdf.PdfDocument pDF = null;
             
            // Created up front so that the finally block always has a document to dispose; the
            // single-report branch replaces it with the rendered document.
            PdfSharp.Pdf.PdfDocument outputDocument = new PdfSharp.Pdf.PdfDocument();
            try
            {
                if (IReport == null)
                {
                    throw new FileNotFoundException(ResourceDealer.Properties.Messages.ReportPluginNotFound);
                }

                // When there are no licensed items, a warning is shown and the method returns
                // before any splash form or rendering, while the finally block still disposes the
                // empty document.
                if (SelectedReportsInfo.LicensedItems.Count == 0)
                {
                    Prompt.ShowMessageBoxWarning(ResourceDealer.Properties.Messages.NoLicencedDataToPrint);
                    return;
                }

                using (new WaitCursor())
                {
                    SplashScreenManager.ShowForm(null, typeof(global::IndependentControls.WaitProgressForm), true, true, false);
                    ReportUtils.ShowProgress = false;

                    if (SelectedReportsInfo.LicensedItems.Count == 1 || IReport.IsMultiSelectedReport)
                    {
                        wizardData = IReport.CreateWizardData(DataCollection, SelectedReportsInfo.LicensedItems, IReport.CertificateName);

                        //here we will add certificate and measurements info
                        wizardData.StructureXML.RemoveNodes();
                        wizardData.StructureXML.Add(DatasourceTV.ToXML());
                        wizardData.Header.CertificateName = IReport.CertificateName;
                        wizardData.Header.CertificateId = IReport.CertificateDefinition.Id;
                        wizardData.Header.CreationDate = DateTime.Now;
                        wizardData.Header.CertificateCulture = IReport.MlReport?.CultureInfo ?? System.Globalization.CultureInfo.CurrentCulture;


                        mergedWizardData = WizardDataHelper.MergeTempalateAndWizardData(this.WData, wizardData);

                        using (ReportInfoHolder reportInfoHolder = new ReportInfoHolder(SelectedReportsInfo.LicensedItems, DataCollection, DatasourceTV, IReport, mergedWizardData))
                        {
                            using (PdfCreator pdfCreator = new PdfCreator(reportInfoHolder.Pages, reportInfoHolder.Report))
                            {
                                // Rendering goes through PdfCreator from the holder's pages and
                                // report; both are disposed here, and only the resulting PdfSharp
                                // document is kept.
                                outputDocument = pdfCreator.createPDFDocument(true);
                            }
                        }
                    }
                    else
                    {
                         SplashScreenManager.ShowForm(null, typeof(global::IndependentControls.WaitProgressForm), true, true, false);
                        ReportUtils.ShowProgress = false;
                        int i = 1;
                        foreach (ITreeViewData item in SelectedReportsInfo.LicensedItems)
                        {
                            double progress = i / (double)SelectedReportsInfo.LicensedItems.Count;
                            SplashScreenManager.Default?.SendCommand(global::IndependentControls.WaitFormCommand.UpdateProgress, (int)(progress * 100));

                            wizardData = IReport.CreateWizardData(DataCollection, new List<ITreeViewData>() { item }, IReport.CertificateName);

                            //here we will add certificate and measurements info
                            wizardData.StructureXML.RemoveNodes();
                            wizardData.StructureXML.Add(DatasourceTV.ToXML());
                            wizardData.Header.CertificateName = IReport.CertificateName;
                            wizardData.Header.CertificateId = IReport.CertificateDefinition.Id;
                            wizardData.Header.CreationDate = DateTime.Now;
                            wizardData.Header.CertificateCulture = IReport.MlReport?.CultureInfo ?? System.Globalization.CultureInfo.CurrentCulture;
                            mergedWizardData = WizardDataHelper.MergeTempalateAndWizardData(this.WData, wizardData);

                            List<ITreeViewData> itemInList = new List<ITreeViewData>();
                            itemInList.Add(item);
                            // In this branch the holder receives null instead of DataCollection
                            // and relies on the merged wizard data and the tree datasource.
                            using (ReportInfoHolder reportInfoHolder = new ReportInfoHolder(itemInList, null, DatasourceTV, IReport, mergedWizardData))
                            {
                                using (PdfCreator pdfCreator = new PdfCreator(reportInfoHolder.Pages, reportInfoHolder.Report))
                                {
                                    pDF = pdfCreator.createPDFDocument(true);
                                }

                                // The rendered document is saved to memory and reopened in Import
                                // mode, because PdfSharp only copies pages into another document
                                // from a document opened that way.
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    pDF.Save(stream, false);
                                    pDF = PdfReader.Open(stream, PdfDocumentOpenMode.Import);
                                }
                                // Iterate pages
                                int count = pDF.PageCount;
                                // The pages are appended in item order, so the printed output
                                // follows the order of LicensedItems.
                                for (int idx = 0; idx < count; idx++)
                                {
                                    // Get one page from the source
                                    PdfPage page = pDF.Pages[idx];
                                    // Add it to the output document
                                    outputDocument.AddPage(page);
                                }
                            }
                            i++;
                        }
                        ReportUtils.ShowProgress = true;
                    }
                }

                // Called after the using block has ended, so the wait cursor is already restored
                // when the print dialog appears.
                this.PrintDocument(outputDocument);
            }
            catch (WizardDataException exc)
            {
                if (exc.wizardDataErrorType == WizardDataErrorType.StructureObjectElementNotFound)
                {
                    Prompt.ShowMessageBoxError(string.Format(ResourceDealer.Properties.Messages.WrongStructureElementInCertificate,
                        IntLayer.StructureObjects.GetById(exc.StructureObjectId).Caption,
                        exc.WizardData.Header.CertificateName));
                    return;
                }

                Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.ErrorOccured);
            }
            catch (Exception ex)
            {
                Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.CreateFromTemplateError);
                MLogger.WriteError("Error on printing report from template.", ex, true);
            }
            finally
            {
                // The splash form is closed first and every PDF and wizard-data object is disposed
                // next, on success, on an early return and on error alike.
                SplashScreenManager.CloseForm(false);
                outputDocument?.Dispose();
                pDF?.Dispose();
                mergedWizardData?.Dispose();
                // Only the last wizardData and mergedWizardData are still referenced here; earlier
                // loop iterations reassigned these variables.
                wizardData?.Dispose();
            }
        }

        /// <summary>
        /// Builds the report wizard form without a template and returns it unshown; the caller
        /// decides how to display it. Errors are logged and rethrown, and the splash form is closed
        /// in every case.
        /// </summary>
        internal ReportWizardForm CreateReport()
        {
            ReportWizardForm reportWizard = null;
            try
            {
                using (new WaitCursor())
                {
                    // A multi-selected plugin and a single selected item both produce one holder
                    // over SelectedItems; any other selection count falls through to the per-item
                    // branch.
                    if (this.IReport.IsMultiSelectedReport)
                    {
                        reportWizard = new ReportWizardForm(new ReportInfoHolder(SelectedReportsInfo.SelectedItems, DataCollection, DatasourceTV, IReport));
                    }
                    else if (this.SelectedReportsInfo.SelectedItems.Count == 1)
                    {
                        reportWizard = new ReportWizardForm(new ReportInfoHolder(SelectedReportsInfo.SelectedItems, DataCollection, DatasourceTV, IReport));
                    }
                    else
                    {
                        SplashScreenManager.ShowForm(null, typeof(global::IndependentControls.WaitProgressForm), true, true, false);
                        ReportUtils.ShowProgress = false;
                        int i = 1;
                        List<ReportInfoHolder> reportInfos = new List<ReportInfoHolder>();
                        // One holder per selected item, with progress at i/n; for example, 5 items
                        // give 20, 40, 60, 80 and 100.
                        foreach (ITreeViewData item in SelectedReportsInfo.SelectedItems)
                        {
                            double progress = i / (double)SelectedReportsInfo.SelectedItems.Count;
                            SplashScreenManager.Default?.SendCommand(global::IndependentControls.WaitFormCommand.UpdateProgress, (int)(progress * 100));

                            reportInfos.Add(new ReportInfoHolder(new List<ITreeViewData>() { item }, DataCollection, DatasourceTV, IReport));
                            i++;
                        }
                        reportWizard = new ReportWizardForm(reportInfos);
                    }
                    // Set back to true on every branch before the form is returned.
                    ReportUtils.ShowProgress = true;
                    // ResumeLayout is called on the new form before it is returned, and only when
                    // no exception has occurred.
                    reportWizard.ResumeLayout();
                    return reportWizard;
                }
            }
            catch (Exception ex)
            {
                MLogger.Logger.Error(ex, "Create Report error");
                throw;
            }
            finally
            {
                SplashScreenManager.CloseForm(false);
            }

        }

        /// <summary>
        /// Prints the reports without a template. One selected item or a multi-selected plugin
        /// gives one rendered document; otherwise each licensed item is rendered separately and its
        /// pages are appended to pDF. Errors show the report-creating message and are logged rather
        /// than rethrown.
        /// </summary>
        internal void PrintReport()
        {
            try
            {
				PdfSharp.Pdf.PdfDocument outputDocument = null;
                // Starts as an empty document that collects pages in the per-item branch; the
                // single-report branch replaces it completely.
                PdfSharp.Pdf.PdfDocument pDF = new PdfSharp.Pdf.PdfDocument();
                using (new WaitCursor())
                {
                    if (SelectedReportsInfo.SelectedItems.Count == 1 || IReport.IsMultiSelectedReport)
                    {
                        using (ReportInfoHolder reportInfoHolder = new ReportInfoHolder(SelectedReportsInfo.SelectedItems, DataCollection, DatasourceTV, IReport))
                        {
                            using (PdfCreator pdfCreator = new PdfCreator(reportInfoHolder.Pages, reportInfoHolder.Report))
                            {
                                pDF = pdfCreator.createPDFDocument(true);
                            }
                        }
                    }
                    else
                    {
                        int i = 1;
                        foreach (ITreeViewData item in SelectedReportsInfo.LicensedItems)
                        {
                            // The count of licensed items is divided by the count of selected
                            // items, so with 3 licensed out of 4 selected the progress goes 25, 50
                            // and 75.
                            double progress = i / (double)SelectedReportsInfo.SelectedItems.Count;
                            SplashScreenManager.Default?.SendCommand(global::IndependentControls.WaitFormCommand.UpdateProgress, (int)(progress * 100));
                            List<ITreeViewData> itemInList = new List<ITreeViewData>();
                            itemInList.Add(item);
                            using (ReportInfoHolder reportInfoHolder = new ReportInfoHolder(itemInList, DataCollection, DatasourceTV, IReport))
                            {
                                SplashScreenManager.Default?.SendCommand(global::IndependentControls.WaitFormCommand.UpdateProgress, (int)(progress * 100));
                                SplashScreenManager.Default?.SendCommand(global::IndependentControls.WaitFormCommand.UpdateProgress, (int)(progress * 100));
                                using (PdfCreator pdfCreator = new PdfCreator(reportInfoHolder.Pages, reportInfoHolder.Report))
                                {
                                    outputDocument = pdfCreator.createPDFDocument(true);
                                }
                            }

                            // Each item's document is reopened in Import mode so that its pages
                            // can be added to pDF, following the PdfSharp rule for copying pages.
                            using (MemoryStream stream = new MemoryStream())
                            {
                                outputDocument.Save(stream, false);
                                outputDocument = PdfReader.Open(stream, PdfDocumentOpenMode.Import);
                            }
                            // Iterate pages
                            int count = outputDocument.PageCount;
                            for (int idx = 0; idx < count; idx++)
                            {
                                // Get one page from the source
                                PdfPage page = outputDocument.Pages[idx];
                                // Add it to the output document
                                pDF.AddPage(page);
                            }
                            i++;
                        }
                        ReportUtils.ShowProgress = true;
                    }
                }
                // Both documents are disposed after the print dialog has closed, because
                // PrintDocument only returns when the dialog is done.
                this.PrintDocument(pDF);

                pDF?.Dispose();
                outputDocument?.Dispose();
            }
            catch (Exception exc)
            {
                Prompt.ShowMessageBoxError(ResourceDealer.Properties.ErrorMessages.ReportCreatingError);
                MLogger.WriteError("PrintReport", exc, true);
            }
            finally
            {
                SplashScreenManager.CloseForm(false);
            }
        }

        /// <summary>
        /// Raised after the user confirms the print dialog and before anything is sent to the
        /// printer, including when the chosen range is then not printed.
        /// </summary>
        public event EventHandler PrintOk;

        /// <summary>
        /// Converts the PdfSharp document into a PdfiumViewer document through a memory stream,
        /// shows the print dialog with the full page range preselected, and prints after
        /// confirmation. Failures are only logged and never shown, so the callers continue to their
        /// own cleanup.
        /// </summary>
        private void PrintDocument(PdfSharp.Pdf.PdfDocument outputDocument)
        {
            PdfiumViewer.PdfDocument document;
            PrintDialog printDialog = new PrintDialog();
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    outputDocument.Save(stream, false);
                    // The PdfiumViewer document is used only inside this using block, while the
                    // stream it was loaded from is still open.
                    document = PdfiumViewer.PdfDocument.Load(stream);

                    // printing
                    PrintDocument printDoc = document.CreatePrintDocument(PdfPrintMode.ShrinkToMargin);

                    printDialog.AllowCurrentPage = true;
                    printDialog.AllowSelection = true;
                    printDialog.AllowSomePages = true;
                    printDialog.ShowHelp = false;
                    printDialog.ShowNetwork = true;

                    printDialog.Document = printDoc;
                    printDialog.Document.PrinterSettings.FromPage = 1;
                    // The range is preset to the whole document; for example, a 5-page document
                    // shows from page 1 to page 5.
                    printDialog.Document.PrinterSettings.ToPage = document.PageCount;
                    DialogResult result = printDialog.ShowDialog();

                    if (DialogResult.OK == result)
                    {
                        PrintOk?.Invoke(this, EventArgs.Empty);

                        // Printing is skipped when the start page lies beyond the document, for
                        // example from page 7 in a 5-page document, even though PrintOk has
                        // already been raised.
                        if (printDialog.Document.PrinterSettings.FromPage <= document.PageCount)
                        {
                            printDialog.Document.Print();
                        }
                    }
                    else { PrintCancel?.Invoke(this, EventArgs.Empty); }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception message; the dialog is still disposed in the finally block.
                MLogger.WriteError($"Error: {ex.Message}", true);
            }
            finally
            {
                printDialog?.Dispose();
            }
        }

        /// <summary>
        /// Raised for any dialog result other than OK, such as when the dialog is closed without
        /// printing.
        /// </summary>
        public event EventHandler PrintCancel;

        /// <summary>
        /// Writes the reports without a template as PDF files into selectedPath, passing null
        /// wizard data to CreateAndSavePDFReport. Unlike the template methods, exceptions are
        /// logged and rethrown to the caller after the splash form is closed.
        /// </summary>
        internal void PrintReportToPDF(string selectedPath)
        {
            try
            {
                using (new WaitCursor())
                {
                    SplashScreenManager.ShowForm(null,typeof(global::IndependentControls.WaitProgressForm), true, true, false);

                    if (SelectedReportsInfo.SelectedItems.Count == 1 || IReport.IsMultiSelectedReport)
                    {
						// One file covers all selected items and is named after the first selected
						// item.
						CreateAndSavePDFReport(selectedPath, this.SelectedReportsInfo.SelectedItems[0].Name, this.SelectedReportsInfo.SelectedItems, null);
					}
                    else
                    {
                        ReportUtils.ShowProgress = false;
                        int i = 1;
                        // One file per licensed item, named after that item.
                        foreach (ITreeViewData item in SelectedReportsInfo.LicensedItems)
                        {
                            // Because of the post-increment, i is read before it is raised, so the
                            // first progress value is 1/n; the denominator is the count of
                            // selected items, not of licensed items.
                            double progress = i++ / (double)SelectedReportsInfo.SelectedItems.Count;
                            SplashScreenManager.Default?.SendCommand(global::IndependentControls.WaitFormCommand.ChangeDescriptionWName, (int)(progress * 100));

                            CreateAndSavePDFReport(selectedPath, item.Name, new List<ITreeViewData>() { item }, null);

                            // Set back to true inside the loop, after each file is written.
                            ReportUtils.ShowProgress = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("PrintReportToPDF", ex, true);
                throw;
            }
            finally
            {
                SplashScreenManager.CloseForm(false);
            }
        }

        /// <summary>
        /// Writes one report to a PDF file. The item name is cleaned for the file system, given the
        /// .pdf extension, combined with selectedPath and passed through MFile.GetNewFileName. The
        /// report is rendered to a temporary file, which PDFUtils.MinimizePdfFileSize writes to the
        /// final name, and the temporary file is deleted afterwards. wizData is null when no
        /// template is used.
        /// </summary>
        private void CreateAndSavePDFReport(string selectedPath, string filename, List<ITreeViewData> items, WData.WizardData wizData)
        {
            string fileName = MFile.GetNewFileName(System.IO.Path.Combine(selectedPath, MString.PrepareForFileSystemRemoveSpecialCharacters(filename) + ".pdf"));
            // Directory.CreateDirectory does nothing when the folder already exists, so the call
            // is safe to repeat for every file.
            Directory.CreateDirectory(new FileInfo(fileName).DirectoryName);

            using (ReportInfoHolder reportInfoHolder = new ReportInfoHolder(items, DataCollection, DatasourceTV, IReport, wizData))
            {
                // Path.GetTempFileName returns a full path and creates an empty file there; since
                // that path is rooted, Combine returns it unchanged.
                string tempFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetTempFileName());
                using (PdfCreator pdfCreator = new PdfCreator(reportInfoHolder.Pages, reportInfoHolder.Report))
                {
                    using (PdfSharp.Pdf.PdfDocument pDF = pdfCreator.createPDFDocument(true))
                    {
                        // The PDF is saved and closed before the file-size step so that the
                        // temporary file is complete when it is read.
                        pDF.Save(tempFilePath);
                        pDF.Close();
                    }
                }

                PDFUtils.MinimizePdfFileSize(tempFilePath, fileName);
                File.Delete(tempFilePath);
            }
        }

        /// <summary>
        /// Builds the selected and licensed item lists for a plugin. A multi-selected plugin
        /// searches every collection for matching structure objects, while any other plugin takes
        /// the first entry of each collection as its report item. An item is licensed when
        /// licensing is disabled or when its instrument serial and profile pairs pass the license
        /// check for the certificate Id and culture.
        /// </summary>
        public static SelectedReportsInfo GetSelectedReportsInfo(IReportPlugin ireport, List<RecursiveTreeViewdataCollection> recursiveList)
        {
            SOReportsCorrelation cor = new SOReportsCorrelation();
            SelectedReportsInfo selectedReportsInfo = new SelectedReportsInfo();
            LicenseTable licenseTable = null;
            if (ireport is IMultiSelectedReport)
            {
                // An entry qualifies when it is a structure object, its ObjectID is one of the
                // plugin's ObjectIds, and the correlation table lists the plugin's certificate
                // definition Id for that ObjectID.
                foreach (RecursiveTreeViewData item in recursiveList.SelectMany(y => y.List).Where(x => x.iTVD is TVDStructureObject && ((IMultiSelectedReport)ireport).ObjectIds.Contains(x.iTVD.ObjectID) && cor.Correlation[x.iTVD.ObjectID].Contains(ireport.CertificateDefinition.Id)))
                {
                    selectedReportsInfo.SelectedItems.Add(item.iTVD);
                    // Collects all descendants, not only direct children, that are measurement
                    // types with instrument info, and reduces them to distinct (Serial,
                    // ProfilCode) pairs taken from each one's first instrument entry.
                    var serialProfilPairs = item.Children.Flatten(x => x.Children).Where(x => x.iTVD.IsMeasurementType && x.iTVD.GetInstrumentInfo().Count != 0).Select(y => (y.iTVD.GetInstrumentInfo().GetFirst()?.Serial, y.iTVD.GetInstrumentInfo().GetFirst()?.ProfilCode)).Distinct().ToList();
                    global::AppUtility.Licenses.LicenseTable licTable = new global::AppUtility.Licenses.LicenseTable(serialProfilPairs, global::AppUtility.Licenses.FeatureName.Reporting);
                    if (DealerSpecificProperties.LicensingDisabled)
                    {
                        selectedReportsInfo.LicensedItems.Add(item.iTVD);
                    }
                    else if (licTable != null)
                    {
                        // The culture comes from the plugin's report, falling back to the current
                        // culture; only items that pass this check are added to LicensedItems.
                        if (licTable.PreveriNaborDovoljenjZaReport(ireport.CertificateDefinition.Id, ireport?.MlReport?.CultureInfo ?? System.Globalization.CultureInfo.CurrentCulture ?? ireport.CertificateCulture))
                        {
                            selectedReportsInfo.LicensedItems.Add(item.iTVD);
                        }
                    }
                    // The pairs are recorded for every matched item, whether or not it passed the
                    // license check.
                    selectedReportsInfo.Serials.AddRange(serialProfilPairs);
                }
            }
            else
            {
                foreach (RecursiveTreeViewdataCollection rtvdc in recursiveList)
                {
                    // Unlike the multi-select branch, only the collection's own List entries are
                    // checked for measurement instruments, without flattening their children.
                    licenseTable = new global::AppUtility.Licenses.LicenseTable(rtvdc.List.Where(x => x.iTVD.IsMeasurementType).Where(x => x.iTVD.GetInstrumentInfo().Count != 0).Select(y => (y.iTVD.GetInstrumentInfo().GetFirst()?.Serial, y.iTVD.GetInstrumentInfo().GetFirst()?.ProfilCode)).Distinct().ToList(), global::AppUtility.Licenses.FeatureName.Reporting);
                    // The first entry of each collection is treated as the report item and is
                    // added to SelectedItems only when the correlation table links it to the
                    // certificate.
                    var item = rtvdc.List[0].iTVD;
                    if (cor.Correlation[item.ObjectID].Contains(ireport.CertificateDefinition.Id))
                    {
                        selectedReportsInfo.SelectedItems.Add(item);
                    }
                    if (DealerSpecificProperties.LicensingDisabled)
                    {
                        // LicensedItems is made the same list object as SelectedItems, so every
                        // item added to SelectedItems later also appears in LicensedItems.
                        selectedReportsInfo.LicensedItems = selectedReportsInfo.SelectedItems;
                    }
                    else if (licenseTable != null)
                    {
                        // Here the culture falls back to the plugin's CertificateCulture instead
                        // of the current culture. This check does not depend on the correlation
                        // check above, so an item can end up licensed without being selected.
                        if (licenseTable.PreveriNaborDovoljenjZaReport(ireport.CertificateDefinition.Id, ireport.MlReport?.CultureInfo ?? ireport.CertificateCulture))
                        {
                            selectedReportsInfo.LicensedItems.Add(item);
                        }
                    }
                }
            }
            return selectedReportsInfo;
        }
        #region meory management
        /// <summary>
        /// Set on the first Dispose call so that repeated calls do nothing more; the class releases
        /// no resources of its own, and subclasses can override Dispose(bool) to add cleanup.
        /// </summary>
        private bool disposedValue;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        /// <summary>
        /// Calls Dispose(bool) with true to mark an explicit dispose.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }
        #endregion
    }
}
