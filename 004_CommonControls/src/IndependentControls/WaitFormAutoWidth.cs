using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using WaitForm = DevExpress.XtraWaitForm.WaitForm;

namespace IndependentControls
{
    /// <summary>
    /// The wait form shown by SplashScreenManager.ShowForm(typeof(WaitFormAutoWidth)). It grows to
    /// fit its caption and description, so long texts are not cut.
    /// </summary>
    public class WaitFormAutoWidth : WaitForm
    {
        private const int MinimumFormWidth = 246;
        private const int TextMargin = 80;

        private readonly ProgressPanel progressPanel;

        public WaitFormAutoWidth()
        {
            progressPanel = new ProgressPanel
            {
                Dock = DockStyle.Fill,
                ShowCaption = true,
                ShowDescription = true
            };
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(MinimumFormWidth, 66);
            StartPosition = FormStartPosition.Manual;
            Controls.Add(progressPanel);
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            progressPanel.Caption = caption;
            FitWidth();
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            progressPanel.Description = description;
            FitWidth();
        }

        /// <summary>
        /// Widens the form to the longer of the two texts; it never shrinks below its start width.
        /// </summary>
        private void FitWidth()
        {
            int captionWidth = TextRenderer.MeasureText(progressPanel.Caption ?? string.Empty, progressPanel.AppearanceCaption.Font ?? Font).Width;
            int descriptionWidth = TextRenderer.MeasureText(progressPanel.Description ?? string.Empty, progressPanel.AppearanceDescription.Font ?? Font).Width;
            ClientSize = new Size(Math.Max(MinimumFormWidth, Math.Max(captionWidth, descriptionWidth) + TextMargin), ClientSize.Height);
        }
    }
}
