using InterLayer.BaseClasses.Regions;
using static InterLayer.InterLayer;

namespace Manager.AppUtility
{
    public static class RegionHelper
    {
        /// <summary>
        /// The region in the old single-number form: the old masks (OldMaskValue) of the chosen
        /// children ORed together. Used as key of region-bound settings and to compare with
        /// the old region scope masks of instruments.
        /// </summary>
        public static int GetRegionValue(SimpleRegion region)
        {
            long value = 0;
            foreach (var child in IntLayer.DbRegions.GetById(region.Id).ChildRegions)
            {
                if ((child.MaskValue & region.ChildMaskValue) > 0)
                    value |= child.OldMaskValue;
            }
            return (int)value;
        }

        /// <summary>
        /// True when both are the same master region with a child in common (or both null), as
        /// SimpleRegions.ContainsRegion matches: an instrument's region holds every child it is
        /// made for, a project's only one.
        /// </summary>
        public static bool Equal(this SimpleRegion first, SimpleRegion second)
        {
            if (first == null || second == null)
                return first == second;
            return first.Id == second.Id && (first.ChildMaskValue & second.ChildMaskValue) != 0;
        }
    }
}
