using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Manager.AppUtility
{
    /// <summary>
    /// The settings that ApplicationSettings keeps (serialized as JSON). The members that hold
    /// region-bound parameters are in ApplicationSettingsPoco.Regions.cs.
    /// </summary>
    public partial class ApplicationSettingsPoco
    {
        #region Folders and files

        public string DatabasePathFolder { get; set; } = string.Empty;

        public bool UseDatabasePathFolder { get; set; }

        public ObservableCollection<string> RecentlyUsedFiles { get; set; } = new ObservableCollection<string>();

        public ObservableCollection<string> RecentlyUsedAutotestFiles { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Saved filter files that are open in the browser.
        /// </summary>
        public List<string> OpenFilters { get; set; } = new List<string>();

        public string LastUsedCustomInspectionFile { get; set; }

        /// <summary>
        /// Autotest template file last used, by region value (RegionHelper.GetRegionValue).
        /// </summary>
        public Dictionary<int, string> LastUsedAutotestCollection { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// Autotest group file offered when adding an autotest, by region value.
        /// </summary>
        public Dictionary<int, string> AutotestGroupPicker { get; set; } = new Dictionary<int, string>();

        #endregion

        #region Region scope

        /// <summary>
        /// Id of the child region last chosen.
        /// </summary>
        public int DefaultScope { get; set; }

        /// <summary>
        /// The child region chosen for each master region.
        /// </summary>
        public ScopeWorkDictionary ScopeWorkDictionary { get; set; } = new ScopeWorkDictionary();

        #endregion

        #region Printouts and reports

        public string Operator { get; set; } = string.Empty;

        public string Location { get; set; } = string.Empty;

        /// <summary>
        /// Joins several values of one field; "NewLine" puts each on its own line.
        /// </summary>
        public string Delimiter { get; set; } = ",";

        public int BasicReportCuttedMeasurement { get; set; } = 30;

        public bool BasicReportExpanded { get; set; }

        public bool CreateReportsNubersOfPages { get; set; } = true;

        public bool ProReportShowAllMeasurementInReports { get; set; }

        public ProReportAffiliationDataSelection ProReportAffiliationDataSelection { get; set; }

        public List<AffFromFileAttElement> AffiliationFromFileAttributes { get; set; } = new List<AffFromFileAttElement>();

        /// <summary>
        /// Report language last used, by report group id.
        /// </summary>
        public Dictionary<int, LastUsedReport> LastUsedReports { get; set; } = new Dictionary<int, LastUsedReport>();

        public List<LastUsedExport> LastUsedExports { get; set; } = new List<LastUsedExport>();

        #endregion

        #region Last used values

        public LastUsedParameterCollection LastUsedMeasurementParameters { get; set; } = new LastUsedParameterCollection();

        public LastUsedParameterCollection LastUsedObjectParameters { get; set; } = new LastUsedParameterCollection();

        #endregion

        #region Communication

        public string LastUsedConnection { get; set; }

        public string LastUsedComPort { get; set; }

        public string LastUsedBaudRate { get; set; }

        public string LastUsedEthernetAddress { get; set; }

        public int? LastUsedEthernetPort { get; set; }

        #endregion

        #region Cloud

        public string CloudPwd { get; set; }

        public bool CloudAsDefaultSaveLocation { get; set; }

        #endregion
    }

    /// <summary>
    /// A child region chosen for a master region.
    /// </summary>
    public class ScopeWork
    {
        public ScopeWork(int masterRegionId, int childRegionId)
        {
            Region = masterRegionId;
            ChildRegion = childRegionId;
        }

        /// <summary>
        /// The id of the master region.
        /// </summary>
        public int Region { get; set; }

        /// <summary>
        /// The id of the child region chosen for it.
        /// </summary>
        public int ChildRegion { get; set; }
    }

    public class ScopeWorkDictionary : List<ScopeWork>
    {
        /// <summary>
        /// The child region chosen for the master region, or null when none is stored.
        /// </summary>
        public int? GetChildRegion(int masterRegionId)
        {
            return this.FirstOrDefault(x => x.Region == masterRegionId)?.ChildRegion;
        }
    }

    /// <summary>
    /// A parameter of an affiliation table that reports take from the file.
    /// </summary>
    public class AffFromFileAttElement
    {
        public AffFromFileAttElement(int tableId, int parameterId)
        {
            TableId = tableId;
            ParameterId = parameterId;
        }

        public int TableId { get; set; }

        public int ParameterId { get; set; }
    }

    /// <summary>
    /// The export plug-in last used for a file type.
    /// </summary>
    public class LastUsedExport
    {
        public string ExportExtension { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The value last entered for a parameter.
    /// </summary>
    public class LastUsedParameter
    {
        public LastUsedParameter(int id, string value)
        {
            Id = id;
            Value = value;
        }

        public int Id { get; set; }

        public string Value { get; set; }
    }

    public class LastUsedParameterCollection : List<LastUsedParameter>
    {
        /// <summary>
        /// Replaces the stored value of the parameter, or adds it.
        /// </summary>
        public void AddOrModify(LastUsedParameter parameter)
        {
            var stored = this.FirstOrDefault(x => x.Id == parameter.Id);
            if (stored != null)
                stored.Value = parameter.Value;
            else
                Add(parameter);
        }
    }
}
