/*
 * Formats a double as invariant text, rounded to at most precision decimals and without trailing
 * zeros, e.g. 405.0 gives "405" and 0.1+0.2 gives "0.3".
 */
using System.Globalization;

namespace Ion.PvDb.Core.OverLoads;

public static class ToStringWithPrecisionOverLoad
{
    private static readonly CultureInfo InvCulture = CultureInfo.InvariantCulture;

    public static string ToStringWithPrecision(this double valIn, int precision = 12)
    {
        return Math.Round(valIn, precision)
            .ToString("0." + new string('#', precision), InvCulture).Replace(',', '.'); // InvariantCulture
    }
}
