namespace Ion.Sdk.Ici.Communication.Standard.MI3102.Translator
{
    using System.Collections.Generic;
    using Ion.Sdk.Ici.Communication.Standard.BaseTranslator;

    /// <summary>
    /// Translates the records of an MI 3102: P (position), D (date) and A (autotest) lines head the
    /// record, the other lines are measurements.
    /// </summary>
    public class Mi3102MainProjectTranslator : MainProjectTranslatorBase
    {
        protected override VintageInstrumentsMeasurementMappings.DecodingType DecodingType =>
            VintageInstrumentsMeasurementMappings.DecodingType.EurotestXe;

        protected override ICollection<string> HeaderRecords { get; } = new[] { "P", "P2", "D", "A" };
    }
}
