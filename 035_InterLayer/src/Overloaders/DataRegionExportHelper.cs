/*
 * Builds the compact ".R[...]" region text that the exporters append to header lines. Each region
 * becomes an "id-mask" pair and the pairs are joined by "|". The DataRegions overload computes
 * each mask from the region's child regions, while the SimpleRegions overload uses the stored
 * mask.
 */
using InterLayer.BaseClasses.Regions;

namespace InterLayer.Overloaders
{
    public static class DataRegionExportHelper
    {
        public static string ToTextStructure(this DataRegions regions)
        {
            string newchildStr = ".R[";
            foreach (var region in regions)
            {
                newchildStr += region.Id.ToString() + "-" + region.ChildRegions.CalculateRegionMask().ToString() + "|";
            }
            // Only a non-empty collection leaves a trailing pipe, so an empty collection yields
            // ".R[]". For example, regions 3 and 5 with masks 6 and 0 give ".R[3-6|5-0]".
            if(newchildStr.EndsWith("|"))
            {
                newchildStr = newchildStr.TrimEnd('|');
            }
            newchildStr += "]";
            return newchildStr;
        }
        public static string ToTextStructure(this SimpleRegions regions)
        {
            string newchildStr = ".R[";
            foreach (var region in regions)
            {
                newchildStr += region.Id.ToString() + "-" + region.ChildMaskValue.ToString() + "|";
            }
            if (newchildStr.EndsWith("|"))
            {
                newchildStr = newchildStr.TrimEnd('|');
            }
            newchildStr += "]";
            return newchildStr;
        }
    }
}
