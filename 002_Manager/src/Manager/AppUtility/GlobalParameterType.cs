/*
 * Lists the kinds of global parameters, from measurement and structure parameters to profile ones.
 */
namespace Manager.AppUtility
{
    public enum GlobalParameterType
    {
        MeasurementParameter,
        StructureParameter,
        Limit,
        Result,
        ProfilGlobalParameter
    }
}
