using System;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility.InstrumentFilter;

namespace Manager.AppUtility
{
    /// <summary>
    /// The instrument profile that filters measurements and parameters, stored per region.
    /// </summary>
    public static partial class Constants
    {
        /// <summary>
        /// Raised (with the new profile, or null, as sender) when the filter of the current
        /// region changes.
        /// </summary>
        public static event EventHandler CurrentInstrumentChanged;

        /// <summary>
        /// The instrument filter of the current region, or null.
        /// </summary>
        public static FullInstrumentProfile CurrentInstrument { get; private set; }

        /// <summary>
        /// Stores the profile (null clears it) as the filter of the region; when the region is the
        /// current one it becomes CurrentInstrument.
        /// </summary>
        public static void SetInstrumentFilter(FullInstrumentProfile profile, SimpleRegion region)
        {
            var filters = ApplicationSettings.ApplicationSettingsPoco.InstrumentFilters;
            var key = RegionHelper.GetRegionValue(region);
            if (profile == null)
                filters.Remove(key);
            else
                filters[key] = new InstrumentFilterSetting { MiName = profile.Instrument.Name, ProfileCode = profile.Profile.ProfileCode };
            ApplicationSettings.Serialize();

            if (RegionHelper.Equal(region, CurrentRegion))
            {
                CurrentInstrument = profile;
                CurrentInstrumentChanged?.Invoke(profile, EventArgs.Empty);
            }
        }

        public static void ClearInstrumentFilter(SimpleRegion region)
        {
            SetInstrumentFilter(null, region);
        }
    }
}
