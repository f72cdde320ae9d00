/*
 * Turns an XML table embedded in an assembly into one RealIdToTranslatedId per ObjectIdTranslator
 * element. The resource is found by the end of its manifest name and loaded with LINQ to XML. For
 * each element the required ids, the optional upload flag and upload id and the region conditions
 * are copied onto the entry, in document order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.Legacy.Models.Translator;

namespace IxvoTro.Legacy.Base
{
    /// <summary>
    /// Reads an embedded object-id translation table: one ObjectIdTranslator element per object
    /// type, with Name, OriginalId, TranslatedId and the optional IsUploadable,
    /// UploadTranslatedId and RegionCondition regionId="master:mask;...".
    /// </summary>
    internal class XmlTranslatorFactoryBase : IXmlParser
    {
        /// <summary>
        /// A table the assembly does not embed gives null.
        /// </summary>
        public List<RealIdToTranslatedId> GetData(Assembly assembly, string baseObjectsTranslatorXmlFile)
        {
            // SingleOrDefault throws when two resources end with the same name, so the suffix must
            // pick out exactly one.
            var fullFileName = assembly.GetManifestResourceNames().SingleOrDefault(x => x.EndsWith(baseObjectsTranslatorXmlFile));
            if (string.IsNullOrEmpty(fullFileName))
            {
                return null;
            }

            var retList = new List<RealIdToTranslatedId>();
            using (Stream stream = assembly.GetManifestResourceStream(fullFileName))
            {
                if (stream == null)
                {
                    return null;
                }

                var xml = XElement.Load(stream);
                foreach (var xel in xml.Elements("ObjectIdTranslator"))
                {
                    // OriginalId and TranslatedId are required: a missing element throws
                    // NullReferenceException and non-numeric text throws FormatException, which
                    // ends the whole read.
                    var obj = new RealIdToTranslatedId
                    {
                        Name = xel.Element("Name")?.Value,
                        RealId = Convert.ToInt32(xel.Element("OriginalId").Value),
                        TranslatedId = Convert.ToInt32(xel.Element("TranslatedId").Value)
                    };

                    if (!string.IsNullOrEmpty(xel.Element("IsUploadable")?.Value))
                    {
                        // Convert.ToBoolean accepts only "True" or "False", in any case; a value
                        // such as "1" throws.
                        obj.CanBeUploaded = Convert.ToBoolean(xel.Element("IsUploadable").Value);
                    }

                    var regionId = xel.Element("RegionCondition")?.Attribute("regionId")?.Value;
                    if (!string.IsNullOrEmpty(regionId))
                    {
                        // Example: "1:3;2:255" gives master 1 with mask 3 and master 2 with mask
                        // 255. A pair without a colon throws IndexOutOfRangeException, and a
                        // trailing ";" leaves an empty pair whose conversion throws
                        // FormatException.
                        foreach (var st in regionId.Split(';'))
                        {
                            var arr = st.Split(':');
                            obj.RegionSettings.Add(new IntRegionRep
                            {
                                MasterRegion = Convert.ToInt32(arr[0]),
                                ChildRegionMask = Convert.ToInt32(arr[1])
                            });
                        }
                    }

                    if (!string.IsNullOrEmpty(xel.Element("UploadTranslatedId")?.Value))
                    {
                        obj.UploadTranslatedId = Convert.ToInt32(xel.Element("UploadTranslatedId").Value);
                    }

                    retList.Add(obj);
                }
            }

            return retList;
        }
    }
}
