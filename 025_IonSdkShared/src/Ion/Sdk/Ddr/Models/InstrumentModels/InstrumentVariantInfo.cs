/*
 * A coded instrument variant with its own region list; DataDisplayInfos.InstrumentVariantInfoList
 * returns all of them.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.InstrumentModels
{
    public class InstrumentVariantInfo : Model
    {
        public string Code { get; set; }
        public List<SimpleRegionInfo> SimpleRegionInfoList { get; set; } = new List<SimpleRegionInfo>();
    }
}
