/*
 * A measurement result: key name and caption, value data type, unit and unit prefix ids with a
 * flag for showing them, PC, instrument and parameter property sets, its regions and value ids.
 * MeasurementInfo.GetResultInfoListAsync returns these by matching Id against ResultInfoIds.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.PropertiesModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementResultInfo : Model
    {
        public int ValueDataTypeId { get; set; }
        public int UnitId { get; set; }
        public int UnitPrefixId { get; set; }
        public bool DisplayUnitAndPrefix { get; set; }
        public string KeyStringName { get; set; }
        public string Caption { get; set; }
        public PcProperties PcProperties { get; set; }
        public InstrumentProperties InstrumentProperties { get; set; }
        public ParameterProperties ParameterProperties { get; set; }
        public List<SimpleRegionInfo> RegionInfoList { get; set; } = new List<SimpleRegionInfo>();
        public List<int> ValueInfoIds { get; set; } = new List<int>();
    }
}
