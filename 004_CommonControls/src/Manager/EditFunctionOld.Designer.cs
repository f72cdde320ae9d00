namespace Manager
{
    partial class EditFunctionOld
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFunctionOld));
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnClearAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItemHiden = new DevExpress.XtraBars.BarCheckItem();
            this.btnExit = new DevExpress.XtraBars.BarButtonItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.pageEdit = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.editFunctionRibbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupResults = new DevExpress.XtraEditors.GroupControl();
            this.groupSubResults = new DevExpress.XtraEditors.GroupControl();
            this.groupParameters = new DevExpress.XtraEditors.GroupControl();
            this.groupLimits = new DevExpress.XtraEditors.GroupControl();
            this.comboBoxEditStatus = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.buttonSave = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panelResults = new DevExpress.XtraEditors.PanelControl();
            this.panelBottom = new DevExpress.XtraEditors.PanelControl();
            this.panelStatus = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.btnUpdatAll = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSubResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupLimits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelResults)).BeginInit();
            this.panelResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).BeginInit();
            this.panelStatus.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            // 
            // ribbon
            // 
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.btnClearAll,
            this.btnSave,
            this.barCheckItemHiden,
            this.btnExit,
            this.btnUpdatAll});
            this.ribbon.LargeImages = this.imageCollection1;
            resources.ApplyResources(this.ribbon, "ribbon");
            this.ribbon.MaxItemId = 7;
            this.ribbon.Name = "ribbon";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.pageEdit});
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbon_ShowCustomizationMenu);
            // 
            // btnClearAll
            // 
            resources.ApplyResources(this.btnClearAll, "btnClearAll");
            this.btnClearAll.Id = 1;
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReset_ItemClick);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Id = 2;
            this.btnSave.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnSave.ImageOptions.LargeImageIndex")));
            this.btnSave.Name = "btnSave";
            this.btnSave.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSave_ItemClick);
            // 
            // barCheckItemHiden
            // 
            this.barCheckItemHiden.BindableChecked = true;
            resources.ApplyResources(this.barCheckItemHiden, "barCheckItemHiden");
            this.barCheckItemHiden.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.AfterText;
            this.barCheckItemHiden.Checked = true;
            this.barCheckItemHiden.Id = 3;
            this.barCheckItemHiden.Name = "barCheckItemHiden";
            this.barCheckItemHiden.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barCheckItemHiden.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem1_CheckedChanged);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Id = 5;
            this.btnExit.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnExit.ImageOptions.LargeImageIndex")));
            this.btnExit.Name = "btnExit";
            this.btnExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExit_ItemClick);
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "close_32.png");
            this.imageCollection1.Images.SetKeyName(1, "diskette_32.png");
            this.imageCollection1.Images.SetKeyName(2, "white_list_32.png");
            // 
            // pageEdit
            // 
            this.pageEdit.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.editFunctionRibbonPageGroup1,
            this.ribbonPageGroup1});
            this.pageEdit.MergeOrder = 2;
            this.pageEdit.Name = "pageEdit";
            resources.ApplyResources(this.pageEdit, "pageEdit");
            // 
            // editFunctionRibbonPageGroup1
            // 
            this.editFunctionRibbonPageGroup1.ItemLinks.Add(this.btnSave);
            this.editFunctionRibbonPageGroup1.ItemLinks.Add(this.btnExit);
            this.editFunctionRibbonPageGroup1.ItemLinks.Add(this.btnUpdatAll);
            this.editFunctionRibbonPageGroup1.MergeOrder = 2;
            this.editFunctionRibbonPageGroup1.Name = "editFunctionRibbonPageGroup1";
            this.editFunctionRibbonPageGroup1.ShowCaptionButton = false;
            resources.ApplyResources(this.editFunctionRibbonPageGroup1, "editFunctionRibbonPageGroup1");
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItemHiden);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnClearAll);
            this.ribbonPageGroup1.MergeOrder = 1;
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
            this.ribbonPageGroup1.Visible = false;
            // 
            // groupResults
            // 
            this.groupResults.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupResults.AppearanceCaption.Font")));
            this.groupResults.AppearanceCaption.ForeColor = System.Drawing.Color.Gray;
            this.groupResults.AppearanceCaption.Options.UseFont = true;
            this.groupResults.AppearanceCaption.Options.UseForeColor = true;
            resources.ApplyResources(this.groupResults, "groupResults");
            this.groupResults.Name = "groupResults";
            this.groupResults.Tag = "Results";
            // 
            // groupSubResults
            // 
            this.groupSubResults.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("groupSubResults.Appearance.BackColor2")));
            this.groupSubResults.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupSubResults.AppearanceCaption.Font")));
            this.groupSubResults.AppearanceCaption.ForeColor = System.Drawing.Color.Gray;
            this.groupSubResults.AppearanceCaption.Options.UseFont = true;
            this.groupSubResults.AppearanceCaption.Options.UseForeColor = true;
            resources.ApplyResources(this.groupSubResults, "groupSubResults");
            this.groupSubResults.Name = "groupSubResults";
            this.groupSubResults.Tag = "Results";
            // 
            // groupParameters
            // 
            resources.ApplyResources(this.groupParameters, "groupParameters");
            this.groupParameters.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("groupParameters.Appearance.BackColor2")));
            this.groupParameters.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupParameters.AppearanceCaption.Font")));
            this.groupParameters.AppearanceCaption.ForeColor = System.Drawing.Color.Gray;
            this.groupParameters.AppearanceCaption.Options.UseFont = true;
            this.groupParameters.AppearanceCaption.Options.UseForeColor = true;
            this.groupParameters.Name = "groupParameters";
            this.groupParameters.Tag = "Parameters";
            // 
            // groupLimits
            // 
            this.groupLimits.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("groupLimits.Appearance.BackColor2")));
            this.groupLimits.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupLimits.AppearanceCaption.Font")));
            this.groupLimits.AppearanceCaption.ForeColor = System.Drawing.Color.Gray;
            this.groupLimits.AppearanceCaption.Options.UseFont = true;
            this.groupLimits.AppearanceCaption.Options.UseForeColor = true;
            resources.ApplyResources(this.groupLimits, "groupLimits");
            this.groupLimits.Name = "groupLimits";
            this.groupLimits.Tag = "Limits";
            // 
            // comboBoxEditStatus
            // 
            resources.ApplyResources(this.comboBoxEditStatus, "comboBoxEditStatus");
            this.comboBoxEditStatus.MenuManager = this.ribbon;
            this.comboBoxEditStatus.Name = "comboBoxEditStatus";
            this.comboBoxEditStatus.Properties.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
            this.comboBoxEditStatus.Properties.AllowFocused = false;
            this.comboBoxEditStatus.Properties.AllowMouseWheel = false;
            this.comboBoxEditStatus.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.comboBoxEditStatus.Properties.Appearance.Options.UseBackColor = true;
            this.comboBoxEditStatus.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.comboBoxEditStatus.Properties.CycleOnDblClick = false;
            this.comboBoxEditStatus.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.comboBoxEditStatus.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEditStatus.TabStop = false;
            this.comboBoxEditStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEditStatus_KeyDown);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // panelResults
            // 
            resources.ApplyResources(this.panelResults, "panelResults");
            this.panelResults.Controls.Add(this.groupResults);
            this.panelResults.Controls.Add(this.groupSubResults);
            this.panelResults.Controls.Add(this.groupLimits);
            this.panelResults.Controls.Add(this.groupParameters);
            this.panelResults.Name = "panelResults";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonSave);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.labelControl1);
            this.panelStatus.Controls.Add(this.comboBoxEditStatus);
            resources.ApplyResources(this.panelStatus, "panelStatus");
            this.panelStatus.Name = "panelStatus";
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xtraScrollableControl1.Appearance.Options.UseBackColor = true;
            this.xtraScrollableControl1.Controls.Add(this.panelResults);
            resources.ApplyResources(this.xtraScrollableControl1, "xtraScrollableControl1");
            this.xtraScrollableControl1.FireScrollEventOnMouseWheel = true;
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            // 
            // btnUpdatAll
            // 
            resources.ApplyResources(this.btnUpdatAll, "btnUpdatAll");
            this.btnUpdatAll.Id = 6;
            this.btnUpdatAll.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItem1.ImageOptions.LargeImageIndex")));
            this.btnUpdatAll.Name = "btnUpdatAll";
            this.btnUpdatAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnUpdatAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUpdatAll_ItemClick);
            // 
            // EditFunctionOld
            // 
            this.AcceptButton = this.buttonSave;
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.xtraScrollableControl1);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditFunction";
            this.Ribbon = this.ribbon;
            this.ShowInTaskbar = false;
            this.StatusBar = this.ribbonStatusBar;
            this.Load += new System.EventHandler(this.EditFunction_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSubResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupLimits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelResults)).EndInit();
            this.panelResults.ResumeLayout(false);
            this.panelResults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).EndInit();
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.xtraScrollableControl1.ResumeLayout(false);
            this.xtraScrollableControl1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraEditors.GroupControl groupResults;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonPage pageEdit;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup editFunctionRibbonPageGroup1;
        private DevExpress.XtraEditors.GroupControl groupSubResults;
        private DevExpress.XtraEditors.GroupControl groupParameters;
        private DevExpress.XtraEditors.GroupControl groupLimits;
        private DevExpress.XtraBars.BarButtonItem btnClearAll;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private DevExpress.XtraBars.BarCheckItem barCheckItemHiden;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem btnExit;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditStatus;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.PanelControl panelResults;
        private DevExpress.XtraEditors.PanelControl panelBottom;
        private DevExpress.XtraEditors.PanelControl panelStatus;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem btnUpdatAll;
    }
}
