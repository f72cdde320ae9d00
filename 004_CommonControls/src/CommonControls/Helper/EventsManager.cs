using System;
using DevExpress.XtraBars;

namespace CommonControls.Helper
{
    /// <summary>
    /// Dispose only sets a flag. There is no finalizer and nothing is released.
    /// </summary>
    public class EventsManager : IDisposable
    {
        private bool disposedValue;

        /// <summary>
        /// Repeated calls are harmless, because the flag makes the second call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        /// <summary>
        /// The windows' docking menus: on opening, the items that cannot be used now are hidden
        /// instead of shown disabled.
        /// </summary>
        public void barDockingMenuItem_Popup(object sender, EventArgs e)
        {
            if (sender is BarLinkContainerItem menu)
            {
                foreach (BarItemLink link in menu.ItemLinks)
                {
                    link.Visible = link.Item.Enabled;
                }
            }
        }

        public void Dispose()
        {
            // Não altere este código. Coloque o código de limpeza no método 'Dispose(bool disposing)'
            Dispose(disposing: true);
        }
    }
}
