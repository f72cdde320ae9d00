using System.IO;
using System.Linq;
using Ion.Sdk.Delta;
using Ion.Sdk.Delta.Exceptions;
using Ion.Sdk.Delta.Models;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class DeltaAutoTestJsonTests
    {
        private static string SaveGroup()
        {
            var group = new DeltaAutoTestGroup();
            var tests = new DeltaAutoTests("Class I");
            tests.AddRange(group.GetAllMeasurementsAvailable());
            tests[1].Limits[0].Values[2].SetValue();
            group.AutoTests.Add(tests);

            var file = Path.GetTempFileName();
            using (var aut = new AutoTestJsonManipulator())
                Assert.True(aut.SaveToJson(group, file));
            return file;
        }

        [Fact]
        public void SavedGroupLoadsBackWithSelectionAndMatchingCrc()
        {
            var file = SaveGroup();
            using var aut = new AutoTestJsonManipulator();

            var loaded = aut.LoadFromJson(file, out var parsedCrc, out var calculatedCrc);

            Assert.Equal(parsedCrc, calculatedCrc);
            var tests = Assert.Single(loaded.AutoTests);
            Assert.Equal("Class I", tests.Name);
            Assert.Equal(new[] { 101, 102, 118 }, tests.Select(m => m.DataDisplayId));
            Assert.Equal("1.00", tests[1].Limits[0].SelectedValue.Value);
            Assert.Null(tests[2].Parameters[0].SelectedValue);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChangedFileFailsCrcUnlessSkipped(bool skipCrc)
        {
            var file = SaveGroup();
            File.WriteAllText(file, File.ReadAllText(file).Replace("\"Class I\"", "\"Class II\""));
            using var aut = new AutoTestJsonManipulator();

            if (!skipCrc)
            {
                Assert.Throws<DeltaAutoTestCrcException>(() => aut.LoadFromJson(file, out _, out _, skipCrc));
                return;
            }

            var loaded = aut.LoadFromJson(file, out var parsedCrc, out var calculatedCrc, skipCrc);
            Assert.NotEqual(parsedCrc, calculatedCrc);
            Assert.Equal("Class II", loaded.AutoTests[0].Name);
        }

        [Fact]
        public void FileThatIsNoJsonFailsAsParsingError()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "not json");
            using var aut = new AutoTestJsonManipulator();

            Assert.Throws<DeltaAutoTestJsonParsingException>(() => aut.LoadFromJson(file, out _, out _));
        }

        [Fact]
        public void SelectingAValueOfAnotherParameterIsRefused()
        {
            var measurements = new DeltaAutoTestGroup().GetAllMeasurementsAvailable();
            var insulation = measurements.Single(m => m.DataDisplayId == 118);

            Assert.Throws<System.Exception>(() => insulation.Parameters[0].SelectedValue = insulation.Parameters[1].Values[0]);
        }
    }
}
