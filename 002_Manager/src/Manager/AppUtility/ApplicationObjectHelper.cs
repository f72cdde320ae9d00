using System;
using System.Globalization;


namespace Manager.AppUtility
{
    /// <summary>
    /// Class helping with SW's objects.
    /// </summary>
    public static class ApplicationObjectHelper
    {
        /// <summary>
        /// Gets culture info for additional texts.
        /// </summary>
        /// <param name="cInfo">CultureInfo.</param>
        /// <returns>Culture info text.</returns>
        public static string GetMyCultureInfoText(this CultureInfo cInfo)
        {
            // Compares the upper-cased culture name. For example, "de-CH" becomes "DE-CH".
            string cultureInfo = cInfo.ToString().ToUpper();

            string result;

            // Cultures ending in CH or CL keep their full name, such as "de-CH". All others
            // collapse to the three-letter language code, such as "DEU" for "de-DE".
            if(cultureInfo.EndsWith("CH") || cultureInfo.EndsWith("CL"))
                result = cInfo.ToString();
            else
                result = cInfo.ThreeLetterISOLanguageName.ToUpper();

            return result;

        }
    }
}
