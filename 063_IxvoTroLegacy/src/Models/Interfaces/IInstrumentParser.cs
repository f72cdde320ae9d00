using IxvoTro.BaseStructures;

namespace IxvoTro.Legacy.Models.Interfaces
{
    internal interface IInstrumentParser
    {
        /// <summary>
        /// Builds the instrument from its info lines ("id.value", licences as "17.n:value").
        /// </summary>
        StructureInstrument ParseStructureInstrumentFromStringArray(string[] dataArray);
    }
}
