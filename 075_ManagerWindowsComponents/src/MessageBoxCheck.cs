/*
 * Builds a fixed dialog with an icon, a message, a "Do not show again" check box, OK and Cancel;
 * the buttons' DialogResult values end a ShowDialog call, and callers read GetCheckStatus
 * afterwards. The Cancel button is always created and is only shown or hidden.
 */
using System.Drawing;
using System.Windows.Forms;
using ResourceDealer.Properties;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// A message box with a "Do not show again" check box; OK and, when wanted, Cancel.
    /// </summary>
    public class MessageBoxCheck : Form
    {
        private readonly CheckBox checkBox;
        private readonly Button cancelButton;

        public MessageBoxCheck(string message, string caption, MessageBoxIcon icon, bool showCancelButton)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 150);

            // GetIcon gives null for None, so the picture box then stays empty.
            var iconBox = new PictureBox { Location = new Point(15, 15), Size = new Size(32, 32), Image = GetIcon(icon)?.ToBitmap() };
            var label = new Label { Text = message, Location = new Point(60, 15), Size = new Size(345, 70) };
            checkBox = new CheckBox { Text = "Do not show again", Location = new Point(60, 90), AutoSize = true };
            var okButton = new Button { Text = Resources.OK, DialogResult = DialogResult.OK, Location = new Point(240, 115) };
            cancelButton = new Button { Text = Resources.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(330, 115) };

            Controls.AddRange(new Control[] { iconBox, label, checkBox, okButton, cancelButton });
            // Enter presses OK and Escape presses the Cancel button.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ShowCancelButton(showCancelButton);
        }

        /// <summary>
        /// Only toggles visibility, so it can be called after construction to change the choice
        /// made there.
        /// </summary>
        public void ShowCancelButton(bool show)
        {
            cancelButton.Visible = show;
        }

        public bool GetCheckStatus()
        {
            return checkBox.Checked;
        }

        /// <summary>
        /// Several MessageBoxIcon names share a value (Stop and Hand equal Error, Exclamation
        /// equals Warning, Asterisk equals Information), so those show the same system icons; None
        /// and any other value give null.
        /// </summary>
        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Information:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }
    }
}
