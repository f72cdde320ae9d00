/*
 * Maps a whole auto-test measurement between translator and SDK forms. The five scalar fields are
 * copied directly. The limit and parameter lists are then converted item by item through
 * BaseParamMapper, which in turn maps each item's values.
 */
using System.Linq;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using SdkDelta = Ion.Sdk.Delta.Models;

namespace IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers
{
    internal class DeltaAtMeasurementMapper
    {
        internal static DeltaAtMeasurement FromSdkModel(SdkDelta.AutoTestMeasurement measurement)
        {
            var newMeasurement = new DeltaAtMeasurement
            {
                DataDisplayId = measurement.DataDisplayId,
                Name = measurement.Name,
                DisplayIndex = measurement.DisplayIndex,
                FunctionId = measurement.FunctionId,
                SubFunctionId = measurement.SubFunctionId
            };

            // Limits and Parameters must already be non-null on a new instance for AddRange to
            // work. Overload resolution picks the limit or the parameter version of FromSdkModel
            // from the element type.
            newMeasurement.Limits.AddRange(measurement.Limits.Select(BaseParamMapper.FromSdkModel));
            newMeasurement.Parameters.AddRange(measurement.Parameters.Select(BaseParamMapper.FromSdkModel));

            return newMeasurement;
        }

        internal static SdkDelta.AutoTestMeasurement ToSdkModel(DeltaAtMeasurement measurement)
        {
            var newMeasurement = new SdkDelta.AutoTestMeasurement
            {
                DataDisplayId = measurement.DataDisplayId,
                Name = measurement.Name,
                DisplayIndex = measurement.DisplayIndex,
                FunctionId = measurement.FunctionId,
                SubFunctionId = measurement.SubFunctionId
            };

            // Select keeps the source order, so the SDK lists come out in the same order as the
            // translator lists.
            newMeasurement.Limits.AddRange(measurement.Limits.Select(BaseParamMapper.ToSdkModel));
            newMeasurement.Parameters.AddRange(measurement.Parameters.Select(BaseParamMapper.ToSdkModel));

            return newMeasurement;
        }
    }
}
