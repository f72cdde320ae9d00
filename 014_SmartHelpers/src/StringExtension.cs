/*
 * Small, independent extension methods that rewrite or test text without sharing any state.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace SmartHelpers
{
    public static class StringExtension
    {
        public static string ChangeUpperLower(this string strIn)
        {
            char[] a = strIn.ToCharArray();
            for (int i = 0; i < a.Count(); i++)
            {
                // Any character that is not lower case goes through ToLower, which leaves digits
                // and symbols unchanged, so "aB1" becomes "Ab1".
                if (char.IsLower(a[i]))
                    a[i] = char.ToUpper(a[i]);
                else a[i] = char.ToLower(a[i]);
            }

            return new string(a);
        }

        public static string ToPlural(this string strIn) => strIn + "s";

        public static bool IsObjNullOrEmpty(this object strIn)
        {
            if (strIn == null)
                return true;

            // A non-null object counts as empty when its ToString() result is null or empty.
            if (string.IsNullOrEmpty(strIn.ToString()))
                return true;

            return false;
        }

        public static string PrepareSqlString(this string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
                return string.Empty;

            // Each single quote is doubled, as SQL string literals need, so "it's" becomes
            // "it''s".
            return Regex.Replace(strIn, "'", "''");
        }

    }
}
