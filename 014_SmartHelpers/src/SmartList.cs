using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartHelpers
{
    public class SmartList<T> : List<T>
    {
        /// <summary>
        /// Adds item to a list if its not in a list already
        /// </summary>
        /// <param name="item"></param>
        public void AddIfNotIn(T item)
        {
            // Contains uses the default equality comparer in a linear scan, so each call costs
            // O(n).
            if(!this.Contains(item))
                this.Add(item);
        }
    }
}
