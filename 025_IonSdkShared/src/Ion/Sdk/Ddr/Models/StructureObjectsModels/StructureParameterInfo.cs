/*
 * A data model for one structure parameter. It holds the parameter's value type, unit and prefix
 * ids, its global and lock flags, and its PC, parameter and instrument property sets. Its formulas
 * and values are kept as id lists.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.PropertiesModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.StructureObjectsModels
{
    public class StructureParameterInfo : Model
    {
        public string KeyStringName { get; set; }
        public string Caption { get; set; }
        public bool IsGlobal { get; set; }
        public bool IsLocked { get; set; }
        /// <summary>
        /// Nullable, so a parameter may point to no other parameter info.
        /// </summary>
        public int? ParameterInfoPointerId { get; set; }
        public int UnitId { get; set; }
        public int UnitPrefixId { get; set; }
        public int ValueDataTypeId { get; set; }
        /// <summary>
        /// The three property sets start null, while the three lists start empty.
        /// </summary>
        public PcProperties PcProperties { get; set; }
        public ParameterProperties ParameterProperties { get; set; }
        public InstrumentProperties InstrumentProperties { get; set; }
        public List<SimpleRegionInfo> RegionInfoList { get; set; } = new List<SimpleRegionInfo>();
        public List<int> FormulaInfoIds { get; set; } = new List<int>();
        public List<int> ValueInfoIds { get; set; } = new List<int>();
    }
}
