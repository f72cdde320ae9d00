namespace Ion.Sdk.Ici.Communication.Standard.Interfaces
{
    using System.Collections.Generic;
    using System.Text;
    using Ion.Sdk.Ici.Communication.Standard.BaseTranslator;
    using Ion.Sdk.Ici.Communication.Standard.CommonPocoObjects;
    using Ion.Sdk.Ici.Data;
    using Ion.Sdk.Ici.Data.Tests;

    /// <summary>
    /// Translates a vintage instrument's record text into tests.
    /// </summary>
    public interface IMainProjectTranslator
    {
        /// <summary>
        /// Splits the text into lines and checks their CRCs; the record is returned even on an
        /// error.
        /// </summary>
        TranslateErrors TranslateRawData(string rawData, Encoding encoding, out RawMeasurementRecord record, bool skipCrcCheck);

        List<IciTest> TranslateMeasurementLines(RawMeasurementRecord record, int protocolVersion, IciInstrument instrument,
            RegionChildMask regionChildMask, List<MeasurementTranslateError> errors);
    }
}
