using System;
using System.Reflection;
using System.Resources;

namespace Manager.Util
{
    /// <summary>
    /// Turns enum members into the texts named by their HumanReadable attribute and back.
    /// </summary>
    public static class EnumToHumanReadableConverter
    {
        /// <summary>
        /// The text of the member's HumanReadable key in the given resources. A member without the
        /// attribute is looked up by its own name; a key the resources lack gives the key.
        /// </summary>
        public static string StringFor(this Enum value, ResourceManager resourceManager)
        {
            if (value == null)
            {
                return string.Empty;
            }

            string key = GetResourceKey(value.GetType(), value.ToString());
            return resourceManager?.GetString(key) ?? key;
        }

        /// <summary>
        /// The member of enumType whose text (or name) equals text; null when none does.
        /// </summary>
        public static object GetEnumFor(string text, Type enumType, ResourceManager resourceManager)
        {
            foreach (string name in Enum.GetNames(enumType))
            {
                string key = GetResourceKey(enumType, name);
                string caption = resourceManager?.GetString(key) ?? key;
                if (string.Equals(caption, text) || string.Equals(name, text))
                {
                    return Enum.Parse(enumType, name);
                }
            }

            return null;
        }

        private static string GetResourceKey(Type enumType, string memberName)
        {
            FieldInfo field = enumType.GetField(memberName, BindingFlags.Public | BindingFlags.Static);
            HumanReadableAttribute attribute = field?.GetCustomAttribute<HumanReadableAttribute>();
            return attribute?.ResourceKey ?? memberName;
        }
    }
}
