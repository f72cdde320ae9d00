using IxvoTro.BaseStructures;
using IxvoTro.Legacy.Models.Interfaces;

namespace IxvoTro.Legacy.Instruments
{
    /// <summary>
    /// Builds the instrument from its info lines; StructureInstrument reads each "id.value" line.
    /// </summary>
    internal class InstrumentParserFactory : IInstrumentParser
    {
        public StructureInstrument ParseStructureInstrumentFromStringArray(string[] dataArray)
        {
            return new StructureInstrument(dataArray);
        }
    }
}
