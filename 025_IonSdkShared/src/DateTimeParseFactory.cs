/*
 * Turns a date string into a DateTime by trying a fixed list of exact invariant-culture patterns
 * in order and returning the first match. Day-first dot, dash and slash forms come first, then
 * month-first, ISO-style, abbreviated-month and one-digit-month forms. Input that matches none is
 * logged as a warning and mapped to 1 January 1800 instead of throwing.
 */
namespace Ion.Sdk.Shared
{
    using System;
    using System.Globalization;
    using Logging;

    internal static class DateTimeParseFactory
    {
        /// <summary>
        /// Callers must treat 1800-01-01 as the failure value, and null or empty input also fails
        /// every pattern and lands there. Date-only matches come back at midnight with an
        /// unspecified Kind.
        /// </summary>
        internal static DateTime ParseDateTimeExact(string dtmIn)
        {
            // use fail safe method with exact formats
            if (DateTime.TryParseExact(dtmIn, "dd.MM.yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var dt))
            {
                return dt;
            }

            // Exact parsing with no style flags rejects leading or trailing spaces, so each
            // pattern appears in both a date-only and a date-time form.
            if (DateTime.TryParseExact(dtmIn, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "dd-MM-yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "dd/MM/yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            // 07.31.2020
            if (DateTime.TryParseExact(dtmIn, "MM.dd.yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            // 07.31.2020 11:59:59
            if (DateTime.TryParseExact(dtmIn, "MM.dd.yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            // Month-first patterns, including the dot ones just above, run only after every
            // day-first pattern fails. So 05-07-2020 is read as 5 July, while 07-31-2020 only gets
            // here because 31 is not a valid month.
            if (DateTime.TryParseExact(dtmIn, "MM-dd-yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "MM/dd/yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "yyyy-MM-dd", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            // The T is a literal separator, so 2020-07-31T11:59:59 matches, but fractional seconds
            // or a zone offset do not.
            if (DateTime.TryParseExact(dtmIn, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            // MMM uses the invariant abbreviated English month names, so input like Jul.31, 2020
            // matches; d accepts a one- or two-digit day.
            if (DateTime.TryParseExact(dtmIn, "MMM.d, yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            if (DateTime.TryParseExact(dtmIn, "MMM.d, yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            // 05.1.2020
            if (DateTime.TryParseExact(dtmIn, "dd.M.yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            // 05.1.2020 11:59:59
            if (DateTime.TryParseExact(dtmIn, "dd.M.yyyy HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                return dt;
            }

            var logger = new Logger();
            logger.ForContextMember(typeof(DateTimeParseFactory), nameof(ParseDateTimeExact))
                .Warning("Unknown date format: {date}", dtmIn);
            return new DateTime(1800, 1, 1);
        }
    }
}
