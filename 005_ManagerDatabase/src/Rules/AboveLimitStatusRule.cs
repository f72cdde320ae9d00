/*
 * Grades a result against a limit under the above-limit rule. A result equal to the limit fails.
 * Any other compare outcome from the StatusRule base is inverted before getStatus maps it, the
 * mirror of BelowLimitStatusRule. The object overload reduces to the string one.
 */
using InterLayer.Common.Statuses;
using Manager.Util;

namespace Manager.Database.Rules
{
    public class AboveLimitStatusRule : StatusRule
    {
        public override GeneralStatusWraper GetStatus(string limit, string result)
        {
            // A missing limit is Invalid here. By the next check the limit is therefore non-empty,
            // so only a result starting with "---" returns OK there.
            if (string.IsNullOrEmpty(limit))
            {
                return new GeneralStatusWraper( GeneralStatus.Invalid );
            }

            StoredValue sLimit = new StoredValue(limit);
            StoredValue sResult = new StoredValue(result);

            // Ce ni omejitve (limit) je rezultat OK
            if (string.IsNullOrEmpty(limit) || (result != null && result.StartsWith("---")))
            {
                return new GeneralStatusWraper( GeneralStatus.OK);
            }

            // Ce ima omejitev drugo vrsto podatka kot pa dejanska vrednost rezultata
            if ((sLimit.IsFloat && !sResult.IsFloat) || string.IsNullOrEmpty(result))
                return new GeneralStatusWraper( GeneralStatus.Invalid);

            // A numeric result measured against a non-numeric limit is accepted without any
            // comparison.
            if (!sLimit.IsFloat && sResult.IsFloat)
                return new GeneralStatusWraper( GeneralStatus.OK);
                        
            ResultComparison comparison = this.compare(limit, result);

            // Equality is always Fail for this rule; every other outcome is inverted and then
            // mapped by getStatus.
            if (comparison == ResultComparison.IsEqual)
                return new GeneralStatusWraper( GeneralStatus.Fail);
            else
                return getStatus(this.invertComparison(comparison));
        }

        public override GeneralStatusWraper GetStatus(object limit, object result)
        {
            if (limit == null || result == null)
            {
                return new GeneralStatusWraper( GeneralStatus.Invalid);
            }

            // Null on either side was Invalid above; otherwise both values are compared by their
            // ToString text.
            return GetStatus(limit.ToString(), result.ToString());
        }
        /// <summary>
        /// Returns compare unchanged, without the inversion GetStatus applies; BelowLimitStatusRule
        /// inverts here instead.
        /// </summary>
        public override ResultComparison CompareResults(string resultNew, string resultOld)
        {
            return compare(resultNew, resultOld, false);

        }
    }
}
