// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid.Views.Base.ColumnView): rows, columns, cell values,
// focus, selection, sorting and filtering over a BindingSource shown in a DataGridView. Not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// A column view keeps its rows in a BindingSource whose positions serve as row handles. Focus
    /// is the source's Position, and selection is a set of handles mirrored into the DataGridView's
    /// rows when this view is the one on screen. Cell values are read through property descriptors,
    /// with dotted paths supported and unbound columns served by CustomUnboundColumnData. Sorting
    /// and filtering build DataView-syntax strings; a list that can't filter itself is matched
    /// through a DataTable copy, and the unmatched DataGridView rows are hidden. SetDataSource
    /// first reads data readers and one-shot queries into a table or list, then populates columns,
    /// sorts, filters, syncs and raises the focus change.
    /// </summary>
    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public DefaultBoolean AllowFixedGroups { get; set; }
        public DefaultBoolean AllowPixelScrolling { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public DevExpress.Utils.EditorShowMode EditorShowMode { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public DevExpress.Data.CacheRowValuesMode CacheValuesOnRowUpdating { get; set; }
        public bool SmartVertScrollBar { get; set; } = true;
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public DefaultBoolean AllowGroupExpandAnimation { get; set; }
        public DefaultBoolean AllowSortAnimation { get; set; }
        public DefaultBoolean AllowPartialGroups { get; set; }
        public DefaultBoolean AllowValidationErrors { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
        public bool AllowPartialRedrawOnScrolling { get; set; } = true;
    }

    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
        public DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode MultiSelectMode { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
        public int CheckBoxSelectorColumnWidth { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInGroupRow { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInPrintExport { get; set; }
        public string CheckBoxSelectorField { get; set; }
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
    }

    public class ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool ShowAllTableValuesInFilterPopup { get; set; }
        public bool ShowAllTableValuesInCheckedFilterPopup { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
        public DevExpress.XtraGrid.Columns.FilterPopupMode ColumnFilterPopupMode { get; set; }
        public bool UseNewCustomFilterDialog { get; set; }
        public int ColumnFilterPopupRowCount { get; set; } = 20;
        public int MaxCheckedListItemCount { get; set; }
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } = true;
        public DefaultBoolean ShowCustomFunctions { get; set; }
    }

    public class ColumnViewOptionsFind
    {
        public bool AlwaysVisible { get; set; }
        public bool AllowFindPanel { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
        public bool ShowClearButton { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public bool HighlightFindResults { get; set; } = true;
        public int FindDelay { get; set; } = 1000;
        public string FindNullPrompt { get; set; }
        public FindMode FindMode { get; set; }
        public string FindFilterColumns { get; set; } = "*";
        public DefaultBoolean ShowSearchNavButtons { get; set; }
        public DevExpress.Data.Filtering.FilterCondition Condition { get; set; }
    }
    public enum FindMode { Default, Always, FindClick }

    public class ColumnViewOptionsView
    {
        public bool ShowViewCaption { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class ColumnViewPrintOptions
    {
        public bool PrintHeader { get; set; } = true;
        public bool PrintFooter { get; set; } = true;
        public bool PrintGroupFooter { get; set; } = true;
        public bool PrintDetails { get; set; }
        public bool ExpandAllDetails { get; set; }
        public bool ExpandAllGroups { get; set; } = true;
        public bool PrintHorzLines { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
        public bool PrintFilterInfo { get; set; }
        public bool PrintPreview { get; set; }
        public bool PrintSelectedRowsOnly { get; set; }
        public bool UsePrintStyles { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool AllowMultilineHeaders { get; set; }
        public bool PrintBandHeader { get; set; } = true;
        public bool ShowPrintExportProgress { get; set; } = true;
        public bool AllowCancelPrintExport { get; set; } = true;
        public bool SplitDataCellAcrossPages { get; set; }
        public bool SplitCellPreviewAcrossPages { get; set; }
        public string RtfPageHeader { get; set; }
        public string RtfPageFooter { get; set; }
        public string RtfReportHeader { get; set; }
        public string RtfReportFooter { get; set; }
    }

    public class ColumnViewOptionsEditForm
    {
        public DevExpress.XtraGrid.Views.Grid.EditFormModifiedAction ActionOnModifiedRowChange { get; set; }
        public DefaultBoolean ShowOnDoubleClick { get; set; }
        public DefaultBoolean ShowOnEnterKey { get; set; }
        public DefaultBoolean ShowOnF2Key { get; set; }
        public DefaultBoolean ShowUpdateCancelPanel { get; set; }
        public int EditFormColumnCount { get; set; } = 3;
        public string FormCaptionFormat { get; set; }
    }

    public class ColumnViewOptionsHint
    {
        public bool ShowCellHints { get; set; } = true;
        public bool ShowColumnHeaderHints { get; set; } = true;
        public bool ShowBandHeaderHints { get; set; } = true;
        public bool ShowFooterHints { get; set; } = true;
    }

    public class ColumnViewOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowSplitItem { get; set; } = true;
        public DefaultBoolean ShowAddNewSummaryItem { get; set; }
        public bool ShowConditionalFormattingItem { get; set; }
        public bool ShowGroupSummaryEditorItem { get; set; }
        public bool ShowFooterItem { get; set; }
        public bool EnableGroupRowMenu { get; set; }
    }

    /// <summary>A view with columns and rows. Row handles are positions in the view's BindingSource (its sorted and
    /// filtered list); the main view's DataGridView shows the same list.</summary>
    public abstract class ColumnView : BaseView
    {
        internal readonly BindingSource Source = new BindingSource();
        readonly HashSet<int> selection = new HashSet<int>();
        int lastFocused = GridControl.InvalidRowHandle;
        GridColumn focusedColumn;
        string activeFilterString = "";
        // the filter of a list that can't filter itself (a BindingList), which hides the rows it leaves out
        string listFilter;
        bool syncing;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            Source.PositionChanged += (s, e) => OnPositionChanged();
            Source.ListChanged += (s, e) =>
            {
                if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted) RowCountChanged?.Invoke(this, EventArgs.Empty);
                if (e.ListChangedType == ListChangedType.PropertyDescriptorChanged || (e.ListChangedType == ListChangedType.Reset && Columns.Count == 0)) PopulateIfEmpty();
            };
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        public ColumnViewPrintOptions OptionsPrint { get; } = new ColumnViewPrintOptions();
        public ColumnViewOptionsEditForm OptionsEditForm { get; } = new ColumnViewOptionsEditForm();
        public ColumnViewOptionsHint OptionsHint { get; } = new ColumnViewOptionsHint();
        public object Images { get; set; }
        public object DataSource { get { return Source.DataSource; } }
        public string FindFilterText { get; set; }
        /// <summary>
        /// Setting ActiveFilterCriteria only stores it in this stub and filters nothing, while
        /// DevExpress applies the criteria to the view.
        /// </summary>
        public DevExpress.Data.Filtering.CriteriaOperator ActiveFilterCriteria { get; set; }
        /// <summary>
        /// ActiveFilter is never assigned here, so it stays null, while DevExpress always returns
        /// the view's filter object.
        /// </summary>
        public ViewFilter ActiveFilter { get; }
        public bool ActiveFilterEnabled { get; set; } = true;
        public RepositoryItem ActiveEditorRepository { get; private set; }
        /// <summary>
        /// ActiveEditor is always null in this stub, while DevExpress returns the open cell editor
        /// while a cell is being edited.
        /// </summary>
        public DevExpress.XtraEditors.BaseEdit ActiveEditor { get { return null; } }
        public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event EventHandler<FocusedRowObjectChangedEventArgs> FocusedRowObjectChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event RowFilterEventHandler CustomRowFilter;
        public event EventHandler RowCountChanged;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event EventHandler ColumnFilterChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event RowObjectEventHandler RowUpdated;
        public event InitNewRowEventHandler InitNewRow;
        public event ValidateRowEventHandler ValidateRow;
        public event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler InvalidValueException;
        public event EventHandler ColumnPositionChanged;
        public event DragObjectStartEventHandler DragObjectStart;

        // rows and values
        public IList List { get { return Source; } }
        public int RowCount { get { return Source.DataSource == null ? 0 : Source.Count; } }
        public int DataRowCount { get { return RowCount; } }
        public virtual bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }
        public override object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? Source[rowHandle] : null; }
        public DataRow GetDataRow(int rowHandle) { return (GetRow(rowHandle) as DataRowView)?.Row ?? GetRow(rowHandle) as DataRow; }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
        public int GetDataSourceRowIndex(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null) return -1;
            var inner = DevExpress.Data.DataSourceHelper.GetList(Source.DataSource, Source.DataMember);
            if (inner is DataView dv && row is DataRowView drv) return dv.Table.Rows.IndexOf(drv.Row);
            return inner == null ? rowHandle : inner.IndexOf(row);
        }
        public int GetRowHandle(int dataSourceIndex)
        {
            var inner = DevExpress.Data.DataSourceHelper.GetList(Source.DataSource, Source.DataMember);
            if (inner == null || dataSourceIndex < 0) return GridControl.InvalidRowHandle;
            object row;
            if (inner is DataView dv) { if (dataSourceIndex >= dv.Table.Rows.Count) return GridControl.InvalidRowHandle; var r = dv.Table.Rows[dataSourceIndex]; for (int i = 0; i < Source.Count; i++) if ((Source[i] as DataRowView)?.Row == r) return i; return GridControl.InvalidRowHandle; }
            if (dataSourceIndex >= inner.Count) return GridControl.InvalidRowHandle;
            row = inner[dataSourceIndex];
            int h = Source.IndexOf(row);
            return h < 0 ? GridControl.InvalidRowHandle : h;
        }
        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName) { return GetRowCellValue(GetRowHandle(listSourceRowIndex), fieldName); }
        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column) { return GetRowCellValue(GetRowHandle(listSourceRowIndex), column); }
        public int GetRowHandleByRow(object row) { int i = Source.IndexOf(row); return i < 0 ? GridControl.InvalidRowHandle : i; }
        public int FindRow(object row) { return GetRowHandleByRow(row); }
        public int LocateByValue(string fieldName, object value)
        {
            for (int i = 0; i < RowCount; i++) if (Equals(GetRowCellValue(i, fieldName), value)) return i;
            return GridControl.InvalidRowHandle;
        }
        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            for (int i = Math.Max(0, startRowHandle); i < RowCount; i++) if (Equals(GetRowCellValue(i, column), value)) return i;
            return GridControl.InvalidRowHandle;
        }
        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int i = Math.Max(0, startRowHandle); i < RowCount; i++) if (GetRowCellDisplayText(i, column) == text) return i;
            return GridControl.InvalidRowHandle;
        }

        internal PropertyDescriptor FindProperty(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName) || Source.DataSource == null) return null;
            var dot = fieldName.IndexOf('.');
            if (dot > 0 && Source.GetItemProperties(null).Find(fieldName.Substring(0, dot), true) is PropertyDescriptor first) return new PathPropertyDescriptor(fieldName, first);
            // A field name binds with its case, as in DevExpress (a column "ApplianceID" is no field "applianceid").
            return Source.GetItemProperties(null).Find(fieldName, false);
        }
        /// <summary>A list of an interface may hold rows of several classes: a row that is none of the list's property's class reads its own.</summary>
        internal PropertyDescriptor FindProperty(object row, string fieldName)
        {
            var p = FindProperty(fieldName);
            return p == null || row == null || p.ComponentType.IsInstanceOfType(row) ? p : TypeDescriptor.GetProperties(row).Find(fieldName, false) ?? p;
        }
        /// <summary>A field path such as "Item.Caption": the value of each property's value in turn.</summary>
        sealed class PathPropertyDescriptor : PropertyDescriptor
        {
            readonly PropertyDescriptor first; readonly string[] names;
            public PathPropertyDescriptor(string path, PropertyDescriptor first) : base(path, null) { this.first = first; names = path.Split('.'); }
            public override object GetValue(object component)
            {
                var value = component;
                foreach (var name in names) value = value == null ? null : TypeDescriptor.GetProperties(value).Find(name, true)?.GetValue(value);
                return value;
            }
            public override Type ComponentType { get { return first.ComponentType; } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return typeof(object); } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var column = Columns.ColumnByFieldName(fieldName);
            if (column != null) return GetRowCellValue(rowHandle, column);
            var row = GetRow(rowHandle);
            var p = FindProperty(row, fieldName);
            return row == null || p == null ? null : p.GetValue(row);
        }
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return null;
            var p = FindProperty(row, column.FieldName);
            if (p != null && !column.IsUnbound) return p.GetValue(row);
            if (CustomUnboundColumnData != null)
            {
                var e = new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), row, null, true);
                CustomUnboundColumnData(this, e);
                return e.Value;
            }
            return p?.GetValue(row);
        }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }
        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
        public object GetFocusedValue() { return GetRowCellValue(FocusedRowHandle, FocusedColumn); }
        public string GetFocusedDisplayText() { return GetRowCellDisplayText(FocusedRowHandle, FocusedColumn); }
        public string GetFocusedRowCellDisplayText(string fieldName) { return GetRowCellDisplayText(FocusedRowHandle, fieldName); }
        public string GetFocusedRowCellDisplayText(GridColumn column) { return GetRowCellDisplayText(FocusedRowHandle, column); }
        public void SetRowCellValue(int rowHandle, string fieldName, object value) { var c = Columns.ColumnByFieldName(fieldName); if (c != null) SetRowCellValue(rowHandle, c, value); else { var row = GetRow(rowHandle); var p = FindProperty(fieldName); if (row != null && p != null && !p.IsReadOnly) p.SetValue(row, value); } }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            // This stub raises CellValueChanging for a value set in code, while DevExpress raises
            // it only while the user edits a cell and raises just CellValueChanged for
            // SetRowCellValue.
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            var p = FindProperty(row, column.FieldName);
            if (p != null && !column.IsUnbound) { if (!p.IsReadOnly) p.SetValue(row, value); }
            else CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), row, value, false));
            Grid?.InvalidateRow(rowHandle < (Grid?.RowCount ?? 0) ? rowHandle : 0);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
        public void SetFocusedValue(object value) { SetRowCellValue(FocusedRowHandle, FocusedColumn, value); }

        /// <summary>The text of a cell: the column's editor and display format, then CustomColumnDisplayText.</summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return "";
            return GetDisplayText(rowHandle, column, GetRowCellValue(rowHandle, column));
        }
        public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName)); }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column, object value) { return GetDisplayText(rowHandle, column, value); }
        internal string GetDisplayText(int rowHandle, GridColumn column, object value)
        {
            string text;
            if (column.DisplayFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(column.DisplayFormat.FormatString)) text = column.DisplayFormat.GetDisplayText(value);
            else if (column.ColumnEdit != null) text = column.ColumnEdit.GetDisplayText(value);
            else text = value == null || value is DBNull ? "" : value is IFormattable f && value is DateTime ? f.ToString("d", null) : Convert.ToString(value);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(rowHandle, column, value, text, false, GetDataSourceRowIndex(rowHandle));
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }
       

        // focus
        public int FocusedRowHandle
        {
            get { return RowCount == 0 || Source.Position < 0 ? GridControl.InvalidRowHandle : Source.Position; }
            set { if (IsValidRowHandle(value)) { Source.Position = value; SyncGridCurrent(); } }
        }
        void SyncGridCurrent()
        {
            var g = Grid;
            if (g == null || !IsMainView || g.RowCount <= FocusedRowHandle || FocusedRowHandle < 0) return;
            try
            {
                var col = g.CurrentCell?.ColumnIndex ?? FirstVisibleGridColumn();
                if (col >= 0 && (g.CurrentCell == null || g.CurrentCell.RowIndex != FocusedRowHandle)) g.CurrentCell = g.Rows[FocusedRowHandle].Cells[col];
            }
            catch (InvalidOperationException) { }
        }
        int FirstVisibleGridColumn() { foreach (DataGridViewColumn c in Grid.Columns) if (c.Visible) return c.Index; return -1; }
        void OnPositionChanged()
        {
            int now = FocusedRowHandle;
            if (now == lastFocused) return;
            int prev = lastFocused;
            lastFocused = now;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, now));
            FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(prev, now, GetRow(now)));
        }
        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set { if (focusedColumn == value) return; var old = focusedColumn; focusedColumn = value; FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(old, value)); }
        }
        internal void SetFocusedColumnFromGrid(GridColumn column) { FocusedColumn = column; }
        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = RowCount - 1; }
        public void MoveLastVisible() { MoveLast(); }
        public void MoveNext() { if (FocusedRowHandle + 1 < RowCount) FocusedRowHandle = FocusedRowHandle + 1; }
        public void MovePrev() { if (FocusedRowHandle > 0) FocusedRowHandle = FocusedRowHandle - 1; }
        public void MoveBy(int delta) { FocusedRowHandle = Math.Max(0, Math.Min(RowCount - 1, FocusedRowHandle + delta)); }
        public bool IsFirstRow { get { return FocusedRowHandle == 0; } }
        public bool IsLastRow { get { return FocusedRowHandle == RowCount - 1; } }
        public bool IsLastVisibleRow { get { return IsLastRow; } }

        // selection
        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        public int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect) return IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
            if (IsMainView && Grid != null && Grid.IsHandleCreated) return Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
            return selection.Where(IsValidRowHandle).OrderBy(i => i).ToArray();
        }
        public void SelectRow(int rowHandle) { if (!IsValidRowHandle(rowHandle)) return; selection.Add(rowHandle); if (IsMainView && Grid != null && rowHandle < Grid.RowCount) Grid.Rows[rowHandle].Selected = true; RaiseSelectionChanged(); }
        public void UnselectRow(int rowHandle) { selection.Remove(rowHandle); if (IsMainView && Grid != null && rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.Rows[rowHandle].Selected = false; RaiseSelectionChanged(); }
        public void SelectRange(int start, int end) { for (int i = Math.Min(start, end); i <= Math.Max(start, end); i++) SelectRow(i); }
        public void SelectAll() { for (int i = 0; i < RowCount; i++) SelectRow(i); }
        public void ClearSelection() { selection.Clear(); if (IsMainView && Grid != null) Grid.ClearSelection(); RaiseSelectionChanged(); }
        public bool IsRowSelected(int rowHandle) { return Array.IndexOf(GetSelectedRows(), rowHandle) >= 0; }
        public void InvertRowSelection(int rowHandle) { if (IsRowSelected(rowHandle)) UnselectRow(rowHandle); else SelectRow(rowHandle); }
        internal void RaiseSelectionChanged() { SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(CollectionChangeAction.Refresh, 0)); }

        // editing
        public void DeleteRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) Source.RemoveAt(rowHandle); }
        public void DeleteSelectedRows() { foreach (var h in GetSelectedRows().OrderByDescending(h => h)) DeleteRow(h); }
        public void AddNewRow() { var row = Source.AddNew(); InitNewRow?.Invoke(this, new InitNewRowEventArgs(Source.IndexOf(row))); }
        // A row is posted once: a RowUpdated handler that updates the row again posts nothing new.
        bool updatingCurrentRow;
        /// <summary>
        /// UpdateCurrentRow always returns true here and raises no ValidateRow, while DevExpress
        /// validates the row through ValidateRow and returns false when validation fails.
        /// </summary>
        public override bool UpdateCurrentRow() { if (updatingCurrentRow) return true; updatingCurrentRow = true; try { CloseEditor(); Source.EndEdit(); RowUpdated?.Invoke(this, new RowObjectEventArgs(FocusedRowHandle, GetFocusedRow())); } finally { updatingCurrentRow = false; } return true; }
        public void CancelUpdateCurrentRow() { Source.CancelEdit(); }
        public bool PostEditor() { return Grid == null || Grid.EndEdit(); }
        public override void CloseEditor() { if (Grid != null && Grid.IsCurrentCellInEditMode) Grid.EndEdit(); }
        /// <summary>
        /// A visible index and a row handle are the same number in this stub, which has no group
        /// rows, while DevExpress gives group rows negative handles and maps visible indexes
        /// through grouping.
        /// </summary>
        public int GetVisibleRowHandle(int visibleIndex) { return IsValidRowHandle(visibleIndex) ? visibleIndex : GridControl.InvalidRowHandle; }
        public int GetVisibleIndex(int rowHandle) { return IsValidRowHandle(rowHandle) ? rowHandle : -1; }
        public void HideEditor() { Grid?.CancelEdit(); }
        public void ShowEditor() { Grid?.BeginEdit(true); }
        public void ShowEditorByMouse() { ShowEditor(); }
        internal bool RaiseShowingEditor() { var e = new CancelEventArgs(); ShowingEditor?.Invoke(this, e); if (!e.Cancel) ShownEditor?.Invoke(this, EventArgs.Empty); return !e.Cancel; }
        internal void RaiseHiddenEditor() { HiddenEditor?.Invoke(this, EventArgs.Empty); }
        internal DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs RaiseValidatingEditor(object value)
        {
            var e = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor?.Invoke(this, e);
            return e;
        }
        internal void RaiseCellValueChanged(int rowHandle, GridColumn column, object value) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value)); }
        internal void RaiseCellValueChanging(int rowHandle, GridColumn column, object value) { CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value)); }
        internal bool RaiseValidateRow(int rowHandle) { var e = new ValidateRowEventArgs(rowHandle, GetRow(rowHandle)); ValidateRow?.Invoke(this, e); return e.Valid; }
        internal void RaiseDragObjectStart(DragObjectStartEventArgs e) { DragObjectStart?.Invoke(this, e); }

        // columns
        public override void PopulateColumns()
        {
            BeginUpdate();
            Columns.Clear();
            if (Source.DataSource != null)
                foreach (PropertyDescriptor p in Source.GetItemProperties(null))
                    if (p.IsBrowsable)
                    {
                        var c = CreateColumn();
                        c.FieldName = p.Name; c.Caption = p.DisplayName; c.Name = "col" + p.Name; c.Visible = true; c.VisibleIndex = Columns.Count;
                        Columns.Add(c);
                    }
            EndUpdate();
        }
        // a banded view fills its columns with banded columns
        protected virtual GridColumn CreateColumn() { return new GridColumn(); }
        public void PopulateColumns(object dataSource) { if (Source.DataSource == null) SetDataSource(dataSource); PopulateColumns(); }
        void PopulateIfEmpty() { if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && IsMainView) PopulateColumns(); }
        public GridColumn GetVisibleColumn(int visibleIndex) { return VisibleColumns.ElementAtOrDefault(visibleIndex); }
        public List<GridColumn> VisibleColumns { get { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); } }
        public void SetColumnPosition(GridColumn column, int rowIndex, int columnIndex) { column.VisibleIndex = columnIndex; }
        public void ClearSorting() { foreach (var c in Columns) c.SortOrder = DevExpress.Data.ColumnSortOrder.None; SortInfo.Clear(); }
        /// <summary>
        /// Only each column's GroupIndex is reset here; this stub does not group rows, while
        /// DevExpress regroups the view when GroupIndex changes.
        /// </summary>
        public void ClearGrouping() { foreach (var c in Columns) c.GroupIndex = -1; }
        public int SortedColumnsCount { get { return SortInfo.Count + Columns.Count(c => c.SortOrder != DevExpress.Data.ColumnSortOrder.None && SortInfo.All(s => s.Column != c)); } }
        public virtual void BestFitColumns() { if (IsMainView) Grid?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells); }
        public void BestFitColumns(bool onlyVisibleRows) { BestFitColumns(); }
        internal void BestFitColumn(GridColumn column)
        {
            var gc = GridColumnOf(column);
            if (gc != null) Grid.AutoResizeColumn(gc.Index, DataGridViewAutoSizeColumnMode.DisplayedCells);
        }
        internal DataGridViewColumn GridColumnOf(GridColumn column) { if (!IsMainView || Grid == null) return null; foreach (DataGridViewColumn c in Grid.Columns) if (c.Tag == column) return c; return null; }
        internal void OnColumnsChanged() { if (UpdateCount == 0) Sync(); }

        // sorting and filtering
        public string ActiveFilterString { get { return activeFilterString; } set { activeFilterString = value ?? ""; ApplyFilter(); } }
        public void ClearColumnsFilter() { foreach (var c in Columns) c.FilterInfo = new ColumnFilterInfo(); ActiveFilterString = ""; }
        // the same query again is no change: no new search, no ColumnFilterChanged
        public void ApplyFindFilter(string text) { if ((text ?? "") == (FindFilterText ?? "")) return; FindFilterText = text; ApplyFilter(); }
        /// <summary>
        /// ShowFindPanel and HideFindPanel do nothing in this stub, while DevExpress shows and
        /// hides the find panel above the grid.
        /// </summary>
        public void ShowFindPanel() { }
        public void HideFindPanel() { }
        public void ApplyColumnsFilter() { ApplyFilter(); }
        /// <summary>The filter string, the column filters and the find text, in the DataView's syntax where the list filters.</summary>
        internal void ApplyFilter()
        {
            if (IsMainView && Grid.IsCurrentCellInEditMode) Grid.EndEdit();
            var parts = new List<string>();
            if (!string.IsNullOrWhiteSpace(activeFilterString)) parts.Add("(" + activeFilterString + ")");
            foreach (var c in Columns) if (!string.IsNullOrWhiteSpace(c.FilterInfo?.FilterString)) parts.Add("(" + c.FilterInfo.FilterString + ")");
            if (!string.IsNullOrWhiteSpace(FindFilterText))
            {
                var props = Columns.Where(c => c.Visible && FindProperty(c.FieldName)?.PropertyType == typeof(string)).Select(c => "[" + c.FieldName + "] LIKE '%" + FindFilterText.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]") + "%'").ToList();
                if (props.Count > 0) parts.Add("(" + string.Join(" OR ", props) + ")");
            }
            if (Source.SupportsFiltering)
            {
                try { Source.Filter = parts.Count == 0 ? null : string.Join(" AND ", parts); }
                catch (Exception ex) when (ex is EvaluateException || ex is SyntaxErrorException || ex is ArgumentException) { Source.RemoveFilter(); }
            }
            listFilter = Source.SupportsFiltering || parts.Count == 0 ? null : string.Join(" AND ", parts);
            ApplyRowFilter();
            ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>Rows that CustomRowFilter hides are hidden in the DataGridView.</summary>
        internal void ApplyRowFilter()
        {
            if ((CustomRowFilter == null && listFilter == null) || !IsMainView || Grid == null) return;
            var matching = listFilter == null ? null : RowsMatching(listFilter);
            var cm = Grid.BindingContext == null ? null : Grid.BindingContext[Source] as CurrencyManager;
            cm?.SuspendBinding();
            if (Grid is GridDataGridView hiding) hiding.HidingRows = matching != null;
            try
            {
                for (int i = 0; i < Grid.RowCount && i < RowCount; i++)
                {
                    var e = new RowFilterEventArgs(GetDataSourceRowIndex(i), matching?.Contains(i) ?? true);
                    CustomRowFilter?.Invoke(this, e);
                    if (!e.Handled && matching == null) continue;
                    // The grid refuses to hide the row at the current position: the position moves on first (a
                    // list's filter hides it with the grid out of the binding context).
                    if (!e.Visible && matching == null && Source.Position == i && i + 1 < Grid.RowCount) Source.Position = i + 1;
                    try { Grid.Rows[i].Visible = e.Visible; } catch (InvalidOperationException) { }
                }
            }
            finally
            {
                if (Grid is GridDataGridView grid) grid.HidingRows = false;
                cm?.ResumeBinding();
            }
        }
        /// <summary>The positions of the list's items that the filter takes, each item's property values put in a DataTable row the filter selects from.</summary>
        HashSet<int> RowsMatching(string filter)
        {
            var table = new DataTable();
            var properties = Source.GetItemProperties(null).Cast<PropertyDescriptor>().GroupBy(p => p.Name).Select(g => g.First()).ToList();
            foreach (var p in properties)
            {
                var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                table.Columns.Add(p.Name, type.IsPrimitive || type == typeof(decimal) || type == typeof(DateTime) ? type : typeof(string));
            }
            for (int i = 0; i < Source.Count; i++)
            {
                var row = table.NewRow();
                foreach (var p in properties)
                {
                    var value = p.GetValue(Source[i]);
                    row[p.Name] = value == null ? DBNull.Value : table.Columns[p.Name].DataType == typeof(string) ? value.ToString() : value;
                }
                table.Rows.Add(row);
            }
            try { return new HashSet<int>(table.Select(filter).Select(r => table.Rows.IndexOf(r))); }
            catch (Exception ex) when (ex is EvaluateException || ex is SyntaxErrorException || ex is ArgumentException) { return null; }
        }
        internal void ApplySort()
        {
            if (syncing || Source.DataSource == null) return;
            var keys = new List<string>();
            foreach (var s in SortInfo) if (s.SortOrder != DevExpress.Data.ColumnSortOrder.None && FindProperty(s.Column.FieldName) != null) keys.Add(s.Column.FieldName + (s.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? " DESC" : " ASC"));
            foreach (var c in Columns.Where(c => c.SortOrder != DevExpress.Data.ColumnSortOrder.None && SortInfo.All(s => s.Column != c)).OrderBy(c => c.SortIndex))
                if (FindProperty(c.FieldName) != null) keys.Add(c.FieldName + (c.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? " DESC" : " ASC"));
            if (!Source.SupportsSorting) return;
            if (IsMainView && Grid.IsCurrentCellInEditMode) Grid.EndEdit();
            try { Source.Sort = keys.Count == 0 ? null : string.Join(", ", keys); } catch (ArgumentException) { }
        }

        // shown in a DataGridView: the main view, or a detail view its main view shows on screen
        protected bool IsMainView { get { return GridControl != null && (GridControl.MainView == this || IsDetailView) && Grid != null; } }

        protected internal override void SetDataSource(object source)
        {
            // a data reader is read once into a table: a binding source would rewind it, which a reader can't;
            // row by row, as the table takes no keys from the reader's schema (a joined query repeats them)
            if (source is System.Data.IDataReader reader)
            {
                var table = new System.Data.DataTable();
                for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                while (reader.Read()) { var values = new object[reader.FieldCount]; reader.GetValues(values); table.Rows.Add(values); }
                source = table;
            }
            // a query is read once into a list of its items' type: Mono's binding source rewinds an enumerable (Reset), which a query can't
            else if (source is IEnumerable items && !(source is IList) && !(source is IListSource) && !(source is string))
            {
                var type = source.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0] ?? typeof(object);
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
                foreach (var item in items) list.Add(item);
                source = list;
            }
            syncing = true;
            try
            {
                Source.DataSource = source;
                selection.Clear();
            }
            finally { syncing = false; }
            if (Columns.Count == 0 && source != null) PopulateIfEmpty();
            ApplySort();
            ApplyFilter();
            Sync();
            lastFocused = GridControl.InvalidRowHandle;
            OnPositionChanged();
            base.SetDataSource(source);
        }
        public override void RefreshData()
        {
            if (IsMainView && Grid is GridDataGridView g && g.Editing) { g.AfterEdit = RefreshData; return; }
            Source.ResetBindings(false); ApplyRowFilter(); Grid?.Invalidate();
        }
        public void RefreshRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) Source.ResetItem(rowHandle); }
        public void RefreshRowCell(int rowHandle, GridColumn column) { RefreshRow(rowHandle); }
        public void InvalidateRow(int rowHandle) { if (IsMainView && rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.InvalidateRow(rowHandle); }
        public void InvalidateRowCell(int rowHandle, GridColumn column) { InvalidateRow(rowHandle); }
        public void InvalidateRows() { Grid?.Invalidate(); }
        public void InvalidateColumnHeader(GridColumn column) { Grid?.Invalidate(); }

        protected internal override void ExportToCsvCore(string path, string separator)
        {
            var cols = VisibleColumns;
            using (var w = new System.IO.StreamWriter(path, false, System.Text.Encoding.UTF8))
            {
                w.WriteLine(string.Join(separator, cols.Select(c => Quote(c.Caption, separator))));
                for (int i = 0; i < RowCount; i++) w.WriteLine(string.Join(separator, cols.Select(c => Quote(GetRowCellDisplayText(i, c), separator))));
            }
        }
        /// <summary>A one-sheet workbook (written by NPOI) of the shown columns' captions and the rows' display texts, each cell as text.</summary>
        protected internal override void ExportToXlsxCore(System.IO.Stream stream)
        {
            var cols = VisibleColumns;
            var rows = new[] { cols.Select(c => c.Caption) }.Concat(Enumerable.Range(0, RowCount).Select(i => cols.Select(c => GetRowCellDisplayText(i, c))));
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            foreach (var row in rows)
            {
                var sheetRow = sheet.CreateRow(sheet.PhysicalNumberOfRows);
                foreach (var text in row) sheetRow.CreateCell(sheetRow.Cells.Count).SetCellValue(text ?? "");
            }
            book.Write(stream, true);
        }
        static string Quote(string s, string sep) { s = s ?? ""; return s.Contains(sep) || s.Contains("\"") || s.Contains("\n") ? "\"" + s.Replace("\"", "\"\"") + "\"" : s; }

        public RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column) { return column?.RealColumnEdit; }
    }

    public class ViewFilter
    {
        /// <summary>
        /// Clear does nothing, Count is always 0 and Expression is always empty in this stub, while
        /// DevExpress's ViewFilter holds the view's column filters and builds their expression.
        /// </summary>
        public void Clear() { }
        public int Count { get { return 0; } }
        public string Expression { get { return ""; } }
        public void Add(GridColumn column, ColumnFilterInfo info) { column.FilterInfo = info; column.View?.ApplyFilter(); }
        public string NonColumnFilter { get; set; }
        public bool IsEmpty { get { return Count == 0 && string.IsNullOrEmpty(NonColumnFilter); } }
    }

    public class InitNewRowEventArgs : RowEventArgs { public InitNewRowEventArgs(int rowHandle) : base(rowHandle) { } }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public class ValidateRowEventArgs : RowObjectEventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) : base(rowHandle, row) { }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
}

namespace DevExpress.Data.Filtering
{
    public enum FilterCondition { Default, Contains, StartsWith, Like, Equals }
    public class CriteriaOperator
    {
        readonly string text;
        public CriteriaOperator() { }
        public CriteriaOperator(string text) { this.text = text; }
        /// <summary>
        /// Parse keeps the text as given and ignores the parameters, while DevExpress parses the
        /// text into an operator tree and puts the parameters in place of its "?" placeholders.
        /// </summary>
        public static CriteriaOperator Parse(string text, params object[] parameters) { return new CriteriaOperator(text); }
        public static string ToString(CriteriaOperator op) { return op?.text ?? ""; }
        public override string ToString() { return text ?? ""; }
    }
}
