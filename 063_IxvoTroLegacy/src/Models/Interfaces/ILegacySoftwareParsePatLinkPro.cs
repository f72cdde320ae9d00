using System.IO;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;

namespace IxvoTro.Legacy.Models.Interfaces
{
    internal interface ILegacySoftwareParsePatLinkPro
    {
        /// <summary>
        /// Reads a PatLink Pro export into its instruments and objects.
        /// </summary>
        PatLinkData ParseLegacyRawData(FileInfo fileIn);
    }
}
