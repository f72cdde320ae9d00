using System.Collections.Generic;

namespace Ion.Tools.Common
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The item of the key, or the type's default when the key is not held.
        /// </summary>
        public static TItem GetValueOrDefault<TKey, TItem>(this Dictionary<TKey, TItem> index, TKey key)
        {
            return index.TryGetValue(key, out var item) ? item : default;
        }
    }
}
