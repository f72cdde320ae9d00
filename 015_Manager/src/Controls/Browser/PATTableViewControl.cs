/*
 * Lets the user cut tree nodes by selecting their rows in the grid and paste them under one
 * focused tree node, and manages named grid filters shown as tabs. Cut rows are grouped by parent
 * id into groupedSelectionDictionary. Pasting walks those groups, hands each one to
 * SelectedDataHelper and merges it into DatasourceTv through RelocateLevel, then refreshes the
 * tree and the risk-analysis data. Filters live in the Filters list, and each one has a tab whose
 * text equals its name. A single FilterControl is moved between the tabs; on each tab change its
 * string is saved to the tab being left and the new tab's filter is applied to gridView1.
 * Initialize builds the tabs with the tab-change handler detached and attaches it only at the end.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Procedures;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Manager.AppUtility;
using Manager.Controls.Browser.Filters;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.Properties;
using Manager.Util;
using Manager.WindowsComponents;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Forms;

namespace Manager.Controls.Browser
{
    public partial class PATTableViewControl: BaseBrowser,ITableViewControl
    {
        private Node Node;
        private FilterChangedAction Action;
        private List<IStructureBaseObject> _prevFilteredRows;
        private MyTreeListNode _PrevTreeListNode;
        internal GridControl GridControl1;
        private SilentGridView gridView1;
        private PopupMenu gridContextMenu;
        private IContainer components;
        private BarManager barManager1;
        private BarDockControl barDockControl1;
        private BarDockControl barDockControl2;
        private BarDockControl barDockControl3;
        private BarDockControl barDockControl4;
        private LookUpEdit comboFilter;
        private PanelControl panelControl1;
        private BarButtonItem btnPrintToPdf;
        private GridView gridView3;
        private BarCheckItem chkFindPanel;
        private BarCheckItem chkRowFilter;
        private BarCheckItem chkCustomFilter;
        /// <summary>
        /// Single FilterControl shared by every filter tab; adding it to a page's Controls moves it
        /// there, so only one tab holds it at a time.
        /// </summary>
        private FilterControl filterControl;
        private PanelControl pnlFilter;
        private PanelControl panelControl4;
        private SimpleButton btnApplyFilter;
        private GridView gridView4;
        private GridView gridView2;
        private GridColumn colName;
        private GridView gridView5;
        private GridView gridView6;
        private GridView gridView7;
        private GridColumn gv4Name;
        private GridColumn gv4Status;
        private GridColumn dv5ColName;
        private GridColumn gv7Name;
        private GridColumn gv7Status;
        private GridColumn gv3Category;
        private GridColumn gv3SubCategory;
        private GridColumn gv3Name;
        private GridColumn gv3Value;
        private GridColumn gv3Status;
        private GridColumn gv3Visible;
        private GridColumn gv6Category;
        private GridColumn gv6SubCategory;
        private GridColumn gv6Name;
        private GridColumn gv6Value;
        private GridColumn gv6Status;
        private GridColumn gv6Visible;
        private PanelControl panelControl3;
        private SplitterControl splitterControl1;
        private BarButtonItem contextBtnEdit;
        private BarButtonItem contextBtnShowGraphs;
        private BarButtonItem btnExpandAll;
        private BarButtonItem btnCollapseAll;
        private GridColumn gv2Status;
        private GridColumn gv5Status;
        private BarButtonItem contextBtnDelete;
        private BarButtonItem contextBtnDeleteAll;
        private BarButtonItem clearFiltersButton;
        private BarButtonItem contextBtnPrintSelected;
        private RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private PanelControl panelControl2;
        private LabelControl lblRowCount;
        private GridColumn gv4Category;
        private GridColumn gv7Category;
        private ToolTipController toolTipController1;
        private SimpleButton saveFilterButton;
        private SimpleButton loadFilterButton;
        /// <summary>
        /// Holds one tab per entry in Filters; tabs and filters are paired by tab text equal to
        /// Filter.Name, so lookups such as GetFilter depend on the two staying in step.
        /// </summary>
        private XtraTabControl filterTabControl;
        private SimpleButton loadButton;
        private SimpleButton saveFilterAsButton;
        private GridColumn gv6Id;
        private GridColumn gv3Id;
        private BarButtonItem btnCut;
        private SimpleButton setRetestDurationButton;
        private int gridView1RowClickedHandle;
        private int resultRowClickedHandle;
        private object focuseddetailedRow;
        protected IBaseObject selectedIBaseObject;
        private GridView focusedGrid;
        private DateTime? gridRowClickTimestamp;
        private bool disabledAutoScrollingOnGridFocusChanged;

        /// <summary>
        /// Ribbon and context-menu cut and paste entries all route to SetCutNodes and
        /// PasteCutNodes.
        /// </summary>
        protected override void btnCutFromGridView_ItemClick(object sender,ItemClickEventArgs e) {
            SetCutNodes();
        }
        protected override void btnPasteCutItems_ItemClick(object sender,ItemClickEventArgs e) {
            PasteCutNodes();
        }
        protected override void bbiPasteCutItem_ItemClick(object sender,ItemClickEventArgs e) {
            PasteCutNodes();
        }
        /// <summary>
        /// Only makes the cut and paste items visible; whether they can be clicked is set by
        /// EnableCutAndPasteButtons.
        /// </summary>
        private void ShowCutAndPasteButtons() {
            btnRibbonCutFromGridView.Visibility = BarItemVisibility.Always;
            btnRibbonPasteCutItems.Visibility = BarItemVisibility.Always;
            bbiPasteCutItems.Visibility = BarItemVisibility.Always;
        }
        /// <summary>
        /// Paste is enabled only when something has been cut and SelectedDataHelper allows pasting
        /// at the current tree selection; with no DatasourceTv it stays disabled. Cut needs
        /// gridView1 focused with at least one selected row.
        /// </summary>
        protected void EnableCutAndPasteButtons() {
            bool allowPaste = false;
            if(DatasourceTv != null) {
                allowPaste = SelectedDataHelper.AllowPaste(DatasourceTv.Header.DatabaseRegion,DatasourceTv.SelectedElement,treeList1);
            }
            btnRibbonPasteCutItems.Enabled = allowPaste && SelectedDataHelper.NodeIsCut;
            bbiPasteCutItems.Enabled = allowPaste && SelectedDataHelper.NodeIsCut;
            btnRibbonCutFromGridView.Enabled = gridView1.IsFocusedView && gridView1.SelectedRowsCount > 0;
        }
        /// <summary>
        /// Merges the cut data held by SelectedDataHelper under the focused tree node and reports
        /// success. It returns false without changes when the copied data did not come from
        /// treeList1, and returns false after logging when the merge throws.
        /// </summary>
        private bool RelocateLevel() {
            IEnumerable<ITreeViewData> treeViewData = new List<ITreeViewData>();
            if(SelectedDataHelper.SourceList != treeList1) {
                return false;
            }
            try {
                if(!treeViewData.Any()) {
                    treeViewData = SelectedDataHelper.GetListTreeViewData(false);
                }
                using(new WaitCursor()) {
                    TreeListNode focusedNode = treeList1.FocusedNode;
                    var target = treeList1.GetDataRecordByNode(treeList1.FocusedNode) as ITreeViewData;
                    // The flat cut list is rebuilt into parent objects before it is merged under
                    // the focused node's record.
                    ITreeViewData merged = DatasourceTv.MergeRange(target,SelectedDataHelper.SourceListTreeViewData,new RecursiveTreeViewData().FlatObjectsToRecursiveParentObjects(treeViewData),true);
                    // Re-runs the focus handling for the node that was focused before the merge.
                    treeList1_FocusedNodeChanged(focusedNode);
                    DatasourceTv.IsDirty = true;
                    if(merged != null) {
                        // Focus moves to the merged result by its id only when MergeRange returns
                        // one.
                        FindAndRelocateNode(merged.Id,StructureObjectDataType.TreeViewData);
                    }
                    UserActionManager.Reset();
                }
            }
            catch(Exception ex) {
                MLogger.WriteError("error on Cut Paste",ex,true);
                return false;
            }
            return true;
        }
        private void ResetGroupedSelectionList() {
            groupedSelectionDictionary?.Clear();
        }
        /// <summary>
        /// Pastes every cut group under the single selected tree node; with zero or several
        /// selected nodes it returns before changing anything.
        /// </summary>
        private void PasteCutNodes() {
            if(!treeList1.Focused) {
                treeList1.Focus();
            }
            if(treeList1.Selection.Count != 1)
                return;
            // Cut items are dropped from the risk-analysis cache before they are moved.
            if(groupedSelectionDictionary != null) {
                var cutData = groupedSelectionDictionary.Values
                    .SelectMany(nodeList=>nodeList)
                    .Select(node=>treeList1.GetDataRecordByNode(node) as ITreeViewData);
                foreach(ITreeViewData data in cutData) {
                    RiskAnalysisCachedObj?.RemoveItemFromCache(data.Id);
                }
            }
            if(groupedSelectionDictionary != null)
            foreach(string parentId in groupedSelectionDictionary.Keys.Reverse()) {
                SelectedDataHelper.SetCopiedNode(DatasourceTv,treeList1,groupedSelectionDictionary[parentId],true);
                if(RelocateLevel()) {
                    SelectedDataHelper.ClearCopiedData();
                }
            }
            // These refresh steps run even when no group was relocated or nothing had been cut.
            DatasourceTv.IsDirty = true;
            treeList1.RefreshDataSource();
            GetTreeList().InitializeStatuses();
            EnableCutAndPasteButtons();
            treeList1.FocusedNode.Expanded = true;
            UpdateRiskAnalysisData(new ITreeViewData[] { DatasourceTv.SelectedElement },true);
        }
        /// <summary>
        /// Groups the cut items by TvData.ParentID and maps each TvData.Id to its tree node; for
        /// rows A and B under P1 and C under P2 the result is P1 → [A, B], P2 → [C]. Ids missing
        /// from treeListNodeDictionary are skipped, which can leave a parent key with an empty
        /// list.
        /// </summary>
        private Dictionary<string,List<TreeListNode>> GroupCutNodesByParents(Dictionary<string,MyTreeListNode> treeListNodeDictionary,IEnumerable<IStructureBaseObject> list) {
            var groupedNodes = new Dictionary<string,List<TreeListNode>>();
            foreach(IStructureBaseObject item in list) {
                string parentId = item.TvdMask.TvData.ParentID;
                if(!groupedNodes.ContainsKey(parentId)) {
                    groupedNodes.Add(parentId,new List<TreeListNode>());
                }
                string id = item.TvdMask.TvData.Id;
                if(treeListNodeDictionary.ContainsKey(id)) {
                    groupedNodes[parentId].Add(treeListNodeDictionary[id]);
                }
            }
            return groupedNodes;
        }
        /// <summary>
        /// Lazy iterator: the grid selection is read each time the result is enumerated, so
        /// SetCutNodes reads it twice.
        /// </summary>
        private IEnumerable<IStructureBaseObject> GetDataFromSelectedGridRows(GridView grid) {
            foreach(int rowHandle in grid.GetSelectedRows()) {
                // Rows that are not an IStructureBaseObject, such as group rows, are skipped.
                // Callers dereference the result directly.
                if(grid.GetRow(rowHandle) is IStructureBaseObject item)
                    yield return item;
            }
        }
        /// <summary>
        /// Also lazy: each selected row's node is looked up by TvData.Id only when the result is
        /// enumerated.
        /// </summary>
        private IEnumerable<TreeListNode> GetAllSelectedNodes(Dictionary<string,MyTreeListNode> treeListNodeDictionary,GridView grid) {
            foreach(IStructureBaseObject item in GetDataFromSelectedGridRows(grid)) {
                yield return treeListNodeDictionary[item.TvdMask.TvData.Id];
            }
        }
        /// <summary>
        /// The old tree selection and grouping are discarded first. The current grid selection is
        /// then grouped by parent for PasteCutNodes, and the matching nodes are handed to
        /// SelectedDataHelper.
        /// </summary>
        private void SetCutNodes() {
            treeList1.ClearSelection();
            ResetGroupedSelectionList();
            groupedSelectionDictionary = GroupCutNodesByParents(treeListNodeDictionary,GetDataFromSelectedGridRows(gridView1));
            IEnumerable<TreeListNode> selectedNodes = GetAllSelectedNodes(treeListNodeDictionary,gridView1);
            SelectedDataHelper.SetCopiedNode(DatasourceTv,treeList1,selectedNodes,true);
        }
        private void cutBarButtonItem_ItemClick(object sender,ItemClickEventArgs e) {
            SetCutNodes();
        }
        /// <summary>
        /// Unhooks each item's handler according to its GroupIndex (0 for filter entries, 1 for
        /// browse) before clearing, so rebuilding the menu does not leave handlers attached to
        /// discarded items.
        /// </summary>
        private void ClearFilterPopupItems() {
            foreach(BarButtonItem item in filterListPopupMenuItems) {
                if(item.GroupIndex == 0) {
                    item.ItemClick -= OnFilterPopupItemClick;
                }
                else if(item.GroupIndex == 1) {
                    item.ItemClick -= OnBrowseButtonClick;
                }
            }
            filterListPopupMenuItems.Clear();
            filterListPopupMenu.ItemLinks.Clear();
        }
        /// <summary>
        /// Adds one entry per filter that is not new, followed by a browse entry that starts a new
        /// group in the menu.
        /// </summary>
        private void FillFilterPopupItems() {
            foreach(Filter filter in Filters.Where(f=>!f.IsNew)) {
                BarButtonItem item = new BarButtonItem { Caption = filter.Name };
                item.GroupIndex = 0;
                item.ItemClick += OnFilterPopupItemClick;
                filterListPopupMenuItems.Add(item);
            }
            BarButtonItem browseItem = new BarButtonItem { Caption = Resources.BrowseFilters };
            browseItem.GroupIndex = 1;
            browseItem.ItemClick += OnBrowseButtonClick;
            filterListPopupMenu.ItemLinks.AddRange(filterListPopupMenuItems);
            filterListPopupMenu.ItemLinks.Add(browseItem,true);
        }
        /// <summary>
        /// The caption is the filter name, which is also the tab text that SelectPage matches.
        /// </summary>
        private void OnFilterPopupItemClick(object sender,ItemClickEventArgs e) {
            string name = e.Item.Caption;
            chkCustomFilter.Checked = true;
            SelectPage(name);
        }
        private void OnBrowseButtonClick(object sender,ItemClickEventArgs e) {
            chkCustomFilter.Checked = true;
            loadButton_Click(sender,e);
        }
        /// <summary>
        /// Clearing before filling keeps repeated calls from duplicating menu entries.
        /// </summary>
        public override void InitializeFilterPopup() {
            base.InitializeFilterPopup();
            ClearFilterPopupItems();
            FillFilterPopupItems();
        }
        protected override void filterPopupBarButtonItem_ItemClick(object sender,ItemClickEventArgs e) {
            chkCustomFilter.Checked = !chkCustomFilter.Checked;
        }

        public IEnumerable<TreeListNode> CutNodes { get; private set; }

        /// <summary>
        /// Replaces Filters with the loaded set and adds a tab for each one; the folder is created
        /// first so that it exists before loading and as the dialogs' initial directory.
        /// </summary>
        private void LoadFiltersFromSettings() {
            if(!Directory.Exists(Constants.FilterFolder)) {
                Directory.CreateDirectory(Constants.FilterFolder);
            }
            Filters = FilterWizard.LoadFilters();
            foreach(Filter filter in Filters) {
                AddFilterTabPage(filter.Name);
            }
        }

        /// <summary>
        /// After the base handling, refreshes the button state and rebinds the filter control to
        /// GridControl1, which also re-evaluates the retest button.
        /// </summary>
        protected override void treeList1_FocusedNodeChanged(TreeList treeList, TreeListNode node) {
            base.treeList1_FocusedNodeChanged(treeList, node);
            EnableCutAndPasteButtons();
            InitializeFilterControl();
        }
        /// <summary>
        /// Save buttons are enabled only when the filter string contains '[', the bracket that
        /// criteria strings put around column names: "[Status] = 1" enables them, while an empty
        /// filter disables them.
        /// </summary>
        private void InitializeSaveButtons() {
            var checkFilterString = filterControl.FilterString.Contains('[');
            saveFilterAsButton.Enabled = checkFilterString;
            saveFilterButton.Enabled = checkFilterString;
        }
        private void filterControl_FilterStringChanged(object sender,EventArgs e) {
            InitializeSaveButtons();
        }
        /// <summary>
        /// Applies the edited filter to the grid and stores its string on the current tab's filter
        /// in memory only; nothing is written to disk here.
        /// </summary>
        private void btnApplyFilter_Click(object sender,EventArgs e) {
            string filterString = filterControl.FilterString;
            ApplyFilter(filterString);
            SaveFilterForTab(filterTabControl.SelectedTabPage.Text,filterString);
        }
        /// <summary>
        /// Builds the filter tabs with SelectedPageChanged detached, so adding and selecting tabs
        /// during setup neither saves nor applies filters; the handler is attached last, and the -=
        /// keeps it from being attached twice.
        /// </summary>
        public void Initialize() {

            this.MdiChildActivate += (_,_) => EnableCutAndPasteButtons();
            filterTabControl.SelectedPageChanged -= filterTabControl_SelectedPageChanged;
            InitializeFilterControl();
            LoadFiltersFromSettings();
            NewFilter();
            ShowCutAndPasteButtons();
            InitializeFilterButton(Filters);
            InitializeSaveButtons();
            filterTabControl.SelectedPageChanged += filterTabControl_SelectedPageChanged;
        }
        private void InitializeFilterControl() {
            filterControl.SourceControl = GridControl1;
            EvaluateSetRetestDuration();
        }
        private Filter GetFilter(string name) {
            return Filters.FirstOrDefault(f=>f.Name==name);
        }
        /// <summary>
        /// Success means the grid reports back exactly the string that was set.
        /// </summary>
        private bool TryApplyFilterString(GridView gridView,string filterString) {
            gridView.ActiveFilterString = filterString;
            return gridView.ActiveFilterString == filterString;
        }
        /// <summary>
        /// A rejected string is only logged. The filter control still shows it, and the columns and
        /// the retest button are updated either way.
        /// </summary>
        private void ApplyFilter(string filterString) {
            filterControl.FilterString = filterString;
            if(!TryApplyFilterString(gridView1,filterString)) {
                MLogger.WriteError("Filter "+filterString+" is invalid for this node!",false);
            }
            StructureHelper.ShowColumnsBasedOnFilter(gridView1,filterString);
            EvaluateSetRetestDuration();
        }
        /// <summary>
        /// The retest button is shown and enabled together, only while
        /// IsShowingOnlyPredefinedAppliances returns true.
        /// </summary>
        private void EvaluateSetRetestDuration() {
            bool isShowingOnlyPredefinedAppliances = IsShowingOnlyPredefinedAppliances();
            setRetestDurationButton.Visible = isShowingOnlyPredefinedAppliances;
            setRetestDurationButton.Enabled = isShowingOnlyPredefinedAppliances;
        }
        /// <summary>
        /// Updates the named filter's string in memory, or adds a new Filter when no filter has
        /// that name.
        /// </summary>
        private void SaveFilterForTab(string name,string filterString) {
            var filter = GetFilter(name);
            if(filter == null) {
                Filters.Add(new Filter(name,filterString,false));
                return;
            }
            filter.FilterString = filterString;
        }
        /// <summary>
        /// Either page being null, as when there is no previous page, ends the handler. Otherwise
        /// the leaving tab keeps the current string, the shared filter control moves into the new
        /// tab, and that tab's filter is applied; an empty string clears the grid filter instead. A
        /// tab with no matching filter leaves the current grid filter in place.
        /// </summary>
        private void filterTabControl_SelectedPageChanged(object sender,TabPageChangedEventArgs e) {
            if(e.PrevPage == null || e.Page == null)
                return;
            SaveFilterForTab(e.PrevPage.Text,filterControl.FilterString);
            e.Page.Controls.Add(filterControl);
            var filter = GetFilter(e.Page.Text);
            if(filter != null) {
                if(string.IsNullOrEmpty(filter.FilterString)) {
                    ClearFilter();
                    StructureHelper.ShowColumnsBasedOnFilter(gridView1,string.Empty);                    
                    return;
                }
                ApplyFilter(filter.FilterString);
            }
        }
        /// <summary>
        /// Clears both the editor and the grid's active filter so that they stay in agreement.
        /// </summary>
        private void ClearFilter() {
            filterControl.ClearFilter();
            gridView1.ActiveFilter.Clear();
        }
        /// <summary>
        /// Removes the tab, and removes the filter of the same name from Filters and from the
        /// recently used list. Closing the last tab adds a fresh new-filter tab, so at least one
        /// tab remains, and unchecks the custom filter item.
        /// </summary>
        private void ClosePage(XtraTabPage page) {
            filterTabControl.TabPages.Remove(page);
            string name = page.Text;
            var filter = Filters.FirstOrDefault(f=>f.Name==name);
            Filters.Remove(filter);
            FilterWizard.RemoveFromRecentlyUsed(filter);
            if(filterTabControl.TabPages.Count < 1) {
                filterControl.ClearFilter();
                NewFilter();
                chkCustomFilter.Checked = false;
            }
        }
        /// <summary>
        /// Both close paths end by rebuilding the filter button from the updated Filters.
        /// </summary>
        private void filterTabControl_TabMiddleClick(object sender,PageEventArgs e) {
            if(e.Page == null)
                return;
            ClosePage(e.Page as XtraTabPage);
            InitializeFilterButton(Filters);
        }
        private void filterTabControl_CloseButtonClick(object sender,EventArgs e) {
            ClosePageButtonEventArgs closePageButtonEventArgs = e as ClosePageButtonEventArgs;
            if(closePageButtonEventArgs.Page == null)
                return;
            ClosePage((closePageButtonEventArgs.Page) as XtraTabPage);
            InitializeFilterButton(Filters);
        }
        /// <summary>
        /// Copies the editor's string into the current tab's filter before SaveAs, which may rename
        /// both the filter and its tab.
        /// </summary>
        private void saveFilterAsButton_Click(object sender,EventArgs e) {
            string text = filterTabControl.SelectedTabPage.Text;
            var filter = GetFilter(text);
            filter.FilterString = filterControl.FilterString;
            SaveAs(filter);
            InitializeFilterButton(Filters);
        }
        /// <summary>
        /// The dialog result is not checked; a cancelled fresh dialog leaves FileName empty, so
        /// nothing is saved. When a file is chosen, the old recently-used entry is removed before
        /// Location and Name change. The name becomes the file name without its extension (Open
        /// items.fil gives Open items), and the tab text is set to match so that GetFilter still
        /// finds it.
        /// </summary>
        private void SaveAs(Filter filter) {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Filter file|*.fil";
            saveFileDialog.Title = Resources.SaveFilter;
            saveFileDialog.InitialDirectory = Constants.FilterFolder;
            saveFileDialog.ShowDialog();
            if(!string.IsNullOrWhiteSpace(saveFileDialog.FileName)) {
                FilterWizard.RemoveFromRecentlyUsed(filter);
                filter.Location = saveFileDialog.FileName;
                filter.Name = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
                FilterWizard.SaveFilter(filter);
                filterTabControl.SelectedTabPage.Text = filter.Name;
            }
        }
        /// <summary>
        /// A file whose filter name is already open is not reloaded, and the existing tab is only
        /// selected; a new name first gets a tab and a recently-used entry.
        /// </summary>
        private void loadButton_Click(object sender,EventArgs e) {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Filter file|*.fil";
            dialog.Title = Resources.LoadFilter;
            dialog.InitialDirectory = Constants.FilterFolder;
            dialog.ShowDialog();
            if(!string.IsNullOrWhiteSpace(dialog.FileName)) {
                var filter = new Filter(dialog.FileName,false);
                if(!Filters.Any(f=>f.Name==filter.Name)) {

                    Filters.Add(filter);
                    AddFilterTabPage(filter.Name);
                    FilterWizard.AddToRecentlyUsed(filter);
                }
                SelectPage(filter.Name);
            }
            InitializeFilterButton(Filters);
        }
        /// <summary>
        /// Filters still marked new go through SaveAs to choose a file; all others are saved
        /// directly through FilterWizard.
        /// </summary>
        private void saveFilterButton_Click(object sender,EventArgs e) {
            string text = filterTabControl.SelectedTabPage.Text;
            var filter = GetFilter(text);
            filter.FilterString = filterControl.FilterString;
            if(filter.IsNew) {
                SaveAs(filter);
            }
            else {
                FilterWizard.SaveFilter(filter);
            }
            InitializeFilterButton(Filters);
        }
        /// <summary>
        /// Moves the shared filter control into the new page; the page is added but not selected.
        /// </summary>
        private void AddFilterTabPage(string text) {
            XtraTabPage page = new XtraTabPage();
            page.Text = text;
            page.Controls.Add(filterControl);
            filterTabControl.TabPages.Add(page);
        }
        /// <summary>
        /// Picks the first unused tab name: the plain New text if it is free, otherwise New (1),
        /// New (2) and so on. With New and New (1) taken, the loop tries New (1) and then returns
        /// New (2).
        /// </summary>
        private string GetNewTabText() {
            var tabTexts = Filters.Select(f=>f.Name).ToList();
            string key = Resources.New;
            if(!tabTexts.Contains(key))
                return key;
            int index = 1;
            while(tabTexts.Contains(key)) {
                key = string.Format("{0} ({1})",Resources.New,index);
                index++;
            }
            return key;
        }
        /// <summary>
        /// Exact-text match, with no effect when no tab matches. Selecting a page raises
        /// SelectedPageChanged, which saves and applies filters while that handler is attached.
        /// </summary>
        private void SelectPage(string text) {
            XtraTabPage page = filterTabControl.TabPages.FirstOrDefault(p=>p.Text==text);
            if(page != null)
                filterTabControl.SelectedTabPage = page;
        }
        /// <summary>
        /// The filter is registered before SelectPage, so the page-change handler, when attached,
        /// finds it and clears the grid filter because its string is empty.
        /// </summary>
        private void NewFilter() {
            string text = GetNewTabText();
            AddFilterTabPage(text);
            Filters.Add(new Filter(text,string.Empty,true));
            SelectPage(text);
        }
        private void newFilterButton_Click(object sender,EventArgs e) {
            NewFilter();
            InitializeFilterButton(Filters);
        }
    }
}
