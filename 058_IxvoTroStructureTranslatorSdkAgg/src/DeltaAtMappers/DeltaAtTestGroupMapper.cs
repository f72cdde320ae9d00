/*
 * Converts an auto-test group between the SDK and translator models. It copies the version and
 * name, translates the instrument with ToStructureInstrument or ToIciInstrument, and maps each
 * auto-test set through DeltaAtTestsMappers.
 */
using System.Linq;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;

namespace IxvoTro.StructureTranslator.SdkAggregator.DeltaAtMappers
{
    internal class DeltaAtTestGroupMapper
    {
        public static DeltaAtTestGroup MapFromSdkModel(Ion.Sdk.Delta.Models.DeltaAutoTestGroup sdkEntity)
        {
            var myGroup = new DeltaAtTestGroup
            {
                Version = sdkEntity.Version,
                Name = sdkEntity.Name
            };

            // A null instrument is not mapped, so the group keeps the Instrument value it was
            // created with.
            if (sdkEntity.Instrument != null)
                myGroup.Instrument = sdkEntity.Instrument.ToStructureInstrument(false);

            myGroup.AutoTests.AddRange(sdkEntity.AutoTests.Select(DeltaAtTestsMappers.MapFromSdkModel));

            return myGroup;
        }

        public static Ion.Sdk.Delta.Models.DeltaAutoTestGroup MapToSdkModel(DeltaAtTestGroup translatorEntity)
        {
            var sdkType = new Ion.Sdk.Delta.Models.DeltaAutoTestGroup
            {
                Version = translatorEntity.Version,
                Name = translatorEntity.Name
            };

            // Same null check as the reverse direction, so neither extension method is ever called
            // on a null instrument.
            if (translatorEntity.Instrument != null)
                sdkType.Instrument = translatorEntity.Instrument.ToIciInstrument();

            sdkType.AutoTests.AddRange(translatorEntity.AutoTests.Select(DeltaAtTestsMappers.MapToSdkModel));

            return sdkType;
        }
    }
}
