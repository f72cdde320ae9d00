/*
 * A table of how a parsed comparer judges a result string against a limit string. The rows expect
 * strict comparisons, so equal values fail "<". An empty limit with a result is Invalid, and both
 * empty or a "---" result is OK. A non-numeric result against a limit is Invalid.
 */
using InterLayer.Common.Statuses;
using Manager.Database.Rules;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class StatusRuleTests
    {
        [Theory]
        [InlineData(">", "1", "2", GeneralStatus.Passed)]
        [InlineData(">", "2", "1", GeneralStatus.Failed)]
        [InlineData("<", "2", "1", GeneralStatus.Passed)]
        [InlineData("<", "1", "1", GeneralStatus.Failed)]
        [InlineData(">", "", "1", GeneralStatus.Invalid)]
        [InlineData("<", "", "", GeneralStatus.OK)]
        [InlineData(">", "1", "---", GeneralStatus.OK)]
        [InlineData("<", "1", "abc", GeneralStatus.Invalid)]
        public void ResultIsJudgedAgainstItsLimit(string comparer, string limit, string result, GeneralStatus expected)
        {
            // GetStatus takes the limit first and the result second: for ">" with limit 1 and
            // result 2, the result exceeds the limit, so Passed.
            Assert.Equal(expected, StatusRules.ParseComparer(comparer).GetStatus(limit, result).Value);
        }
    }
}
