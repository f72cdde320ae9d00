namespace CommonControls.Wizards {
    partial class FirstUseWizard {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirstUseWizard));
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.wizardPageInstrumentInfo = new DevExpress.XtraWizard.WizardPage();
            this.lblConnectedWith = new DevExpress.XtraEditors.LabelControl();
            this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.btnConnect = new DevExpress.XtraEditors.SimpleButton();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.wizardPageUpgrade = new DevExpress.XtraWizard.WizardPage();
            this.marqueeProgressBarControl2 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.hyperLinkEditViewReleaseNotes = new DevExpress.XtraEditors.HyperLinkEdit();
            this.hyperLinkEditUpdateAction = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelControlUpdateStatus = new DevExpress.XtraEditors.LabelControl();
            this.btnUpgradeFW = new DevExpress.XtraEditors.SimpleButton();
            this.wizardPageWorkscopeManually = new DevExpress.XtraWizard.WizardPage();
            this.treeListScopes1 = new Manager.Controls.TreeListScopes();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.wizardPageInstrumentInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
            this.wizardPageUpgrade.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditViewReleaseNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditUpdateAction.Properties)).BeginInit();
            this.wizardPageWorkscopeManually.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl.Controls.Add(this.wizardPageInstrumentInfo);
            this.wizardControl.Controls.Add(this.completionWizardPage1);
            this.wizardControl.Controls.Add(this.wizardPageUpgrade);
            this.wizardControl.Controls.Add(this.wizardPageWorkscopeManually);
            resources.ApplyResources(this.wizardControl, "wizardControl");
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.wizardPageInstrumentInfo,
            this.wizardPageWorkscopeManually,
            this.wizardPageUpgrade,
            this.completionWizardPage1});
            this.wizardControl.UseAcceptButton = false;
            this.wizardControl.UseCancelButton = false;
            this.wizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl_SelectedPageChanging);
            this.wizardControl.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.WizardControl_NextClick);
            this.wizardControl.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.wizardControl_CustomizeCommandButtons);
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.AllowCancel = false;
            this.welcomeWizardPage1.AllowFinish = false;
            resources.ApplyResources(this.welcomeWizardPage1, "welcomeWizardPage1");
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            // 
            // wizardPageInstrumentInfo
            // 
            this.wizardPageInstrumentInfo.AllowCancel = false;
            this.wizardPageInstrumentInfo.AllowFinish = false;
            this.wizardPageInstrumentInfo.Controls.Add(this.lblConnectedWith);
            this.wizardPageInstrumentInfo.Controls.Add(this.marqueeProgressBarControl1);
            this.wizardPageInstrumentInfo.Controls.Add(this.btnConnect);
            resources.ApplyResources(this.wizardPageInstrumentInfo, "wizardPageInstrumentInfo");
            this.wizardPageInstrumentInfo.Name = "wizardPageInstrumentInfo";
            // 
            // lblConnectedWith
            // 
            resources.ApplyResources(this.lblConnectedWith, "lblConnectedWith");
            this.lblConnectedWith.Name = "lblConnectedWith";
            // 
            // marqueeProgressBarControl1
            // 
            resources.ApplyResources(this.marqueeProgressBarControl1, "marqueeProgressBarControl1");
            this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
            // 
            // btnConnect
            // 
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Click += new System.EventHandler(this.BtnConnect_Click);
            // 
            // completionWizardPage1
            // 
            resources.ApplyResources(this.completionWizardPage1, "completionWizardPage1");
            this.completionWizardPage1.Name = "completionWizardPage1";
            // 
            // wizardPageUpgrade
            // 
            this.wizardPageUpgrade.AllowCancel = false;
            this.wizardPageUpgrade.Controls.Add(this.marqueeProgressBarControl2);
            this.wizardPageUpgrade.Controls.Add(this.hyperLinkEditViewReleaseNotes);
            this.wizardPageUpgrade.Controls.Add(this.hyperLinkEditUpdateAction);
            this.wizardPageUpgrade.Controls.Add(this.labelControlUpdateStatus);
            this.wizardPageUpgrade.Controls.Add(this.btnUpgradeFW);
            resources.ApplyResources(this.wizardPageUpgrade, "wizardPageUpgrade");
            this.wizardPageUpgrade.Name = "wizardPageUpgrade";
            // 
            // marqueeProgressBarControl2
            // 
            resources.ApplyResources(this.marqueeProgressBarControl2, "marqueeProgressBarControl2");
            this.marqueeProgressBarControl2.Name = "marqueeProgressBarControl2";
            // 
            // hyperLinkEditViewReleaseNotes
            // 
            resources.ApplyResources(this.hyperLinkEditViewReleaseNotes, "hyperLinkEditViewReleaseNotes");
            this.hyperLinkEditViewReleaseNotes.Name = "hyperLinkEditViewReleaseNotes";
            this.hyperLinkEditViewReleaseNotes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hyperLinkEditViewReleaseNotes.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEditViewReleaseNotes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // hyperLinkEditUpdateAction
            // 
            resources.ApplyResources(this.hyperLinkEditUpdateAction, "hyperLinkEditUpdateAction");
            this.hyperLinkEditUpdateAction.Name = "hyperLinkEditUpdateAction";
            this.hyperLinkEditUpdateAction.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hyperLinkEditUpdateAction.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEditUpdateAction.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hyperLinkEditUpdateAction.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.OnHyperLinkEditUpdateActionOpenLink);
            // 
            // labelControlUpdateStatus
            // 
            this.labelControlUpdateStatus.AllowHtmlString = true;
            this.labelControlUpdateStatus.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControlUpdateStatus.Appearance.Font")));
            this.labelControlUpdateStatus.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControlUpdateStatus, "labelControlUpdateStatus");
            this.labelControlUpdateStatus.Name = "labelControlUpdateStatus";
            // 
            // btnUpgradeFW
            // 
            resources.ApplyResources(this.btnUpgradeFW, "btnUpgradeFW");
            this.btnUpgradeFW.Name = "btnUpgradeFW";
            this.btnUpgradeFW.Click += new System.EventHandler(this.BtnUpgradeFW_Click);
            // 
            // wizardPageWorkscopeManually
            // 
            this.wizardPageWorkscopeManually.AllowCancel = false;
            this.wizardPageWorkscopeManually.AllowNext = false;
            this.wizardPageWorkscopeManually.Controls.Add(this.treeListScopes1);
            resources.ApplyResources(this.wizardPageWorkscopeManually, "wizardPageWorkscopeManually");
            this.wizardPageWorkscopeManually.Name = "wizardPageWorkscopeManually";
            // 
            // treeListScopes1
            // 
            resources.ApplyResources(this.treeListScopes1, "treeListScopes1");
            this.treeListScopes1.Name = "treeListScopes1";
            this.treeListScopes1.FocusedNodeChanged += new System.EventHandler(this.TreeListScopes1_FocusedNodeChanged);
            // 
            // FirstUseWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.wizardControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirstUseWizard";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FirstUseWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.wizardPageInstrumentInfo.ResumeLayout(false);
            this.wizardPageInstrumentInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
            this.wizardPageUpgrade.ResumeLayout(false);
            this.wizardPageUpgrade.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditViewReleaseNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditUpdateAction.Properties)).EndInit();
            this.wizardPageWorkscopeManually.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private DevExpress.XtraWizard.WizardPage wizardPageInstrumentInfo;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraEditors.LabelControl lblConnectedWith;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        private DevExpress.XtraEditors.SimpleButton btnConnect;
        private DevExpress.XtraWizard.WizardPage wizardPageUpgrade;
        private DevExpress.XtraEditors.SimpleButton btnUpgradeFW;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl2;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEditViewReleaseNotes;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEditUpdateAction;
        private DevExpress.XtraEditors.LabelControl labelControlUpdateStatus;
        private DevExpress.XtraWizard.WizardPage wizardPageWorkscopeManually;
        private Manager.Controls.TreeListScopes treeListScopes1;
    }
}
