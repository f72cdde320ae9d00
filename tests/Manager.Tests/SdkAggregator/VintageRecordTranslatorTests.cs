/*
 * Exercises the MI3309 main-project translator on semicolon-separated record lines.
 * TranslateRawData is expected to validate each line's trailing checksum unless told to skip it.
 * ParseToStructureObjectWithMeasurements is expected to report a measurement line it cannot map in
 * the error list instead of turning it into a test.
 */
using System.Collections.Generic;
using System.Text;
using Ion.Sdk.Ici.Communication.Standard.BaseTranslator;
using Ion.Sdk.Ici.Communication.Standard.MI3309.Translator;
using Ion.Sdk.Ici.Data;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class VintageRecordTranslatorTests
    {
        // The appliance header the aPAT import puts in front of every record.
        private const string Header = "A;12130592000101123334;0;0;0;22346  ;DIGITAL TV BOX;LIVING ROOM;!3D59\r" +
                                      "D;01;01;2000;12;33;!087F\rR;01;04;2001;!77D1\rU;;!2D58\rS;12130592;!32B2";

        [Theory]
        [InlineData(Header, false, TranslateErrors.NoError)]
        [InlineData("U;;!2D59", false, TranslateErrors.CrcNotOk)]
        [InlineData("U;;!2D59", true, TranslateErrors.NoError)]
        [InlineData("", false, TranslateErrors.EmptyData)]
        public void RecordLinesAreCheckedAgainstTheirCrc(string record, bool skipCrc, TranslateErrors expected)
        {
            // The second and third cases use one line whose checksum differs in its last digit
            // from the U line in Header, so only skipCrc turns CrcNotOk into NoError.
            var error = new Mi3309MainProjectTranslator().TranslateRawData(record, Encoding.UTF8, out var raw, skipCrc);

            Assert.Equal(expected, error);
            // raw must come back non-null in every case, including failures and empty input.
            Assert.NotNull(raw);
        }

        [Fact]
        public void MeasurementWithoutMappingIsReportedNotTranslated()
        {
            var errors = new List<MeasurementTranslateError>();

            var result = new Mi3309MainProjectTranslator().ParseToStructureObjectWithMeasurements(Header + "\rF;118;0.5",
                new IciInstrument(), 2000, 1, out var so, errors);

            Assert.Equal(TranslateErrors.None, result.Error);
            Assert.Empty(so.Tests);
            var error = Assert.Single(errors);
            Assert.Equal(ErrorType.Measurement, error.ErrorType);
            Assert.Equal(118, error.MeasurementId);
        }
    }
}
