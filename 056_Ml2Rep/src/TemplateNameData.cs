using System.Xml.Serialization;

namespace Ml2Rep
{
    /// <summary>
    /// TemplateNameData.xml of a report variation file (Schemas/TemplateNameData.xsd): the name
    /// shown for the template.
    /// </summary>
    [XmlRoot("TemplateNameData")]
    public class TemplateNameData
    {
        [XmlElement("TemplateName")]
        public string TemplateName { get; set; }
    }
}
