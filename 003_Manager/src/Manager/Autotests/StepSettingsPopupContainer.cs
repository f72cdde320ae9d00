/*
 * Shows a spin editor with a step's run count and writes a changed count back when the drop-down
 * closes. SetData must be called first to bind the step; the CloseUp handler then works on that
 * step.
 */
using System;
using System.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Manager.Database.Autotests;

namespace Manager.Autotests
{
    /// <summary>
    /// The settings drop-down of a general step: how many times the step runs. The value is
    /// written to the step and its XML when the drop-down closes.
    /// </summary>
    public class StepSettingsPopupContainer : PopupControlContainer
    {
        private readonly SpinEdit stepCountEdit = new SpinEdit();
        private IATStep step;

        public StepSettingsPopupContainer()
        {
            Size = new Size(160, 32);
            var label = new LabelControl { Text = ResourceDealer.Properties.Resources.StepCount, Location = new Point(6, 8) };
            stepCountEdit.Location = new Point(70, 5);
            stepCountEdit.Size = new Size(80, 20);
            Controls.Add(label);
            Controls.Add(stepCountEdit);
            CloseUp += StepSettingsPopupContainer_CloseUp;
        }

        public void SetData(object step)
        {
            // Anything that isn't an IATStep leaves step null, so the editor shows 1 and closing
            // writes nothing.
            this.step = step as IATStep;
            stepCountEdit.EditValue = this.step?.StepSettings.StepCount ?? 1;
        }

        private void StepSettingsPopupContainer_CloseUp(object sender, EventArgs e)
        {
            if (step == null)
                return;
            int count;
            // A value that isn't a whole number, is zero or less, or equals the current count is
            // ignored; for example, 3 on a step already at 3 writes nothing.
            if (int.TryParse(Convert.ToString(stepCountEdit.EditValue), out count) && count > 0 && count != step.StepSettings.StepCount)
            {
                step.StepSettings.StepCount = count;
                // The count is set on the step first, so the XML commit carries the new value.
                step.CommitStepSettingsToXml();
            }
        }
    }
}
