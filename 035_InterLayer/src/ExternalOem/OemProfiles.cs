/*
 * Loads one OemProfile from each .xml file in the configured OEM profile export directory and adds
 * it to this collection; a file that fails to parse throws and ends the loop.
 */
using System.IO;
using System.Xml.Linq;

namespace InterLayer.ExternalOem
{
    public class OemProfiles : global::InterLayer.Core.CoreEntities<OemProfile, OemProfiles>
    {
        public void LoadFromDirectory()
        {
            var dirInfo = new DirectoryInfo(InterLayer.AppConfigInstance.XmlAppConfig.DataExport.XMLOemProfileExportPath);
            foreach (var xmlFile in dirInfo.GetFiles("*.xml"))
            {
                var xml = XDocument.Load(xmlFile.FullName);
                Add(new OemProfile(xml.Root));
            }
        }
    }
}
