/*
 * Tests the static ApplicationSettings store, the recent files list kept through SettingsHelper,
 * the delimiter setting and IniFile. WithoutUserSettings moves the real settings file aside and
 * runs the test. In finally it deletes whatever the test wrote, restores the user's file and
 * reloads it, so the shared static settings return to the user's values. Tests that save and then
 * clear memory expect TryDeserialize to bring the saved values back. An unreadable file must leave
 * the in-memory values alone.
 */
using System;
using System.Globalization;
using System.IO;
using Common;
using Manager.AppUtility;
using Manager.Helpers;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class SettingsTests
    {
        /// <summary>
        /// Runs the action with the settings file moved aside, and puts the user's file back.
        /// </summary>
        internal static void WithoutUserSettings(Action action)
        {
            var path = ApplicationSettings.SettingsFilePath;
            var backup = path + ".testbackup";
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (File.Exists(path))
                File.Move(path, backup);
            try
            {
                action();
            }
            finally
            {
                File.Delete(path);
                if (File.Exists(backup))
                    File.Move(backup, path);
                // Reloading after the restore replaces the values the test changed in the static
                // settings.
                ApplicationSettings.TryDeserialize();
            }
        }

        [Fact]
        public void SettingsSurviveSaveAndLoad()
        {
            WithoutUserSettings(() =>
            {
                ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles.Insert(0, "a.solrerel");
                // Two entries with key 7: AddOrModify must replace rather than add, so after
                // reload only "y" remains.
                ApplicationSettings.ApplicationSettingsPOCO.LastUsedObjectParameters.AddOrModify(new LastUsedParameter(7, "x"));
                ApplicationSettings.ApplicationSettingsPOCO.LastUsedObjectParameters.AddOrModify(new LastUsedParameter(7, "y"));
                // Report id 43 with a German culture checks that the culture name survives
                // serialization.
                ApplicationSettings.ApplicationSettingsPOCO.LastUsedReports[43] = new LastUsedReport(43, new CultureInfo("de-DE"));
                ApplicationSettings.Serialize();
                // Clearing memory after saving means the asserts below pass only if the file
                // brought the values back.
                ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles.Clear();

                Assert.True(ApplicationSettings.TryDeserialize());
                Assert.Equal("a.solrerel", ApplicationSettings.ApplicationSettingsPOCO.RecentlyUsedFiles[0]);
                Assert.Equal("y", Assert.Single(ApplicationSettings.ApplicationSettingsPoco.LastUsedObjectParameters).Value);
                Assert.Equal("de-DE", ApplicationSettings.ApplicationSettingsPoco.LastUsedReports[43].CultureInfo.Name);
            });
        }

        private class CloudFile : ICloudFileInfo
        {
            public string FolderName { get; set; }
            public string FileName { get; set; }
            public string ProjectKey { get; set; }
            public string ProjectName { get; set; }
        }

        [Fact]
        public void RecentFilesKeepTheNewestFifteenWithCloudFilesAmongThem()
        {
            WithoutUserSettings(() =>
            {
                var recent = ApplicationSettings.ApplicationSettingsPOCO.RecentlyUsedFiles;
                recent.Clear();
                // Sixteen adds into a list capped at fifteen push out p0, the oldest, leaving p15
                // down to p1.
                for (int i = 0; i < 16; i++)
                    SettingsHelper.AddFileToRecentOpened($"p{i}.solrerel");
                // Re-adding p3 moves it to the front instead of duplicating it; the cloud file
                // then goes in front and p1 drops off, leaving cloud, p3, p15 as the first three.
                SettingsHelper.AddFileToRecentOpened("p3.solrerel");
                SettingsHelper.AddCloudFileToRecentlyOpened(new CloudFile { FolderName = "/site/", FileName = "a.solrerel", ProjectKey = "PRJ", ProjectName = "Site" });

                Assert.Equal(15, recent.Count);
                Assert.DoesNotContain("p0.solrerel", recent);
                Assert.Equal("p3.solrerel", SettingsHelper.RecentlyUsedFile.ResolveFile(recent[1]).Name);
                Assert.Equal("p15.solrerel", recent[2]);
                // The cloud entry is stored in the same string list in a form ResolveFile rejects;
                // ResolveCloudFile turns it back into folder, file name, key and project name.
                Assert.Null(SettingsHelper.RecentlyUsedFile.ResolveFile(recent[0]));
                var cloud = SettingsHelper.RecentlyUsedFile.ResolveCloudFile(recent[0]);
                Assert.Equal("/site/a.solrerel PRJ Site", cloud.FolderName + cloud.FileName + " " + cloud.ProjectKey + " " + cloud.ProjectName);
                // Reloading from the settings file must succeed and still give fifteen entries.
                Assert.True(ApplicationSettings.TryDeserialize());
                Assert.Equal(15, ApplicationSettings.ApplicationSettingsPOCO.RecentlyUsedFiles.Count);
            });
        }

        [Fact]
        public void UnreadableSettingsFileKeepsTheSettings()
        {
            WithoutUserSettings(() =>
            {
                ApplicationSettings.ApplicationSettingsPoco.Operator = "kept";
                // Malformed JSON replaces the file; the value set just before must stay in memory
                // when loading fails.
                File.WriteAllText(ApplicationSettings.SettingsFilePath, "{ not json");

                Assert.False(ApplicationSettings.TryDeserialize());
                Assert.Equal("kept", ApplicationSettings.ApplicationSettingsPoco.Operator);
            });
        }

        [Theory]
        [InlineData("NewLine", "\n")]
        [InlineData(";", ";")]
        public void DelimiterJoinsValues(string setting, string joined)
        {
            // Delimiter is static state shared with other tests, so the old value is put back in
            // finally.
            var before = ApplicationSettings.ApplicationSettingsPoco.Delimiter;
            ApplicationSettings.ApplicationSettingsPoco.Delimiter = setting;
            try
            {
                // CRLF is folded to LF so the NewLine row passes whichever line ending the setting
                // produces.
                Assert.Equal(joined, ApplicationSettings.GetDelimiterCharacter().Replace("\r\n", "\n"));
            }
            finally
            {
                ApplicationSettings.ApplicationSettingsPoco.Delimiter = before;
            }
        }

        [Fact]
        public void ProgramIniKeepsTheLanguage()
        {
            // A Guid-named file in temp keeps the test away from the program's own ini.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                var ini = new IniFile(path);
                // Program starts with English when no language is stored (null makes CultureInfo throw).
                Assert.Null(ini.Read("Language", null));
                ini.Write("Language", "de-DE");
                // Writing the key twice must leave one value, and a fresh IniFile on the same path
                // reads the latest, fr-FR.
                ini.Write("Language", "fr-FR");

                Assert.Equal("fr-FR", new IniFile(path).Read("Language"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
