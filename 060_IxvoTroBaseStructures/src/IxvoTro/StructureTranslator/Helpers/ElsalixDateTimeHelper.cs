using System;
using System.Globalization;

namespace IxvoTro.StructureTranslator.Helpers
{
    public static class ElsalixDateTimeHelper
    {
        /// <summary>
        /// The date and time as the structure files hold them, e.g. "2008-05-07T11:12:00".
        /// </summary>
        public static string ToElsalixDateTime(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
