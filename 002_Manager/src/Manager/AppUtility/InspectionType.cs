/*
 * Distinguishes default inspections from custom ones.
 */
namespace Manager.AppUtility
{
    public enum InspectionType
    {
        Default,
        Custom
    }
}
