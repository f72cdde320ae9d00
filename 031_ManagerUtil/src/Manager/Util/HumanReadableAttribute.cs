using System;

namespace Manager.Util
{
    /// <summary>
    /// Names the resource key whose text is shown for an enum member, e.g. [HumanReadable("Auto")].
    /// EnumToHumanReadableConverter reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HumanReadableAttribute : Attribute
    {
        public HumanReadableAttribute(string resourceKey)
        {
            ResourceKey = resourceKey;
        }

        public string ResourceKey { get; private set; }
    }
}
