/*
 * Runs an action on the control's owning thread. From other threads it goes through the blocking
 * Control.Invoke, and otherwise the action is called directly.
 */
using System.Windows.Forms;

namespace SmartHelpers
{
    public static class ThrInvoker
    {
        public static void InvokeIfRequired(this Control control, MethodInvoker action)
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
