using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Ici.Data;
using Ion.Sdk.Ici.Data.Measurements;
using Ion.Sdk.Ici.Data.Tests;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.Interfaces;

namespace IxvoTro.Legacy.Software.PatLinkPro
{
    /// <summary>
    /// A structure object kind the PatLink Pro tree is built of; its id (Index) is the one the data
    /// display database gives that name.
    /// </summary>
    internal class TranslatorStructureObject
    {
        private readonly Lazy<int> _index;

        public TranslatorStructureObject(string name)
        {
            _index = new Lazy<int>(() => InterLayerIds.StructureObjectId(name));
        }

        public int Index => _index.Value;
    }

    internal static class TranslatorStructureObjects
    {
        public static TranslatorStructureObject Project { get; } = new TranslatorStructureObject("Project");

        public static TranslatorStructureObject Location { get; } = new TranslatorStructureObject("Location");

        public static TranslatorStructureObject Appliance { get; } = new TranslatorStructureObject("Appliance");
    }

    /// <summary>
    /// The appliance parameters an import fills, with the ids the data display database gives their
    /// names.
    /// </summary>
    internal static class TranslatorStructureParameters
    {
        public static int AppIdCod => InterLayerIds.StructureParameterId("AppIdCode");

        public static int AppName => InterLayerIds.StructureParameterId("AppName");

        public static int LastTestDate => InterLayerIds.StructureParameterId("LastTestDate");

        public static int RetestDate => InterLayerIds.StructureParameterId("RetestDate");

        public static int TestInterval => InterLayerIds.StructureParameterId("TestInterval");
    }

    internal static class InterLayerIds
    {
        public static int StructureObjectId(string name)
        {
            var so = InterLayer.InterLayer.IntLayer.StructureObjects.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (so == null)
            {
                throw new Exception($"Structure object '{name}' is not in the data display database!");
            }

            return so.Id;
        }

        public static int StructureParameterId(string name)
        {
            var sp = InterLayer.InterLayer.IntLayer.StructureParameters.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (sp == null)
            {
                throw new Exception($"Structure parameter '{name}' is not in the data display database!");
            }

            return sp.Id;
        }
    }

    /// <summary>
    /// A table row that turns a PatLink Pro function into measurements.
    /// </summary>
    internal abstract class MeasurementTranslation : ITestTranslation
    {
        public string[] FunctionNames { get; protected set; }

        public InstrumentFamily InstFamily { get; protected set; }

        public abstract Result Translate(PatLinkObject patLinkObject, List<IciMeasurement> measurements);
    }

    /// <summary>
    /// A table row that turns a PatLink Pro function into an inspection.
    /// </summary>
    internal abstract class InspectionTranslation : ITestTranslation
    {
        public string[] FunctionNames { get; protected set; }

        public InstrumentFamily InstFamily { get; protected set; }

        public abstract Result Translate(PatLinkObject patLinkObject, out IciPredefinedInspection inspection);
    }

    /// <summary>
    /// The PatLink Pro function table. Its rows (function names, families and their measurement
    /// and parameter ids) are not part of this code base, so it starts empty and every function
    /// is reported as not translatable.
    /// </summary>
    internal static class MeasurementTranslationDictionary
    {
        public static List<ITestTranslation> IdTranslator { get; } = new List<ITestTranslation>();
    }
}
