/*
 * Adapts the DevExpress text editor to IBasicControl, mapping the interface's visibility and value
 * calls onto Visible and EditValue.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Manager.Controls.Editor
{
    public class CTextEdit : TextEdit, IBasicControl
    {
        public CTextEdit()
        {
            // Each instance starts with typing capped at 100 characters; a caller can still change
            // Properties.MaxLength afterwards.
            this.Properties.MaxLength = 100;
        }

        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        public void SetAttributeVisible(string attributeName, bool visible)
        {

        }


        public void SetValue(object editvalue)
        {
            this.EditValue = editvalue;
        }
    }
}
