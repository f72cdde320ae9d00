namespace Ion.Sdk.Ici.Communication.Standard.MI3108.Translator
{
    using System.Collections.Generic;
    using Ion.Sdk.Ici.Communication.Standard.BaseTranslator;

    /// <summary>
    /// Translates the records of an MI 3108: P (position), D (date) and A (autotest) lines head the
    /// record, the other lines are measurements.
    /// </summary>
    public class Mi3108MainProjectTranslator : MainProjectTranslatorBase
    {
        protected override VintageInstrumentsMeasurementMappings.DecodingType DecodingType =>
            VintageInstrumentsMeasurementMappings.DecodingType.EurotestPv;

        protected override ICollection<string> HeaderRecords { get; } = new[] { "P", "P2", "D", "A" };
    }
}
