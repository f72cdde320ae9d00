using System.Xml.Serialization;

namespace Ml2Rep
{
    /// <summary>
    /// MetaData.xml of a report variation file (Schemas/MetaData.xsd): the certificate the
    /// template belongs to, its language and the locking token of an official template.
    /// </summary>
    [XmlRoot("MetaData")]
    public class MetaData
    {
        [XmlElement("TemplateEnumId")]
        public string TemplateEnumId { get; set; }

        [XmlElement("Language")]
        public string Language { get; set; }

        [XmlElement("LockingToken")]
        public MetaDataLockingToken LockingToken { get; set; }
    }

    public class MetaDataLockingToken
    {
        [XmlElement("TokenHash")]
        public string TokenHash { get; set; }
    }
}
