using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using InterLayer.BaseClasses.Regions;
using IxvoTro.BaseStructures;
using static InterLayer.InterLayer;

namespace Manager.AppUtility
{
    /// <summary>
    /// Branding and feature switches of an OEM build. The defaults are those of the full
    /// program; each OEM (DealerSpecificProperties) overrides what it turns off or changes.
    /// </summary>
    public abstract class DealerSpecificPropertiesBase
    {
        /// <summary>
        /// The switches of this build.
        /// </summary>
        public static DealerSpecificPropertiesBase Current { get; } = new DealerSpecificProperties();

        #region Branding

        public abstract CommonData.OEMVersion OEMVersion { get; }

        public abstract Bitmap SplashScreen { get; }

        public abstract Icon DealerIcon { get; }

        public abstract string DefaultSetSkinStyle { get; }

        public abstract Color DefaultColor { get; }

        public virtual bool SplashScreenOnWelcomePage => false;

        public virtual List<CultureInfo> GetSupportedCultures()
        {
            return new List<CultureInfo> { new CultureInfo("en-GB") };
        }

        /// <summary>
        /// Address of the marketing settings (news, videos) on the update server, to which the
        /// licence key is appended; the setting MarketingSettingFolder points it elsewhere.
        /// </summary>
        public virtual string MarketingSettingFolder => ConfigurationManager.AppSettings["MarketingSettingFolder"] ?? "http://127.0.0.1:8080/marketing/";

        public virtual bool NewsPanelAllowed => true;

        public virtual bool VideoPanelAllowed => true;

        #endregion

        #region Regions

        /// <summary>
        /// Master region of a build with one region.
        /// </summary>
        public abstract int MasterRegion { get; }

        /// <summary>
        /// Child region (of MasterRegion) of a build with one region.
        /// </summary>
        public abstract int ChildRegion { get; }

        public virtual bool isOnlyOneRegionSet => false;

        public virtual bool AllowAdditionalRenberiaRegions => false;

        /// <summary>
        /// The region of a build with one region: MasterRegion with its child ChildRegion.
        /// </summary>
        public virtual SimpleRegion GetOnlyOneRegion()
        {
            var child = IntLayer.DbRegions.GetById(MasterRegion).ChildRegions.GetById(ChildRegion);
            return SimpleRegionRepository.GetSimpleRegion(child);
        }

        /// <summary>
        /// Files of other regions open only where this is true (checked for the Dravedor build).
        /// </summary>
        public virtual bool IsFileRegionSupported(int regionId)
        {
            return regionId == MasterRegion;
        }

        public virtual bool IsOldInstrumentsRegion(SimpleRegion region) => false;

        public virtual bool IsUnsupportedStructureObject(int structureObjectId) => false;

        #endregion

        #region Editors and checks

        public virtual bool AllowAutotestEditor(SimpleRegion parentRegion) => true;

        public virtual bool AllowSchedulerEditor(SimpleRegion parentRegion) => true;

        public virtual bool AllowCustomInspectionEditor(SimpleRegion parentRegion) => true;

        public virtual bool AllowSwitchAdapterCheckBox(SimpleRegion region) => true;

        public virtual bool AllowAutotestInstructedPersonCheckBox(SimpleRegion region) => true;

        public virtual bool LicensingDisabled => false;

        public virtual bool FileOwnerCheckDisabled => false;

        public virtual bool CheckForUpdates => true;

        public virtual bool ShowFirstUseWizard => true;

        public virtual bool ShowFirstUseWizard_FW_UpgradePage => true;

        public virtual bool AllowSendCorruptBinFilesToSupport => false;

        #endregion

        #region Cloud

        public virtual bool IsCloudSupporting(SimpleRegion region) => true;

        /// <summary>
        /// Cloud web API; the setting CloudApiEndpoint points it elsewhere.
        /// </summary>
        public virtual string CloudApiEndpoint => ConfigurationManager.AppSettings["CloudApiEndpoint"] ?? "http://127.0.0.1:8080/api/";

        /// <summary>
        /// Cloud web report service; the setting CloudWrEndpoint points it elsewhere.
        /// </summary>
        public virtual string CloudWrEndpoint => ConfigurationManager.AppSettings["CloudWrEndpoint"] ?? "http://127.0.0.1:8080/wr/";

        /// <summary>
        /// Cloud web page opened from the main window; the setting CloudUrl points it elsewhere.
        /// </summary>
        public virtual string CloudUrl => ConfigurationManager.AppSettings["CloudUrl"] ?? "http://127.0.0.1:8080/";

        #endregion

        #region Windows

        public virtual bool SettingsControl_tabPageLicensePageVisible => true;

        public virtual bool SettingsControl_licenseManager1Visible => true;

        public virtual bool SettingsControl_tabProReport => true;

        public virtual bool SettingsControl_tabReport_OperatorLocationVisibility => true;

        public virtual bool GlobalSettingsVisible => true;

        public virtual bool AboutForm_labelControlUpdateStatusVisible => true;

        public virtual bool AboutForm_hyperLinkEditUpdateActionVisible => true;

        public virtual bool AboutForm_hyperLinkEditReleaseNotesViewVisible => true;

        public virtual bool InstrumentInfo_ShowAllProperties => true;

        public virtual bool InstrumentInfo_showUpdateControls(StructureInstrument instrument) => CheckForUpdates;

        public virtual bool InstrumentInfo_labelControlUpdateStatusVisible(StructureInstrument instrument) => CheckForUpdates;

        public virtual bool InstrumentInfo_hyperLinkEditViewReleaseNotesVisible(StructureInstrument instrument) => CheckForUpdates;

        public virtual bool InstrumentInfo_hyperLinkEditUpdateActionVisible(StructureInstrument instrument) => CheckForUpdates;

        public virtual bool ListOrganizer_navbarCustomListVisible => true;

        public virtual bool MainForm_barScopeStaticNameVisibility => true;

        public virtual bool MainForm_bbiMeasurementsOrganizerVisibility => true;

        public virtual bool MainForm_btnImportFromEULVisibility => true;

        public virtual bool MainForm_btnImportStructureVisibility => true;

        public virtual bool MainForm_btnSchedulerVisibility => true;

        public virtual bool MainForm_groupPVdbExplorerVisibility => true;

        public virtual bool MainForm_groupSettingVisible => true;

        public virtual bool MainForm_iImportVisibility => true;

        public virtual bool ImportFromAPATBtnVisible => true;

        public virtual bool ImportFromExcelLinkButtonVisible => true;

        public virtual bool ImportFromPATLinkButtonVisible => true;

        public virtual bool ShowInstrumentFilterInMESM => true;

        public virtual bool EcheckVisible => true;

        public virtual bool IsEthernetSupported => true;

        #endregion

        #region Reports and export

        public virtual bool ClassicReportsAvailable => true;

        public virtual bool BasicReportVisible => true;

        public virtual bool ProExportAllowed => true;

        public virtual bool ExportOptions_ShowVisualInspections => true;

        /// <summary>
        /// Export plug-in used for Excel when none was used before.
        /// </summary>
        public virtual string defaultExportPluginName => "BasicExport";

        #endregion
    }
}
