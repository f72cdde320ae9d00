namespace Manager.Controls
{
    partial class SettingsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.tabPageLicense = new DevExpress.XtraTab.XtraTabPage();
            this.licenseManager1 = new Manager.LicenseManager();
            this.tabPageScope = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabRegionSettings = new DevExpress.XtraTab.XtraTabControl();
            this.xtbDatabase = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.checkCreateReportsNubersOfPages = new DevExpress.XtraEditors.CheckEdit();
            this.checkUsedatabasePath = new DevExpress.XtraEditors.CheckEdit();
            this.btnDatabasePath = new DevExpress.XtraEditors.SimpleButton();
            this.textEditDatabasePath = new DevExpress.XtraEditors.TextEdit();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageGlobal = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.globalSettingsPropertyGrid = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.repositoryCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.tabLanguage = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.radioGroupLanguages = new Manager.DevHelper.AdvancedGUI.MyCustomRadioGroup();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.tabHeader = new DevExpress.XtraTab.XtraTabPage();
            this.tabControlPrintOut = new DevExpress.XtraTab.XtraTabControl();
            this.tabPrintout = new DevExpress.XtraTab.XtraTabPage();
            this.btnClearLogoImage = new DevExpress.XtraEditors.SimpleButton();
            this.picLogoEdit = new DevExpress.XtraEditors.PictureEdit();
            this.btnGetOperator = new DevExpress.XtraEditors.ButtonEdit();
            this.btnGetLocation = new DevExpress.XtraEditors.ButtonEdit();
            this.lblField2 = new DevExpress.XtraEditors.LabelControl();
            this.memoOperator = new DevExpress.XtraEditors.MemoEdit();
            this.btnChangeLogo = new DevExpress.XtraEditors.SimpleButton();
            this.memoLocation = new DevExpress.XtraEditors.MemoEdit();
            this.lblField1 = new DevExpress.XtraEditors.LabelControl();
            this.tabBasicReport = new DevExpress.XtraTab.XtraTabPage();
            this.lblShortenNumber = new DevExpress.XtraEditors.LabelControl();
            this.txtCuttedChrs = new DevExpress.XtraEditors.TextEdit();
            this.lblShorten = new DevExpress.XtraEditors.LabelControl();
            this.btnClearLogo2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearLogo1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnBrowse2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnBrowse1 = new DevExpress.XtraEditors.SimpleButton();
            this.lbladdpictureDescription = new DevExpress.XtraEditors.LabelControl();
            this.picLogo2 = new DevExpress.XtraEditors.PictureEdit();
            this.picLogo1 = new DevExpress.XtraEditors.PictureEdit();
            this.tabProReport = new DevExpress.XtraTab.XtraTabPage();
            this.lookUpDelimiter = new DevExpress.XtraEditors.LookUpEdit();
            this.chkEachDataRow = new DevExpress.XtraEditors.CheckEdit();
            this.chkDelimiterSelector = new DevExpress.XtraEditors.CheckEdit();
            this.lbldatapresentation = new DevExpress.XtraEditors.LabelControl();
            this.pnlAffiliationFromFileGrids = new DevExpress.XtraEditors.PanelControl();
            this.chkUseCustomData = new DevExpress.XtraEditors.CheckEdit();
            this.chkAutomaticDataSelection = new DevExpress.XtraEditors.CheckEdit();
            this.lblselectAffiliationData = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.chkShowAllMeasurement = new DevExpress.XtraEditors.CheckEdit();
            this.tabCloud = new DevExpress.XtraTab.XtraTabPage();
            this.CurrentApiEndpointValue = new DevExpress.XtraEditors.LabelControl();
            this.CurrentApiEndpointLabel = new DevExpress.XtraEditors.LabelControl();
            this.cloudAsDefaultSaveLocation = new DevExpress.XtraEditors.CheckEdit();
            this.lblServerStatus = new DevExpress.XtraEditors.LabelControl();
            this.picLoginStatus = new DevExpress.XtraEditors.PictureEdit();
            this.btnCheckComm = new DevExpress.XtraEditors.SimpleButton();
            this.txtCloudPwd = new DevExpress.XtraEditors.TextEdit();
            this.lblPWD = new DevExpress.XtraEditors.LabelControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.expandedBasicReportCheckBox = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.tabPageLicense.SuspendLayout();
            this.tabPageScope.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabRegionSettings)).BeginInit();
            this.xtbDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCreateReportsNubersOfPages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkUsedatabasePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDatabasePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabPageGlobal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.globalSettingsPropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            this.tabLanguage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupLanguages.Properties)).BeginInit();
            this.tabHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlPrintOut)).BeginInit();
            this.tabControlPrintOut.SuspendLayout();
            this.tabPrintout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGetOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGetLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoLocation.Properties)).BeginInit();
            this.tabBasicReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCuttedChrs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo1.Properties)).BeginInit();
            this.tabProReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpDelimiter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEachDataRow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelimiterSelector.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAffiliationFromFileGrids)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseCustomData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticDataSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAllMeasurement.Properties)).BeginInit();
            this.tabCloud.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cloudAsDefaultSaveLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCloudPwd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expandedBasicReportCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Controls.Add(this.btnSave);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tabPageLicense
            // 
            this.tabPageLicense.Controls.Add(this.licenseManager1);
            this.tabPageLicense.Name = "tabPageLicense";
            resources.ApplyResources(this.tabPageLicense, "tabPageLicense");
            this.tabPageLicense.Tag = "Licenses";
            // 
            // licenseManager1
            // 
            resources.ApplyResources(this.licenseManager1, "licenseManager1");
            this.licenseManager1.Name = "licenseManager1";
            // 
            // tabPageScope
            // 
            this.tabPageScope.Controls.Add(this.xtraTabRegionSettings);
            this.tabPageScope.Name = "tabPageScope";
            this.tabPageScope.PageVisible = false;
            resources.ApplyResources(this.tabPageScope, "tabPageScope");
            this.tabPageScope.Tag = "GUI";
            // 
            // xtraTabRegionSettings
            // 
            resources.ApplyResources(this.xtraTabRegionSettings, "xtraTabRegionSettings");
            this.xtraTabRegionSettings.Name = "xtraTabRegionSettings";
            this.xtraTabRegionSettings.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabRegionSettings_SelectedPageChanged);
            // 
            // xtbDatabase
            // 
            this.xtbDatabase.Controls.Add(this.labelControl3);
            this.xtbDatabase.Controls.Add(this.separatorControl1);
            this.xtbDatabase.Controls.Add(this.checkCreateReportsNubersOfPages);
            this.xtbDatabase.Controls.Add(this.checkUsedatabasePath);
            this.xtbDatabase.Controls.Add(this.btnDatabasePath);
            this.xtbDatabase.Controls.Add(this.textEditDatabasePath);
            this.xtbDatabase.Name = "xtbDatabase";
            resources.ApplyResources(this.xtbDatabase, "xtbDatabase");
            this.xtbDatabase.Tag = "Database";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // separatorControl1
            // 
            resources.ApplyResources(this.separatorControl1, "separatorControl1");
            this.separatorControl1.BackColor = System.Drawing.Color.Transparent;
            this.separatorControl1.LineThickness = 3;
            this.separatorControl1.Name = "separatorControl1";
            // 
            // checkCreateReportsNubersOfPages
            // 
            resources.ApplyResources(this.checkCreateReportsNubersOfPages, "checkCreateReportsNubersOfPages");
            this.checkCreateReportsNubersOfPages.Name = "checkCreateReportsNubersOfPages";
            this.checkCreateReportsNubersOfPages.Properties.Caption = resources.GetString("checkCreateReportsNubersOfPages.Properties.Caption");
            // 
            // checkUsedatabasePath
            // 
            resources.ApplyResources(this.checkUsedatabasePath, "checkUsedatabasePath");
            this.checkUsedatabasePath.Name = "checkUsedatabasePath";
            this.checkUsedatabasePath.Properties.Caption = resources.GetString("checkUsedatabasePath.Properties.Caption");
            // 
            // btnDatabasePath
            // 
            resources.ApplyResources(this.btnDatabasePath, "btnDatabasePath");
            this.btnDatabasePath.Name = "btnDatabasePath";
            this.btnDatabasePath.Click += new System.EventHandler(this.btnDatabasePath_Click);
            // 
            // textEditDatabasePath
            // 
            resources.ApplyResources(this.textEditDatabasePath, "textEditDatabasePath");
            this.textEditDatabasePath.Name = "textEditDatabasePath";
            this.textEditDatabasePath.Properties.AllowFocused = false;
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtbDatabase;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtbDatabase,
            this.tabPageGlobal,
            this.tabPageScope,
            this.tabPageLicense,
            this.tabLanguage,
            this.tabHeader,
            this.tabCloud});
            this.xtraTabControl1.Tag = "";
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.TabControl_SelectedPageChanged);
            // 
            // tabPageGlobal
            // 
            this.tabPageGlobal.Controls.Add(this.labelControl1);
            this.tabPageGlobal.Controls.Add(this.globalSettingsPropertyGrid);
            this.tabPageGlobal.Name = "tabPageGlobal";
            resources.ApplyResources(this.tabPageGlobal, "tabPageGlobal");
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // globalSettingsPropertyGrid
            // 
            resources.ApplyResources(this.globalSettingsPropertyGrid, "globalSettingsPropertyGrid");
            this.globalSettingsPropertyGrid.Name = "globalSettingsPropertyGrid";
            this.globalSettingsPropertyGrid.OptionsMenu.EnableContextMenu = false;
            this.globalSettingsPropertyGrid.OptionsView.AllowReadOnlyRowAppearance = DevExpress.Utils.DefaultBoolean.True;
            this.globalSettingsPropertyGrid.OptionsView.ShowRootCategories = false;
            this.globalSettingsPropertyGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryCombo,
            this.repositoryItemLookUpEdit1});
            this.globalSettingsPropertyGrid.CustomRecordCellEdit += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler(this.globalSettingsPropertyGrid_CustomRecordCellEdit);
            this.globalSettingsPropertyGrid.CustomRecordCellEditForEditing += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler(this.globalSettingsPropertyGrid_CustomRecordCellEditForEditing);
            // 
            // repositoryCombo
            // 
            resources.ApplyResources(this.repositoryCombo, "repositoryCombo");
            this.repositoryCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryCombo.Buttons"))))});
            this.repositoryCombo.ImmediatePopup = true;
            this.repositoryCombo.Name = "repositoryCombo";
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.repositoryItemLookUpEdit1, "repositoryItemLookUpEdit1");
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEdit1.Buttons"))))});
            this.repositoryItemLookUpEdit1.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repositoryItemLookUpEdit1.Columns"), resources.GetString("repositoryItemLookUpEdit1.Columns1"))});
            this.repositoryItemLookUpEdit1.ImmediatePopup = true;
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.ShowFooter = false;
            this.repositoryItemLookUpEdit1.ShowHeader = false;
            this.repositoryItemLookUpEdit1.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemLookUpEdit1_QueryPopUp);
            this.repositoryItemLookUpEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEdit1_EditValueChanged);
            this.repositoryItemLookUpEdit1.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.repositoryItemLookUpEdit1_CustomDisplayText);
            // 
            // tabLanguage
            // 
            resources.ApplyResources(this.tabLanguage, "tabLanguage");
            this.tabLanguage.Controls.Add(this.panelControl2);
            this.tabLanguage.Controls.Add(this.labelControl2);
            this.tabLanguage.Name = "tabLanguage";
            // 
            // panelControl2
            // 
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.radioGroupLanguages);
            this.panelControl2.Name = "panelControl2";
            // 
            // radioGroupLanguages
            // 
            resources.ApplyResources(this.radioGroupLanguages, "radioGroupLanguages");
            this.radioGroupLanguages.Name = "radioGroupLanguages";
            this.radioGroupLanguages.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.radioGroupLanguages.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupLanguages.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupLanguages.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.radioGroupLanguages.Properties.ItemVertAlignment = DevExpress.XtraEditors.RadioItemVertAlignment.Top;
            this.radioGroupLanguages.EditValueChanged += new System.EventHandler(this.radioGroupLanguages_EditValueChanged);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // tabHeader
            // 
            this.tabHeader.Controls.Add(this.tabControlPrintOut);
            this.tabHeader.Name = "tabHeader";
            resources.ApplyResources(this.tabHeader, "tabHeader");
            // 
            // tabControlPrintOut
            // 
            resources.ApplyResources(this.tabControlPrintOut, "tabControlPrintOut");
            this.tabControlPrintOut.Name = "tabControlPrintOut";
            this.tabControlPrintOut.SelectedTabPage = this.tabPrintout;
            this.tabControlPrintOut.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPrintout,
            this.tabBasicReport,
            this.tabProReport});
            // 
            // tabPrintout
            // 
            this.tabPrintout.Controls.Add(this.btnClearLogoImage);
            this.tabPrintout.Controls.Add(this.picLogoEdit);
            this.tabPrintout.Controls.Add(this.btnGetOperator);
            this.tabPrintout.Controls.Add(this.btnGetLocation);
            this.tabPrintout.Controls.Add(this.lblField2);
            this.tabPrintout.Controls.Add(this.memoOperator);
            this.tabPrintout.Controls.Add(this.btnChangeLogo);
            this.tabPrintout.Controls.Add(this.memoLocation);
            this.tabPrintout.Controls.Add(this.lblField1);
            this.tabPrintout.Name = "tabPrintout";
            resources.ApplyResources(this.tabPrintout, "tabPrintout");
            // 
            // btnClearLogoImage
            // 
            resources.ApplyResources(this.btnClearLogoImage, "btnClearLogoImage");
            this.btnClearLogoImage.Name = "btnClearLogoImage";
            this.btnClearLogoImage.Click += new System.EventHandler(this.btnClearLogoImage_Click);
            // 
            // picLogoEdit
            // 
            this.picLogoEdit.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.picLogoEdit, "picLogoEdit");
            this.picLogoEdit.Name = "picLogoEdit";
            this.picLogoEdit.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picLogoEdit.Properties.ShowMenu = false;
            this.picLogoEdit.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // btnGetOperator
            // 
            resources.ApplyResources(this.btnGetOperator, "btnGetOperator");
            this.btnGetOperator.Name = "btnGetOperator";
            this.btnGetOperator.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnGetOperator.Properties.Appearance.Options.UseBackColor = true;
            this.btnGetOperator.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnGetOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnGetOperator.Properties.Buttons"))))});
            this.btnGetOperator.Click += new System.EventHandler(this.btnGetOperator_Click);
            // 
            // btnGetLocation
            // 
            resources.ApplyResources(this.btnGetLocation, "btnGetLocation");
            this.btnGetLocation.Name = "btnGetLocation";
            this.btnGetLocation.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnGetLocation.Properties.Appearance.Options.UseBackColor = true;
            this.btnGetLocation.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnGetLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnGetLocation.Properties.Buttons"))))});
            this.btnGetLocation.Click += new System.EventHandler(this.btnGetLocation_Click);
            // 
            // lblField2
            // 
            resources.ApplyResources(this.lblField2, "lblField2");
            this.lblField2.Name = "lblField2";
            // 
            // memoOperator
            // 
            resources.ApplyResources(this.memoOperator, "memoOperator");
            this.memoOperator.Name = "memoOperator";
            this.memoOperator.Properties.LinesCount = 5;
            this.memoOperator.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // btnChangeLogo
            // 
            resources.ApplyResources(this.btnChangeLogo, "btnChangeLogo");
            this.btnChangeLogo.Name = "btnChangeLogo";
            this.btnChangeLogo.Click += new System.EventHandler(this.btnChangeLogo_Click);
            // 
            // memoLocation
            // 
            resources.ApplyResources(this.memoLocation, "memoLocation");
            this.memoLocation.Name = "memoLocation";
            this.memoLocation.Properties.LinesCount = 5;
            this.memoLocation.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // lblField1
            // 
            resources.ApplyResources(this.lblField1, "lblField1");
            this.lblField1.Name = "lblField1";
            // 
            // tabBasicReport
            // 
            this.tabBasicReport.Controls.Add(this.expandedBasicReportCheckBox);
            this.tabBasicReport.Controls.Add(this.lblShortenNumber);
            this.tabBasicReport.Controls.Add(this.txtCuttedChrs);
            this.tabBasicReport.Controls.Add(this.lblShorten);
            this.tabBasicReport.Controls.Add(this.btnClearLogo2);
            this.tabBasicReport.Controls.Add(this.btnClearLogo1);
            this.tabBasicReport.Controls.Add(this.btnBrowse2);
            this.tabBasicReport.Controls.Add(this.btnBrowse1);
            this.tabBasicReport.Controls.Add(this.lbladdpictureDescription);
            this.tabBasicReport.Controls.Add(this.picLogo2);
            this.tabBasicReport.Controls.Add(this.picLogo1);
            this.tabBasicReport.Name = "tabBasicReport";
            resources.ApplyResources(this.tabBasicReport, "tabBasicReport");
            // 
            // lblShortenNumber
            // 
            resources.ApplyResources(this.lblShortenNumber, "lblShortenNumber");
            this.lblShortenNumber.Name = "lblShortenNumber";
            // 
            // txtCuttedChrs
            // 
            resources.ApplyResources(this.txtCuttedChrs, "txtCuttedChrs");
            this.txtCuttedChrs.Name = "txtCuttedChrs";
            this.txtCuttedChrs.Properties.Appearance.Options.UseTextOptions = true;
            this.txtCuttedChrs.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtCuttedChrs.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtCuttedChrs.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtCuttedChrs.Properties.MaxLength = 2;
            this.txtCuttedChrs.EditValueChanged += new System.EventHandler(this.txtCuttedChrs_EditValueChanged);
            this.txtCuttedChrs.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtCuttedChrs_EditValueChanging);
            this.txtCuttedChrs.Validated += new System.EventHandler(this.txtCuttedChrs_Validated);
            // 
            // lblShorten
            // 
            resources.ApplyResources(this.lblShorten, "lblShorten");
            this.lblShorten.Name = "lblShorten";
            // 
            // btnClearLogo2
            // 
            resources.ApplyResources(this.btnClearLogo2, "btnClearLogo2");
            this.btnClearLogo2.Name = "btnClearLogo2";
            this.btnClearLogo2.Click += new System.EventHandler(this.btnClearLogo2_Click);
            // 
            // btnClearLogo1
            // 
            resources.ApplyResources(this.btnClearLogo1, "btnClearLogo1");
            this.btnClearLogo1.Name = "btnClearLogo1";
            this.btnClearLogo1.Click += new System.EventHandler(this.btnClearLogo1_Click);
            // 
            // btnBrowse2
            // 
            resources.ApplyResources(this.btnBrowse2, "btnBrowse2");
            this.btnBrowse2.Name = "btnBrowse2";
            this.btnBrowse2.Click += new System.EventHandler(this.btnBrowse2_Click);
            // 
            // btnBrowse1
            // 
            resources.ApplyResources(this.btnBrowse1, "btnBrowse1");
            this.btnBrowse1.Name = "btnBrowse1";
            this.btnBrowse1.Click += new System.EventHandler(this.btnBrowse1_Click);
            // 
            // lbladdpictureDescription
            // 
            resources.ApplyResources(this.lbladdpictureDescription, "lbladdpictureDescription");
            this.lbladdpictureDescription.Name = "lbladdpictureDescription";
            // 
            // picLogo2
            // 
            this.picLogo2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.picLogo2, "picLogo2");
            this.picLogo2.Name = "picLogo2";
            this.picLogo2.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picLogo2.Properties.ShowMenu = false;
            this.picLogo2.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // picLogo1
            // 
            this.picLogo1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.picLogo1, "picLogo1");
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picLogo1.Properties.ShowMenu = false;
            this.picLogo1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // tabProReport
            // 
            this.tabProReport.Controls.Add(this.lookUpDelimiter);
            this.tabProReport.Controls.Add(this.chkEachDataRow);
            this.tabProReport.Controls.Add(this.chkDelimiterSelector);
            this.tabProReport.Controls.Add(this.lbldatapresentation);
            this.tabProReport.Controls.Add(this.pnlAffiliationFromFileGrids);
            this.tabProReport.Controls.Add(this.chkUseCustomData);
            this.tabProReport.Controls.Add(this.chkAutomaticDataSelection);
            this.tabProReport.Controls.Add(this.lblselectAffiliationData);
            this.tabProReport.Controls.Add(this.labelControl4);
            this.tabProReport.Controls.Add(this.chkShowAllMeasurement);
            this.tabProReport.Name = "tabProReport";
            resources.ApplyResources(this.tabProReport, "tabProReport");
            // 
            // lookUpDelimiter
            // 
            resources.ApplyResources(this.lookUpDelimiter, "lookUpDelimiter");
            this.lookUpDelimiter.Name = "lookUpDelimiter";
            this.lookUpDelimiter.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.lookUpDelimiter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpDelimiter.Properties.Buttons"))))});
            this.lookUpDelimiter.Properties.ShowHeader = false;
            this.lookUpDelimiter.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.lookUpDelimiter_CustomDisplayText);
            // 
            // chkEachDataRow
            // 
            resources.ApplyResources(this.chkEachDataRow, "chkEachDataRow");
            this.chkEachDataRow.Name = "chkEachDataRow";
            this.chkEachDataRow.Properties.AutoWidth = true;
            this.chkEachDataRow.Properties.Caption = resources.GetString("chkEachDataRow.Properties.Caption");
            this.chkEachDataRow.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.chkEachDataRow.Properties.RadioGroupIndex = 1;
            this.chkEachDataRow.TabStop = false;
            this.chkEachDataRow.Tag = "\\r\\n";
            // 
            // chkDelimiterSelector
            // 
            resources.ApplyResources(this.chkDelimiterSelector, "chkDelimiterSelector");
            this.chkDelimiterSelector.Name = "chkDelimiterSelector";
            this.chkDelimiterSelector.Properties.AutoWidth = true;
            this.chkDelimiterSelector.Properties.Caption = resources.GetString("chkDelimiterSelector.Properties.Caption");
            this.chkDelimiterSelector.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.chkDelimiterSelector.Properties.RadioGroupIndex = 1;
            this.chkDelimiterSelector.TabStop = false;
            // 
            // lbldatapresentation
            // 
            this.lbldatapresentation.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbldatapresentation.Appearance.Font")));
            this.lbldatapresentation.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbldatapresentation, "lbldatapresentation");
            this.lbldatapresentation.Name = "lbldatapresentation";
            // 
            // pnlAffiliationFromFileGrids
            // 
            resources.ApplyResources(this.pnlAffiliationFromFileGrids, "pnlAffiliationFromFileGrids");
            this.pnlAffiliationFromFileGrids.Name = "pnlAffiliationFromFileGrids";
            // 
            // chkUseCustomData
            // 
            resources.ApplyResources(this.chkUseCustomData, "chkUseCustomData");
            this.chkUseCustomData.Name = "chkUseCustomData";
            this.chkUseCustomData.Properties.AutoWidth = true;
            this.chkUseCustomData.Properties.Caption = resources.GetString("chkUseCustomData.Properties.Caption");
            this.chkUseCustomData.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.chkUseCustomData.Properties.RadioGroupIndex = 0;
            this.chkUseCustomData.TabStop = false;
            this.chkUseCustomData.Tag = "Custom";
            this.chkUseCustomData.CheckedChanged += new System.EventHandler(this.chkUseCustomData_CheckedChanged);
            // 
            // chkAutomaticDataSelection
            // 
            resources.ApplyResources(this.chkAutomaticDataSelection, "chkAutomaticDataSelection");
            this.chkAutomaticDataSelection.Name = "chkAutomaticDataSelection";
            this.chkAutomaticDataSelection.Properties.AutoWidth = true;
            this.chkAutomaticDataSelection.Properties.Caption = resources.GetString("chkAutomaticDataSelection.Properties.Caption");
            this.chkAutomaticDataSelection.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.chkAutomaticDataSelection.Properties.RadioGroupIndex = 0;
            this.chkAutomaticDataSelection.TabStop = false;
            this.chkAutomaticDataSelection.Tag = "Automatic";
            // 
            // lblselectAffiliationData
            // 
            this.lblselectAffiliationData.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblselectAffiliationData.Appearance.Font")));
            this.lblselectAffiliationData.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblselectAffiliationData, "lblselectAffiliationData");
            this.lblselectAffiliationData.Name = "lblselectAffiliationData";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl4.Appearance.Font")));
            this.labelControl4.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // chkShowAllMeasurement
            // 
            resources.ApplyResources(this.chkShowAllMeasurement, "chkShowAllMeasurement");
            this.chkShowAllMeasurement.Name = "chkShowAllMeasurement";
            this.chkShowAllMeasurement.Properties.AutoWidth = true;
            this.chkShowAllMeasurement.Properties.Caption = resources.GetString("chkShowAllMeasurement.Properties.Caption");
            // 
            // tabCloud
            // 
            this.tabCloud.Controls.Add(this.CurrentApiEndpointValue);
            this.tabCloud.Controls.Add(this.CurrentApiEndpointLabel);
            this.tabCloud.Controls.Add(this.cloudAsDefaultSaveLocation);
            this.tabCloud.Controls.Add(this.lblServerStatus);
            this.tabCloud.Controls.Add(this.picLoginStatus);
            this.tabCloud.Controls.Add(this.btnCheckComm);
            this.tabCloud.Controls.Add(this.txtCloudPwd);
            this.tabCloud.Controls.Add(this.lblPWD);
            this.tabCloud.Name = "tabCloud";
            resources.ApplyResources(this.tabCloud, "tabCloud");
            // 
            // CurrentApiEndpointValue
            // 
            this.CurrentApiEndpointValue.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("CurrentApiEndpointValue.Appearance.Font")));
            this.CurrentApiEndpointValue.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
            this.CurrentApiEndpointValue.Appearance.Options.UseFont = true;
            this.CurrentApiEndpointValue.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.CurrentApiEndpointValue, "CurrentApiEndpointValue");
            this.CurrentApiEndpointValue.Name = "CurrentApiEndpointValue";
            // 
            // CurrentApiEndpointLabel
            // 
            resources.ApplyResources(this.CurrentApiEndpointLabel, "CurrentApiEndpointLabel");
            this.CurrentApiEndpointLabel.Name = "CurrentApiEndpointLabel";
            // 
            // cloudAsDefaultSaveLocation
            // 
            resources.ApplyResources(this.cloudAsDefaultSaveLocation, "cloudAsDefaultSaveLocation");
            this.cloudAsDefaultSaveLocation.Name = "cloudAsDefaultSaveLocation";
            this.cloudAsDefaultSaveLocation.Properties.Caption = resources.GetString("cloudAsDefaultSaveLocation.Properties.Caption");
            // 
            // lblServerStatus
            // 
            resources.ApplyResources(this.lblServerStatus, "lblServerStatus");
            this.lblServerStatus.Name = "lblServerStatus";
            // 
            // picLoginStatus
            // 
            resources.ApplyResources(this.picLoginStatus, "picLoginStatus");
            this.picLoginStatus.Name = "picLoginStatus";
            this.picLoginStatus.Properties.AllowFocused = false;
            this.picLoginStatus.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picLoginStatus.Properties.Appearance.Options.UseBackColor = true;
            this.picLoginStatus.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picLoginStatus.Properties.NullText = resources.GetString("picLoginStatus.Properties.NullText");
            this.picLoginStatus.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            // 
            // btnCheckComm
            // 
            resources.ApplyResources(this.btnCheckComm, "btnCheckComm");
            this.btnCheckComm.Name = "btnCheckComm";
            this.btnCheckComm.Click += new System.EventHandler(this.btnCheckComm_Click);
            // 
            // txtCloudPwd
            // 
            resources.ApplyResources(this.txtCloudPwd, "txtCloudPwd");
            this.txtCloudPwd.Name = "txtCloudPwd";
            this.txtCloudPwd.Properties.PasswordChar = '*';
            this.txtCloudPwd.EditValueChanged += new System.EventHandler(this.txtCloudPwd_EditValueChanged);
            // 
            // lblPWD
            // 
            this.lblPWD.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblPWD.Appearance.Font")));
            this.lblPWD.Appearance.Options.UseFont = true;
            this.lblPWD.Appearance.Options.UseTextOptions = true;
            this.lblPWD.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblPWD, "lblPWD");
            this.lblPWD.Name = "lblPWD";
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "cloudNotConnected64.png");
            this.imageCollection1.Images.SetKeyName(1, "icons8-cloud-checked-64.png");
            // 
            // expandedBasicReportCheckBox
            // 
            resources.ApplyResources(this.expandedBasicReportCheckBox, "expandedBasicReportCheckBox");
            this.expandedBasicReportCheckBox.Name = "expandedBasicReportCheckBox";
            this.expandedBasicReportCheckBox.Properties.AutoWidth = true;
            this.expandedBasicReportCheckBox.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            this.expandedBasicReportCheckBox.CheckedChanged += new System.EventHandler(this.expandedBasicReportCheckBox_CheckedChanged);
            // 
            // SettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "SettingsControl";
            this.Load += new System.EventHandler(this.SettingsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.tabPageLicense.ResumeLayout(false);
            this.tabPageScope.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabRegionSettings)).EndInit();
            this.xtbDatabase.ResumeLayout(false);
            this.xtbDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCreateReportsNubersOfPages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkUsedatabasePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDatabasePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabPageGlobal.ResumeLayout(false);
            this.tabPageGlobal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.globalSettingsPropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            this.tabLanguage.ResumeLayout(false);
            this.tabLanguage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupLanguages.Properties)).EndInit();
            this.tabHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlPrintOut)).EndInit();
            this.tabControlPrintOut.ResumeLayout(false);
            this.tabPrintout.ResumeLayout(false);
            this.tabPrintout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGetOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGetLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoLocation.Properties)).EndInit();
            this.tabBasicReport.ResumeLayout(false);
            this.tabBasicReport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCuttedChrs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo1.Properties)).EndInit();
            this.tabProReport.ResumeLayout(false);
            this.tabProReport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpDelimiter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEachDataRow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelimiterSelector.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAffiliationFromFileGrids)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseCustomData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticDataSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAllMeasurement.Properties)).EndInit();
            this.tabCloud.ResumeLayout(false);
            this.tabCloud.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cloudAsDefaultSaveLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCloudPwd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expandedBasicReportCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraTab.XtraTabPage tabPageLicense;
        private Manager.LicenseManager licenseManager1;
        private DevExpress.XtraTab.XtraTabPage tabPageScope;
        private DevExpress.XtraTab.XtraTabPage xtbDatabase;
        private DevExpress.XtraEditors.CheckEdit checkUsedatabasePath;
        private DevExpress.XtraEditors.SimpleButton btnDatabasePath;
        private DevExpress.XtraEditors.TextEdit textEditDatabasePath;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabRegionSettings;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraTab.XtraTabPage tabPageGlobal;
        private DevExpress.XtraVerticalGrid.PropertyGridControl globalSettingsPropertyGrid;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryCombo;
        private DevExpress.XtraTab.XtraTabPage tabLanguage;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private Manager.DevHelper.AdvancedGUI.MyCustomRadioGroup radioGroupLanguages;
        private DevExpress.XtraTab.XtraTabPage tabHeader;
        private DevExpress.XtraEditors.LabelControl lblField1;
        private DevExpress.XtraEditors.LabelControl lblField2;
        private DevExpress.XtraEditors.MemoEdit memoLocation;
        private DevExpress.XtraEditors.MemoEdit memoOperator;
        private DevExpress.XtraEditors.ButtonEdit btnGetOperator;
        private DevExpress.XtraEditors.ButtonEdit btnGetLocation;
        private DevExpress.XtraEditors.PictureEdit picLogoEdit;
        private DevExpress.XtraEditors.SimpleButton btnChangeLogo;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.CheckEdit checkCreateReportsNubersOfPages;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private DevExpress.XtraTab.XtraTabControl tabControlPrintOut;
        private DevExpress.XtraTab.XtraTabPage tabPrintout;
        private DevExpress.XtraTab.XtraTabPage tabBasicReport;
        private DevExpress.XtraEditors.SimpleButton btnBrowse2;
        private DevExpress.XtraEditors.SimpleButton btnBrowse1;
        private DevExpress.XtraEditors.LabelControl lbladdpictureDescription;
        private DevExpress.XtraEditors.PictureEdit picLogo2;
        private DevExpress.XtraEditors.PictureEdit picLogo1;
        private DevExpress.XtraEditors.SimpleButton btnClearLogoImage;
        private DevExpress.XtraEditors.SimpleButton btnClearLogo2;
        private DevExpress.XtraEditors.SimpleButton btnClearLogo1;
        private DevExpress.XtraEditors.LabelControl lblShortenNumber;
        private DevExpress.XtraEditors.TextEdit txtCuttedChrs;
        private DevExpress.XtraEditors.LabelControl lblShorten;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraTab.XtraTabPage tabCloud;
        private DevExpress.XtraEditors.PictureEdit picLoginStatus;
        private DevExpress.XtraEditors.SimpleButton btnCheckComm;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.LabelControl lblServerStatus;
        private DevExpress.XtraTab.XtraTabPage tabProReport;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckEdit chkShowAllMeasurement;
        private DevExpress.XtraEditors.CheckEdit chkUseCustomData;
        private DevExpress.XtraEditors.CheckEdit chkAutomaticDataSelection;
        private DevExpress.XtraEditors.LabelControl lblselectAffiliationData;
        private DevExpress.XtraEditors.LookUpEdit lookUpDelimiter;
        private DevExpress.XtraEditors.CheckEdit chkEachDataRow;
        private DevExpress.XtraEditors.CheckEdit chkDelimiterSelector;
        private DevExpress.XtraEditors.LabelControl lbldatapresentation;
        private DevExpress.XtraEditors.PanelControl pnlAffiliationFromFileGrids;
        private DevExpress.XtraEditors.TextEdit txtCloudPwd;
        private DevExpress.XtraEditors.LabelControl lblPWD;
        private DevExpress.XtraEditors.CheckEdit cloudAsDefaultSaveLocation;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraEditors.LabelControl CurrentApiEndpointValue;
        private DevExpress.XtraEditors.LabelControl CurrentApiEndpointLabel;
        private DevExpress.XtraEditors.CheckEdit expandedBasicReportCheckBox;
    }
}
