/*
 * Declares a parser that turns EuroLinkRawData into an IciProject, wrapped in a Result, with a
 * translateMeas flag.
 */
using Ion.Sdk.Ici.Data.Projects;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;

namespace IxvoTro.Legacy.Models.Interfaces
{
    internal interface IObsoleteEulProjectParser
    {
        Result<IciProject> TranslateInstrumentStructure(EuroLinkRawData downloadedData, bool translateMeas);
    }
}
