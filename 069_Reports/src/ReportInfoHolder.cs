/*
 * Gathers what one report run needs (licensed items, data trees, the report plugin and wizard
 * data) and builds its ordered page list and instrument serial list. Each constructor stores its
 * inputs and then calls SetReportPageInfoList. That method creates and fills new wizard data
 * through the plugin when none was passed in. For non-template holders it collects serial and
 * profile-code pairs from the datasource tree. It then asks the plugin for the pages of each
 * wizard structure object, numbering them from 1 and hiding those listed in the hide-page setting.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraRichEdit.Export.OpenXml;
using DevExpress.XtraRichEdit.Layout.History;
using DevExpress.XtraTreeList.Filtering.Nodes;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using Manager.Util.Exceptions;
using NLog;
using Reports.Helper;
using Reports.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Reports
{
    public class ReportInfoHolder : IDisposable
    {
        private bool disposedValue;

        public IEnumerable<ITreeViewData> LicensedItems { get; set; }
        public SelectedReportsInfo SelectedReportsInfo { get; set; }
        public RecursiveTreeViewdataCollection DataCollection { get; set; }
        public ListTreeViewData DatasourceTV { get; set; }
        public IReportPlugin Report { get; set; }
        public WData.WizardData WizardData { get; set; }
        public int WizardId { get; set; }
        public BindingList<ReportPageInfo> Pages { get; set; }
        public List<(string serial, string profilecode)> Serials { get; set; }
        /// <summary>
        /// Falls back in order: the wizard file name with "reports/" removed ("reports/Cal.xml"
        /// gives "Cal.xml"), then the first licensed item's name, then the first datasource item's
        /// name, else null.
        /// </summary>
        public string WizardName => WizardData?.FileName?.Replace("reports/", "") ?? LicensedItems?.FirstOrDefault()?.Name ?? DatasourceTV?.FirstOrDefault()?.Name;
        /// <summary>
        /// Only the template constructor sets this; the other two leave it false.
        /// </summary>
        public bool IsTemplate { get; private set; }

        public ReportInfoHolder(IEnumerable<ITreeViewData> licensedItems, RecursiveTreeViewdataCollection dataCollection, ListTreeViewData datasourceTV, IReportPlugin report)
        {
            this.LicensedItems = licensedItems;
            this.DataCollection = dataCollection;
            this.DatasourceTV = datasourceTV;
            this.Report = report;
            SetReportPageInfoList();
        }

        public ReportInfoHolder(IEnumerable<ITreeViewData> licensedItems, RecursiveTreeViewdataCollection dataCollection, ListTreeViewData datasourceTV, IReportPlugin report, WData.WizardData _wizardData)
        {
            this.LicensedItems = licensedItems;
            this.DataCollection = dataCollection;
            this.DatasourceTV = datasourceTV;
            this.Report = report;
            this.WizardData = _wizardData;
            SetReportPageInfoList();
        }

        /// <summary>
        /// The tree properties stay null here, and IsTemplate is what makes page building skip the
        /// steps that need the datasource tree.
        /// </summary>
        public ReportInfoHolder(WData.WizardData _wizardData, IReportPlugin _ireport, bool _isTemplate)
        {
            this.WizardData = _wizardData;
            this.IsTemplate = _isTemplate;
            this.Report = _ireport;
            SetReportPageInfoList();
        }

        private void SetReportPageInfoList()
        {
            // Both lists are created anew, so they hold only what this build adds.
            Pages = new BindingList<ReportPageInfo>();
            this.Serials = new List<(string serial, string profilecode)>();
            if (this.WizardData == null)
            {
                // New wizard data comes from the plugin; if it has no structure objects,
                // WizardData is cleared before the exception so the holder never keeps empty data.
                this.WizardData = Report.CreateWizardData(DataCollection, LicensedItems, Report.CertificateName);
                if (WizardData.WizardStructureObjectList.Count == 0)
                {
                    WizardData = null;
                    throw new MessageBoxException(ResourceDealer.Properties.Messages.NoNeededData);
                }

                // Whatever structure XML the plugin produced is replaced by the XML of the current
                // datasource tree.
                this.WizardData.StructureXML.RemoveNodes();
                this.WizardData.StructureXML.Add(DatasourceTV.ToXML());
                WizardData.Header.CertificateName = this.Report.CertificateName;
                WizardData.Header.CertificateId = this.Report.CertificateDefinition.Id;
                WizardData.Header.CreationDate = DateTime.Now;
                // The culture of MlReport is used when it exists, otherwise the plugin's
                // CertificateCulture.
                WizardData.Header.CertificateCulture = Report.MlReport?.CultureInfo ?? Report.CertificateCulture;
                WizardData.Modified = true;
                // Every global wizard parameter gets an entry with an empty value.
                foreach (var param in this.Report.CertificateDefinition.WizardParameters.Where(p => p.IsGlobal))
                {
                    this.WizardData.GlobalParameterList.Add(new WData.StoredData(param.Id, ""));
                }
            }

            if (this.WizardData != null)
            {
                // This check matters for wizard data passed in by a caller; freshly created data
                // has already passed the same test.
                if (WizardData.WizardStructureObjectList.Count == 0)
                {
                    throw new WData.Exceptions.WizardDataException(ResourceDealer.Properties.Messages.NoNeededData);
                }
                try
                {
                    RecursiveTreeViewdataCollection reportDatasourcesRecursive = null;
                    // Template holders have no datasource tree, so the recursive form is built
                    // only otherwise and creators are looked up only then.
                    if (!IsTemplate)
                    {
                        reportDatasourcesRecursive = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(this.DatasourceTV, false);
                    }

                    string index = WizardData.WizardStructureObjectList[0].MainWizardStructureObjectId;

                    foreach (var creatorId in WizardData.Header.CertificateCreatorId)
                    {
                        if (!IsTemplate)
                        {
                            var creator = reportDatasourcesRecursive.FindById(creatorId);
                            if (creator != null)
                            {
                                // Adds the first instrument's serial and profile code for every
                                // measurement-type descendant of the creator; Distinct works per
                                // creator, so a pair found under two creators is added twice.
                                Serials.AddRange(creator.GetAllitvdDescendants().Where(x => x.IsMeasurementType).Select(y => (y.GetInstrumentInfo().GetFirst()?.Serial, y.GetInstrumentInfo().GetFirst()?.ProfilCode)).Distinct());
                            }
                        }
                    }
                    // Numbers run across all wizard objects: two objects yielding 2 and 3 pages
                    // give indexes 1–2 and 3–5.
                    var pageCount = 1;
                    foreach (WData.Interfaces.IWizardObject wizardObject in WizardData.WizardStructureObjectList)
                    {

                        // The setting values are page numbers as text; the query is deferred and
                        // re-evaluated for each page.
                        var hidePageSetting = wizardObject.WizardData.WizardGuiSettings.Where(x => x.SettingsParameterName == Manager.Util.GeneralConstats.HidePageSetting).Select(y => y.Value);
                        foreach (ReportPageInfo info in Report.GetWizardPageAndData(wizardObject, this))
                        {
                            info.PageIndex = pageCount++;
                            // A setting value "3" hides the page whose index is 3.
                            info.PageVisible = !hidePageSetting.Any(x => x == info.PageIndex.ToString());

                            this.Pages.Add(info);
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw ex;
                }


            }
        }

        /// <summary>
        /// Only records that disposal happened; no resources are released.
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
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }
    }
}
