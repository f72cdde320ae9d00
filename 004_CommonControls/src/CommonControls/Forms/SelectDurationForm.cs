/*
 * Builds a small fixed dialog in code that asks for a whole number of months between 1 and 1200
 * and returns it through SelectedMonths. OK and Cancel close it through their DialogResult, and
 * Enter and Esc press them as AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ResourceDealer.Properties;

namespace CommonControls.Forms
{
    /// <summary>
    /// Asks for a retest period in months (at least one), preset to the given value.
    /// </summary>
    public class SelectDurationForm : XtraForm
    {
        private readonly LabelControl lblDuration;
        private readonly SpinEdit spinMonths;
        private readonly SimpleButton btnOK;
        private readonly SimpleButton btnCancel;

        public SelectDurationForm(int months)
        {
            lblDuration = new LabelControl { Location = new Point(12, 15), Text = Resources.RetestPeriod };
            spinMonths = new SpinEdit { Location = new Point(150, 12), Size = new Size(80, 20) };
            // Allows whole numbers only, so SelectedMonths converts the value without losing a
            // fraction.
            spinMonths.Properties.IsFloatValue = false;
            spinMonths.Properties.MinValue = 1;
            spinMonths.Properties.MaxValue = 1200;
            // Lifts a preset below the minimum into range, so 0 or -3 becomes 1.
            spinMonths.Value = Math.Max(1, months);
            btnOK = new SimpleButton { Location = new Point(74, 48), Size = new Size(75, 23), Text = Resources.OK, DialogResult = DialogResult.OK };
            btnCancel = new SimpleButton { Location = new Point(155, 48), Size = new Size(75, 23), Text = Resources.Cancel, DialogResult = DialogResult.Cancel };

            ClientSize = new Size(244, 83);
            Controls.Add(lblDuration);
            Controls.Add(spinMonths);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            // Both buttons carry a DialogResult, so neither needs a click handler to close the
            // dialog.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectDurationForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = Resources.Duration;
        }

        /// <summary>
        /// The chosen period in whole months.
        /// </summary>
        public int SelectedMonths => Convert.ToInt32(spinMonths.Value);
    }
}
