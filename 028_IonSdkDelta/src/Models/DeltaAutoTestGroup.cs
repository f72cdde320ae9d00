/*
 * Groups a named, versioned list of auto tests with an instrument reference, and gets the
 * available measurements by delegating to a repository.
 */
using System;
using System.Collections.Generic;
using Ion.Sdk.Delta.Interfaces;
using Ion.Sdk.Ici.Data;
using Ion.Sdk.Delta.Common;

namespace Ion.Sdk.Delta.Models
{
    public class DeltaAutoTestGroup
    {
        public string Name { get; internal set; } = "DeltaAutoTests";

        public int Version { get; internal set; } = 1;

        public List<DeltaAutoTests> AutoTests { get; } = new List<DeltaAutoTests>();

        internal IciInstrument Instrument { get; set; }

        public List<AutoTestMeasurement> GetAllMeasurementsAvailable()
            => AutoTestMeasurementRepo.GetAvailable();
    }
}
