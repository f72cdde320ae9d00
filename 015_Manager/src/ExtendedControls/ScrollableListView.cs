using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// A vertical list of one-line items that scrolls when they do not fit, and reports which
    /// item the mouse clicked.
    /// </summary>
    public class ScrollableListView : ScrollableControl
    {
        public class MouseItemClickedEventArgs : EventArgs
        {
            public MouseItemClickedEventArgs(int index, object listItem, Point point, MouseButtons buttons)
            {
                Index = index;
                ListItem = listItem;
                Point = point;
                Buttons = buttons;
            }

            /// <summary>
            /// Position of the item in the data source.
            /// </summary>
            public int Index { get; }

            public object ListItem { get; }

            /// <summary>
            /// Where the mouse was, in the control's coordinates.
            /// </summary>
            public Point Point { get; }

            public MouseButtons Buttons { get; }
        }

        public event EventHandler<MouseItemClickedEventArgs> MouseItemClicked;

        protected readonly List<object> Items = new List<object>();

        public ScrollableListView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            AutoScroll = true;
        }

        public int ItemHeight { get; set; } = 24;

        /// <summary>
        /// How many items are shown at most; -1 shows all.
        /// </summary>
        public int MaxShownItems { get; set; } = -1;

        /// <summary>
        /// The text shown while there is no item.
        /// </summary>
        public string EmptyString { get; set; } = string.Empty;

        /// <summary>
        /// The item last clicked.
        /// </summary>
        public object SelectedItem { get; private set; }

        protected int ShownCount => MaxShownItems < 0 ? Items.Count : Math.Min(MaxShownItems, Items.Count);

        /// <summary>
        /// Height that shows every shown item without scrolling.
        /// </summary>
        public int CalculateHeight()
        {
            return Math.Max(1, ShownCount) * ItemHeight + Padding.Vertical;
        }

        /// <summary>
        /// Index of the item under the mouse pointer, or -1.
        /// </summary>
        public int GetHoveredIndex()
        {
            Point point = PointToClient(Cursor.Position);
            return ClientRectangle.Contains(point) ? IndexAt(point) : -1;
        }

        protected void SetItems(IEnumerable<object> items)
        {
            Items.Clear();
            Items.AddRange(items);
            SelectedItem = null;
            AutoScrollMinSize = new Size(0, ShownCount * ItemHeight + Padding.Vertical);
            Invalidate();
        }

        protected int IndexAt(Point point)
        {
            int index = (point.Y - AutoScrollPosition.Y - Padding.Top) / ItemHeight;
            return point.Y - AutoScrollPosition.Y - Padding.Top >= 0 && index < ShownCount ? index : -1;
        }

        protected Rectangle GetItemBounds(int index)
        {
            return new Rectangle(Padding.Left, Padding.Top + AutoScrollPosition.Y + index * ItemHeight, ClientSize.Width - Padding.Horizontal, ItemHeight);
        }

        protected virtual string GetItemText(object item)
        {
            return item?.ToString();
        }

        protected virtual void DrawItem(Graphics graphics, object item, Rectangle bounds, bool hovered)
        {
            TextRenderer.DrawText(graphics, GetItemText(item), Font, bounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected virtual void OnItemClicked(MouseItemClickedEventArgs e)
        {
            MouseItemClicked?.Invoke(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Items.Count == 0)
            {
                TextRenderer.DrawText(e.Graphics, EmptyString, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                return;
            }

            int hovered = GetHoveredIndex();
            foreach (int index in Enumerable.Range(0, ShownCount))
            {
                Rectangle bounds = GetItemBounds(index);
                if (bounds.IntersectsWith(e.ClipRectangle))
                    DrawItem(e.Graphics, Items[index], bounds, index == hovered);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = IndexAt(e.Location);
            if (index == -1)
                return;
            SelectedItem = Items[index];
            OnItemClicked(new MouseItemClickedEventArgs(index, Items[index], e.Location, e.Button));
        }
    }
}
