/*
 * Shows a prompt control in a fixed-size dialog with one button below it; pressing the button
 * closes the dialog with OK only when the control's Commit returns true.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// Hosts a prompt control above one button. The button commits the control and closes the
    /// form when the control accepts.
    /// </summary>
    public class PromptControlForm : Form
    {
        public PromptControlForm(IPromptControl promptControl, string caption, string buttonText)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            // The prompt control must also be a Control, or this cast throws.
            Control control = (Control)promptControl;
            control.Location = new Point(10, 10);
            var button = new Button { Text = buttonText, AutoSize = true };
            // Right-aligns the button with the control and places it 10 px below.
            button.Location = new Point(control.Right - button.Width, control.Bottom + 10);
            button.Click += (sender, e) =>
            {
                // A false result keeps the dialog open.
                if (promptControl.Commit())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };

            Controls.Add(control);
            Controls.Add(button);
            // Adds a 10 px margin on the right and bottom, matching the control's 10 px top-left
            // offset.
            ClientSize = new Size(control.Right + 10, button.Bottom + 10);
        }
    }
}
