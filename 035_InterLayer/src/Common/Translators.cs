/*
 * Converts limit strings between a stored form ending in Percent and a caption form ending in %,
 * in both directions.
 */
using System;
using System.Text.RegularExpressions;

namespace InterLayer.Common
{
    public class Translators
    {
        public static string TranslateLimitToCaption(string val)
        {
            // Example: "5 Percent" becomes "5 %", while a value ending in " Percent/gradC" fails
            // the first test and takes the second branch.
            if (val.EndsWith(" Percent"))
            {
                return Regex.Replace(val, " Percent", " %");
            }
            else if (val.EndsWith(" Percent/gradC"))
            {
                return Regex.Replace(val, " Percent/gradC", " %/gradC");
            }
            return val;
        }

        public static string TranslateLimitToName(string val)
        {
            if (val.EndsWith(" %"))
            {
                return Regex.Replace(val, " %", " Percent");
            }
            else if (val.EndsWith(" %/gradC"))
            {
                return Regex.Replace(val, " %/gradC", " Percent/gradC");
            }
            return val;
        }

    }
}
