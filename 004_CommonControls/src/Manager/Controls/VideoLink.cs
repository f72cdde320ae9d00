/*
 * Shows a video link's title with a thumbnail and cycles through preview frames while the pointer
 * hovers over it. SetVideoImage takes the video id that follows "?v=" in the URL, downloads frame
 * 0 on a worker thread, and keeps it as both the shown image and the default. MouseEnter starts a
 * loop that fetches frames 1, 2, … once a second; MouseLeave cancels that loop and restores the
 * default. videoId, defaultImage, isHover and source are shared between the UI handlers and
 * background tasks, and image changes go through InvokeIfRequired. NamedLink must be set before
 * Load or a click.
 */
using DevExpress.XtraEditors;
using Manager.Main.Rss;
using Manager.Util;
using SmartHelpers;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Manager.Controls
{
    public partial class VideoLink : XtraUserControl
    {
        public NamedLink NamedLink { get; set; }

        /// <summary>
        /// Frame URLs are this prefix plus the video id plus "/N.jpg".
        /// </summary>
        const string youtubeImagePath = "https://img.youtube.com/vi/";

        Image defaultImage;
        string videoId;

        bool isHover = false;
        /// <summary>
        /// Belongs to the most recent hover only; MouseLeave cancels this one.
        /// </summary>
        System.Threading.CancellationTokenSource source;

        public VideoLink()
        {
            InitializeComponent();

            // Starts as the designer's placeholder image and is replaced once SetVideoImage gets a
            // thumbnail.
            defaultImage = pictureEdit1.Image;
        }

        private void pictureEdit1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(NamedLink.Link);
        }

        private void VideoLink_Load(object sender, EventArgs e)
        {
            // Dereferences NamedLink, so it must be assigned before the control loads.
            labelControl1.Text = NamedLink.Name;
        }

        private void pictureEdit1_MouseMove(object sender, MouseEventArgs e)
        {
            (sender as PictureEdit).Cursor = Cursors.Hand;
        }

        public void SetVideoImage(string youtubeUrlPath)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                int startIndex = youtubeUrlPath.IndexOf("?v=");
                if (startIndex <= 0) return;

                videoId = youtubeUrlPath.Substring(startIndex + 3);
                if (string.IsNullOrEmpty(videoId)) return;
                // For example, ".../vi/abc123/0.jpg".
                string downloadImageUrl = youtubeImagePath + videoId + "/0.jpg";

                using (WebClient downloader = new WebClient())

                    try
                    {
                        using (Stream stream = downloader.OpenRead(downloadImageUrl))
                        {
                            this.pictureEdit1.InvokeIfRequired(new MethodInvoker(() =>
                            {
                                this.pictureEdit1.Image = MImage.ScaleImage(Image.FromStream(stream), this.pictureEdit1.Width, this.pictureEdit1.Height);
                                // Stores the thumbnail as the default, so a mouse leave restores
                                // it instead of the placeholder.
                                this.defaultImage = this.pictureEdit1.Image;
                                this.pictureEdit1.Refresh();
                            }));
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        // The rethrow faults the task started by Task.Run. SetVideoImage does not
                        // wait on that task, so its caller sees no exception.
                        throw;
                    }
            });
        }

        private void pictureEdit1_MouseEnter(object sender, EventArgs e)
        {
            // Each hover gets its own source, so cancelling one hover's loop does not stop a later
            // hover.
            var hoverSource = new System.Threading.CancellationTokenSource();
            source = hoverSource;
            var token = hoverSource.Token;
            isHover = true;
            // Starts at 1 because frame 0 is the thumbnail already shown.
            int count = 1;

            System.Threading.Tasks.Task.Run(async () =>
            {
                while (isHover && !token.IsCancellationRequested)
                {
                    // The delay comes before each download, so the first preview frame appears
                    // about a second after entering. A cancel during the delay ends the task.
                    await System.Threading.Tasks.Task.Delay(1000, token);
                    // Produces 1.jpg, 2.jpg, 3.jpg and so on.
                    string downloadImageUrl = youtubeImagePath + videoId + string.Format("/{0}.jpg", count++);

                    using (WebClient downloader = new WebClient())

                        try
                        {

                            using (Stream stream = downloader.OpenRead(downloadImageUrl))
                            {
                                this.pictureEdit1.InvokeIfRequired(new MethodInvoker(() =>
                                {
                                    // Drops a frame that arrives after the mouse has left, so it
                                    // cannot overwrite the restored default.
                                    if (token.IsCancellationRequested) return;
                                    this.pictureEdit1.Image = MImage.ScaleImage(Image.FromStream(stream), this.pictureEdit1.Width, this.pictureEdit1.Height);
                                    this.pictureEdit1.Refresh();
                                }));
                            }
                        }
                        catch (Exception)
                        {
                            // A failed download, for example past the last frame, resets count to
                            // 1, so the preview starts over at frame 1.
                            count = 1;
                            continue;
                        }
                }
            }, token);
        }

        private void pictureEdit1_MouseLeave(object sender, EventArgs e)
        {
            // Cancelling and clearing isHover both stop the hover loop at its next check.
            source?.Cancel();
            isHover = false;
            this.pictureEdit1.InvokeIfRequired(new MethodInvoker(() =>
            {
                this.pictureEdit1.Image = this.defaultImage;
                this.pictureEdit1.Refresh();
            }));
        }
    }
}
