/*
 * Base for report plugins. It holds a certificate's descriptive data, its layout and readiness
 * flags, and the result parsed from an attached report project file. Derived classes build the
 * wizard data and pages. The shared helpers map database property values either into a stored-data
 * list keyed by wizard parameter id, or into DataRow columns named after parameter ids. Assigning
 * MlReport parses its file immediately, and CResultEntity retries that parse lazily while its
 * cached result is null. CertificateDefinition must be set before properties are mapped, because
 * the mapping looks up wizard parameter references through it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Data;
using System.Globalization;
using System.ComponentModel;
using System.Text;

using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Certificates;
using InterLayer.DBParameters;
using InterLayer.Wizard;
using InterLayer.Wizard.WizardParameters;

using Reports.Interfaces;
using Reports.Components;
using Reports.Helper;

using ResourceDealer;

using WData;
using WData.Interfaces;

using Manager;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Database;

using Ml2Rep;

namespace Reports
{
    public abstract class ReportPlugin : IReportPlugin, IDisposable
    {

        /// <summary>
        /// Read from DealerSpecificPropertiesBase.Current once, when each instance is constructed;
        /// the field is not refreshed afterwards.
        /// </summary>
        protected DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// Starts empty and is exposed read-only through CertificateOwnerLink, so only derived
        /// classes can set it.
        /// </summary>
        protected string certificateOwnerLink = "";

        /// <summary>
        /// Backs the read-only IsOld; only derived classes can change it.
        /// </summary>
        protected bool isOld = false;

        private bool _isMultiLanguageSupported;
        private bool _isMultiselectedSingleReport;
        private bool _isMultiselectedReport;
        private bool _GetCertificateCaptionFromMLRepFile = false;
        /// <summary>
        /// To use the formated zertifikate-caption without calling the property 
        /// and because the CertificateCaption of some plugin doesn't return formated zertificate - caption
        /// </summary>
        public string CertificateDisplayableCaption { get { return MlReport?.DispayName ?? CertificateCaption; } }

        public string CertificateGroup { get; set; }

        public string CertificateName { get; set; }

        public string CertificateCaption { get; set; }

        public string CertificateFolder { get; set; }

        public Dictionary<string, string> PdfPageDictionary { get; set; }

        public List<InsertedPageTypePair> AddPagesList { get; set; }

        public List<IndependentCertPages> AddIndependentCertPagesList { get; set; }

        /// <summary>
        /// Starts as an empty list; the Messages setter can replace the whole list, including with
        /// null.
        /// </summary>
        private List<string> messages = new List<string>();

        public List<string> Messages
        {
            get => messages;
            set => messages = value;
        }

        public Size pdfPrintArea { get; set; }

        /// <summary>
        /// Takes the culture of the thread that constructs the plugin, not the thread that later
        /// renders it; CertificateCulture can override it.
        /// </summary>
        private CultureInfo certificateCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

        protected ReportPlugin()
        {
        }

        public abstract WData.WizardData CreateWizardData(RecursiveTreeViewdataCollection recursiveDataCol, IEnumerable<Manager.Database.Interfaces.ITreeViewData> focusedTVD, string cretificateName);

        /// <summary>
        /// for the Examination and ProReport
        /// </summary>
        /// <param name="wizardStructureObject"></param>
        /// <param name="reportInfoHolder"></param>
        /// <returns>the page with data</returns>
        public abstract BindingList<ReportPageInfo> GetWizardPageAndData(IWizardObject wizardStructureObject, ReportInfoHolder reportInfoHolder);
                
        public RecursiveTreeViewData FocusedData { get; set; }

        Certificate certificateDefinition;
        /// <summary>
        /// Must be set before addPropertiesToStoredDataCollection runs, since that method resolves
        /// wizard parameter references through its WizardParameters;
        /// ReportPluginCollection.GetByRegion reads its InRegions.
        /// </summary>
        public Certificate CertificateDefinition
        {
            get { return certificateDefinition; }
            set { certificateDefinition = value; }
        }

        bool isTextPositionConsider = false;
        public bool IsTextPositionConsider
        {
            get { return isTextPositionConsider; }
            set { isTextPositionConsider = value; }
        }

        bool isNotPrintFirstTablePage = false;
        public bool IsNotPrintFirstTablePage
        {
            get { return isNotPrintFirstTablePage; }
            set { isNotPrintFirstTablePage = value; }
        }        

        public bool IsOld { get { return isOld; } }

        /// <summary>
        /// These capability flags have protected setters, so only derived classes declare what they
        /// support; all of them default to false.
        /// </summary>
        public bool IsMultiLanguageSupported
        {
            get => _isMultiLanguageSupported; protected set => _isMultiLanguageSupported = value;
        }

        public bool IsMultiSelectedSingleReport
        {
            get => _isMultiselectedSingleReport; protected set => _isMultiselectedSingleReport = value;
        }

        public bool IsMultiSelectedReport
        {
            get => _isMultiselectedReport; protected set => _isMultiselectedReport = value;
        }

        public bool GetCertificateCaptionFromMLRepFile
        {
            get => _GetCertificateCaptionFromMLRepFile; protected set => _GetCertificateCaptionFromMLRepFile = value;
        }

        /// <summary>
        /// Releases nothing; the only stream this class opens is closed inside SetCResultEntity.
        /// </summary>
        public void Dispose()
        {

        }

        Components.MlReport _MlReport;

        /// <summary>
        /// Assigning runs SetCResultEntity at once, which opens and parses the file at
        /// FileInfo.FullName; an I/O or parse exception reaches the caller after _MlReport has
        /// already been replaced. Assigning null leaves the cached result entity as it was.
        /// </summary>
        public Components.MlReport MlReport
        {
            get => _MlReport;
            set
            {
                try
                {
                    _MlReport = value;
                    SetCResultEntity();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        Ml2Rep.CResultEntity cResultEntity;
        /// <summary>
        /// Parsed lazily: while the cached entity is null, the getter calls SetCResultEntity again,
        /// so with no MlReport it returns null and retries on every read.
        /// </summary>
        public Ml2Rep.CResultEntity CResultEntity
        {
            get
            {
                if (cResultEntity is null)
                {
                    SetCResultEntity();
                }
                return cResultEntity;
            }
        }

        /// <summary>
        /// Opens the report project file read-only, has CMlRepProjectExtractor.GetResult build the
        /// result entity from the stream, and then closes the stream. Without an MlReport nothing
        /// is opened and the cached entity stays unchanged.
        /// </summary>
        private void SetCResultEntity()
        {
            var msRepProjectExtractor = new CMlRepProjectExtractor();

            Stream stream = null;
            if (MlReport != null)
            {
                stream = new FileStream(MlReport?.FileInfo.FullName, FileMode.Open, FileAccess.Read);
            }

            if (stream != null)
            {
                cResultEntity = msRepProjectExtractor.GetResult(stream);

                stream.Flush();
                stream.Close();
                stream.Dispose();
            }
        }

        bool isPreprintedReady;
        public bool IsPreprintedReady { get { return isPreprintedReady; } set { isPreprintedReady = value; } }

        bool isAddPageReady;
        public bool IsAddPageReady { get { return isAddPageReady; } set { isAddPageReady = value; } }

        bool isAddLogoReady;
        public bool IsAddLogoReady { get { return isAddLogoReady; } set { isAddLogoReady = value; } }

        bool isFixedLogoReady;
        public bool IsFixedLogoReady { get { return isFixedLogoReady; } set { isFixedLogoReady = value; } }

        public string CertificateOwnerLink
        {
            get { return certificateOwnerLink; }
        }

        Color editControlBackColor;
        public Color EditControlBackColor { get { return editControlBackColor; } set { editControlBackColor = value; } }

        int rowLevelHeight;
        public int RowLevelHeight { get { return rowLevelHeight; } set { rowLevelHeight = value; } }

        public CultureInfo CertificateCulture { get => certificateCulture; set => certificateCulture = value; }


        /// <summary>
        /// For each property that has a value, finds the wizard parameters in CertificateDefinition
        /// that reference its database parameter, and adds stored data per wizard parameter.
        /// Properties with a null value or with no references are skipped. A list-type affiliation
        /// parameter gets its own path when the settings ask for affiliation data according to
        /// settings; everything else goes through AddStoredDataToReport.
        /// </summary>
        protected void addPropertiesToStoredDataCollection(BindingListStoredData list, PropertyParameterCollection coll)
        {
            foreach (PropertyParameter property in coll)
            {
                if (property.Value is null)
                {
                    continue;
                }
                var parId = property.ParameterDefinition.Id;
                var listWData = CertificateDefinition.WizardParameters.GetWizardTParameterReferenceById(parId);
                if (listWData == null) 
                {
                    continue;
                }
                if (listWData?.Count == 0) 
                {
                    continue;
                }

                // Grouping by wizard parameter id handles each wizard parameter once, even when
                // several references (one per database attribute) point to it; the whole group is
                // passed on so that per-attribute references can be matched.
                var groupped = listWData.Where(p => p.DataBaseParameter.Id == property.ParameterDefinition.Id).ToList().GroupBy(x => x.WizardParameter.Id);

                foreach (var g in groupped)
                {
                    var wizardParameter = g.FirstOrDefault()?.WizardParameter;

                    // Stand-alone wizard parameters receive no stored data from properties.
                    if (wizardParameter == null || wizardParameter.IsObjectStandAlone)
                    {
                        continue;
                    }

                    if (wizardParameter?.DataParameterAttributePointer != null)
                    {
                        // Special path only for wizard value type ids 17 or 24 whose referenced
                        // database parameter has type id 10, which the code treats as a list of
                        // values, and only when ProReportAffiliationDataSelection is
                        // AccordingToSettings.
                        if (wizardParameter.ValueDataType.Id == 17
                            || wizardParameter.ValueDataType.Id == 24
                            )
                        {
                            if (wizardParameter.DataParameterAttributePointer.DbParameterRef.ValueDataType.Id == 10
                                && ApplicationSettings.ApplicationSettingsPOCO.ProReportAffiliationDataSelection == ProReportAffiliationDataSelection.AccordingToSettings
                               )
                            {
                                // If the wizard parameter offers a value named
                                // ReportUtils.OnlyAutomaticData, the settings-based filtering is
                                // bypassed and the generic mapping is used instead.
                                if (wizardParameter.Values.Any(x => x.Name == ReportUtils.OnlyAutomaticData))
                                {
                                    AddStoredDataToReport(list, wizardParameter, g, property);
                                    continue;
                                }

                                // Affiliation-from-file attributes, restricted to those whose
                                // TableId matches the referenced database parameter.
                                var atts = ApplicationSettings.ApplicationSettingsPOCO.AffiliationFromFileAttributes.Where(x => x.TableId == wizardParameter.DataParameterAttributePointer.DbParameterRef.Id).ToList();
                                // the element is a list
                                var val1 = (from value in (property.Value as GenericValueParameter).Values
                                            join att in atts on value.Id equals att.ParameterId
                                            select new { Value = value.Value, Att = att }
                                            );
                                string val = String.Join(ApplicationSettings.GetDelimiterCharacter(), val1.Select(x => x.Value));

                                // val1 keeps only the list values whose Id matches a configured
                                // attribute's ParameterId, in the order of the property's values,
                                // and their texts are joined with the application delimiter.
                                // Example: values 1 A and 2 B, with an attribute only for 2, store
                                // just B.
                                addStoredData(wizardParameter, list, String.Join(ApplicationSettings.GetDelimiterCharacter(), val1.Select(x => x.Value)));

                                continue;
                            }
                        }
                    }

                    // Generic path for all other wizard parameters.
                    AddStoredDataToReport(list, wizardParameter, g, property);
                }
            }
        }

        /// <summary>
        /// Writes one wizard parameter's data from one property. It returns at once if the list
        /// already has an entry for that parameter, so the first property mapped to a parameter
        /// wins.
        /// </summary>
        private void AddStoredDataToReport(BindingListStoredData list, WizardParameter wizardParameter, IEnumerable<ReferenceWizardData> listWData, PropertyParameter property)
        {
            if (list.FirstOrDefault(x => x.WizardParameterId == wizardParameter.Id) != null) { return; }

            foreach (var referenceWizardData in listWData)
            {
                if (referenceWizardData.WizardParameter.IsObjectStandAlone)
                {
                    continue;
                }

                // A reference tied to a database attribute selects which part of the property's
                // value applies; a reference without one stores the property's caption directly.
                if (referenceWizardData.DataBaseAttributeId != null)
                {
                    // List-typed database parameter: the property's generic values are matched by
                    // Id against the attribute ids of every reference in the group. The matched
                    // value texts are joined with the delimiter into the entry that list.GetById
                    // returns for this wizard parameter.
                    if (referenceWizardData.DataBaseParameter.ValueDataType.Id == 10
                        && property.Value != null) // handle List
                    {
                        var values = (property.Value as GenericValueParameter).Values;

                        var vals = values.Join(listWData, val => (int?)val.Id, att => att.DataBaseAttributeId,
                            (val, att) => new { GenericValue = val, ReferenceWizardData = att });

                        list.GetById(wizardParameter.Id).Value = String.Join(ApplicationSettings.GetDelimiterCharacter(), vals.Select(x => x.GenericValue.Value));
                        continue;
                    }

                    // Single-choice value: finds the definition entry whose KeyStringName equals
                    // the property value's text. The caption is stored under the reference's own
                    // wizard parameter only when the reference's DataBaseAttributeId equals that
                    // entry's Id. For example, if the property holds the key of entry 5, only the
                    // reference with attribute 5 gets the caption. If no entry matches, nothing is
                    // stored.
                    var value = property.ParameterDefinition.Values.FirstOrDefault(x => x.KeyStringName.Equals(property.Value.ToString()));
                    if (value != null && value.ToString() != "")
                    {
                        if (value.Id == referenceWizardData.DataBaseAttributeId)
                        {
                            addStoredData(referenceWizardData.WizardParameter, list, property.ValueCaption);
                        }
                    }
                }
                else
                {
                    // Without an attribute id, the caption is stored under the group's wizard
                    // parameter; addStoredData ignores repeats for the same id.
                    addStoredData(wizardParameter, list, property.ValueCaption);
                }
            }
        }

        /// <summary>
        /// Follows the same first-entry rule as the three-argument overload, but builds the value
        /// by concatenating factory results over listWData; an empty listWData stores an empty
        /// value.
        /// </summary>
        protected void addStoredData(WizardParameter wizardParameter, BindingListStoredData list, string propertyValue, IEnumerable<ReferenceWizardData> listWData)
        {
            StoredData data = null;
            if (wizardParameter != null)
            {
                data = list.FirstOrDefault(x => x.WizardParameterId == wizardParameter.Id);
                if (data == null)
                {
                    StringBuilder parValue = new StringBuilder();
                    data = new StoredData();
                    data.WizardParameterId = wizardParameter.Id;
                    foreach (var z in listWData)
                    {
                        using (var wValueFactory = new WizardParameterValueFactory(wizardParameter, propertyValue))
                        {
                            parValue.Append(wValueFactory.GetPropertyValue());
                        }
                    }
                    data.Value = parValue.ToString();
                    lock (list)
                    {
                        list.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one entry for the wizard parameter, with the value that WizardParameterValueFactory
        /// produces from propertyValue. A null wizard parameter, or an existing entry for the same
        /// id, leaves the list unchanged, so earlier values are not overwritten.
        /// </summary>
        public void addStoredData(WizardParameter wizardParameter, BindingListStoredData list, string propertyValue)
        {
            StoredData data = null;
            if (wizardParameter != null)
            {
                data = list.FirstOrDefault(x => x.WizardParameterId == wizardParameter.Id);
                if (data == null)
                {
                    data = new StoredData();
                    data.WizardParameterId = wizardParameter.Id;
                    // The factory is disposed as soon as its value has been read.
                    using (var wValueFactory = new WizardParameterValueFactory(wizardParameter, propertyValue))
                    {
                        data.Value = wValueFactory.GetPropertyValue();
                    }
                    // Only the Add runs under the lock on the list; the existence check above it
                    // does not.
                    lock (list)
                    {
                        list.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a converted value into the column named after the wizard parameter id, creating
        /// the column on first use; all of this runs under a lock on the row's table. A null value
        /// leaves the cell untouched. With overwrite the cell is always replaced; without it, the
        /// cell is filled only when its current value converts to empty text, so an earlier
        /// non-empty value is kept.
        /// </summary>
        protected void fillWizardRowData(WizardParameter wizardParameter, DataRow row, object propertyValue, bool overwrite)
        {
            lock (row.Table)
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }
                if (propertyValue != null)
                {
                    if (overwrite)
                    {

                        row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, propertyValue);
                    }
                    else if (!overwrite)
                    {
                        if (DatasourceHelper.ValueToString(row[wizardParameter.Id.ToString()],
                                wizardParameter.ValueDataType) == "")
                        {
                            row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, propertyValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends parameterValue to the text already in the column named _colId, separated by
        /// Environment.NewLine, and creates the column if needed. A new cell holds DBNull, whose
        /// text is empty, so the first call stores a line break followed by the value; a cell
        /// holding A, given B, becomes A, a line break, then B.
        /// </summary>
        protected void AddWizardRowData(DataRow row, int _colId, int parId, object parameterValue)
        {
            string col = _colId.ToString();
            if (!row.Table.Columns.Contains(col))
            {
                row.Table.Columns.Add(col);
            }

            row[col] = (row[col]?.ToString() + Environment.NewLine + parameterValue);
        }

        /// <summary>
        /// Sets the named column to propertyValue exactly as given, creating the column if needed;
        /// unlike the wizard-parameter overload, it always overwrites and converts nothing.
        /// </summary>
        protected void fillWizardRowData(String columnName, DataRow row, object propertyValue)
        {
            lock (row.Table)
            {
                if (!row.Table.Columns.Contains(columnName))
                {
                    row.Table.Columns.Add(columnName);
                }

                row[columnName] = propertyValue;
            }
        }
    }
}
