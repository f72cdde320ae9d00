/*
 * Two options, Values at 0 and Formulas at 1; Values is the default.
 */
namespace InterLayer.BaseClasses
{
    public enum OnInitFinishedParameterEnum
    {
        Values = 0,
        Formulas = 1,
    }
}
