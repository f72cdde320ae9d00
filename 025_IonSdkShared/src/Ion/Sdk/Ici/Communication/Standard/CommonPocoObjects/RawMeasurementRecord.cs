namespace Ion.Sdk.Ici.Communication.Standard.CommonPocoObjects
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// One record read from a vintage instrument: its lines ("X;field;...", CRC removed), its id
    /// and when it was measured.
    /// </summary>
    public class RawMeasurementRecord
    {
        public int Id { get; set; }

        public DateTime MeasurementDateTime { get; set; }

        public List<string[]> Lines { get; } = new List<string[]>();
    }
}
