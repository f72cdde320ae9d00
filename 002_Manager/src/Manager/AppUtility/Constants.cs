using System;
using System.Drawing;
using System.IO;

namespace Manager.AppUtility
{
    /// <summary>
    /// Application-wide constants: file extensions and folders, edition flags set at start, fonts
    /// and report defaults. The current region, language and instrument filter are in
    /// Constants.Regions.cs.
    /// </summary>
    public static partial class Constants
    {
        #region Edition flags (set by Program from the command line)

        /// <summary>
        /// Service edition: checksum and owner checks only warn, schema check of opened files.
        /// </summary>
        public static bool Nadstandard { get; set; }

        /// <summary>
        /// A checksum mismatch of an opened project only shows a message.
        /// </summary>
        public static bool DALVORIX { get; set; }

        public static bool DEMO { get; set; }

        /// <summary>
        /// Repair edition: a checksum mismatch of an opened project only shows a message.
        /// </summary>
        public static bool FileFixer { get; set; }

        public static bool IsShowRowHeighQuestion { get; set; }

        public static bool IsDebugMode { get; set; }

        #endregion

        #region File extensions and folders

        public const string ZIP_FILE_EXTENSION = ".solrerel";
        public const string AUTOTEST_ZIP_FILE_EXTENSION = ".atmpx";
        public const string APAT_EXPORT_FILE_EXTENSION = ".apat";
        public const string PATLINK_EXPORT_FILE_EXTENSION = ".pat";

        /// <summary>
        /// Folder of the attachments inside a project file.
        /// </summary>
        public const string ATTACHMENT_FOLDER = "attach";

        /// <summary>
        /// Folder of the step images inside an autotest template file.
        /// </summary>
        public const string AUTOTEST_IMAGE_FOLDER = "images";

        public const string PrintoutLogoFileName = "PrintoutLogo.png";
        public const string BasicReportLogo1FileName = "BasicReportLogo1.png";
        public const string BasicReportLogo2FileName = "BasicReportLogo2.png";

        /// <summary>
        /// Key of the retest interval (months) among the property parameters of a structure object.
        /// </summary>
        public const string PARAMETER_KEY_RETEST_INTERVAL = "RetestInterval";

        /// <summary>
        /// Per-user data of the program (licences, lists, settings, logos): for example
        /// AppData\Roaming\&lt;Company&gt;\MTLink.
        /// </summary>
        public static string ApplicationDataFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                    , ApplicationInfoBase.Current.Company
                    , ApplicationInfoBase.Current.AppShortName);
            }
        }

        /// <summary>
        /// Documents shared by all users, where the set-up puts the DemoFiles folder. Where the
        /// system has no shared documents folder (Mono on Linux), the program's own folder, to
        /// which the build copies DemoFiles.
        /// </summary>
        public static string CommonMyDocumentFolder
        {
            get
            {
                var commonDocuments = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                if (string.IsNullOrEmpty(commonDocuments))
                    return AppDomain.CurrentDomain.BaseDirectory;
                return Path.Combine(commonDocuments
                    , ApplicationInfoBase.Current.Company
                    , ApplicationInfoBase.Current.AppShortName);
            }
        }

        /// <summary>
        /// Saved grid filters.
        /// </summary>
        public static string FilterFolder
        {
            get { return Path.Combine(ApplicationDataFolder, "Filters"); }
        }

        #endregion

        #region Appearance and reports

        public static readonly Font GeneralFont7 = new Font("Tahoma", 7F);
        public static readonly Font GeneralFont8 = new Font("Tahoma", 8F);
        public static readonly Font GeneralFont8Italic = new Font("Tahoma", 8F, FontStyle.Italic);

        /// <summary>
        /// Default row height of the report tables.
        /// </summary>
        public const int RowLevelHeihght = 20;

        public const string DateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Logo that a report shows when its Fixed_Logo setting is on (blank placeholder image).
        /// </summary>
        public const string Fixed_Logo_Base64 = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==";

        #endregion
    }
}
