namespace Manager.Communication
{
    partial class CommunicationDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationDialog));
            this.closeButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.buttonPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.pnlStepControl = new DevExpress.XtraEditors.PanelControl();
            this.serialTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.serialBasicTab = new DevExpress.XtraTab.XtraTabPage();
            this.serialAdvancedTab = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl = new DevExpress.XtraEditors.PanelControl();
            this.lblComunication = new DevExpress.XtraEditors.LabelControl();
            this.connectionTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabSerial = new DevExpress.XtraTab.XtraTabPage();
            this.tabEthernet = new DevExpress.XtraTab.XtraTabPage();
            this.tabAdvanced = new DevExpress.XtraTab.XtraTabPage();
            this.labelPanelControl = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanelControl)).BeginInit();
            this.buttonPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStepControl)).BeginInit();
            this.pnlStepControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serialTabControl)).BeginInit();
            this.serialTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectionTabControl)).BeginInit();
            this.connectionTabControl.SuspendLayout();
            this.tabSerial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPanelControl)).BeginInit();
            this.labelPanelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // startButton
            // 
            resources.ApplyResources(this.startButton, "startButton");
            this.startButton.Name = "startButton";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // buttonPanelControl
            // 
            this.buttonPanelControl.Controls.Add(this.startButton);
            this.buttonPanelControl.Controls.Add(this.closeButton);
            resources.ApplyResources(this.buttonPanelControl, "buttonPanelControl");
            this.buttonPanelControl.Name = "buttonPanelControl";
            // 
            // pnlStepControl
            // 
            resources.ApplyResources(this.pnlStepControl, "pnlStepControl");
            this.pnlStepControl.Controls.Add(this.serialTabControl);
            this.pnlStepControl.Name = "pnlStepControl";
            // 
            // serialTabControl
            // 
            this.serialTabControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.serialTabControl.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.serialTabControl, "serialTabControl");
            this.serialTabControl.Name = "serialTabControl";
            this.serialTabControl.SelectedTabPage = this.serialBasicTab;
            this.serialTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.serialBasicTab,
            this.serialAdvancedTab});
            this.serialTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.serialTabControl_SelectedPageChanged);
            this.serialTabControl.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.tabControl_SelectedPageChanging);
            // 
            // serialBasicTab
            // 
            this.serialBasicTab.Name = "serialBasicTab";
            this.serialBasicTab.ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.serialBasicTab, "serialBasicTab");
            // 
            // serialAdvancedTab
            // 
            this.serialAdvancedTab.Name = "serialAdvancedTab";
            this.serialAdvancedTab.ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.serialAdvancedTab, "serialAdvancedTab");
            // 
            // panelControl
            // 
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // lblComunication
            // 
            this.lblComunication.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblComunication.Appearance.Font")));
            this.lblComunication.Appearance.Options.UseFont = true;
            this.lblComunication.AutoEllipsis = true;
            resources.ApplyResources(this.lblComunication, "lblComunication");
            this.lblComunication.Name = "lblComunication";
            // 
            // connectionTabControl
            // 
            this.connectionTabControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.connectionTabControl.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.connectionTabControl, "connectionTabControl");
            this.connectionTabControl.Name = "connectionTabControl";
            this.connectionTabControl.SelectedTabPage = this.tabSerial;
            this.connectionTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabSerial,
            this.tabEthernet,
            this.tabAdvanced});
            this.connectionTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.connectionTabControl_SelectedPageChanged);
            this.connectionTabControl.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.tabControl_SelectedPageChanging);
            // 
            // tabSerial
            // 
            this.tabSerial.Controls.Add(this.pnlStepControl);
            this.tabSerial.Name = "tabSerial";
            this.tabSerial.ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.tabSerial, "tabSerial");
            // 
            // tabEthernet
            // 
            this.tabEthernet.Name = "tabEthernet";
            this.tabEthernet.ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.tabEthernet, "tabEthernet");
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.PageVisible = false;
            this.tabAdvanced.ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.tabAdvanced, "tabAdvanced");
            // 
            // labelPanelControl
            // 
            this.labelPanelControl.Controls.Add(this.lblComunication);
            resources.ApplyResources(this.labelPanelControl, "labelPanelControl");
            this.labelPanelControl.Name = "labelPanelControl";
            // 
            // CommunicationDialog
            // 
            this.AcceptButton = this.startButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ControlBox = false;
            this.Controls.Add(this.connectionTabControl);
            this.Controls.Add(this.buttonPanelControl);
            this.Controls.Add(this.labelPanelControl);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommunicationDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CommunicationDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanelControl)).EndInit();
            this.buttonPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlStepControl)).EndInit();
            this.pnlStepControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serialTabControl)).EndInit();
            this.serialTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connectionTabControl)).EndInit();
            this.connectionTabControl.ResumeLayout(false);
            this.tabSerial.ResumeLayout(false);
            this.tabSerial.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPanelControl)).EndInit();
            this.labelPanelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.Button closeButton;
        protected System.Windows.Forms.Button startButton;
        private DevExpress.XtraEditors.PanelControl buttonPanelControl;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraEditors.PanelControl pnlStepControl;
        private DevExpress.XtraEditors.LabelControl lblComunication;
        private DevExpress.XtraTab.XtraTabControl connectionTabControl;
        private DevExpress.XtraTab.XtraTabPage tabSerial;
        private DevExpress.XtraTab.XtraTabPage tabAdvanced;
        private DevExpress.XtraTab.XtraTabPage tabEthernet;
        private DevExpress.XtraEditors.PanelControl labelPanelControl;
        private DevExpress.XtraEditors.PanelControl panelControl;
        private DevExpress.XtraTab.XtraTabControl serialTabControl;
        private DevExpress.XtraTab.XtraTabPage serialBasicTab;
        private DevExpress.XtraTab.XtraTabPage serialAdvancedTab;
    }
}
