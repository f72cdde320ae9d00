namespace Manager.Controls.Browser
{
    partial class TableViewControl
    {
        internal DevExpress.XtraGrid.GridControl GridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCategory;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValue;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colFunctionPath;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit storedValueRepositoryItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboBoxValues;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl2;
        private DevExpress.XtraBars.PopupMenu functionContextMenu;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarButtonItem btnShowGraphs;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatus;
        private DevExpress.XtraEditors.LookUpEdit comboFilter;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colOverallStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraBars.BarButtonItem btnPrintToPdf;
        private DevExpress.XtraBars.BarButtonItem btnEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn valuesColName;
        private DevExpress.XtraGrid.Columns.GridColumn valuesColStatus;
        private DevExpress.XtraBars.BarButtonItem btnExpandAll;
        private DevExpress.XtraBars.BarButtonItem btnCollapseAll;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraGrid.Columns.GridColumn gv4ColName;
        private DevExpress.XtraGrid.Columns.GridColumn gv4Status;
        private DevExpress.XtraGrid.Columns.GridColumn gv5Category;
        private DevExpress.XtraGrid.Columns.GridColumn gv5Name;
        private DevExpress.XtraGrid.Columns.GridColumn gv5Value;
        private DevExpress.XtraGrid.Columns.GridColumn gv5Status;
        private DevExpress.XtraGrid.Columns.GridColumn gv6Name;
        private DevExpress.XtraGrid.Columns.GridColumn gv6Status;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colCategory;
        private DevExpress.XtraGrid.Columns.GridColumn gv6Category;
        private DevExpress.XtraGrid.Columns.GridColumn colImage;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gv1Comment;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableViewControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode4 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode5 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumnValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.GridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.valuesColName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.valuesColStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gv4ColName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv4Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gv5Category = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv5Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv5Value = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv5Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gv6Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv6Category = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFunctionPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gv1Comment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverallStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.storedValueRepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.comboBoxValues = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.xtraScrollableControl2 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.comboFilter = new DevExpress.XtraEditors.LookUpEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.btnShowGraphs = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrintToPdf = new DevExpress.XtraBars.BarButtonItem();
            this.btnEdit = new DevExpress.XtraBars.BarButtonItem();
            this.btnExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.functionContextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.filterListPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.storedValueRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.xtraScrollableControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionContextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            this.gridView2.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView2.Appearance.GroupRow.Font")));
            this.gridView2.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
            this.gridView2.Appearance.GroupRow.Options.UseFont = true;
            this.gridView2.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridView2.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.gridView2.Appearance.OddRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView2.Appearance.OddRow.BackColor2")));
            this.gridView2.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gridView2.Appearance.OddRow.Options.UseBackColor = true;
            this.gridView2.Appearance.OddRow.Options.UseForeColor = true;
            this.gridView2.AppearancePrint.GroupRow.BackColor = System.Drawing.Color.AliceBlue;
            this.gridView2.AppearancePrint.GroupRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView2.AppearancePrint.GroupRow.BackColor2")));
            this.gridView2.AppearancePrint.GroupRow.Options.UseBackColor = true;
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnId,
            this.gridColumnCategory,
            this.gridColumnName,
            this.gridColumnValue,
            this.gridColumnStatus});
            this.gridView2.DetailHeight = 5000;
            this.gridView2.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView2.GridControl = this.GridControl1;
            this.gridView2.GroupCount = 1;
            resources.ApplyResources(this.gridView2, "gridView2");
            this.gridView2.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView2.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView2.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView2.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.False;
            this.gridView2.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView2.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsBehavior.ReadOnly = true;
            this.gridView2.OptionsDetail.AllowZoomDetail = false;
            this.gridView2.OptionsDetail.EnableMasterViewMode = false;
            this.gridView2.OptionsDetail.ShowDetailTabs = false;
            this.gridView2.OptionsDetail.SmartDetailExpand = false;
            this.gridView2.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.gridView2.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView2.OptionsFilter.AllowFilterEditor = false;
            this.gridView2.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView2.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.gridView2.OptionsMenu.EnableColumnMenu = false;
            this.gridView2.OptionsMenu.EnableFooterMenu = false;
            this.gridView2.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView2.OptionsPrint.PrintGroupFooter = false;
            this.gridView2.OptionsPrint.PrintHeader = false;
            this.gridView2.OptionsView.AllowHtmlDrawGroups = false;
            this.gridView2.OptionsView.AutoCalcPreviewLineCount = true;
            this.gridView2.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView2.OptionsView.EnableAppearanceOddRow = true;
            this.gridView2.OptionsView.ShowColumnHeaders = false;
            this.gridView2.OptionsView.ShowDetailButtons = false;
            this.gridView2.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView2.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            this.gridView2.PreviewIndent = 5;
            this.gridView2.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnCategory, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView2.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView2.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView2.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView2_CustomDrawCell);
            this.gridView2.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.GridView2_MasterRowExpanded);
            this.gridView2.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.GridView2_CalcRowHeight);
            this.gridView2.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView2_FocusedRowChanged);
            this.gridView2.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.GridView2_CustomRowFilter);
            this.gridView2.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridView_CustomColumnDisplayText);
            this.gridView2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridView2_MouseDown);
            this.gridView2.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GridView2_MouseWheel);
            this.gridView2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView2_MouseMove);
            this.gridView2.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
            // 
            // gridColumnId
            // 
            resources.ApplyResources(this.gridColumnId, "gridColumnId");
            this.gridColumnId.FieldName = "ObjectId";
            this.gridColumnId.Name = "gridColumnId";
            this.gridColumnId.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gridColumnCategory
            // 
            resources.ApplyResources(this.gridColumnCategory, "gridColumnCategory");
            this.gridColumnCategory.FieldName = "CategoryIndex";
            this.gridColumnCategory.FieldNameSortGroup = "CategoryIndex";
            this.gridColumnCategory.MinWidth = 150;
            this.gridColumnCategory.Name = "gridColumnCategory";
            this.gridColumnCategory.OptionsColumn.AllowEdit = false;
            this.gridColumnCategory.OptionsColumn.AllowFocus = false;
            this.gridColumnCategory.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCategory.OptionsColumn.AllowMove = false;
            this.gridColumnCategory.OptionsColumn.AllowShowHide = false;
            this.gridColumnCategory.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCategory.OptionsColumn.FixedWidth = true;
            this.gridColumnCategory.OptionsColumn.ReadOnly = true;
            this.gridColumnCategory.OptionsColumn.ShowCaption = false;
            this.gridColumnCategory.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnCategory.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCategory.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gridColumnName
            // 
            resources.ApplyResources(this.gridColumnName, "gridColumnName");
            this.gridColumnName.ColumnEdit = this.repositoryItemTextEdit1;
            this.gridColumnName.FieldName = "Caption";
            this.gridColumnName.MinWidth = 150;
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            this.gridColumnName.OptionsColumn.AllowFocus = false;
            this.gridColumnName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnName.OptionsColumn.AllowMove = false;
            this.gridColumnName.OptionsColumn.AllowShowHide = false;
            this.gridColumnName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnName.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemTextEdit1.Appearance.Options.UseTextOptions = true;
            this.repositoryItemTextEdit1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // gridColumnValue
            // 
            resources.ApplyResources(this.gridColumnValue, "gridColumnValue");
            this.gridColumnValue.FieldName = "Value";
            this.gridColumnValue.MinWidth = 150;
            this.gridColumnValue.Name = "gridColumnValue";
            this.gridColumnValue.OptionsColumn.AllowEdit = false;
            this.gridColumnValue.OptionsColumn.AllowFocus = false;
            this.gridColumnValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnValue.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnValue.OptionsColumn.AllowMove = false;
            this.gridColumnValue.OptionsColumn.AllowShowHide = false;
            this.gridColumnValue.OptionsColumn.AllowSize = false;
            this.gridColumnValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnValue.OptionsColumn.FixedWidth = true;
            this.gridColumnValue.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnStatus
            // 
            this.gridColumnStatus.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnStatus, "gridColumnStatus");
            this.gridColumnStatus.FieldName = "Status.Caption";
            this.gridColumnStatus.MinWidth = 75;
            this.gridColumnStatus.Name = "gridColumnStatus";
            this.gridColumnStatus.OptionsColumn.AllowEdit = false;
            this.gridColumnStatus.OptionsColumn.AllowFocus = false;
            this.gridColumnStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatus.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatus.OptionsColumn.AllowMove = false;
            this.gridColumnStatus.OptionsColumn.AllowShowHide = false;
            this.gridColumnStatus.OptionsColumn.AllowSize = false;
            this.gridColumnStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatus.OptionsColumn.FixedWidth = true;
            this.gridColumnStatus.OptionsColumn.ReadOnly = true;
            // 
            // GridControl1
            // 
            this.GridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.GridControl1, "GridControl1");
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "RowDataSets";
            gridLevelNode2.LevelTemplate = this.gridView3;
            gridLevelNode2.RelationName = "Values";
            gridLevelNode3.LevelTemplate = this.gridView4;
            gridLevelNode4.LevelTemplate = this.gridView5;
            gridLevelNode4.RelationName = "RowDataSets";
            gridLevelNode5.LevelTemplate = this.gridView6;
            gridLevelNode5.RelationName = "Values";
            gridLevelNode3.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode4,
            gridLevelNode5});
            gridLevelNode3.RelationName = "BaseObjectList";
            this.GridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2,
            gridLevelNode3});
            this.GridControl1.MainView = this.gridView1;
            this.GridControl1.Name = "GridControl1";
            this.GridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.storedValueRepositoryItem,
            this.comboBoxValues,
            this.repositoryItemDateEdit,
            this.repositoryItemTextEdit1,
            this.repositoryItemCheckEdit1,
            this.repositoryItemMemoEdit1});
            this.GridControl1.ShowOnlyPredefinedDetails = true;
            this.GridControl1.ToolTipController = this.toolTipController1;
            this.GridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3,
            this.gridView4,
            this.gridView5,
            this.gridView6,
            this.gridView1,
            this.gridView2});
            this.GridControl1.ViewRegistered += new DevExpress.XtraGrid.ViewOperationEventHandler(this.gridControl1_ViewRegistered);
            this.GridControl1.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(this.GridControl1_FocusedViewChanged);
            // 
            // gridView3
            // 
            this.gridView3.AppearancePrint.Row.Options.UseTextOptions = true;
            this.gridView3.AppearancePrint.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.valuesColName,
            this.valuesColStatus,
            this.colCategory});
            this.gridView3.DetailHeight = 5000;
            this.gridView3.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView3.GridControl = this.GridControl1;
            this.gridView3.GroupCount = 1;
            resources.ApplyResources(this.gridView3, "gridView3");
            this.gridView3.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView3.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView3.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView3.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.gridView3.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsDetail.AllowZoomDetail = false;
            this.gridView3.OptionsDetail.EnableMasterViewMode = false;
            this.gridView3.OptionsDetail.ShowDetailTabs = false;
            this.gridView3.OptionsDetail.SmartDetailExpand = false;
            this.gridView3.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.gridView3.OptionsMenu.EnableColumnMenu = false;
            this.gridView3.OptionsMenu.EnableFooterMenu = false;
            this.gridView3.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView3.OptionsPrint.PrintGroupFooter = false;
            this.gridView3.OptionsPrint.PrintHeader = false;
            this.gridView3.OptionsView.AutoCalcPreviewLineCount = true;
            this.gridView3.OptionsView.RowAutoHeight = true;
            this.gridView3.OptionsView.ShowColumnHeaders = false;
            this.gridView3.OptionsView.ShowDetailButtons = false;
            this.gridView3.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView3.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            this.gridView3.OptionsView.ShowIndicator = false;
            this.gridView3.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCategory, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView3.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView3.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView3.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView3_FocusedRowChanged);
            this.gridView3.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridView3_CustomColumnDisplayText);
            this.gridView3.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GridView2_MouseWheel);
            this.gridView3.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
            // 
            // valuesColName
            // 
            resources.ApplyResources(this.valuesColName, "valuesColName");
            this.valuesColName.ColumnEdit = this.repositoryItemMemoEdit1;
            this.valuesColName.FieldName = "Name";
            this.valuesColName.Name = "valuesColName";
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // valuesColStatus
            // 
            resources.ApplyResources(this.valuesColStatus, "valuesColStatus");
            this.valuesColStatus.FieldName = "ValuePresentation";
            this.valuesColStatus.MaxWidth = 130;
            this.valuesColStatus.MinWidth = 50;
            this.valuesColStatus.Name = "valuesColStatus";
            // 
            // colCategory
            // 
            resources.ApplyResources(this.colCategory, "colCategory");
            this.colCategory.FieldName = "CategoryIndex";
            this.colCategory.FieldNameSortGroup = "CategoryIndex";
            this.colCategory.Name = "colCategory";
            // 
            // gridView4
            // 
            this.gridView4.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gv4ColName,
            this.gv4Status});
            this.gridView4.DetailHeight = 5000;
            this.gridView4.GridControl = this.GridControl1;
            this.gridView4.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView4.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView4.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView4.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.False;
            this.gridView4.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView4.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView4.OptionsBehavior.Editable = false;
            this.gridView4.OptionsBehavior.ReadOnly = true;
            this.gridView4.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gridView4.OptionsDetail.AllowZoomDetail = false;
            this.gridView4.OptionsDetail.ShowDetailTabs = false;
            this.gridView4.OptionsDetail.SmartDetailExpand = false;
            this.gridView4.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.gridView4.OptionsDetail.SmartDetailHeight = true;
            this.gridView4.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView4.OptionsFilter.AllowFilterEditor = false;
            this.gridView4.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView4.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.gridView4.OptionsMenu.EnableColumnMenu = false;
            this.gridView4.OptionsMenu.EnableFooterMenu = false;
            this.gridView4.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView4.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView4.OptionsPrint.ExpandAllDetails = true;
            this.gridView4.OptionsPrint.PrintDetails = true;
            this.gridView4.OptionsPrint.PrintGroupFooter = false;
            this.gridView4.OptionsPrint.PrintHeader = false;
            this.gridView4.OptionsView.AllowHtmlDrawGroups = false;
            this.gridView4.OptionsView.AutoCalcPreviewLineCount = true;
            this.gridView4.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView4.OptionsView.EnableAppearanceOddRow = true;
            this.gridView4.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView4.OptionsView.ShowColumnHeaders = false;
            this.gridView4.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView4.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView4.OptionsView.ShowGroupPanel = false;
            this.gridView4.OptionsView.ShowIndicator = false;
            this.gridView4.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView4.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView4.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.GridView_MasterRowExpanded);
            this.gridView4.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.GridView1_MasterRowGetChildList);
            this.gridView4.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.GridView1_MasterRowGetRelationName);
            this.gridView4.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GridView2_MouseWheel);
            // 
            // gv4ColName
            // 
            this.gv4ColName.FieldName = "Name";
            this.gv4ColName.Name = "gv4ColName";
            resources.ApplyResources(this.gv4ColName, "gv4ColName");
            // 
            // gv4Status
            // 
            this.gv4Status.FieldName = "Status.Caption";
            this.gv4Status.MaxWidth = 130;
            this.gv4Status.MinWidth = 50;
            this.gv4Status.Name = "gv4Status";
            resources.ApplyResources(this.gv4Status, "gv4Status");
            // 
            // gridView5
            // 
            this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gv5Category,
            this.gv5Name,
            this.gv5Value,
            this.gv5Status});
            this.gridView5.DetailHeight = 5000;
            this.gridView5.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView5.GridControl = this.GridControl1;
            this.gridView5.GroupCount = 1;
            resources.ApplyResources(this.gridView5, "gridView5");
            this.gridView5.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView5.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView5.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView5.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.gridView5.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView5.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView5.OptionsBehavior.Editable = false;
            this.gridView5.OptionsBehavior.ReadOnly = true;
            this.gridView5.OptionsDetail.AllowZoomDetail = false;
            this.gridView5.OptionsDetail.EnableMasterViewMode = false;
            this.gridView5.OptionsDetail.ShowDetailTabs = false;
            this.gridView5.OptionsDetail.SmartDetailExpand = false;
            this.gridView5.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.gridView5.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView5.OptionsFilter.AllowFilterEditor = false;
            this.gridView5.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView5.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.gridView5.OptionsMenu.EnableColumnMenu = false;
            this.gridView5.OptionsMenu.EnableFooterMenu = false;
            this.gridView5.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView5.OptionsPrint.PrintGroupFooter = false;
            this.gridView5.OptionsPrint.PrintHeader = false;
            this.gridView5.OptionsView.AllowHtmlDrawGroups = false;
            this.gridView5.OptionsView.AutoCalcPreviewLineCount = true;
            this.gridView5.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView5.OptionsView.EnableAppearanceOddRow = true;
            this.gridView5.OptionsView.ShowColumnHeaders = false;
            this.gridView5.OptionsView.ShowDetailButtons = false;
            this.gridView5.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView5.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView5.OptionsView.ShowGroupPanel = false;
            this.gridView5.OptionsView.ShowIndicator = false;
            this.gridView5.PreviewIndent = 5;
            this.gridView5.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gv5Category, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView5.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView5.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView5.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView2_CustomDrawCell);
            this.gridView5.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.GridView2_MasterRowExpanded);
            this.gridView5.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.GridView2_CalcRowHeight);
            this.gridView5.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView2_FocusedRowChanged);
            this.gridView5.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.GridView2_CustomRowFilter);
            this.gridView5.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridView_CustomColumnDisplayText);
            this.gridView5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridView2_MouseDown);
            this.gridView5.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GridView2_MouseWheel);
            this.gridView5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView2_MouseMove);
            this.gridView5.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
            // 
            // gv5Category
            // 
            resources.ApplyResources(this.gv5Category, "gv5Category");
            this.gv5Category.FieldName = "CategoryIndex";
            this.gv5Category.Name = "gv5Category";
            this.gv5Category.OptionsColumn.AllowEdit = false;
            this.gv5Category.OptionsColumn.AllowFocus = false;
            this.gv5Category.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Category.OptionsColumn.AllowMove = false;
            this.gv5Category.OptionsColumn.AllowShowHide = false;
            this.gv5Category.OptionsColumn.AllowSize = false;
            this.gv5Category.OptionsColumn.FixedWidth = true;
            this.gv5Category.OptionsColumn.ReadOnly = true;
            this.gv5Category.OptionsColumn.ShowCaption = false;
            this.gv5Category.OptionsColumn.ShowInCustomizationForm = false;
            this.gv5Category.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gv5Name
            // 
            this.gv5Name.FieldName = "Caption";
            this.gv5Name.Name = "gv5Name";
            this.gv5Name.OptionsColumn.AllowEdit = false;
            this.gv5Name.OptionsColumn.AllowFocus = false;
            this.gv5Name.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Name.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Name.OptionsColumn.AllowMove = false;
            this.gv5Name.OptionsColumn.AllowShowHide = false;
            this.gv5Name.OptionsColumn.AllowSize = false;
            this.gv5Name.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Name.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gv5Name, "gv5Name");
            // 
            // gv5Value
            // 
            this.gv5Value.FieldName = "Value";
            this.gv5Value.Name = "gv5Value";
            this.gv5Value.OptionsColumn.AllowEdit = false;
            this.gv5Value.OptionsColumn.AllowFocus = false;
            this.gv5Value.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Value.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Value.OptionsColumn.AllowMove = false;
            this.gv5Value.OptionsColumn.AllowShowHide = false;
            this.gv5Value.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Value.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.gv5Value, "gv5Value");
            // 
            // gv5Status
            // 
            this.gv5Status.FieldName = "Status.Caption";
            this.gv5Status.Name = "gv5Status";
            this.gv5Status.OptionsColumn.AllowEdit = false;
            this.gv5Status.OptionsColumn.AllowFocus = false;
            this.gv5Status.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Status.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gv5Status.OptionsColumn.AllowMove = false;
            this.gv5Status.OptionsColumn.AllowShowHide = false;
            this.gv5Status.OptionsColumn.ReadOnly = true;
            this.gv5Status.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.gv5Status, "gv5Status");
            // 
            // gridView6
            // 
            this.gridView6.AppearancePrint.Row.Options.UseTextOptions = true;
            this.gridView6.AppearancePrint.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridView6.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gv6Name,
            this.gv6Status,
            this.gv6Category});
            this.gridView6.DetailHeight = 5000;
            this.gridView6.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView6.GridControl = this.GridControl1;
            this.gridView6.GroupCount = 1;
            resources.ApplyResources(this.gridView6, "gridView6");
            this.gridView6.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView6.Name = "gridView6";
            this.gridView6.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView6.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView6.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView6.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.gridView6.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView6.OptionsBehavior.Editable = false;
            this.gridView6.OptionsDetail.AllowZoomDetail = false;
            this.gridView6.OptionsDetail.EnableMasterViewMode = false;
            this.gridView6.OptionsDetail.ShowDetailTabs = false;
            this.gridView6.OptionsDetail.SmartDetailExpand = false;
            this.gridView6.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.gridView6.OptionsMenu.EnableColumnMenu = false;
            this.gridView6.OptionsMenu.EnableFooterMenu = false;
            this.gridView6.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView6.OptionsPrint.PrintGroupFooter = false;
            this.gridView6.OptionsPrint.PrintHeader = false;
            this.gridView6.OptionsView.AutoCalcPreviewLineCount = true;
            this.gridView6.OptionsView.RowAutoHeight = true;
            this.gridView6.OptionsView.ShowColumnHeaders = false;
            this.gridView6.OptionsView.ShowDetailButtons = false;
            this.gridView6.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView6.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView6.OptionsView.ShowGroupPanel = false;
            this.gridView6.OptionsView.ShowIndicator = false;
            this.gridView6.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gv6Category, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView6.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView6.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView6.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.GridView3_CustomColumnDisplayText);
            this.gridView6.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GridView2_MouseWheel);
            this.gridView6.DoubleClick += new System.EventHandler(this.GridView_DoubleClick);
            // 
            // gv6Name
            // 
            this.gv6Name.ColumnEdit = this.repositoryItemMemoEdit1;
            this.gv6Name.FieldName = "Name";
            this.gv6Name.Name = "gv6Name";
            resources.ApplyResources(this.gv6Name, "gv6Name");
            // 
            // gv6Status
            // 
            this.gv6Status.FieldName = "ValuePresentation";
            this.gv6Status.MaxWidth = 130;
            this.gv6Status.MinWidth = 120;
            this.gv6Status.Name = "gv6Status";
            resources.ApplyResources(this.gv6Status, "gv6Status");
            // 
            // gv6Category
            // 
            resources.ApplyResources(this.gv6Category, "gv6Category");
            this.gv6Category.FieldName = "CategoryIndex";
            this.gv6Category.FieldNameSortGroup = "CategoryIndex";
            this.gv6Category.Name = "gv6Category";
            // 
            // gridView1
            // 
            this.gridView1.Appearance.Row.Font = ((System.Drawing.Font)(resources.GetObject("gridView1.Appearance.Row.Font")));
            this.gridView1.Appearance.Row.Options.UseFont = true;
            this.gridView1.AppearancePrint.Row.BackColor = System.Drawing.Color.LightSkyBlue;
            this.gridView1.AppearancePrint.Row.Options.UseBackColor = true;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colImage,
            this.colFunctionPath,
            this.gv1Comment,
            this.colOverallStatus});
            this.gridView1.DetailHeight = 1000;
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.GridControl = this.GridControl1;
            this.gridView1.HorzScrollStep = 1;
            this.gridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView1.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this.gridView1.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gridView1.OptionsDetail.AllowZoomDetail = false;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsDetail.SmartDetailExpand = false;
            this.gridView1.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.gridView1.OptionsDetail.SmartDetailHeight = true;
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.gridView1.OptionsFind.AllowFindPanel = false;
            this.gridView1.OptionsLayout.Columns.AddNewColumns = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView1.OptionsMenu.ShowSplitItem = false;
            this.gridView1.OptionsPrint.ExpandAllDetails = true;
            this.gridView1.OptionsPrint.PrintDetails = true;
            this.gridView1.OptionsPrint.PrintHeader = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.AutoCalcPreviewLineCount = true;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupedColumns = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView1.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridView_RowClick);
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
            this.gridView1.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.GridView_MasterRowExpanded);
            this.gridView1.MasterRowCollapsed += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.GridView_MasterRowCollapsed);
            this.gridView1.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.GridView1_MasterRowGetChildList);
            this.gridView1.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.GridView1_MasterRowGetRelationName);
            this.gridView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEdit);
            this.gridView1.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.gridView1_CalcRowHeight);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView1_FocusedRowChanged);
            this.gridView1.ColumnFilterChanged += new System.EventHandler(this.gridView1_ColumnFilterChanged);
            this.gridView1.ShowFilterPopupListBox += new DevExpress.XtraGrid.Views.Grid.FilterPopupListBoxEventHandler(this.gridView1_ShowFilterPopupListBox);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView1_KeyDown);
            this.gridView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.GridView2_MouseWheel);
            this.gridView1.DoubleClick += new System.EventHandler(this.GridView_MeasurementDoubleClick);
            // 
            // colImage
            // 
            this.colImage.MaxWidth = 50;
            this.colImage.MinWidth = 50;
            this.colImage.Name = "colImage";
            this.colImage.OptionsColumn.AllowEdit = false;
            this.colImage.OptionsColumn.AllowFocus = false;
            this.colImage.OptionsColumn.AllowIncrementalSearch = false;
            this.colImage.OptionsColumn.AllowMove = false;
            this.colImage.OptionsColumn.AllowShowHide = false;
            this.colImage.OptionsColumn.AllowSize = false;
            this.colImage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colImage.OptionsColumn.FixedWidth = true;
            this.colImage.OptionsColumn.ReadOnly = true;
            this.colImage.OptionsFilter.AllowAutoFilter = false;
            this.colImage.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.colImage, "colImage");
            // 
            // colFunctionPath
            // 
            this.colFunctionPath.AppearanceCell.Options.UseTextOptions = true;
            this.colFunctionPath.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            resources.ApplyResources(this.colFunctionPath, "colFunctionPath");
            this.colFunctionPath.FieldName = "FunctionPath";
            this.colFunctionPath.Name = "colFunctionPath";
            this.colFunctionPath.OptionsColumn.AllowEdit = false;
            this.colFunctionPath.OptionsColumn.AllowFocus = false;
            this.colFunctionPath.OptionsColumn.AllowShowHide = false;
            this.colFunctionPath.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colFunctionPath.OptionsColumn.ReadOnly = true;
            this.colFunctionPath.OptionsColumn.ShowInCustomizationForm = false;
            this.colFunctionPath.OptionsColumn.ShowInExpressionEditor = false;
            this.colFunctionPath.OptionsFilter.AllowFilter = false;
            // 
            // gv1Comment
            // 
            resources.ApplyResources(this.gv1Comment, "gv1Comment");
            this.gv1Comment.ColumnEdit = this.repositoryItemMemoEdit1;
            this.gv1Comment.FieldName = "Comment";
            this.gv1Comment.Name = "gv1Comment";
            // 
            // colOverallStatus
            // 
            this.colOverallStatus.FieldName = "Status.Caption";
            this.colOverallStatus.MaxWidth = 120;
            this.colOverallStatus.MinWidth = 50;
            this.colOverallStatus.Name = "colOverallStatus";
            this.colOverallStatus.OptionsColumn.AllowEdit = false;
            this.colOverallStatus.OptionsColumn.AllowFocus = false;
            this.colOverallStatus.OptionsColumn.AllowMove = false;
            this.colOverallStatus.OptionsColumn.AllowShowHide = false;
            this.colOverallStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colOverallStatus.OptionsColumn.ShowCaption = false;
            this.colOverallStatus.OptionsColumn.ShowInCustomizationForm = false;
            this.colOverallStatus.OptionsColumn.ShowInExpressionEditor = false;
            this.colOverallStatus.OptionsFilter.AllowAutoFilter = false;
            this.colOverallStatus.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.List;
            resources.ApplyResources(this.colOverallStatus, "colOverallStatus");
            // 
            // storedValueRepositoryItem
            // 
            resources.ApplyResources(this.storedValueRepositoryItem, "storedValueRepositoryItem");
            this.storedValueRepositoryItem.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("storedValueRepositoryItem.Mask.AutoComplete")));
            this.storedValueRepositoryItem.Mask.EditMask = resources.GetString("storedValueRepositoryItem.Mask.EditMask");
            this.storedValueRepositoryItem.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("storedValueRepositoryItem.Mask.MaskType")));
            this.storedValueRepositoryItem.Name = "storedValueRepositoryItem";
            // 
            // comboBoxValues
            // 
            this.comboBoxValues.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.comboBoxValues, "comboBoxValues");
            this.comboBoxValues.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxValues.Buttons"))))});
            this.comboBoxValues.Name = "comboBoxValues";
            this.comboBoxValues.EditValueChanged += new System.EventHandler(this.ComboBoxValues_EditValueChanged);
            // 
            // repositoryItemDateEdit
            // 
            this.repositoryItemDateEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repositoryItemDateEdit, "repositoryItemDateEdit");
            this.repositoryItemDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit.Buttons"))))});
            this.repositoryItemDateEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.repositoryItemDateEdit.DisplayFormat.FormatString = "g";
            this.repositoryItemDateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit.Mask.EditMask = resources.GetString("repositoryItemDateEdit.Mask.EditMask");
            this.repositoryItemDateEdit.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemDateEdit.Mask.MaskType")));
            this.repositoryItemDateEdit.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemDateEdit.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemDateEdit.Name = "repositoryItemDateEdit";
            this.repositoryItemDateEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemDateEdit.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemCheckEdit1.Appearance.Options.UseTextOptions = true;
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController1_GetActiveObjectInfo);
            // 
            // xtraScrollableControl2
            // 
            this.xtraScrollableControl2.AlwaysScrollActiveControlIntoView = false;
            this.xtraScrollableControl2.Controls.Add(this.GridControl1);
            resources.ApplyResources(this.xtraScrollableControl2, "xtraScrollableControl2");
            this.xtraScrollableControl2.Name = "xtraScrollableControl2";
            this.xtraScrollableControl2.SizeChanged += new System.EventHandler(this.XtraScrollableControl2_SizeChanged);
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
            this.comboFilter.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.comboFilter.Properties.Appearance.Options.UseBackColor = true;
            this.comboFilter.Properties.Appearance.Options.UseTextOptions = true;
            this.comboFilter.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.comboFilter.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.comboFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboFilter.Properties.Buttons"))))});
            this.comboFilter.Properties.ShowFooter = false;
            this.comboFilter.Properties.ShowHeader = false;
            this.comboFilter.Properties.EditValueChanged += new System.EventHandler(this.FiltercomboBoxEdit1_SelectedIndexChanged);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnShowGraphs,
            this.btnPrintToPdf,
            this.btnEdit,
            this.btnExpandAll,
            this.btnCollapseAll,
            this.barButtonItem1});
            this.barManager1.MaxItemId = 6;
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
            // btnShowGraphs
            // 
            resources.ApplyResources(this.btnShowGraphs, "btnShowGraphs");
            this.btnShowGraphs.Id = 0;
            this.btnShowGraphs.Name = "btnShowGraphs";
            this.btnShowGraphs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnShowGraphs_ItemClick);
            // 
            // btnPrintToPdf
            // 
            resources.ApplyResources(this.btnPrintToPdf, "btnPrintToPdf");
            this.btnPrintToPdf.Id = 1;
            this.btnPrintToPdf.Name = "btnPrintToPdf";
            this.btnPrintToPdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnPrintToPDF_ItemClick);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Id = 2;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditMeasurement_ItemClick);
            // 
            // btnExpandAll
            // 
            resources.ApplyResources(this.btnExpandAll, "btnExpandAll");
            this.btnExpandAll.Id = 3;
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnExpandAll_ItemClick);
            // 
            // btnCollapseAll
            // 
            resources.ApplyResources(this.btnCollapseAll, "btnCollapseAll");
            this.btnCollapseAll.Id = 4;
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnCollapseAll_ItemClick);
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 5;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintToPDFSelected_ItemClick);
            // 
            // functionContextMenu
            // 
            this.functionContextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnShowGraphs),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPrintToPdf),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExpandAll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCollapseAll)});
            this.functionContextMenu.Manager = this.barManager1;
            this.functionContextMenu.Name = "functionContextMenu";
            // 
            // TableViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.xtraScrollableControl2);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "TableViewControl";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TableViewControl_FormClosed);
            this.Load += new System.EventHandler(this.Browser_Load);
            this.ClientSizeChanged += new System.EventHandler(this.TableViewControl_ClientSizeChanged);
            this.Controls.SetChildIndex(this.barDockControl1, 0);
            this.Controls.SetChildIndex(this.barDockControl2, 0);
            this.Controls.SetChildIndex(this.barDockControl4, 0);
            this.Controls.SetChildIndex(this.barDockControl3, 0);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.xtraScrollableControl2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.filterListPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.storedValueRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.xtraScrollableControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionContextMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
