/*
 * Declares a parser that turns PatLinkData into an IciProject, wrapped in a Result, and reports
 * progress through a two-integer callback.
 */
using Ion.Sdk.Ici.Data.Projects;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using System;

namespace IxvoTro.Legacy.Models.Interfaces
{
    internal interface IObsoletePatLinkProProjectParser
    {
        Result<IciProject> TranslateInstrumentStructure(PatLinkData downloadedData, Action<int, int> progressCallBack);
    }
}
