using System.Text;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData
{
    /// <summary>
    /// What a legacy download read: the instrument, its records (one line each, the measurements
    /// first, then the names) and the error that stopped it.
    /// </summary>
    public class DownloadedRawData
    {
        public StructureInstrument StructureInstrument { get; set; }
        public StringBuilder DownloadedDataStrings { get; } = new StringBuilder();
        public GeneralDownloadUploadErrors DownloadError { get; set; }
    }
}
