namespace IxvoTro.StructureTranslator.Helpers
{
    public static class StringHelpers
    {
        /// <summary>
        /// Removes one trailing occurrence of end, e.g. "12.5 MOhm" less " MOhm" gives "12.5";
        /// text that does not end with it comes back unchanged.
        /// </summary>
        public static string RemoveFromEnd(string text, string end)
        {
            if (text == null || string.IsNullOrEmpty(end) || !text.EndsWith(end))
                return text;
            return text.Substring(0, text.Length - end.Length);
        }

        public static bool IsNullOrEmptyOrWhiteSpace(string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }
    }
}
