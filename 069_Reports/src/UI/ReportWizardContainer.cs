/*
 * An empty DevExpress form of fixed client size 796 by 539 with font-based scaling; it only sets
 * up layout and disposes its component container.
 */
using DevExpress.XtraEditors;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Reports.UI
{
    public class ReportWizardContainer : XtraForm
    {
        private IContainer components = null;

        public ReportWizardContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The component container is disposed only on explicit disposal, never from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(796, 539);
            this.Name = "ReportWizardContainer";
            this.Text = "ReportWizardContainer";
            this.ResumeLayout(false);
        }
    }
}
