using IxvoTro.BaseStructures;
using Manager.AppUtility;

namespace Manager.Util
{
    public static class StructureInstrumentExtensions
    {
        /// <summary>
        /// True for an instrument that speaks the IPP protocol, which is every instrument that is
        /// not of the catalogue's old generation; those keep their licences themselves.
        /// </summary>
        public static bool IsIppSupportedInstrument(this StructureInstrument instrument)
        {
            return !InterlayerUtils.IsOldGenerationInstrument(instrument);
        }
    }
}
