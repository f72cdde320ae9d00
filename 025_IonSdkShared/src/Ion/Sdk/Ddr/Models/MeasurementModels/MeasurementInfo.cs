using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementInfo : Model
    {
        public List<SimpleRegionInfo> RegionInfoList { get; set; } = new List<SimpleRegionInfo>();
        public List<int> ResultInfoIds { get; set; } = new List<int>();
        public List<int> SubResultInfoIds { get; set; } = new List<int>();
        public List<int> ParameterInfoIds { get; set; } = new List<int>();
        public List<int> SubParameterInfoIds { get; set; } = new List<int>();
        public List<int> GraphInfoIds { get; set; } = new List<int>();
        public List<int> FormulaInfoIds { get; set; } = new List<int>();
        public List<int> AreaGroupsIds { get; set; } = new List<int>();
        public List<MeasurementResultLimitWithComparerInfo> ResultLimitWithComparerInfoList { get; set; } = new List<MeasurementResultLimitWithComparerInfo>();
        public List<MeasurementResultLimitWithComparerInfo> SubResultLimitWithComparerInfoList { get; set; } = new List<MeasurementResultLimitWithComparerInfo>();
    }
}
