/*
 * Declares a contract that turns downloaded PatLinkData into a BaseStructureProject, reporting
 * progress through a DownloadStep callback passed in with each call rather than through events.
 */
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{

    public interface IObsoletePatLinkProProjectTranslator
    {
        IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects.BaseStructureProject TranslateInstrumentStructure(PatLinkData downloadedData, BaseObjectsAndInterfaces.CallBackObjects.GeneralCallBackObjects.DownloadStep stepCallBack);
    }
}
