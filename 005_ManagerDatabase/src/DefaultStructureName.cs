/*
 * Id and text pair serialized by XmlSerializer as two XML attributes.
 */
using System.Xml.Serialization;

namespace Manager.Database
{
    public class DefaultStructureName
    {
        [XmlAttribute]
        public int Id { get; set; }
        [XmlAttribute]
        public string Value { get; set; }
    }
}
