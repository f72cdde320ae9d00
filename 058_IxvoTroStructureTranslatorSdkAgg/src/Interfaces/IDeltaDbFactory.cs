/*
 * Declares a single query that returns every available auto-test measurement as a list wrapped in
 * a Result.
 */
using System.Collections.Generic;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;

namespace IxvoTro.StructureTranslator.SdkAggregator.Interfaces
{
    public interface IDeltaDbFactory
    {
        /// <summary>
        ///     Gets the all available measurements.
        /// </summary>
        Result<List<DeltaAtMeasurement>> GetAllAvailableMeasurements();
    }
}
