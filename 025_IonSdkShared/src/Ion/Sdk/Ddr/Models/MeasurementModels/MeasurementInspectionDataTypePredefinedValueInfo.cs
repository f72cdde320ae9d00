/*
 * One predefined value of an inspection data type, as integer EnumValue.
 */
using Ion.Sdk.Ddr.Models.Base;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementInspectionDataTypePredefinedValueInfo : Model
    {
        public int EnumValue { get; set; }
    }
}
