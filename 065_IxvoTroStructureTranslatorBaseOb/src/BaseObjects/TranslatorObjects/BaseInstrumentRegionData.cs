namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects
{
    /// <summary>
    /// One entry of the instrument region map: the instrument's region name and code, the master
    /// region id and the mask of its child regions.
    /// </summary>
    public class BaseInstrumentRegionData
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public int RegionId { get; set; }
        public int ChildMasValue { get; set; }
    }
}
