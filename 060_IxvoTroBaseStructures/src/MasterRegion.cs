namespace IxvoTro.BaseStructures
{
    /// <summary>
    /// Ids of the master regions (the DataBaseMasterRegion ids of the region catalogue) that the
    /// translators treat specially.
    /// </summary>
    public enum MasterRegion
    {
        Europe = 1,
        Australia = 2,
        /// <summary>
        /// Instruments of the conductometer line; the region catalogue here holds no such region,
        /// so no instrument is in it.
        /// </summary>
        Konductometer = 3
    }
}
