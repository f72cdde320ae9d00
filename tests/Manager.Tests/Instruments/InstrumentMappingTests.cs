/*
 * Checks two static lookups. A four-letter profile code maps to support info whose group code is
 * the instrument family, and an instrument's language name maps to the encoding whose code page is
 * used for its texts. An unknown profile code gives null, while an unmatched language name throws.
 */
using System;
using IxvoTro.BaseStructures;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using Xunit;

namespace Manager.Tests.Instruments
{
    public class InstrumentMappingTests
    {
        [Theory]
        [InlineData("ABAA", InstrumentFamily.EurotestXe)]
        [InlineData("AJAR", InstrumentFamily.EurotestXe)]
        [InlineData("AQAD", InstrumentFamily.DeltaPat)]
        [InlineData("ASAB", InstrumentFamily.ObsoleteEurotestsAtXa)]
        [InlineData("AXAA", InstrumentFamily.StepContactMeter)]
        public void ProfileCodeGivesTheInstrumentFamily(string profileCode, InstrumentFamily family)
        {
            Assert.Equal(family, InstrumentsCompatibilityDefinitios.GetInstrumentSupportInfo(profileCode).InstrumentGroupCode);
        }

        [Fact]
        public void UnknownProfileCodeGivesNoFamily()
        {
            Assert.Null(InstrumentsCompatibilityDefinitios.GetInstrumentSupportInfo("0000"));
        }

        [Theory]
        [InlineData("ENGLISH", 1252)]
        [InlineData("SLOVENŠČINA", 1250)]
        [InlineData("TURKCE", 1254)]
        [InlineData("РУССКИЙ", 1251)]
        public void InstrumentLanguageGivesTheTextCodePage(string language, int codePage)
        {
            Assert.Equal(codePage, InstrumentTextEncodings.GetEncodingByLanguage(language).CodePage);
        }

        /// <summary>
        /// "English" differs from the listed "ENGLISH" only in case and still throws, so the match
        /// is case sensitive.
        /// </summary>
        [Fact]
        public void LanguageNamesAreMatchedExactly()
        {
            Assert.Throws<Exception>(() => InstrumentTextEncodings.GetEncodingByLanguage("English"));
        }
    }
}
