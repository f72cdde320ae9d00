/*
 * Pairs a parent structure object id with that parent's region list, which starts empty rather
 * than null.
 */
using Ion.Sdk.Ddr.Models.CommonModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.StructureObjectsModels
{
    public class StructureObjectParentInfo
    {
        public int StructureObjectId { get; set; }
        public List<SimpleRegionInfo> RegionInfoList { get; set; } = new List<SimpleRegionInfo>();
    }
}
