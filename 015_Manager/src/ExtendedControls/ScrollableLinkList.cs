using System;
using System.Drawing;
using System.Windows.Forms;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// A scrollable list whose items are links: a left click on one reports its link.
    /// </summary>
    public class ScrollableLinkList : ScrollableListView
    {
        public class LinkClickedEventArgs : EventArgs
        {
            public LinkClickedEventArgs(string link)
            {
                Link = link;
            }

            public string Link { get; }
        }

        public event EventHandler<LinkClickedEventArgs> LinkClicked;

        public Color LinkColor { get; set; } = Color.SteelBlue;

        protected virtual string GetLink(object item)
        {
            return item?.ToString();
        }

        protected override void DrawItem(Graphics graphics, object item, Rectangle bounds, bool hovered)
        {
            using (var font = new Font(Font, hovered ? FontStyle.Underline : FontStyle.Regular))
            {
                TextRenderer.DrawText(graphics, GetItemText(item), font, bounds, LinkColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnItemClicked(MouseItemClickedEventArgs e)
        {
            base.OnItemClicked(e);
            if (e.Buttons == MouseButtons.Left)
                LinkClicked?.Invoke(this, new LinkClickedEventArgs(GetLink(e.ListItem)));
        }
    }
}
