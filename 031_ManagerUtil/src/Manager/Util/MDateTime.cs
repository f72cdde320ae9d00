using System;
using System.Globalization;

namespace Manager.Util
{
    /// <summary>
    /// Dates as the project files hold them: "dd.MM.yyyy HH:mm:ss", invariant culture.
    /// </summary>
    public static class MDateTime
    {
        public const string SolrerelFormat = "dd.MM.yyyy HH:mm:ss";
        public const string SolrerelDateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Formats read besides the file format: a date alone, and the ISO form written by XML
        /// tools.
        /// </summary>
        private static readonly string[] parseFormats =
        {
            SolrerelFormat, SolrerelDateFormat, "dd.MM.yyyy HH:mm", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-dd"
        };

        /// <summary>
        /// Empty text for no date.
        /// </summary>
        public static string GetSolrerelFormat(DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.ToString(SolrerelFormat, CultureInfo.InvariantCulture) : string.Empty;
        }

        public static string GetSolrerelFormatDate(DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.ToString(SolrerelDateFormat, CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// The text written into the project XML; TryParseSOLRERELDateTime reads it back.
        /// </summary>
        public static string ToXMLString(DateTime dateTime)
        {
            return GetSolrerelFormat(dateTime);
        }

        public static bool TryParseSOLRERELDateTime(this string text, out DateTime dateTime)
        {
            dateTime = default(DateTime);
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            return DateTime.TryParseExact(text.Trim(), parseFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime);
        }

        /// <summary>
        /// Null when the text holds no date.
        /// </summary>
        public static DateTime? TryParseSOLRERELDateTime(this string text)
        {
            DateTime dateTime;
            return TryParseSOLRERELDateTime(text, out dateTime) ? dateTime : (DateTime?)null;
        }

        /// <summary>
        /// The milliseconds since 1.1.0001 as upper-case hex, a code that differs for moments one
        /// millisecond apart.
        /// </summary>
        public static string GetHexFromTotalMiliseconds(DateTime dateTime)
        {
            long milliseconds = dateTime.Ticks / TimeSpan.TicksPerMillisecond;
            return milliseconds.ToString("X", CultureInfo.InvariantCulture);
        }
    }
}
