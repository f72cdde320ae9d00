// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid.Views.Grid and BandedGrid): GridView fills the grid's
// DataGridView with its visible columns and raises its events from the DataGridView's. Not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Imitates the DevExpress grid view on a WinForms DataGridView. Sync copies the view's visible
    /// columns, options and appearances into the DataGridView. Attach hooks the DataGridView's
    /// events so that they raise the view's events, and it stores an unhook action for each one in
    /// detach, which Detach runs. An expanded master row's state and detail view are keyed by row
    /// handle, and FollowRows moves them to the row's new handle after the list changes. For a main
    /// view that is not banded, each detail gets its own child DataGridView under its row, placed
    /// by padding the row's cells at the bottom; a banded main view draws its rows through
    /// GridControl.DrawRow.
    /// </summary>
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
    public enum GridState { Normal, Editing, ColumnDown, ColumnDragging, ColumnSizing, RowSizing, Selection, Scrolling, IncrementalSearch, RowDetailSizing, Unknown }
    public enum DetailMode { Default, Classic, Embedded }
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckDefaultDetail, CheckAllDetails }
    public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2 }
    public enum EditFormModifiedAction { Default, Save, Cancel, Nothing, Ignore }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum GroupDrawMode { Default, Standard, Office, Office2003 }

    public class GridOptionsView : ColumnViewOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowChildrenInGroupPanel { get; set; }
        public DefaultBoolean ShowPreviewRowLines { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public bool AutoCalcPreviewLineCount { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public bool AllowHtmlDrawGroups { get; set; } = true;
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
        public GroupDrawMode GroupDrawMode { get; set; }
        public bool ShowEmptyPriorityImage { get; set; }
        public bool ShowDetailTabs { get; set; }
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public bool ShowFilterPanel { get; set; }
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection { }

    public class GridOptionsCustomization
    {
        public bool AllowGroup { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowChangeColumnParent { get; set; }
        public bool AllowBandMoving { get; set; } = true;
        public bool AllowBandResizing { get; set; } = true;
        public bool AllowChangeBandParent { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; } = true;
        public DefaultBoolean AllowMergedGrouping { get; set; }
        public DefaultBoolean AllowSortOnKeyboardEvents { get; set; }
        public bool CustomizationFormSearchBoxVisible { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool AllowZoomDetail { get; set; } = true;
        public bool AllowExpandEmptyDetails { get; set; }
        public bool AutoZoomDetail { get; set; }
        public bool AllowOnlyOneMasterRowExpanded { get; set; }
        public DefaultBoolean ShowEmbeddedDetailIndent { get; set; }
        public bool EnableDetailToolTip { get; set; }
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
        public bool SmartDetailExpand { get; set; } = true;
        public bool SmartDetailHeight { get; set; }
        public DetailMode DetailMode { get; set; }
    }

    public class GridOptionsMenu : ColumnViewOptionsMenu { }
    public class GridOptionsFilter : ColumnViewOptionsFilter
    {
    }
    public class GridOptionsPrint : ColumnViewPrintOptions { }
    public class GridOptionsNavigation
    {
        public bool AutoFocusNewRow { get; set; }
        public bool AutoMoveRowFocus { get; set; } = true;
        public bool EnterMoveNextColumn { get; set; }
        public bool UseTabKey { get; set; } = true;
        public bool UseOfficePageNavigation { get; set; } = true;
    }
    public class GridOptionsScrollAnnotations { public DefaultBoolean ShowFocusedRow { get; set; } public DefaultBoolean ShowSelectedRows { get; set; } }
    public class GridOptionsClipboard { public DefaultBoolean AllowCopy { get; set; } public DefaultBoolean CopyColumnHeaders { get; set; } }

    public class GridViewAppearances : ViewAppearances { }
    public class GridViewPrintAppearances : ViewAppearances { }

    public class RowClickEventArgs : DXMouseEventArgs
    {
        public RowClickEventArgs(DXMouseEventArgs e, int rowHandle, GridHitInfo hitInfo) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; HitInfo = hitInfo; }
        public RowClickEventArgs(DXMouseEventArgs e, int rowHandle) : this(e, rowHandle, null) { }
        public int RowHandle { get; }
        public GridHitInfo HitInfo { get; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowCellClickEventArgs : RowClickEventArgs
    {
        public RowCellClickEventArgs(DXMouseEventArgs e, int rowHandle, GridColumn column, object cellValue, GridHitInfo hitInfo) : base(e, rowHandle, hitInfo) { Column = column; CellValue = cellValue; }
        public RowCellClickEventArgs(DXMouseEventArgs e, int rowHandle, GridColumn column) : this(e, rowHandle, column, null, null) { }
        public GridColumn Column { get; }
        public object CellValue { get; }
    }
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class RowStyleEventArgs : RowEventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance, DevExpress.Utils.Drawing.ObjectState state) : base(rowHandle) { Appearance = appearance; State = state; }
        public AppearanceObject Appearance { get; }
        public DevExpress.Utils.Drawing.ObjectState State { get; }
        public bool HighPriority { get; set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowCellStyleEventArgs : RowEventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, DevExpress.Utils.Drawing.ObjectState state, AppearanceObject appearance) : base(rowHandle) { Column = column; State = state; Appearance = appearance; }
        public GridColumn Column { get; }
        public DevExpress.Utils.Drawing.ObjectState State { get; }
        public AppearanceObject Appearance { get; }
        public object CellValue { get; set; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowHeightEventArgs : RowEventArgs
    {
        public RowHeightEventArgs(int rowHandle, int rowHeight) : base(rowHandle) { RowHeight = rowHeight; }
        public int RowHeight { get; set; }
    }
    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);

    public class IndicatorObjectInfoArgs
    {
        public string DisplayText { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool IsRowIndicator { get; set; } = true;
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public object Kind { get; set; }
    }

    public class RowIndicatorCustomDrawEventArgs : RowObjectCustomDrawEventArgs
    {
        public RowIndicatorCustomDrawEventArgs(GraphicsCache cache, int rowHandle, Rectangle bounds, AppearanceObject appearance) : base(cache, rowHandle, bounds, appearance) { Info = new IndicatorObjectInfoArgs { Bounds = bounds }; }
        public new IndicatorObjectInfoArgs Info { get; }
    }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, bool allow) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; Allow = allow; Point = hitInfo?.HitPoint ?? Point.Empty; }
        public GridMenuType MenuType { get; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; }
        public void Init(GridHitInfo info) { }
        public void Show(Point p) { if (View?.Grid != null) ShowPopup(View.Grid, p); }
        public void Remove(GridStringIdWrapper id) { }
        public DXMenuItem Find(DevExpress.XtraGrid.Localization.GridStringId id) { var caption = DevExpress.XtraGrid.Localization.GridLocalizer.Active.GetLocalizedString(id); return Items.Find(i => i.Caption == caption); }
        public void Remove(DevExpress.XtraGrid.Localization.GridStringId id) { var i = Find(id); if (i != null) Items.Remove(i); }
    }
    public class GridStringIdWrapper { }

    public class FilterPopupListBoxEventArgs : EventArgs
    {
        public FilterPopupListBoxEventArgs(GridColumn column, DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboBox) { Column = column; ComboBox = comboBox; }
        public GridColumn Column { get; }
        public DevExpress.XtraEditors.Repository.RepositoryItemComboBox ComboBox { get; }
    }
    public delegate void FilterPopupListBoxEventHandler(object sender, FilterPopupListBoxEventArgs e);

    public class MasterRowEmptyEventArgs : RowEventArgs
    {
        public MasterRowEmptyEventArgs(int rowHandle, int relationIndex, bool isEmpty) : base(rowHandle) { RelationIndex = relationIndex; IsEmpty = isEmpty; }
        public int RelationIndex { get; }
        public bool IsEmpty { get; set; }
    }
    public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);

    public class MasterRowGetChildListEventArgs : RowEventArgs
    {
        public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex) : base(rowHandle) { RelationIndex = relationIndex; }
        public int RelationIndex { get; }
        public IList ChildList { get; set; }
    }
    public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);

    public class MasterRowGetRelationCountEventArgs : RowEventArgs
    {
        public MasterRowGetRelationCountEventArgs(int rowHandle) : base(rowHandle) { }
        public int RelationCount { get; set; }
    }
    public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);

    public class MasterRowGetRelationNameEventArgs : RowEventArgs
    {
        public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex) : base(rowHandle) { RelationIndex = relationIndex; }
        public int RelationIndex { get; }
        public string RelationName { get; set; }
    }
    public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);

    public class CustomMasterRowEventArgs : RowEventArgs
    {
        public CustomMasterRowEventArgs(int rowHandle, int relationIndex) : base(rowHandle) { RelationIndex = relationIndex; }
        public int RelationIndex { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
    public class MasterRowCanExpandEventArgs : CustomMasterRowEventArgs { public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { } }
    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);

    public class RowCellAlignmentEventArgs : EventArgs { public int RowHandle { get; set; } public GridColumn Column { get; set; } public HorzAlignment HorzAlignment { get; set; } }

    /// <summary>The table view: shows its rows in the grid's DataGridView and raises the grid events from it.</summary>
    public class CustomFilterDialogEventArgs : EventArgs
    {
        public CustomFilterDialogEventArgs(DevExpress.XtraGrid.Columns.GridColumn column) { Column = column; }
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; }
        public bool ResetEditorEventHandlers { get; set; } = true;
        public bool Handled { get; set; }
    }
    public delegate void CustomFilterDialogEventHandler(object sender, CustomFilterDialogEventArgs e);

    public class GridView : ColumnView
    {
        public event CustomFilterDialogEventHandler CustomFilterDialog;
        const int DefaultRowHeight = 20;
        readonly Dictionary<int, bool> expandedMasterRows = new Dictionary<int, bool>();
        readonly Dictionary<int, BaseView> detailViews = new Dictionary<int, BaseView>();
        readonly List<Action> detach = new List<Action>();

        public GridView() { Source.ListChanged += (s, e) => { if (e.ListChangedType != ListChangedType.ItemChanged) FollowRows(); }; }
        public GridView(GridControl grid) : this() { GridControl = grid; }
        protected override string ViewName { get { return "GridView"; } }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public new GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public new GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public new GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public new GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsScrollAnnotations OptionsScrollAnnotations { get; } = new GridOptionsScrollAnnotations();
        public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewPrintAppearances AppearancePrint { get; } = new GridViewPrintAppearances();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public ScrollStyleFlags ScrollStyle { get; set; }
        public int RowHeight { get; set; } = -1;
        public int GroupRowHeight { get; set; } = -1;
        public int RowSeparatorHeight { get; set; }
        public int DetailHeight { get; set; } = 350;
        public int LevelIndent { get; set; } = -1;
        public int PreviewIndent { get; set; } = -1;
        public int PreviewLineCount { get; set; } = -1;
        public string PreviewFieldName { get; set; }
        public int IndicatorWidth { get; set; } = -1;
        public int HorzScrollStep { get; set; }
        public int FixedLineWidth { get; set; } = 2;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int FooterPanelHeight { get; set; } = -1;
        public int DefaultRelationIndex { get; set; }
        public string GroupPanelText { get; set; }
        public string NewItemRowText { get; set; }
        public string GroupFormat { get; set; } = "{0}: [#image]{1} {2}";
        public string ChildGridLevelName { get; set; }
        public GridColumnSummaryItemCollection GroupSummary { get; } = new GridColumnSummaryItemCollection();
        public GridState State { get; internal set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public virtual bool IsSizingState { get { return State == GridState.ColumnSizing || State == GridState.RowSizing; } }
        protected virtual void CheckDataControllerError() { }
        protected virtual void ShowDataControllerErrorPanel(string error) { }
        internal IEnumerable<BaseView> OpenDetailViews { get { return detailViews.Values; } }
        public bool IsEditorFocused { get { return IsEditing; } }
        /// <summary>The number of grouped columns; setting it groups by the first sort columns.</summary>
        public int GroupCount
        {
            get { return Columns.Count(c => c.GroupIndex >= 0); }
            set { int i = 0; foreach (var s in SortInfo) s.Column.GroupIndex = i < value ? i++ : -1; }
        }
        public List<GridColumn> GroupedColumns { get { return Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList(); } }
        public int TopRowIndex
        {
            get { return IsMainView && Grid.RowCount > 0 ? Math.Max(0, Grid.FirstDisplayedScrollingRowIndex) : 0; }
            set { if (IsMainView && value >= 0 && value < Grid.RowCount) try { Grid.FirstDisplayedScrollingRowIndex = value; } catch (InvalidOperationException) { } }
        }

        public event RowClickEventHandler RowClick;
        public event RowCellClickEventHandler RowCellClick;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowHeightEventHandler CalcRowHeight;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
        public event FilterPopupListBoxEventHandler ShowFilterPopupListBox;
        public event MasterRowEmptyEventHandler MasterRowEmpty;
        public event MasterRowGetChildListEventHandler MasterRowGetChildList;
        public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationDisplayCaption;
        public event MasterRowCanExpandEventHandler MasterRowExpanding;
        public event CustomMasterRowEventHandler MasterRowExpanded;
        public event MasterRowCanExpandEventHandler MasterRowCollapsing;
        public event CustomMasterRowEventHandler MasterRowCollapsed;
        public event RowAllowEventHandler GroupRowCollapsing;
        public event RowAllowEventHandler GroupRowExpanding;
        public event RowEventHandler GroupRowExpanded;
        public event RowEventHandler GroupRowCollapsed;
        public event BeforePrintRowEventHandler BeforePrintRow;
        public event AfterPrintRowEventHandler AfterPrintRow;
        public event CustomColumnSortEventHandler CustomColumnGroup;
        public event EventHandler<RowCellAlignmentEventArgs> RowCellDefaultAlignment;
        public event EventHandler ShowCustomizationForm;
        public event EventHandler TopRowChanged;
        public event EventHandler ColumnWidthChanged;
        public event DevExpress.Data.CustomSummaryEventHandler CustomSummaryCalculate;
        public event EventHandler EndSorting;
        public event EventHandler EndGrouping;

        // hit testing
        public override GridHitInfo CalcHitInfo(Point p)
        {
            var info = new GridHitInfo { HitPoint = p, View = this };
            if (!IsMainView) return info;
            var h = Grid.HitTest(p.X, p.Y);
            info.Column = h.ColumnIndex >= 0 ? Grid.Columns[h.ColumnIndex].Tag as GridColumn : null;
            switch (h.Type)
            {
                case DataGridViewHitTestType.Cell: info.RowHandle = h.RowIndex; info.HitTest = GridHitTest.RowCell; info.RowInfo = (GetViewInfo() as GridViewInfo)?.GetGridRowInfo(h.RowIndex); break;
                case DataGridViewHitTestType.RowHeader: info.RowHandle = h.RowIndex; info.HitTest = GridHitTest.RowIndicator; break;
                case DataGridViewHitTestType.ColumnHeader: info.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.TopLeftHeader: info.HitTest = GridHitTest.ColumnPanel; break;
                case DataGridViewHitTestType.HorizontalScrollBar: info.HitTest = GridHitTest.HScrollBar; break;
                case DataGridViewHitTestType.VerticalScrollBar: info.HitTest = GridHitTest.VScrollBar; break;
                default: info.HitTest = GridHitTest.EmptyRow; break;
            }
            return info;
        }
        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        // rows, groups and master-detail
        public bool IsGroupRow(int rowHandle) { return false; }
        public bool IsDataRow(int rowHandle) { return IsValidRowHandle(rowHandle); }
        public bool IsMasterRow(int rowHandle) { return GetRelationCount(rowHandle) > 0; }
       
        /// <summary>
        /// Any valid handle counts as Visible here, even when the row is scrolled out of view. The
        /// library instead reports whether the row is actually on screen, and can also return
        /// Partially or Hidden.
        /// </summary>
        public RowVisibleState IsRowVisible(int rowHandle) { return IsValidRowHandle(rowHandle) ? RowVisibleState.Visible : RowVisibleState.Hidden; }
        /// <summary>
        /// Always returns an invalid handle here, because this stub has no group rows. The library
        /// returns the handle of the group row that holds the row.
        /// </summary>
        public int GetParentRowHandle(int rowHandle) { return GridControl.InvalidRowHandle; }
        /// <summary>
        /// Always returns 0 here. The library returns how many child rows a group row has.
        /// </summary>
        public int GetChildRowCount(int rowHandle) { return 0; }
        public int GetChildRowHandle(int rowHandle, int childIndex) { return GridControl.InvalidRowHandle; }
        /// <summary>
        /// Always returns 0 here. The library returns the row's nesting level under its group rows.
        /// </summary>
        public int GetRowLevel(int rowHandle) { return 0; }
        /// <summary>
        /// Returns an empty text here, and the next line returns null. The library gives a group
        /// row's display text and its grouping value.
        /// </summary>
        public string GetGroupRowDisplayText(int rowHandle) { return ""; }
        public object GetGroupRowValue(int rowHandle) { return null; }
        /// <summary>
        /// Both group methods do nothing here, unlike the library, which expands or collapses every
        /// group row.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        /// <summary>
        /// Always returns false here, and SetRowExpanded on the next line has an empty body. The
        /// library reads and sets a group row's expanded state.
        /// </summary>
        public bool GetRowExpanded(int rowHandle) { return false; }
        public void SetRowExpanded(int rowHandle, bool expanded) { }
        public void MakeRowVisible(int rowHandle) { MakeRowVisible(rowHandle, false); }
        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            if (!IsMainView || rowHandle < 0 || rowHandle >= Grid.RowCount) return;
            var first = Grid.FirstDisplayedScrollingRowIndex; var count = Grid.DisplayedRowCount(false);
            if (rowHandle < first || rowHandle >= first + count) TopRowIndex = rowHandle;
        }
        public void FocusInvalidRow() { }
       

        public int GetRelationCount(int rowHandle)
        {
            var e = new MasterRowGetRelationCountEventArgs(rowHandle) { RelationCount = GridControl?.LevelTree.Nodes.Count ?? 0 };
            Pattern.MasterRowGetRelationCount?.Invoke(this, e);
            return e.RelationCount;
        }
        public string GetRelationName(int rowHandle, int relationIndex)
        {
            var nodes = GridControl?.LevelTree.Nodes;
            var e = new MasterRowGetRelationNameEventArgs(rowHandle, relationIndex) { RelationName = nodes != null && relationIndex < nodes.Count ? nodes[relationIndex].RelationName : null };
            Pattern.MasterRowGetRelationName?.Invoke(this, e);
            return e.RelationName;
        }
        /// <summary>
        /// Returns the relation name from GetRelationName, so MasterRowGetRelationDisplayCaption is
        /// never raised here. The library raises that event to get the caption it shows.
        /// </summary>
        public string GetRelationDisplayName(int rowHandle, int relationIndex) { return GetRelationName(rowHandle, relationIndex); }
        public int GetRelationIndex(int rowHandle, string relationName)
        {
            int count = GetRelationCount(rowHandle);
            for (int i = 0; i < count; i++) if (GetRelationName(rowHandle, i) == relationName) return i;
            return -1;
        }
        public bool IsMasterRowEmpty(int rowHandle) { return IsMasterRowEmptyEx(rowHandle, DefaultRelationIndex); }
        public bool IsMasterRowEmptyEx(int rowHandle, int relationIndex)
        {
            var list = GetChildList(rowHandle, relationIndex);
            var e = new MasterRowEmptyEventArgs(rowHandle, relationIndex, list == null || list.Count == 0);
            Pattern.MasterRowEmpty?.Invoke(this, e);
            return e.IsEmpty;
        }
        /// <summary>The rows of a detail: MasterRowGetChildList, or the row's list property named by the relation.</summary>
        public IList GetChildList(int rowHandle, int relationIndex)
        {
            var e = new MasterRowGetChildListEventArgs(rowHandle, relationIndex);
            Pattern.MasterRowGetChildList?.Invoke(this, e);
            if (e.ChildList != null) return e.ChildList;
            var row = GetRow(rowHandle); var name = GetRelationName(rowHandle, relationIndex);
            if (row is System.Data.DataRowView drv && name != null && drv.DataView.Table.ChildRelations.Contains(name)) return drv.CreateChildView(name);
            var p = row == null || name == null ? null : TypeDescriptor.GetProperties(row).Find(name, false);
            return p?.GetValue(row) as IList;
        }
        public bool GetMasterRowExpanded(int rowHandle) { return expandedMasterRows.TryGetValue(rowHandle, out var x) && x; }
        /// <summary>
        /// The relation index is ignored here: the result is whether any detail of the row is open.
        /// The library checks the given relation only.
        /// </summary>
        public bool GetMasterRowExpandedEx(int rowHandle, int relationIndex) { return GetMasterRowExpanded(rowHandle); }
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { SetMasterRowExpandedEx(rowHandle, DefaultRelationIndex, expanded); }
        public void SetMasterRowExpanded(int rowHandle, int relationIndex, bool expanded) { SetMasterRowExpandedEx(rowHandle, relationIndex, expanded); }
        public void SetMasterRowExpandedEx(int rowHandle, int relationIndex, bool expanded)
        {
            if (!IsValidRowHandle(rowHandle) || GetMasterRowExpanded(rowHandle) == expanded) return;
            var e = new MasterRowCanExpandEventArgs(rowHandle, relationIndex);
            (expanded ? MasterRowExpanding : MasterRowCollapsing)?.Invoke(this, e);
            if (!e.Allow) return;
            expandedMasterRows[rowHandle] = expanded;
            if (expanded) detailViews[rowHandle] = CreateDetailView(rowHandle, relationIndex); else detailViews.Remove(rowHandle);
            if (LaysOutRows) { ApplyRowHeights(); Grid.Invalidate(); }
            LayoutDetails();
            (expanded ? MasterRowExpanded : MasterRowCollapsed)?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, relationIndex));
        }
        public void ExpandMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, true); }
        public void ExpandMasterRow(int rowHandle, int relationIndex) { SetMasterRowExpandedEx(rowHandle, relationIndex, true); }
        public void ExpandMasterRow(int rowHandle, string relationName) { SetMasterRowExpandedEx(rowHandle, GetRelationIndex(rowHandle, relationName), true); }
        public void CollapseMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, false); }
        public void CollapseMasterRow(int rowHandle, int relationIndex) { SetMasterRowExpandedEx(rowHandle, relationIndex, false); }
        public void CollapseAllDetails() { foreach (var h in expandedMasterRows.Keys.ToList()) SetMasterRowExpanded(h, false); }
        public bool CanExpandMasterRow(int rowHandle) { return GetRelationCount(rowHandle) > 0 && !IsMasterRowEmpty(rowHandle); }
        public bool CanExpandMasterRowEx(int rowHandle, int relationIndex) { return !IsMasterRowEmptyEx(rowHandle, relationIndex); }
        /// <summary>
        /// The relation index is ignored here: each row holds at most one detail view, found by its
        /// row handle. The library keeps one detail view per relation.
        /// </summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex) { return detailViews.TryGetValue(rowHandle, out var v) ? v : null; }
        public BaseView GetVisibleDetailView(int rowHandle) { return GetDetailView(rowHandle, DefaultRelationIndex); }
        public int GetVisibleDetailRelationIndex(int rowHandle) { return GetMasterRowExpanded(rowHandle) ? DefaultRelationIndex : -1; }
        /// <summary>A copy of the level's template view over the row's child list (drawn on screen under a banded main view's row).</summary>
        BaseView CreateDetailView(int rowHandle, int relationIndex)
        {
            var name = GetRelationName(rowHandle, relationIndex);
            var template = Level(GridControl?.LevelTree.Nodes, name)?.LevelTemplate as ColumnView;
            ColumnView view = template == null ? new GridView() : (ColumnView)Activator.CreateInstance(template.GetType());
            view.GridControl = GridControl;
            view.ParentView = this;
            view.SourceRowHandle = rowHandle;
            view.SourceRow = GetRow(rowHandle);
            if (view is GridView clone && template is GridView pattern)
            {
                clone.pattern = pattern;
                clone.OptionsPrint.PrintDetails = pattern.OptionsPrint.PrintDetails;
                clone.OptionsPrint.ExpandAllDetails = pattern.OptionsPrint.ExpandAllDetails;
                clone.OptionsView.ShowDetailButtons = pattern.OptionsView.ShowDetailButtons;
                clone.TakeSettings(pattern);
            }
            if (template != null) foreach (var c in template.Columns) view.Columns.Add(new GridColumn { FieldName = c.FieldName, Caption = c.Caption, Name = c.Name, VisibleIndex = c.VisibleIndex, Visible = c.Visible, Width = c.Width, ColumnEdit = c.ColumnEdit, UnboundType = c.UnboundType });
            view.SetDataSource(GetChildList(rowHandle, relationIndex));
            if (template != null) view.TakeEvents(template);
            return view;
        }

        /// <summary>A detail view shows as its template: the template's name, options, appearances and row settings.</summary>
        void TakeSettings(GridView template)
        {
            void Copy(object from, object to) { foreach (var p in from.GetType().GetProperties()) if (p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsValueType || p.PropertyType == typeof(string))) p.SetValue(to, p.GetValue(from)); }
            Copy(template.OptionsView, OptionsView); Copy(template.OptionsBehavior, OptionsBehavior); Copy(template.OptionsSelection, OptionsSelection); Copy(template.OptionsCustomization, OptionsCustomization);
            foreach (var p in typeof(ViewAppearances).GetProperties()) if (p.PropertyType == typeof(AppearanceObject)) ((AppearanceObject)p.GetValue(Appearance)).Assign((AppearanceObject)p.GetValue(template.Appearance));
            Name = template.Name; RowHeight = template.RowHeight; RowSeparatorHeight = template.RowSeparatorHeight;
        }

        // On screen a plain main view shows an expanded row's detail view in a DataGridView of its own under the row's
        // cells, all its rows shown (it does not scroll): the row is made as much higher, its cells padded at the bottom.
        readonly Dictionary<BaseView, DataGridView> detailGrids = new Dictionary<BaseView, DataGridView>();
        bool layingOutDetails;
        void LayoutDetails()
        {
            if (!IsMainView || IsDetailView || LaysOutRows || layingOutDetails) return;
            layingOutDetails = true;
            try
            {
                foreach (var closed in detailGrids.Keys.Except(detailViews.Values).ToList()) { closed.Detach(); Close(detailGrids[closed]); detailGrids.Remove(closed); }
                for (int i = 0; i < Grid.RowCount; i++)
                {
                    int height = 0, padded = Grid.Rows[i].DefaultCellStyle.Padding.Bottom;
                    if (GetDetailView(i, DefaultRelationIndex) is GridView detail && !(detail is DevExpress.XtraGrid.Views.BandedGrid.BandedGridView))
                    {
                        if (!detailGrids.ContainsKey(detail))
                        {
                            var g = new GridDataGridView { AutoGenerateColumns = false, BorderStyle = System.Windows.Forms.BorderStyle.None, BackgroundColor = Grid.BackgroundColor };
                            detailGrids[detail] = g;
                            detail.VertScrollVisibility = detail.HorzScrollVisibility = ScrollVisibility.Never;
                            Grid.Controls.Add(g);
                            detail.Attach(g);
                        }
                        height = new GridViewInfo(detail).CalcRealViewHeight(new Rectangle(0, 0, 0, int.MaxValue));
                    }
                    if (height == padded) continue;
                    Grid.Rows[i].Height += height - padded;
                    // a style of the row's own: Mono makes each row as a memberwise clone of the grid's row template, so
                    // the rows share the template's style, and a padding set there went to every row (and every new one)
                    Grid.Rows[i].DefaultCellStyle = new DataGridViewCellStyle(Grid.Rows[i].DefaultCellStyle) { Padding = new Padding(0, 0, 0, height) };
                }
                int indicator = Grid.RowHeadersVisible ? Grid.RowHeadersWidth : 0;
                foreach (var pair in detailGrids)
                {
                    var row = pair.Key.SourceRowHandle < Grid.RowCount ? Grid.GetRowDisplayRectangle(pair.Key.SourceRowHandle, false) : Rectangle.Empty;
                    int height = pair.Key.SourceRowHandle < Grid.RowCount ? Grid.Rows[pair.Key.SourceRowHandle].DefaultCellStyle.Padding.Bottom : 0;
                    pair.Value.SetBounds(indicator, row.Bottom - height, Grid.ClientSize.Width - indicator, height);
                    pair.Value.Visible = row.Height > 0;
                }
            }
            finally { layingOutDetails = false; }
        }
        // A detail grid may close in its own event (a double click that edits its row, which refreshes the rows): Mono's
        // DataGridView reads its handle after raising the event, so it leaves its main grid at once and is disposed later.
        static void Close(DataGridView detail)
        {
            detail.Parent?.Controls.Remove(detail);
            if (detail.IsHandleCreated) detail.BeginInvoke(new Action(detail.Dispose)); else detail.Dispose();
        }
        // an expanded row stays expanded where its data row moves, its detail view with it; one whose data row is gone closes
        void FollowRows()
        {
            var open = detailViews.Values.ToList();
            detailViews.Clear();
            expandedMasterRows.Clear();
            foreach (var detail in open)
            {
                int rowHandle = Source.IndexOf(detail.SourceRow);
                if (rowHandle < 0) continue;
                detail.SourceRowHandle = rowHandle;
                detailViews[rowHandle] = detail;
                expandedMasterRows[rowHandle] = true;
            }
        }
        static GridLevelNode Level(GridLevelNodeCollection nodes, string name)
        {
            if (nodes == null) return null;
            foreach (GridLevelNode n in nodes) { var found = n.RelationName == name ? n : Level(n.Nodes, name); if (found != null) return found; }
            return null;
        }

        // DataGridView
        protected internal override void Attach(DataGridView grid)
        {
            base.Attach(grid);
            void On<T>(Action<T> add, Action<T> remove, T handler) { add(handler); detach.Add(() => remove(handler)); }
            On<DataGridViewCellFormattingEventHandler>(h => grid.CellFormatting += h, h => grid.CellFormatting -= h, OnCellFormatting);
            On<DataGridViewCellPaintingEventHandler>(h => grid.CellPainting += h, h => grid.CellPainting -= h, OnCellPainting);
            On<DataGridViewRowPostPaintEventHandler>(h => grid.RowPostPaint += h, h => grid.RowPostPaint -= h, OnRowPostPaint);
            On<DataGridViewCellMouseEventHandler>(h => grid.CellMouseClick += h, h => grid.CellMouseClick -= h, OnCellMouseClick);
            On<DataGridViewCellMouseEventHandler>(h => grid.ColumnHeaderMouseClick += h, h => grid.ColumnHeaderMouseClick -= h, OnColumnHeaderMouseClick);
            // Mono's DataGridView raises no cell click for a row's indicator: its RowClick comes from the click itself
            On<MouseEventHandler>(h => grid.MouseClick += h, h => grid.MouseClick -= h, (s, e) => { var hit = CalcHitInfo(e.Location); if (hit.HitTest == GridHitTest.RowIndicator && hit.RowHandle >= 0) RowClick?.Invoke(this, new RowClickEventArgs(DXMouseEventArgs.GetMouseArgs(e), hit.RowHandle, hit)); });
            On<MouseEventHandler>(h => grid.MouseUp += h, h => grid.MouseUp -= h, OnGridMouseUp);
            On<MouseEventHandler>(h => grid.MouseDown += h, h => grid.MouseDown -= h, (s, e) => (Handler as DevExpress.XtraGrid.Views.Grid.Handler.GridHandler)?.Navigator?.OnMouseDown(CalcHitInfo(e.Location), DXMouseEventArgs.GetMouseArgs(e)));
            On<DataGridViewCellCancelEventHandler>(h => grid.RowValidating += h, h => grid.RowValidating -= h, (s, e) => { if (grid.IsCurrentRowDirty && !RaiseValidateRow(e.RowIndex)) e.Cancel = true; });
            On<EventHandler>(h => grid.CurrentCellChanged += h, h => grid.CurrentCellChanged -= h, (s, e) => { if (grid.CurrentCell != null) { SetFocusedColumnFromGrid(grid.Columns[grid.CurrentCell.ColumnIndex].Tag as GridColumn); } });
            On<EventHandler>(h => grid.SelectionChanged += h, h => grid.SelectionChanged -= h, (s, e) => RaiseSelectionChanged());
            On<DataGridViewCellCancelEventHandler>(h => grid.CellBeginEdit += h, h => grid.CellBeginEdit -= h, (s, e) => { State = GridState.Editing; if (!RaiseShowingEditor()) e.Cancel = true; });
            On<DataGridViewCellEventHandler>(h => grid.CellEndEdit += h, h => grid.CellEndEdit -= h, (s, e) => { State = GridState.Normal; RaiseHiddenEditor(); });
            On<DataGridViewCellValidatingEventHandler>(h => grid.CellValidating += h, h => grid.CellValidating -= h, OnCellValidating);
            On<DataGridViewCellEventHandler>(h => grid.CellValueChanged += h, h => grid.CellValueChanged -= h, OnCellValueChanged);
            On<EventHandler>(h => grid.CurrentCellDirtyStateChanged += h, h => grid.CurrentCellDirtyStateChanged -= h, (s, e) => { if (grid.CurrentCell is DataGridViewCheckBoxCell) grid.CommitEdit(DataGridViewDataErrorContexts.Commit); });
            On<DataGridViewDataErrorEventHandler>(h => grid.DataError += h, h => grid.DataError -= h, (s, e) => e.ThrowException = false);
            On<DataGridViewBindingCompleteEventHandler>(h => grid.DataBindingComplete += h, h => grid.DataBindingComplete -= h, (s, e) => { ApplyRowFilter(); ApplyRowHeights(); });
            On<DataGridViewBindingCompleteEventHandler>(h => grid.DataBindingComplete += h, h => grid.DataBindingComplete -= h, (s, e) => LayoutDetails());
            On<ScrollEventHandler>(h => grid.Scroll += h, h => grid.Scroll -= h, (s, e) => TopRowChanged?.Invoke(this, EventArgs.Empty));
            On<EventHandler>(h => grid.SizeChanged += h, h => grid.SizeChanged -= h, (s, e) => { if (LaysOutRows) ApplyRowHeights(); });
            On<DataGridViewRowsRemovedEventHandler>(h => grid.RowsRemoved += h, h => grid.RowsRemoved -= h, (s, e) => LayoutDetails());
            On<EventHandler>(h => grid.SizeChanged += h, h => grid.SizeChanged -= h, (s, e) => LayoutDetails());
            On<ScrollEventHandler>(h => grid.Scroll += h, h => grid.Scroll -= h, (s, e) => LayoutDetails());
            On<DataGridViewColumnEventHandler>(h => grid.ColumnWidthChanged += h, h => grid.ColumnWidthChanged -= h, (s, e) => { if (e.Column.Tag is GridColumn c) { c.GetType(); ColumnWidthChanged?.Invoke(this, EventArgs.Empty); } });
            Handler = (GridControl?.AvailableViews[ViewName] ?? new DevExpress.XtraGrid.Registrator.GridInfoRegistrator()).CreateHandler(this);
            Sync();
            // once the DataGridView has its rows (it is told first, and raises no RowsAdded for a row the list adds)
            On<ListChangedEventHandler>(h => Source.ListChanged += h, h => Source.ListChanged -= h, (s, e) => (ParentView as GridView ?? this).LayoutDetails());
        }
        protected internal override void Detach()
        {
            foreach (var d in detach) d();
            detach.Clear();
            foreach (var pair in detailGrids) { pair.Key.Detach(); Close(pair.Value); }
            detailGrids.Clear();
            if (Grid != null) { Grid.DataSource = null; Grid.Columns.Clear(); }
            base.Detach();
        }

        /// <summary>The DataGridView gets the view's visible columns, options and rows.</summary>
        protected internal override void Sync()
        {
            if (!IsMainView || UpdateCount > 0) return;
            var g = Grid;
            var cols = VisibleColumns;
            g.SuspendLayout();
            try
            {
                if (g.DataSource != Source) g.DataSource = Source;
                var existing = g.Columns.Cast<DataGridViewColumn>().Select(c => c.Tag).ToList();
                if (!existing.SequenceEqual(cols.Cast<object>()))
                {
                    // Mono's DataGridView keeps its first shown column and current cell past the end of fewer columns and
                    // fails to paint: the current cell goes to the first column, which scrolls back to it, beforehand
                    if (g.RowCount > 0 && g.ColumnCount > 0) try { g.CurrentCell = g.Rows[Math.Max(0, g.CurrentCell?.RowIndex ?? 0)].Cells[0]; } catch (InvalidOperationException) { }
                    // Mono's Columns.Clear clears the rows before its columns are whole again: a detail grid hidden for its
                    // removed row there repaints this grid at once, past its columns; the details wait for the new columns
                    layingOutDetails = true;
                    try
                    {
                        g.Columns.Clear();
                        foreach (var c in cols) g.Columns.Add(CreateGridColumn(c));
                    }
                    finally { layingOutDetails = false; }
                }
                foreach (DataGridViewColumn dc in g.Columns)
                {
                    var c = (GridColumn)dc.Tag;
                    dc.HeaderText = c.Caption;
                    // a column is never narrower than its MinWidth
                    dc.MinimumWidth = Math.Max(2, c.MinWidth);
                    if (!OptionsView.ColumnAutoWidth || c.OptionsColumn.FixedWidth) { dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None; dc.Width = Math.Max(c.Width, Math.Max(5, dc.MinimumWidth)); }
                    else { dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; dc.FillWeight = Math.Max(c.Width, 1); }
                    dc.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly || (c.ColumnEdit?.ReadOnly ?? false);
                    dc.Resizable = OptionsCustomization.AllowColumnResizing && c.OptionsColumn.AllowSize ? DataGridViewTriState.True : DataGridViewTriState.False;
                    dc.SortMode = OptionsCustomization.AllowSort && c.OptionsColumn.AllowSort != DefaultBoolean.False && FindProperty(c.FieldName) != null ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
                    dc.Frozen = c.Fixed == FixedStyle.Left;
                    dc.ToolTipText = c.ToolTip;
                    var a = c.AppearanceCell;
                    if (a.Options.UseFont) dc.DefaultCellStyle.Font = a.Font;
                    if (a.Options.UseBackColor && !a.BackColor.IsEmpty) dc.DefaultCellStyle.BackColor = a.BackColor;
                    if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) dc.DefaultCellStyle.ForeColor = a.ForeColor;
                    dc.DefaultCellStyle.Alignment = Align(a.TextOptions.HAlignment, a.TextOptions.VAlignment);
                    if (a.TextOptions.WordWrap == WordWrap.Wrap || OptionsView.RowAutoHeight) dc.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    if (c.AppearanceHeader.Options.UseFont) dc.HeaderCell.Style.Font = c.AppearanceHeader.Font;
                }
                g.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
                g.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                g.RowHeadersVisible = OptionsView.ShowIndicator;
                if (IndicatorWidth > 4) g.RowHeadersWidth = IndicatorWidth;
                g.MultiSelect = OptionsSelection.MultiSelect;
                g.SelectionMode = OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
                // Always false here, whatever NewItemRowPosition is set to. In the library, a
                // NewItemRowPosition of Top or Bottom shows a new item row for adding records.
                g.AllowUserToAddRows = false;
                g.AllowUserToDeleteRows = OptionsBehavior.AllowDeleteRows == DefaultBoolean.True;
                g.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
                g.AllowUserToResizeRows = OptionsCustomization.AllowRowSizing;
                g.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
                g.CellBorderStyle = OptionsView.ShowHorzLines || OptionsView.ShowVerticalLines != DefaultBoolean.False ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
                g.ScrollBars = VertScrollVisibility == ScrollVisibility.Never ? (HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.None : ScrollBars.Horizontal) : HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.Vertical : ScrollBars.Both;
                g.AutoSizeRowsMode = OptionsView.RowAutoHeight && !LaysOutRows ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
                if (RowHeight > 0) g.RowTemplate.Height = RowHeight;
                var row = Appearance.Row;
                if (row.Options.UseFont) g.DefaultCellStyle.Font = row.Font;
                if (row.Options.UseBackColor && !row.BackColor.IsEmpty && row.BackColor.A == 255) g.DefaultCellStyle.BackColor = row.BackColor;
                if (row.Options.UseForeColor && !row.ForeColor.IsEmpty) g.DefaultCellStyle.ForeColor = row.ForeColor;
                if (Appearance.HeaderPanel.Options.UseFont) g.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.Font;
                if (Appearance.Empty.Options.UseBackColor && !Appearance.Empty.BackColor.IsEmpty && Appearance.Empty.BackColor.A == 255) g.BackgroundColor = Appearance.Empty.BackColor;
                if (OptionsView.EnableAppearanceOddRow && Appearance.OddRow.Options.UseBackColor && !Appearance.OddRow.BackColor.IsEmpty) g.AlternatingRowsDefaultCellStyle.BackColor = Appearance.OddRow.BackColor;
                if (!OptionsSelection.EnableAppearanceFocusedRow) { g.DefaultCellStyle.SelectionBackColor = g.DefaultCellStyle.BackColor.IsEmpty ? SystemColors.Window : g.DefaultCellStyle.BackColor; g.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText; }
                else if (Appearance.FocusedRow.Options.UseBackColor && !Appearance.FocusedRow.BackColor.IsEmpty) g.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
            }
            finally { g.ResumeLayout(); }
            ApplyRowFilter();
            ApplyRowHeights();
            LayoutDetails();
        }

        DataGridViewColumn CreateGridColumn(GridColumn c)
        {
            DataGridViewColumn dc;
            var edit = c.ColumnEdit;
            if (edit is RepositoryItemCheckEdit ce) dc = new DataGridViewCheckBoxColumn { TrueValue = ce.ValueChecked, FalseValue = ce.ValueUnchecked, ThreeState = ce.AllowGrayed };
            else if (edit == null && c.ColumnType == typeof(bool)) dc = new DataGridViewCheckBoxColumn();
            else if (edit is RepositoryItemPictureEdit) dc = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
            else if (edit is RepositoryItemButtonEdit be && !(edit is RepositoryItemPopupBase) && be.Buttons.Count > 0 && be.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor) dc = new DataGridViewButtonColumn { Text = be.Buttons[0].Caption ?? be.Buttons[0].Glyph, UseColumnTextForButtonValue = true };
            else dc = new DataGridViewTextBoxColumn();
            dc.Tag = c;
            dc.Name = c.Name ?? c.FieldName;
            var p = FindProperty(c.FieldName);
            if (p != null && !c.IsUnbound && !c.FieldName.Contains(".") && !OfSeveralClasses(Source.List)) dc.DataPropertyName = p.Name;
            return dc;
        }

        /// <summary>
        /// A list of an interface or abstract class, whose rows the DataGridView's own binding (the first row's
        /// class) can't all read; its columns take their values from the view (CellFormatting).
        /// </summary>
        static bool OfSeveralClasses(IList list)
        {
            var type = list?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))?.GetGenericArguments()[0];
            return type != null && (type.IsInterface || type.IsAbstract);
        }

        static DataGridViewContentAlignment Align(HorzAlignment h, VertAlignment v)
        {
            int col = h == HorzAlignment.Far ? 2 : h == HorzAlignment.Center ? 1 : 0;
            int row = v == VertAlignment.Top ? 0 : v == VertAlignment.Bottom ? 2 : 1;
            return (DataGridViewContentAlignment)((1 << col) << (row * 4));
        }

        void ApplyRowHeights()
        {
            if ((CalcRowHeight == null && !LaysOutRows) || !IsMainView) return;
            for (int i = 0; i < Grid.RowCount; i++)
            {
                if (LaysOutRows) { Grid.Rows[i].Height = Math.Min(65536, Math.Max(2, (int)Math.Ceiling(GridControl.DrawRow(this, i, null, RowArea(Rectangle.Empty))))); continue; }
                var e = new RowHeightEventArgs(i, RowHeight > 0 ? RowHeight : Grid.RowTemplate.Height);
                CalcRowHeight(this, e);
                // a row's own height, and under it the detail it is padded for
                if (e.RowHeight > 0) Grid.Rows[i].Height = e.RowHeight + Grid.Rows[i].DefaultCellStyle.Padding.Bottom;
            }
        }

        GridColumn ColumnAt(int index) { return index >= 0 && index < Grid.Columns.Count ? Grid.Columns[index].Tag as GridColumn : null; }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (c == null || e.RowIndex < 0) return;
            if (c.IsUnbound || string.IsNullOrEmpty(Grid.Columns[e.ColumnIndex].DataPropertyName)) e.Value = GetRowCellValue(e.RowIndex, c);
            if (!(Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) && !(Grid.Columns[e.ColumnIndex] is DataGridViewImageColumn) && !(Grid.Columns[e.ColumnIndex] is DataGridViewButtonColumn))
            {
                e.Value = GetDisplayText(e.RowIndex, c, e.Value);
                e.FormattingApplied = true;
            }
            else if (Grid.Columns[e.ColumnIndex] is DataGridViewImageColumn && e.Value is byte[] bytes && bytes.Length > 0)
            {
                try { e.Value = Image.FromStream(new System.IO.MemoryStream(bytes)); e.FormattingApplied = true; } catch (ArgumentException) { }
            }
            if (RowStyle != null)
            {
                var a = new AppearanceObject();
                // The state passed here is always Normal. The library passes the row's actual
                // state, such as focused or selected.
                RowStyle(this, new RowStyleEventArgs(e.RowIndex, a, DevExpress.Utils.Drawing.ObjectState.Normal));
                ApplyStyle(a, e.CellStyle);
            }
            if (RowCellStyle != null)
            {
                var a = new AppearanceObject();
                // The state passed here is always Normal, whatever the cell's actual state is. The
                // library passes the cell's real state.
                RowCellStyle(this, new RowCellStyleEventArgs(e.RowIndex, c, DevExpress.Utils.Drawing.ObjectState.Normal, a) { CellValue = GetRowCellValue(e.RowIndex, c) });
                ApplyStyle(a, e.CellStyle);
            }
        }
        static void ApplyStyle(AppearanceObject a, DataGridViewCellStyle style)
        {
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty) style.BackColor = style.SelectionBackColor = a.BackColor;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) style.ForeColor = style.SelectionForeColor = a.ForeColor;
            if (a.Options.UseFont) style.Font = a.Font;
        }

        void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex < 0)
            {
                if (CustomDrawRowIndicator == null) return;
                // a laid-out row's indicator is beside its own cells, above its details
                var bounds = e.CellBounds;
                if (LaysOutRows) { e.Paint(bounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border); GridControl.RowCells(this, e.RowIndex, RowArea(bounds), out var own); bounds.Height = Math.Min(bounds.Height, (int)Math.Ceiling(own)); }
                var ri = new RowIndicatorCustomDrawEventArgs(new GraphicsCache(e.Graphics), e.RowIndex, bounds, new AppearanceObject());
                ri.DefaultDrawAction = () => e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                CustomDrawRowIndicator(this, ri);
                if (ri.Handled) e.Handled = true;
                else if (!string.IsNullOrEmpty(ri.Info.DisplayText))
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
                    TextRenderer.DrawText(e.Graphics, ri.Info.DisplayText, e.CellStyle.Font, e.CellBounds, e.CellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    e.Handled = true;
                }
                return;
            }
            if (LaysOutRows) { e.Handled = true; return; }
            // Mono's own text cell takes "&" for a mnemonic prefix and drops it: a text holding one is drawn here as it stands
            if (CustomDrawCell == null && !(Grid.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn && Convert.ToString(e.FormattedValue).Contains("&"))) return;
            var c = ColumnAt(e.ColumnIndex);
            var a = new AppearanceObject { Font = e.CellStyle.Font, BackColor = e.State.HasFlag(DataGridViewElementStates.Selected) ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor, ForeColor = e.State.HasFlag(DataGridViewElementStates.Selected) ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextOptions = { HAlignment = c.AppearanceCell.TextOptions.HAlignment } };
            // the cell's own part: a row with a detail under it is padded at the bottom for the detail
            var cell = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height - e.CellStyle.Padding.Bottom);
            var args = new RowCellCustomDrawEventArgs(new GraphicsCache(e.Graphics), cell, a, e.RowIndex, c, GetRowCellValue(e.RowIndex, c), Convert.ToString(e.FormattedValue)) { Cell = new GridCellInfo(c, null, cell) { RowHandle = e.RowIndex } };
            args.DefaultDrawAction = () => e.Paint(e.CellBounds, DataGridViewPaintParts.All);
            // a text cell's background is there before the handler draws on it (an image beside the text), its text after
            bool text = Grid.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn;
            var back = a.BackColor;
            if (text) using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, e.CellBounds);
            CustomDrawCell?.Invoke(this, args);
            if (args.Handled) e.Handled = true;
            // a text cell's text is drawn here: Mono's own cell draws none in a row lower than 18 pixels (the shortened rows of CalcRowHeight)
            else if (text || args.DisplayText != Convert.ToString(e.FormattedValue) || a.BackColor != e.CellStyle.BackColor)
            {
                if (!text || a.BackColor != back) using (var b = new SolidBrush(a.BackColor.IsEmpty ? e.CellStyle.BackColor : a.BackColor)) e.Graphics.FillRectangle(b, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                a.DrawString(e.Graphics, args.DisplayText, Rectangle.Inflate(cell, -2, 0));
                e.Handled = true;
            }
        }
        void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!LaysOutRows) return;
            var area = RowArea(e.RowBounds);
            using (var b = new SolidBrush(Grid.BackgroundColor)) e.Graphics.FillRectangle(b, area);
            GridControl.DrawRow(this, e.RowIndex, e.Graphics, area);
        }
        /// <summary>A banded main view draws its rows itself, as it prints them (GridControl.DrawRow).</summary>
        bool LaysOutRows { get { return this is DevExpress.XtraGrid.Views.BandedGrid.BandedGridView && IsMainView; } }
        /// <summary>The part of a DataGridView row right of its indicator.</summary>
        RectangleF RowArea(Rectangle row)
        {
            int indicator = Grid.RowHeadersVisible ? Grid.RowHeadersWidth : 0;
            return new RectangleF(indicator, row.Y, Math.Max(1, Grid.ClientSize.Width - indicator), row.Height);
        }
        /// <summary>A click on a cell of a laid-out row edits that cell's column, its editor over the cell.</summary>
        void EditLaidOutCell(int rowHandle, Point p)
        {
            var cell = GridControl.RowCells(this, rowHandle, RowArea(Grid.GetRowDisplayRectangle(rowHandle, false)), out _).FirstOrDefault(c => c.Item2.Contains(p));
            var dc = cell == null ? null : GridColumnOf(cell.Item1);
            if (dc == null || dc.ReadOnly || Grid.ReadOnly) return;
            Grid.CurrentCell = Grid.Rows[rowHandle].Cells[dc.Index];
            if (Grid.BeginEdit(true) && Grid.EditingControl != null) Grid.EditingControl.Bounds = Rectangle.Round(cell.Item2);
        }
        internal int RaiseCalcRowHeight(int rowHandle, int height)
        {
            var e = new RowHeightEventArgs(rowHandle, height);
            Pattern.CalcRowHeight?.Invoke(this, e);
            return e.RowHeight > 0 ? e.RowHeight : height;
        }
        /// <summary>A cell of a laid-out row: CustomDrawCell with the graphics clipped to it, or the cell's text in its colours.</summary>
        internal void DrawCell(Graphics graphics, int rowHandle, GridColumn column, Rectangle bounds)
        {
            var row = Pattern.Appearance.Row; var cell = column.AppearanceCell;
            var a = new AppearanceObject
            {
                Font = cell.Options.UseFont ? cell.Font : row.Options.UseFont ? row.Font : GridControl.Font,
                BackColor = cell.Options.UseBackColor && cell.BackColor.A == 255 ? cell.BackColor : row.Options.UseBackColor && row.BackColor.A == 255 ? row.BackColor : SystemColors.Window,
                ForeColor = cell.Options.UseForeColor ? cell.ForeColor : row.Options.UseForeColor ? row.ForeColor : SystemColors.ControlText,
                TextOptions = { HAlignment = cell.TextOptions.HAlignment, WordWrap = cell.TextOptions.WordWrap }
            };
            var value = GetRowCellValue(rowHandle, column);
            var args = new RowCellCustomDrawEventArgs(new GraphicsCache(graphics), bounds, a, rowHandle, column, value, GetDisplayText(rowHandle, column, value));
            args.DefaultDrawAction = () =>
            {
                using (var b = new SolidBrush(a.BackColor)) graphics.FillRectangle(b, bounds);
                graphics.DrawRectangle(Pens.LightGray, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                a.DrawString(graphics, args.DisplayText, Rectangle.Inflate(bounds, -2, 0));
            };
            var state = graphics.Save();
            graphics.SetClip(bounds);
            try { Pattern.CustomDrawCell?.Invoke(this, args); if (!args.Handled) args.DefaultDraw(); }
            finally { graphics.Restore(state); }
        }

        void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var loc = Grid.PointToClient(Control.MousePosition);
            var hit = CalcHitInfo(loc);
            var dx = new DXMouseEventArgs(e.Button, e.Clicks, loc.X, loc.Y, e.Delta);
            if (LaysOutRows) EditLaidOutCell(e.RowIndex, loc);
            if (e.ColumnIndex >= 0 && RowCellClick != null) RowCellClick(this, new RowCellClickEventArgs(dx, e.RowIndex, ColumnAt(e.ColumnIndex), GetRowCellValue(e.RowIndex, ColumnAt(e.ColumnIndex)), hit));
            RowClick?.Invoke(this, new RowClickEventArgs(dx, e.RowIndex, hit));
            var c = ColumnAt(e.ColumnIndex);
            if (c?.ColumnEdit is RepositoryItemButtonEdit be && Grid.Columns[e.ColumnIndex] is DataGridViewButtonColumn && be.Buttons.Count > 0)
            {
                FocusedRowHandle = e.RowIndex;
                be.RaiseButtonClick(this, new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(be.Buttons[0]));
            }
            if (c?.ColumnEdit is RepositoryItemHyperLinkEdit he) { FocusedRowHandle = e.RowIndex; var a = new DevExpress.XtraEditors.Controls.OpenLinkEventArgs(GetRowCellValue(e.RowIndex, c)); he.RaiseOpenLink(this, a); }
        }

        void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (c == null || e.Button != MouseButtons.Left || Grid.Columns[e.ColumnIndex].SortMode == DataGridViewColumnSortMode.NotSortable) return;
            var order = c.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.Ascending;
            BeginUpdate();
            SortInfo.Clear();
            foreach (var o in Columns) if (o != c) o.SortOrder = DevExpress.Data.ColumnSortOrder.None;
            c.SortOrder = order;
            EndUpdate();
            Grid.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = order == DevExpress.Data.ColumnSortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            EndSorting?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A right click asks PopupMenuShowing for the menu, with the column menu's items for a header.</summary>
        void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var hit = CalcHitInfo(e.Location);
            var menuType = hit.HitTest == GridHitTest.Column ? GridMenuType.Column : hit.InRow ? GridMenuType.Row : GridMenuType.User;
            if (hit.InRow && hit.RowHandle >= 0 && hit.RowHandle < Grid.RowCount && !IsRowSelected(hit.RowHandle)) FocusedRowHandle = hit.RowHandle;
            var menu = new GridViewMenu(this);
            if (menuType == GridMenuType.Column && OptionsMenu.EnableColumnMenu && hit.Column != null) FillColumnMenu(menu, hit.Column);
            var args = new PopupMenuShowingEventArgs(menuType, menu, hit, menuType == GridMenuType.Column && OptionsMenu.EnableColumnMenu);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0) args.Menu.ShowPopup(Grid, e.Location);
        }
        void FillColumnMenu(GridViewMenu menu, GridColumn column)
        {
            string T(DevExpress.XtraGrid.Localization.GridStringId id) { return DevExpress.XtraGrid.Localization.GridLocalizer.Active.GetLocalizedString(id); }
            menu.Items.Add(new DXMenuItem(T(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnSortAscending), (s, e) => { ClearSorting(); column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending; }) { Tag = DevExpress.XtraGrid.Localization.GridStringId.MenuColumnSortAscending });
            menu.Items.Add(new DXMenuItem(T(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnSortDescending), (s, e) => { ClearSorting(); column.SortOrder = DevExpress.Data.ColumnSortOrder.Descending; }) { Tag = DevExpress.XtraGrid.Localization.GridStringId.MenuColumnSortDescending });
            menu.Items.Add(new DXMenuItem(T(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnClearSorting), (s, e) => ClearSorting()) { Tag = DevExpress.XtraGrid.Localization.GridStringId.MenuColumnClearSorting });
            if (OptionsCustomization.AllowGroup)
                menu.Items.Add(new DXMenuItem(T(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnGroupByThisColumn), (s, e) => column.GroupIndex = GroupCount) { BeginGroup = true, Tag = DevExpress.XtraGrid.Localization.GridStringId.MenuColumnGroupByThisColumn });
            if (OptionsCustomization.AllowQuickHideColumns)
                menu.Items.Add(new DXMenuItem(T(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnRemoveColumn), (s, e) => column.Visible = false) { Tag = DevExpress.XtraGrid.Localization.GridStringId.MenuColumnRemoveColumn });
            menu.Items.Add(new DXMenuItem(T(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit), (s, e) => column.BestFit()) { BeginGroup = true, Tag = DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit });
            if (OptionsMenu.ShowAutoFilterRowItem)
                menu.Items.Add(new DXMenuItem(T(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnAutoFilterRowShow), (s, e) => OptionsView.ShowAutoFilterRow = !OptionsView.ShowAutoFilterRow) { Tag = DevExpress.XtraGrid.Localization.GridStringId.MenuColumnAutoFilterRowShow });
        }

        void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!Grid.IsCurrentCellInEditMode || e.ColumnIndex < 0) return;
            var v = RaiseValidatingEditor(e.FormattedValue);
            if (!v.Valid || v.Cancel) { e.Cancel = true; Grid.Rows[e.RowIndex].ErrorText = v.ErrorText; }
            else Grid.Rows[e.RowIndex].ErrorText = "";
        }
        void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (c == null || e.RowIndex < 0) return;
            var value = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            RaiseCellValueChanging(e.RowIndex, c, value);
            if (c.IsUnbound || string.IsNullOrEmpty(Grid.Columns[e.ColumnIndex].DataPropertyName)) SetRowCellValue(e.RowIndex, c, value);
            else RaiseCellValueChanged(e.RowIndex, c, value);
        }

        /// <summary>
        /// Only raises ShowCustomizationForm here. The library also opens the Customization Form.
        /// </summary>
        public void ShowCustomization() { ShowCustomizationForm?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// Has an empty body here. The library closes the Customization Form.
        /// </summary>
        public void HideCustomization() { }
        /// <summary>
        /// Has an empty body here, so no dialog appears. The library opens the Filter Editor for
        /// the column.
        /// </summary>
        public void ShowFilterEditor(GridColumn column) { }
        /// <summary>
        /// Has an empty body here. The library shows the column's filter dropdown.
        /// </summary>
        public void ShowFilterPopup(GridColumn column) { }
        public void RaiseShowFilterPopupListBox(FilterPopupListBoxEventArgs e) { ShowFilterPopupListBox?.Invoke(this, e); }
        internal void RaiseBeforePrintRow(DevExpress.XtraGrid.Views.Printing.CancelPrintRowEventArgs e) { Pattern.BeforePrintRow?.Invoke(this, e); }
        internal void RaiseAfterPrintRow(DevExpress.XtraGrid.Views.Printing.PrintRowEventArgs e) { Pattern.AfterPrintRow?.Invoke(this, e); }
        /// <summary>The level's template view of a detail view, whose events are raised for it (as the grid does for clones).</summary>
        GridView Pattern { get { return pattern ?? this; } }
        GridView pattern;
        public override void BestFitColumns() { base.BestFitColumns(); }
        /// <summary>
        /// Copies the selected rows' display texts, one line per row and tab-separated, and never
        /// reads OptionsClipboard. The library takes its copy settings, such as whether to copy
        /// column headers, from that option.
        /// </summary>
        public void CopyToClipboard()
        {
            var rows = GetSelectedRows(); var cols = VisibleColumns;
            var sb = new System.Text.StringBuilder();
            foreach (var r in rows) sb.AppendLine(string.Join("\t", cols.Select(c => GetRowCellDisplayText(r, c))));
            if (sb.Length > 0) Clipboard.SetText(sb.ToString());
        }
        public RepositoryItem GetCustomRowCellEdit(int rowHandle, GridColumn column)
        {
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column?.RealColumnEdit);
            CustomRowCellEdit?.Invoke(this, e);
            CustomRowCellEditForEditing?.Invoke(this, e);
            return e.RepositoryItem;
        }
        /// <summary>Most rows the user may select at once; -1 for no limit.</summary>
        public int MaxSelectedRowsCount { get; set; } = -1;
    }

    public enum RowVisibleState { Hidden, Visible, Partially }
    public class GridColumnSummaryItemCollection : List<GridColumnSummaryItem>
    {
        public void AddRange(GridColumnSummaryItem[] items) { base.AddRange(items); }
        public GridGroupSummaryItem Add(DevExpress.Data.SummaryItemType type, string fieldName, GridColumn showInColumn, string format) { var i = new GridGroupSummaryItem(type, fieldName, showInColumn, format); Add(i); return i; }
    }
    public class GridGroupSummaryItem : GridColumnSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(DevExpress.Data.SummaryItemType type, string fieldName, GridColumn showInColumn, string format) : base(type, fieldName, format) { ShowInGroupColumnFooter = showInColumn; }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }
    public class CustomColumnGroupEventArgs : EventArgs { }

    public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, GridColumn column, Rectangle bounds, AppearanceObject appearance) : base(cache, bounds, appearance) { Column = column; }
        public GridColumn Column { get; }
    }
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);
}

