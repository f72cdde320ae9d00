namespace Manager.Communication
{
    partial class BaudrateSelection
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblBaudRate;
        private DevExpress.XtraEditors.LookUpEdit baudRateList;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaudrateSelection));
            this.lblBaudRate = new DevExpress.XtraEditors.LabelControl();
            this.baudRateList = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.baudRateList.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBaudRate
            // 
            this.lblBaudRate.Appearance.Options.UseTextOptions = true;
            this.lblBaudRate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.lblBaudRate, "lblBaudRate");
            this.lblBaudRate.Name = "lblBaudRate";
            // 
            // baudRateList
            // 
            resources.ApplyResources(this.baudRateList, "baudRateList");
            this.baudRateList.Name = "baudRateList";
            this.baudRateList.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this.baudRateList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("baudRateList.Properties.Buttons"))))});
            this.baudRateList.Properties.NullText = resources.GetString("baudRateList.Properties.NullText");
            this.baudRateList.Properties.ShowHeader = false;
            this.baudRateList.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.baudRateList_QueryPopUp);
            this.baudRateList.EditValueChanged += new System.EventHandler(this.baudRateList_EditValueChanged);
            this.baudRateList.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.baudRateList_CustomDisplayText);
            this.baudRateList.Leave += new System.EventHandler(this.baudRateList_Leave);
            // 
            // BaudrateSelection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.baudRateList);
            this.Controls.Add(this.lblBaudRate);
            this.Name = "BaudrateSelection";
            this.Load += new System.EventHandler(this.ComPortSelection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.baudRateList.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
