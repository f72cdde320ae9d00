using Manager.Util;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// Which rows the results grid's filter combo shows: all values, only results and
    /// sub-results, or the result state first (PAT grid).
    /// </summary>
    public enum FunctionViewMode
    {
        [HumanReadable("All")]
        All,
        [HumanReadable("Important")]
        Important,
        [HumanReadable("ResultState")]
        ResultState
    }
}
