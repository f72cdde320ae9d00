using System.Collections.Generic;
using System.Linq;
using InterLayer.BaseClasses.Regions;
using Ion.Tools.Results;
using static InterLayer.InterLayer;

namespace Manager.AppUtility.InstrumentFilter
{
    /// <summary>
    /// Finds the catalogue's instruments and profiles that a region offers as instrument filters,
    /// and the filter stored for a region in the settings.
    /// </summary>
    public static class InstrumentHelper
    {
        /// <summary>
        /// Every instrument with each of its profiles made for the region (profiles of the
        /// development region only with Nadstandard); null when the region has none.
        /// </summary>
        public static InstrumnetProfileGroup GetInstrumentsInRegion(SimpleRegion region)
        {
            var profiles = new List<FullInstrumentProfile>();
            foreach (var instrument in IntLayer.Instruments)
            {
                var inRegion = new InterLayer.Instruments.InstrumentProfiles();
                inRegion.AddRange(instrument.Profiles.Where(p => p != null));
                profiles.AddRange(inRegion.GetByRegion(region, !Constants.Nadstandard)
                    .Select(profile => new FullInstrumentProfile(instrument, profile)));
            }
            return profiles.Count == 0 ? null : new InstrumnetProfileGroup(profiles);
        }

        /// <summary>
        /// The instrument filter stored in the settings for the region, when the region still
        /// offers that instrument and profile.
        /// </summary>
        public static Result<FullInstrumentProfile> GetInstrumentForRegion(SimpleRegion region)
        {
            if (!ApplicationSettings.ApplicationSettingsPoco.InstrumentFilters.TryGetValue(RegionHelper.GetRegionValue(region), out var filter))
                return Result.Fail<FullInstrumentProfile>("No instrument filter is stored for the region");
            return TryGetInstrumentFromNameAndProfile(filter.MiName, filter.ProfileCode, region);
        }

        /// <summary>
        /// The region's instrument of that name with the profile of that code.
        /// </summary>
        public static Result<FullInstrumentProfile> TryGetInstrumentFromNameAndProfile(string miName, string profileCode, SimpleRegion region)
        {
            var profile = GetInstrumentsInRegion(region)?.RetrieveAllProfiles()
                .FirstOrDefault(p => p.Instrument.Name == miName && p.Profile.ProfileCode == profileCode);
            if (profile == null)
                return Result.Fail<FullInstrumentProfile>($"The instrument {miName} with profile {profileCode} is not made for the region");
            return Result.Ok(profile);
        }

        /// <summary>
        /// The same catalogue instrument with the same profile.
        /// </summary>
        public static bool AreInstrumentsSame(FullInstrumentProfile first, FullInstrumentProfile second)
        {
            if (first == null || second == null)
                return first == second;
            return first.Instrument?.Id == second.Instrument?.Id && first.Profile?.ProfileCode == second.Profile?.ProfileCode;
        }
    }
}
