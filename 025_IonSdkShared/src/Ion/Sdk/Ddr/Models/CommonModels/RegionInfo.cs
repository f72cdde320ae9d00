/*
 * A region with its bit mask and an optional id of its master region.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class RegionInfo : Model
    {
        public uint MaskValue { get; set; }
        public int? MasterRegionInfoId { get; set; }
    }
}
