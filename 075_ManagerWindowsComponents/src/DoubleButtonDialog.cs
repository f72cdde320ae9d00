/*
 * Builds a fixed dialog with a text and two buttons; a click stores which button in ButtonPressed
 * and closes with DialogResult.OK, so callers read ButtonPressed after ShowDialog returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// A text with two answer buttons; ButtonPressed stays Cancel when the dialog is closed.
    /// </summary>
    public class DoubleButtonDialog : Form
    {
        public DoubleButtonDialog(string dialogText, string firstButtonText, string secondButtonText)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 140);

            var label = new Label { Text = dialogText, Location = new Point(15, 15), Size = new Size(390, 70) };
            var first = new Button { Text = firstButtonText, AutoSize = true, Location = new Point(15, 100) };
            var second = new Button { Text = secondButtonText, AutoSize = true, Location = new Point(220, 100) };
            first.Click += (sender, e) => Close(Prompt.Button.First);
            second.Click += (sender, e) => Close(Prompt.Button.Second);
            Controls.AddRange(new Control[] { label, first, second });
        }

        /// <summary>
        /// Stays Cancel when the dialog is closed through the title bar, which also leaves
        /// DialogResult as Cancel.
        /// </summary>
        public Prompt.Button ButtonPressed { get; private set; } = Prompt.Button.Cancel;

        /// <summary>
        /// This overload records the answer before the parameterless Form.Close() ends the dialog.
        /// </summary>
        private void Close(Prompt.Button button)
        {
            ButtonPressed = button;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
