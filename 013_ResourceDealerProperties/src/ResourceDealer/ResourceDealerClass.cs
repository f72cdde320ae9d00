using System;
using System.Collections.Generic;
using Manager.Util;
using ResourceDealer.Properties;

namespace ResourceDealer
{
    /// <summary>
    /// Lists and texts for enum members, translated through the HumanReadable keys in Resources.
    /// </summary>
    public static class ResourceDealerClass
    {
        /// <summary>
        /// One entry per member: look-up editors show HumanReadable and store Value (the member).
        /// </summary>
        public static List<HumanReadableItem> GetHumanReadablePreparedDatasource(Type enumType)
        {
            List<HumanReadableItem> items = new List<HumanReadableItem>();
            foreach (Enum value in Enum.GetValues(enumType))
            {
                items.Add(new HumanReadableItem(value.StringFor(Resources.ResourceManager), value));
            }

            return items;
        }

        /// <summary>
        /// As GetHumanReadablePreparedDatasource, with the member's number as Value.
        /// </summary>
        public static List<HumanReadableItem> GetHumanReadablePreparedDatasourceInt(Type enumType)
        {
            List<HumanReadableItem> items = new List<HumanReadableItem>();
            foreach (Enum value in Enum.GetValues(enumType))
            {
                items.Add(new HumanReadableItem(value.StringFor(Resources.ResourceManager), Convert.ToInt32(value)));
            }

            return items;
        }

        /// <summary>
        /// The text for an enum member or a resource key; anything else as its own text.
        /// </summary>
        public static string GetTranslation(this object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is Enum)
            {
                return ((Enum)value).StringFor(Resources.ResourceManager);
            }

            string text = value.ToString();
            return Resources.ResourceManager.GetString(text, Resources.Culture) ?? text;
        }
    }

    public class HumanReadableItem
    {
        public HumanReadableItem(string humanReadable, object value)
        {
            HumanReadable = humanReadable;
            Value = value;
        }

        public string HumanReadable { get; private set; }

        public object Value { get; private set; }

        public override string ToString()
        {
            return HumanReadable;
        }
    }
}
