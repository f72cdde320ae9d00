using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using Manager.Helpers;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// The welcome page's list of project files: local files and cloud files given as the values
    /// that the settings keep, shown by name, with a delete mark where items can be removed. The
    /// list follows a data source that reports its changes.
    /// </summary>
    public class NiceListView : ScrollableLinkList
    {
        public class ListItem : LinkItem
        {
            public ListItem(string value)
            {
                Value = value;
                File = SettingsHelper.RecentlyUsedFile.ResolveFile(value);
                CloudFile = File == null ? SettingsHelper.RecentlyUsedFile.ResolveCloudFile(value) : null;
            }

            /// <summary>
            /// The value as the data source holds it.
            /// </summary>
            public string Value { get; }

            public FileInfo File { get; }

            public ICloudFileInfo CloudFile { get; }

            public string Caption => File != null ? Path.GetFileNameWithoutExtension(File.Name) : CloudFile?.FileName ?? Value;
        }

        /// <summary>
        /// A list item that remembers where its delete mark was last drawn.
        /// </summary>
        public class CachedListItem : ListItem
        {
            public CachedListItem(string value) : base(value) { }

            internal Rectangle DeleteBounds { get; set; }

            public bool ShouldBeDeleted(Point point)
            {
                return DeleteBounds.Contains(point);
            }
        }

        private IEnumerable<string> feed = Enumerable.Empty<string>();

        /// <summary>
        /// Items can be removed through a delete mark at their right end.
        /// </summary>
        public bool CanBeDeleted { get; set; }

        /// <summary>
        /// The data source, in the order the items are shown.
        /// </summary>
        public IEnumerable<string> Feed => feed;

        public void SetDataSource(IEnumerable<string> source)
        {
            if (feed is INotifyCollectionChanged oldSource)
                oldSource.CollectionChanged -= Source_CollectionChanged;

            feed = source ?? Enumerable.Empty<string>();

            if (feed is INotifyCollectionChanged newSource)
                newSource.CollectionChanged += Source_CollectionChanged;

            SetItems(feed.Select(value => new CachedListItem(value)));
        }

        protected override void Dispose(bool disposing)
        {
            // The settings' lists outlive the page: a closed page stops following them.
            if (disposing && feed is INotifyCollectionChanged source)
                source.CollectionChanged -= Source_CollectionChanged;

            base.Dispose(disposing);
        }

        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetItems(feed.Select(value => new CachedListItem(value)));
        }

        protected override string GetItemText(LinkItem item)
        {
            return (item as ListItem)?.Caption;
        }

        protected override string GetLink(LinkItem item)
        {
            return (item as ListItem)?.Value;
        }

        protected override void DrawItem(Graphics graphics, LinkItem item, Rectangle bounds, bool hovered)
        {
            var cached = item as CachedListItem;
            if (CanBeDeleted && cached != null)
            {
                var deleteBounds = new Rectangle(bounds.Right - bounds.Height, bounds.Top, bounds.Height, bounds.Height);
                cached.DeleteBounds = deleteBounds;
                if (hovered)
                    TextRenderer.DrawText(graphics, "\u00D7", Font, deleteBounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                bounds.Width -= deleteBounds.Width;
            }
            base.DrawItem(graphics, item, bounds, hovered);
        }
    }
}
