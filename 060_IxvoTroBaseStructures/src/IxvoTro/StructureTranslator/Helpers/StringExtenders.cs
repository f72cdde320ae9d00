using System.Xml.Linq;

namespace IxvoTro.StructureTranslator.Helpers
{
    public static class StringExtenders
    {
        /// <summary>
        /// True for a missing element or one without text.
        /// </summary>
        public static bool IsObjNullOrEmpty(XElement element)
        {
            return element == null || string.IsNullOrEmpty(element.Value);
        }
    }
}
