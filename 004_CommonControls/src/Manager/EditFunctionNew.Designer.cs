namespace Manager
{
	partial class EditFunctionNew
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFunctionNew));
			this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.btnClearAll = new DevExpress.XtraBars.BarButtonItem();
			this.btnSave = new DevExpress.XtraBars.BarButtonItem();
			this.barCheckItemHiden = new DevExpress.XtraBars.BarCheckItem();
			this.btnExit = new DevExpress.XtraBars.BarButtonItem();
			this.btnUpdatAll = new DevExpress.XtraBars.BarButtonItem();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.pageEdit = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.editFunctionRibbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.groupParameters = new DevExpress.XtraEditors.GroupControl();
			this.comboBoxEditStatus = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.buttonSave = new DevExpress.XtraEditors.SimpleButton();
			this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.panelResults = new DevExpress.XtraEditors.PanelControl();
			this.gridResults = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colGroupName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTitleGroup = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAvailable = new DevExpress.XtraGrid.Columns.GridColumn();
			this.panelBottom = new DevExpress.XtraEditors.PanelControl();
			this.panelStatus = new DevExpress.XtraEditors.PanelControl();
			this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
			this.persistentRepository1 = new DevExpress.XtraEditors.Repository.PersistentRepository(this.components);
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryItemValueUnit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryItemIntegerComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryItemYesNoBool = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryItemSelectionFromFile = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryItemReadOnly = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditStatus.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelResults)).BeginInit();
			this.panelResults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridResults)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
			this.panelBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelStatus)).BeginInit();
			this.panelStatus.SuspendLayout();
			this.xtraScrollableControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueUnit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemIntegerComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemYesNoBool)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSelectionFromFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemReadOnly)).BeginInit();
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
			this.ribbon.SearchEditItem,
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
			this.ribbon.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
			this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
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
			// btnUpdatAll
			// 
			resources.ApplyResources(this.btnUpdatAll, "btnUpdatAll");
			this.btnUpdatAll.Id = 6;
			this.btnUpdatAll.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnUpdatAll.ImageOptions.LargeImageIndex")));
			this.btnUpdatAll.Name = "btnUpdatAll";
			this.btnUpdatAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.btnUpdatAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUpdatAll_ItemClick);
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
			this.editFunctionRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.editFunctionRibbonPageGroup1.ItemLinks.Add(this.btnSave);
			this.editFunctionRibbonPageGroup1.ItemLinks.Add(this.btnExit);
			this.editFunctionRibbonPageGroup1.ItemLinks.Add(this.btnUpdatAll);
			this.editFunctionRibbonPageGroup1.MergeOrder = 2;
			this.editFunctionRibbonPageGroup1.Name = "editFunctionRibbonPageGroup1";
			resources.ApplyResources(this.editFunctionRibbonPageGroup1, "editFunctionRibbonPageGroup1");
			// 
			// ribbonPageGroup1
			// 
			this.ribbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItemHiden);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnClearAll);
			this.ribbonPageGroup1.MergeOrder = 1;
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
			this.ribbonPageGroup1.Visible = false;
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
			this.panelResults.Controls.Add(this.gridResults);
			this.panelResults.Controls.Add(this.groupParameters);
			this.panelResults.Name = "panelResults";
			// 
			// gridResults
			// 
			resources.ApplyResources(this.gridResults, "gridResults");
			this.gridResults.MainView = this.gridView1;
			this.gridResults.MenuManager = this.ribbon;
			this.gridResults.Name = "gridResults";
			this.gridResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Appearance.Empty.BackColor = System.Drawing.SystemColors.Control;
			this.gridView1.Appearance.Empty.Options.UseBackColor = true;
			this.gridView1.Appearance.FocusedRow.BackColor = System.Drawing.SystemColors.Control;
			this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupPanel.BackColor = System.Drawing.Color.Transparent;
			this.gridView1.Appearance.GroupPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.GroupRow.BackColor = System.Drawing.Color.Transparent;
			this.gridView1.Appearance.GroupRow.Options.UseBackColor = true;
			this.gridView1.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Transparent;
			this.gridView1.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.gridView1.Appearance.Row.BackColor = System.Drawing.Color.Transparent;
			this.gridView1.Appearance.Row.Options.UseBackColor = true;
			this.gridView1.Appearance.SelectedRow.BackColor = System.Drawing.Color.Transparent;
			this.gridView1.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colGroupName,
			this.colTitleGroup,
			this.colName,
			this.colValue,
			this.colStatus,
			this.colAvailable});
			this.gridView1.GridControl = this.gridResults;
			this.gridView1.GroupCount = 2;
			resources.ApplyResources(this.gridView1, "gridView1");
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsDetail.AllowZoomDetail = false;
			this.gridView1.OptionsDetail.EnableMasterViewMode = false;
			this.gridView1.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsEditForm.ShowOnEnterKey = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsEditForm.ShowOnF2Key = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsEditForm.ShowUpdateCancelPanel = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsFilter.AllowFilterEditor = false;
			this.gridView1.OptionsFind.AllowFindPanel = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
			this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.gridView1.OptionsMenu.ShowSplitItem = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gridView1.OptionsView.ShowDetailButtons = false;
			this.gridView1.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
			new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colGroupName, DevExpress.Data.ColumnSortOrder.Ascending),
			new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTitleGroup, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridView1.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEditForEditing);
			this.gridView1.GroupRowCollapsing += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gridView1_GroupRowCollapsing);
			this.gridView1.CustomColumnGroup += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.GridView1_CustomColumnGroup);
			this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
			this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView1_FocusedRowChanged);
			this.gridView1.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridView1_CustomRowFilter);
			this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
			// 
			// colGroupName
			// 
			resources.ApplyResources(this.colGroupName, "colGroupName");
			this.colGroupName.FieldName = "CategoryIndex";
			this.colGroupName.FieldNameSortGroup = "CategoryIndex";
			this.colGroupName.Name = "colGroupName";
			this.colGroupName.OptionsColumn.AllowEdit = false;
			this.colGroupName.OptionsColumn.AllowFocus = false;
			this.colGroupName.OptionsColumn.AllowIncrementalSearch = false;
			this.colGroupName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
			this.colGroupName.OptionsColumn.AllowMove = false;
			this.colGroupName.OptionsColumn.AllowShowHide = false;
			this.colGroupName.OptionsColumn.ShowCaption = false;
			this.colGroupName.OptionsColumn.ShowInCustomizationForm = false;
			this.colGroupName.OptionsColumn.ShowInExpressionEditor = false;
			this.colGroupName.OptionsColumn.TabStop = false;
			this.colGroupName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
			// 
			// colTitleGroup
			// 
			resources.ApplyResources(this.colTitleGroup, "colTitleGroup");
			this.colTitleGroup.FieldName = "Category";
			this.colTitleGroup.Name = "colTitleGroup";
			this.colTitleGroup.OptionsColumn.AllowEdit = false;
			this.colTitleGroup.OptionsColumn.AllowFocus = false;
			this.colTitleGroup.OptionsColumn.AllowIncrementalSearch = false;
			this.colTitleGroup.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.colTitleGroup.OptionsColumn.AllowMove = false;
			this.colTitleGroup.OptionsColumn.AllowShowHide = false;
			this.colTitleGroup.OptionsColumn.AllowSize = false;
			this.colTitleGroup.OptionsColumn.ShowCaption = false;
			this.colTitleGroup.OptionsColumn.ShowInCustomizationForm = false;
			this.colTitleGroup.OptionsColumn.ShowInExpressionEditor = false;
			this.colTitleGroup.OptionsColumn.TabStop = false;
			this.colTitleGroup.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			// 
			// colName
			// 
			resources.ApplyResources(this.colName, "colName");
			this.colName.FieldName = "Caption";
			this.colName.Name = "colName";
			this.colName.OptionsColumn.AllowEdit = false;
			this.colName.OptionsColumn.AllowFocus = false;
			this.colName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.colName.OptionsColumn.AllowIncrementalSearch = false;
			this.colName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.colName.OptionsColumn.AllowMove = false;
			this.colName.OptionsColumn.AllowShowHide = false;
			this.colName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.colName.OptionsColumn.ReadOnly = true;
			this.colName.OptionsColumn.ShowCaption = false;
			this.colName.OptionsColumn.ShowInCustomizationForm = false;
			this.colName.OptionsColumn.ShowInExpressionEditor = false;
			this.colName.OptionsFilter.AllowAutoFilter = false;
			this.colName.OptionsFilter.AllowFilter = false;
			// 
			// colValue
			// 
			resources.ApplyResources(this.colValue, "colValue");
			this.colValue.FieldName = "TempValue";
			this.colValue.Name = "colValue";
			this.colValue.OptionsColumn.AllowMove = false;
			this.colValue.OptionsColumn.AllowShowHide = false;
			this.colValue.OptionsColumn.ShowInCustomizationForm = false;
			this.colValue.OptionsColumn.ShowInExpressionEditor = false;
			this.colValue.OptionsFilter.AllowAutoFilter = false;
			this.colValue.OptionsFilter.AllowFilter = false;
			// 
			// colStatus
			// 
			resources.ApplyResources(this.colStatus, "colStatus");
			this.colStatus.FieldName = "TempStatus";
			this.colStatus.Name = "colStatus";
			this.colStatus.OptionsColumn.AllowEdit = false;
			this.colStatus.OptionsColumn.AllowFocus = false;
			this.colStatus.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.colStatus.OptionsColumn.AllowMove = false;
			this.colStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.colStatus.OptionsColumn.ShowInCustomizationForm = false;
			this.colStatus.OptionsColumn.ShowInExpressionEditor = false;
			this.colStatus.OptionsColumn.TabStop = false;
			this.colStatus.OptionsFilter.AllowAutoFilter = false;
			this.colStatus.OptionsFilter.AllowFilter = false;
			this.colStatus.OptionsFilter.ImmediateUpdateAutoFilter = false;
			// 
			// colAvailable
			// 
			resources.ApplyResources(this.colAvailable, "colAvailable");
			this.colAvailable.FieldName = "Available";
			this.colAvailable.Name = "colAvailable";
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
			// persistentRepository1
			// 
			this.persistentRepository1.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemTextEdit1,
			this.repositoryItemValueUnit,
			this.repositoryItemIntegerComboBox,
			this.repositoryItemComboBox1,
			this.repositoryItemSelectionFromFile,
			this.repositoryItemReadOnly});
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			this.repositoryItemTextEdit1.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.RepositoryItem_BeforeShowMenu);
			// 
			// repositoryItemValueUnit
			// 
			this.repositoryItemValueUnit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.repositoryItemValueUnit.AutoComplete = false;
			resources.ApplyResources(this.repositoryItemValueUnit, "repositoryItemValueUnit");
			this.repositoryItemValueUnit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemValueUnit.Buttons"))))});
			this.repositoryItemValueUnit.Name = "repositoryItemValueUnit";
			this.repositoryItemValueUnit.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.RepositoryItem_BeforeShowMenu);
			this.repositoryItemValueUnit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnRepositoryItemEditValueChanging);
			this.repositoryItemValueUnit.DoubleClick += new System.EventHandler(this.repositoryItemValueUnit_DoubleClick);
			this.repositoryItemValueUnit.Leave += new System.EventHandler(this.BaseEdit_Leave);
			// 
			// repositoryItemIntegerComboBox
			// 
			this.repositoryItemIntegerComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemIntegerComboBox.Buttons"))))});
			this.repositoryItemIntegerComboBox.Name = "repositoryItemIntegerComboBox";
			this.repositoryItemIntegerComboBox.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.RepositoryItem_BeforeShowMenu);
			// 
			// repositoryItemComboBox1
			// 
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
			this.repositoryItemComboBox1.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.RepositoryItem_BeforeShowMenu);
			// 
			// repositoryItemSelectionFromFile
			// 
			resources.ApplyResources(this.repositoryItemSelectionFromFile, "repositoryItemSelectionFromFile");
			this.repositoryItemSelectionFromFile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSelectionFromFile.Buttons"))))});
			this.repositoryItemSelectionFromFile.Name = "repositoryItemSelectionFromFile";
			this.repositoryItemSelectionFromFile.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.RepositoryItem_BeforeShowMenu);
			this.repositoryItemSelectionFromFile.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnRepositoryItemEditValueChanging);
			this.repositoryItemSelectionFromFile.DoubleClick += new System.EventHandler(this.repositoryItemValueUnit_DoubleClick);
			this.repositoryItemSelectionFromFile.Leave += new System.EventHandler(this.BaseEdit_Leave);
			// 
			// repositoryItemReadOnly
			// 
			this.repositoryItemReadOnly.Name = "repositoryItemReadOnly";
			this.repositoryItemReadOnly.ReadOnly = true;
			this.repositoryItemReadOnly.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.repositoryItemReadOnly.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.RepositoryItem_BeforeShowMenu);
			// 
			// repositoryItemYesNoBool
			// 
			this.repositoryItemYesNoBool.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.repositoryItemYesNoBool.AutoComplete = false;
			this.repositoryItemYesNoBool.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.repositoryItemYesNoBool.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.repositoryItemYesNoBool, "repositoryItemYesNoBool");
			this.repositoryItemYesNoBool.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemValueUnit.Buttons"))))});
			this.repositoryItemYesNoBool.Name = "repositoryItemYesNoBool";
			this.repositoryItemYesNoBool.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.RepositoryItem_BeforeShowMenu);
			this.repositoryItemYesNoBool.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnRepositoryItemEditValueChanging);
			this.repositoryItemYesNoBool.DoubleClick += new System.EventHandler(this.repositoryItemValueUnit_DoubleClick);
			this.repositoryItemYesNoBool.Leave += new System.EventHandler(this.BaseEdit_Leave);
			this.repositoryItemYesNoBool.SelectedValueChanged += new System.EventHandler(this.OnRepositoryItemSelectedValueChanged);
			// 
			// EditFunctionNew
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
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("EditFunctionNew.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditFunctionNew";
			this.Ribbon = this.ribbon;
			this.ShowInTaskbar = false;
			this.StatusBar = this.ribbonStatusBar;
			this.Load += new System.EventHandler(this.EditFunction_Load);
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditStatus.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelResults)).EndInit();
			this.panelResults.ResumeLayout(false);
			this.panelResults.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridResults)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
			this.panelBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelStatus)).EndInit();
			this.panelStatus.ResumeLayout(false);
			this.panelStatus.PerformLayout();
			this.xtraScrollableControl1.ResumeLayout(false);
			this.xtraScrollableControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemValueUnit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemIntegerComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSelectionFromFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemReadOnly)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemYesNoBool)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
		private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
		private DevExpress.XtraBars.Ribbon.RibbonPage pageEdit;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup editFunctionRibbonPageGroup1;
		private DevExpress.XtraEditors.GroupControl groupParameters;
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
		private DevExpress.XtraGrid.GridControl gridResults;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn colGroupName;
		private DevExpress.XtraGrid.Columns.GridColumn colTitleGroup;
		private DevExpress.XtraGrid.Columns.GridColumn colName;
		private DevExpress.XtraGrid.Columns.GridColumn colValue;
		private DevExpress.XtraEditors.Repository.PersistentRepository persistentRepository1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemValueUnit;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemYesNoBool;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemIntegerComboBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemSelectionFromFile;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemReadOnly;
		private DevExpress.XtraGrid.Columns.GridColumn colStatus;
		private DevExpress.XtraGrid.Columns.GridColumn colAvailable;
	}
}
