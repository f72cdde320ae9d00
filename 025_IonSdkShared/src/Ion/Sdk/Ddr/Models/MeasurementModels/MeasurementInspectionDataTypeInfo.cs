/*
 * An inspection data type with the ids of its predefined values.
 */
using Ion.Sdk.Ddr.Models.Base;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementInspectionDataTypeInfo : Model
    {
        public List<int> PredefinedValueInfoIds { get; set; } = new List<int>();
    }
}
