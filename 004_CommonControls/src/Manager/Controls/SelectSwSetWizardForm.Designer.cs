namespace Manager.Controls
{
    partial class SelectSwSetWizardForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSwSetWizardForm));
            this.selectSwSetControl1 = new SelectSwSetControl();
            this.SuspendLayout();
            // 
            // selectSwSetControl1
            // 
            this.selectSwSetControl1.AllowNext = true;
            resources.ApplyResources(this.selectSwSetControl1, "selectSwSetControl1");
            this.selectSwSetControl1.FeatureSetList = null;
            this.selectSwSetControl1.Instrument = null;
            this.selectSwSetControl1.Name = "selectSwSetControl1";
            // 
            // SelectSwSetWizardForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.selectSwSetControl1);
            this.IconOptions.ShowIcon = false;
            this.Name = "SelectSwSetWizardForm";
            this.Load += new System.EventHandler(this.SelectSwSetForm_Load);
            this.Controls.SetChildIndex(this.selectSwSetControl1, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private SelectSwSetControl selectSwSetControl1;
    }
}
