/*
 * Supplies display names from resources. Utils looks strings up in a ResourceManager using the
 * current culture. DisplayNameLocalizedAttribute reads a named static string property of a
 * resource class once, when the attribute object is created, and returns that text as DisplayName.
 */
using ResourceDealer.Properties;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Common.Attributes
{
    #region Utils

    internal class Utils
    {
        internal static string LookupResource(Type resourceManagerProvider, string resourceKey)
        {
            // The first public property typed ResourceManager is read as a static value; a class
            // with no such property returns the key itself.
            foreach (PropertyInfo staticProperty in resourceManagerProvider.GetProperties())
            {
                if (staticProperty.PropertyType == typeof(global::System.Resources.ResourceManager))
                {
                    return (((global::System.Resources.ResourceManager)(staticProperty.GetValue(null, null))).GetString(resourceKey, System.Globalization.CultureInfo.CurrentCulture));
                }
            }
            return resourceKey;
        }
        internal static string LookupResource(global::System.Resources.ResourceManager resourceManager, string resourceKey)
        {
            try
            {
                // Exceptions from the lookup return the key instead.
                return resourceManager.GetString(resourceKey, System.Globalization.CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return resourceKey;
            }

        }
    }

    #endregion

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class DisplayNameLocalizedAttribute : DisplayNameAttribute
    {
        private string _displayName;

        public DisplayNameLocalizedAttribute(string resourceKey, Type resourceType)
        {
            // resourceKey must name a public static property of resourceType, or construction
            // fails.
            PropertyInfo resourceProperty = resourceType.GetProperty(resourceKey, BindingFlags.Static | BindingFlags.Public);
            _displayName = (string)resourceProperty.GetValue(resourceProperty.DeclaringType, null);
        }

        public override string DisplayName
        {
            get
            {
                return _displayName;
            }
        }
    }
}
