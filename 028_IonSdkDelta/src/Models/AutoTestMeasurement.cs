using System.Collections.Generic;

namespace Ion.Sdk.Delta.Models
{
    /// <summary>
    /// One measurement of an autotest with its parameters and limits; FunctionId and SubFunctionId
    /// name the instrument function that runs it.
    /// </summary>
    public class AutoTestMeasurement
    {
        public List<AutoTestMeasParameter> Parameters { get; } = new List<AutoTestMeasParameter>();
        public List<AutoTestMeasLimit> Limits { get; } = new List<AutoTestMeasLimit>();
        public int DisplayIndex { get; internal set; }

        internal int FunctionId { get; set; }
        internal int SubFunctionId { get; set; }
        public int DataDisplayId { get; internal set; }
        public string Name { get; internal set; }
    }
}
