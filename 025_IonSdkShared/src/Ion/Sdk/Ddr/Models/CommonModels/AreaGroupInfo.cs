/*
 * A named group of regions with caption, description and language id on the model itself;
 * RegionInfoList gives each region's id and child mask.
 */
using Ion.Sdk.Ddr.Models.Base;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.CommonModels
{
    public class AreaGroupInfo : Model
    {
        public string Caption { get; set; }
        public string Description { get; set; }
        public int LangId { get; set; }
        public string KeyStringName { get; set; }
        public List<SimpleRegionInfo> RegionInfoList { get; set; } = new List<SimpleRegionInfo>();
    }
}
