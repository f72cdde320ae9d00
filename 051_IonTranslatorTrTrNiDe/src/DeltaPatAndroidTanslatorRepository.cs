using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;

namespace Ion.Translator.TrTrNiDe
{
    public class DeltaPatAndroidTanslatorRepository
    {
        /// <summary>
        /// Reads the measurement schema embedded under the given file name (matched by suffix, as the
        /// object translation files are) into parsedData: one entry per function element of the root,
        /// the elements that carry a FunctionId. A null assembly means this translator's own.
        /// </summary>
        public static TranslateErrors ParseXmlData(string schemaFileName, List<MeasurementData> parsedData, Assembly assembly)
        {
            assembly = assembly ?? typeof(DeltaPatAndroidTanslatorRepository).Assembly;
            string fullFileName = assembly.GetManifestResourceNames().SingleOrDefault(x => x.EndsWith(schemaFileName));
            if (string.IsNullOrEmpty(fullFileName))
            {
                return TranslateErrors.SchemaFileDoesntExistsOrReadError;
            }
            try
            {
                using (Stream stream = assembly.GetManifestResourceStream(fullFileName))
                {
                    XElement xml = XElement.Load(stream);
                    XmlParser parser = new XmlParser();
                    foreach (XElement function in xml.Elements().Where(x => x.Attribute("FunctionId") != null))
                    {
                        parsedData.Add(parser.ParseFunctionData(function));
                    }
                }
            }
            catch (Exception)
            {
                return TranslateErrors.InternalSchemaError;
            }
            return TranslateErrors.Ok;
        }
    }
}
