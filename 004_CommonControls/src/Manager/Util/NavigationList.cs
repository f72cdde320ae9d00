using System.Collections.Generic;

namespace Manager.Util
{
    /// <summary>
    /// List with a current position that steps forward and backward through its items
    /// (the captions of SpinTextEdit). A cyclic list wraps around at either end; otherwise
    /// the position stops at the first and last item.
    /// </summary>
    public class NavigationList<T> : List<T>
    {
        private readonly bool cyclic;

        public NavigationList(bool cyclic)
        {
            this.cyclic = cyclic;
        }

        public int CurrentIndex { get; set; }

        /// <summary>
        /// Item at the current position, or the default value when the position is outside the list.
        /// </summary>
        public T Current
        {
            get { return CurrentIndex >= 0 && CurrentIndex < Count ? this[CurrentIndex] : default(T); }
        }

        /// <summary>
        /// Steps to the next item and returns it.
        /// </summary>
        public T MoveNext
        {
            get
            {
                if (CurrentIndex < Count - 1)
                    CurrentIndex++;
                else if (cyclic)
                    CurrentIndex = 0;
                return Current;
            }
        }

        /// <summary>
        /// Steps to the previous item and returns it.
        /// </summary>
        public T MovePrevious
        {
            get
            {
                if (CurrentIndex > 0)
                    CurrentIndex--;
                else if (cyclic)
                    CurrentIndex = Count - 1;
                return Current;
            }
        }
    }
}
