/*
 * Pairs a value's GlobalParameterDataType with a format string for that type.
 */
using InterLayer.Common;

namespace InterLayer.BaseClasses.Interfaces
{
    public interface IValueDataType
    {
        GlobalParameterDataType ValueDataType { get; set; }
        string ValueDataTypeFormat { get; set; }
    }
}
