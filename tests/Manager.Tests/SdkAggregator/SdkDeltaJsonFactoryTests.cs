/*
 * Tests SdkDeltaJsonFactory on files written by AutoTestJsonManipulator. A loaded group saves and
 * loads again with the same name and measurement count. A text change after saving fails the CRC
 * check unless the check is skipped, and text that is not JSON gives ParsingError.
 */
using System.IO;
using Ion.Sdk.Delta;
using Ion.Sdk.Delta.Models;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.SdkAggregator;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class SdkDeltaJsonFactoryTests
    {
        private static string SaveSdkGroup()
        {
            var group = new DeltaAutoTestGroup();
            var tests = new DeltaAutoTests("Class I");
            tests.AddRange(group.GetAllMeasurementsAvailable());
            group.AutoTests.Add(tests);
            var file = Path.GetTempFileName();
            using (var aut = new AutoTestJsonManipulator())
                Assert.True(aut.SaveToJson(group, file));
            return file;
        }

        [Fact]
        public void LoadedGroupSavesBackAndLoadsAgain()
        {
            var factory = new SdkDeltaJsonFactory();
            var loaded = factory.LoadFromJson(SaveSdkGroup());
            Assert.True(loaded.IsSuccess, loaded.ToString());

            var file = Path.GetTempFileName();
            Assert.True(factory.SaveToJson(loaded.Value, file).IsSuccess);

            var again = factory.LoadFromJson(file);
            Assert.True(again.IsSuccess, again.ToString());
            Assert.Equal("Class I", again.Value.AutoTests[0].Name);
            // The measurement counts are compared rather than each measurement.
            Assert.Equal(loaded.Value.AutoTests[0].Count, again.Value.AutoTests[0].Count);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChangedFileFailsIntegrityUnlessCrcSkipped(bool skipCrc)
        {
            var file = SaveSdkGroup();
            // Renames the set in the file without touching its stored CRC, so the content no
            // longer matches it.
            File.WriteAllText(file, File.ReadAllText(file).Replace("\"Class I\"", "\"Class II\""));
            var factory = new SdkDeltaJsonFactory();

            var result = factory.LoadFromJson(file, skipCrc);

            Assert.Equal(skipCrc, result.IsSuccess);
            if (skipCrc)
                Assert.Equal("Class II", result.Value.AutoTests[0].Name);
            else
                Assert.True(result.HasError<Error.DataIntegrityCheckFailed>());
        }

        [Fact]
        public void FileThatIsNoJsonFailsAsParsingError()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "not json");
            var factory = new SdkDeltaJsonFactory();

            Assert.True(factory.LoadFromJson(file).HasError<Error.ParsingError>());
        }
    }
}
