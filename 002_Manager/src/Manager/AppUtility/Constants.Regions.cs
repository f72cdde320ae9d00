using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer.BaseClasses.Regions;
using InterLayer.LanguageSupport;
using static InterLayer.InterLayer;

namespace Manager.AppUtility
{
    /// <summary>
    /// The region and language that the program works in.
    /// </summary>
    public static partial class Constants
    {
        private static SimpleRegion currentRegion;
        private static SimpleRegion autotestChildRegion;

        /// <summary>
        /// Raised (with the new region as sender) when the current region changes.
        /// </summary>
        public static event EventHandler CurrentChildRegionChanged;

        /// <summary>
        /// Raised (with the new region as sender) when the region of the autotest editor changes.
        /// </summary>
        public static event EventHandler AutotestChildRegionChanged;

        /// <summary>
        /// Master regions of the old single-number scheme (their children carry an old mask),
        /// whose instruments take structure names of at most 20 characters.
        /// </summary>
        public static List<int> OldRegions
        {
            get { return IntLayer.DbRegions.Where(m => m.ChildRegions.Any(c => c.OldMaskValue != 0)).Select(m => m.Id).ToList(); }
        }

        /// <summary>
        /// The region (master with its chosen child) that new files, catalogues and editors use.
        /// </summary>
        public static SimpleRegion CurrentRegion
        {
            get { return currentRegion; }
            set
            {
                currentRegion = value;
                CurrentChildRegionChanged?.Invoke(value, EventArgs.Empty);
            }
        }

        public static void SetCurrentRegion(SimpleRegion region)
        {
            CurrentRegion = region;
        }

        /// <summary>
        /// The region of the autotest template being edited.
        /// </summary>
        public static SimpleRegion AutotestChildRegion
        {
            get { return autotestChildRegion; }
            set
            {
                autotestChildRegion = value;
                AutotestChildRegionChanged?.Invoke(value, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The catalogue language loaded and locked by InterlayerUtils.SetInterlayerLanguage.
        /// </summary>
        public static Language CurrentLanguage
        {
            get { return IntLayer.LockedLanguage; }
        }
    }
}
