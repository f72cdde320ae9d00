/*
 * Lists what a measurement value is: parameter, result or limit.
 */
namespace Manager.AppUtility
{
    public enum MeasurementType
    {
        Parameter,
        Result,
        Limit
    }
}
