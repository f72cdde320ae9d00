using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// A scrollable list whose items are links: a left click on one reports its link.
    /// </summary>
    public class ScrollableLinkList : ScrollableListView
    {
        /// <summary>
        /// An item of the list, drawn by the list that holds it.
        /// </summary>
        public class LinkItem : IListItem
        {
            internal ScrollableLinkList Owner { get; set; }

            public int Height => Owner?.ItemHeight ?? 0;

            public void Render(Graphics g, Rectangle rect, HoverState state)
            {
                Owner?.DrawItem(g, this, rect, state == HoverState.Hovered);
            }
        }

        public class LinkClickedEventArgs : EventArgs
        {
            public LinkClickedEventArgs(string link)
            {
                Link = link;
            }

            public string Link { get; }
        }

        public event EventHandler<LinkClickedEventArgs> LinkClicked;

        private readonly List<LinkItem> items = new List<LinkItem>();

        public Color LinkColor { get; set; } = Color.SteelBlue;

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
        /// Height that shows every shown item without scrolling.
        /// </summary>
        public int CalculateHeight()
        {
            return Math.Max(1, GetItems().Count()) * ItemHeight + Padding.Vertical;
        }

        protected void SetItems(IEnumerable<LinkItem> newItems)
        {
            items.Clear();
            foreach (var item in newItems)
            {
                item.Owner = this;
                items.Add(item);
            }
            OnListItemsChanged();
        }

        protected override IEnumerable<IListItem> GetItems()
        {
            return MaxShownItems < 0 ? items : items.Take(MaxShownItems);
        }

        protected override string GetEmptyText()
        {
            return EmptyString;
        }

        protected virtual string GetItemText(LinkItem item)
        {
            return item?.ToString();
        }

        protected virtual string GetLink(LinkItem item)
        {
            return item?.ToString();
        }

        protected virtual void DrawItem(Graphics graphics, LinkItem item, Rectangle bounds, bool hovered)
        {
            using (var font = new Font(Font, hovered ? FontStyle.Underline : FontStyle.Regular))
            {
                TextRenderer.DrawText(graphics, GetItemText(item), font, bounds, LinkColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnMouseItemClicked(int index, IListItem item, Point point, MouseButtons b)
        {
            base.OnMouseItemClicked(index, item, point, b);
            if (b == MouseButtons.Left)
                LinkClicked?.Invoke(this, new LinkClickedEventArgs(GetLink(item as LinkItem)));
        }
    }
}
