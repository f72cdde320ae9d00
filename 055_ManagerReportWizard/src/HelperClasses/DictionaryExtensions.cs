using System.Collections.Generic;

namespace Manager.ReportWizard
{
    /// <summary>
    /// Look-ups in the settings' dictionaries (the framework here has no GetValueOrDefault).
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under key, or defaultValue when there is none.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
