/*
 * A data model for one optional parameter. It holds its value type, unit and unit prefix ids,
 * flags for custom values, global scope, locking and where it may be seen or edited, and nested PC
 * and instrument property sets. Its values are kept only as ids. The member set is the same as
 * ProfileParameterInfo's.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.PropertiesModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.OptionalParameterModels
{
    public class OptionalParameterInfo : Model
    {
        public int ValueDataTypeId { get; set; }
        public int UnitId { get; set; }
        public int UnitPrefixId { get; set; }
        /// <summary>
        /// Nothing in this class keeps the top-level visibility and edit flags in step with those
        /// inside PcProperties and InstrumentProperties.
        /// </summary>
        public bool AllowCustumValues { get; set; }
        public bool AllowCustomDropDownValues { get; set; }
        public bool IsGlobal { get; set; }
        public bool VisibleInSettings { get; set; }
        public bool EditableInSettings { get; set; }
        public bool VisibleInMeasurements { get; set; }
        public bool EditableInMeasurements { get; set; }
        public bool IsLocked { get; set; }
        public string KeyStringName { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// Starts null, as does InstrumentProperties, so it needs a null check before use.
        /// </summary>
        public PcProperties PcProperties { get; set; }
        public InstrumentProperties InstrumentProperties { get; set; }
        public List<SimpleRegionInfo> RegionInfoList { get; set; } = new List<SimpleRegionInfo>();
        /// <summary>
        /// Holds only the integer ids of value entries, not the entries themselves, and starts
        /// empty.
        /// </summary>
        public List<int> ValueInfoIds { get; set; } = new List<int>();
    }
}
