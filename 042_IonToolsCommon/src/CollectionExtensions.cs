/*
 * Extension helpers for collections: they replace or append the contents of an
 * ObservableCollection, dispose a sequence of disposables, and validate every item of a sequence.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ion.Tools.Common
{
    public static class CollectionExtensions
    {
        public static ObservableCollection<TItem> From<TItem>(this ObservableCollection<TItem> collection, IEnumerable<TItem> items)
        {
            if (collection == null) 
                throw new ArgumentNullException(nameof(collection), $"{nameof(CollectionExtensions)}.{nameof(From)}: Argument {nameof(collection)} is null.");

            // Clear runs before items is enumerated. If enumeration then fails, for example
            // because items is null, the collection is left empty or partly filled. Observers see
            // a Reset followed by one Add per item.
            collection.Clear();

            foreach (TItem item in items)
                collection.Add(item);

            return collection;
        }

        public static ObservableCollection<TItem> AddRange<TItem>(this ObservableCollection<TItem> collection, IEnumerable<TItem> items)
        {
            if (collection == null) 
                throw new ArgumentNullException(nameof(collection), $"{nameof(CollectionExtensions)}.{nameof(AddRange)}: Argument {nameof(collection)} is null.");

            foreach (TItem item in items)
                collection.Add(item);

            return collection;
        }

        public static void DisposeAll(this IEnumerable<IDisposable> collection)
        {
            foreach (var item in collection)
            {
                item.Dispose();
            }

            // A list of a concrete disposable type, passed here through covariance, is not an
            // ICollection<IDisposable>. Its items are disposed but the list keeps them.
            if (collection is ICollection<IDisposable> c)
            {
                c.Clear();
            }
        }

        public static bool ValidateAll<T>(this IEnumerable<T> collection, Context context = null) where T : BindableObject
        {
            var isValid = true;

            foreach(var item in collection)
            { 
                // &= does not short-circuit, so every item is validated even after one fails. An
                // empty sequence yields true.
                isValid &= item.IsValid(context: context); 
            }

            return isValid;
        }
    }
}
