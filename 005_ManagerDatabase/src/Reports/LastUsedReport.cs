/*
 * Reads one XML element as a report reference: the numeric Id attribute becomes Id and the
 * element's text becomes Name.
 */
using System.Xml.Linq;

namespace Manager.Database.Reports
{
    public class LastUsedReport
    {
        private XElement _xElt;

        public LastUsedReport(XElement xelt)
        {
            _xElt = xelt;
            Id = int.Parse(xelt.Attribute("Id").Value);
            Name = xelt.Value;
        }

        public int Id { get; set; }

        public string Name { get; set; }
    }
}
