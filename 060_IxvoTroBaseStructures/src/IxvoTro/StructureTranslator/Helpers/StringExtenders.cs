using System;
using System.Xml.Linq;

namespace IxvoTro.StructureTranslator.Helpers
{
    public static class StringExtenders
    {
        /// <summary>
        /// True for a missing element or one without text.
        /// </summary>
        public static bool IsObjNullOrEmpty(this XElement element)
        {
            return element == null || string.IsNullOrEmpty(element.Value);
        }

        /// <summary>
        /// True for a missing attribute or an empty one.
        /// </summary>
        public static bool IsObjNullOrEmpty(this XAttribute attribute)
        {
            return attribute == null || string.IsNullOrEmpty(attribute.Value);
        }

        /// <summary>
        /// True for a missing or empty text.
        /// </summary>
        public static bool IsObjNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// The enum member of the given name, e.g. "Status".ToEnum&lt;FunctObjectParamType&gt;().
        /// </summary>
        public static T ToEnum<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
