/*
 * A graph stream with key name and caption; AxisInfoIds lists its axes by id, starting empty.
 */
using Ion.Sdk.Ddr.Models.Base;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementGraphStreamInfo : Model
    {
        public string KeyStringName { get; set; }
        public string Caption { get; set; }
        public List<int> AxisInfoIds { get; set; } = new List<int>();
    }
}