namespace DevExpress.Data
{
    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Nothing, EmptyRow, Row, RowCell, RowIndicator, RowDetail, RowDetailIndicator, RowGroupButton, RowPreview, Detail, Column, ColumnPanel, ColumnButton, ColumnEdge, GroupPanel, GroupPanelColumn, Footer, RowFooter, HScrollBar, VScrollBar, FilterPanel, MasterTabPageHeader, ViewCaption, Band, BandPanel, RowEdge, FixedLeftDiv, FixedRightDiv, CellButton, ColumnFilterButton, CustomizationForm }

    public class GridHitInfo
    {
        public GridHitInfo() { }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public GridHitTest HitTest { get; set; } = GridHitTest.None;
        public Point HitPoint { get; set; }
        public BaseView View { get; set; }
        public DevExpress.XtraGrid.Views.BandedGrid.GridBand Band { get; set; }
        public GridRowInfo RowInfo { get; set; }
        public bool IsValid { get { return View != null; } }
        public bool InRow { get { return RowHandle != GridControl.InvalidRowHandle && (HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.RowDetail || HitTest == GridHitTest.RowPreview || HitTest == GridHitTest.RowGroupButton); } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InDataRow { get { return InRow && RowHandle >= 0; } }
        public bool InGroupRow { get { return InRow && RowHandle < 0; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnButton || HitTest == GridHitTest.ColumnEdge; } }
        public bool InColumnPanel { get { return InColumn || HitTest == GridHitTest.ColumnPanel; } }
        public bool InGroupPanel { get { return HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn; } }
        public bool InFilterPanel { get { return HitTest == GridHitTest.FilterPanel; } }
        public bool InGroupColumn { get { return HitTest == GridHitTest.GroupPanelColumn; } }
        public bool InBandPanel { get { return HitTest == GridHitTest.BandPanel || HitTest == GridHitTest.Band; } }
        public bool InDetail { get { return HitTest == GridHitTest.Detail || HitTest == GridHitTest.RowDetail; } }
        public bool InFooter { get { return HitTest == GridHitTest.Footer; } }
    }

    public class GridRowInfo
    {
        public int RowHandle { get; set; }
        public Rectangle Bounds { get; set; }
        public Rectangle TotalBounds { get { return Bounds; } }
        public Rectangle DataBounds { get { return Bounds; } }
        public Rectangle RowSeparatorBounds { get { return new Rectangle(Bounds.Left, Bounds.Bottom, Bounds.Width, 0); } }
        /// <summary>
        /// Always false here, because this stub has no group rows. The library returns true for a
        /// group row's info.
        /// </summary>
        public bool IsGroupRow { get { return false; } }
        public object RowKey { get; set; }
    }
    public class GridDataRowInfo : GridRowInfo
    {
        public Rectangle PreviewBounds { get; set; }
        public AppearanceObject AppearancePreview { get; } = new AppearanceObject();
    }
    public class GridGroupRowInfo : GridRowInfo
    {
        public string GroupText { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
    public class GridCellInfo
    {
        public GridCellInfo() { }
        public GridCellInfo(GridColumn column, GridDataRowInfo rowInfo, Rectangle bounds) { Column = column; RowInfo = rowInfo; Bounds = bounds; RowHandle = rowInfo?.RowHandle ?? GridControl.InvalidRowHandle; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public Rectangle Bounds { get; set; }
        public Rectangle CellButtonRect { get; set; }
        public object CellValue { get; set; }
        public GridDataRowInfo RowInfo { get; set; }
        public RepositoryItem Editor { get; set; }
    }

    public class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo
    {
        public GridViewInfo(GridView view) : base(view) { }
        public new GridView View { get { return (GridView)base.View; } }
        public virtual int MinRowHeight { get { return 16; } }
        public GridViewAppearances PaintAppearance { get { return View.Appearance; } }
        public int ColumnRowHeight { get { return View?.Grid?.ColumnHeadersHeight ?? 20; } }
        /// <summary>Height that shows all rows: headers, rows, borders.</summary>
        public int CalcRealViewHeight(Rectangle bounds, bool checkWidth = true)
        {
            var g = View?.Grid;
            if (g == null) return bounds.Height;
            int h = (g.ColumnHeadersVisible ? g.ColumnHeadersHeight : 0) + 2;
            for (int i = 0; i < g.RowCount; i++) h += g.Rows[i].Visible ? g.Rows[i].Height : 0;
            if (g.RowCount == 0) h += View.RowCount * Math.Max(MinRowHeight, g.RowTemplate.Height);
            return Math.Min(bounds.Height, h);
        }
        public int CalcRealViewHeight(Rectangle bounds) { return CalcRealViewHeight(bounds, true); }
        public GridRowInfoCollection RowsInfo { get { var l = new GridRowInfoCollection(); var g = View?.Grid; if (g != null && g.IsHandleCreated) for (int i = 0; i < g.RowCount; i++) { var r = g.GetRowDisplayRectangle(i, true); if (!r.IsEmpty) l.Add(new GridDataRowInfo { RowHandle = i, Bounds = r, RowKey = View.GetRow(i) }); } return l; } }
        public GridRowInfo GetGridRowInfo(int rowHandle) { return RowsInfo.Find(r => r.RowHandle == rowHandle); }
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            var g = View?.Grid; var dc = View?.GridColumnOf(column);
            if (g == null || dc == null || rowHandle < 0 || rowHandle >= g.RowCount) return null;
            return new GridCellInfo { RowHandle = rowHandle, Column = column, Bounds = g.GetCellDisplayRectangle(dc.Index, rowHandle, true), CellValue = View.GetRowCellValue(rowHandle, column) };
        }
        public GridCellInfo GetGridCellInfo(GridHitInfo hit) { return GetGridCellInfo(hit.RowHandle, hit.Column); }
        public GridViewRects ViewRects { get { return new GridViewRects { Rows = Bounds, Client = Bounds, ColumnPanel = new Rectangle(0, 0, Bounds.Width, ColumnRowHeight) }; } }
    }
    public class GridViewRects { public Rectangle Rows { get; set; } public Rectangle Client { get; set; } public Rectangle ColumnPanel { get; set; } public Rectangle Bounds { get { return Client; } } public int ColumnPanelWidth { get { return ColumnPanel.Width; } } }
    public class GridRowInfoCollection : List<GridRowInfo> { }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo.GridThemes { public static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Views.Grid.Drawing { public class GridViewDrawArgs { public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo ViewInfo { get; set; } public DevExpress.Utils.Drawing.GraphicsCache Cache { get; set; } } }
namespace DevExpress.XtraGrid.Views.Grid.EditForm.Helpers { public static class NamespaceHolder { } }

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridHandler : DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler
    {
        GridRowNavigator navigator;
        public GridHandler(GridView view) : base(view) { }
        public new GridView View { get { return (GridView)base.View; } }
        protected virtual GridRowNavigator CreateRowNavigator() { return new GridRegularRowNavigator(this); }
        internal GridRowNavigator Navigator { get { return navigator ?? (navigator = CreateRowNavigator()); } }
    }

    /// <summary>Handles the mouse on rows; OnMouseDown focuses the row under the mouse.</summary>
    public class GridRowNavigator
    {
        public GridRowNavigator(GridHandler handler) { Handler = handler; }
        public GridHandler Handler { get; }
        public GridView View { get { return Handler.View; } }
        public virtual bool OnMouseDown(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            if (hitInfo.InRow && View.IsValidRowHandle(hitInfo.RowHandle) && !View.OptionsSelection.MultiSelect) View.FocusedRowHandle = hitInfo.RowHandle;
            return false;
        }
    }
    public class GridRegularRowNavigator : GridRowNavigator { public GridRegularRowNavigator(GridHandler handler) : base(handler) { } }
}

namespace DevExpress.XtraGrid.Views.Printing
{
    public class PrintRowEventArgs : EventArgs
    {
        public PrintRowEventArgs(DevExpress.XtraPrinting.IPrintingSystem ps, DevExpress.XtraPrinting.IBrickGraphics graphics, int rowHandle, int level, int x, int y)
        { PS = ps; BrickGraphics = graphics; RowHandle = rowHandle; Level = level; X = x; Y = y; }
        public PrintRowEventArgs(DevExpress.XtraPrinting.IPrintingSystem ps, Graphics graphics, DevExpress.XtraPrinting.IBrickGraphics brickGraphics, int rowHandle, int level, int x, int y)
            : this(ps, brickGraphics, rowHandle, level, x, y) { Graphics = graphics; }
        public Graphics Graphics { get; }
        public DevExpress.XtraPrinting.IPrintingSystem PS { get; }
        public DevExpress.XtraPrinting.IBrickGraphics BrickGraphics { get; }
        public int RowHandle { get; }
        public int Level { get; }
        public int X { get; set; }
        public int Y { get; set; }
        public bool HasFooter { get; set; }
    }
    public class CancelPrintRowEventArgs : PrintRowEventArgs
    {
        public CancelPrintRowEventArgs(DevExpress.XtraPrinting.IPrintingSystem ps, DevExpress.XtraPrinting.IBrickGraphics graphics, int rowHandle, int level, int x, int y) : base(ps, graphics, rowHandle, level, x, y) { }
        public CancelPrintRowEventArgs(DevExpress.XtraPrinting.IPrintingSystem ps, Graphics graphics, DevExpress.XtraPrinting.IBrickGraphics brickGraphics, int rowHandle, int level, int x, int y) : base(ps, graphics, brickGraphics, rowHandle, level, x, y) { }
        public bool Cancel { get; set; }
    }
}
