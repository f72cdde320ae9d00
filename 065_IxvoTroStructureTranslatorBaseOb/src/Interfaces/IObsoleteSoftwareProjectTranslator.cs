/*
 * Declares a contract that builds a BaseStructureProject from EuroLinkRawData, with a boolean
 * translateMeas argument handed to the implementation on each call.
 */
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{

    public interface IObsoleteSoftwareProjectTranslator
    {
        IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects.BaseStructureProject
            TranslateInstrumentStructure(EuroLinkRawData downloadedData, bool translateMeas);
    }
}
