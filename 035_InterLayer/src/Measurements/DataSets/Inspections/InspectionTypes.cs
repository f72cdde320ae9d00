/*
 * Inspection kinds; VisualTest takes implicit value 0 and FunctionalTest 1.
 */
namespace InterLayer.Measurements.DataSets.Inspections
{
    public enum InspectionTypes
    {
        VisualTest,
        FunctionalTest
    }
}
