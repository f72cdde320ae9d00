using System;
using System.Drawing;
using System.Windows.Forms;
using Manager.AppUtility;

namespace Manager
{
    /// <summary>
    /// The start-up picture of the dealer's build with a line of status text. It is shown before
    /// the message loop runs and closes when the form given as Form is shown.
    /// </summary>
    public static class CustomSplashScreen
    {
        private static Form splashForm;
        private static Label statusLabel;
        private static Form form;

        /// <summary>
        /// The text under the picture, repainted at once because the message loop may not run yet.
        /// </summary>
        public static string StatusText
        {
            set
            {
                if (statusLabel == null || statusLabel.IsDisposed)
                    return;
                statusLabel.Text = value;
                statusLabel.Refresh();
            }
        }

        /// <summary>
        /// The main form; the splash closes when it is first shown.
        /// </summary>
        public static Form Form
        {
            get { return form; }
            set
            {
                form = value;
                if (form != null)
                    form.Shown += (sender, e) => CloseSplash();
            }
        }

        public static void ShowSplash()
        {
            if (splashForm != null && !splashForm.IsDisposed)
                return;

            Bitmap picture = DealerSpecificPropertiesBase.Current.SplashScreen;
            splashForm = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                TopMost = true,
                BackgroundImage = picture,
                BackgroundImageLayout = ImageLayout.Stretch,
                ClientSize = picture?.Size ?? new Size(400, 250)
            };
            statusLabel = new Label
            {
                Dock = DockStyle.Bottom,
                Height = 24,
                BackColor = Color.Transparent,
                TextAlign = ContentAlignment.MiddleLeft
            };
            splashForm.Controls.Add(statusLabel);
            splashForm.Show();
            splashForm.Refresh();
        }

        /// <summary>
        /// Hides the splash while a dialog of the start-up must be seen, and shows it again.
        /// </summary>
        public static void SetSplashFormVisibility(bool visible)
        {
            if (splashForm == null || splashForm.IsDisposed)
                return;
            splashForm.Visible = visible;
        }

        public static void CloseSplash()
        {
            if (splashForm == null)
                return;
            splashForm.Close();
            splashForm.Dispose();
            splashForm = null;
            statusLabel = null;
        }
    }
}
