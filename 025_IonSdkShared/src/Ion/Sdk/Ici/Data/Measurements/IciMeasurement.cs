/*
 * Holds one measurement under its data display id, with lists of parameters, results and limits
 * that start empty and are filled by callers. Results each carry their own status beside the
 * measurement's Status, and nothing here derives one from the other.
 */
using System.Collections.Generic;
using Ion.Sdk.Ici.Data.Common;

namespace Ion.Sdk.Ici.Data.Measurements
{
    /// <summary>
    /// One measurement by its data display id, with its parameters, results and limits.
    /// </summary>
    public class IciMeasurement
    {
        public IciMeasurement(int measurementId)
        {
            MeasurementId = measurementId;
        }

        public int MeasurementId { get; set; }

        public IciStatus Status { get; set; }

        /// <summary>
        /// Entries may be single-value or multi-value parameters; each reports through HasValue
        /// whether it carries anything.
        /// </summary>
        public List<IciBaseParameter> Parameters { get; } = new List<IciBaseParameter>();

        public List<IciMeasurementResult> Results { get; } = new List<IciMeasurementResult>();

        public List<IciMeasurementLimit> Limits { get; } = new List<IciMeasurementLimit>();
    }

    public class IciMeasurementResult
    {
        public IciMeasurementResult(int resultId, string value)
        {
            ResultId = resultId;
            Value = value;
        }

        /// <summary>
        /// Values stay as text and are not parsed.
        /// </summary>
        public int ResultId { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// This is the status of this result alone.
        /// </summary>
        public IciStatus Status { get; set; }
    }

    public class IciMeasurementLimit
    {
        public IciMeasurementLimit(int limitId, string value)
        {
            LimitId = limitId;
            Value = value;
        }

        public int LimitId { get; set; }

        public string Value { get; set; }
    }
}
