/*
 * Declares a parser that returns RealIdToTranslatedId entries, given an Assembly and an XML file
 * name.
 */
using System.Collections.Generic;
using System.Reflection;

namespace IxvoTro.Legacy.Models.Interfaces
{
    public interface IXmlParser
    {
        List<Legacy.Models.Translator.RealIdToTranslatedId>  GetData(Assembly assembly, string baseObjectsTranslatorXmlFile);   

    }

}
