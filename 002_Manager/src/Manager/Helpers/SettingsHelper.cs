/*
 * Maintains the two recently-used lists kept in application settings, one for ordinary files and
 * one for autotest files. Local files are stored as plain paths and cloud files as the prefix
 * cloud: followed by their JSON form, so one string list holds both and the Resolve methods tell
 * them apart by that prefix. Every addition moves the entry to the front, caps the list at fifteen
 * and saves the settings at once.
 */
using AppUtility;
using Common;
using DevExpress.Utils;
using InterLayer;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using Manager.Helpers;
using Manager.Util;
using Manager.Util.Exceptions;
using Newtonsoft.Json;
using ResourceDealer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Linq;
using Properties = ResourceDealer.Properties;


namespace Manager.Helpers
{
    public static class SettingsHelper
    {
        private const int MaxShownFiles = 15;
        private const string CloudFilePrefix = "cloud:";

        /// <summary>
        /// Writes whatever public properties the concrete ICloudFileInfo has; ResolveCloudFile
        /// reads back only the four CloudFileInfo properties.
        /// </summary>
        public static string SerializeAsSettingsValue(this ICloudFileInfo file)
        {
            return CloudFilePrefix + JsonConvert.SerializeObject(file);
        }

        /// <summary>
        /// A null value throws here, so callers must pass a real setting string.
        /// </summary>
        public static bool IsCloudFileSetting(string value)
        {
            return value.StartsWith(CloudFilePrefix);
        }

        public static class RecentlyUsedFile
        {
            public static FileInfo ResolveFile(string settingValue)
            {
                return IsCloudFileSetting(settingValue) ? null : new FileInfo(settingValue);
            }

            /// <summary>
            /// Strips the six-character prefix before deserializing, so a value such as cloud:{...}
            /// yields a CloudFileInfo and a plain path yields null.
            /// </summary>
            public static ICloudFileInfo ResolveCloudFile(string settingValue)
            {
                return IsCloudFileSetting(settingValue)
                    ? JsonConvert.DeserializeObject<CloudFileInfo>(settingValue.Remove(0, CloudFilePrefix.Length))
                    : null;
            }
            
            private class CloudFileInfo : ICloudFileInfo
            {
                public string FolderName { get; set; }

                public string FileName { get; set; }

                public string ProjectKey { get; set; }

                public string ProjectName { get; set; }
            }
        }

        public static void AddFileToRecentOpened(string filename)
        {
            AddRecentFile(filename, ApplicationSettings.ApplicationSettingsPOCO.RecentlyUsedFiles);
        }

        public static void AddFileToRecentlyOpenedAutotests(string filename)
        { 
            AddRecentFile(filename, ApplicationSettings.ApplicationSettingsPOCO.RecentlyUsedAutotestFiles);
        }

        public static void AddCloudFileToRecentlyOpened(ICloudFileInfo file)
        {
            AddRecentFile(file.SerializeAsSettingsValue(), ApplicationSettings.ApplicationSettingsPOCO.RecentlyUsedFiles);
        }

        public static void AddCloudFileToRecentlyOpenedAutotests(ICloudFileInfo file)
        {
            AddRecentFile(file.SerializeAsSettingsValue(), ApplicationSettings.ApplicationSettingsPOCO.RecentlyUsedAutotestFiles);
        }

        public static void SaveSettings()
        {
            ApplicationSettings.Serialize();
        }
        
        private static void AddRecentFile(string file, ObservableCollection<string> recentFiles)
        {
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            // Matching is ordinal and case-sensitive, so paths differing only in letter case stay
            // as separate entries.
            var samePathFile =
                recentFiles.FirstOrDefault(e => string.CompareOrdinal(e, file) == 0);
            if (!string.IsNullOrEmpty(samePathFile))
            {
                recentFiles.Remove(samePathFile);
            }
                
            // Index 0 keeps the newest file first; re-adding an existing entry moves it to the
            // front instead of duplicating it.
            recentFiles.Insert(0, file);
            EnsureSizeLimits(recentFiles);
            
            ApplicationSettings.Serialize();
        }
        
        private static void EnsureSizeLimits(ObservableCollection<string> recentFiles)
        {
            // Trims from the end: with fifteen entries present, adding a new one drops the oldest
            // and leaves fifteen.
            while (recentFiles.Count > MaxShownFiles)
            {
                recentFiles.RemoveAt(recentFiles.Count - 1);
            }
        }
    }
}
