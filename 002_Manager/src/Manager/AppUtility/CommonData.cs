using System;
using System.Collections.Generic;
using System.Drawing;
using Manager.Util;
using ResourceDealer;
using Manager.AppUtility.Properties;
using Common;
using InterLayer.BaseClasses.Regions;
using System.Security.Principal;
using System.IO;
using Manager.Util.Exceptions;
using InterLayer.Common.Statuses;
using InterLayer.Common;

namespace Manager.AppUtility
{
    /// <summary>
    /// Common data.
    /// </summary>
    public static class CommonData
    {
        /// <summary>
        /// Captured once when the type initializes, so later changes to
        /// DealerSpecificPropertiesBase.Current are not seen here.
        /// </summary>
        private static DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// Lookup ignores case, so "elsalix" and "Elsalix" both map to ELSALIX.
        /// </summary>
        private static readonly Dictionary<string, OEMVersion> oemsByName = new Dictionary<string, OEMVersion>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"ELSALIX", OEMVersion.ELSALIX},
            {"ELLATRA", OEMVersion.ELLATRA},
            {"TELVEREN", OEMVersion.TELVEREN},
            {"CA", OEMVersion.CA},
            {"PELSARIX", OEMVersion.PELSARIX},
            {"ZALVITRO", OEMVersion.ZALVITRO},
            {"MIVATOR", OEMVersion.MIVATOR},
            {"RENBERIA", OEMVersion.RENBERIA},
            {"VALRINIX", OEMVersion.VALRINIX}
        };

        /// <summary>
        /// OEM version.
        /// </summary>
        public enum OEMVersion { ELSALIX, ELLATRA, TELVEREN, CA, PELSARIX, ZALVITRO, MIVATOR, RENBERIA, VALRINIX, Dravedor, MELVIRIX }

        public static string GetStatusText(short status)
        {
            // The short is cast to Status without a range check, and a value outside the enum is
            // passed to the converter as it is.
            string StatusText = EnumToHumanReadableConverter.StringFor((Status)status, Manager.AppUtility.Properties.Resources.ResourceManager);
            return StatusText;
        }
        public static string GetStatusText(Status status)
        {
            return GetStatusText((short)status);
        }
        public static Status GetStatusEnum(string s)
        {
            Status status = (Status)EnumToHumanReadableConverter.GetEnumFor(s, typeof(Status), Manager.AppUtility.Properties.Resources.ResourceManager);
            return status;
        }

        /// <summary>
        /// Test status color.
        /// </summary>
        public static Color? GetStatusColor(short testStatus)
        {
            // Only Pass and Fail have a color. Every other status returns null, so callers keep
            // their default color.
            Status status = (Status)testStatus;
            Color? strResult;
            switch (status)
            {
                case Status.Pass:
                    strResult = Color.Green;
                    break;
                case Status.Fail:
                    strResult = Color.Red;
                    break;
                default:
                    strResult = null;
                    break;
            }
            return strResult;
        }

        public static string CurrentUserName
        {
            get
            {
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                string name = string.Empty;
                //name is mandatory and needs to be in special format
                //name parameter contains backward slash '\'
                try
                {
                    int i = wi.Name.IndexOf('\\') + 1;
                    name = wi.Name.Substring(i);
                }
                catch { }
                return name;
            }
        }

        public static FileInfo GetTempDatabaseFileInfo()
        {
            // A fresh GUID under the temp folder gives a unique path. The file itself is not
            // created.
            string tempFilePath = Path.GetTempPath() + Guid.NewGuid().ToString();

            var result = new FileInfo(tempFilePath);
            return result;
        }

        public static string GetMyDocumentsFolder()
        {
            // For example, Documents\<Company>\MTLink, built from the assembly company attribute
            // and AppShortName.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                , ApplicationInfoBase.Current.Company
                , ApplicationInfoBase.Current.AppShortName);
        }

        public static string GetDefaultFolder()
        {
            string defaultFolder = string.Empty;

            // A configured database folder takes priority, and the documents folder is used only
            // when the setting is null or empty.
            if (!string.IsNullOrEmpty(ApplicationSettings.ApplicationSettingsPOCO.DatabasePathFolder))
            {
                defaultFolder = ApplicationSettings.ApplicationSettingsPOCO.DatabasePathFolder;
            }
            else
            {
                defaultFolder = GetMyDocumentsFolder();
            }
            return defaultFolder;
        }

        /// <summary>
        /// Method translates resource name to text.
        /// </summary>
        /// <param name="resourceName">Resource name.</param>
        /// <returns>Translated text or resource name.</returns>
        public static string Translate(string resourceName)
        {
            //return resource name to warn the user that no language is appropriate to his culture
            if (string.IsNullOrEmpty(resourceName))
                return string.Empty;

            //resource manager variable gets value when calling of this method
            string result = Resources.ResourceManager.GetString(resourceName);

            // When the lookup fails, the key itself is shown so that the text is never blank. The
            // miss is traced in DEBUG builds only.
            if (string.IsNullOrEmpty(result))
            {
                result = resourceName;

                notify(resourceName);
            }


            return result;
        }

        /// <summary>
        /// Method translates resource name to text.
        /// </summary>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="alternativeText">Text to be used when no resource can be obtained.</param>
        /// <returns>Translated text or resource name.</returns>
        public static string Translate(string resourceName, string alternativeText)
        {
            // Unlike the one-argument overload, this one falls back to the caller's text and does
            // not log the miss.
            if (string.IsNullOrEmpty(resourceName))
                return alternativeText;

            string result = Resources.ResourceManager.GetString(resourceName);

            if (string.IsNullOrEmpty(result))
                result = alternativeText;

            return result;
        }

        /// <summary>
        /// Calls to this method, including the argument evaluation, are removed in builds that do
        /// not define DEBUG.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private static void notify(string resourceName)
        {
            MLogger.Logger.Trace("Resource not available for '{0}'.", resourceName);
        }

        public static ThreeStateStatus GetThreeStateStatus(bool success)
        {
            if (success)
            {
                return ThreeStateStatus.Success;
            }
            else
            {
                return ThreeStateStatus.Failure;
            }
        }

        
        
        

        /// <summary>
        /// Merges two statuses by precedence: Aborted wins over everything, then Running, then Fail
        /// or Pass. Skipped and NotStarted give way to the other status. For example, Pass merged
        /// with Running gives Running, Pass with Fail gives the first, and Skipped with Pass gives
        /// Pass.
        /// </summary>
        public static GeneralStatusWraper CompareWith(this GeneralStatusWraper firstStatus, GeneralStatusWraper secondStatus)
        {
            switch (firstStatus.Value)
            {
                case GeneralStatus.Aborted:
                    return firstStatus;
                case GeneralStatus.Skipped:
                case GeneralStatus.NotStarted:
                    return secondStatus;
                case GeneralStatus.Fail:
                case GeneralStatus.Pass:
                    // Swaps the arguments so that the higher-precedence second status decides the
                    // result.
                    if (secondStatus.Value != GeneralStatus.Pass && secondStatus.Value != GeneralStatus.Fail)
                        return secondStatus.CompareWith(firstStatus);
                    else
                        return firstStatus;
                case GeneralStatus.Running:
                    // A Pass or Fail second status gives way to Running. Any other non-running second
                    // status is handled by swapping the arguments. Aborted then wins, and Skipped or
                    // NotStarted give back the Running status.
                    if (secondStatus.Value != GeneralStatus.Running && secondStatus.Value != GeneralStatus.Pass && secondStatus.Value != GeneralStatus.Fail)
                        return secondStatus.CompareWith(firstStatus);
                    else
                        return firstStatus;
            }
            // Reached for values not listed above, which are kept unchanged.
            return firstStatus;
        }

        public static OEMVersion? GetOEM(string oemName)
        {
            // Returns null for unknown names. A null name throws from the dictionary.
            if (oemsByName.ContainsKey(oemName))
                return oemsByName[oemName];
            return null;
        }

        //zavedena nova hierarchie. zpetne kompatilibitni musi byt zachovana STROM
        public static List<int> oldInstalationRegionIds = new List<int> { 4001, 4002, 4003, 4004, 4005, 4006, 4007, 4010, 4011, 7001 };
        /// <summary>
        /// max uroven vanoreni do stromu v konkretnim oem a instalacni oblasti
        /// </summary>
        public static int MaxTreeListLevels(int region)
        {
            // Regions of the old installation hierarchy allow only 5 levels. All other regions
            // allow 99.
            if (oldInstalationRegionIds.Contains(region))
                return 5;
            else
                return 99;
        }
        /// <summary>
        /// max delka nazvu objektu ve stromu v konkretni oem a instalacni oblasti
        /// </summary>
        public static int MaxTreeListNameLength(int region)
        {
            // Regions of the old installation hierarchy limit names to 20 characters. All other
            // regions allow 50.
            if (oldInstalationRegionIds.Contains(region))
                return 20;
            else
                return 50;
        }

        /// <summary>
        /// Gets information whether the running software is of Elsalix's version.
        /// </summary>
        /// <returns>True if the running software is Elsalix's version. False otherwise.</returns>
        public static bool IsElsalixSW()
        {
            return Manager.AppUtility.CommonData.DealerSpecificProperties.OEMVersion == OEMVersion.ELSALIX;
        }
    }
}
