namespace Ion.Sdk.Ici.Data.Projects
{
    /// <summary>
    /// The region a project belongs to: the main region and the child region within it.
    /// </summary>
    public class IciRegion
    {
        public uint RegionId { get; set; }

        public uint ChildRegionId { get; set; }
    }
}
