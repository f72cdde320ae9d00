/*
 * A binding list of IBaseObject items that adds a first-match index search and treats disposal as
 * emptying the list.
 */
using System.ComponentModel;

namespace Manager.Database.Interfaces
{
    public class IBaseObjectBindingList : BindingList<IBaseObject>, System.IDisposable
    {
        /// <summary>
        /// The index of the first object that matches, or -1.
        /// </summary>
        public int FindIndex(System.Predicate<IBaseObject> match)
        {
            for (int i = 0; i < Count; i++)
            {
                if (match(this[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposing only clears the items, so the list stays usable afterwards.
        /// </summary>
        public void Dispose()
        {
            this.Clear();
        }

        #endregion
    }
}
