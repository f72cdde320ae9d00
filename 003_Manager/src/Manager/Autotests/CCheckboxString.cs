using System.Drawing;
using DevExpress.XtraEditors;

namespace Manager.Autotests
{
    /// <summary>
    /// A text command parameter with an "editable" box: when checked, the text may be changed on
    /// the instrument when the autotest runs (the parameter's OnTheFly).
    /// </summary>
    public class CCheckboxString : XtraUserControl
    {
        private readonly TextEdit valueEdit = new TextEdit();
        private readonly CheckEdit editableCheck = new CheckEdit();

        public CCheckboxString(string value, string editableCaption, string editableDescription, bool? onTheFly)
        {
            Size = new Size(300, 24);
            valueEdit.Location = new Point(0, 2);
            valueEdit.Size = new Size(150, 20);
            valueEdit.Text = value;
            editableCheck.Location = new Point(160, 2);
            editableCheck.Size = new Size(140, 20);
            editableCheck.Text = editableCaption;
            editableCheck.ToolTip = editableDescription;
            editableCheck.Checked = onTheFly == true;
            Controls.Add(valueEdit);
            Controls.Add(editableCheck);
        }

        public string GetValue() => valueEdit.Text;

        public bool? GetOnTheFlyValue() => editableCheck.Checked;
    }
}
