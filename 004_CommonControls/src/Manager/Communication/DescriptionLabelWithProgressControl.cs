/*
 * Adds a bar under the inherited label, at the same width. UpdateCounter drives it: the base sets
 * the text, then total and number become the bar's maximum and position.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using Manager.Main.Communication;

namespace Manager.Communication
{
    /// <summary>
    /// A step description with a bar that shows the counter out of the total.
    /// </summary>
    public class DescriptionLabelWithProgressControl : DescriptionLabelControl
    {
        private readonly ProgressBarControl progressBar = new ProgressBarControl();

        public DescriptionLabelWithProgressControl(IStep step)
            : base(step)
        {
            progressBar.Location = new Point(3, 28);
            progressBar.Size = new Size(374, 18);
            Controls.Add(progressBar);
        }

        public override void UpdateCounter(long number, long total, string progressName)
        {
            base.UpdateCounter(number, total, progressName);
            // Maximum is set before Position, so total 10 and number 4 shows the bar four tenths
            // full.
            progressBar.Properties.Maximum = (int)total;
            progressBar.Position = (int)number;
        }
    }
}
