using DevExpress.XtraEditors;
using Manager.AppUtility;
using ResourceDealer.Properties;
using System.ComponentModel;

namespace Manager.Controls
{
    partial class XtraAbouForm : XtraForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraAbouForm));
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.lblCompany = new DevExpress.XtraEditors.LabelControl();
            this.lblCopyright = new DevExpress.XtraEditors.LabelControl();
            this.hyperLinkEdit1 = new DevExpress.XtraEditors.HyperLinkEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.hyperLinkEditReleaseNotesView = new DevExpress.XtraEditors.HyperLinkEdit();
            this.hyperLinkEditUpdateAction = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelControlUpdateStatus = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditReleaseNotesView.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditUpdateAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblName.Appearance.Font")));
            this.lblName.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // lblVersion
            // 
            this.lblVersion.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblVersion.Appearance.Font")));
            this.lblVersion.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblCompany
            // 
            this.lblCompany.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblCompany.Appearance.Font")));
            this.lblCompany.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblCompany, "lblCompany");
            this.lblCompany.Name = "lblCompany";
            // 
            // lblCopyright
            // 
            this.lblCopyright.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblCopyright.Appearance.Font")));
            this.lblCopyright.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblCopyright, "lblCopyright");
            this.lblCopyright.Name = "lblCopyright";
            // 
            // hyperLinkEdit1
            // 
            resources.ApplyResources(this.hyperLinkEdit1, "hyperLinkEdit1");
            this.hyperLinkEdit1.Name = "hyperLinkEdit1";
            this.hyperLinkEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hyperLinkEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.hyperLinkEditReleaseNotesView);
            this.panelControl1.Controls.Add(this.hyperLinkEditUpdateAction);
            this.panelControl1.Controls.Add(this.labelControlUpdateStatus);
            this.panelControl1.Controls.Add(this.pictureEdit1);
            this.panelControl1.Controls.Add(this.hyperLinkEdit1);
            this.panelControl1.Controls.Add(this.lblCopyright);
            this.panelControl1.Controls.Add(this.lblCompany);
            this.panelControl1.Controls.Add(this.lblVersion);
            this.panelControl1.Controls.Add(this.lblName);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
            this.labelControl1.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // hyperLinkEditReleaseNotesView
            // 
            resources.ApplyResources(this.hyperLinkEditReleaseNotesView, "hyperLinkEditReleaseNotesView");
            this.hyperLinkEditReleaseNotesView.Name = "hyperLinkEditReleaseNotesView";
            this.hyperLinkEditReleaseNotesView.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hyperLinkEditReleaseNotesView.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEditReleaseNotesView.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hyperLinkEditReleaseNotesView.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.OnHyperLinkEditReleaseNotesViewOpenLink);
            // 
            // hyperLinkEditUpdateAction
            // 
            resources.ApplyResources(this.hyperLinkEditUpdateAction, "hyperLinkEditUpdateAction");
            this.hyperLinkEditUpdateAction.Name = "hyperLinkEditUpdateAction";
            this.hyperLinkEditUpdateAction.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.OnHyperLinkEditUpdateActionOpenLink);
            this.hyperLinkEditUpdateAction.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hyperLinkEditUpdateAction.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEditUpdateAction.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // labelControlUpdateStatus
            // 
            this.labelControlUpdateStatus.AllowHtmlString = true;
            this.labelControlUpdateStatus.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControlUpdateStatus.Appearance.Font")));
            this.labelControlUpdateStatus.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControlUpdateStatus, "labelControlUpdateStatus");
            this.labelControlUpdateStatus.Name = "labelControlUpdateStatus";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pictureEdit1, "pictureEdit1");
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.AllowFocused = false;
            this.pictureEdit1.Properties.AllowScrollOnMouseWheel = DevExpress.Utils.DefaultBoolean.True;
            this.pictureEdit1.Properties.AllowZoomOnMouseWheel = DevExpress.Utils.DefaultBoolean.True;
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.NullText = resources.GetString("pictureEdit1.Properties.NullText");
            this.pictureEdit1.Properties.ShowMenu = false;
            // 
            // XtraAbouForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("XtraAbouForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XtraAbouForm";
            this.Load += new System.EventHandler(this.XtraAbouForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditReleaseNotesView.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditUpdateAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private LabelControl lblName;
        private LabelControl lblVersion;
        private LabelControl lblCompany;
        private LabelControl lblCopyright;
        private HyperLinkEdit hyperLinkEdit1;
        private PanelControl panelControl1;
        private PictureEdit pictureEdit1;
        private LabelControl labelControlUpdateStatus;
        private HyperLinkEdit hyperLinkEditReleaseNotesView;
        private HyperLinkEdit hyperLinkEditUpdateAction;
        private LabelControl labelControl1;
        private AppUtility.DealerSpecificPropertiesBase DealerSpecificProperties = AppUtility.DealerSpecificPropertiesBase.Current;
    }
}
