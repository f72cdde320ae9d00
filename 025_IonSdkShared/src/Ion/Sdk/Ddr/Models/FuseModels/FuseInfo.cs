/*
 * One fuse entry of type FuseTypeId whose value, rated current and disconnection time are all kept
 * as strings, not numbers, so any parsing happens where they are used; RegionInfoList starts
 * empty.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.FuseModels
{
    public class FuseInfo : Model
    {
        public List<SimpleRegionInfo> RegionInfoList { get; set; } = new List<SimpleRegionInfo>();
        public int FuseTypeId { get; set; }
        public string Value { get; set; }
        public string RatedCurrent { get; set; }
        public string DisconnectionTime { get; set; }
    }
}
