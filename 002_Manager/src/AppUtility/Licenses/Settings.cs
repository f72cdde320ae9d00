/*
 * Keeps the user's licence keys as a user-scoped string list in .NET application settings. Callers
 * reach it through the one shared Default instance, and the base class stores the list under the
 * property's name.
 */
namespace AppUtility.Licenses
{
    /// <summary>
    /// User settings of the licence store: the keys added in this program, besides Licenses.nfo.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that calls to it from several threads are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The default value is an empty serialized string array, so a new profile starts with an
        /// empty list.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection LicenseKeys
        {
            get
            {
                // The key string must match the property name, because the settings base class
                // looks values up by that name.
                return ((global::System.Collections.Specialized.StringCollection)(this["LicenseKeys"]));
            }
            set
            {
                this["LicenseKeys"] = value;
            }
        }
    }
}
