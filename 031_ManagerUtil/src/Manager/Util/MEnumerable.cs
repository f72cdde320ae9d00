using System;
using System.Collections.Generic;

namespace Manager.Util
{
    public static class MEnumerable
    {
        /// <summary>
        /// The items in order, keeping only the first one for each key.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (TSource item in source)
            {
                if (seenKeys.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }
    }
}
