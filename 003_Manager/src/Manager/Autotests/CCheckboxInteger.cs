using System.Drawing;
using DevExpress.XtraEditors;

namespace Manager.Autotests
{
    /// <summary>
    /// A whole-number command parameter with an "editable" box: when checked, the value may be
    /// changed on the instrument when the autotest runs (the parameter's OnTheFly).
    /// </summary>
    public class CCheckboxInteger : XtraUserControl
    {
        private readonly SpinEdit valueEdit = new SpinEdit();
        private readonly CheckEdit editableCheck = new CheckEdit();

        public CCheckboxInteger(int value, string editableCaption, string editableDescription, bool? onTheFly)
        {
            Size = new Size(240, 24);
            valueEdit.Location = new Point(0, 2);
            valueEdit.Size = new Size(90, 20);
            valueEdit.Properties.IsFloatValue = false;
            valueEdit.EditValue = value;
            editableCheck.Location = new Point(100, 2);
            editableCheck.Size = new Size(140, 20);
            editableCheck.Text = editableCaption;
            editableCheck.ToolTip = editableDescription;
            editableCheck.Checked = onTheFly == true;
            Controls.Add(valueEdit);
            Controls.Add(editableCheck);
        }

        public string GetValue() => System.Convert.ToInt32(valueEdit.EditValue ?? 0).ToString();

        public bool? GetOnTheFlyValue() => editableCheck.Checked;
    }
}
