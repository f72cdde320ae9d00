using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace IndependentControls
{
    /// <summary>
    /// Wait form without progress whose width follows its caption and description, so long texts
    /// are not cut.
    /// </summary>
    public class WaitFormAutoWidth : WaitForm
    {
        private ProgressPanel progressPanel;

        public WaitFormAutoWidth()
        {
            InitializeComponent();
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

        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
        }

        private void FitWidth()
        {
            var text = Math.Max(TextRenderer.MeasureText(progressPanel.Caption ?? string.Empty, Font).Width,
                TextRenderer.MeasureText(progressPanel.Description ?? string.Empty, Font).Width);
            // Room for the animated image left of the texts.
            Width = Math.Max(246, text + 90);
        }

        private void InitializeComponent()
        {
            this.progressPanel = new ProgressPanel();
            this.SuspendLayout();
            this.progressPanel.Dock = DockStyle.Fill;
            this.progressPanel.Name = "progressPanel";
            this.ClientSize = new Size(246, 73);
            this.Controls.Add(this.progressPanel);
            this.Name = "WaitFormAutoWidth";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
