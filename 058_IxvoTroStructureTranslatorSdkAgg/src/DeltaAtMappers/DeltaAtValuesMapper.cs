/*
 * Converts one auto-test value between translator and SDK forms by passing its index, value, unit
 * and display text to the target type's CreateNew.
 */
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using SdkDelta = Ion.Sdk.Delta.Models;

namespace IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers
{
    internal class DeltaAtValuesMapper
    {
        internal static DeltaAtValue FromSdkModel(SdkDelta.AutoTestValue value)
        {
            return DeltaAtValue.CreateNew(value.Index, value.Value, value.Unit, value.DisplayValue);
        }

        internal static SdkDelta.AutoTestValue ToSdkModel(DeltaAtValue value)
        {
            return SdkDelta.AutoTestValue.CreateNew(value.Index!, value.Value, value.Unit, value.DisplayValue);
        }
    }
}
