namespace Ion.Sdk.Idi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Ion.Sdk.Ici.Data.Common;
    using Phy.Interlayer.Model.Projects;

    /// <summary>
    /// The counts of a risk analysis over a project's tests: how many test items (pieces of
    /// equipment) there are, how many were tested, passed and failed, the error rate and the
    /// period the tests span.
    /// </summary>
    public class RiskAnalysis
    {
        public int Total { get; set; }

        public int Tested { get; set; }

        public int Passes { get; set; }

        public int Fails { get; set; }

        public double? ErrorRatePercent { get; set; }

        public DateTime? EvaluationDateStart { get; set; }

        public DateTime? EvaluationDateEnd { get; set; }

        /// <summary>
        /// Which tests count: those done from FromDate to ToDate (either side may be open). A
        /// disabled filter counts every test.
        /// </summary>
        public class Filter
        {
            public Filter(DateTime? fromDate, DateTime? toDate)
            {
                FromDate = fromDate;
                ToDate = toDate;
            }

            public DateTime? FromDate { get; }

            public DateTime? ToDate { get; }

            public bool Disabled { get; set; }

            internal bool Counts(Test test)
            {
                if (Disabled)
                    return true;
                if (!test.TestDate.HasValue)
                    return false;
                return (!FromDate.HasValue || test.TestDate.Value >= FromDate.Value)
                       && (!ToDate.HasValue || test.TestDate.Value <= ToDate.Value);
            }
        }

        public static Task<RiskAnalysis> Generate(StructureObject structureObject, Filter filter)
        {
            return Generate(new[] { structureObject }, filter);
        }

        /// <summary>
        /// Every piece of equipment among the objects and their children is a test item. An item
        /// with a counted test is tested; it fails when one of its counted tests failed, otherwise
        /// it passes. The error rate is the failed share of the tested items in percent, none when
        /// nothing was tested.
        /// </summary>
        public static Task<RiskAnalysis> Generate(IEnumerable<StructureObject> structureObjects, Filter filter)
        {
            return Task.Run(() =>
            {
                var result = new RiskAnalysis();
                var dates = new List<DateTime>();
                foreach (var item in AllObjects(structureObjects).Where(x => x.IsEquipment))
                {
                    result.Total++;
                    var tests = item.Tests.Where(filter.Counts).ToList();
                    if (!tests.Any())
                        continue;

                    result.Tested++;
                    if (tests.Any(x => x.Status == IciStatus.Fail))
                        result.Fails++;
                    else
                        result.Passes++;
                    dates.AddRange(tests.Where(x => x.TestDate.HasValue).Select(x => x.TestDate.Value));
                }

                result.ErrorRatePercent = result.Tested > 0 ? result.Fails * 100d / result.Tested : (double?)null;
                if (dates.Any())
                {
                    result.EvaluationDateStart = dates.Min();
                    result.EvaluationDateEnd = dates.Max();
                }

                return result;
            });
        }

        private static IEnumerable<StructureObject> AllObjects(IEnumerable<StructureObject> objects)
        {
            foreach (var structureObject in objects)
            {
                yield return structureObject;
                foreach (var child in AllObjects(structureObject.Children))
                    yield return child;
            }
        }
    }
}
