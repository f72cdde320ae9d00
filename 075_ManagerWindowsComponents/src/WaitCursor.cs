using System;
using System.Windows.Forms;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// Places a wait cursor over the current cursor.  Restores the default cursor when done.
    /// 
    /// Example Usage:
    /// 
    /// using(new WaitCursor())
    /// {
    ///		this.Text = "Doing stuff...";
    ///		// do stuff
    ///		this.Text = "done with stuff...";
    /// }
    /// </summary>
    public class WaitCursor : IDisposable
    {
        /// <summary>
        /// True only when this instance changed the cursor. Only that instance resets it, so nested
        /// use leaves the outer wait cursor in place.
        /// </summary>
        private readonly bool _cursorSet;

        /// <summary>
        /// Constructor, sets the wait cursor.
        /// </summary>
        public WaitCursor()
        {
            if (Cursor.Current != Cursors.WaitCursor)
            {
                Cursor.Current = Cursors.WaitCursor;
                _cursorSet = true;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Restores the default cursor if the wait cursor was set.
        /// </summary>
        public void Dispose()
        {
            // Resets to the default cursor rather than the one that was active before the
            // constructor ran.
            if (_cursorSet)

                Cursor.Current = Cursors.Default;
        }
        #endregion
    }
}
