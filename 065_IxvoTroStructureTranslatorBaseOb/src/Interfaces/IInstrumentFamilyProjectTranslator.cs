using System.Collections.Generic;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces
{
    /// <summary>
    /// Turns one instrument family's downloaded records into a structure project, and a project
    /// into the family's upload lines.
    /// </summary>
    public interface IInstrumentFamilyProjectTranslator
    {
        BaseStructureProject TranslateDownloadedDataToProject(DownloadedRawData downloadedRaw);
        GeneralDownloadUploadErrors UploadDatatoTheInstrument(BaseStructureProject project, List<TrStructureObjectWithUploadString> uploadDataList,
            List<TrBaseStructureErrorHolder> errors);
    }
}
