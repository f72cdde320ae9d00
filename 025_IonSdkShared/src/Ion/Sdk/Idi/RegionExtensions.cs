namespace Ion.Sdk.Idi
{
    using Ion.Sdk.Ddr.Models.CommonModels;

    public static class RegionExtensions
    {
        /// <summary>
        /// A child region gives its master region and itself; a master region gives itself with
        /// child 0.
        /// </summary>
        public static Region ToRegion(this RegionInfo regionInfo)
        {
            return regionInfo.MasterRegionInfoId.HasValue
                ? new Region(regionInfo.MasterRegionInfoId.Value, regionInfo.Id)
                : new Region(regionInfo.Id, 0);
        }
    }
}
