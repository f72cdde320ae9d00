// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid.Views): ColumnView/GridView keep their rows in a
// BindingSource that the grid's DataGridView shows, and raise the view events from the DataGridView's events.
// Written from the program's calls; not the real library.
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
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Imitates the DevExpress grid view base types: event-argument classes, appearance objects
    /// made per name on first access, and a BaseView that, once attached to a WinForms
    /// DataGridView, raises the grid's mouse, key and focus events as its own and passes key-downs
    /// to its handler. BeginUpdate and BeginInit raise a nesting counter. EndUpdate runs Sync when
    /// that counter returns to zero, and EndInit always runs it. Sync does nothing in this base
    /// class and is left to subclasses. Exports go to overridable core methods that are empty here.
    /// </summary>
    public enum ScrollVisibility { Never, Always, Auto }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

    public class ViewAppearances
    {
        readonly Dictionary<string, AppearanceObject> items = new Dictionary<string, AppearanceObject>();
        protected AppearanceObject Get(string name) { if (!items.TryGetValue(name, out var a)) items[name] = a = new AppearanceObject(); return a; }
        public AppearanceObject Row { get { return Get("Row"); } }
        public AppearanceObject FocusedRow { get { return Get("FocusedRow"); } }
        public AppearanceObject FocusedCell { get { return Get("FocusedCell"); } }
        public AppearanceObject SelectedRow { get { return Get("SelectedRow"); } }
        public AppearanceObject HideSelectionRow { get { return Get("HideSelectionRow"); } }
        public AppearanceObject HeaderPanel { get { return Get("HeaderPanel"); } }
        public AppearanceObject EvenRow { get { return Get("EvenRow"); } }
        public AppearanceObject OddRow { get { return Get("OddRow"); } }
        public AppearanceObject GroupRow { get { return Get("GroupRow"); } }
        public AppearanceObject GroupPanel { get { return Get("GroupPanel"); } }
        public AppearanceObject GroupFooter { get { return Get("GroupFooter"); } }
        public AppearanceObject FooterPanel { get { return Get("FooterPanel"); } }
        public AppearanceObject Empty { get { return Get("Empty"); } }
        public AppearanceObject Preview { get { return Get("Preview"); } }
        public AppearanceObject HorzLine { get { return Get("HorzLine"); } }
        public AppearanceObject VertLine { get { return Get("VertLine"); } }
        public AppearanceObject TopNewRow { get { return Get("TopNewRow"); } }
        public AppearanceObject ViewCaption { get { return Get("ViewCaption"); } }
        public AppearanceObject DetailTip { get { return Get("DetailTip"); } }
        public AppearanceObject BandPanel { get { return Get("BandPanel"); } }
        public AppearanceObject BandPanelBackground { get { return Get("BandPanelBackground"); } }
        public AppearanceObject HeaderPanelBackground { get { return Get("HeaderPanelBackground"); } }
        public AppearanceObject ColumnFilterButton { get { return Get("ColumnFilterButton"); } }
        public AppearanceObject FilterPanel { get { return Get("FilterPanel"); } }
        public AppearanceObject FixedLine { get { return Get("FixedLine"); } }
        public AppearanceObject GroupButton { get { return Get("GroupButton"); } }
        public AppearanceObject RowSeparator { get { return Get("RowSeparator"); } }
        public AppearanceObject CustomizationFormHint { get { return Get("CustomizationFormHint"); } }
        public AppearanceObject FilterCloseButton { get { return Get("FilterCloseButton"); } }
        public AppearanceObject DetailTipEmpty { get { return Get("DetailTipEmpty"); } }
        public AppearanceObject ColumnFilterButtonActive { get { return Get("ColumnFilterButtonActive"); } }
        public AppearanceObject Lines { get { return Get("Lines"); } }
        public AppearanceObject Card { get { return Get("Card"); } }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class RowObjectEventArgs : RowEventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) : base(rowHandle) { Row = row; }
        public object Row { get; }
    }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class RowAllowEventArgs : RowEventArgs
    {
        public RowAllowEventArgs(int rowHandle, bool allow) : base(rowHandle) { Allow = allow; }
        public bool Allow { get; set; }
    }
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowObjectChangedEventArgs : FocusedRowChangedEventArgs
    {
        public FocusedRowObjectChangedEventArgs(int prev, int handle, object row) : base(prev, handle) { Row = row; }
        public object Row { get; }
    }

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
        public GridColumn PrevFocusedColumn { get; }
        public GridColumn FocusedColumn { get; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class CellValueChangedEventArgs : RowEventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) : base(rowHandle) { Column = column; Value = value; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int groupRowHandle, GridColumn column, object value, string displayText, bool isForGroupRow, int listSourceRowIndex)
        { GroupRowHandle = groupRowHandle; Column = column; Value = value; DisplayText = displayText; IsForGroupRow = isForGroupRow; ListSourceRowIndex = listSourceRowIndex; }
        public int GroupRowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public bool IsForGroupRow { get; }
        public int ListSourceRowIndex { get; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
        { Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGetData; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData { get { return !IsGetData; } }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, DevExpress.Data.ColumnSortOrder sortOrder, int listSourceRowIndex1, int listSourceRowIndex2)
        { Column = column; Value1 = value1; Value2 = value2; SortOrder = sortOrder; ListSourceRowIndex1 = listSourceRowIndex1; ListSourceRowIndex2 = listSourceRowIndex2; }
        public object RowObject1 { get; set; }
        public object RowObject2 { get; set; }
        public GridColumn Column { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; }
        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
        internal Action DefaultDrawAction { get; set; }
        public void DefaultDraw() { DefaultDrawAction?.Invoke(); Handled = true; }
    }

    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
            : base(cache, bounds, appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public object Cell { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowObjectCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, int rowHandle, Rectangle bounds, AppearanceObject appearance) : base(cache, bounds, appearance) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public object Info { get; set; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);


    public class PrintInitializeEventArgs : EventArgs
    {
        public DevExpress.XtraPrinting.PrintingSystemBase PrintingSystem { get; set; }
        public DevExpress.XtraPrinting.IPrintingSystem PS { get { return PrintingSystem; } }
        public DevExpress.XtraPrinting.IBrickGraphics BrickGraphics { get; set; }
        public object Link { get; set; }
    }
    public delegate void PrintInitializeEventHandler(object sender, PrintInitializeEventArgs e);

    public class DragObjectStartEventArgs : CancelEventArgs
    {
        public DragObjectStartEventArgs(object dragObject) { DragObject = dragObject; Allow = true; }
        public object DragObject { get; }
        public bool Allow { get; set; }
    }
    public delegate void DragObjectStartEventHandler(object sender, DragObjectStartEventArgs e);

    public delegate void BeforePrintRowEventHandler(object sender, DevExpress.XtraGrid.Views.Printing.CancelPrintRowEventArgs e);
    public delegate void AfterPrintRowEventHandler(object sender, DevExpress.XtraGrid.Views.Printing.PrintRowEventArgs e);

    public class BaseViewPainter
    {
        public BaseViewPainter(BaseView view) { View = view; }
        public BaseView View { get; }
    }

    /// <summary>A view of the grid's data; the main view is shown in the grid's DataGridView.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;
        protected int UpdateCount;
        public BaseView() { }
        public GridControl GridControl { get { return gridControl; } set { gridControl = value; } }
        public string Name { get; set; }
        protected virtual string ViewName { get { return "BaseView"; } }
        public string BaseInfo { get { return ViewName; } }
        public BaseView ParentView { get; internal set; }
        public int SourceRowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public object SourceRow { get; internal set; }
        public bool IsDetailView { get { return ParentView != null; } }
        public int DetailLevel { get { return ParentView == null ? 0 : ParentView.DetailLevel + 1; } }
        public string LevelName { get; set; }
        public object Tag { get; set; }
        public string ViewCaption { get; set; }
        public int ViewCaptionHeight { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public bool IsFocusedView { get { return gridControl != null && gridControl.FocusedView == this; } }
        public bool IsVisible { get { return gridControl != null && gridControl.MainView == this && gridControl.Visible; } }
        public bool IsLoading { get { return UpdateCount > 0; } }
        /// <summary>
        /// Always true in this stub. In DevExpress it is false while the view is in another state,
        /// such as editing a cell.
        /// </summary>
        public bool IsDefaultState { get { return true; } }
        public bool IsEditing { get { return Grid != null && Grid.IsCurrentCellInEditMode; } }
        public bool IsInitialized { get; private set; } = true;
        public virtual bool IsDataRowHandle(int rowHandle) { return rowHandle >= 0; }
        public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo ViewInfoCore { get; private set; }
        public ToolTipController ToolTipController { get; set; }
        /// <summary>
        /// Returns the view itself in this stub, where DevExpress returns a separate data
        /// controller object.
        /// </summary>
        public object DataController { get { return this; } }
        internal DataGridView Grid { get; private set; }
        public Rectangle ViewRect { get { return Grid == null ? Rectangle.Empty : Grid.ClientRectangle; } }

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseWheel;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event EventHandler DataSourceChanged;
        public event EventHandler Layout;
        public event PrintInitializeEventHandler PrintInitialize;

        protected internal virtual void Attach(DataGridView grid)
        {
            Grid = grid;
            grid.Click += (s, e) => Click?.Invoke(this, e);
            // Mono raises a control's DoubleClick with plain EventArgs; the view's handlers read DevExpress mouse arguments
            // (the position the hit test takes) from it.
            grid.DoubleClick += (s, e) => DoubleClick?.Invoke(this, DXMouseEventArgs.GetMouseArgs(e as MouseEventArgs ?? new MouseEventArgs(MouseButtons.Left, 2, grid.PointToClient(Control.MousePosition).X, grid.PointToClient(Control.MousePosition).Y, 0)));
            grid.MouseDown += (s, e) => MouseDown?.Invoke(this, DXMouseEventArgs.GetMouseArgs(e));
            grid.MouseUp += (s, e) => MouseUp?.Invoke(this, DXMouseEventArgs.GetMouseArgs(e));
            grid.MouseMove += (s, e) => MouseMove?.Invoke(this, e);
            grid.MouseWheel += (s, e) => MouseWheel?.Invoke(this, DXMouseEventArgs.GetMouseArgs(e));
            grid.MouseEnter += (s, e) => MouseEnter?.Invoke(this, e);
            grid.MouseLeave += (s, e) => MouseLeave?.Invoke(this, e);
            grid.KeyDown += (s, e) => { KeyDown?.Invoke(this, e); Handler?.RaiseKeyDown(e); };
            grid.KeyUp += (s, e) => KeyUp?.Invoke(this, e);
            grid.KeyPress += (s, e) => KeyPress?.Invoke(this, e);
            grid.GotFocus += (s, e) => GotFocus?.Invoke(this, e);
            grid.LostFocus += (s, e) => LostFocus?.Invoke(this, e);
        }
        protected internal virtual void Detach() { Grid = null; }
        /// <summary>A detail view raises the mouse and key events of its level's template view, as a clone of it.</summary>
        internal void TakeEvents(BaseView pattern)
        {
            Click = pattern.Click; DoubleClick = pattern.DoubleClick; MouseDown = pattern.MouseDown; MouseUp = pattern.MouseUp; MouseMove = pattern.MouseMove; MouseWheel = pattern.MouseWheel;
            MouseEnter = pattern.MouseEnter; MouseLeave = pattern.MouseLeave; KeyDown = pattern.KeyDown; KeyUp = pattern.KeyUp; KeyPress = pattern.KeyPress;
        }
        internal DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler Handler { get; set; }
        public virtual object GetRow(int rowHandle) { return null; }
        /// <summary>
        /// Only records the point and the view in this stub. DevExpress works out which row, column
        /// or element lies under the point.
        /// </summary>
        public virtual DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo CalcHitInfo(Point p) { return new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo { HitPoint = p, View = this }; }
        protected internal virtual void SetDataSource(object source) { DataSourceChanged?.Invoke(this, EventArgs.Empty); }
        protected internal virtual void Sync() { }
        protected internal virtual void ExportToCsvCore(string path, string separator) { }
        protected internal virtual void ExportToXlsxCore(System.IO.Stream stream) { }
        internal void RaisePrintInitialize(PrintInitializeEventArgs e) { PrintInitialize?.Invoke(this, e); }

        public virtual void BeginUpdate() { UpdateCount++; }
        public virtual void EndUpdate() { if (UpdateCount > 0 && --UpdateCount == 0) Sync(); }
        public void CancelUpdate() { if (UpdateCount > 0) UpdateCount--; }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }
        public void BeginSort() { BeginUpdate(); }
        public void EndSort() { EndUpdate(); }
        /// <summary>
        /// Empty in this stub. In DevExpress, BeginSelection and EndSelection hold back
        /// selection-change notifications until the pair ends.
        /// </summary>
        public void BeginSelection() { }
        public void EndSelection() { }
        public virtual void BeginInit() { UpdateCount++; IsInitialized = false; }
        public virtual void EndInit() { IsInitialized = true; if (UpdateCount > 0) UpdateCount--; Sync(); }
        public virtual void RefreshData() { Sync(); }
        public virtual void PopulateColumns() { }
        public virtual void CloseEditor() { }
        public virtual bool UpdateCurrentRow() { return true; }
        public void LayoutChanged() { Sync(); Layout?.Invoke(this, EventArgs.Empty); }
        public void Invalidate() { Grid?.Invalidate(); }
        public void Refresh() { Grid?.Refresh(); }
        public bool Focus() { if (gridControl != null) gridControl.FocusedView = this; return Grid != null && Grid.Focus(); }
        public virtual DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo GetViewInfo()
        {
            if (ViewInfoCore == null)
            {
                var reg = gridControl?.AvailableViews[ViewName] ?? new DevExpress.XtraGrid.Registrator.GridInfoRegistrator();
                ViewInfoCore = reg.CreateViewInfo(this);
            }
            return ViewInfoCore;
        }
        public void ShowPrintPreview() { gridControl?.ShowPrintPreview(); }
        /// <summary>
        /// Shows the same preview as ShowPrintPreview in this stub, not a ribbon-style preview as
        /// in DevExpress.
        /// </summary>
        public void ShowRibbonPrintPreview() { gridControl?.ShowPrintPreview(); }
        public void Print() { gridControl?.Print(); }
        public void ExportToXlsx(string path) { using (var file = System.IO.File.Create(path)) ExportToXlsxCore(file); }
        /// <summary>
        /// The export options are ignored in this stub.
        /// </summary>
        public void ExportToXlsx(string path, DevExpress.XtraPrinting.XlsxExportOptions options) { ExportToXlsx(path); }
        /// <summary>
        /// Writes comma-separated text in this stub, not an XLS workbook as DevExpress does.
        /// </summary>
        public void ExportToXls(string path) { ExportToCsvCore(path, ","); }
        public void ExportToCsv(string path) { ExportToCsvCore(path, ","); }
        public void ExportToText(string path) { ExportToCsvCore(path, "\t"); }
        public void ExportToPdf(string path) { if (gridControl != null) DevExpress.XtraPrinting.PrintHelper.ExportToPdf(gridControl, path); }
        public Point PointToClient(Point p) { return Grid == null ? p : Grid.PointToClient(p); }
        public Point PointToScreen(Point p) { return Grid == null ? p : Grid.PointToScreen(p); }
        /// <summary>
        /// These save and restore methods do nothing in this stub, so no layout is written or read
        /// back. DevExpress stores and reapplies the view's column and option settings.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void SaveLayoutToStream(System.IO.Stream stream) { }
        public void RestoreLayoutFromStream(System.IO.Stream stream) { }
        public void SaveLayoutToRegistry(string path) { }
        public void RestoreLayoutFromRegistry(string path) { }
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        /// <summary>Writes the rows as ExportToXlsx(path) does, into the stream.</summary>
        public void ExportToXlsx(System.IO.Stream stream, DevExpress.XtraPrinting.XlsxExportOptions options) { ExportToXlsxCore(stream); }
    }

    public class OptionsLayoutGrid
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreVisualOptions { get; set; } = true;
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }
    public class OptionsColumnLayout { public bool StoreAllOptions { get; set; } public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; public bool StoreAppearance { get; set; } public bool StoreLayout { get; set; } = true; }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; }
        public Rectangle Bounds { get { return View.ViewRect; } }
        public Rectangle ClientBounds { get { return View.ViewRect; } }
        public bool IsReady { get { return true; } }
        public virtual void Calc(Graphics g, Rectangle bounds) { }
    }
}

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view) { View = view; }
        public BaseView View { get; }
        protected virtual void OnKeyDown(KeyEventArgs e) { }
        protected virtual void OnKeyUp(KeyEventArgs e) { }
        protected virtual bool OnMouseDown(MouseEventArgs e) { return false; }
        internal void RaiseKeyDown(KeyEventArgs e) { OnKeyDown(e); }
    }
}
