/*
 * Each method runs a case-insensitive Regex.Match and returns whether the pattern occurs in the
 * text. The methods differ only in the pattern they use or build.
 */
using System.Text.RegularExpressions;

namespace SmartHelpers
{
    public class RegexMatch
    {
        /// <summary>
        /// Prüft ob ein Text einem DecimalValueMask entspricht (z.b e.g 0.#### or #####...)
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool TextMatchesDecimalValueMask(string text)
        {
            // The pattern is unanchored and has a bare '#' branch, so any text containing at least
            // one '#' returns true, including "0.####".
            var regexDecVal = "\\#{1}\\.\\#{1,}|\\#{1,}";
            if (Regex.Match(text, regexDecVal, RegexOptions.IgnoreCase).Success)
                return true;
            return false;
        }

        /// <summary>
        /// Prüft ob [[Prefix 123,12 A/M]] matched (Prefix, gültige Float value und Einheit)
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool TextMatchesMaskPrefixAndUnitExtention(string text)
        {
            var regexDecVal = @"\[\[(.*?)\]\]";
            if (Regex.Match(text, regexDecVal, RegexOptions.IgnoreCase).Success)
                return true;
            return false;
        }

        public static bool TextMatchesMatchesRegex(string text,string regex)
        {
            var regexDecVal = regex;
            if (Regex.Match(text, regexDecVal, RegexOptions.IgnoreCase).Success)
                return true;
            return false;
        }


        public static bool TextContainsOnlyAnsiCcharachters(string text)
        {
            // The pattern is anchored at both ends, so the whole text must be one or more letters,
            // digits or underscores. An empty string fails.
            if (Regex.Match(text, "^[a-zA-Z0-9_]{1,}$", RegexOptions.IgnoreCase).Success)
                return true;
            return false;
        }


        public static bool TextContainsOnlyCharachters(string text, params string[] regexChs)
        {
            string compiledReg = "";
            foreach (var chS in regexChs)
            {
                compiledReg += chS;
            }

            // The arguments are joined into one character class, so ("a-z", "0-9") gives
            // "^[a-z0-9]{1,}$". They are inserted unescaped, so regex class syntax applies to
            // them.
            compiledReg = "^[" + compiledReg + "]{1,}$";

            if (Regex.Match(text, compiledReg, RegexOptions.IgnoreCase).Success)
                return true;
            return false;
        }
    }
}
