/*
 * Represents one reserved attribute entry with its text, an example and notes, and converts it to
 * and from XML. FromXml reads the Id attribute plus the Attrib, AttribExample and AttribComment
 * elements, and ToXML writes those same four pieces, so an entry written by ToXML can be read
 * back. The name is not stored but rebuilt from the Id.
 */
using System.Xml.Linq;
using InterLayer.Core;
using SmartHelpers;
using System;
using System.Data;

namespace InterLayer.Support.ReservedAttributes
{
    [Serializable]
    public class ReservedAttribute : CoreEntity<ReservedAttribute>
    {
        public const string rootXmlElement = "ReservedAttribute";

        public string Attribute { get; set; }

        public string Example { get; set; }

        public string Notes { get; set; }

        public ReservedAttribute(int id, string name)
            : base(id, name)
        {
        }

        public ReservedAttribute(int id, string name, ReservedAttribute parrent)
            : base(id, name, parrent)
        {
        }

        public ReservedAttribute(XElement xElement)
            : base(xElement)
        {
        }

        public ReservedAttribute(DataRow row)
            : base(row)
        {
        }

        public static ReservedAttribute FromXml(XElement element)
        {
            // Throws when the Id attribute fails the IsObjNullOrEmpty check, so no entry is built
            // without an Id.
            if (element.Attribute("Id").IsObjNullOrEmpty())
                throw new Exception("Id not defined in public static ReservedAttribute FromXml(XElement element)");

            int id = Convert.ToInt32(element.Attribute("Id").Value);
            // The name is derived from the Id, e.g. Id 4 gives "AttribRes_4".
            string name = "AttribRes_" + id;
            // The three child elements are required; Element returns null when one is absent.
            string attribute = element.Element("Attrib").Value;
            string example = element.Element("AttribExample").Value;
            string notes =  element.Element("AttribComment").Value;

            return new ReservedAttribute(id, name)
            {
                Attribute = attribute,
                Example = example,
                Notes = notes
            };
        }

        public XElement ToXML()
        {
            XElement element = new XElement(rootXmlElement, new XAttribute("Id",this.Id));
            element.Add(new XElement("Attrib", Attribute));
            element.Add(new XElement("AttribExample", Example));
            element.Add(new XElement("AttribComment", Notes));
            return element;

        }
    }
}
