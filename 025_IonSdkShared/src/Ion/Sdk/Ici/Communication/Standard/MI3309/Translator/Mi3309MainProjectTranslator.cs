namespace Ion.Sdk.Ici.Communication.Standard.MI3309.Translator
{
    using System.Collections.Generic;
    using System.Text;
    using Ion.Sdk.Ici.Communication.Standard.BaseTranslator;
    using Ion.Sdk.Ici.Communication.Standard.CommonPocoObjects;
    using Ion.Sdk.Ici.Data;
    using Ion.Sdk.Ici.Data.StructureObjects;

    /// <summary>
    /// Translates an MI 3309 appliance record: A (appliance), D (test date), R (retest date),
    /// U (user) and S (serial) lines head it, the other lines are measurements.
    /// </summary>
    public class Mi3309MainProjectTranslator : MainProjectTranslatorBase
    {
        protected override VintageInstrumentsMeasurementMappings.DecodingType DecodingType =>
            VintageInstrumentsMeasurementMappings.DecodingType.NotDefined;

        protected override ICollection<string> HeaderRecords { get; } = new[] { "A", "D", "R", "U", "S" };

        /// <summary>
        /// The structure object holds the translated tests; it is returned even when the record
        /// fails, then without tests.
        /// </summary>
        public TranslateResult ParseToStructureObjectWithMeasurements(string rawData, IciInstrument instrument, int regionId,
            long childMask, out IciStructureObject structureObject, List<MeasurementTranslateError> errors)
        {
            structureObject = new IciStructureObject();
            var error = TranslateRawData(rawData, Encoding.UTF8, out var record, false);
            if (error != TranslateErrors.NoError)
            {
                return new TranslateResult(error);
            }

            structureObject.Tests.AddRange(TranslateMeasurementLines(record, 0, instrument, new RegionChildMask(regionId, childMask), errors));
            return new TranslateResult(TranslateErrors.NoError);
        }
    }
}
