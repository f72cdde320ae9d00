/*
 * Shows a caption, a description and a 0 to 100 progress bar in a small, centred DevExpress wait
 * form. Captions and descriptions set through the base are copied onto the ProgressPanel, and
 * ProcessCommand clamps its argument before it moves the bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;

namespace IndependentControls
{
    /// <summary>
    /// Wait form with a progress bar, shown by SplashScreenManager while reports and PDFs are
    /// made; WaitFormCommand moves the bar or writes the percentage into the description.
    /// </summary>
    public class WaitProgressForm : WaitForm
    {
        private ProgressPanel progressPanel;
        private ProgressBarControl progressBar;

        public WaitProgressForm()
        {
            InitializeComponent();
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            progressPanel.Caption = caption;
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            progressPanel.Description = description;
        }

        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
            if (!(cmd is WaitFormCommand command))
            {
                return;
            }
            // Every WaitFormCommand, ChangeDescriptionWName included, is read as a percentage: 150
            // becomes 100 and -5 becomes 0, and a null arg converts to 0.
            var percent = Math.Max(0, Math.Min(100, Convert.ToInt32(arg)));
            if (command == WaitFormCommand.ChangeDescriptionWName)
            {
                SetDescription(percent + " %");
            }
            progressBar.Position = percent;
        }

        private void InitializeComponent()
        {
            this.progressPanel = new ProgressPanel();
            this.progressBar = new ProgressBarControl();
            this.SuspendLayout();
            this.progressPanel.Dock = DockStyle.Top;
            this.progressPanel.Height = 66;
            this.progressPanel.Name = "progressPanel";
            this.progressBar.Dock = DockStyle.Bottom;
            this.progressBar.Height = 18;
            this.progressBar.Name = "progressBar";
            this.progressBar.Properties.Minimum = 0;
            this.progressBar.Properties.Maximum = 100;
            this.ClientSize = new Size(260, 90);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressPanel);
            this.Name = "WaitProgressForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
