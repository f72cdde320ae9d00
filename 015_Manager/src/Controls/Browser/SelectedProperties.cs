using System;
using System.Collections.Generic;
using Manager.Database;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// The objects whose properties the browser shows for the current selection. Callers fill
    /// Items and then call RaiseChangeEvent.
    /// </summary>
    public class SelectedProperties
    {
        public event EventHandler Changed;

        public List<SelectedObject> Items { get; } = new List<SelectedObject>();

        public void RaiseChangeEvent()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
