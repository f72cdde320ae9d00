/*
 * Holds the database-mode settings read from one XML element: the main and translator database
 * paths, the password handling mode, a password and an optional icon folder. Load fills every
 * property from child elements. When a base folder is given, it prefixes the two database paths
 * and the icon folder with that folder. The password is stored as read.
 */
using InterLayer.AppConfiguration;
using System.Xml.Linq;

namespace InterLayer.AppConfiguration
{
    /// <summary>
    /// Container class for the application specific
    /// </summary>
    public class DataBaseAppConfig
    {
        public string PathToTheDataBase { get; set; }
        public string PathToTheTranslatorDataBase { get; set; }
        public DataBaseSchemaPasswordManaging PasswordManaging { get; set; }
        public string Password { get; set; }
        public XmlAppConfig.AppIcons Icons { get; set; }

        public void Load(XElement xElement, string overridedPath)
        {
            PathToTheDataBase = xElement.Element("PathToTheDataBase").Value;
            PathToTheTranslatorDataBase = xElement.Element("PathToTheTranslatorDataBase").Value;

            if (!string.IsNullOrEmpty(overridedPath))
            {
                // For example, base "C:\App" and "data\main.db" give "C:\App\data\main.db"; a
                // rooted value is kept as it is by Path.Combine.
                PathToTheDataBase = System.IO.Path.Combine(overridedPath, PathToTheDataBase);
                PathToTheTranslatorDataBase = System.IO.Path.Combine(overridedPath, PathToTheTranslatorDataBase);
            }

            DataBaseSchemaPasswordManaging parsedDataBaseSchemaPasswordManaging;
            // If the PasswordManaging text is not a member name, TryParse leaves its out value at
            // default, so the mode falls back to Normal instead of throwing. The element itself
            // must exist, as must PathToTheDataBase, PathToTheTranslatorDataBase and Password, or
            // reading .Value throws.
            System.Enum.TryParse(xElement.Element("PasswordManaging").Value, out parsedDataBaseSchemaPasswordManaging);
            PasswordManaging = parsedDataBaseSchemaPasswordManaging;

            Password = xElement.Element("Password").Value;

            // Icons is replaced with a new instance on every Load, so callers get a non-null
            // object whose folder stays null when the Icons section or its XmlBaseIconsFolder
            // child is absent.
            Icons = new XmlAppConfig.AppIcons();
            if (xElement.Element("Icons") != null && xElement.Element("Icons").Element("XmlBaseIconsFolder") != null)
            {
                Icons.XmlBaseIconsFolder = xElement.Element("Icons").Element("XmlBaseIconsFolder").Value;
                if (!string.IsNullOrEmpty(overridedPath))
                {
                    Icons.XmlBaseIconsFolder = System.IO.Path.Combine(overridedPath, Icons.XmlBaseIconsFolder);
                }
            }
        }

        public enum DataBaseSchemaPasswordManaging
        {
            Normal,
            Integrated,
            None
        }
    }
}
