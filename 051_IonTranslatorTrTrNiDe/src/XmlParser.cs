/*
 * Wraps the base XML parser, hiding its ParseFunctionData with "new" and passing each element
 * straight through.
 */
using System.Xml.Linq;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using Ion.Translator.Base;

namespace Ion.Translator.TrTrNiDe
{
    public class XmlParser:XmlBaseParser
    {

        public new MeasurementData ParseFunctionData(XElement xElement)
        {
            return base.ParseFunctionData(xElement);
        }
    }
}
