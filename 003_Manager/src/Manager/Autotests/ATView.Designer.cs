namespace Manager.Autotests
{
    partial class ATView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ATView));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView2 = new Manager.DevHelper.AdvancedGUI.RowSizingDisabledGridView();
            this.colCommandName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDown = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl1 = new Manager.DevHelper.AdvancedGUI.RowSizingDisabledGridControl();
            this.gridView1 = new Manager.DevHelper.AdvancedGUI.RowSizingDisabledGridView();
            this.colStepName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSettings = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.bbiDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCopy = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPastebefore = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPasteAfter = new DevExpress.XtraBars.BarButtonItem();
            this.btnBrowseCustomInspectionFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCopyCommand = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDeleteCommand = new DevExpress.XtraBars.BarButtonItem();
            this.bbitPasteCommandBefore = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPasteCommandAfter = new DevExpress.XtraBars.BarButtonItem();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.headerPanel = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.SummaryPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.lblAutotestName = new DevExpress.XtraEditors.LabelControl();
            this.pmRightClick = new DevExpress.XtraBars.PopupMenu(this.components);
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
            this.tabMeasurements = new DevExpress.XtraTab.XtraTabPage();
            this.measurementsGridControl = new Manager.ExtendedControls.NoEmptyGroupsGridControl();
            this.measurementsGridView = new Manager.ExtendedControls.NoEmptyGroupsGridView();
            this.measurementGroupColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.measurementCaptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabInspection = new DevExpress.XtraTab.XtraTabPage();
            this.inspectionsGridControl = new Manager.ExtendedControls.NoEmptyGroupsGridControl();
            this.inspectionsGridView = new Manager.ExtendedControls.NoEmptyGroupsGridView();
            this.inspectionGroupColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.inspectionCaptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabCustomInspection = new DevExpress.XtraTab.XtraTabPage();
            this.lblBrowse = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.customInsepctionGridControl = new DevExpress.XtraGrid.GridControl();
            this.customInspectionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FlowCommandsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridCommandsDefinitions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.mainPanel = new DevExpress.XtraEditors.PanelControl();
            this.flowLayoutPanel1 = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl2 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.propertyPanel = new DevExpress.XtraEditors.PanelControl();
            this.checkSwitchAdapter = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.lblAutotestCode = new DevExpress.XtraEditors.LabelControl();
            this.chkReadonly = new DevExpress.XtraEditors.CheckEdit();
            this.txtAT_Code = new DevExpress.XtraEditors.TextEdit();
            this.checkInstructedPerson = new DevExpress.XtraEditors.CheckEdit();
            this.pnlLock = new DevExpress.XtraEditors.PanelControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.dragDropEvents1 = new DevExpress.Utils.DragDrop.DragDropEvents(this.components);
            this.dragDropEvents3 = new DevExpress.Utils.DragDrop.DragDropEvents(this.components);
            this.dragDropEvents4 = new DevExpress.Utils.DragDrop.DragDropEvents(this.components);
            this.dragDropEvents5 = new DevExpress.Utils.DragDrop.DragDropEvents(this.components);
            this.dragDropEvents2 = new DevExpress.Utils.DragDrop.DragDropEvents(this.components);
            this.pmRightClickCommand = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).BeginInit();
            this.headerPanel.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SummaryPopupContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmRightClick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            this.tabMeasurements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridView)).BeginInit();
            this.tabInspection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inspectionsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inspectionsGridView)).BeginInit();
            this.tabCustomInspection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customInsepctionGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customInspectionGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlowCommandsGroupControl)).BeginInit();
            this.FlowCommandsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCommandsDefinitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).BeginInit();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayoutPanel1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.xtraScrollableControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyPanel)).BeginInit();
            this.propertyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkSwitchAdapter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadonly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAT_Code.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInstructedPerson.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLock)).BeginInit();
            this.pnlLock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmRightClickCommand)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            this.gridView2.Appearance.FixedLine.BackColor = System.Drawing.Color.SkyBlue;
            this.gridView2.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridView2.Appearance.FocusedCell.BackColor = System.Drawing.Color.SkyBlue;
            this.gridView2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView2.Appearance.FocusedRow.BackColor = System.Drawing.Color.Orange;
            this.gridView2.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView2.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.SkyBlue;
            this.gridView2.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridView2.Appearance.HorzLine.BackColor = System.Drawing.Color.SkyBlue;
            this.gridView2.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridView2.Appearance.Row.BackColor = System.Drawing.Color.SkyBlue;
            this.gridView2.Appearance.Row.Options.UseBackColor = true;
            this.gridView2.Appearance.RowSeparator.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridView2.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridView2.Appearance.SelectedRow.BackColor = System.Drawing.Color.SkyBlue;
            this.gridView2.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridView2.Appearance.VertLine.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridView2.Appearance.VertLine.Options.UseBackColor = true;
            this.gridView2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCommandName,
            this.colUp,
            this.colDown});
            this.gridView2.DetailHeight = 10000;
            this.gridView2.FixedLineWidth = 1;
            this.gridView2.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsBehavior.ReadOnly = true;
            this.gridView2.OptionsDetail.ShowDetailTabs = false;
            this.gridView2.OptionsMenu.EnableColumnMenu = false;
            this.gridView2.OptionsMenu.EnableFooterMenu = false;
            this.gridView2.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView2.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView2.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView2.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView2.OptionsMenu.ShowSplitItem = false;
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridView2.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView2.OptionsView.ShowColumnHeaders = false;
            this.gridView2.OptionsView.ShowDetailButtons = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            this.gridView2.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView2.RowSeparatorHeight = 8;
            this.gridView2.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView2.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView2_CustomDrawCell);
            this.gridView2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridView2_MouseUpClick);
            this.gridView2.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView2_MouseWheel);
            this.gridView2.DoubleClick += new System.EventHandler(this.gridView2_DoubleClick);
            this.gridView2.RowCountChanged += new System.EventHandler(this.gridView2_RowCountChanged);
            // 
            // colCommandName
            // 
            resources.ApplyResources(this.colCommandName, "colCommandName");
            this.colCommandName.FieldName = "Caption";
            this.colCommandName.Name = "colCommandName";
            // 
            // colUp
            // 
            resources.ApplyResources(this.colUp, "colUp");
            this.colUp.MaxWidth = 20;
            this.colUp.Name = "colUp";
            // 
            // colDown
            // 
            resources.ApplyResources(this.colDown, "colDown");
            this.colDown.MaxWidth = 20;
            this.colDown.Name = "colDown";
            // 
            // gridControl1
            // 
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "Commands";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.MenuManager = this.barManager1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ToolTipController = this.toolTipController1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            this.gridControl1.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(this.gridControl1_FocusedViewChanged);
            // 
            // gridView1
            // 
            this.gridView1.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            this.gridView1.Appearance.Empty.Options.UseBackColor = true;
            this.gridView1.Appearance.FixedLine.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridView1.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridView1.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridView1.Appearance.HorzLine.BackColor = System.Drawing.Color.Black;
            this.gridView1.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridView1.Appearance.Row.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridView1.Appearance.Row.Options.UseBackColor = true;
            this.gridView1.Appearance.SelectedRow.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridView1.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.VertLine.BackColor = System.Drawing.Color.Black;
            this.gridView1.Appearance.VertLine.Options.UseBackColor = true;
            this.behaviorManager1.SetBehaviors(this.gridView1, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.DragDrop.DragDropBehavior.Create(typeof(DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource), true, true, true, true, this.dragDropEvents1)))});
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colStepName,
            this.colSettings});
            this.gridView1.DetailHeight = 10000;
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView1.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridView1.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView1.OptionsView.ShowColumnHeaders = false;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.RowSeparatorHeight = 5;
            this.gridView1.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.gridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            this.gridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseUp);
            this.gridView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView2_MouseWheel);
            // 
            // colStepName
            // 
            resources.ApplyResources(this.colStepName, "colStepName");
            this.colStepName.FieldName = "Name";
            this.colStepName.Name = "colStepName";
            this.colStepName.OptionsColumn.AllowEdit = false;
            this.colStepName.OptionsColumn.AllowFocus = false;
            this.colStepName.OptionsColumn.AllowMove = false;
            this.colStepName.OptionsColumn.AllowShowHide = false;
            this.colStepName.OptionsColumn.AllowSize = false;
            this.colStepName.OptionsColumn.ReadOnly = true;
            // 
            // colSettings
            // 
            this.colSettings.AppearanceCell.Options.UseTextOptions = true;
            this.colSettings.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colSettings, "colSettings");
            this.colSettings.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("colSettings.ImageOptions.Alignment")));
            this.colSettings.ImageOptions.Image = global::AutoSequenceEditor.Properties.Resources.Settings_black_16;
            this.colSettings.Name = "colSettings";
            this.colSettings.OptionsColumn.AllowEdit = false;
            this.colSettings.OptionsColumn.AllowFocus = false;
            this.colSettings.OptionsColumn.AllowMove = false;
            this.colSettings.OptionsColumn.AllowShowHide = false;
            this.colSettings.OptionsColumn.AllowSize = false;
            this.colSettings.OptionsColumn.ReadOnly = true;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiDelete,
            this.bbiCopy,
            this.bbiPastebefore,
            this.bbiPasteAfter,
            this.btnBrowseCustomInspectionFile,
            this.btnRefresh,
            this.bbiCopyCommand,
            this.bbiDeleteCommand,
            this.bbitPasteCommandBefore,
            this.bbiPasteCommandAfter});
            this.barManager1.MaxItemId = 10;
            this.barManager1.ShowCloseButton = true;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // bbiDelete
            // 
            resources.ApplyResources(this.bbiDelete, "bbiDelete");
            this.bbiDelete.Id = 0;
            this.bbiDelete.Name = "bbiDelete";
            this.bbiDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDelete_ItemClick);
            // 
            // bbiCopy
            // 
            resources.ApplyResources(this.bbiCopy, "bbiCopy");
            this.bbiCopy.Id = 1;
            this.bbiCopy.Name = "bbiCopy";
            this.bbiCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCopy_ItemClick);
            // 
            // bbiPastebefore
            // 
            resources.ApplyResources(this.bbiPastebefore, "bbiPastebefore");
            this.bbiPastebefore.Id = 2;
            this.bbiPastebefore.Name = "bbiPastebefore";
            this.bbiPastebefore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPasteBefore_ItemClick);
            // 
            // bbiPasteAfter
            // 
            resources.ApplyResources(this.bbiPasteAfter, "bbiPasteAfter");
            this.bbiPasteAfter.Id = 3;
            this.bbiPasteAfter.Name = "bbiPasteAfter";
            this.bbiPasteAfter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPasteAfter_ItemClick);
            // 
            // btnBrowseCustomInspectionFile
            // 
            resources.ApplyResources(this.btnBrowseCustomInspectionFile, "btnBrowseCustomInspectionFile");
            this.btnBrowseCustomInspectionFile.Id = 4;
            this.btnBrowseCustomInspectionFile.Name = "btnBrowseCustomInspectionFile";
            this.btnBrowseCustomInspectionFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBrowseCustomInspectionFile_ItemClick);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Id = 5;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefresh_ItemClick);
            // 
            // bbiCopyCommand
            // 
            resources.ApplyResources(this.bbiCopyCommand, "bbiCopyCommand");
            this.bbiCopyCommand.Id = 6;
            this.bbiCopyCommand.Name = "bbiCopyCommand";
            this.bbiCopyCommand.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCopyCommand_ItemClick);
            // 
            // bbiDeleteCommand
            // 
            resources.ApplyResources(this.bbiDeleteCommand, "bbiDeleteCommand");
            this.bbiDeleteCommand.Id = 7;
            this.bbiDeleteCommand.Name = "bbiDeleteCommand";
            this.bbiDeleteCommand.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDeleteCommand_ItemClick);
            // 
            // bbitPasteCommandBefore
            // 
            resources.ApplyResources(this.bbitPasteCommandBefore, "bbitPasteCommandBefore");
            this.bbitPasteCommandBefore.Id = 8;
            this.bbitPasteCommandBefore.Name = "bbitPasteCommandBefore";
            this.bbitPasteCommandBefore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbitPasteCommandBefore_ItemClick);
            // 
            // bbiPasteCommandAfter
            // 
            resources.ApplyResources(this.bbiPasteCommandAfter, "bbiPasteCommandAfter");
            this.bbiPasteCommandAfter.Id = 9;
            this.bbiPasteCommandAfter.Name = "bbiPasteCommandAfter";
            this.bbiPasteCommandAfter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPasteCommandAfter_ItemClick);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AutoPopDelay = 3000;
            this.toolTipController1.CloseOnClick = DevExpress.Utils.DefaultBoolean.False;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.xtraScrollableControl1);
            this.headerPanel.Controls.Add(this.SummaryPopupContainer);
            this.headerPanel.Controls.Add(this.pictureEdit1);
            this.headerPanel.Controls.Add(this.lblAutotestName);
            resources.ApplyResources(this.headerPanel, "headerPanel");
            this.headerPanel.Name = "headerPanel";
            // 
            // xtraScrollableControl1
            // 
            resources.ApplyResources(this.xtraScrollableControl1, "xtraScrollableControl1");
            this.xtraScrollableControl1.Controls.Add(this.lblDescription);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.DoubleClick += new System.EventHandler(this.showAutotestHeaderForm);
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.DoubleClick += new System.EventHandler(this.showAutotestHeaderForm);
            // 
            // SummaryPopupContainer
            // 
            this.SummaryPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            resources.ApplyResources(this.SummaryPopupContainer, "SummaryPopupContainer");
            this.SummaryPopupContainer.Manager = this.barManager1;
            this.SummaryPopupContainer.Name = "SummaryPopupContainer";
            this.SummaryPopupContainer.ShowSizeGrip = true;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pictureEdit1, "pictureEdit1");
            this.pictureEdit1.MenuManager = this.barManager1;
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.AllowFocused = false;
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.pictureEdit1.Properties.NullText = resources.GetString("pictureEdit1.Properties.NullText");
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit1.ShowToolTips = false;
            this.pictureEdit1.DoubleClick += new System.EventHandler(this.showAutotestHeaderForm);
            // 
            // lblAutotestName
            // 
            this.lblAutotestName.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblAutotestName.Appearance.Font")));
            this.lblAutotestName.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblAutotestName.Appearance.Options.UseFont = true;
            this.lblAutotestName.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblAutotestName, "lblAutotestName");
            this.lblAutotestName.Name = "lblAutotestName";
            this.lblAutotestName.DoubleClick += new System.EventHandler(this.showAutotestHeaderForm);
            // 
            // pmRightClick
            // 
            this.pmRightClick.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPastebefore),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPasteAfter),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDelete)});
            this.pmRightClick.Manager = this.barManager1;
            this.pmRightClick.Name = "pmRightClick";
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.Controls.Add(this.groupControl1);
            this.panelControl2.Controls.Add(this.FlowCommandsGroupControl);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.Controls.Add(this.xtraTabControl2);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // xtraTabControl2
            // 
            resources.ApplyResources(this.xtraTabControl2, "xtraTabControl2");
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.SelectedTabPage = this.tabMeasurements;
            this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMeasurements,
            this.tabInspection,
            this.tabCustomInspection});
            this.xtraTabControl2.MouseHover += new System.EventHandler(this.xtraTabControl2_MouseHover);
            // 
            // tabMeasurements
            // 
            this.tabMeasurements.Controls.Add(this.measurementsGridControl);
            this.tabMeasurements.Name = "tabMeasurements";
            resources.ApplyResources(this.tabMeasurements, "tabMeasurements");
            this.tabMeasurements.Tag = "1";
            // 
            // measurementsGridControl
            // 
            resources.ApplyResources(this.measurementsGridControl, "measurementsGridControl");
            this.measurementsGridControl.MainView = this.measurementsGridView;
            this.measurementsGridControl.MenuManager = this.barManager1;
            this.measurementsGridControl.Name = "measurementsGridControl";
            this.measurementsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.measurementsGridView});
            // 
            // measurementsGridView
            // 
            this.behaviorManager1.SetBehaviors(this.measurementsGridView, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.DragDrop.DragDropBehavior.Create(typeof(DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource), true, true, false, true, this.dragDropEvents3)))});
            this.measurementsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.measurementGroupColumn,
            this.measurementCaptionColumn});
            this.measurementsGridView.GridControl = this.measurementsGridControl;
            this.measurementsGridView.GroupCount = 1;
            resources.ApplyResources(this.measurementsGridView, "measurementsGridView");
            this.measurementsGridView.Name = "measurementsGridView";
            this.measurementsGridView.OptionsBehavior.Editable = false;
            this.measurementsGridView.OptionsView.ShowColumnHeaders = false;
            this.measurementsGridView.OptionsView.ShowGroupPanel = false;
            this.measurementsGridView.OptionsView.ShowIndicator = false;
            this.measurementsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.measurementGroupColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.measurementsGridView.DoubleClick += new System.EventHandler(this.MeasurementsGridView_DoubleClick);
            // 
            // measurementGroupColumn
            // 
            resources.ApplyResources(this.measurementGroupColumn, "measurementGroupColumn");
            this.measurementGroupColumn.FieldName = "Group.Caption";
            this.measurementGroupColumn.Name = "measurementGroupColumn";
            // 
            // measurementCaptionColumn
            // 
            resources.ApplyResources(this.measurementCaptionColumn, "measurementCaptionColumn");
            this.measurementCaptionColumn.FieldName = "Item.Caption";
            this.measurementCaptionColumn.Name = "measurementCaptionColumn";
            // 
            // tabInspection
            // 
            this.tabInspection.Controls.Add(this.inspectionsGridControl);
            this.tabInspection.Name = "tabInspection";
            resources.ApplyResources(this.tabInspection, "tabInspection");
            this.tabInspection.Tag = "2";
            // 
            // inspectionsGridControl
            // 
            resources.ApplyResources(this.inspectionsGridControl, "inspectionsGridControl");
            this.inspectionsGridControl.MainView = this.inspectionsGridView;
            this.inspectionsGridControl.MenuManager = this.barManager1;
            this.inspectionsGridControl.Name = "inspectionsGridControl";
            this.inspectionsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.inspectionsGridView});
            // 
            // inspectionsGridView
            // 
            this.behaviorManager1.SetBehaviors(this.inspectionsGridView, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.DragDrop.DragDropBehavior.Create(typeof(DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource), true, true, false, true, this.dragDropEvents4)))});
            this.inspectionsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.inspectionGroupColumn,
            this.inspectionCaptionColumn});
            this.inspectionsGridView.GridControl = this.inspectionsGridControl;
            this.inspectionsGridView.GroupCount = 1;
            resources.ApplyResources(this.inspectionsGridView, "inspectionsGridView");
            this.inspectionsGridView.Name = "inspectionsGridView";
            this.inspectionsGridView.OptionsBehavior.Editable = false;
            this.inspectionsGridView.OptionsView.ShowColumnHeaders = false;
            this.inspectionsGridView.OptionsView.ShowGroupPanel = false;
            this.inspectionsGridView.OptionsView.ShowIndicator = false;
            this.inspectionsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.inspectionGroupColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.inspectionsGridView.DoubleClick += new System.EventHandler(this.InspectionsGridView_DoubleClick);
            // 
            // inspectionGroupColumn
            // 
            resources.ApplyResources(this.inspectionGroupColumn, "inspectionGroupColumn");
            this.inspectionGroupColumn.FieldName = "Group.Caption";
            this.inspectionGroupColumn.Name = "inspectionGroupColumn";
            // 
            // inspectionCaptionColumn
            // 
            resources.ApplyResources(this.inspectionCaptionColumn, "inspectionCaptionColumn");
            this.inspectionCaptionColumn.FieldName = "Item.Caption";
            this.inspectionCaptionColumn.Name = "inspectionCaptionColumn";
            // 
            // tabCustomInspection
            // 
            this.tabCustomInspection.Controls.Add(this.lblBrowse);
            this.tabCustomInspection.Controls.Add(this.customInsepctionGridControl);
            resources.ApplyResources(this.tabCustomInspection, "tabCustomInspection");
            this.tabCustomInspection.Name = "tabCustomInspection";
            this.tabCustomInspection.PageVisible = false;
            this.tabCustomInspection.Tag = "3";
            // 
            // lblBrowse
            // 
            this.lblBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lblBrowse, "lblBrowse");
            this.lblBrowse.Name = "lblBrowse";
            this.lblBrowse.Click += new System.EventHandler(this.lblBrowse_Click);
            // 
            // customInsepctionGridControl
            // 
            resources.ApplyResources(this.customInsepctionGridControl, "customInsepctionGridControl");
            this.customInsepctionGridControl.MainView = this.customInspectionGridView;
            this.customInsepctionGridControl.MenuManager = this.barManager1;
            this.customInsepctionGridControl.Name = "customInsepctionGridControl";
            this.customInsepctionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.customInspectionGridView});
            this.customInsepctionGridControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.customInsepctionGridControl_MouseClick);
            // 
            // customInspectionGridView
            // 
            this.behaviorManager1.SetBehaviors(this.customInspectionGridView, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.DragDrop.DragDropBehavior.Create(typeof(DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource), true, true, false, true, this.dragDropEvents5)))});
            this.customInspectionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName});
            this.customInspectionGridView.GridControl = this.customInsepctionGridControl;
            this.customInspectionGridView.Name = "customInspectionGridView";
            this.customInspectionGridView.OptionsBehavior.Editable = false;
            this.customInspectionGridView.OptionsDetail.EnableMasterViewMode = false;
            this.customInspectionGridView.OptionsView.ShowColumnHeaders = false;
            this.customInspectionGridView.OptionsView.ShowGroupPanel = false;
            this.customInspectionGridView.OptionsView.ShowIndicator = false;
            this.customInspectionGridView.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            // 
            // FlowCommandsGroupControl
            // 
            this.FlowCommandsGroupControl.Controls.Add(this.gridControl2);
            resources.ApplyResources(this.FlowCommandsGroupControl, "FlowCommandsGroupControl");
            this.FlowCommandsGroupControl.Name = "FlowCommandsGroupControl";
            // 
            // gridControl2
            // 
            resources.ApplyResources(this.gridControl2, "gridControl2");
            this.gridControl2.MainView = this.gridCommandsDefinitions;
            this.gridControl2.MenuManager = this.barManager1;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridCommandsDefinitions});
            // 
            // gridCommandsDefinitions
            // 
            this.gridCommandsDefinitions.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            this.gridCommandsDefinitions.Appearance.Empty.Options.UseBackColor = true;
            this.gridCommandsDefinitions.Appearance.FocusedRow.BackColor = System.Drawing.Color.SkyBlue;
            this.gridCommandsDefinitions.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridCommandsDefinitions.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.SkyBlue;
            this.gridCommandsDefinitions.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridCommandsDefinitions.Appearance.Row.BackColor = System.Drawing.Color.SkyBlue;
            this.gridCommandsDefinitions.Appearance.Row.Options.UseBackColor = true;
            this.gridCommandsDefinitions.Appearance.RowSeparator.BackColor = System.Drawing.Color.Transparent;
            this.gridCommandsDefinitions.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridCommandsDefinitions.Appearance.SelectedRow.BackColor = System.Drawing.Color.SkyBlue;
            this.gridCommandsDefinitions.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridCommandsDefinitions.Appearance.TopNewRow.BackColor = System.Drawing.Color.SkyBlue;
            this.gridCommandsDefinitions.Appearance.TopNewRow.Options.UseBackColor = true;
            this.behaviorManager1.SetBehaviors(this.gridCommandsDefinitions, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.DragDrop.DragDropBehavior.Create(typeof(DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource), true, true, false, true, this.dragDropEvents2)))});
            this.gridCommandsDefinitions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridCommandsDefinitions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridCaption});
            this.gridCommandsDefinitions.GridControl = this.gridControl2;
            this.gridCommandsDefinitions.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridCommandsDefinitions.Name = "gridCommandsDefinitions";
            this.gridCommandsDefinitions.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridCommandsDefinitions.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridCommandsDefinitions.OptionsBehavior.Editable = false;
            this.gridCommandsDefinitions.OptionsBehavior.ReadOnly = true;
            this.gridCommandsDefinitions.OptionsDetail.AllowZoomDetail = false;
            this.gridCommandsDefinitions.OptionsDetail.EnableMasterViewMode = false;
            this.gridCommandsDefinitions.OptionsDetail.ShowDetailTabs = false;
            this.gridCommandsDefinitions.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridCommandsDefinitions.OptionsView.ShowColumnHeaders = false;
            this.gridCommandsDefinitions.OptionsView.ShowDetailButtons = false;
            this.gridCommandsDefinitions.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridCommandsDefinitions.OptionsView.ShowGroupPanel = false;
            this.gridCommandsDefinitions.OptionsView.ShowIndicator = false;
            this.gridCommandsDefinitions.RowSeparatorHeight = 8;
            this.gridCommandsDefinitions.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridCommandsDefinitions.DragObjectStart += new DevExpress.XtraGrid.Views.Base.DragObjectStartEventHandler(this.gridCommandsDefinitions_DragObjectStart);
            // 
            // gridCaption
            // 
            resources.ApplyResources(this.gridCaption, "gridCaption");
            this.gridCaption.FieldName = "Caption";
            this.gridCaption.Name = "gridCaption";
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.panelControl3.Name = "panelControl3";
            // 
            // mainPanel
            // 
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.Controls.Add(this.flowLayoutPanel1);
            this.mainPanel.Controls.Add(this.propertyPanel);
            this.mainPanel.Controls.Add(this.headerPanel);
            this.mainPanel.Name = "mainPanel";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.xtraScrollableControl2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // xtraScrollableControl2
            // 
            this.xtraScrollableControl2.AlwaysScrollActiveControlIntoView = false;
            resources.ApplyResources(this.xtraScrollableControl2, "xtraScrollableControl2");
            this.xtraScrollableControl2.Controls.Add(this.gridControl1);
            this.xtraScrollableControl2.Name = "xtraScrollableControl2";
            // 
            // propertyPanel
            // 
            resources.ApplyResources(this.propertyPanel, "propertyPanel");
            this.propertyPanel.Controls.Add(this.checkSwitchAdapter);
            this.propertyPanel.Controls.Add(this.panelControl4);
            this.propertyPanel.Controls.Add(this.checkInstructedPerson);
            this.propertyPanel.Controls.Add(this.pnlLock);
            this.propertyPanel.Name = "propertyPanel";
            // 
            // checkSwitchAdapter
            // 
            this.checkSwitchAdapter.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkSwitchAdapter, "checkSwitchAdapter");
            this.checkSwitchAdapter.MenuManager = this.barManager1;
            this.checkSwitchAdapter.Name = "checkSwitchAdapter";
            this.checkSwitchAdapter.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this.checkSwitchAdapter.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkSwitchAdapter.Properties.Appearance.Font")));
            this.checkSwitchAdapter.Properties.Appearance.Options.UseFont = true;
            this.checkSwitchAdapter.Properties.AutoWidth = true;
            this.checkSwitchAdapter.Properties.Caption = resources.GetString("checkSwitchAdapter.Properties.Caption");
            this.checkSwitchAdapter.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkSwitchAdapter.Properties.GlyphAlignment")));
            this.checkSwitchAdapter.CheckedChanged += new System.EventHandler(this.SwitchAdapter_CheckedChanged);
            // 
            // panelControl4
            // 
            resources.ApplyResources(this.panelControl4, "panelControl4");
            this.panelControl4.Controls.Add(this.lblAutotestCode);
            this.panelControl4.Controls.Add(this.chkReadonly);
            this.panelControl4.Controls.Add(this.txtAT_Code);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.SizeChanged += new System.EventHandler(this.panelControl4_SizeChanged);
            // 
            // lblAutotestCode
            // 
            this.lblAutotestCode.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblAutotestCode.Appearance.Font")));
            this.lblAutotestCode.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblAutotestCode, "lblAutotestCode");
            this.lblAutotestCode.Name = "lblAutotestCode";
            // 
            // chkReadonly
            // 
            resources.ApplyResources(this.chkReadonly, "chkReadonly");
            this.chkReadonly.MenuManager = this.barManager1;
            this.chkReadonly.Name = "chkReadonly";
            this.chkReadonly.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkReadonly.Properties.Appearance.Font")));
            this.chkReadonly.Properties.Appearance.Options.UseFont = true;
            this.chkReadonly.Properties.AutoWidth = true;
            this.chkReadonly.Properties.Caption = resources.GetString("chkReadonly.Properties.Caption");
            this.chkReadonly.CheckedChanged += new System.EventHandler(this.chkReadonly_CheckedChanged);
            // 
            // txtAT_Code
            // 
            resources.ApplyResources(this.txtAT_Code, "txtAT_Code");
            this.txtAT_Code.MenuManager = this.barManager1;
            this.txtAT_Code.Name = "txtAT_Code";
            this.txtAT_Code.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.txtAT_Code.Properties.Appearance.Options.UseBackColor = true;
            this.txtAT_Code.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtAT_Code.Properties.MaxLength = 5;
            this.txtAT_Code.Properties.ValidateOnEnterKey = true;
            this.txtAT_Code.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.txtAT_Code_InvalidValue);
            this.txtAT_Code.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtAT_Code_EditValueChanging);
            this.txtAT_Code.Validating += new System.ComponentModel.CancelEventHandler(this.txtAT_Code_Validating);
            // 
            // checkInstructedPerson
            // 
            this.checkInstructedPerson.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.checkInstructedPerson, "checkInstructedPerson");
            this.checkInstructedPerson.MenuManager = this.barManager1;
            this.checkInstructedPerson.Name = "checkInstructedPerson";
            this.checkInstructedPerson.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("checkInstructedPerson.Properties.Appearance.Font")));
            this.checkInstructedPerson.Properties.Appearance.Options.UseFont = true;
            this.checkInstructedPerson.Properties.AutoHeight = ((bool)(resources.GetObject("checkInstructedPerson.Properties.AutoHeight")));
            this.checkInstructedPerson.Properties.AutoWidth = true;
            this.checkInstructedPerson.Properties.Caption = resources.GetString("checkInstructedPerson.Properties.Caption");
            this.checkInstructedPerson.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkInstructedPerson.Properties.GlyphAlignment")));
            this.checkInstructedPerson.CheckedChanged += new System.EventHandler(this.CheckInstructedPerson_CheckedChanged);
            // 
            // pnlLock
            // 
            this.pnlLock.Controls.Add(this.pictureEdit2);
            resources.ApplyResources(this.pnlLock, "pnlLock");
            this.pnlLock.Name = "pnlLock";
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pictureEdit2, "pictureEdit2");
            this.pictureEdit2.MenuManager = this.barManager1;
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Properties.ReadOnly = true;
            this.pictureEdit2.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBrowseCustomInspectionFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefresh)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // pmRightClickCommand
            // 
            this.pmRightClickCommand.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCopyCommand),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDeleteCommand),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbitPasteCommandBefore),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPasteCommandAfter)});
            this.pmRightClickCommand.Manager = this.barManager1;
            this.pmRightClickCommand.Name = "pmRightClickCommand";
            // 
            // ATView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.Name = "ATView";
            this.Load += new System.EventHandler(this.ATView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel)).EndInit();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SummaryPopupContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmRightClick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            this.tabMeasurements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridView)).EndInit();
            this.tabInspection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inspectionsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inspectionsGridView)).EndInit();
            this.tabCustomInspection.ResumeLayout(false);
            this.tabCustomInspection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customInsepctionGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customInspectionGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlowCommandsGroupControl)).EndInit();
            this.FlowCommandsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCommandsDefinitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).EndInit();
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayoutPanel1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.xtraScrollableControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyPanel)).EndInit();
            this.propertyPanel.ResumeLayout(false);
            this.propertyPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkSwitchAdapter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadonly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAT_Code.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInstructedPerson.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLock)).EndInit();
            this.pnlLock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmRightClickCommand)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl headerPanel;
        private DevExpress.XtraEditors.LabelControl lblAutotestName;
        private DevExpress.XtraBars.PopupMenu pmRightClick;
        private DevExpress.XtraBars.BarButtonItem bbiDelete;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem bbiCopy;
        private DevExpress.XtraBars.BarButtonItem bbiPastebefore;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl mainPanel;
        private DevExpress.XtraBars.BarButtonItem bbiPasteAfter;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.PanelControl flowLayoutPanel1;
        private DevExpress.XtraEditors.PanelControl propertyPanel;
        private DevExpress.XtraEditors.LabelControl lblAutotestCode;
        private DevExpress.XtraEditors.TextEdit txtAT_Code;
        private DevExpress.XtraEditors.CheckEdit chkReadonly;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage tabMeasurements;
        private DevExpress.XtraTab.XtraTabPage tabInspection;
        private DevExpress.XtraEditors.GroupControl FlowCommandsGroupControl;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.PanelControl pnlLock;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.XtraBars.PopupControlContainer SummaryPopupContainer;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private Manager.ExtendedControls.NoEmptyGroupsGridControl measurementsGridControl;
        private Manager.ExtendedControls.NoEmptyGroupsGridView measurementsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn measurementGroupColumn;
        private DevExpress.XtraGrid.Columns.GridColumn measurementCaptionColumn;
        private Manager.ExtendedControls.NoEmptyGroupsGridControl inspectionsGridControl;
        private Manager.ExtendedControls.NoEmptyGroupsGridView inspectionsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn inspectionGroupColumn;
        private DevExpress.XtraGrid.Columns.GridColumn inspectionCaptionColumn;
        private DevExpress.XtraTab.XtraTabPage tabCustomInspection;
        private DevExpress.XtraGrid.GridControl customInsepctionGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView customInspectionGridView;
        private DevExpress.XtraBars.BarButtonItem btnBrowseCustomInspectionFile;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DevExpress.XtraEditors.HyperlinkLabelControl lblBrowse;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.CheckEdit checkSwitchAdapter;
        private Manager.DevHelper.AdvancedGUI.RowSizingDisabledGridControl gridControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colCommandName;
        private DevExpress.XtraGrid.Columns.GridColumn colStepName;
        private DevExpress.XtraGrid.Columns.GridColumn colSettings;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl2;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridCommandsDefinitions;
        private DevExpress.XtraGrid.Columns.GridColumn gridCaption;
        private DevExpress.XtraGrid.Columns.GridColumn colUp;
        private DevExpress.XtraGrid.Columns.GridColumn colDown;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.Utils.DragDrop.DragDropEvents dragDropEvents1;
        private DevExpress.Utils.DragDrop.DragDropEvents dragDropEvents2;
        private DevExpress.XtraBars.BarButtonItem bbiCopyCommand;
        private DevExpress.XtraBars.BarButtonItem bbiDeleteCommand;
        private DevExpress.XtraBars.BarButtonItem bbitPasteCommandBefore;
        private DevExpress.XtraBars.BarButtonItem bbiPasteCommandAfter;
        private DevExpress.XtraBars.PopupMenu pmRightClickCommand;
        private DevExpress.Utils.DragDrop.DragDropEvents dragDropEvents3;
        private DevExpress.Utils.DragDrop.DragDropEvents dragDropEvents4;
        private DevExpress.Utils.DragDrop.DragDropEvents dragDropEvents5;
        private Manager.DevHelper.AdvancedGUI.RowSizingDisabledGridView gridView1;
        private Manager.DevHelper.AdvancedGUI.RowSizingDisabledGridView gridView2;
        private DevExpress.XtraEditors.CheckEdit checkInstructedPerson;
    }
}
