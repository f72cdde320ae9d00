/*
 * Reads translation tables from XML embedded as manifest resources in an assembly the caller
 * supplies. GetData turns ObjectIdTranslator elements into id translators, with optional upload
 * and region settings, and returns a new list on each call. GetEnumTranslatedData adds the
 * "ENUMTR_" prefix to the schema name and loads the file through
 * GetEnumTraslatedDataWithFullFileName. It keeps the result in a static cache shared by every
 * instance, and that cache is keyed by file name alone, not by assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using System.Xml.Linq;
using System.Reflection;
using System.IO;
using IxvoTro.StructureTranslator.Helpers;

namespace Ion.Translator.Base
{
    /// <summary>
    /// Иплементация репозитария обектов
    /// </summary>

    public class BaseObjectTranslatorRepository : IObjectIdTranslatorRepository
    {
        private static Dictionary<string, List<BaseEnumTranslatorObject>>
            _baseEnumData = new Dictionary<string, List<BaseEnumTranslatorObject>>();

        public List<TrBaseObjectIdTranslator> GetData(Assembly assembly, string baseObjectsTranslatorXmlFile, IntRegionRep intReg = null)
        {
            // A resource matches when its full name ends with the given file name, e.g.
            // "MyLib.Data.Objects.xml" for "Objects.xml". If two names match, SingleOrDefault
            // throws instead of picking one.
            string fullFileName = assembly.GetManifestResourceNames().SingleOrDefault(x => x.EndsWith(baseObjectsTranslatorXmlFile));
            if (string.IsNullOrEmpty(fullFileName))
            {
                // Returns null rather than an empty list when no resource matches, so callers must
                // test for null.
                return null;
            }
            List<TrBaseObjectIdTranslator> retList = new List<TrBaseObjectIdTranslator>();
            using (Stream stream = assembly.GetManifestResourceStream(fullFileName))
            {
                if (stream == null)
                {
                    return null;
                }
                XElement xml = XElement.Load(stream);
                foreach (XElement xel in xml.Elements("ObjectIdTranslator"))
                {
                    // Name, OriginalId and TranslatedId are required: a missing element causes a
                    // NullReferenceException and a non-numeric id causes a FormatException.
                    TrBaseObjectIdTranslator obj = new TrBaseObjectIdTranslator()
                    {
                        Name = xel.Element("Name").Value,
                        InstrumentObjectId = Convert.ToInt32(xel.Element("OriginalId").Value),
                        TranslatedObjectId = Convert.ToInt32(xel.Element("TranslatedId").Value)
                    };

                    if (!StringExtenders.IsObjNullOrEmpty(xel.Element("IsUploadable")))
                    {
                        obj.IsUploadable = Convert.ToBoolean(xel.Element("IsUploadable").Value);
                    }

                    if (!StringExtenders.IsObjNullOrEmpty(xel.Element("RegionCondition")))
                    {
                        // The regionId attribute holds "master:mask" pairs separated by ';'. For
                        // example, "3:5;7:1" adds two region entries, (3,5) and (7,1). A pair with
                        // no ':' fails on arr[1], and an empty pair fails to convert.
                        string[] arrAr = xel.Element("RegionCondition").Attribute("regionId").Value.Split(';');
                        foreach (string st in arrAr)
                        {
                            string[] arr = st.Split(':');
                            obj.RegionSettings.Add(new IntRegionRep()
                            {
                                MasterRegion = Convert.ToInt32(arr[0]),
                                ChildRegionMask = Convert.ToInt32(arr[1])
                            });
                        }
                    }

                    if (!StringExtenders.IsObjNullOrEmpty(xel.Element("UploadTranslatedId")))
                    {
                        obj.UploadTranslatedId = Convert.ToInt32(xel.Element("UploadTranslatedId").Value);
                    }

                    retList.Add(obj);

                }
                stream.Close();
            }
            return retList;
        }
        /// <summary>
        /// Получения транслирующих енумов
        /// </summary>

        public List<BaseEnumTranslatorObject> GetEnumTranslatedData(Assembly asm, string schemafileName)
        {
            // The prefixed name is both the cache key and the resource file name passed on below.
            string key = "ENUMTR_" + schemafileName;
            if (_baseEnumData.ContainsKey(key))
            {
                return _baseEnumData[key];
            }
            // The resource read is "<assembly simple name>.Data.ENUMTR_<schemafileName>". On a
            // cache miss the loaded list is stored, so later calls get the same list instance.
            List<BaseEnumTranslatorObject> listObj = GetEnumTraslatedDataWithFullFileName(asm, key);
            _baseEnumData.Add(key, listObj);
            return _baseEnumData[key];
        }


        /// <summary>
        /// Получения транслирующих енумов
        /// </summary>

        public List<BaseEnumTranslatorObject> GetEnumTraslatedDataWithFullFileName(Assembly asm, string fulFileName)
        {
            // The simple name is the text of FullName before the first comma, e.g. "MyLib,
            // Version=…" gives the prefix "MyLib.Data.".
            string asmname = asm.FullName.Split(',')[0].Trim() + ".Data.";
            List<BaseEnumTranslatorObject> listObj = new List<BaseEnumTranslatorObject>();
            // There is no null check on the stream here, so a missing resource surfaces as an
            // exception from the load and not as a null result.
            using (Stream stream = asm.GetManifestResourceStream(asmname + fulFileName))
            {
                XElement xml = XElement.Load(stream);
                foreach (XElement xel in xml.Elements("EnumTranslator"))
                {
                    BaseEnumTranslatorObject tObj = new BaseEnumTranslatorObject()
                    {
                        EnumType = (BaseEnumTranslatorObjectType)Convert.ToInt32(xel.Attribute("type").Value),
                        ObjectId = Convert.ToInt32(xel.Attribute("id").Value),
                    };
                    foreach (XElement xe2l in xel.Elements("EnumValue"))
                    {
                        tObj.EnumDictionary.Add(xe2l.Attribute("key").Value, xe2l.Value);
                    }
                    listObj.Add(tObj);
                }
            }
            return listObj;
        }

    }
}
