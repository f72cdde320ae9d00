using System;
using System.IO;
using Newtonsoft.Json;

namespace Manager.AppUtility
{
    /// <summary>
    /// The user's settings, kept as JSON in the application data folder. The region scope
    /// methods are in ApplicationSettings.Regions.cs.
    /// </summary>
    public static partial class ApplicationSettings
    {
        private const string SettingsFileName = "ApplicationSettings.json";
        private const string NewLineDelimiter = "NewLine";

        /// <summary>
        /// The settings object in use.
        /// </summary>
        public static ApplicationSettingsPoco ApplicationSettingsPoco { get; private set; } = new ApplicationSettingsPoco();

        /// <summary>
        /// The same settings object, under the spelling that part of the callers use.
        /// </summary>
        public static ApplicationSettingsPoco ApplicationSettingsPOCO => ApplicationSettingsPoco;

        public static string SettingsFilePath => Path.Combine(Constants.ApplicationDataFolder, SettingsFileName);

        /// <summary>
        /// Writes the settings to the settings file.
        /// </summary>
        public static void Serialize()
        {
            Directory.CreateDirectory(Constants.ApplicationDataFolder);
            File.WriteAllText(SettingsFilePath, JsonConvert.SerializeObject(ApplicationSettingsPoco, Formatting.Indented));
        }

        /// <summary>
        /// Reads the settings file into the settings object and applies its region scope. A missing
        /// file keeps the defaults; an unreadable one keeps the defaults and returns false.
        /// </summary>
        public static bool TryDeserialize()
        {
            if (!File.Exists(SettingsFilePath))
                return true;
            try
            {
                // The welcome page shows the recent files list it was given, so that list is
                // refilled in place rather than replaced.
                var recentlyUsedFiles = ApplicationSettingsPoco.RecentlyUsedFiles;
                ApplicationSettingsPoco = JsonConvert.DeserializeObject<ApplicationSettingsPoco>(
                    File.ReadAllText(SettingsFilePath),
                    new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace })
                    ?? new ApplicationSettingsPoco();
                recentlyUsedFiles.Clear();
                foreach (var file in ApplicationSettingsPoco.RecentlyUsedFiles)
                    recentlyUsedFiles.Add(file);
                ApplicationSettingsPoco.RecentlyUsedFiles = recentlyUsedFiles;
                ApplyDefaultScope();
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Makes the stored scope the current region (ApplicationSettings.Regions.cs).
        /// </summary>
        static partial void ApplyDefaultScope();

        /// <summary>
        /// The text that joins several values of one field: the Delimiter setting, where
        /// "NewLine" stands for a line break.
        /// </summary>
        public static string GetDelimiterCharacter()
        {
            var delimiter = ApplicationSettingsPoco.Delimiter;
            if (string.IsNullOrEmpty(delimiter))
                return ", ";
            return delimiter.Equals(NewLineDelimiter) ? Environment.NewLine : delimiter;
        }
    }
}
