/*
 * Returns the instrument profiles held by InterLayer.IntLayer to code within this assembly.
 */
namespace InterLayer.DdrLoader.Stores
{
    public static class InstrumentProfilesStore
    {
        internal static Instruments.InstrumentProfiles GetInstrumentProfiles()
        {
            return InterLayer.IntLayer.InstrumentProfiles;
        }
    }
}
