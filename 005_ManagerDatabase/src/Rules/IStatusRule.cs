/*
 * Contract for comparing two results and for turning a limit and a result into a status.
 */
using System;
using InterLayer.Common.Statuses;

namespace Manager.Database.Rules
{
    public enum ResultComparison
    {
        /// <summary>
        /// At 255, None lies outside the range -1 to 1 used by the other members.
        /// </summary>
        None = 255,
        IsBetter = 1,
        IsWorse = -1,
        IsEqual = 0
    }

    public interface IStatusRule
    {
        ResultComparison CompareResults(string resultNew, string resultOld);

        GeneralStatusWraper GetStatus(string limit, string result);

        GeneralStatusWraper GetStatus(Object limit, Object result);
    }
}
