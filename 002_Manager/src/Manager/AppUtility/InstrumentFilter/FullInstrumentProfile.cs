using System.Collections.Generic;
using InterLayer.AreaGroups;
using InterLayer.Instruments;

namespace Manager.AppUtility.InstrumentFilter
{
    /// <summary>
    /// A catalogue instrument with one of its profiles: the instrument filter of a region.
    /// </summary>
    public class FullInstrumentProfile
    {
        public FullInstrumentProfile(Instrument instrument, InstrumentProfile profile)
        {
            Instrument = instrument;
            Profile = profile;
        }

        public Instrument Instrument { get; }

        public InstrumentProfile Profile { get; }

        /// <summary>
        /// The area groups of the profile, which group the profiles in the filter list.
        /// </summary>
        public IEnumerable<AreaGroup> Groups => Profile?.AreaGroups;

        /// <summary>
        /// Shown in the status bar, for example "MI 3155 (ABCD)".
        /// </summary>
        public string Caption => Instrument == null || Profile == null ? null : $"{Instrument.Name} ({Profile.ProfileCode})";
    }
}
