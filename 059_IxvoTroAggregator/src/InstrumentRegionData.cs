/*
 * Converts a translator region record into a name, a code and a cloned InterLayer region with
 * selected children.
 */
using InterLayer.BaseClasses.Regions;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;

namespace IxvoTro.Aggregator
{
    public class InstrumentRegionData
    {
        public string Name { get; set; }
        public string Code { get; set; }

        public DataBaseRegion InstrumentRegion { get; set; }

        public static InstrumentRegionData FromBaseInstrumentRegionData(BaseInstrumentRegionData dataIn)
        {
            InstrumentRegionData retVal = new InstrumentRegionData
            {
                Name = dataIn.Name,
                Code = dataIn.Code
            };

            // A RegionId or ChildMasValue below 1, for example 0, returns only the name and code,
            // with InstrumentRegion left null.
            if (dataIn.RegionId < 1 || dataIn.ChildMasValue < 1)
            {
                return retVal;
            }

            retVal.InstrumentRegion = InterLayer.InterLayer.IntLayer.DbRegions.GetById(dataIn.RegionId).Clone(true);

            // Children are taken from the stored region and selected by ChildMasValue through
            // GetByMask. Each one is cloned before it is added to the copy's ChildRegions.
            foreach (DataBaseRegion child in InterLayer.InterLayer.IntLayer.DbRegions.GetById(dataIn.RegionId).ChildRegions.GetByMask(dataIn.ChildMasValue))
            {
                retVal.InstrumentRegion.ChildRegions.Add(child.Clone(true));
            }
            
            return retVal;
        }
    }
}
