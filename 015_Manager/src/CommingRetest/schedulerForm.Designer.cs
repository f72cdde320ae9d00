namespace Manager.CommingRetest
{
    partial class schedulerForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(schedulerForm));
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnReload = new DevExpress.XtraBars.BarButtonItem();
            this.btnCreateSolrerel = new DevExpress.XtraBars.BarButtonItem();
            this.btnClose = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenFile = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemMarqueeProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar();
            this.marqueeBarEdit = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemMarqueeProgressBar2 = new DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar();
            this.btnDeleteAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrintPreview = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrint = new DevExpress.XtraBars.BarButtonItem();
            this.btnToPDF = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.pagePrint = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.schedulerStorage1 = new DevExpress.XtraScheduler.SchedulerStorage(this.components);
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRetest = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTestDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAppID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.lblTo = new DevExpress.XtraEditors.LabelControl();
            this.lblFrom = new DevExpress.XtraEditors.LabelControl();
            this.dateTo = new DevExpress.XtraEditors.DateEdit();
            this.dateFrom = new DevExpress.XtraEditors.DateEdit();
            this.lblNoRetests = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerStorage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFrom.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.btnReload,
            this.btnCreateSolrerel,
            this.btnClose,
            this.btnOpenFile,
            this.barEditItem1,
            this.marqueeBarEdit,
            this.btnDeleteAll,
            this.btnPrintPreview,
            this.btnPrint,
            this.btnToPDF});
            resources.ApplyResources(this.ribbon, "ribbon");
            this.ribbon.MaxItemId = 12;
            this.ribbon.Name = "ribbon";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1,
            this.repositoryItemMarqueeProgressBar1,
            this.repositoryItemMarqueeProgressBar2});
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbon_ShowCustomizationMenu);
            // 
            // btnReload
            // 
            resources.ApplyResources(this.btnReload, "btnReload");
            this.btnReload.Id = 1;
            this.btnReload.ImageOptions.LargeImage = global::Manager.Properties.Resources.reload_32;
            this.btnReload.Name = "btnReload";
            this.btnReload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReload_ItemClick);
            // 
            // btnCreateSolrerel
            // 
            resources.ApplyResources(this.btnCreateSolrerel, "btnCreateSolrerel");
            this.btnCreateSolrerel.Id = 2;
            this.btnCreateSolrerel.ImageOptions.LargeImage = global::Manager.Properties.Resources.new_product_32;
            this.btnCreateSolrerel.Name = "btnCreateSolrerel";
            this.btnCreateSolrerel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreateSolrerel_ItemClick);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Id = 3;
            this.btnClose.ImageOptions.LargeImage = global::Manager.Properties.Resources.close_32;
            this.btnClose.Name = "btnClose";
            this.btnClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClose_ItemClick);
            // 
            // btnOpenFile
            // 
            resources.ApplyResources(this.btnOpenFile, "btnOpenFile");
            this.btnOpenFile.Id = 4;
            this.btnOpenFile.ImageOptions.LargeImage = global::Manager.Properties.Resources.frames_32;
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpenFile_ItemClick);
            // 
            // barEditItem1
            // 
            this.barEditItem1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barEditItem1, "barEditItem1");
            this.barEditItem1.Edit = this.repositoryItemMarqueeProgressBar1;
            this.barEditItem1.Id = 6;
            this.barEditItem1.Name = "barEditItem1";
            // 
            // repositoryItemMarqueeProgressBar1
            // 
            this.repositoryItemMarqueeProgressBar1.Name = "repositoryItemMarqueeProgressBar1";
            // 
            // marqueeBarEdit
            // 
            this.marqueeBarEdit.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.marqueeBarEdit.AllowRightClickInMenu = false;
            resources.ApplyResources(this.marqueeBarEdit, "marqueeBarEdit");
            this.marqueeBarEdit.Edit = this.repositoryItemMarqueeProgressBar2;
            this.marqueeBarEdit.Id = 7;
            this.marqueeBarEdit.Name = "marqueeBarEdit";
            // 
            // repositoryItemMarqueeProgressBar2
            // 
            this.repositoryItemMarqueeProgressBar2.MarqueeWidth = 25;
            this.repositoryItemMarqueeProgressBar2.Name = "repositoryItemMarqueeProgressBar2";
            // 
            // btnDeleteAll
            // 
            resources.ApplyResources(this.btnDeleteAll, "btnDeleteAll");
            this.btnDeleteAll.Id = 8;
            this.btnDeleteAll.ImageOptions.LargeImage = global::Manager.Properties.Resources.trash_can_32;
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnDeleteAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteAll_ItemClick);
            // 
            // btnPrintPreview
            // 
            resources.ApplyResources(this.btnPrintPreview, "btnPrintPreview");
            this.btnPrintPreview.Id = 9;
            this.btnPrintPreview.ImageOptions.LargeImage = global::Manager.Properties.Resources.print_32;
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnToPDF_ItemClick);
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Id = 10;
            this.btnPrint.ImageOptions.LargeImage = global::Manager.Properties.Resources.print_32;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // btnToPDF
            // 
            resources.ApplyResources(this.btnToPDF, "btnToPDF");
            this.btnToPDF.Id = 11;
            this.btnToPDF.ImageOptions.LargeImage = global::Manager.Properties.Resources.acrobat;
            this.btnToPDF.Name = "btnToPDF";
            this.btnToPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnToPDF_ItemClick_1);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.pagePrint});
            this.ribbonPage1.Name = "ribbonPage1";
            resources.ApplyResources(this.ribbonPage1, "ribbonPage1");
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.btnReload);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnCreateSolrerel);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnOpenFile);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnDeleteAll);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnClose);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
            // 
            // pagePrint
            // 
            this.pagePrint.ItemLinks.Add(this.btnPrintPreview);
            this.pagePrint.ItemLinks.Add(this.btnPrint);
            this.pagePrint.ItemLinks.Add(this.btnToPDF);
            this.pagePrint.Name = "pagePrint";
            this.pagePrint.ShowCaptionButton = false;
            resources.ApplyResources(this.pagePrint, "pagePrint");
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.marqueeBarEdit);
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.MenuManager = this.ribbon;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseClick);
            // 
            // gridView1
            // 
            this.gridView1.AppearancePrint.Row.Options.UseTextOptions = true;
            this.gridView1.AppearancePrint.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCaption,
            this.colRetest,
            this.colPath,
            this.colTestDate,
            this.colAppID,
            this.colLocation});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.GroupCount = 1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsPrint.RtfPageFooter = resources.GetString("gridView1.OptionsPrint.RtfPageFooter");
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.RowAutoHeight = true;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRetest, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridView1_RowClick);
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
            this.gridView1.PrintInitialize += new DevExpress.XtraGrid.Views.Base.PrintInitializeEventHandler(this.gridView1_PrintInitialize);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // colCaption
            // 
            resources.ApplyResources(this.colCaption, "colCaption");
            this.colCaption.FieldName = "Caption";
            this.colCaption.Name = "colCaption";
            this.colCaption.OptionsColumn.AllowEdit = false;
            this.colCaption.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colCaption.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colCaption.OptionsColumn.AllowMove = false;
            this.colCaption.OptionsColumn.AllowShowHide = false;
            this.colCaption.OptionsColumn.ShowInCustomizationForm = false;
            this.colCaption.OptionsColumn.ShowInExpressionEditor = false;
            this.colCaption.OptionsFilter.AllowAutoFilter = false;
            this.colCaption.OptionsFilter.AllowFilter = false;
            // 
            // colRetest
            // 
            resources.ApplyResources(this.colRetest, "colRetest");
            this.colRetest.DisplayFormat.FormatString = "d";
            this.colRetest.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colRetest.FieldName = "RetestDate";
            this.colRetest.Name = "colRetest";
            this.colRetest.OptionsColumn.AllowEdit = false;
            this.colRetest.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colRetest.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colRetest.OptionsColumn.AllowMove = false;
            this.colRetest.OptionsColumn.AllowShowHide = false;
            this.colRetest.OptionsColumn.ShowInCustomizationForm = false;
            this.colRetest.OptionsColumn.ShowInExpressionEditor = false;
            this.colRetest.OptionsFilter.AllowFilter = false;
            // 
            // colPath
            // 
            resources.ApplyResources(this.colPath, "colPath");
            this.colPath.FieldName = "FullPath";
            this.colPath.Name = "colPath";
            this.colPath.OptionsColumn.AllowEdit = false;
            this.colPath.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPath.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colPath.OptionsColumn.AllowMove = false;
            this.colPath.OptionsColumn.AllowShowHide = false;
            this.colPath.OptionsColumn.ShowInCustomizationForm = false;
            this.colPath.OptionsColumn.ShowInExpressionEditor = false;
            this.colPath.OptionsFilter.AllowAutoFilter = false;
            this.colPath.OptionsFilter.AllowFilter = false;
            // 
            // colTestDate
            // 
            resources.ApplyResources(this.colTestDate, "colTestDate");
            this.colTestDate.DisplayFormat.FormatString = "d";
            this.colTestDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colTestDate.FieldName = "TestDate";
            this.colTestDate.Name = "colTestDate";
            this.colTestDate.OptionsColumn.AllowEdit = false;
            this.colTestDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colTestDate.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colTestDate.OptionsColumn.AllowMove = false;
            this.colTestDate.OptionsColumn.AllowShowHide = false;
            this.colTestDate.OptionsColumn.ShowInCustomizationForm = false;
            this.colTestDate.OptionsColumn.ShowInExpressionEditor = false;
            this.colTestDate.OptionsFilter.AllowAutoFilter = false;
            this.colTestDate.OptionsFilter.AllowFilter = false;
            // 
            // colAppID
            // 
            resources.ApplyResources(this.colAppID, "colAppID");
            this.colAppID.FieldName = "AppID";
            this.colAppID.Name = "colAppID";
            this.colAppID.OptionsColumn.AllowEdit = false;
            this.colAppID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colAppID.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colAppID.OptionsColumn.AllowMove = false;
            this.colAppID.OptionsColumn.AllowShowHide = false;
            this.colAppID.OptionsColumn.ShowInCustomizationForm = false;
            this.colAppID.OptionsColumn.ShowInExpressionEditor = false;
            this.colAppID.OptionsFilter.AllowAutoFilter = false;
            this.colAppID.OptionsFilter.AllowFilter = false;
            // 
            // colLocation
            // 
            resources.ApplyResources(this.colLocation, "colLocation");
            this.colLocation.FieldName = "Location";
            this.colLocation.Name = "colLocation";
            this.colLocation.OptionsColumn.AllowEdit = false;
            this.colLocation.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colLocation.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colLocation.OptionsColumn.AllowMove = false;
            this.colLocation.OptionsColumn.AllowShowHide = false;
            this.colLocation.OptionsColumn.ShowInCustomizationForm = false;
            this.colLocation.OptionsColumn.ShowInExpressionEditor = false;
            this.colLocation.OptionsFilter.AllowAutoFilter = false;
            this.colLocation.OptionsFilter.AllowFilter = false;
            // 
            // popupMenu1
            // 
            this.popupMenu1.ItemLinks.Add(this.btnOpenFile);
            this.popupMenu1.ItemLinks.Add(this.btnCreateSolrerel);
            this.popupMenu1.ItemLinks.Add(this.btnReload);
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.Ribbon = this.ribbon;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.lblTo);
            this.panelControl1.Controls.Add(this.lblFrom);
            this.panelControl1.Controls.Add(this.dateTo);
            this.panelControl1.Controls.Add(this.dateFrom);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // lblTo
            // 
            resources.ApplyResources(this.lblTo, "lblTo");
            this.lblTo.Name = "lblTo";
            // 
            // lblFrom
            // 
            resources.ApplyResources(this.lblFrom, "lblFrom");
            this.lblFrom.Name = "lblFrom";
            // 
            // dateTo
            // 
            resources.ApplyResources(this.dateTo, "dateTo");
            this.dateTo.MenuManager = this.ribbon;
            this.dateTo.Name = "dateTo";
            this.dateTo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateTo.Properties.Buttons"))))});
            this.dateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateTo.Properties.CalendarTimeProperties.Buttons"))))});
            this.dateTo.EditValueChanged += new System.EventHandler(this.dateTo_EditValueChanged);
            this.dateTo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.date_KeyUp);
            // 
            // dateFrom
            // 
            resources.ApplyResources(this.dateFrom, "dateFrom");
            this.dateFrom.MenuManager = this.ribbon;
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateFrom.Properties.Buttons"))))});
            this.dateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateFrom.Properties.CalendarTimeProperties.Buttons"))))});
            this.dateFrom.EditValueChanged += new System.EventHandler(this.dateFrom_EditValueChanged);
            this.dateFrom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.date_KeyUp);
            // 
            // lblNoRetests
            // 
            resources.ApplyResources(this.lblNoRetests, "lblNoRetests");
            this.lblNoRetests.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblNoRetests.Appearance.Font")));
            this.lblNoRetests.Appearance.Options.UseFont = true;
            this.lblNoRetests.Name = "lblNoRetests";
            // 
            // schedulerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNoRetests);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.Name = "schedulerForm";
            this.Ribbon = this.ribbon;
            this.StatusBar = this.ribbonStatusBar;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.schedulerForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.schedulerForm_FormClosed);
            this.Load += new System.EventHandler(this.SchedForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerStorage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFrom.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage1;
        private DevExpress.XtraBars.BarButtonItem btnReload;
        private DevExpress.XtraBars.BarButtonItem btnCreateSolrerel;
        private DevExpress.XtraBars.BarButtonItem btnClose;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colCaption;
        private DevExpress.XtraGrid.Columns.GridColumn colRetest;
        private DevExpress.XtraGrid.Columns.GridColumn colPath;
        private DevExpress.XtraBars.BarButtonItem btnOpenFile;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl lblTo;
        private DevExpress.XtraEditors.LabelControl lblFrom;
        private DevExpress.XtraEditors.DateEdit dateTo;
        private DevExpress.XtraEditors.DateEdit dateFrom;
        private DevExpress.XtraEditors.LabelControl lblNoRetests;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar repositoryItemMarqueeProgressBar1;
        private DevExpress.XtraBars.BarEditItem marqueeBarEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar repositoryItemMarqueeProgressBar2;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraGrid.Columns.GridColumn colTestDate;
        private DevExpress.XtraGrid.Columns.GridColumn colAppID;
        private DevExpress.XtraGrid.Columns.GridColumn colLocation;
        private DevExpress.XtraBars.BarButtonItem btnDeleteAll;
        private DevExpress.XtraBars.BarButtonItem btnPrintPreview;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup pagePrint;
        private DevExpress.XtraBars.BarButtonItem btnPrint;
        private DevExpress.XtraBars.BarButtonItem btnToPDF;
    }
}
