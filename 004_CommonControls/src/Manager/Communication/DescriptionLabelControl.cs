/*
 * Shows a step's description in a label. The constructor lays the label out and fills it at once.
 * FillStepData re-reads the description, and UpdateCounter swaps in the progress name when one is
 * given. Derived panels set WaitForUser and override these virtual methods.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using Manager.Main.Communication;

namespace Manager.Communication
{
    /// <summary>
    /// Shows a step's description; FillStepData refreshes it with the step's current state.
    /// </summary>
    public class DescriptionLabelControl : XtraUserControl, IStepControl
    {
        protected readonly IStep step;
        protected readonly LabelControl descriptionLabel = new LabelControl();

        public DescriptionLabelControl(IStep step)
        {
            this.step = step;
            Size = new Size(380, 60);
            descriptionLabel.Location = new Point(3, 3);
            descriptionLabel.AutoSizeMode = LabelAutoSizeMode.None;
            descriptionLabel.Size = new Size(374, 20);
            Controls.Add(descriptionLabel);
            FillStepData();
        }

        public bool WaitForUser { get; protected set; }

        public virtual void FillStepData()
        {
            // A null step or description leaves the label empty.
            descriptionLabel.Text = step?.Description ?? string.Empty;
        }

        public virtual void UpdateCounter(long number, long total, string progressName)
        {
            // A null or empty name keeps the text already shown.
            if (!string.IsNullOrEmpty(progressName))
                descriptionLabel.Text = progressName;
        }

        public virtual void StopControlAnimation()
        {
        }
    }
}
