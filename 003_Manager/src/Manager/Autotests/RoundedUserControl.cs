using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Manager.Autotests
{
    /// <summary>
    /// Base of the autotest editor's tiles (commands and inspections): a rounded panel that keeps
    /// its normal colour and, when AllowDrag is set, starts a drag of itself (as DragDropInfo)
    /// once the mouse moves with the left button down.
    /// </summary>
    public class RoundedUserControl : XtraUserControl
    {
        private Point mouseDownLocation;

        /// <summary>
        /// The colour the tile returns to when it loses focus.
        /// </summary>
        public Color DefaultColor { get; set; }

        public bool AllowDrag { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseDownLocation = e.Location;
            // Clicking a tile focuses it, so its arrows show.
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!AllowDrag || e.Button != MouseButtons.Left)
            {
                return;
            }
            // A drag starts only once the mouse has left the system's drag rectangle.
            var dragSize = SystemInformation.DragSize;
            var dragRect = new Rectangle(mouseDownLocation.X - dragSize.Width / 2, mouseDownLocation.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
            if (!dragRect.Contains(e.Location))
            {
                DoDragDrop(new DragDropInfo(this), DragDropEffects.Move | DragDropEffects.Copy);
            }
        }
    }

    /// <summary>
    /// What a tile drag carries: the dragged tile.
    /// </summary>
    public class DragDropInfo
    {
        public DragDropInfo(Control control)
        {
            Control = control;
        }

        public Control Control { get; }
    }

    /// <summary>
    /// Outlines of the rounded tiles.
    /// </summary>
    public static class GraphicsExtension
    {
        private const int CornerRadius = 6;

        /// <summary>
        /// A rectangle of the given size with rounded corners, for Control.Region.
        /// </summary>
        public static Region GetRoundedRegion(int width, int height)
        {
            using (var path = new GraphicsPath())
            {
                int d = CornerRadius * 2;
                path.AddArc(0, 0, d, d, 180, 90);
                path.AddArc(width - d, 0, d, d, 270, 90);
                path.AddArc(width - d, height - d, d, d, 0, 90);
                path.AddArc(0, height - d, d, d, 90, 90);
                path.CloseFigure();
                return new Region(path);
            }
        }
    }

    public enum UpDownBtn
    {
        Up,
        Down
    }

    /// <summary>
    /// Which arrow of a tile was pressed (or which arrow key).
    /// </summary>
    public class UpDownArgs : System.EventArgs
    {
        public UpDownArgs(UpDownBtn button)
        {
            Button = button;
        }

        public UpDownBtn Button { get; }
    }
}
