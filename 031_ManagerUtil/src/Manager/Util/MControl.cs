using System;
using System.Windows.Forms;

namespace Manager.Util
{
    public static class MControl
    {
        /// <summary>
        /// Runs the action on the control's UI thread, directly when already there.
        /// </summary>
        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
