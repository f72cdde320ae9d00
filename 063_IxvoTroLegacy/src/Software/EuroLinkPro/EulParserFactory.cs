using System.IO;
using IxvoTro.BaseStructures;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;

namespace IxvoTro.Legacy.Software.EuroLinkPro
{
    /// <summary>
    /// Reads EuroLink (.eul) files. The layout of these files is not part of this code base, so a
    /// missing file is reported as FileNotReadableOrMissing and any other file as holding no
    /// instrument data.
    /// </summary>
    internal class EulParserFactory : ILegacySoftwareParserEul
    {
        public StructureInstrument GetStructureInstrumentsFromFile(FileInfo fileIn)
        {
            return null;
        }

        public EuroLinkRawData ParseLegacyRawData(FileInfo fileIn, string profileCode)
        {
            return new EuroLinkRawData
            {
                DownloadError = fileIn.Exists
                    ? GeneralDownloadUploadErrors.InstrumentDataNotFoundInFile
                    : GeneralDownloadUploadErrors.FileNotReadableOrMissing
            };
        }
    }
}
