/*
 * Internal: loads a data set from a Stream or XElement and writes it as XML.
 */
using System.IO;
using System.Xml.Linq;

namespace InterLayer.Core
{

    internal interface IGeneralDataSet
    {
        void LoadFromStream(Stream stream);

        void LoadFromXml(XElement xElement);

        XElement ToXml();
    }
}
