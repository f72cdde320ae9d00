/*
 * Internal: converts this object to an XElement and returns a T from one.
 */
using System.Xml.Linq;

namespace InterLayer.Wizard
{
    interface IFromToXml<T>
    {
        XElement ToXml();
        T FromXml(XElement xElement);
    }
}
