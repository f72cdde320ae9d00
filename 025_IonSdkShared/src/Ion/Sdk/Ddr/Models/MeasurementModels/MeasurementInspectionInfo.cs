/*
 * An inspection with its type id, data type id, visibility flag and regions;
 * ParentInspectionInfoId, when not null, links it to a parent inspection by id, so lookups must
 * follow that link to nest inspections.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementInspectionInfo : Model
    {
        public List<SimpleRegionInfo> RegionInfoList { get; set; } = new List<SimpleRegionInfo>();
        public int MeasurementInspectionTypeId { get; set; }
        public int DataTypeId { get; set; }
        public bool IsVisible { get; set; }
        public int? ParentInspectionInfoId { get; set; }
    }
}
