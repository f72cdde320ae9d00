/*
 * Round-trips a Delta auto test group through AutoTestJsonManipulator. SaveGroup writes one "Class
 * I" set holding every available measurement, with one limit value selected. Loading must give
 * back that set, its selection and a parsed CRC equal to the calculated one. A second test checks
 * that a parameter refuses a value taken from a different parameter.
 */
using System.IO;
using System.Linq;
using Ion.Sdk.Delta;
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
            // Selects the third value of the first limit of the second measurement; after loading,
            // this shows as the selected value "1.00".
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
            // The available measurements come in the order 101, 102, 118, so tests[1] is
            // measurement 102 and tests[2] is measurement 118.
            Assert.Equal(new[] { 101, 102, 118 }, tests.Select(m => m.DataDisplayId));
            Assert.Equal("1.00", tests[1].Limits[0].SelectedValue.Value);
            Assert.Null(tests[2].Parameters[0].SelectedValue);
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
