using System.Linq;
using System.Xml.Linq;

namespace Manager.Util
{
    public static class MXElement
    {
        /// <summary>
        /// Removes every descendant named tag.
        /// </summary>
        public static void RemoveDescendantByTag(XElement element, string tag)
        {
            element?.Descendants(tag).Remove();
        }

        /// <summary>
        /// Removes every descendant named tag whose Id attribute equals idValue, e.g. the
        /// measurement parameters with Id 0.
        /// </summary>
        public static void RemoveDescendantByTagAndIdValue(XElement element, string tag, int idValue)
        {
            element?.Descendants(tag)
                .Where(x => (string)x.Attribute(MStructure.Id.StringValue) == idValue.ToString())
                .Remove();
        }

        /// <summary>
        /// Removes the tag (results, inspection items) together with the instrument ids, so a copy
        /// no longer claims to be measured by any instrument.
        /// </summary>
        public static void RemoveTagAndInstrumentId(XElement element, string tag)
        {
            RemoveDescendantByTag(element, tag);
            RemoveDescendantByTag(element, MStructure.InstrumentGuid.StringValue);
        }

        /// <summary>
        /// Sets the value of the child tag whose attribute attributeName equals attributeValue,
        /// adding the child when there is none, and returns it.
        /// </summary>
        public static XElement AddElementValue(XElement parent, string tag, string attributeName, string attributeValue, string value)
        {
            XElement child = parent.Elements(tag).FirstOrDefault(x => (string)x.Attribute(attributeName) == attributeValue);
            if (child == null)
            {
                child = new XElement(tag, new XAttribute(attributeName, attributeValue));
                parent.Add(child);
            }

            child.Value = value ?? string.Empty;
            return child;
        }

        /// <summary>
        /// XML keeps line breaks as "\n"; text boxes need "\r\n".
        /// </summary>
        public static string AddCarriageReturnNearLF(this string text)
        {
            return text?.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        public static string RemoveCarriageReturn(this string text)
        {
            return text?.Replace("\r", string.Empty);
        }
    }
}
