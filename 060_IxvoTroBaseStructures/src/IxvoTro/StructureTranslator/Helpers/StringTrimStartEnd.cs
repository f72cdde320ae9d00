namespace IxvoTro.StructureTranslator.Helpers
{
    public static class StringTrimStartEnd
    {
        /// <summary>
        /// Removes one leading occurrence of start, e.g. "07:12130592" less "07:" gives "12130592";
        /// text that does not begin with start comes back unchanged.
        /// </summary>
        public static string SmartTrimStart(string text, string start)
        {
            if (text == null || string.IsNullOrEmpty(start) || !text.StartsWith(start))
                return text;
            return text.Substring(start.Length);
        }

        /// <summary>
        /// The same as SmartTrimStart, as an extension: "ERROR;E13".TrimStartOnEq("ERROR;E") gives "13".
        /// </summary>
        public static string TrimStartOnEq(this string text, string start)
        {
            return SmartTrimStart(text, start);
        }
    }
}
