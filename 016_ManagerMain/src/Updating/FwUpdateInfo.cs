/*
 * Pairs an instrument description with the IUpdate found for it, holding both in settable
 * properties.
 */
using RenreNex;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.BaseStructures;


namespace Manager.Main.Updating
{
    public class FwUpdateInfo
    {
        public StructureInstrument Instrument { get; set; }
        public IUpdate IUpdate { get; set; }

        public FwUpdateInfo(StructureInstrument instrument, IUpdate iUpdate)
        {
            Instrument = instrument;
            IUpdate = iUpdate;
        }
    }
}
