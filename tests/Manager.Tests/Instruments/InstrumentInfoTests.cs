using System.Linq;
using IxvoTro.BaseStructures;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using Xunit;

namespace Manager.Tests.Instruments
{
    public class InstrumentInfoTests
    {
        /// <summary>
        /// The instrument's answer to MWH, split at CR as SerialRepository.ReadInstrumentInfo does.
        /// </summary>
        [Fact]
        public void InfoAnswerGivesTheInstrument()
        {
            var answer = new InstrumentStandIn.LegacyProtocol(InstrumentStandIn.InstrumentData.Load(StandIn.DataFolder())).Answer("MWH");

            var instrument = new StructureInstrument(answer.Split('\r')) { OriginalMwhResponse = answer };

            Assert.Equal("12130592", instrument.SerialNumber);
            Assert.Equal("MI 3102", instrument.MiName);
            Assert.Equal("ABAA", instrument.ProfileCode);
            Assert.Equal(InstrumentFamily.EurotestXe, instrument.InsFamily);
            Assert.True(instrument.IsOldGenerationInstrument);
            Assert.Equal(1252, instrument.GetInstrumentEncoding().CodePage);
            Assert.Equal(3, instrument.NumberOfMemoryLevels);
        }

        /// <summary>
        /// The three lines differ in the prefix's leading zero, its separator ('.' or ':') and the
        /// spaces around the value; each must give the bare serial.
        /// </summary>
        [Theory]
        [InlineData("07.12130592", "12130592")]
        [InlineData("7:12130592", "12130592")]
        [InlineData("07:  12130592 ", "12130592")]
        public void InfoLinePrefixesAreCutOff(string line, string serial)
        {
            Assert.Equal(serial, new StructureInstrument(new[] { line }).SerialNumber);
        }

        /// <summary>
        /// The lines starting with 17 are licences. With them the instrument counts as new
        /// generation, and each licence keeps the rest of its line as Id and Value, so "17:3:PAT"
        /// gives "3:PAT".
        /// </summary>
        [Fact]
        public void LicenceLinesMakeANewGenerationInstrument()
        {
            var instrument = new StructureInstrument(new[] { "14:ABAA", "17:3:PAT", "17:4:PV" });

            Assert.False(instrument.IsOldGenerationInstrument);
            Assert.Equal(InstrumentFamily.NewGenerationInstrument, instrument.InsFamily);
            Assert.Equal(new[] { "3:PAT", "4:PV" }, instrument.Licences.Select(l => l.Id + ":" + l.Value));
        }
    }
}
