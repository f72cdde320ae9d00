/*
 * Maps structure ids to custom display names, kept in StructureNames.xml as CustomStructureName
 * elements with Id and Value attributes inside a CustomNames element under a Lists root. The
 * dictionary is loaded once, on the first read of DefaultStructureNames. SetCustomName and
 * EraseCustomStructureNames change it in memory, and SaveCustomStructureNames rewrites the
 * CustomNames element from it and saves the file. GetName prefers a non-empty custom name and
 * otherwise falls back to the structure object's caption. ResetStructureNames drops both caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;

namespace Manager.Database
{
    /// <summary>
    /// This class used for custom (structure names) that are defined in structureDefinition.xml(Typically use InterLayer.StructureObjects.[].Caption). 
    /// Do not be confused with userNames, As user names are bind to ids of structureObject.xml
    /// </summary>
    public static class CStructureNames
    {
        static string SettingsFileName = System.IO.Path.Combine(AppUtility.Constants.ApplicationDataFolder, "StructureNames.xml");
        const string cLists = "Lists";
        const string customNameGroup = "CustomNames";
        const string customStructureName = "CustomStructureName";
        static XElement xDoc = null;
        static Dictionary<int, string> defaultStructureNames;
        public static Dictionary<int, string> DefaultStructureNames
        {
            get
            {
                try
                {
                    if (defaultStructureNames == null)
                    {
                        loadDefaultStructureNames();
                    }

                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error loading Custom StructureNames", ex, true);
                }
                // The loader creates an empty dictionary before reading. A failed load therefore
                // returns an empty dictionary, which is kept and not retried until
                // ResetStructureNames.
                return defaultStructureNames;
            }
        }

        /// <summary>
        /// Drops the loaded names, so the next read loads StructureNames.xml again.
        /// </summary>
        public static void ResetStructureNames()
        {
            defaultStructureNames = null;
            xDoc = null;
        }

        private static void loadDefaultStructureNames()
        {
            defaultStructureNames = new Dictionary<int, string>();
            try
            {
                if (new System.IO.FileInfo(CStructureNames.SettingsFileName).Exists)
                {
                    xDoc = XElement.Load(CStructureNames.SettingsFileName);
                    // A missing CustomNames element, a missing Id attribute or a duplicate Id
                    // throws here and leaves the dictionary empty. A missing Value attribute
                    // becomes null.
                    if (xDoc.Element(CStructureNames.customNameGroup).HasElements)
                    {
                        defaultStructureNames = (from x in xDoc.Element(CStructureNames.customNameGroup).Descendants(CStructureNames.customStructureName) select x).ToDictionary(x => (int)x.Attribute("Id"), x => (string)x.Attribute("Value"));
                    }
                }
                else
                {
                    // Without a file, only the folder and an in-memory skeleton are made; the file
                    // itself is first written by SaveCustomStructureNames.
                    System.IO.Directory.CreateDirectory(new System.IO.FileInfo(SettingsFileName).DirectoryName);
                    xDoc = new XElement(cLists, new XElement(CStructureNames.customNameGroup, ""));
                    return;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static void SaveCustomStructureNames()
        {
            try
            {
                // If the file is gone, the XML is rebuilt as an empty skeleton; the CustomNames
                // content is regenerated below anyway.
                if (!new System.IO.FileInfo(CStructureNames.SettingsFileName).Exists)
                {
                    System.IO.Directory.CreateDirectory(new System.IO.FileInfo(SettingsFileName).DirectoryName);
                    xDoc = new XElement(cLists, new XElement(CStructureNames.customNameGroup, ""));
                }
                // After ResetStructureNames, xDoc is null until DefaultStructureNames is read
                // again, so saving in that state writes nothing.
                if (xDoc == null)
                    return;
                if (xDoc.Element(CStructureNames.customNameGroup) == null)
                {
                    xDoc.Add(new XElement(CStructureNames.customNameGroup, new XAttribute(Util.MStructure.Id.StringValue, 0)));
                }

                var customNode = xDoc.Element(CStructureNames.customNameGroup);

                // The whole group is rewritten from the dictionary, including entries with empty
                // values.
                customNode.RemoveNodes();
                foreach (var item in from x in DefaultStructureNames select new XElement(customStructureName, new XAttribute("Id", x.Key), new XAttribute("Value", x.Value)))
                {
                    customNode.Add(item);
                }
                xDoc.Save(CStructureNames.SettingsFileName);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on SaveCustomStructure Names:", ex, true);
            }
        }
        /// <summary>
        /// Get Custom Name by structureId
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetName(int id)
        {
            string customStructureName = "";
            try
            {
                // An id that is missing, or mapped to an empty or null name, falls back to the
                // caption of the structure object with that id. If that lookup throws, the error
                // is logged and the empty or null name is returned.
                if (CStructureNames.DefaultStructureNames.Any(x => x.Key == id))
                {
                    customStructureName = CStructureNames.DefaultStructureNames.FirstOrDefault(x => x.Key == id).Value;
                }

                if (string.IsNullOrEmpty(customStructureName))
                {
                    return InterLayer.InterLayer.IntLayer.StructureObjects.GetById(id).Caption;
                }
                return customStructureName;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error get custom name", ex, true);
                return customStructureName;
            }
        }
        /// <summary>
        /// An Update when Resource for StructureObjects changes according to culture.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public static void SetCustomName(int id, string value)
        {
            try
            {
                // The indexer adds a new id or overwrites an existing one; the change stays in
                // memory until SaveCustomStructureNames.
                CStructureNames.DefaultStructureNames[id] = value;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Set Custom name error", ex, true);
            }
        }
        /// <summary>
        /// Erase all custom structure names from memory and settings
        /// </summary>
        public static void EraseCustomStructureNames()
        {
            try
            {
                // Keys are copied to a list first because assigning through the indexer while
                // enumerating Keys would throw. Entries are blanked, not removed, so GetName falls
                // back to captions and the saved file keeps one empty entry per id.
                foreach (var item in CStructureNames.DefaultStructureNames.Keys.ToList())
                {
                    CStructureNames.DefaultStructureNames[item] = "";
                }

                CStructureNames.SaveCustomStructureNames();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("EraseCustomStructureNames error", ex, true);
            }
        }
    }
}
