/*
 * Base class for status rules. Its default GetStatus overloads return None for an empty string
 * limit and NotAvailable otherwise. Subclasses supply CompareResults and use compare,
 * invertComparison and getStatus to turn two result strings into a status.
 */
using InterLayer.Common.Statuses;
using Manager.Util;

namespace Manager.Database.Rules
{
    public abstract class StatusRule : IStatusRule
    {
        /// <summary>
        /// Used only when compare is called with useTolerance true.
        /// </summary>
        protected float defaultTolerance = 0.1f;

        public abstract ResultComparison CompareResults(string resultNew, string resultOld);

        public virtual GeneralStatusWraper GetStatus(string limit, string result)
        {
            if (string.IsNullOrEmpty(limit))
            {
                return new GeneralStatusWraper(GeneralStatus.None);
            }
            else
            {
                return new GeneralStatusWraper(GeneralStatus.NotAvailable);
            }
        }
        public virtual GeneralStatusWraper GetStatus(object limit, object result)
        {
            return new GeneralStatusWraper(GeneralStatus.NotAvailable);
        }

        protected ResultComparison compare(string resultNew, string resultOld, bool useTolerance)
        {
            double result;

            // A ratio of 1 means the new and old results are equal.
            result = StoredValue.CalculateRatio(resultNew, resultOld) - 1.0;

            var tolerance = useTolerance ? defaultTolerance : 0;
            // With tolerance 0.1, a ratio of 0.95 gives -0.05, which is greater than -0.1 and so
            // counts as IsBetter. A ratio of 0.8 gives -0.2 and counts as IsWorse. Without
            // tolerance, any ratio below 1 is IsWorse.
            if (result == 0)
            {
                return ResultComparison.IsEqual;
            }
            else if (result > -tolerance)
            {
                return ResultComparison.IsBetter;
            }
            else if (result < tolerance)
            {
                return ResultComparison.IsWorse;
            }
            // Reached only when neither comparison holds, such as when the result is NaN.
            return ResultComparison.IsEqual;
        }

        protected ResultComparison compare(string resultNew, string resultOld)
        {
            return compare(resultNew, resultOld, false);
        }

        protected ResultComparison invertComparison(ResultComparison comparison)
        {
            switch (comparison)
            {
                case ResultComparison.IsBetter:
                    return ResultComparison.IsWorse;
                case ResultComparison.IsWorse:
                    return ResultComparison.IsBetter;
                case ResultComparison.IsEqual:
                    return ResultComparison.IsEqual;
            }

            // Any value other than the three above, including None, maps to None.
            return ResultComparison.None;
        }

        protected GeneralStatusWraper getStatus(ResultComparison comparison)
        {
            // Only IsBetter passes; IsEqual and None both give Failed.
            if (comparison == ResultComparison.IsBetter)
            {
                return new GeneralStatusWraper(GeneralStatus.Passed);
            }
            return new GeneralStatusWraper(GeneralStatus.Failed);
        }
    }
}
