/*
 * Reads a JSON file holding an array of PV modules into a list of PvModule objects, and defines
 * two small holders: one for a module with its short name, and one pairing a list file path with a
 * changeable position index.
 */
using System.Collections.Generic;
using System.IO;
using Ion.PvDb.Core.Models;
using Newtonsoft.Json;

namespace CommonControls.Communication
{
    public class DeserializePvModules
    {
        public string JsonFileName { get; }
        public List<DeserializedPvModule> DeserializedPvModules { get; } = new List<DeserializedPvModule>();

        public DeserializePvModules(string name)
        {
            JsonFileName = name;
        }

        /// <summary>
        /// Returns null when the file does not exist; otherwise it reads the whole file at once and
        /// deserializes it with Json.NET.
        /// </summary>
        public static List<PvModule> DeserializeModules(FileInfo jsonFileName)
        {
            if (!jsonFileName.Exists)
            {
                return null;
            }

            var jsonPvModules = File.ReadAllText(jsonFileName.FullName);
            return JsonConvert.DeserializeObject<List<PvModule>>(jsonPvModules);
        }
    }

    public class DeserializedPvModule
    {
        public string PvModuleShortName { get; }
        private PvModule Module { get; }

        public DeserializedPvModule(PvModule module)
        {
            // The short name is copied once here, so later changes to the module's short name are
            // not reflected.
            PvModuleShortName = module.ModuleShortName;
            Module = module;
        }

        public PvModule GetModule()
        {
            return Module;
        }
    }

    public class SerializeListNameAndOrder
    {
        public string ListFullPath { get; }

        public int Index { get; set; }

        public SerializeListNameAndOrder(string listFullPath, int index)
        {
            ListFullPath = listFullPath;
            Index = index;
        }
    }
}
