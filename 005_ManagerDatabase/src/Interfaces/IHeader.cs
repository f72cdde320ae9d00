/*
 * Contract for a database header holding a region, a read-only version string and its XML form.
 */
using InterLayer.BaseClasses.Regions;
using System.Xml.Linq;

namespace Manager.Database.Interfaces
{
    public interface IHeader
    {
        SimpleRegion DatabaseRegion { get; set; }

        string DataDisplayVersion { get; }

        XElement XHeader { get; set; }

        XElement ToXML();
    }
}
