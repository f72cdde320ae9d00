namespace Ion.Sdk.Idi
{
    /// <summary>
    /// A data display region: the main region id and the child region within it.
    /// </summary>
    public class Region
    {
        public Region(int regionId, int childRegionId)
        {
            RegionId = regionId;
            ChildRegionId = childRegionId;
        }

        public int RegionId { get; }

        public int ChildRegionId { get; }
    }
}
