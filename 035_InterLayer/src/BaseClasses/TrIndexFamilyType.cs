/*
 * Explicit codes 1 to 18, one per item family; since none is 0, default(TrIndexFamilyType) matches
 * no member, and reordering the list keeps each code.
 */
namespace InterLayer.BaseClasses
{
    public enum TrIndexFamilyType
    {
        StructureObject = 1,
        StructureParameter = 2,
        ProfileParameter = 3,
        Measurement = 4,
        MeasurementParameter = 5,
        MeasurementResult = 6,
        MeasurementLimit = 7,
        MeasurementGraph = 8,
        MeasurementStream = 9,
        Inspection = 10,
        BaseInspection = 11,
        Region = 12,
        ReservedWords = 13,
        DataTypes = 14,
        WizardParameter = 15,
        Group = 16,
        FuseType = 17,
        OptionalParameter = 18,
    }
}
