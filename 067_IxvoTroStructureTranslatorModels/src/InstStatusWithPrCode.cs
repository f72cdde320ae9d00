/*
 * Pairs an instrument state with an optional profile code. The empty constructor leaves both
 * properties at their defaults, and the two-argument constructor leaves the code null when it is
 * omitted.
 */
using IxvoTro.StructureTranslator.Models.Enums;

namespace IxvoTro.StructureTranslator.Models
{
    public class InstStatusWithPrCode
    {
        public string ProfileCode { get; set; }
        public InstrumentState InstState { get; set; }

        public InstStatusWithPrCode() { }
        public InstStatusWithPrCode(InstrumentState state, string profileCode = null)
        {
            InstState = state;
            ProfileCode = profileCode;
        }
    }

}
