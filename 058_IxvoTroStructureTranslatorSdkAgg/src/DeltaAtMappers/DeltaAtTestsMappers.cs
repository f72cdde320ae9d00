/*
 * Maps a named collection of auto-test measurements in both directions. The new collection takes
 * the source name, and each measurement is converted by DeltaAtMeasurementMapper and appended in
 * source order.
 */
using System.Linq;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using Meas = Ion.Sdk.Delta;

namespace IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers
{
    public class DeltaAtTestsMappers
    {
        public static DeltaAtTests MapFromSdkModel(Meas.Models.DeltaAutoTests sdkEntity)
        {
            var dbTests = new DeltaAtTests(sdkEntity.Name);
            // The collection is itself enumerable, so its measurements are selected directly.
            dbTests.AddRange(sdkEntity.Select(DeltaAtMeasurementMapper.FromSdkModel));
            return dbTests;
        }

        public static Meas.Models.DeltaAutoTests MapToSdkModel(DeltaAtTests translatorEntity)
        {
            var sdkType = new Meas.Models.DeltaAutoTests(translatorEntity.Name);
            sdkType.AddRange(translatorEntity.Select(DeltaAtMeasurementMapper.ToSdkModel));
            return sdkType;
        }
    }
}
