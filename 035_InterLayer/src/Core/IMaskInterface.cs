namespace InterLayer.Core
{
    interface IMaskInterface
    {
        /// <summary>
        /// Use to get the combined mask from the connected regions.
        /// </summary>
        /// <returns></returns>
        long CalculateRegionMask();
    }
}
