/*
 * Rotates the news feed's items through one label. Start shows the first item and, when there are
 * two or more, an 8-second timer moves on to the next. The shared index picks both the text shown
 * and the link that a click opens.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Manager.Main.News;

namespace CommonControls.UserControls
{
    /// <summary>
    /// The news panel of the welcome page: Start shows the feed's items one after another,
    /// title and description; clicking the item opens its link.
    /// </summary>
    public class NewsFeedControl : XtraUserControl
    {
        private readonly LabelControl label;
        private readonly Timer timer = new Timer { Interval = 8000 };
        private int index;

        public NewsFeedControl()
        {
            label = new LabelControl { Dock = DockStyle.Fill, AutoSizeMode = LabelAutoSizeMode.None };
            label.Click += (sender, e) => OpenLink();
            timer.Tick += (sender, e) => ShowItem(index + 1);
            Controls.Add(label);
        }

        public NewsFeed NewsFeed { get; set; }

        public void Start()
        {
            // Stopping first makes a repeated Start begin again from the first item.
            timer.Stop();
            ShowItem(0);
            if (NewsFeed != null && NewsFeed.NewsFeedItems.Count > 1)
                timer.Start();
        }

        private void ShowItem(int newIndex)
        {
            if (NewsFeed == null || NewsFeed.NewsFeedItems.Count == 0)
            {
                label.Text = string.Empty;
                return;
            }
            // Wraps the requested position: with 3 items, a tick at index 2 asks for 3 and shows
            // item 0.
            index = newIndex % NewsFeed.NewsFeedItems.Count;
            var item = NewsFeed.NewsFeedItems[index];
            label.Text = $"{item.Title}{Environment.NewLine}{item.Description}";
        }

        private void OpenLink()
        {
            // A missing or empty feed gives no link, so clicking the blank label does nothing.
            var link = NewsFeed?.NewsFeedItems.Count > 0 ? NewsFeed.NewsFeedItems[index].Link : null;
            if (!string.IsNullOrEmpty(link))
                Process.Start(link);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
