using System;
using System.Collections.Generic;

namespace Manager.ReportWizard
{
    /// <summary>
    /// Walks of the structure trees that the report dialogs check for licences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Every item with all its descendants, each item followed by its children's subtrees.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> children)
        {
            foreach (T item in source)
            {
                yield return item;
                foreach (T descendant in children(item).Flatten(children))
                    yield return descendant;
            }
        }
    }
}
