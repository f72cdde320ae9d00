using System.Drawing;
using System.Windows.Forms;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// A caption with three answer buttons; ButtonPressed is the index of the button (0, 1 or 2)
    /// and the dialog returns Cancel when it is closed without one.
    /// </summary>
    public class TripleButtonDialog : Form
    {
        public TripleButtonDialog(string caption, string firstButtonText, string secondButtonText, string thirdButtonText)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 130);

            var texts = new[] { firstButtonText, secondButtonText, thirdButtonText };
            for (int i = 0; i < texts.Length; i++)
            {
                int index = i;
                var button = new Button { Text = texts[i], Location = new Point(15, 10 + 38 * i), Size = new Size(390, 30) };
                button.Click += (sender, e) => Close(index);
                Controls.Add(button);
            }
        }

        public int ButtonPressed { get; private set; } = -1;

        private void Close(int button)
        {
            ButtonPressed = button;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
