/*
 * Holds a user's guid and name, read from an XML element on construction and written back by ToXML
 * under a UserData element.
 */
using Manager.Util;
using System.ComponentModel;
using System.Xml.Linq;

namespace Manager.Database.GUIDataHelper
{
    public class UserData
    {
        private XElement xmlElement;

        private string guid;

        private string name;

        public UserData()
        {
        }

        public UserData(XElement elt)
        {
            xmlElement = elt;
            // Keeps the source element before parsing, so XmlElement still returns it after the
            // fields are filled.
            parseXML(elt);
        }

        private void parseXML(XElement elt)
        {
            // The string casts give null when a child element is missing, leaving that field null.
            guid = (string)elt.Element(MStructure.UserGuid.StringValue);
            Name = (string)elt.Element(MStructure.Name.StringValue);
        }

        public XElement ToXML()
        {
            XElement val = new XElement(MStructure.UserData.StringValue);
            // SetElementValue with a null value adds no element, so missing fields are left out of
            // the output.
            val.SetElementValue(MStructure.UserGuid.StringValue, guid);
            val.SetElementValue(MStructure.UserName.StringValue, Name);
            return val;
        }

        /// <summary>
        /// Browsable(false) keeps this out of property grids.
        /// </summary>
        [Browsable(false)]
        public XElement XmlElement
        {
            get
            {
                return xmlElement;
            }
            set
            {
                xmlElement = value;
            }
        }

        [Browsable(false)]
        public string GuId
        {
            get
            {
                return guid;
            }
            set
            {
                guid = value;
            }
        }

        [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "Name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
    }
}
