using System;
using System.Reflection;

namespace Common
{
    /// <summary>
    /// The short text that stands for an enum member, e.g. [StringPresentation("M")] on predefined
    /// autotests gives shortcut codes "M001", "M002", ...
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringPresentation : Attribute
    {
        public StringPresentation(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }

        /// <summary>
        /// The member's StringPresentation text, or its name when it has none.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            StringPresentation attribute = field?.GetCustomAttribute<StringPresentation>();
            return attribute?.Value ?? value.ToString();
        }
    }
}
