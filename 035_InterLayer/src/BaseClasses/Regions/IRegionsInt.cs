namespace InterLayer.BaseClasses.Regions
{
    public interface IRegionsInt
    {
        /// <summary>
        /// The connected regions
        /// </summary>
        SimpleRegions InRegions { get; set; }
    }
}
