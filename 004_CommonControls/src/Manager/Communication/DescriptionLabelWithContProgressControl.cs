using System.Drawing;
using DevExpress.XtraEditors;
using Manager.Main.Communication;

namespace Manager.Communication
{
    /// <summary>
    /// A step description with a running marquee for work whose length is unknown.
    /// </summary>
    public class DescriptionLabelWithContProgressControl : DescriptionLabelControl
    {
        private readonly MarqueeProgressBarControl progressBar = new MarqueeProgressBarControl();

        public DescriptionLabelWithContProgressControl(IStep step)
            : base(step)
        {
            progressBar.Location = new Point(3, 28);
            progressBar.Size = new Size(374, 18);
            Controls.Add(progressBar);
        }

        public override void StopControlAnimation()
        {
            progressBar.Properties.Stopped = true;
        }
    }
}
