/*
 * Builds a row of clickable icons from FollowLinks when the control loads; a click opens the
 * link's target through the shell. The Load handler looks up four fixed names in a fixed order.
 * createFollowLink adds one borderless, read-only PictureEdit for each link it finds, and
 * getFollowedPicture picks the embedded image for a name. xLinkPosition is shared across calls and
 * advances after each icon, so icons line up left to right. FollowLinks must be set before Load
 * runs, and entries with other names are never shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Manager.Main.Rss;

namespace Manager.Controls
{
    /// <summary>
    /// 
    /// follow url image
    /// 
    /// </summary>
    public partial class FollowUsControl : DevExpress.XtraEditors.XtraUserControl
    {
        public List<NamedLink> FollowLinks { get; set; }

        /// <summary>
        /// Left edge for the next icon; starts at 5 and grows with each icon added.
        /// </summary>
        int xLinkPosition = 5;

        public FollowUsControl()
        {
            InitializeComponent();
        }

        private void FollowUsControl_Load(object sender, EventArgs e)
        {
            // With no list assigned the control stays empty.
            if (FollowLinks == null) return;

            // The call order fixes the left-to-right order of the icons. FirstOrDefault takes the
            // first entry whose name matches exactly (case-sensitive) and gives null when there is
            // none, which createFollowLink skips.
            createFollowLink(FollowLinks.FirstOrDefault(x => x.Name == "Facebook"));
            createFollowLink(FollowLinks.FirstOrDefault(x => x.Name == "Twitter"));
            createFollowLink(FollowLinks.FirstOrDefault(x => x.Name == "YouTube"));
            createFollowLink(FollowLinks.FirstOrDefault(x => x.Name == "LinkedIn"));
        }

        private void createFollowLink(NamedLink namedLink)
        {
            if (namedLink == null) return;

            PictureEdit label = new PictureEdit();

            label.BorderStyle = BorderStyles.NoBorder;
            label.BackColor = Color.Transparent;
            label.Image = getFollowedPicture(namedLink);
            // The control takes the image's own size, so icon spacing follows the resource sizes.
            label.Size = new Size(label.Image.Width, label.Image.Height);
            label.ReadOnly = true;
            label.Properties.ShowMenu = false;
            label.Properties.AllowFocused = false;

            label.Click += (sender, e) =>
            {
                // The link string goes straight to the shell, which opens it with whatever handler
                // is registered for it.
                System.Diagnostics.Process.Start(namedLink.Link);
            };
            label.MouseMove += (sender, e) =>
            {
                (sender as PictureEdit).Cursor = Cursors.Hand;
            };

            label.Location = new Point(xLinkPosition, 3);

            // Leaves a 3-pixel gap; for example, a 32-pixel icon at x = 5 moves the next one to x
            // = 40.
            xLinkPosition = label.Location.X + label.Width + 3;

            this.Controls.Add(label);
        }

        private Image getFollowedPicture(NamedLink namedLink)
        {
            switch (namedLink.Name)
            {
                case "Facebook":
                    return CommonControls.Properties.Resources.facebook_32;

                case "Twitter":
                    return CommonControls.Properties.Resources.twitter_32;

                case "YouTube":
                    return CommonControls.Properties.Resources.youtube32;

                case "Google":
                    return CommonControls.Properties.Resources.gPlus32;

                case "LinkedIn":
                    return CommonControls.Properties.Resources.linkedin;

                default:
                    break;
            }

            return new Bitmap(0, 0);
        }
    }
}
