/*
 * Grades a result against a limit under the below-limit rule. The compare outcome from the
 * StatusRule base goes straight to getStatus, with no special case for equality and no inversion,
 * unlike AboveLimitStatusRule. A missing limit counts as OK.
 */
using InterLayer.Common.Statuses;
using Manager.Util;

namespace Manager.Database.Rules
{
    public class BelowLimitStatusRule : StatusRule
    {
        public override GeneralStatusWraper GetStatus(string limit, string result)
        {
            StoredValue sLimit = new StoredValue(limit);
            StoredValue sResult = new StoredValue(result);

            // Ce ni omejitve (limit) je rezultat OK
            if (string.IsNullOrEmpty(limit))
            {
                return new GeneralStatusWraper( GeneralStatus.OK);
            }

            // Ce ima omejitev drugo vrsto podatka kot pa dejanska vrednost rezultata
            if ((sLimit.IsFloat && !sResult.IsFloat) || string.IsNullOrEmpty(result))
                return new GeneralStatusWraper( GeneralStatus.Invalid);

            // A numeric result with a non-numeric limit is OK without comparing; the reverse mix
            // was Invalid just above.
            if (!sLimit.IsFloat && sResult.IsFloat)
                return new GeneralStatusWraper( GeneralStatus.OK);

            ResultComparison comparison = this.compare(limit, result);

            return getStatus(comparison);

        }

        public override GeneralStatusWraper GetStatus(object limit, object result)
        {
            if (limit == null || result == null)
            {
                return new GeneralStatusWraper( GeneralStatus.Invalid) ;
            }

            // Either argument null gives Invalid; otherwise their ToString texts go through the
            // string overload.
            return GetStatus(limit.ToString(), result.ToString());
        }

        public override ResultComparison CompareResults(string resultNew, string resultOld)
        {
            var resultComparison = compare(resultNew, resultOld, false);
            // Inverted, so ranking a new result against an old one runs opposite to
            // AboveLimitStatusRule, which returns compare unchanged.
            return invertComparison(resultComparison);
        }

    }
}
