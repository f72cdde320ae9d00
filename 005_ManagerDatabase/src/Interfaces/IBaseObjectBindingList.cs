using System.ComponentModel;

namespace Manager.Database.Interfaces
{
    public class IBaseObjectBindingList : BindingList<IBaseObject>, System.IDisposable
    {
        #region IDisposable Members

        /// <summary>
        /// Dispose only empties the list and does not dispose the contained objects.
        /// </summary>
        public void Dispose()
        {
            this.Clear();
        }

        #endregion
    }
}
