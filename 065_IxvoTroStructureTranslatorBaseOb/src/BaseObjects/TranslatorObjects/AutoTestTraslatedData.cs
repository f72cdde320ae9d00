using System.Collections.Generic;
using InterLayer.BaseClasses.Regions;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects
{
    /// <summary>
    /// Moves one value of an instrument auto test (SourceEntityId) to the program's (TargetEntityId),
    /// in the given region only when a filter is set.
    /// </summary>
    public class AutoTestMeasurementTranslatorEntity
    {
        public FunctObjectParamType LinkingType { get; set; }
        public int SourceEntityId { get; set; }
        public int TargetEntityId { get; set; }
        public SimpleRegion SimpleRegionFilter { get; set; }
    }

    /// <summary>
    /// One measurement of an auto test and how its values are moved.
    /// </summary>
    public class AutoTestMeasurementLinker
    {
        public int LinkingMeasurementId { get; set; }
        public bool IsOptional { get; set; }
        public List<AutoTestMeasurementTranslatorEntity> TranslatorEntities { get; } = new List<AutoTestMeasurementTranslatorEntity>();
    }

    /// <summary>
    /// An instrument auto test (by type and number) and the program measurement it becomes.
    /// </summary>
    public class AutoTestTraslatedData
    {
        public string Type { get; set; }
        public int AutoTestIdNumber { get; set; }
        public int NewLinkingMeasurementId { get; set; }
        public List<AutoTestMeasurementLinker> MeasurementLinkers { get; } = new List<AutoTestMeasurementLinker>();
    }
}
