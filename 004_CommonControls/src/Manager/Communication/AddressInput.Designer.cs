namespace Manager.Communication
{
    partial class AddressInput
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressInput));
            this.IpAddressLabel = new System.Windows.Forms.Label();
            this.PortLabel = new System.Windows.Forms.Label();
            this.portInput = new DevExpress.XtraEditors.TextEdit();
            this.ipAddressInput = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.portInput.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipAddressInput.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // IpAddressLabel
            // 
            resources.ApplyResources(this.IpAddressLabel, "IpAddressLabel");
            this.IpAddressLabel.Name = "IpAddressLabel";
            // 
            // PortLabel
            // 
            resources.ApplyResources(this.PortLabel, "PortLabel");
            this.PortLabel.Name = "PortLabel";
            // 
            // portInput
            // 
            resources.ApplyResources(this.portInput, "portInput");
            this.portInput.Name = "portInput";
            this.portInput.EditValueChanged += new System.EventHandler(this.portInput_EditValueChanged);
            this.portInput.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.portInput_EditValueChanging);
            this.portInput.Leave += new System.EventHandler(this.portInput_Leave);
            // 
            // ipAddressInput
            // 
            resources.ApplyResources(this.ipAddressInput, "ipAddressInput");
            this.ipAddressInput.Name = "ipAddressInput";
            this.ipAddressInput.EditValueChanged += new System.EventHandler(this.ipAddressInput_EditValueChanged);
            this.ipAddressInput.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ipAddressInput_EditValueChanging);
            this.ipAddressInput.Leave += new System.EventHandler(this.ipAddressInput_Leave);
            // 
            // AddressInput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PortLabel);
            this.Controls.Add(this.IpAddressLabel);
            this.Controls.Add(this.portInput);
            this.Controls.Add(this.ipAddressInput);
            this.Name = "AddressInput";
            this.Load += new System.EventHandler(this.AddressInput_Load);
            ((System.ComponentModel.ISupportInitialize)(this.portInput.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipAddressInput.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.TextEdit ipAddressInput;
        private DevExpress.XtraEditors.TextEdit portInput;
        private System.Windows.Forms.Label IpAddressLabel;
        private System.Windows.Forms.Label PortLabel;
    }
}
