/*
 * Reads the measurement catalogue from an embedded XML resource into AutoTestMeasurement objects.
 * GetAvailable loads the document and maps each Measurement element through ReadMeasurement, which
 * takes Parameter and Limit children through ReadValues. Unlike the JSON loader, it sets no
 * selected value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Ion.Sdk.Delta.Models;

namespace Ion.Sdk.Delta.Common
{
    /// <summary>
    /// The measurements an autotest may hold, read from the embedded AutoTestMeasurements.xml;
    /// each call builds new copies, so callers may change what they get.
    /// </summary>
    internal static class AutoTestMeasurementRepo
    {
        private const string CatalogueFile = "AutoTestMeasurements.xml";

        internal static List<AutoTestMeasurement> GetAvailable()
        {
            var xCatalogue = InternalXmlLoader.LoadXmlFileFromInternalResources(CatalogueFile);
            // A null result means the resource is absent, reported as a translate exception.
            if (xCatalogue == null)
                throw new Exceptions.DeltaAutoTestCoreTranslateException(CatalogueFile + " not found!");

            // Only direct children of the root named Measurement count, in document order.
            return xCatalogue.Elements("Measurement").Select(ReadMeasurement).ToList();
        }

        private static AutoTestMeasurement ReadMeasurement(XElement xMeasurement)
        {
            // Casting a missing attribute to int or bool throws ArgumentNullException, while a
            // missing string attribute gives null.
            var measurement = new AutoTestMeasurement
            {
                Name = (string)xMeasurement.Attribute("Name"),
                DataDisplayId = (int)xMeasurement.Attribute("DataDisplayId"),
                DisplayIndex = (int)xMeasurement.Attribute("DisplayIndex"),
                FunctionId = (int)xMeasurement.Attribute("FunctionId"),
                SubFunctionId = (int)xMeasurement.Attribute("SubFunctionId")
            };

            foreach (var xParameter in xMeasurement.Elements("Parameter"))
                measurement.Parameters.Add(AutoTestMeasParameter.CreateNew((int)xParameter.Attribute("Index"),
                    (string)xParameter.Attribute("Name"), (int)xParameter.Attribute("DataDisplayId"),
                    (bool)xParameter.Attribute("UseIndexValue"), ReadValues(xParameter)));

            foreach (var xLimit in xMeasurement.Elements("Limit"))
                measurement.Limits.Add(AutoTestMeasLimit.CreateNew((int)xLimit.Attribute("Index"),
                    (string)xLimit.Attribute("Name"), (int)xLimit.Attribute("DataDisplayId"),
                    (bool)xLimit.Attribute("UseIndexValue"), ReadValues(xLimit)));

            return measurement;
        }

        private static IEnumerable<AutoTestValue> ReadValues(XElement xParam)
        {
            // ToList builds the values at once, before they reach the factory.
            return xParam.Elements("Value").Select(x => AutoTestValue.CreateNew((string)x.Attribute("Index"),
                (string)x.Attribute("Value"), (string)x.Attribute("Unit"), (string)x.Attribute("DisplayValue"))).ToList();
        }
    }
}
