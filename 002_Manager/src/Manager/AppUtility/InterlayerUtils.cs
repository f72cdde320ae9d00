using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Statuses;
using InterLayer.Instruments;
using InterLayer.LanguageSupport;
using IxvoTro.BaseStructures;
using static InterLayer.InterLayer;

namespace Manager.AppUtility
{
    /// <summary>
    /// Lookups in the reference catalogue (instruments, regions, languages, statuses) for the
    /// data the program reads from instruments and files.
    /// </summary>
    public static class InterlayerUtils
    {
        private static InstrumentProfile GetInstrumentProfile(string profileCode)
        {
            return IntLayer.Instruments.SelectMany(x => x.Profiles).FirstOrDefault(x => x.ProfileCode == profileCode);
        }

        /// <summary>
        /// The catalogue profile of the instrument, or null for an unknown profile.
        /// </summary>
        public static InstrumentProfile GetInstrumentProfile(this StructureInstrument instrument)
        {
            return GetInstrumentProfile(instrument.ProfileCode);
        }

        /// <summary>
        /// The catalogue instrument that has the instrument's profile, or null.
        /// </summary>
        public static Instrument GetInstrumentDefinition(StructureInstrument instrument)
        {
            return IntLayer.Instruments.FirstOrDefault(x => x.Profiles.Any(p => p.ProfileCode == instrument.ProfileCode));
        }

        /// <summary>
        /// True for an instrument of the catalogue's old generation (not marked new).
        /// </summary>
        public static bool IsOldGenerationInstrument(StructureInstrument instrument)
        {
            var definition = GetInstrumentDefinition(instrument);
            return definition != null && !definition.isNew;
        }

        public static bool isSupportedInstrument(string profileCode)
        {
            return GetInstrumentProfile(profileCode) != null;
        }

        /// <summary>
        /// The first region of the instrument's profile, or null for an unknown profile.
        /// </summary>
        public static SimpleRegion GetInstrumentRegion(StructureInstrument instrument)
        {
            return GetInstrumentProfile(instrument.ProfileCode)?.InRegions.FirstOrDefault();
        }

        /// <summary>
        /// The instrument's region with only its first child region.
        /// </summary>
        public static SimpleRegion GetInstrumentChildRegion(this StructureInstrument instrument)
        {
            var region = GetInstrumentRegion(instrument);
            if (region == null)
                return null;
            var firstChild = SimpleRegionRepository.GetRegion(region).ChildRegions.First();
            return SimpleRegionRepository.GetSimpleRegion(firstChild);
        }

        /// <summary>
        /// The regions this build offers: its one region, or all of the catalogue.
        /// </summary>
        public static DataRegions GetSupportedRegions()
        {
            var dealer = DealerSpecificPropertiesBase.Current;
            var regions = new DataRegions();
            foreach (var region in IntLayer.DbRegions.Where(x => !dealer.isOnlyOneRegionSet || x.Id == dealer.MasterRegion))
            {
                regions.Add(region);
            }
            return regions;
        }

        private static Language FindLanguage(CultureInfo culture)
        {
            if (culture == null)
                return null;
            return IntLayer.Languages.FirstOrDefault(x => string.Equals(x.LanguageCode, culture.Name, StringComparison.OrdinalIgnoreCase))
                ?? IntLayer.Languages.FirstOrDefault(x => string.Equals(x.LanguageCode, culture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Loads and locks the catalogue language of the culture; false when the catalogue has none.
        /// </summary>
        public static bool SetInterlayerLanguage(CultureInfo culture)
        {
            var language = FindLanguage(culture);
            if (language == null)
                return false;
            IntLayer.LoadAndLockLanguage(language);
            return true;
        }

        /// <summary>
        /// The catalogue language of the culture, else of the fallback culture, else the locked one.
        /// </summary>
        public static Language GetInterlayerLanguage(CultureInfo culture, CultureInfo fallbackCulture)
        {
            return FindLanguage(culture) ?? FindLanguage(fallbackCulture) ?? IntLayer.LockedLanguage;
        }

        /// <summary>
        /// The status stored in a file's S element (a GeneralStatus name or number); a missing or
        /// unknown value gives the default status.
        /// </summary>
        public static GeneralStatusWraper GetGeneralStatus(XElement statusElement)
        {
            return GeneralStatusWraper.TryParse((string)statusElement, out var status)
                ? status
                : new GeneralStatusWraper(default(GeneralStatus));
        }
    }
}
