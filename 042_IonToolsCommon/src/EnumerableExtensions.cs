using System;
using System.Collections.Generic;

namespace Ion.Tools.Common
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items by key, one entry per key: a later item with a key already held is skipped.
        /// </summary>
        public static Dictionary<TKey, TItem> ToIndex<TItem, TKey>(this IEnumerable<TItem> items, Func<TItem, TKey> keySelector)
        {
            var index = new Dictionary<TKey, TItem>();
            foreach (var item in items)
            {
                var key = keySelector(item);
                if (!index.ContainsKey(key))
                {
                    index.Add(key, item);
                }
            }
            return index;
        }

        /// <summary>
        /// The item of the key, or the type's default when the key is not held.
        /// </summary>
        public static TItem GetValueOrDefault<TKey, TItem>(this Dictionary<TKey, TItem> index, TKey key)
        {
            return index.TryGetValue(key, out var item) ? item : default;
        }
    }
}
