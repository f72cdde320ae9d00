/*
 * Builds an OEM profile from an XML element: the name and id from OemName, profile id-to-code
 * mappings, measurement and structure regions with their child masks, translated language ids,
 * and, if present, measurement ids removed from export. Every section except RemoveMeasFromExport
 * is required, because a missing element or attribute makes the chained Element, Elements or Value
 * calls throw. Numeric attributes go through Convert.ToInt32, so non-numeric text throws
 * FormatException. The parameterless constructor leaves every list empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SmartHelpers;

namespace InterLayer.ExternalOem
{
    public class OemProfile : global::InterLayer.Core.CoreEntity<OemProfile>
    {
        public List<OemProfileMap> OemProfileMaps { get; } = new List<OemProfileMap>();

        public OemMeasRegionList OemMeasurementRegionsUsed { get; } = new OemMeasRegionList();

        public OemStructRegionList OemStructuresRegionsUsed { get; } = new OemStructRegionList();

        public List<OemProfileLanguage> OemLanguages { get; } = new List<OemProfileLanguage>();
        
        public List<int> RemovedMeasurementsFromExport { get; } = new List<int>();


        public OemProfile(XElement xElement)
        {
            Name = xElement.Element("OemName").Value;
            // The profile's id is the Id attribute on the OemName element, passed to ResetId.
            ResetId(System.Convert.ToInt32(xElement.Element("OemName").Attribute("Id").Value));
            foreach (var oemProfileElement in xElement.Element("Profiles").Elements("Profile"))
            {
                var realId = System.Convert.ToInt32(oemProfileElement.Attribute("Id").Value);
                // The Code attribute is kept as text, while the profile Id is parsed as an
                // integer.
                var newId = oemProfileElement.Attribute("Code").Value;
                OemProfileMaps.Add(new OemProfileMap(realId, newId));
            }

            foreach (var oemRegion in xElement.Element("MeasRegionsWithMasks").Elements("Region"))
            {
                var regionId = System.Convert.ToInt32(oemRegion.Attribute("Id").Value);
                // ChildMask is stored with the region id as a SimpleRegion; the structure regions
                // below are read the same way into a separate list.
                var maskValue = System.Convert.ToInt32(oemRegion.Attribute("ChildMask").Value);
                OemMeasurementRegionsUsed.Add(new global::InterLayer.BaseClasses.Regions.SimpleRegion(regionId, maskValue));
            }

            foreach (var oemRegion in xElement.Element("StructuresRegionsWithMasks").Elements("Region"))
            {
                var regionId = System.Convert.ToInt32(oemRegion.Attribute("Id").Value);
                var maskValue = System.Convert.ToInt32(oemRegion.Attribute("ChildMask").Value);
                OemStructuresRegionsUsed.Add(new global::InterLayer.BaseClasses.Regions.SimpleRegion(regionId, maskValue));
            }

            foreach (var language in xElement.Element("TranslatedLanguages").Elements("TranslatedLanguage"))
            {
                var realId = System.Convert.ToInt32(language.Attribute("Id").Value);
                OemLanguages.Add(new OemProfileLanguage(realId));
            }

            // RemoveMeasFromExport is the one optional section, read only when IsObjNullOrEmpty
            // reports it as not empty.
            if (!xElement.Element("RemoveMeasFromExport").IsObjNullOrEmpty())
            {
                foreach (var removedMeas in xElement.Element("RemoveMeasFromExport").Elements("MeasToRemove"))
                {
                    var realId = System.Convert.ToInt32(removedMeas.Attribute("Id").Value);
                    RemovedMeasurementsFromExport.Add(realId);
                }
            }
        }

        public OemProfile()
        {
        }

        /// <summary>
        /// Resolves each stored language id through IntLayer.Languages on every call.
        /// </summary>
        public List<global::InterLayer.LanguageSupport.Language> GetLanguageListFromOemLanguages() =>
            OemLanguages.Select(a => a.Lang).ToList();
    }
}
