using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Reports
{
    /// <summary>
    /// Searches of a report page's controls.
    /// </summary>
    public static class ControlCollectionExtensions
    {
        /// <summary>
        /// The controls that match the predicate, in control order; with searchAllChildren the
        /// children of every control are searched as well.
        /// </summary>
        public static List<Control> Where(this Control.ControlCollection controls, Func<Control, bool> predicate, bool searchAllChildren)
        {
            List<Control> found = new List<Control>();
            foreach (Control control in controls)
            {
                if (predicate(control))
                    found.Add(control);
                if (searchAllChildren)
                    found.AddRange(control.Controls.Where(predicate, true));
            }
            return found;
        }
    }
}
