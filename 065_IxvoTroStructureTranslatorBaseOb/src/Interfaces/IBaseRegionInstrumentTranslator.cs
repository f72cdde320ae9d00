using System.Collections.Generic;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{
    /// <summary>
    /// Loads the map from instrument regions to database regions.
    /// </summary>
    public interface IBaseRegionInstrumentTranslator
    {
        List<BaseInstrumentRegionData> LoadRegionTranslator();
    }
}
