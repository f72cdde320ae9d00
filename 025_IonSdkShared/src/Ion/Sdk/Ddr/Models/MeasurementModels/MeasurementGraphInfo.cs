/*
 * A graph with a key name, caption and value data type id; StreamInfoIds lists its streams by id
 * and starts empty.
 */
using Ion.Sdk.Ddr.Models.Base;
using System.Collections.Generic;

namespace Ion.Sdk.Ddr.Models.MeasurementModels
{
    public class MeasurementGraphInfo : Model
    {
        public string KeyStringName { get; set; }
        public string Caption { get; set; }
        public int ValueDataTypeId { get; set; }
        public List<int> StreamInfoIds { get; set; } = new List<int>();
    }
}
