using System.Collections.Generic;

namespace Manager.AppUtility.InstrumentFilter
{
    /// <summary>
    /// The instrument profiles that one region offers as instrument filters.
    /// </summary>
    public class InstrumnetProfileGroup
    {
        private readonly List<FullInstrumentProfile> profiles;

        public InstrumnetProfileGroup(IEnumerable<FullInstrumentProfile> profiles)
        {
            this.profiles = new List<FullInstrumentProfile>(profiles);
        }

        public IEnumerable<FullInstrumentProfile> RetrieveAllProfiles()
        {
            return profiles;
        }
    }
}
