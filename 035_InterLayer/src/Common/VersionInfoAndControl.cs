/*
 * Reads and writes an optional Version string under a VersionInfoAndControl element.
 */
using System;
using System.Xml.Linq;
using SmartHelpers;

namespace InterLayer.Common
{
    public class VersionInfoAndControl
    {
        public string Version { get; set; }

        public VersionInfoAndControl() { }

        public VersionInfoAndControl(XElement element)
        {
            if (!element.Element("Version").IsObjNullOrEmpty())
            {
                Version = element.Element("Version").Value;
            }
        }
        public XElement ToXml()
        {
            XElement retElement = new XElement("VersionInfoAndControl");
            // A null or empty Version writes no child element, and reading that back leaves
            // Version null, so empty text does not survive a round trip.
            if (!string.IsNullOrEmpty(Version))
            {
                retElement.Add(new XElement("Version", Version));
            }

            return retElement;
        }
    }
}
