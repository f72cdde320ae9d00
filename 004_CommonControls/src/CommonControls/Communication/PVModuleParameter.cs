/*
 * Converts PV module data between PvModule objects and an XML parameter format whose entries are
 * keyed by numeric attribute ids, using two id tables, one for measurement parameters and one for
 * structure objects. PvModuleParameterIds holds both tables and translates ids between them.
 * ModuleParameterTranslator fixes one table for a parameter type and exposes each id as a
 * property. PvModuleFactory uses them to build a module from XML, write a module to XML and re-key
 * XML to the other table, and it keeps the modules chosen for an instrument, found by short name
 * and list file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Ion.PvDb.Core.Models;
using Manager.Database;
using Manager.Database.Interfaces;
using Manager.Util;
using Newtonsoft.Json;


namespace CommonControls.Communication
{
    /// <summary>
    /// Both tables have the same twenty keys, so every name in one has a counterpart in the other;
    /// in each table four names share the value -1.
    /// </summary>
    public class PvModuleParameterIds
    {
        /// <summary>
        /// Keys are matched by exact, case-sensitive name, and ToPvModule looks them up with
        /// PvModulePropertyType member names converted to strings, so a lookup only succeeds where
        /// those names equal these keys.
        /// </summary>
        public Dictionary<string, int> ParametersForMeasurement = new Dictionary<string, int>
        {
            {"Module", 32},
            {"Guid", 470},
            {"Supplier", 498},
            {"ShortName", 463},
            {"ModuleType", 504},

            {"NominalPower", 33},
            {"Vmpp", 34},
            {"Impp", 35},
            {"Voc", 36},
            {"Isc", 37},
            {"Noct", 38},
            {"CurrentCoefficient", 39},
            {"VoltageCoefficient", 40},
            {"PowerCoefficient", 41},
            {"SerialResistance", 42},
            {"NegPowerTolerance", 458},

            {"PosPowerTolerance", -1},
            {"CellType", -1},
            {"NumberOfCells", -1},
            {"MaxSystemVoltageEu", -1 },
        };

        /// <summary>
        /// Each name maps to one id here and one id in the measurement table; for example, Vmpp is
        /// 34 for measurements and 628 for structure objects.
        /// </summary>
        public Dictionary<string, int> ParametersForStructureObjects = new Dictionary<string, int>
        {
            {"Module", 626},
            {"Guid", 660},
            {"Supplier", 666},
            {"ShortName", 638},
            {"ModuleType", 667},

            {"NominalPower", 627},
            {"Vmpp", 628},
            {"Impp", 629},
            {"Voc", 630},
            {"Isc", 631},
            {"Noct", 632},
            {"CurrentCoefficient", 633},
            {"VoltageCoefficient", 634},
            {"PowerCoefficient", 635},
            {"SerialResistance", 636},
            {"NegPowerTolerance", 637},

            {"PosPowerTolerance", -1},
            {"CellType", -1},
            {"NumberOfCells", -1},
            {"MaxSystemVoltageEu", -1},
        };

        /// <summary>
        /// The list is built on the first read of AllIds and then cached. It holds all 40 values,
        /// the measurement ones first, including the eight -1 entries, so it contains duplicates.
        /// </summary>
        private Lazy<List<int >> allIds;
        public List<int> AllIds => allIds?.Value;

        public PvModuleParameterIds()
        {
            allIds = new Lazy<List<int>>(() =>
            {
                 var list = new List<int>();
                 list.AddRange(ParametersForMeasurement.Values);
                 list.AddRange(ParametersForStructureObjects.Values);
                 return list;
            });
        }

        /// <summary>
        /// Any type other than Measurement uses the structure-object table, and a name missing from
        /// the table throws KeyNotFoundException.
        /// </summary>
        public int GetId(PvModuleParameterType type, string name) {
            if (type == PvModuleParameterType.Measurement)
            {
                return ParametersForMeasurement[name];
            }

            return ParametersForStructureObjects[name];
        }

        /// <summary>
        /// Finds the name whose value equals the parsed source id in the table opposite to target,
        /// then reads that name from the target table: source "628" with target Measurement finds
        /// Vmpp and returns 34. A non-numeric source parses as 0, which no entry holds, so the key
        /// is null and the indexer throws, as it also does for an id that already belongs to the
        /// target table. Source "-1" matches one of the shared -1 names, each of which maps to -1
        /// again.
        /// </summary>
        public int GetOtherId(string sourceId, PvModuleParameterType target) {
            int id;
            var key = string.Empty;
            int.TryParse(sourceId, out id);
            if (target == PvModuleParameterType.Measurement) {
                key = ParametersForStructureObjects.FirstOrDefault(x => x.Value == id).Key;
                return ParametersForMeasurement[key];
            }
            key = ParametersForMeasurement.FirstOrDefault(x => x.Value == id).Key;
            return ParametersForStructureObjects[key];
        }
    }

    /// <summary>
    /// Fixes one parameter type for its lifetime and resolves property names to ids, and element
    /// names, for that type.
    /// </summary>
    public class ModuleParameterTranslator
    {
        private PvModuleParameterType parameterType;
        public PvModuleParameterIds ParameterIds;

        public ModuleParameterTranslator(PvModuleParameterType parameterType)
        {
            this.parameterType = parameterType;
            ParameterIds = new PvModuleParameterIds();
        }

        /// <summary>
        /// A TVDStructureObject node selects the structure-object table; any other node, null
        /// included, selects Measurement.
        /// </summary>
        public ModuleParameterTranslator(ITreeViewData node)
        {
            if(node is TVDStructureObject)
                parameterType = PvModuleParameterType.StructureObject;
            else
                parameterType = PvModuleParameterType.Measurement;
            ParameterIds = new PvModuleParameterIds();
        }

        /// <summary>
        /// The element name for a single parameter of the chosen type; ParametersKey gives the
        /// matching collection element name.
        /// </summary>
        public string ParameterKey => parameterType == PvModuleParameterType.Measurement
            ? MStructure.MeasurementParameter.StringValue
            : MStructure.Parameter.StringValue;

        public string ParametersKey => parameterType == PvModuleParameterType.Measurement
            ? MStructure.MeasurementParameters.StringValue
            : MStructure.Parameters.StringValue;

        /// <summary>
        /// Each id property does a fresh table lookup on every read; for example, Module is 32 for
        /// Measurement and 626 for StructureObject.
        /// </summary>
        public int Module => ParameterIds.GetId(parameterType, "Module");
        public int ShortName => ParameterIds.GetId(parameterType, "ShortName");
        public int ModuleType => ParameterIds.GetId(parameterType, "ModuleType");
        public int Supplier => ParameterIds.GetId(parameterType, "Supplier");
        public int NominalPower => ParameterIds.GetId(parameterType, "NominalPower");
        public int Vmpp => ParameterIds.GetId(parameterType, "Vmpp");
        public int Impp => ParameterIds.GetId(parameterType, "Impp");
        public int Voc => ParameterIds.GetId(parameterType, "Voc");
        public int Isc => ParameterIds.GetId(parameterType, "Isc");
        public int Noct => ParameterIds.GetId(parameterType, "Noct");
        public int CurrentCoefficient => ParameterIds.GetId(parameterType, "CurrentCoefficient");
        public int VoltageCoefficient => ParameterIds.GetId(parameterType, "VoltageCoefficient");
        public int PowerCoefficient => ParameterIds.GetId(parameterType, "PowerCoefficient");
        public int SerialResistance => ParameterIds.GetId(parameterType, "SerialResistance");
        public int NegPowerTolerance => ParameterIds.GetId(parameterType, "NegPowerTolerance");
        public int PosPowerTolerance => ParameterIds.GetId(parameterType, "PosPowerTolerance");
        public int CellType => ParameterIds.GetId(parameterType, "CellType");
        public int NumberOfCells => ParameterIds.GetId(parameterType, "NumberOfCells");
        public int MaxSystemVoltageEu => ParameterIds.GetId(parameterType, "MaxSystemVoltageEu");
        public int Guid => ParameterIds.GetId(parameterType, "Guid");
    }

    /// <summary>
    /// Holds every loaded module with the path of its JSON list, plus the subset chosen for an
    /// instrument; neither list is checked for duplicates.
    /// </summary>
    public class PvModuleFactory
    {
        public List<PvModuleWithJsonInfo> PvModulesWithJsonInfos { get; set; } = new List<PvModuleWithJsonInfo>();
        public List<PvModuleWithJsonInfo> PvInstrumentModules { get; set; } = new List<PvModuleWithJsonInfo>();

        public PvModuleFactory()
        {
        }

        /// <summary>
        /// Appends the first loaded module with this short name whose list name matches; nothing
        /// happens if none does, and calling it twice adds the entry twice. The list name is the
        /// text after the last backslash with every ".json" removed, so C:\lists\Standard.json
        /// gives "Standard". A path without a backslash is used whole, because LastIndexOf returns
        /// -1 and the substring starts at 0.
        /// </summary>
        public void AddElementToInstrument(string listName, string shortModuleName)
        {
            var pvModule = PvModulesWithJsonInfos.Find(b => b.PvModule.ModuleShortName == shortModuleName
                                                            && b.JsonFileName
                                                                .Substring(b.JsonFileName.LastIndexOf("\\",
                                                                    StringComparison.Ordinal) + 1)
                                                                .Replace(".json", "") == listName);
            if (pvModule != null)
            {
                PvInstrumentModules.Add(pvModule);
            }
        }

        /// <summary>
        /// Uses the same match as AddElementToInstrument only to confirm that the module exists. It
        /// then removes the first instrument entry with that short name, whichever list that entry
        /// came from, and removes at most one entry per call.
        /// </summary>
        public void RemoveElementFromInstrument(string listName, string shortModuleName)
        {
            var selectedModule = PvModulesWithJsonInfos.Find(
                b => b.PvModule.ModuleShortName == shortModuleName
                     && b.JsonFileName.Substring(b.JsonFileName.LastIndexOf("\\", StringComparison.Ordinal) + 1)
                         .Replace(".json", "") == listName);
            if (selectedModule != null)
            {
                var item = PvInstrumentModules.FirstOrDefault(b => b.PvModule.ModuleShortName == selectedModule.PvModule.ModuleShortName);
                if (item!=null)
                {
                    PvInstrumentModules.Remove(item);
                }
            }
        }

        /// <summary>
        /// Removes the first occurrence of the entry; null, or an entry not in the list, leaves the
        /// list unchanged.
        /// </summary>
        public void RemoveElementFromInstrument(PvModuleWithJsonInfo PvModuleWithJsonInfo)
        {
            if (PvModuleWithJsonInfo != null)
            {
                    PvInstrumentModules.Remove(PvModuleWithJsonInfo);
            }
        }

        /// <summary>
        /// The element's Id attribute chooses the table, each Value child's AttributeID is mapped
        /// back to a property name, and the collected strings are parsed into a new module.
        /// Attribute ids not found in the table are ignored.
        /// </summary>
        public static PvModule ToPvModule(XElement element)
        {
            // Gives null when the element did not contain the property.
            string GetPvPropertyFromDict(Dictionary<string, string> dict, PvModulePropertyType key)
            {
                string value;
                dict.TryGetValue(key.ToString(), out value);
                return value;
            }

            // Keeps only the text before the first space, so "250 W" written by ToXML reads back
            // as 250. A missing property gives null, but text that fails to parse gives 0 rather
            // than null; parsing uses the current culture.
            double? GetDoublePvPropertyFromDict(Dictionary<string, string> dict, PvModulePropertyType key)
            {
                string value;
                dict.TryGetValue(key.ToString(), out value);
                if (value == null) { 
                    return null; 
                    }
                if (value.Contains(" "))
                {
                    value = value.Split(' ')[0];
                }
                double convertedValue;
                double.TryParse(value, out convertedValue);
                return convertedValue;
            }

            // The Id must equal the Module id of one table, "32" or "626"; any other value throws
            // ArgumentException, and a missing Id attribute throws NullReferenceException on
            // Value.
            var moduleType = element.Attribute(MStructure.Id.StringValue).Value;
            PvModuleParameterType? parameterType = null;
            var ids = new PvModuleParameterIds();
            if (moduleType == ids.ParametersForMeasurement["Module"].ToString())
            {
                parameterType = PvModuleParameterType.Measurement;
            }else if (moduleType == ids.ParametersForStructureObjects["Module"].ToString()){
                parameterType = PvModuleParameterType.StructureObject;
            }
            else
            {
                throw new ArgumentException();
            }

            var dictionary = parameterType == PvModuleParameterType.Measurement? ids.ParametersForMeasurement : ids.ParametersForStructureObjects;
            var tmpProperties = new Dictionary<string, string>();
            if (parameterType != null)
            {
                // Without a GenericValue child the collected properties stay empty, and every
                // module property falls back to null or 0.
                var genericValue = element.Element(MStructure.GenericValue.StringValue);
                if (genericValue != null)
                    foreach (var value in genericValue.Descendants(MStructure.Value.StringValue))
                    {
                        var atId = value.Attribute(MStructure.AttributeID.StringValue).Value;
                        var v = value.Value;
                        // An attribute id not found in the table gives a null key and is skipped.
                        // A repeated id throws on Add.
                        var k = dictionary.FirstOrDefault(pair => pair.Value.ToString() == atId).Key;
                        if (k != null)
                            tmpProperties.Add(k, v);
                    }
            }

            // The nested initializers set Value on property objects the new PvModule already
            // holds; they do not create them. Text values and Noct, PowerCoefficient,
            // SerialResistance and both tolerances stay null when absent, while NominalPower,
            // Vmpp, Impp, Voc, Isc and the current and voltage coefficients fall back to 0 through
            // GetValueOrDefault.
            var module = new PvModule
            {
                Supplier =
                {
                    Value = GetPvPropertyFromDict(tmpProperties, PvModulePropertyType.Supplier)
                },
                ModuleType =
                {
                    Value = GetPvPropertyFromDict(tmpProperties, PvModulePropertyType.ModuleType)
                },
                ShortName =
                {
                    Value = GetPvPropertyFromDict(tmpProperties, PvModulePropertyType.ShortName)
                },
                NominalPower =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.NominalPower).GetValueOrDefault()
                },
                Vmpp =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.Vmpp).GetValueOrDefault()
                },
                Impp =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.Impp).GetValueOrDefault()
                },
                Voc =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.Voc).GetValueOrDefault()
                },
                Isc =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.Isc).GetValueOrDefault()
                },
                Noct =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.Noct)
                },
                CurrentCoefficient =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.CurrentCoefficient).GetValueOrDefault()
                },
                VoltageCoefficient =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.VoltageCoefficient).GetValueOrDefault()
                },
                PowerCoefficient =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.PowerCoefficient)
                },
                SerialResistance =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.SerialResistance)
                },
                PosPowerTolerance =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.PosPowerTolerance)
                },
                NegPowerTolerance =
                {
                    Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.NegPowerTolerance)
                },
                CellType =
                {
                    Value = GetPvPropertyFromDict(tmpProperties, PvModulePropertyType.CellType)
                }
            };

            // The cell count is parsed as a double and cast to long, so 60.7 becomes 60; when it
            // is absent, the module's existing value is left as it is.
            var numCells = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.NumberOfCells);
            if (numCells != null)
            {
                module.NumberOfCells.Value =  (long?)numCells;
            }
            module.MaxSystemVoltageEu.Value = GetDoublePvPropertyFromDict(tmpProperties, PvModulePropertyType.MaxSystemVoltageEu);
            return module;

        }

        /// <summary>
        /// The root carries the Module id of the given type, and a KeyValuesArray GenericValue
        /// child holds one Value element per written property, keyed by that type's ids. Text
        /// properties are written only when not blank and the nullable numbers only when their
        /// Value is set, which gives the shape ToPvModule reads.
        /// </summary>
        public static XElement ToXML(PvModule module, PvModuleParameterType parameterType)
        {
            var translator = new ModuleParameterTranslator(parameterType);
            var root = new XElement(
                parameterType == PvModuleParameterType.Measurement
                    ? MStructure.MeasurementParameter.StringValue
                    : MStructure.Parameter.StringValue,
                new XAttribute(MStructure.Id.StringValue, translator.Module));
            var keyValuesArray = new XElement(
                MStructure.GenericValue.StringValue,
                new XAttribute(
                    MStructure.GenericValueType.StringValue,
                    "KeyValuesArray"));
            root.Add(keyValuesArray);
            if (!string.IsNullOrWhiteSpace(module.ModuleShortName))
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.ShortName), module.ModuleShortName));
            }
            if (!string.IsNullOrWhiteSpace(module.ModuleTypeName))
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.ModuleType), module.ModuleTypeName));
            }
            if (!string.IsNullOrWhiteSpace(module.SupplierName))
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.Supplier),
                    module.SupplierName));
            }
            // This checks the property object rather than its Value, so an existing object with a
            // null Value still writes an entry, whose text is the unit alone.
            if (module.NominalPower != null)
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.NominalPower),
                    hp(module.NominalPower)));
            }

            // Vmpp, Impp, Voc and Isc are always written, as are the current and voltage
            // coefficients below; a null Value would give text holding only the unit, which
            // ToPvModule parses as 0.
            keyValuesArray.Add(new XElement(
                MStructure.Value.StringValue,
                new XAttribute(
                    MStructure.AttributeID.StringValue,
                    translator.Vmpp),
                hp(module.Vmpp)));
            keyValuesArray.Add(new XElement(
                MStructure.Value.StringValue,
                new XAttribute(
                    MStructure.AttributeID.StringValue,
                    translator.Impp),
                hp(module.Impp)));
            keyValuesArray.Add(new XElement(
                MStructure.Value.StringValue,
                new XAttribute(
                    MStructure.AttributeID.StringValue,
                    translator.Voc),
                hp(module.Voc)));
            keyValuesArray.Add(new XElement(
                MStructure.Value.StringValue,
                new XAttribute(
                    MStructure.AttributeID.StringValue,
                    translator.Isc),
                hp(module.Isc)));
            if (module.Noct.Value != null)
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.Noct),
                    hp(module.Noct)));
            }
            keyValuesArray.Add(new XElement(
                MStructure.Value.StringValue,
                new XAttribute(
                    MStructure.AttributeID.StringValue,
                    translator.CurrentCoefficient),
                hp(module.CurrentCoefficient)));
            keyValuesArray.Add(new XElement(
                MStructure.Value.StringValue,
                new XAttribute(
                    MStructure.AttributeID.StringValue,
                    translator.VoltageCoefficient),
                hp(module.VoltageCoefficient)));
            if (module.PowerCoefficient.Value != null)
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.PowerCoefficient),
                    hp(module.PowerCoefficient)));
            }

            if (module.SerialResistance.Value != null)
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.SerialResistance),
                    hp(module.SerialResistance)));
            }

            if (module.PosPowerTolerance.Value != null)
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.PosPowerTolerance),
                    hp(module.PosPowerTolerance)));
            }
            if (module.NegPowerTolerance.Value != null)
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.NegPowerTolerance),
                    hp(module.NegPowerTolerance)));
            }

            // IsNullOrEmpty is used here instead of IsNullOrWhiteSpace, so a GuId made only of
            // whitespace is still written.
            if (!string.IsNullOrEmpty(module.GuId))
            {
                keyValuesArray.Add(new XElement(
                    MStructure.Value.StringValue,
                    new XAttribute(
                        MStructure.AttributeID.StringValue,
                        translator.Guid),
                    module.GuId));
            }
            return root;
        }

        /// <summary>
        /// Builds a new root named and Id-tagged for targetType, then copies each Value child with
        /// its AttributeID translated by GetOtherId. The source ids must come from the table
        /// opposite to targetType; otherwise GetOtherId throws. Each Value is copied before its id
        /// changes, so the input element is not modified.
        /// </summary>
        public XElement TranslatePvModuleFromXML(XElement element, PvModuleParameterType targetType)
        {
            var parameterTypeString = targetType == PvModuleParameterType.Measurement
                ? MStructure.MeasurementParameter.StringValue
                : MStructure.Parameter.StringValue;
            var translator = new ModuleParameterTranslator(targetType);
            var module = translator.Module;
            var root = new XElement(parameterTypeString);
            root.SetAttributeValue(MStructure.Id.StringValue, module);

            // Only the first GenericValue descendant is read; an element without one throws
            // NullReferenceException here.
            var items = element
                .Descendants(MStructure.GenericValue.StringValue).FirstOrDefault()
                .Descendants(MStructure.Value.StringValue);
            var keyValues = new List<XElement>();
            foreach (var value in items)
            {
                var kv = new XElement(value);
                var id = kv.Attribute(MStructure.AttributeID.StringValue);
                id.Value = translator.ParameterIds.GetOtherId(id.Value, targetType).ToString();
                keyValues.Add(kv);
            }

            // The new GenericValue gets only the KeyValuesArray type attribute; any other
            // attribute on the source GenericValue is not carried over.
            var keyValuesArray = new XElement(MStructure.GenericValue.StringValue);
            keyValuesArray.SetAttributeValue(MStructure.GenericValueType.StringValue, "KeyValuesArray");
            keyValuesArray.Add(keyValues);

            root.Add(keyValuesArray);
            
            return root;
        }

        /// <summary>
        /// Value 250 with Unit "W" gives "250 W", an empty unit gives "250", and a null Value
        /// leaves only the unit. Numbers are formatted with the current culture, which matches the
        /// parsing in ToPvModule.
        /// </summary>
        internal static string hp<T>(PvModuleProp<T> prop) => string.Format("{0} {1}", prop.Value, prop.Unit).Trim();
    }


    /// <summary>
    /// Pairs a module with the path of the JSON list it came from. The data lives in the PvModule
    /// property, which the factory's searches read, and this constructor does not copy pvModule
    /// into the inherited members. GetObjectData writes nothing into the SerializationInfo.
    /// </summary>
    [Serializable]
    public class PvModuleWithJsonInfo : PvModule, System.Runtime.Serialization.ISerializable
    {
        public string JsonFileName { get; set; }
        public PvModule PvModule { get; set; }

        public PvModuleWithJsonInfo(string jsonFileName, PvModule pvModule)
        {
            PvModule = pvModule;
            JsonFileName = jsonFileName;
        }

        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
        }
    }
}
