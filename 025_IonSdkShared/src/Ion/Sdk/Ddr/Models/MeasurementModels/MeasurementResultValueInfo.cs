/*
 * A data model for one value of a measurement result. It links by id to a parent and a child, and
 * carries a default flag, a caption and per-region data.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementResultValueInfo : Model, IChildObject
    {
        public bool IsDefaultValue { get; set; }
        public int? ChildId { get; set; }
        public int ChildTypeId { get; set; }
        public int? ParentId { get; set; }
        public string KeyStringName { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// Starts empty rather than null, so callers can add to it without a check.
        /// </summary>
        public List<SimpleRegionInfo> RegionInfos { get; set; } = new List<SimpleRegionInfo>();
    }
}
