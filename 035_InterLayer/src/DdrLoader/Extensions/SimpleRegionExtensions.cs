/*
 * Maps layer regions to SDK region models, copying each Id and casting the child mask to uint,
 * keeping the input order.
 */
using Ion.Sdk.Ddr.Models.CommonModels;
using System.Collections.Generic;

namespace InterLayer.DdrLoader.Extensions
{
    static class SimpleRegionExtensions
    {
        /// <summary>
        /// Converts layer's regions to ddrLoader simple regions
        /// </summary>
        public static List<SimpleRegionInfo> ConvertToSimpleRegions(this IEnumerable<global::InterLayer.BaseClasses.Regions.SimpleRegion> regions)
        {
            // An empty sequence yields an empty list rather than null.
            List<SimpleRegionInfo> simpleRegions = new List<SimpleRegionInfo>();

            foreach (var region in regions)
            {
                SimpleRegionInfo simpleRegionInfo = new SimpleRegionInfo
                {
                    Id = region.Id,
                    ChildMask = (uint)region.ChildMaskValue
                };


                simpleRegions.Add(simpleRegionInfo);
            }

            return simpleRegions;
        }
    }
}
