using System.IO;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;

namespace IxvoTro.Legacy.Models.Interfaces
{
    internal interface ILegacySoftwareParserEul
    {
        /// <summary>
        /// Reads the instrument an EUL file was saved from; null when the file holds none.
        /// </summary>
        StructureInstrument GetStructureInstrumentsFromFile(FileInfo fileIn);

        /// <summary>
        /// Reads the file's instrument and objects; a null profile code reads the structure only.
        /// </summary>
        EuroLinkRawData ParseLegacyRawData(FileInfo fileIn, string profileCode);
    }
}
