/*
 * Shows a topmost, non-modal notice and returns at once; the form closes on OK or on the timer's
 * first tick after timeout milliseconds, and FormClosed then disposes both the timer and the form.
 */
using System.Drawing;
using System.Windows.Forms;
using ResourceDealer.Properties;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// An information notice that closes itself after a while, or earlier when the user clicks
    /// OK. It does not block the caller.
    /// </summary>
    public static class AutoCloseMessageBox
    {
        public static void ShowInfo(string text, int timeout = 2500)
        {
            var form = new Form
            {
                Text = Resources.InfoCaption,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                TopMost = true,
                ShowInTaskbar = false,
                MinimizeBox = false,
                MaximizeBox = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(20)
            };

            // The verbatim @"\r" is a literal backslash followed by r, and each such pair becomes
            // a real line break; a null text shows as empty.
            var label = new Label
            {
                Text = (text ?? string.Empty).Replace(@"\r", System.Environment.NewLine),
                AutoSize = true,
                MaximumSize = new Size(500, 0),
                Location = new Point(20, 20)
            };
            var ok = new Button { Text = Resources.OK, DialogResult = DialogResult.OK };
            // A button's DialogResult closes only a form shown with ShowDialog, so this modeless
            // form needs the explicit Close.
            ok.Click += (sender, e) => form.Close();
            form.Controls.Add(label);
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            // Set on Load, once the label has auto-sized, so OK sits right-aligned under the label
            // with a 12-pixel gap.
            form.Load += (sender, e) => ok.Location = new Point(label.Right - ok.Width, label.Bottom + 12);

            // Timer.Interval must be at least 1, so a timeout of zero or less closes the notice on
            // the first tick.
            var timer = new Timer { Interval = timeout > 0 ? timeout : 1 };
            timer.Tick += (sender, e) => form.Close();
            form.FormClosed += (sender, e) =>
            {
                timer.Dispose();
                form.Dispose();
            };

            form.Show();
            timer.Start();
        }
    }
}
