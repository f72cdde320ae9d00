namespace Ion.Sdk.Ici.Communication.Standard.CommonPocoObjects
{
    /// <summary>
    /// A master region with the mask of its child regions.
    /// </summary>
    public class RegionChildMask
    {
        public RegionChildMask(int regionId, long childMask)
        {
            RegionId = regionId;
            ChildMask = childMask;
        }

        public int RegionId { get; }

        public long ChildMask { get; }
    }
}
