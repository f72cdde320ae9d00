using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Manager.Util
{
    /// <summary>
    /// A DisplayName taken from a resource class, so property grids show the name in the current
    /// language: [LocalizedDisplayName(typeof(Resources), "Serial")].
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Event)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly Type resourceType;
        private readonly string resourceName;

        public LocalizedDisplayNameAttribute(Type resourceType, string resourceName)
        {
            this.resourceType = resourceType;
            this.resourceName = resourceName;
        }

        /// <summary>
        /// Read on every call, so a language switch shows at the next refresh. A key the
        /// resources lack shows the key itself.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                PropertyInfo property = resourceType?.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                ResourceManager resourceManager = property?.GetValue(null, null) as ResourceManager;
                PropertyInfo cultureProperty = resourceType?.GetProperty("Culture", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                System.Globalization.CultureInfo culture = cultureProperty?.GetValue(null, null) as System.Globalization.CultureInfo;

                return resourceManager?.GetString(resourceName, culture) ?? resourceName;
            }
        }
    }
}
