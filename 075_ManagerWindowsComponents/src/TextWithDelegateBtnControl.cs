/*
 * A prompt control whose button runs the given action on each click; Commit always accepts, and
 * PromptOutput stays at its default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Manager.WindowsComponents
{
    /// <summary>
    /// A text with a button that runs the given action; committing always succeeds.
    /// </summary>
    public class TextWithDelegateBtnControl : UserControl, IPromptControl
    {
        public TextWithDelegateBtnControl(string text, string buttonText, Action method)
        {
            // Literal backslash-r pairs become line breaks, and a null text shows as empty.
            var label = new Label { Text = (text ?? string.Empty).Replace(@"\r", Environment.NewLine), Location = new Point(0, 0), Size = new Size(380, 70) };
            var button = new Button { Text = buttonText, AutoSize = true, Location = new Point(0, 80) };
            // A null action makes the button do nothing.
            button.Click += (sender, e) => method?.Invoke();
            Controls.Add(label);
            Controls.Add(button);
            Size = new Size(380, 110);
        }

        public PromptOutput PromptOutput { get; } = new PromptOutput();

        public bool Commit()
        {
            return true;
        }
    }
}
