using System.Collections.Generic;

namespace Manager.AppUtility
{
    /// <summary>
    /// Settings that hold region-bound parameters of the reference catalogue.
    /// </summary>
    public partial class ApplicationSettingsPoco
    {
        /// <summary>
        /// Values of the global parameters (printout header and the like).
        /// </summary>
        public GlobalParameterCollection GlobalParameterColl { get; set; } = new GlobalParameterCollection();

        /// <summary>
        /// The instrument profile filter stored for each region value (RegionHelper.GetRegionValue).
        /// </summary>
        public Dictionary<int, InstrumentFilterSetting> InstrumentFilters { get; set; } = new Dictionary<int, InstrumentFilterSetting>();
    }

    /// <summary>
    /// An instrument profile chosen as filter: the instrument's name and profile code.
    /// </summary>
    public class InstrumentFilterSetting
    {
        public string MiName { get; set; }

        public string ProfileCode { get; set; }
    }
}
