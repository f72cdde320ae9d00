using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Manager.Controls
{
    public static class TextEditExtensions
    {
        /// <summary>
        /// Text of several lines pasted into the one-line editor keeps all its lines, joined by
        /// spaces, instead of ending at the first line break.
        /// </summary>
        public static void EnableJoinedTextLinesPaste(this TextEdit textEdit)
        {
            textEdit.KeyDown -= TextEdit_KeyDown;
            textEdit.KeyDown += TextEdit_KeyDown;
        }

        private static void TextEdit_KeyDown(object sender, KeyEventArgs e)
        {
            var isPaste = (e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert);
            if (!isPaste || !Clipboard.ContainsText())
                return;

            var text = Clipboard.GetText();
            if (text.IndexOfAny(new[] { '\r', '\n' }) < 0)
                return;

            var lines = text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).Select(l => l.Trim()).Where(l => l.Length > 0);
            ((TextEdit)sender).SelectedText = string.Join(" ", lines);
            e.Handled = true;
            e.SuppressKeyPress = true;
        }
    }
}
