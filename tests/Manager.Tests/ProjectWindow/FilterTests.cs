/*
 * Tests saving browser filters and the recently used filter list kept in the static settings.
 * WithFilterFolder moves the settings file aside, empties OpenFilters and gives the test a fresh
 * temp folder for .flt files. In finally it restores and reloads the user's settings and deletes
 * the folder. SaveFilter must write the filter string to its Location and record it once, and
 * LoadFilters must drop entries whose file is gone.
 */
using System;
using System.IO;
using Manager.AppUtility;
using Manager.Controls.Browser.Filters;
using Xunit;

namespace Manager.Tests.ProjectWindow
{
    public class FilterTests
    {
        /// <summary>
        /// Runs the action with the settings file moved aside and a folder for filter files, and puts the user's file back.
        /// </summary>
        private static void WithFilterFolder(Action<string> action)
        {
            var path = ApplicationSettings.SettingsFilePath;
            var backup = path + ".filtertestbackup";
            var folder = Path.Combine(Path.GetTempPath(), "filters-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Directory.CreateDirectory(folder);
            if (File.Exists(path))
                File.Move(path, backup);
            try
            {
                // OpenFilters is cleared in memory because moving the file aside doesn't reset
                // settings already loaded.
                ApplicationSettings.ApplicationSettingsPoco.OpenFilters.Clear();
                action(folder);
            }
            finally
            {
                File.Delete(path);
                if (File.Exists(backup))
                    File.Move(backup, path);
                ApplicationSettings.TryDeserialize();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SavedFilterIsWrittenAndLoadsFromTheRecentList()
        {
            WithFilterFolder(folder =>
            {
                // Location is set here, so saving writes into the temp folder.
                var filter = new Filter("Failed", "[Status] = 'Failed'", true) { Location = Path.Combine(folder, "Failed.flt") };

                FilterWizard.SaveFilter(filter);
                // Saving twice must still leave a single recent entry, which the Single below
                // checks.
                FilterWizard.SaveFilter(filter);

                Assert.False(filter.IsNew);
                // The file holds exactly the filter string and nothing else.
                Assert.Equal("[Status] = 'Failed'", File.ReadAllText(filter.Location));
                var loaded = Assert.Single(FilterWizard.LoadFilters());
                Assert.Equal("Failed", loaded.Name);
                Assert.Equal(filter.FilterString, loaded.FilterString);
            });
        }

        [Fact]
        public void FilterWhoseFileIsGoneDropsOutOfTheRecentList()
        {
            WithFilterFolder(folder =>
            {
                var kept = new Filter("Kept", "[A] = 1") { Location = Path.Combine(folder, "Kept.flt") };
                var gone = new Filter("Gone", "[B] = 2") { Location = Path.Combine(folder, "Gone.flt") };
                FilterWizard.SaveFilter(kept);
                FilterWizard.SaveFilter(gone);
                // Deleting one file leaves a recent entry pointing at nothing.
                File.Delete(gone.Location);

                Assert.Equal("Kept", Assert.Single(FilterWizard.LoadFilters()).Name);
                // Loading must also remove the dead path from OpenFilters, not just leave it out
                // of the returned filters.
                Assert.DoesNotContain(gone.Location, ApplicationSettings.ApplicationSettingsPoco.OpenFilters);

                // After the last entry is removed the list is empty, though Kept.flt still exists
                // on disk.
                FilterWizard.RemoveFromRecentlyUsed(kept);
                Assert.Empty(FilterWizard.LoadFilters());
            });
        }
    }
}
