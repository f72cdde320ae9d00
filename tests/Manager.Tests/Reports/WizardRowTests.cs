/*
 * Checks how report wizard rows turn stored results into cell text and how they choose among
 * several results. Parameter builds a WizardParameter with a given value data type, an optional
 * unit and prefix, and the unit-appendable flag, touching ReportCatalogue.IntLayer first. The
 * other tests cover keeping the highest or lowest result, the Modified flag of WizardData, and the
 * worst limit value ReportUtils.AddWorstLimitValue picks.
 */
using System.Data;
using System.Linq;
using InterLayer.Common;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Wizard.WizardParameters;
using WData;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// Report wizard rows: the measured values of a row become the text of a report cell in the
    /// form the wizard parameter asks for, and a row keeps the best of several results.
    /// </summary>
    public class WizardRowTests
    {
        /// <summary>
        /// A null unit leaves UnitAndPrefix null; the id 1 and name "Riso" are the same for every
        /// test.
        /// </summary>
        private static WizardParameter Parameter(int valueType, string unit = null, string prefix = "", bool unitAppendable = false)
        {
            _ = ReportCatalogue.IntLayer;
            return new WizardParameter(1, "Riso", null)
            {
                ValueDataType = new GlobalParameterDataType(valueType, "type"),
                UnitAndPrefix = unit == null ? null : new UnitAndPrefix(unit, prefix),
                IsUnitAppendable = unitAppendable
            };
        }

        /// <summary>
        /// Cases: 2500000 Ohm divided by the M prefix (10^6) gives 2.5, and the unit is appended;
        /// 3000 Ohm with the k prefix gives 3, a bare number because appending is off; Measure
        /// keeps its text; type 0 turns CRLF into LF.
        /// </summary>
        [Theory]
        [InlineData((int)MParameterValueDataType.NumericForUnits, "Ohm", "M", true, "2500000 Ohm", "2.5 MOhm")]
        [InlineData((int)MParameterValueDataType.NumericForUnits, "Ohm", "k", false, "3000 Ohm", "3")]
        [InlineData((int)MParameterValueDataType.Measure, null, "", false, "0.25", "0.25")]
        [InlineData(0, null, "", false, "first line\r\nsecond line", "first line\nsecond line")]
        public void ResultValueTakesTheParametersForm(int valueType, string unit, string prefix, bool unitAppendable, string stored, string shown)
        {
            var row = new RowDataValueObject { FunctionId = 4, ResultId = 2, ResultValue = stored };

            Assert.Equal(shown, row.ConvertResultValue(Parameter(valueType, unit, prefix, unitAppendable)));
            // A row with no ResultValue gives an empty string, whatever form the parameter asks
            // for.
            Assert.Equal("", new RowDataValueObject().ConvertResultValue(Parameter(valueType, unit, prefix, unitAppendable)));
        }

        [Fact]
        public void RowKeepsTheHighestOrLowestResult()
        {
            // The three results are 0.5, 2 and 1 MOhm, under parameter ids 11, 12 and 13.
            var results = new[]
            {
                new RowDataValueObject { ParameterId = 11, ResultValue = "0.5 MOhm" },
                new RowDataValueObject { ParameterId = 12, ResultValue = "2 MOhm" },
                new RowDataValueObject { ParameterId = 13, ResultValue = "1 MOhm" }
            };
            var rows = new WizardRowDataCollection();

            rows.AddMaxResult(Parameter(0), results);
            // The list is reversed for the minimum, so the pick does not depend on input order:
            // the max keeps 2 MOhm from id 12, and the min keeps 0.5 MOhm from id 11.
            rows.AddMinResult(Parameter(0), results.Reverse());

            // Each added row is keyed by its parameter id as text, in the order of the Add calls.
            Assert.Equal(new[] { "12", "11" }, rows.Select(r => r.Key));
            Assert.Equal(new[] { "2 MOhm", "0.5 MOhm" }, rows.Select(r => r.RowDataValue));
        }

        [Fact]
        public void AddingAnUnchangedObjectKeepsAnEarlierChange()
        {
            _ = ReportCatalogue.IntLayer;
            var data = new WizardData();
            var changed = new WizardStructureObject();
            data.WizardStructureObjectList.Add(changed);
            // The flag is set after the object joins the list, so the list must still see the
            // change when the next object is added.
            changed.Modified = true;

            data.WizardStructureObjectList.Add(new WizardStructureObject());

            Assert.True(data.Modified);
        }

        /// <summary>
        /// A row's worst limit value is still picked, by the default rule, when the result's
        /// limits hold none of the limit the row asks for.
        /// </summary>
        [Fact]
        public void WorstLimitValueIsPickedWhenItsLimitIsNotAmongTheResultsLimits()
        {
            // Measurement 12 comes from the shared catalogue, so the limit added here is removed
            // in finally to leave the catalogue as other tests expect it.
            var measurement = ReportCatalogue.IntLayer.Measurements.GetById(12);
            var limit = new ResultLimitWithComparer(measurement.Results.Single(), new MeasurementResultLimit(5, "Limit"), "<");
            measurement.ResultLimits.Add(limit);
            try
            {
                var row = new DataTable().NewRow();

                // Both rows ask for limit 6, while the only added limit has id 5, so no comparer
                // matches; the larger value "2" is expected in the column named by result id 1.
                global::Reports.ReportUtils.AddWorstLimitValue(row, Parameter(0), new[]
                {
                    new RowDataValueObject { FunctionId = 12, ResultId = 1, LimitId = 6, LimitValue = "1" },
                    new RowDataValueObject { FunctionId = 12, ResultId = 1, LimitId = 6, LimitValue = "2" }
                });

                Assert.Equal("2", row["1"]);
            }
            finally
            {
                measurement.ResultLimits.Remove(limit);
            }
        }
    }
}
