using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Manager.Autotests
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Removes every control from the collection and disposes it.
        /// </summary>
        public static void ClearAndDispose(this Control.ControlCollection controls)
        {
            foreach (Control control in controls.Cast<Control>().ToList())
            {
                controls.Remove(control);
                control.Dispose();
            }
        }

        public static BarItemVisibility GetVisibility(this bool visible)
        {
            return visible ? BarItemVisibility.Always : BarItemVisibility.Never;
        }
    }
}
