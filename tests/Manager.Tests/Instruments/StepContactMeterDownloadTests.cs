/*
 * Feeds step-contact meter records to the TrDvDePeM translator in one of two ways. A whole
 * download text can be wrapped in DownloadedRawData and translated by
 * StepContactMeterProjectRepository. A single name record can be handed to
 * TranslatorWorker.ParseSimpleObjectName. The tests check which errors land in PositionErrorList
 * and GeneralErrorsList, and that a rejected download leaves StructureObjects empty.
 */
using System.Linq;
using System.Text;
using Ion.Translator.TrDvDePeM;
using Ion.Translator.TrDvDePeM.Translator;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using Xunit;

namespace Manager.Tests.Instruments
{
    /// <summary>
    /// The step-contact meter's records (TrDvDePeM), as a legacy download hands them on: records
    /// apart by a blank line.
    /// </summary>
    public class StepContactMeterDownloadTests
    {
        private static DownloadedRawData Download(string records)
        {
            // The instrument info is one string of "nn:value" lines split on carriage returns. The
            // records are then appended as a single string.
            var raw = new DownloadedRawData
            {
                StructureInstrument = new StructureInstrument("01:AXAA\r02:Step contact\r03:MI 3295\r06:ENGLISH\r07:17000001\r12:3\r14:AXAA".Split('\r'))
            };
            raw.DownloadedDataStrings.Append(records);
            return raw;
        }

        [Fact]
        public void RecordWithABadCrcStopsTheDownload()
        {
            // The P record's suffix !0000 does not match its CRC. The translator reports a general
            // Error_Crc and a NotStructural entry at position 0, and it builds no objects.
            var project = new StepContactMeterProjectRepository().TranslateDownloadedDataToProject(Download(
                "SER1\r\n\r\nP;1;0;0;38;0;0;!0000\r\nD;05;03;2021;14;07;09\r\n\r\nS;1;0;0;38;Substation\r\n"));

            var notStructural = Assert.Single(project.PositionErrorList);
            Assert.Equal(0, notStructural.Possition);
            Assert.Equal(TranslateErrors.NotStructural, notStructural.Error);
            Assert.Equal(TranslateErrors.Error_Crc, Assert.Single(project.GeneralErrorsList).Error);
            Assert.Empty(project.StructureObjects);
        }

        /// <summary>
        /// In the first case the fields before the type give levels 1 and 2, and the trailing
        /// 41420000 field gives the original id AB. The second case has a leading newline and an S2
        /// tag; it yields only level 3 and no original id.
        /// </summary>
        [Theory]
        [InlineData("S;1;2;0;39;Pole 4;41420000", new[] { 1, 2 }, 39, "Pole 4", "AB")]
        [InlineData("\nS2;3;0;0;38;Yard", new[] { 3 }, 38, "Yard", null)]
        public void NameRecordGivesItsLevelsTypeNameAndOriginalId(string record, int[] levels, int type, string name, string originalId)
        {
            var error = TranslatorWorker.ParseSimpleObjectName(record, Encoding.Default, out var objectName);

            Assert.Equal(TranslateErrors.NoError, error.Error);
            Assert.Equal(levels, objectName.IndexLevelsAndTypes.Select(l => l.LevelIndex));
            Assert.Equal(type, objectName.Type);
            Assert.Equal(name, objectName.Name);
            Assert.Equal(originalId, objectName.OriginalId);
        }

        [Fact]
        public void NameOfAnUnknownObjectTypeStopsTheDownload()
        {
            // The type field 999 is not a known object type, so translation stops with
            // Error_InvalidStructureObject.
            var project = new StepContactMeterProjectRepository().TranslateDownloadedDataToProject(Download("SER1\r\n\r\nS;1;0;0;999;Substation\r\n"));

            Assert.Equal(TranslateErrors.Error_InvalidStructureObject, Assert.Single(project.GeneralErrorsList).Error);
            Assert.Empty(project.StructureObjects);
        }

        [Fact]
        public void NameRecordWithACrcAndNoOriginalIdIsRead()
        {
            var record = "S;3;0;0;38;Yard";
            // The CRC is computed over the text before ";!" and appended as four upper-case hex
            // digits. The parser must take this suffix as a checksum and not as an original id.
            record += ";!" + Ion.Tools.Common.Checksum.ElsalixCrc16.CalculateCrc(record, Encoding.Default).ToString("X4");

            var error = TranslatorWorker.ParseSimpleObjectName(record, Encoding.Default, out var objectName);

            Assert.Equal(TranslateErrors.NoError, error.Error);
            Assert.Equal("Yard", objectName.Name);
            Assert.Null(objectName.OriginalId);
        }
    }
}
