using System.Xml.Linq;

namespace InterLayer.AppConfiguration
{
    /// <summary>
    /// This container specifies the loading target for the initial setting,
    /// it switches between the database (SQLite)
    /// and the xml files
    /// </summary>
    public class DataContainerInfo
    {
        public string LoadingFile { get; set; }
        public DataBaseSchemaLoadingFile LoadingTarget { get; set; }

        public enum DataBaseSchemaLoadingFile { DataBase, XmlFiles, MainSqLiteDb }

        public DataContainerInfo(XElement elementIn, string loadingFileName)
        {
            LoadingFile = loadingFileName;

            DataBaseSchemaLoadingFile parsedLoadingFileName;
            // An unknown or misspelled value falls back to DataBase, the enum default.
            System.Enum.TryParse(elementIn.Element("LoadingTarget").Value, out parsedLoadingFileName);
            LoadingTarget = parsedLoadingFileName;
        }
    }
}
