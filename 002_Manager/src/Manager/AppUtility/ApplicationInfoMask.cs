/*
 * Lazily loads application metadata from an XML resource embedded in the executing assembly and
 * caches it in a static field on first access through AppInfo. Each expected element is copied
 * into an ApplicationInfo, with numeric and boolean fields parsed. GetOEMName uses the loaded OEM
 * version to look up a name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Manager.AppUtility
{
    public class ApplicationInfoMask
    {
        static ApplicationInfo appInfo;

        public static ApplicationInfo AppInfo
        {
            get
            {
                if (appInfo == null)
                {
                    LoadApplicationInfo();
                }
                return appInfo;
            }
        }

        static void LoadApplicationInfo()
        {
            XElement root = null;
            try
            {
                TextReader tr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Manager.AppUtility.ApplicationInfo.xml"));
                root = XElement.Load(tr);
            }
            catch
            {
                // Execution continues with root still null, so the first Element call below throws
                // and is logged and rethrown there.
                Manager.Util.MLogger.WriteError("Error accessing resources!",true);
            }
            try
            {

                // The field is assigned before it is filled, so if a later element fails, later
                // AppInfo reads return this partly filled object without reloading.
                appInfo = new ApplicationInfo();
                appInfo.AppName = root.Element("AppName").Value;
                appInfo.AppShortName = root.Element("AppShortName").Value;
                appInfo.Company = root.Element("Company").Value;
                appInfo.ExeName = root.Element("ExeName").Value;
                appInfo.Publisher = root.Element("Publisher").Value;
                appInfo.Tag = root.Element("Tag").Value;
                appInfo.Url = root.Element("URL").Value;
                appInfo.Version = root.Element("Version").Value;
                // Int32.Parse throws on non-numeric or empty text, which the catch below also
                // handles.
                appInfo.Revision = Int32.Parse(root.Element("Revision").Value);
                appInfo.OemVersion = Int32.Parse(root.Element("OEMVersion").Value);
                appInfo.MesmKopaKoda = root.Element("MESMKopaKoda").Value;
                appInfo.UpdateFolder = root.Element("UpdateFolder").Value;
                appInfo.UpdateStatistics = Boolean.Parse(root.Element("UpdateStatistics").Value);
                appInfo.IgnoreUpdateHashChecking = bool.Parse( root.Element("IgnoreUpdateHashChecking").Value );
            }
            catch
            {
                Manager.Util.MLogger.WriteError("One or more tag are missing in Application Info!",true);
                throw;
            }
        }

        public static string GetOEMName()
        {
            // The OEM version number is the lookup key into the available OEM names.
            return CommonData.GetAvailableOEMs()[AppInfo.OemVersion];
        }
    }
}
