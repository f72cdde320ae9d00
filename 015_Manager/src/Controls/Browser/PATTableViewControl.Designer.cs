namespace Manager.Controls.Browser
{
    partial class PATTableViewControl
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The PAT window's own controls: the results grid (appliances with their tests, values and
        /// autotest children), its context menu, the filter panel with its tabs and buttons, and the
        /// row count. They are laid into the project window's main area beside the tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PATTableViewControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode4 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode5 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode6 = new DevExpress.XtraGrid.GridLevelNode();
            this.GridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new Manager.Controls.Browser.SilentGridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView7 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv2Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv3Id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv3Category = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv3SubCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv3Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv3Value = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv3Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv3Visible = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv4Category = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv4Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv4Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dv5ColName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv5Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6Id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6Category = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6SubCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6Value = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6Visible = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv7Category = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv7Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv7Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.btnPrintToPdf = new DevExpress.XtraBars.BarButtonItem();
            this.chkFindPanel = new DevExpress.XtraBars.BarCheckItem();
            this.chkRowFilter = new DevExpress.XtraBars.BarCheckItem();
            this.chkCustomFilter = new DevExpress.XtraBars.BarCheckItem();
            this.contextBtnEdit = new DevExpress.XtraBars.BarButtonItem();
            this.contextBtnShowGraphs = new DevExpress.XtraBars.BarButtonItem();
            this.btnExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.contextBtnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.contextBtnDeleteAll = new DevExpress.XtraBars.BarButtonItem();
            this.clearFiltersButton = new DevExpress.XtraBars.BarButtonItem();
            this.contextBtnPrintSelected = new DevExpress.XtraBars.BarButtonItem();
            this.btnCut = new DevExpress.XtraBars.BarButtonItem();
            this.gridContextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.comboFilter = new DevExpress.XtraEditors.LookUpEdit();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.lblRowCount = new DevExpress.XtraEditors.LabelControl();
            this.pnlFilter = new DevExpress.XtraEditors.PanelControl();
            this.filterControl = new DevExpress.XtraEditors.FilterControl();
            this.filterTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.btnApplyFilter = new DevExpress.XtraEditors.SimpleButton();
            this.saveFilterButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveFilterAsButton = new DevExpress.XtraEditors.SimpleButton();
            this.loadFilterButton = new DevExpress.XtraEditors.SimpleButton();
            this.loadButton = new DevExpress.XtraEditors.SimpleButton();
            this.setRetestDurationButton = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.GridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.panelControl2.SuspendLayout();
            this.pnlFilter.SuspendLayout();
            this.panelControl4.SuspendLayout();
            this.panelControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // GridControl1
            // 
            gridLevelNode1.LevelTemplate = this.gridView3;
            gridLevelNode1.RelationName = "RowDataSets";
            gridLevelNode2.LevelTemplate = this.gridView4;
            gridLevelNode2.RelationName = "Values";
            gridLevelNode4.LevelTemplate = this.gridView6;
            gridLevelNode4.RelationName = "RowDataSets";
            gridLevelNode5.LevelTemplate = this.gridView7;
            gridLevelNode5.RelationName = "Values";
            gridLevelNode3.LevelTemplate = this.gridView5;
            gridLevelNode3.RelationName = "BaseObjectList";
            gridLevelNode3.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode4,
            gridLevelNode5});
            gridLevelNode6.LevelTemplate = this.gridView2;
            gridLevelNode6.RelationName = "SingleTestCollection";
            gridLevelNode6.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2,
            gridLevelNode3});
            this.GridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode6});
            resources.ApplyResources(this.GridControl1, "GridControl1");
            this.GridControl1.MainView = this.gridView1;
            this.GridControl1.MenuManager = this.barManager1;
            this.GridControl1.Name = "GridControl1";
            this.GridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
            this.GridControl1.ToolTipController = this.toolTipController1;
            this.GridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2,
            this.gridView3,
            this.gridView4,
            this.gridView5,
            this.gridView6,
            this.gridView7,
            this.gridView1});
            this.GridControl1.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(this.gridControl1_FocusedViewChanged);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.GridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
            this.gridView1.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.GridView_CalcRowHeight);
            this.gridView1.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridView_MasterRowExpanded);
            this.gridView1.MasterRowCollapsed += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridView1_MasterRowCollapsed);
            this.gridView1.CustomFilterDialog += new DevExpress.XtraGrid.Views.Grid.CustomFilterDialogEventHandler(this.GridView1_CustomFilterDialog);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView1.ColumnFilterChanged += new System.EventHandler(this.GridView1_ColumnFilterChanged);
            this.gridView1.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.GridView_CustomRowFilter);
            this.gridView1.DataSourceChanged += new System.EventHandler(this.gridView1_DataSourceChanged);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
            this.gridView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseWheel);
            this.gridView1.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.gv2Status});
            this.gridView2.GridControl = this.GridControl1;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsView.ShowColumnHeaders = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            this.gridView2.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_MeasurementRowClick);
            this.gridView2.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridView2.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridView_MasterRowExpanded);
            this.gridView2.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.gridView2_MasterRowGetChildList);
            this.gridView2.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.gridView2_MasterRowGetRelationName);
            this.gridView2.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView2.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewMeasurements_CustomColumnDisplayText);
            this.gridView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView2_MouseDown);
            this.gridView2.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseWheel);
            this.gridView2.DoubleClick += new System.EventHandler(this.GridView_MeasurementDoubleClick);
            // 
            // gridView5
            // 
            this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.dv5ColName,
            this.gv5Status});
            this.gridView5.GridControl = this.GridControl1;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsBehavior.Editable = false;
            this.gridView5.OptionsView.ShowColumnHeaders = false;
            this.gridView5.OptionsView.ShowGroupPanel = false;
            this.gridView5.OptionsView.ShowIndicator = false;
            this.gridView5.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_MeasurementRowClick);
            this.gridView5.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridView5.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridView_MasterRowExpanded);
            this.gridView5.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.gridView2_MasterRowGetChildList);
            this.gridView5.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.gridView2_MasterRowGetRelationName);
            this.gridView5.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView5.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewMeasurements_CustomColumnDisplayText);
            this.gridView5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView2_MouseDown);
            this.gridView5.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseWheel);
            this.gridView5.DoubleClick += new System.EventHandler(this.GridView_MeasurementDoubleClick);
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gv3Id,
            this.gv3Category,
            this.gv3SubCategory,
            this.gv3Name,
            this.gv3Value,
            this.gv3Status,
            this.gv3Visible});
            this.gridView3.GridControl = this.GridControl1;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            this.gridView3.OptionsView.ShowIndicator = false;
            this.gridView3.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView3.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
            this.gridView3.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView3_MouseMove);
            this.gridView3.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseWheel);
            this.gridView3.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
            // 
            // gridView6
            // 
            this.gridView6.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gv6Id,
            this.gv6Category,
            this.gv6SubCategory,
            this.gv6Name,
            this.gv6Value,
            this.gv6Status,
            this.gv6Visible});
            this.gridView6.GridControl = this.GridControl1;
            this.gridView6.Name = "gridView6";
            this.gridView6.OptionsBehavior.Editable = false;
            this.gridView6.OptionsView.ShowGroupPanel = false;
            this.gridView6.OptionsView.ShowIndicator = false;
            this.gridView6.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView6.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
            this.gridView6.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView3_MouseMove);
            this.gridView6.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseWheel);
            this.gridView6.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
            // 
            // gridView4
            // 
            this.gridView4.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gv4Category,
            this.gv4Name,
            this.gv4Status});
            this.gridView4.GridControl = this.GridControl1;
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsBehavior.Editable = false;
            this.gridView4.OptionsView.ShowGroupPanel = false;
            this.gridView4.OptionsView.ShowIndicator = false;
            this.gridView4.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView4.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewInspections_CustomColumnDisplayText);
            this.gridView4.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView4.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseWheel);
            // 
            // gridView7
            // 
            this.gridView7.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gv7Category,
            this.gv7Name,
            this.gv7Status});
            this.gridView7.GridControl = this.GridControl1;
            this.gridView7.Name = "gridView7";
            this.gridView7.OptionsBehavior.Editable = false;
            this.gridView7.OptionsView.ShowGroupPanel = false;
            this.gridView7.OptionsView.ShowIndicator = false;
            this.gridView7.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView7.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridViewInspections_CustomColumnDisplayText);
            this.gridView7.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView7.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseWheel);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            // 
            // gv2Status
            // 
            resources.ApplyResources(this.gv2Status, "gv2Status");
            this.gv2Status.FieldName = "Status";
            this.gv2Status.Name = "gv2Status";
            this.gv2Status.Visible = true;
            // 
            // gv3Id
            // 
            resources.ApplyResources(this.gv3Id, "gv3Id");
            this.gv3Id.FieldName = "Id";
            this.gv3Id.Name = "gv3Id";
            this.gv3Id.Visible = false;
            // 
            // gv3Category
            // 
            resources.ApplyResources(this.gv3Category, "gv3Category");
            this.gv3Category.FieldName = "CategoryIndex";
            this.gv3Category.Name = "gv3Category";
            this.gv3Category.Visible = true;
            // 
            // gv3SubCategory
            // 
            resources.ApplyResources(this.gv3SubCategory, "gv3SubCategory");
            this.gv3SubCategory.FieldName = "SubCategory";
            this.gv3SubCategory.Name = "gv3SubCategory";
            this.gv3SubCategory.Visible = true;
            // 
            // gv3Name
            // 
            resources.ApplyResources(this.gv3Name, "gv3Name");
            this.gv3Name.FieldName = "Name";
            this.gv3Name.Name = "gv3Name";
            this.gv3Name.Visible = true;
            // 
            // gv3Value
            // 
            resources.ApplyResources(this.gv3Value, "gv3Value");
            this.gv3Value.FieldName = "Value";
            this.gv3Value.Name = "gv3Value";
            this.gv3Value.Visible = true;
            this.gv3Value.ColumnEdit = this.repositoryItemMemoEdit1;
            // 
            // gv3Status
            // 
            resources.ApplyResources(this.gv3Status, "gv3Status");
            this.gv3Status.FieldName = "Status";
            this.gv3Status.Name = "gv3Status";
            this.gv3Status.Visible = true;
            // 
            // gv3Visible
            // 
            resources.ApplyResources(this.gv3Visible, "gv3Visible");
            this.gv3Visible.FieldName = "Visible";
            this.gv3Visible.Name = "gv3Visible";
            this.gv3Visible.Visible = false;
            // 
            // gv4Category
            // 
            resources.ApplyResources(this.gv4Category, "gv4Category");
            this.gv4Category.FieldName = "CategoryIndex";
            this.gv4Category.Name = "gv4Category";
            this.gv4Category.Visible = true;
            // 
            // gv4Name
            // 
            resources.ApplyResources(this.gv4Name, "gv4Name");
            this.gv4Name.FieldName = "Name";
            this.gv4Name.Name = "gv4Name";
            this.gv4Name.Visible = true;
            // 
            // gv4Status
            // 
            resources.ApplyResources(this.gv4Status, "gv4Status");
            this.gv4Status.FieldName = "Value";
            this.gv4Status.Name = "gv4Status";
            this.gv4Status.Visible = true;
            // 
            // dv5ColName
            // 
            resources.ApplyResources(this.dv5ColName, "dv5ColName");
            this.dv5ColName.FieldName = "Name";
            this.dv5ColName.Name = "dv5ColName";
            this.dv5ColName.Visible = true;
            // 
            // gv5Status
            // 
            resources.ApplyResources(this.gv5Status, "gv5Status");
            this.gv5Status.FieldName = "Status";
            this.gv5Status.Name = "gv5Status";
            this.gv5Status.Visible = true;
            // 
            // gv6Id
            // 
            resources.ApplyResources(this.gv6Id, "gv6Id");
            this.gv6Id.FieldName = "Id";
            this.gv6Id.Name = "gv6Id";
            this.gv6Id.Visible = false;
            // 
            // gv6Category
            // 
            resources.ApplyResources(this.gv6Category, "gv6Category");
            this.gv6Category.FieldName = "CategoryIndex";
            this.gv6Category.Name = "gv6Category";
            this.gv6Category.Visible = true;
            // 
            // gv6SubCategory
            // 
            resources.ApplyResources(this.gv6SubCategory, "gv6SubCategory");
            this.gv6SubCategory.FieldName = "SubCategory";
            this.gv6SubCategory.Name = "gv6SubCategory";
            this.gv6SubCategory.Visible = true;
            // 
            // gv6Name
            // 
            resources.ApplyResources(this.gv6Name, "gv6Name");
            this.gv6Name.FieldName = "Name";
            this.gv6Name.Name = "gv6Name";
            this.gv6Name.Visible = true;
            // 
            // gv6Value
            // 
            resources.ApplyResources(this.gv6Value, "gv6Value");
            this.gv6Value.FieldName = "Value";
            this.gv6Value.Name = "gv6Value";
            this.gv6Value.Visible = true;
            this.gv6Value.ColumnEdit = this.repositoryItemMemoEdit1;
            // 
            // gv6Status
            // 
            resources.ApplyResources(this.gv6Status, "gv6Status");
            this.gv6Status.FieldName = "Status";
            this.gv6Status.Name = "gv6Status";
            this.gv6Status.Visible = true;
            // 
            // gv6Visible
            // 
            resources.ApplyResources(this.gv6Visible, "gv6Visible");
            this.gv6Visible.FieldName = "Visible";
            this.gv6Visible.Name = "gv6Visible";
            this.gv6Visible.Visible = false;
            // 
            // gv7Category
            // 
            resources.ApplyResources(this.gv7Category, "gv7Category");
            this.gv7Category.FieldName = "CategoryIndex";
            this.gv7Category.Name = "gv7Category";
            this.gv7Category.Visible = true;
            // 
            // gv7Name
            // 
            resources.ApplyResources(this.gv7Name, "gv7Name");
            this.gv7Name.FieldName = "Name";
            this.gv7Name.Name = "gv7Name";
            this.gv7Name.Visible = true;
            // 
            // gv7Status
            // 
            resources.ApplyResources(this.gv7Status, "gv7Status");
            this.gv7Status.FieldName = "Value";
            this.gv7Status.Name = "gv7Status";
            this.gv7Status.Visible = true;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnPrintToPdf,
            this.chkFindPanel,
            this.chkRowFilter,
            this.chkCustomFilter,
            this.contextBtnEdit,
            this.contextBtnShowGraphs,
            this.btnExpandAll,
            this.btnCollapseAll,
            this.contextBtnDelete,
            this.contextBtnDeleteAll,
            this.clearFiltersButton,
            this.contextBtnPrintSelected,
            this.btnCut});
            this.barManager1.MaxItemId = 13;
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            resources.ApplyResources(this.barDockControl1, "barDockControl1");
            this.barDockControl1.Manager = this.barManager1;
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            resources.ApplyResources(this.barDockControl2, "barDockControl2");
            this.barDockControl2.Manager = this.barManager1;
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            resources.ApplyResources(this.barDockControl3, "barDockControl3");
            this.barDockControl3.Manager = this.barManager1;
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            resources.ApplyResources(this.barDockControl4, "barDockControl4");
            this.barDockControl4.Manager = this.barManager1;
            // 
            // btnPrintToPdf
            // 
            resources.ApplyResources(this.btnPrintToPdf, "btnPrintToPdf");
            this.btnPrintToPdf.Id = 0;
            this.btnPrintToPdf.Name = "btnPrintToPdf";
            this.btnPrintToPdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.contextBtnPrintSelected_ItemClick);
            // 
            // chkFindPanel
            // 
            resources.ApplyResources(this.chkFindPanel, "chkFindPanel");
            this.chkFindPanel.Id = 1;
            this.chkFindPanel.Name = "chkFindPanel";
            this.chkFindPanel.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkFindPanel_CheckedChanged);
            // 
            // chkRowFilter
            // 
            resources.ApplyResources(this.chkRowFilter, "chkRowFilter");
            this.chkRowFilter.Id = 2;
            this.chkRowFilter.Name = "chkRowFilter";
            this.chkRowFilter.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkRowFilter_CheckedChanged);
            // 
            // chkCustomFilter
            // 
            resources.ApplyResources(this.chkCustomFilter, "chkCustomFilter");
            this.chkCustomFilter.Id = 3;
            this.chkCustomFilter.Name = "chkCustomFilter";
            this.chkCustomFilter.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkCustomFilter_CheckedChanged);
            // 
            // contextBtnEdit
            // 
            resources.ApplyResources(this.contextBtnEdit, "contextBtnEdit");
            this.contextBtnEdit.Id = 4;
            this.contextBtnEdit.Name = "contextBtnEdit";
            this.contextBtnEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditMeasurement_ItemClick);
            // 
            // contextBtnShowGraphs
            // 
            resources.ApplyResources(this.contextBtnShowGraphs, "contextBtnShowGraphs");
            this.contextBtnShowGraphs.Id = 5;
            this.contextBtnShowGraphs.Name = "contextBtnShowGraphs";
            this.contextBtnShowGraphs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowGraphs_ItemClick);
            // 
            // btnExpandAll
            // 
            resources.ApplyResources(this.btnExpandAll, "btnExpandAll");
            this.btnExpandAll.Id = 6;
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExpandAll_ItemClick);
            // 
            // btnCollapseAll
            // 
            resources.ApplyResources(this.btnCollapseAll, "btnCollapseAll");
            this.btnCollapseAll.Id = 7;
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCollapseAll_ItemClick);
            // 
            // contextBtnDelete
            // 
            resources.ApplyResources(this.contextBtnDelete, "contextBtnDelete");
            this.contextBtnDelete.Id = 8;
            this.contextBtnDelete.Name = "contextBtnDelete";
            this.contextBtnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.contextBtnDelete_ItemClick);
            // 
            // contextBtnDeleteAll
            // 
            resources.ApplyResources(this.contextBtnDeleteAll, "contextBtnDeleteAll");
            this.contextBtnDeleteAll.Id = 9;
            this.contextBtnDeleteAll.Name = "contextBtnDeleteAll";
            this.contextBtnDeleteAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.contextBtnDeleteAll_ItemClick);
            // 
            // clearFiltersButton
            // 
            resources.ApplyResources(this.clearFiltersButton, "clearFiltersButton");
            this.clearFiltersButton.Id = 10;
            this.clearFiltersButton.Name = "clearFiltersButton";
            this.clearFiltersButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.clearFiltersButton_ItemClick);
            // 
            // contextBtnPrintSelected
            // 
            resources.ApplyResources(this.contextBtnPrintSelected, "contextBtnPrintSelected");
            this.contextBtnPrintSelected.Id = 11;
            this.contextBtnPrintSelected.Name = "contextBtnPrintSelected";
            this.contextBtnPrintSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.contextBtnPrintSelected_ItemClick);
            // 
            // btnCut
            // 
            resources.ApplyResources(this.btnCut, "btnCut");
            this.btnCut.Id = 12;
            this.btnCut.Name = "btnCut";
            this.btnCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cutBarButtonItem_ItemClick);
            // 
            // gridContextMenu
            // 
            this.gridContextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.contextBtnEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.contextBtnShowGraphs),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCut, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.contextBtnDelete, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.contextBtnDeleteAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.contextBtnPrintSelected, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExpandAll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCollapseAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.chkFindPanel, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.chkRowFilter),
            new DevExpress.XtraBars.LinkPersistInfo(this.chkCustomFilter),
            new DevExpress.XtraBars.LinkPersistInfo(this.clearFiltersButton)});
            this.gridContextMenu.Manager = this.barManager1;
            this.gridContextMenu.Name = "gridContextMenu";
            this.gridContextMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.gridContextMenu_BeforePopup);
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.comboFilter);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // comboFilter
            // 
            resources.ApplyResources(this.comboFilter, "comboFilter");
            this.comboFilter.MenuManager = this.barManager1;
            this.comboFilter.Name = "comboFilter";
            this.comboFilter.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.comboFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboFilter.Properties.ShowFooter = false;
            this.comboFilter.Properties.ShowHeader = false;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.lblRowCount);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // lblRowCount
            // 
            resources.ApplyResources(this.lblRowCount, "lblRowCount");
            this.lblRowCount.Name = "lblRowCount";
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.filterControl);
            this.pnlFilter.Controls.Add(this.filterTabControl);
            this.pnlFilter.Controls.Add(this.panelControl4);
            resources.ApplyResources(this.pnlFilter, "pnlFilter");
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Visible = false;
            // 
            // filterControl
            // 
            resources.ApplyResources(this.filterControl, "filterControl");
            this.filterControl.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.filterControl.Name = "filterControl";
            this.filterControl.FilterChanged += new DevExpress.XtraEditors.FilterChangedEventHandler(this.FilterChanged);
            this.filterControl.FilterStringChanged += new System.EventHandler(this.filterControl_FilterStringChanged);
            // 
            // filterTabControl
            // 
            this.filterTabControl.ClosePageButtonShowMode = DevExpress.XtraTab.ClosePageButtonShowMode.InAllTabPageHeaders;
            resources.ApplyResources(this.filterTabControl, "filterTabControl");
            this.filterTabControl.Name = "filterTabControl";
            this.filterTabControl.CloseButtonClick += new System.EventHandler(this.filterTabControl_CloseButtonClick);
            this.filterTabControl.TabMiddleClick += new DevExpress.XtraTab.ViewInfo.PageEventHandler(this.filterTabControl_TabMiddleClick);
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.btnApplyFilter);
            this.panelControl4.Controls.Add(this.saveFilterButton);
            this.panelControl4.Controls.Add(this.saveFilterAsButton);
            this.panelControl4.Controls.Add(this.loadFilterButton);
            this.panelControl4.Controls.Add(this.loadButton);
            this.panelControl4.Controls.Add(this.setRetestDurationButton);
            resources.ApplyResources(this.panelControl4, "panelControl4");
            this.panelControl4.Name = "panelControl4";
            // 
            // btnApplyFilter
            // 
            resources.ApplyResources(this.btnApplyFilter, "btnApplyFilter");
            this.btnApplyFilter.Name = "btnApplyFilter";
            this.btnApplyFilter.Click += new System.EventHandler(this.btnApplyFilter_Click);
            // 
            // saveFilterButton
            // 
            resources.ApplyResources(this.saveFilterButton, "saveFilterButton");
            this.saveFilterButton.Name = "saveFilterButton";
            this.saveFilterButton.Click += new System.EventHandler(this.saveFilterButton_Click);
            // 
            // saveFilterAsButton
            // 
            resources.ApplyResources(this.saveFilterAsButton, "saveFilterAsButton");
            this.saveFilterAsButton.Name = "saveFilterAsButton";
            this.saveFilterAsButton.Click += new System.EventHandler(this.saveFilterAsButton_Click);
            // 
            // loadFilterButton
            // 
            resources.ApplyResources(this.loadFilterButton, "loadFilterButton");
            this.loadFilterButton.Name = "loadFilterButton";
            this.loadFilterButton.Click += new System.EventHandler(this.newFilterButton_Click);
            // 
            // loadButton
            // 
            resources.ApplyResources(this.loadButton, "loadButton");
            this.loadButton.Name = "loadButton";
            this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
            // 
            // setRetestDurationButton
            // 
            resources.ApplyResources(this.setRetestDurationButton, "setRetestDurationButton");
            this.setRetestDurationButton.Name = "setRetestDurationButton";
            this.setRetestDurationButton.Click += new System.EventHandler(this.setRetestDurationButton_Click);
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.GridControl1);
            this.panelControl3.Controls.Add(this.panelControl2);
            this.panelControl3.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.panelControl3.Name = "panelControl3";
            // 
            // splitterControl1
            // 
            resources.ApplyResources(this.splitterControl1, "splitterControl1");
            this.splitterControl1.Name = "splitterControl1";
            // 
            // PATTableViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.pnlFilter);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "PATTableViewControl";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PATTableViewControl_FormClosed);
            this.Load += new System.EventHandler(this.Browser_Load);
            this.ClientSizeChanged += new System.EventHandler(this.PATTableViewControl_ClientSizeChanged);
            this.Controls.SetChildIndex(this.barDockControl1, 0);
            this.Controls.SetChildIndex(this.barDockControl2, 0);
            this.Controls.SetChildIndex(this.barDockControl4, 0);
            this.Controls.SetChildIndex(this.barDockControl3, 0);
            this.Controls.SetChildIndex(this.pnlFilter, 0);
            this.Controls.SetChildIndex(this.splitterControl1, 0);
            this.Controls.SetChildIndex(this.panelControl3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.GridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            this.pnlFilter.ResumeLayout(false);
            this.panelControl4.ResumeLayout(false);
            this.panelControl3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
