using InterLayer.BaseClasses.Regions;
using static InterLayer.InterLayer;

namespace Manager.AppUtility
{
    /// <summary>
    /// The region scope that the settings keep: DefaultScope is the master region, and
    /// ScopeWorkDictionary holds the child region chosen for each master.
    /// </summary>
    public static partial class ApplicationSettings
    {
        /// <summary>
        /// The stored scope as a region (master with its chosen child), or null when the scope
        /// or its child is not in the reference regions.
        /// </summary>
        public static SimpleRegion GetDefaultChildRegion()
        {
            var childId = ApplicationSettingsPoco.ScopeWorkDictionary.GetChildRegion(ApplicationSettingsPoco.DefaultScope);
            if (!childId.HasValue)
                return null;
            var child = IntLayer.DbRegions.GetFromChildsById(ApplicationSettingsPoco.DefaultScope, childId.Value);
            return child == null ? null : SimpleRegionRepository.GetSimpleRegion(child);
        }

        /// <summary>
        /// Reads the settings file and returns its scope, or null when none is stored.
        /// </summary>
        public static SimpleRegion ReaddRegionFromSettings()
        {
            TryDeserialize();
            return GetDefaultChildRegion();
        }

        /// <summary>
        /// Makes the master region the stored scope (with the child already chosen for it).
        /// </summary>
        public static void SetDefaultScope(int masterRegionId)
        {
            ApplicationSettingsPoco.DefaultScope = masterRegionId;
            Serialize();
        }

        /// <summary>
        /// Makes the child region the chosen child of its master and that master the stored scope.
        /// </summary>
        public static void SetDefaultScope(DataBaseRegion childRegion)
        {
            SetScopeWork(childRegion.Parrent.Id, childRegion.Id);
            SetDefaultScope(childRegion.Parrent.Id);
        }

        /// <summary>
        /// Makes the region (master with one child) the stored scope.
        /// </summary>
        public static void SetDefaultScope(SimpleRegion region)
        {
            SetDefaultScope(SimpleRegionRepository.GetRegion(region).ChildRegions[0]);
        }

        /// <summary>
        /// True when an instrument filter is stored for the region.
        /// </summary>
        public static bool InstrumentExistsForRegion(SimpleRegion region)
        {
            return ApplicationSettingsPoco.InstrumentFilters.ContainsKey(RegionHelper.GetRegionValue(region));
        }

        private static void SetScopeWork(int masterRegionId, int childRegionId)
        {
            ApplicationSettingsPoco.ScopeWorkDictionary.RemoveAll(x => x.Region == masterRegionId);
            ApplicationSettingsPoco.ScopeWorkDictionary.Add(new ScopeWork(masterRegionId, childRegionId));
        }

        static partial void ApplyDefaultScope()
        {
            var region = GetDefaultChildRegion();
            if (region != null)
                Constants.CurrentRegion = region;
        }
    }
}
