/*
 * An instrument with the regions in InRegions and the ids in VariantIds; both lists start empty
 * rather than null.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.InstrumentModels
{
    public class InstrumentInfo : Model
    {
        public List<SimpleRegionInfo> InRegions { get; set; } = new List<SimpleRegionInfo>();
        public List<int> VariantIds { get; set; } = new List<int>();
    }
}
