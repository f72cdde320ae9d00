using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// A memo box that passes the mouse wheel on to its parent, so a page full of memo boxes
    /// scrolls as a whole while the pointer rests on one of them.
    /// </summary>
    public class MemoEditMWheel : MemoEdit
    {
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ScrollableControl scrollParent = Parent as ScrollableControl;
            while (scrollParent != null && !scrollParent.AutoScroll)
            {
                scrollParent = scrollParent.Parent as ScrollableControl;
            }

            if (scrollParent == null)
            {
                base.OnMouseWheel(e);
                return;
            }

            // One wheel notch moves the page by the system's scroll lines.
            int step = SystemInformation.MouseWheelScrollLines * 16 * e.Delta / SystemInformation.MouseWheelScrollDelta;
            int y = -scrollParent.AutoScrollPosition.Y - step;
            scrollParent.AutoScrollPosition = new System.Drawing.Point(-scrollParent.AutoScrollPosition.X, y < 0 ? 0 : y);
        }
    }
}
