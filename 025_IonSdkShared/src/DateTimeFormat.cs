/*
 * Fixed day-month-year and 24-hour time format strings, with variants that put a space after each
 * date dot.
 */
namespace Ion.Sdk.Shared
{
    internal static class DateTimeFormat
    {
        public const string LongDateTime = "dd.MM.yyyy HH:mm:ss";
        public const string LongDateTime_Win10 = "dd. MM. yyyy HH:mm:ss";
        public const string Date = "dd.MM.yyyy";
        public const string Date_Win10 = "dd. MM. yyyy";
        public const string Time = "HH:mm:ss";
    }
}
