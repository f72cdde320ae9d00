/*
 * Tests the risk analysis counts of SdkMiscellaneousFactory over a fixed subtree of one room and
 * three appliances, with and without a from-date filter. Objects and measurements are built as XML
 * elements. An SO carries its kind in OID, and an M carries a status in S and its date as
 * parameter 1.
 */
using System;
using System.Xml.Linq;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class RiskAnalysisTests
    {
        /// <summary>
        /// Each object gets a fresh id.
        /// </summary>
        private static XElement Object(int kind, params XElement[] tests)
        {
            return new XElement("SO", new XAttribute("Id", Guid.NewGuid().ToString("N")),
                new XElement("OID", kind), new XElement("N", "Item"), new XElement("Ms", tests));
        }

        private static XElement Measurement(int status, string date)
        {
            return new XElement("M", new XElement("MID", 12), new XElement("S", status),
                new XElement("MPs", new XElement("MP", new XAttribute("Id", 1), new XElement("V", date))));
        }

        // A room (37) and three appliances (40): one passed, one failed a measurement but passed
        // an inspection, one untested.
        private static readonly XElement[] Subtree =
        {
            Object(37, Measurement(2, "01.03.2024 08:00:00")),
            Object(40, Measurement(1, "01.03.2024 10:00:00")),
            Object(40, Measurement(2, "05.03.2024 10:00:00"),
                new XElement("IT", new XElement("S", 1), new XElement("DT", "04.03.2024 09:00:00"))),
            Object(40),
        };

        /// <summary>
        /// Without a filter, two appliances are tested, one passed and one failed, so the error
        /// rate is 1 of 2, or 50%, and the period starts at the earliest date, 01.03. From 02.03
        /// on, only the third appliance counts: it has a failed measurement on 05.03 and a passed
        /// inspection on 04.03. It counts as one fail, giving 100%, and the period starts at 04.03.
        /// </summary>
        [Theory]
        [InlineData(null, 2, 1, 1, 50d, "01.03.2024")]
        [InlineData("02.03.2024", 1, 0, 1, 100d, "04.03.2024")]
        public void AppliancesAreCountedByTheirTestsInThePeriod(string from, int tested, int passes, int fails, double errorRate, string start)
        {
            var region = Catalogues.IntLayer.DbRegions.GetFromChildsById(1, 2);
            var filter = from == null ? null : new RiskAnalysisFilter { Disabled = false, FromDate = DateTime.ParseExact(from, "dd.MM.yyyy", null) };
            using (var sdk = new SdkMiscellaneousFactory())
            {
                var data = sdk.GetRiskAnalysisData(Subtree, region, filter);

                // The total is three in both cases: the appliances count, the room does not.
                Assert.Equal(3, data.Total);
                Assert.Equal(tested, data.Tested);
                Assert.Equal(passes, data.Passes);
                Assert.Equal(fails, data.Fails);
                Assert.Equal(errorRate, data.ErrorRatePercent);
                Assert.Equal(DateTime.ParseExact(start, "dd.MM.yyyy", null), data.EvaluationDateStart.Value.Date);
                Assert.Equal(new DateTime(2024, 3, 5), data.EvaluationDateEnd.Value.Date);
            }
        }
    }
}
