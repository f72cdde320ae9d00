using System;
using System.Globalization;

namespace Manager.Database.GUIDataHelper
{
    /// <summary>
    /// Logical string order as the Windows shell sorts file names, written in managed code so it
    /// also runs under Mono.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Compares digit runs by their numeric value and all other text without regard to case,
        /// for example "Item2" &lt; "Item10". Returns a negative number, zero or a positive number.
        /// </summary>
        public static int StrCmpLogicalW(string psz1, string psz2)
        {
            if (psz1 == null || psz2 == null)
                return string.CompareOrdinal(psz1, psz2);

            int i = 0, j = 0;
            while (i < psz1.Length && j < psz2.Length)
            {
                if (char.IsDigit(psz1[i]) && char.IsDigit(psz2[j]))
                {
                    int startI = i, startJ = j;
                    while (i < psz1.Length && char.IsDigit(psz1[i])) i++;
                    while (j < psz2.Length && char.IsDigit(psz2[j])) j++;
                    string number1 = psz1.Substring(startI, i - startI).TrimStart('0');
                    string number2 = psz2.Substring(startJ, j - startJ).TrimStart('0');
                    if (number1.Length != number2.Length)
                        return number1.Length < number2.Length ? -1 : 1;
                    int numberCompare = string.CompareOrdinal(number1, number2);
                    if (numberCompare != 0)
                        return numberCompare < 0 ? -1 : 1;
                }
                else
                {
                    int charCompare = string.Compare(psz1, i, psz2, j, 1, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
                    if (charCompare != 0)
                        return charCompare < 0 ? -1 : 1;
                    i++;
                    j++;
                }
            }
            if (i < psz1.Length)
                return 1;
            if (j < psz2.Length)
                return -1;
            return 0;
        }
    }
}
