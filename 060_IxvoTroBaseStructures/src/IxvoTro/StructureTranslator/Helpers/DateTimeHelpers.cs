using System;

namespace IxvoTro.StructureTranslator.Helpers
{
    public static class DateTimeHelpers
    {
        /// <summary>
        /// Whole calendar months from the first date to the second, e.g. January to the following
        /// January gives 12; the days of the month do not count.
        /// </summary>
        public static int MonthDifference(DateTime from, DateTime to)
        {
            return (to.Year - from.Year) * 12 + to.Month - from.Month;
        }
    }
}
