/*
 * Keeps the list of recently used filter files in the application settings and reads and writes
 * those files. Every change to the list is followed by ApplicationSettings.Serialize, so the
 * settings are stored at once. LoadFilters first drops entries whose files no longer exist and
 * then builds a Filter for each remaining path. SaveFilter writes the filter text to its location
 * and then records that location as recently used.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Utils.Serializing;
using ApplicationSettings = Manager.AppUtility.ApplicationSettings;
using static Manager.AppUtility.ApplicationSettings;

namespace Manager.Controls.Browser.Filters
{
    public class FilterWizard : XmlXtraSerializer
    {
        private static List<string> GetAvailableLastUsedFilterFiles()
        {
            var availableLastUsedFilterFiles = new List<string>();

            // Iterates over a copy made by ToList because entries are removed from OpenFilters
            // inside the loop, and removing from the list being enumerated would throw.
            foreach (var lastUsedProject in ApplicationSettingsPoco.OpenFilters.ToList())
            {
                if (File.Exists(lastUsedProject))
                {
                    availableLastUsedFilterFiles.Add(lastUsedProject);
                }
                else
                {
                    // File no longer exists, delete record in settings
                    ApplicationSettingsPoco.OpenFilters.Remove(lastUsedProject);
                }
            }

            // Save changes of the settings
            ApplicationSettings.Serialize();
            return availableLastUsedFilterFiles;
        }

        public static List<Filter> LoadFilters()
        {
            // Each remaining path becomes a Filter, whose constructor reads the file contents
            // immediately.
            return GetAvailableLastUsedFilterFiles().Where(File.Exists).Select(file => new Filter(file)).ToList();
        }

        public static void AddToRecentlyUsed(Filter filter)
        {
            // The Contains check keeps the same location from being listed twice; the settings are
            // serialized even when nothing was added.
            if (!ApplicationSettingsPoco.OpenFilters.Contains(filter.Location))
            {
                ApplicationSettingsPoco.OpenFilters.Add(filter.Location);
            }

            ApplicationSettings.Serialize();
        }

        public static void SaveFilter(Filter filter)
        {
            // IsNew is cleared before the write, so it stays false even if writing the file
            // throws.
            filter.IsNew = false;

            // StreamWriter creates the file or overwrites an existing one completely with the
            // filter text.
            using (var w = new StreamWriter(filter.Location))
            {
                w.Write(filter.FilterString);
            }

            AddToRecentlyUsed(filter);
        }

        public static void RemoveFromRecentlyUsed(Filter filter)
        {
            // The settings are serialized whether or not the location was in the list.
            if (ApplicationSettingsPoco.OpenFilters.Contains(filter.Location))
            {
                ApplicationSettingsPoco.OpenFilters.Remove(filter.Location);
            }

            ApplicationSettings.Serialize();
        }
    }
}
