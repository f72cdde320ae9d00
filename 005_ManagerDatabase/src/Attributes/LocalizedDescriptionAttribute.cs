using ResourceDealer.Properties;
using System;
using System.ComponentModel;
using System.Text;
using System.Resources;

namespace Manager.Database.Attributes
{
    /// <summary> Enum element description attribute. Allows using localized resources </summary>
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;
        private readonly ResourceManager _resource;

        /// <summary>
        /// Create an instance of the LocalizedDescriptionAttribute class
        /// </summary>
        /// <param name="resourceKey">Resources Key</param>
        /// <param name="resourceType">Resources Type</param>
        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            // The resource set is looked up each time Description is read, so the text follows the
            // current UI culture.
            _resource = new ResourceManager(resourceType);
            _resourceKey = resourceKey;
        }

        /// <summary> Returns localized string description or resource key </summary>
        public override string Description
        {
            get
            {
                string displayName = _resource.GetString(_resourceKey);

                // A missing or empty resource shows as "[[key]]", for example "[[None]]", which
                // makes an untranslated entry easy to spot on screen.
                return string.IsNullOrEmpty(displayName)
                    ? string.Format("[[{0}]]", _resourceKey) : displayName;
            }
        }
    }

    /// <summary>
    /// Extensions for enum types.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns a description of a enum value.
        /// </summary>
        /// <param name="enumValue">The enum value.</param>
        public static string GetDescription(this Enum enumValue)
        {
            // Also finds LocalizedDescriptionAttribute because it derives from
            // DescriptionAttribute; if an enum value has more than one, the first one returned is
            // used.
            var attributes = enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (attributes != null && attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            // A value with no description attribute falls back to its member name.
            return enumValue.ToString();
        }
    }
}
