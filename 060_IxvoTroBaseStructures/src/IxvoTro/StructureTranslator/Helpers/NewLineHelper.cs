namespace IxvoTro.StructureTranslator.Helpers
{
    public static class NewLineHelper
    {
        /// <summary>
        /// Commands and reply endings go to the wire as written: CR and LF stay single bytes, which
        /// is also how BaseSerial compares an ending that holds no "##ddd" byte code.
        /// </summary>
        public static string EncodeNewLine(this string text)
        {
            return text;
        }
    }
}
