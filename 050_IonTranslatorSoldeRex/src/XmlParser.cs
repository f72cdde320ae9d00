/*
 * Exposes two inherited XML parsers as public methods, each handing the element straight to the
 * base class.
 */
using System.Xml.Linq;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;

namespace Ion.Translator.SoldeRex
{
    public class XmlParser : Base.XmlBaseParser
    {
        public MeasurementData ParseFunctionData(XElement xElement)
        {
            // The base qualifier is needed because an unqualified call would resolve to this
            // method and recurse.
            return base.ParseFunctionData(xElement);
        }

        public AutoTestTraslatedData ParseAutoTestTrasnatorData(XElement xElement)
        {
            return ParsAutoTestTraslatedData(xElement);
        }
    }
}
