using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Manager.Database.Autotests;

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

        /// <summary>
        /// Moves the step at one index to another, as a drag in the step grid does.
        /// </summary>
        public static void Move(this Steps steps, int oldIndex, int newIndex)
        {
            IATStep step = steps[oldIndex];
            steps.RemoveAt(oldIndex);
            steps.Insert(newIndex, step);
        }

        public static BarItemVisibility GetVisibility(this bool visible)
        {
            return visible ? BarItemVisibility.Always : BarItemVisibility.Never;
        }
    }
}
