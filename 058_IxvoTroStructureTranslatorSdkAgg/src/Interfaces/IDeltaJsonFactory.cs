/*
 * Declares saving a DeltaAtTestGroup to a JSON file and loading one back, with both outcomes
 * returned as a Result.
 */
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;

namespace IxvoTro.StructureTranslator.SdkAggregator.Interfaces
{
    public interface IDeltaJsonFactory
    {
        Result SaveToJson(DeltaAtTestGroup atGroup, string fileToBeSaved);
        /// <summary>
        /// skipCrc is optional and defaults to false, so callers that omit it get the default
        /// loading path.
        /// </summary>
        Result<DeltaAtTestGroup> LoadFromJson(string fileToBeLoaded, bool skipCrc = false);
    }
}
