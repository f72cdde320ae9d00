/*
 * Holds the reserved attribute entries and loads, serialises and saves them as XML. ToXml wraps a
 * ReservedAttributes section inside a header node. LoadFromXml reads that section from the element
 * it is given, so it takes the header node that ToXml produces.
 */
using System.Xml.Linq;
using InterLayer.AppConfiguration;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.Support.ReservedAttributes;

namespace InterLayer.Support.ReservedAttributes
{
    public class ReservedAttributes : CoreEntities<ReservedAttribute, ReservedAttributes>
    {
        public const string rootXmlElement = "ReservedAttributes";
        public const string c_rootFuseHolderList = "ReservedAttributesObjects";

        public override void LoadFromXml(XElement element)
        {
            // Clearing first makes a reload replace the list instead of appending to it.
            Clear();
            LoadHeaderAndGroupDataFromXml(element);

            foreach (XElement xElem in element.Element(rootXmlElement).Elements("ReservedAttribute"))
            {
                Add(ReservedAttribute.FromXml(xElem));
            }
        }

        public override XElement ToXml()
        {
            XElement header = CreateBaseXmlNode(this.ObjectHeaderDataValues, c_rootFuseHolderList);
            var section = new XElement(rootXmlElement);

            foreach (ReservedAttribute attribute in this)
            {
                section.Add(attribute.ToXML());
            }
            header.Add(section);
            return header;
        }

        public override SavableErrors SaveList()
        {
            var errors = IsSavable(true);
            // The file is written only when IsSavable reports no errors; the errors are returned
            // either way.
            if (errors.Count == 0)
            {

                var document = ToXml();
                var file = AppConfigInstance.XmlAppConfig.GeneralSupport.XMLReservedAttributesFile;

                document.Save(file);
            }

            return errors;
        }
    }
}
