// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid): GridControl shows its main view in a DataGridView;
// row handles are positions in the view's BindingSource. Written from the program's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum GridLevelNodeKind { Default }

    public class GridLevelNode
    {
        public GridLevelNode() { }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
        public GridLevelNode Parent { get; internal set; }
        public bool IsRootLevel { get { return Parent == null; } }
        public bool HasChildren { get { return Nodes.Count > 0; } }
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { foreach (var n in nodes) Add(n); }
        public GridLevelNode Add(string relationName, BaseView template) { var n = new GridLevelNode { RelationName = relationName, LevelTemplate = template }; Add(n); return n; }
        public GridLevelNode this[string relationName] { get { foreach (var n in this) if (n.RelationName == relationName) return n; return null; } }
    }

    public class GridLevelTree : GridLevelNode { }

    public class GridControlViewCollection : List<BaseView>
    {
        public GridControlViewCollection() { }
        public GridControlViewCollection(IEnumerable<BaseView> views) : base(views) { }
        public void AddRange(BaseView[] views) { foreach (var v in views) if (!Contains(v)) Add(v); }
    }

    public class ViewFocusEventArgs : EventArgs
    {
        public ViewFocusEventArgs(BaseView view, BaseView previousView) { View = view; PreviousView = previousView; }
        public BaseView View { get; }
        public BaseView PreviousView { get; }
    }
    public delegate void ViewFocusEventHandler(object sender, ViewFocusEventArgs e);

    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view) { View = view; }
        public BaseView View { get; }
    }
    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);

    public class EmbeddedNavigator
    {
        public bool Visible { get; set; }
        public NavigatorButtons Buttons { get; } = new NavigatorButtons();
    }
    public class NavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
    }
    public class NavigatorButton { public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; }

    /// <summary>
    /// The DataGridView a grid shows its main view in. A view refreshed while an edited value is committed is
    /// refreshed once the edit has ended: Mono's DataGridView, moving on from the edited cell, would otherwise make
    /// a cell of the replaced rows current and fail on it when the grid loses focus.
    /// </summary>
    internal class GridDataGridView : DataGridView
    {
        internal bool Editing { get; private set; }
        internal Action AfterEdit { get; set; }
        // Mono refuses to hide the row at the position of the currency manager that it finds through the binding
        // context; while a view hides the rows that its filter leaves out, the grid has none, so any row hides.
        internal bool HidingRows { get; set; }
        public override BindingContext BindingContext { get { return HidingRows ? null : base.BindingContext; } set { base.BindingContext = value; } }
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e) { base.OnCellBeginEdit(e); Editing = !e.Cancel; }
        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            Editing = false;
            base.OnCellEndEdit(e);
            var after = AfterEdit;
            AfterEdit = null;
            if (after != null && IsHandleCreated) BeginInvoke(after);
        }
        // Grown to show all its rows, Mono's DataGridView keeps those it had scrolled past hidden: making a cell of the first
        // row current, then the current one again, scrolls back to it.
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (VerticalScrollingOffset <= 0 || IsCurrentCellInEditMode || (ColumnHeadersVisible ? ColumnHeadersHeight : 0) + Rows.GetRowsHeight(DataGridViewElementStates.Visible) > ClientSize.Height) return;
            var current = CurrentCell;
            int row = Rows.GetFirstRow(DataGridViewElementStates.Visible), column = current?.ColumnIndex ?? Columns.GetFirstColumn(DataGridViewElementStates.Visible)?.Index ?? -1;
            if (row >= 0 && column >= 0) try { CurrentCell = Rows[row].Cells[column]; CurrentCell = current; } catch (InvalidOperationException) { }
        }
    }

    /// <summary>Holds the views; the main view is shown in a DataGridView.</summary>
    public class GridControl : UserControl, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        internal readonly DataGridView Grid;
        BaseView mainView;
        object dataSource;
        string dataMember = "";
        int updates;

        public GridControl()
        {
            Grid = new GridDataGridView
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = true,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None,
                RowHeadersWidth = 24, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2
            };
            Controls.Add(Grid);
            RegisterAvailableViewsCore(AvailableViews);
        }

        public InfoCollection AvailableViews { get; } = new InfoCollection();
        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
            collection.Add(new DevExpress.XtraGrid.Registrator.BandedGridInfoRegistrator());
            collection.Add(new DevExpress.XtraGrid.Registrator.AdvBandedGridInfoRegistrator());
        }
        public BaseView CreateView(string name)
        {
            foreach (var r in AvailableViews) if (r.ViewName == name) return r.CreateView(this);
            return null;
        }
        protected virtual BaseView CreateDefaultView() { return CreateView("GridView"); }

        public GridControlViewCollection ViewCollection { get; } = new GridControlViewCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public PersistentRepository ExternalRepository { get; set; }
        public bool UseEmbeddedNavigator { get; set; }
        public EmbeddedNavigator EmbeddedNavigator { get; } = new EmbeddedNavigator();
        public bool ShowOnlyPredefinedDetails { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public object MenuManager { get; set; }
        public bool UseDisabledStatePainter { get; set; }
        public DefaultBoolean AllowRestoreSelectionAndFocusedRow { get; set; }
        public BaseView FocusedView { get; set; }
        public BaseView DefaultView { get { return MainView; } }
        /// <summary>The main view, the other views of the collection and the open detail views.</summary>
        public GridControlViewCollection Views
        {
            get
            {
                var l = new GridControlViewCollection();
                if (mainView != null) l.Add(mainView);
                foreach (var v in ViewCollection) if (!l.Contains(v) && v.GridControl == this && (v == mainView || v.ParentView != null)) l.Add(v);
                if (mainView is GridView gv) foreach (var d in gv.OpenDetailViews) if (!l.Contains(d)) l.Add(d);
                return l;
            }
        }
        public SizeF ScaleFactor { get { using (var g = CreateGraphics()) return new SizeF(g.DpiX / 96f, g.DpiY / 96f); } }
        /// <summary>
        /// Always true in this stub, unlike DevExpress, which reports false when its printing
        /// library cannot be used.
        /// </summary>
        public bool IsPrintingAvailable { get { return true; } }
        public event ViewFocusEventHandler FocusedViewChanged;
        public event ViewOperationEventHandler ViewRegistered;
        public event ViewOperationEventHandler ViewRemoved;
        public event EventHandler DataSourceChanged;

        public BaseView MainView
        {
            get { if (mainView == null && !DesignMode) MainView = CreateDefaultView(); return mainView; }
            set
            {
                if (mainView == value) return;
                var old = mainView;
                old?.Detach();
                mainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                    if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                    value.Attach(Grid);
                    value.SetDataSource(ListSource);
                }
                FocusedView = value;
                if (old != value) FocusedViewChanged?.Invoke(this, new ViewFocusEventArgs(value, old));
            }
        }

        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; OnDataSourceChanged(); }
        }
        public string DataMember { get { return dataMember; } set { dataMember = value ?? ""; OnDataSourceChanged(); } }
        internal object ListSource
        {
            get
            {
                if (dataSource == null) return null;
                if (string.IsNullOrEmpty(dataMember)) return dataSource;
                return DevExpress.Data.DataSourceHelper.GetList(dataSource, dataMember);
            }
        }
        void OnDataSourceChanged()
        {
            MainView?.SetDataSource(ListSource);
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RefreshDataSource() { mainView?.RefreshData(); }
        public void BeginUpdate() { updates++; mainView?.BeginUpdate(); }
        public void EndUpdate() { if (updates > 0) updates--; mainView?.EndUpdate(); }
        public void ForceInitialize() { MainView?.Sync(); }
        public void BeginInit() { }
        public void EndInit() { mainView?.Sync(); }
        public void ShowPrintPreview() { DevExpress.XtraPrinting.PrintHelper.ShowPreview(this); }
        /// <summary>
        /// Shows the same plain preview as ShowPrintPreview in this stub, unlike DevExpress, which
        /// opens a preview form with a ribbon.
        /// </summary>
        public void ShowRibbonPrintPreview() { ShowPrintPreview(); }
        public void Print() { DevExpress.XtraPrinting.PrintHelper.Print(this); }
        /// <summary>
        /// Prints at once in this stub, unlike DevExpress, which first shows a print dialog where
        /// the printer and settings can be chosen.
        /// </summary>
        public void PrintDialog() { Print(); }
        public void ExportToXlsx(string path) { mainView?.ExportToXlsx(path); }
        /// <summary>
        /// The options argument is ignored in this stub, unlike DevExpress, which applies the given
        /// XLSX export options to the file it writes.
        /// </summary>
        public void ExportToXlsx(string path, DevExpress.XtraPrinting.XlsxExportOptions options) { ExportToXlsx(path); }
        /// <summary>
        /// This stub writes an XLSX file here, unlike DevExpress, which writes the older binary XLS
        /// format.
        /// </summary>
        public void ExportToXls(string path) { ExportToXlsx(path); }
        public void ExportToCsv(string path) { mainView?.ExportToCsvCore(path, ","); }
        public void ExportToText(string path) { mainView?.ExportToCsvCore(path, "\t"); }
        public void ExportToPdf(string path) { DevExpress.XtraPrinting.PrintHelper.ExportToPdf(this, path); }
        public void ExportToPdf(System.IO.Stream stream) { var path = System.IO.Path.GetTempFileName(); ExportToPdf(path); var bytes = System.IO.File.ReadAllBytes(path); stream.Write(bytes, 0, bytes.Length); System.IO.File.Delete(path); }
        /// <summary>
        /// This stub writes comma-separated text under the given path, unlike DevExpress, which
        /// writes an HTML document.
        /// </summary>
        public void ExportToHtml(string path) { mainView?.ExportToCsvCore(path, ","); }
        /// <summary>
        /// The point is ignored and the main view is always returned in this stub, unlike
        /// DevExpress, which returns the view under that point (a detail view where one is shown
        /// there).
        /// </summary>
        public BaseView GetViewAt(Point p) { return mainView; }
        public BaseView KeyboardFocusView { get { return FocusedView ?? mainView; } }

        protected override void OnLoad(EventArgs e) { base.OnLoad(e); MainView?.Sync(); }

        // Printing: the main view's visible rows as text bricks (a banded view's columns at their band, row and position),
        // each master row followed by its details when the view prints them; a BeforePrintRow handler that cancels the row
        // or moves e.Y has printed it (and what belongs under it) itself.
        DevExpress.XtraPrinting.IPrintingSystem printingSystem;
        bool DevExpress.XtraPrinting.IBasePrintable.CreatesIntersectedBricks { get { return false; } }
        void DevExpress.XtraPrinting.IBasePrintable.Initialize(DevExpress.XtraPrinting.IPrintingSystem ps, DevExpress.XtraPrinting.ILink link) { printingSystem = ps; (MainView as GridView)?.RaisePrintInitialize(new PrintInitializeEventArgs { PrintingSystem = ps as DevExpress.XtraPrinting.PrintingSystemBase, Link = link }); }
        void DevExpress.XtraPrinting.IBasePrintable.Finalize(DevExpress.XtraPrinting.IPrintingSystem ps, DevExpress.XtraPrinting.ILink link) { }
        void DevExpress.XtraPrinting.IBasePrintable.CreateArea(string areaName, DevExpress.XtraPrinting.IBrickGraphics graph)
        {
            if (areaName != "Detail" || !(MainView is ColumnView view)) return;
            float y = 0;
            PrintRows(view, graph, 0, ref y);
        }
        void PrintRows(ColumnView view, DevExpress.XtraPrinting.IBrickGraphics graph, int level, ref float y)
        {
            const float rowHeight = 20;
            float width = ((graph as DevExpress.XtraPrinting.BrickGraphics)?.ClientPageSize.Width ?? 700) - level * 10;
            var cells = CellLayout(view, width);
            float height = cells.Count == 0 ? rowHeight : cells.Max(c => c.Item2.Bottom);
            var gv = view as GridView;
            if (gv?.OptionsPrint.PrintHeader ?? view.OptionsPrint.PrintHeader)
            {
                foreach (var c in cells) graph.DrawString(c.Item1.Caption, Color.Black, new RectangleF(level * 10 + c.Item2.X, y + c.Item2.Y, c.Item2.Width, c.Item2.Height), DevExpress.XtraPrinting.BorderSide.All);
                y += height;
            }
            for (int r = 0; r < view.RowCount; r++)
            {
                if (view.OptionsPrint.PrintSelectedRowsOnly && !view.IsRowSelected(r)) continue;
                var e = new DevExpress.XtraGrid.Views.Printing.CancelPrintRowEventArgs(printingSystem, graph, r, level, level * 10, (int)y);
                gv?.RaiseBeforePrintRow(e);
                if (e.Cancel || e.Y != (int)y) { y = Math.Max(y, e.Y); continue; }
                foreach (var c in cells) PrintCell(graph, c.Item1, view.GetRowCellDisplayText(r, c.Item1), new RectangleF(level * 10 + c.Item2.X, y + c.Item2.Y, c.Item2.Width, c.Item2.Height));
                y += height;
                gv?.RaiseAfterPrintRow(new DevExpress.XtraGrid.Views.Printing.PrintRowEventArgs(printingSystem, null, graph, r, level, level * 10, (int)y));
                if (gv == null || !gv.OptionsPrint.PrintDetails) continue;
                // a row keeps one detail view, whichever relation opened it: it is printed once; a row the print opened
                // is closed again, as the print leaves the view on screen as it was
                var printed = new HashSet<BaseView>();
                bool opened = gv.GetMasterRowExpanded(r);
                for (int relation = 0; relation < gv.GetRelationCount(r); relation++)
                {
                    if (gv.OptionsPrint.ExpandAllDetails) gv.ExpandMasterRow(r, relation);
                    if (gv.GetDetailView(r, relation) is ColumnView detail && printed.Add(detail)) PrintRows(detail, graph, level + 1, ref y);
                }
                if (!opened && gv.GetMasterRowExpanded(r)) gv.CollapseMasterRow(r);
            }
        }
        /// <summary>A cell's text in its column's font (a BeforePrintRow handler may set it for the row), wrapped where the column wraps.</summary>
        static void PrintCell(DevExpress.XtraPrinting.IBrickGraphics graph, GridColumn column, string text, RectangleF rect)
        {
            var font = graph.Font;
            if (column.AppearanceCell.Options.UseFont) graph.Font = column.AppearanceCell.Font;
            if (graph.DrawString(text, Color.Black, rect, DevExpress.XtraPrinting.BorderSide.All) is DevExpress.XtraPrinting.TextBrick brick)
                brick.StringFormat = new DevExpress.XtraPrinting.BrickStringFormat { WordWrap = column.AppearanceCell.TextOptions.WordWrap == WordWrap.Wrap };
            graph.Font = font;
        }
        // On screen a banded main view draws each row as it prints (its DataGridView row as high as that): its columns at their
        // band, line and position, and under an expanded row its detail view's rows, each raising CalcRowHeight and
        // CustomDrawCell of its view; a detail view without detail buttons opens its rows' details, as nothing else can.
        // Without graphics it only measures.
        internal static float DrawRow(ColumnView view, int rowHandle, Graphics graphics, RectangleF bounds)
        {
            var gv = view as GridView;
            var cells = RowCells(view, rowHandle, bounds, out float height);
            if (graphics != null)
                foreach (var c in cells) gv?.DrawCell(graphics, rowHandle, c.Item1, Rectangle.Round(c.Item2));
            float y = height;
            if (gv == null || !gv.GetMasterRowExpanded(rowHandle) || !(gv.GetDetailView(rowHandle, gv.DefaultRelationIndex) is GridView detail)) return y;
            for (int r = 0; r < detail.RowCount; r++)
            {
                if (!detail.OptionsView.ShowDetailButtons && detail.CanExpandMasterRow(r)) detail.ExpandMasterRow(r);
                y += DrawRow(detail, r, graphics, new RectangleF(bounds.X, bounds.Y + y, bounds.Width, 0));
            }
            return y;
        }
        /// <summary>The cells of a row on screen, placed in the bounds (one line's height in a banded view, the row's
        /// in others), and the row's own height (CalcRowHeight may change it).</summary>
        internal static List<Tuple<GridColumn, RectangleF>> RowCells(ColumnView view, int rowHandle, RectangleF bounds, out float height)
        {
            var cells = CellLayout(view, bounds.Width, (view as GridView)?.OptionsView.ColumnAutoWidth ?? true);
            float h = cells.Count == 0 ? 20 : cells.Max(c => c.Item2.Bottom);
            if (view is GridView gv) h = gv.RaiseCalcRowHeight(rowHandle, (int)Math.Ceiling(h));
            height = h;
            return cells.Select(c => Tuple.Create(c.Item1, new RectangleF(bounds.X + c.Item2.X, bounds.Y + c.Item2.Y, c.Item2.Width, view is DevExpress.XtraGrid.Views.BandedGrid.BandedGridView ? c.Item2.Height : h))).ToList();
        }
        /// <summary>The visible columns' cells of one row, scaled down to the width (filling it where asked): a banded view's
        /// columns side by side in their band's row, the bands one after another; other views' columns in one line.</summary>
        static List<Tuple<GridColumn, RectangleF>> CellLayout(ColumnView view, float width, bool fill = false)
        {
            const float rowHeight = 20;
            var cells = new List<Tuple<GridColumn, RectangleF>>();
            float x = 0;
            if (view is DevExpress.XtraGrid.Views.BandedGrid.BandedGridView banded)
            {
                foreach (var band in Leaves(banded.Bands))
                {
                    // every line spans the band, which is as wide as its widest line: a line's columns share that width as their widths do
                    var rows = band.Columns.Where(c => c.Visible).GroupBy(c => c.RowIndex).ToList();
                    float bandWidth = rows.Count == 0 ? 0 : rows.Max(row => row.Sum(c => c.Width));
                    foreach (var row in rows)
                    {
                        float cx = x, stretch = bandWidth / Math.Max(1, row.Sum(c => c.Width));
                        foreach (var c in row.OrderBy(c => c.ColVIndex)) { cells.Add(Tuple.Create((GridColumn)c, new RectangleF(cx, row.Key * rowHeight, c.Width * stretch, rowHeight))); cx += c.Width * stretch; }
                    }
                    x += bandWidth;
                }
            }
            else
                foreach (var c in view.VisibleColumns) { cells.Add(Tuple.Create(c, new RectangleF(x, 0, c.Width, rowHeight))); x += c.Width; }
            float scale = x > width || fill && x > 0 ? width / x : 1;
            return cells.Select(c => Tuple.Create(c.Item1, new RectangleF(c.Item2.X * scale, c.Item2.Y, c.Item2.Width * scale, c.Item2.Height))).ToList();
        }
        static IEnumerable<DevExpress.XtraGrid.Views.BandedGrid.GridBand> Leaves(IEnumerable<DevExpress.XtraGrid.Views.BandedGrid.GridBand> bands)
        {
            return bands.Where(b => b.Visible).SelectMany(b => b.HasChildren ? Leaves(b.Children) : new[] { b });
        }
        bool DevExpress.XtraPrinting.IPrintable.HasPropertyEditor() { return false; }
        UserControl DevExpress.XtraPrinting.IPrintable.PropertyEditorControl { get { return null; } }
        void DevExpress.XtraPrinting.IPrintable.RejectChanges() { }
        void DevExpress.XtraPrinting.IPrintable.ShowHelp() { }
        bool DevExpress.XtraPrinting.IPrintable.SupportsHelp() { return false; }
        void DevExpress.XtraPrinting.IPrintable.AcceptChanges() { }
        protected override void OnBindingContextChanged(EventArgs e) { base.OnBindingContextChanged(e); }
        /// <summary>The full type name, as the report pages match editors by it.</summary> public override string ToString() { return GetType().FullName; }
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    public class BaseInfoRegistrator
    {
        public virtual string ViewName { get { return "BaseView"; } }
        public virtual BaseView CreateView(GridControl grid) { return null; }
        public virtual DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo(BaseView view) { return new DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo(view); }
        public virtual DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateHandler(BaseView view) { return new DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler(view); }
        public virtual DevExpress.XtraGrid.Views.Base.BaseViewPainter CreatePainter(BaseView view) { return new DevExpress.XtraGrid.Views.Base.BaseViewPainter(view); }
    }

    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName { get { return "GridView"; } }
        public override BaseView CreateView(GridControl grid) { return new GridView(grid); }
        public override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo(BaseView view) { return new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo(view as GridView); }
        public override DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateHandler(BaseView view) { return new DevExpress.XtraGrid.Views.Grid.Handler.GridHandler(view as GridView); }
    }

    public class BandedGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName { get { return "BandedGridView"; } }
        public override BaseView CreateView(GridControl grid) { return new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView(grid); }
    }

    public class AdvBandedGridInfoRegistrator : BandedGridInfoRegistrator
    {
        public override string ViewName { get { return "AdvBandedGridView"; } }
        public override BaseView CreateView(GridControl grid) { return new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView(grid); }
    }

    public class InfoCollection : List<BaseInfoRegistrator>
    {
        public BaseInfoRegistrator this[string viewName] { get { return Find(r => r.ViewName == viewName); } }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }
    public enum FilterPopupMode { Default, List, CheckedList, Date, DateSmart, DateAlt, Excel }
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; }
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public DefaultBoolean Printable { get; set; }
        public bool TabStop { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public DefaultBoolean FilterBySortField { get; set; }
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
        public FilterPopupMode FilterPopupMode { get; set; }
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public DefaultBoolean AllowFilterModeChanging { get; set; }
        public bool ShowEmptyDateFilter { get; set; }
        public DefaultBoolean ShowBlanksFilterItems { get; set; }
        public DefaultBoolean AllowInHeaderSearch { get; set; }
    }

    public class GridColumnSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(DevExpress.Data.SummaryItemType type) { SummaryType = type; }
        public GridColumnSummaryItem(DevExpress.Data.SummaryItemType type, string fieldName, string format) { SummaryType = type; FieldName = fieldName; DisplayFormat = format; }
        public DevExpress.Data.SummaryItemType SummaryType { get; set; } = DevExpress.Data.SummaryItemType.None;
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
        public object SummaryValue { get; internal set; }
    }

    /// <summary>A column of a view: field, caption, visibility, order, editor and formats.</summary>
    public class GridColumn : Component
    {
        string fieldName = "", caption;
        int visibleIndex = -1, width = 75;
        bool visible;
        DevExpress.Data.ColumnSortOrder sortOrder;

        public GridColumn() { }
        public string Name { get; set; }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
        public string FieldNameSortGroup { get; set; }
        public string Caption { get { return caption ?? SplitName(fieldName); } set { caption = value; Changed(); } }
        public string CustomizationCaption { get; set; }
        public string GetCaption() { return Caption; }
        public string GetTextCaption() { return Caption; }
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (value && visibleIndex < 0 && View != null) visibleIndex = View.Columns.Count(c => c.Visible && c != this);
                if (!value) visibleIndex = -1;
                Changed();
            }
        }
        /// <summary>The column's place among the visible columns: setting it moves the column there, the others aside.</summary>
        public int VisibleIndex
        {
            get { return visible ? visibleIndex : -1; }
            set
            {
                visibleIndex = value; visible = value >= 0;
                if (visible && View != null)
                {
                    var shown = View.VisibleColumns.Where(c => c != this).ToList();
                    shown.Insert(Math.Min(value, shown.Count), this);
                    for (int i = 0; i < shown.Count; i++) shown[i].visibleIndex = i;
                }
                Changed();
            }
        }
        /// <summary>A column added to a view visible but with no place comes last.</summary>
        internal void Place() { if (visible && visibleIndex < 0 && View != null) visibleIndex = View.Columns.Count(c => c.Visible && c != this); }
        public int Width { get { return width; } set { width = value; Changed(); } }
        /// <summary>
        /// Always the Width set on the column in this stub, unlike DevExpress, which gives the
        /// width the column actually takes on screen, for example after the view's automatic column
        /// widths are applied.
        /// </summary>
        public int VisibleWidth { get { return width; } }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        RepositoryItem columnEdit;
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(); } }
        public RepositoryItem RealColumnEdit { get { return columnEdit ?? DefaultEdit; } }
        RepositoryItem defaultEdit;
        RepositoryItem DefaultEdit
        {
            get
            {
                if (defaultEdit == null) defaultEdit = ColumnType == typeof(bool) ? (RepositoryItem)new RepositoryItemCheckEdit() : new RepositoryItemTextEdit();
                return defaultEdit;
            }
        }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public DevExpress.XtraEditors.Repository.FormatInfo DisplayFormat { get; } = new DevExpress.XtraEditors.Repository.FormatInfo();
        public DevExpress.XtraEditors.Repository.FormatInfo GroupFormat { get; } = new DevExpress.XtraEditors.Repository.FormatInfo();
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; if (SortIndex < 0 && value != DevExpress.Data.ColumnSortOrder.None) SortIndex = 0; View?.ApplySort(); } }
        public int SortIndex { get; set; } = -1;
        public ColumnSortMode SortMode { get; set; }
        public int GroupIndex { get; set; } = -1;
        public DevExpress.XtraGrid.ColumnGroupInterval GroupInterval { get; set; }
        public FixedStyle Fixed { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public GridColumnImageOptions ImageOptions { get; } = new GridColumnImageOptions();
        public HorzAlignment ImageAlignment { get; set; }
        public GridColumnSummaryItem SummaryItem { get; } = new GridColumnSummaryItem();
        public List<GridColumnSummaryItem> Summary { get; } = new List<GridColumnSummaryItem>();
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        public DevExpress.XtraGrid.Columns.ColumnFilterInfo FilterInfo { get; set; } = new ColumnFilterInfo();
        public bool AllowSummaryMenu { get; set; } = true;
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }
        public int ColumnHandle { get { return AbsoluteIndex; } }
        public ColumnView View { get; internal set; }
        public bool IsUnbound { get { return UnboundType != DevExpress.Data.UnboundColumnType.Bound; } }
        public Type ColumnType
        {
            get
            {
                var p = View?.FindProperty(fieldName);
                if (p != null) return p.PropertyType;
                switch (UnboundType)
                {
                    case DevExpress.Data.UnboundColumnType.Boolean: return typeof(bool);
                    case DevExpress.Data.UnboundColumnType.DateTime: return typeof(DateTime);
                    case DevExpress.Data.UnboundColumnType.Decimal: return typeof(decimal);
                    case DevExpress.Data.UnboundColumnType.Integer: return typeof(int);
                    case DevExpress.Data.UnboundColumnType.String: return typeof(string);
                    default: return typeof(object);
                }
            }
        }
        public void BestFit() { View?.BestFitColumn(this); }
        public void Resize(int width) { Width = width; }
        public void ClearFilter() { FilterInfo = new ColumnFilterInfo(); View?.ApplyFilter(); }
        void Changed() { View?.OnColumnsChanged(); }

        internal static string SplitName(string name)
        {
            if (string.IsNullOrEmpty(name)) return "";
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1])) sb.Append(' ');
                sb.Append(name[i]);
            }
            return sb.ToString();
        }
        public override string ToString() { return Caption; }
    }

    public class GridColumnImageOptions : ImageOptions { public StringAlignment Alignment { get; set; } }

    public class ColumnFilterInfo
    {
        public ColumnFilterInfo() { }
        public ColumnFilterInfo(string filterString) { FilterString = filterString; }
        public ColumnFilterInfo(object value) { Value = value; }
        public string FilterString { get; set; } = "";
        public object Value { get; set; }
        public static ColumnFilterInfo Empty { get { return new ColumnFilterInfo(); } }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public GridColumn ColumnByFieldName(string fieldName) { foreach (var c in this) if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c; return null; }
        public GridColumn ColumnByName(string name) { foreach (var c in this) if (c.Name == name) return c; return null; }
        public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName }; Add(c); return c; }
        public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(GridColumn[] columns) { view?.BeginUpdate(); foreach (var c in columns) Add(c); view?.EndUpdate(); }
        public bool Contains(string fieldName) { return ColumnByFieldName(fieldName) != null; }
        protected override void InsertItem(int index, GridColumn item) { item.View = view; base.InsertItem(index, item); item.Place(); view?.OnColumnsChanged(); }
        protected override void RemoveItem(int index) { this[index].View = null; base.RemoveItem(index); view?.OnColumnsChanged(); }
        protected override void ClearItems() { foreach (var c in this) c.View = null; base.ClearItems(); view?.OnColumnsChanged(); }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        readonly ColumnView view;
        public GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        public void AddRange(GridColumnSortInfo[] items) { foreach (var i in items) Add(i); }
        public void ClearAndAddRange(GridColumnSortInfo[] items) { ClearItems(); AddRange(items); }
        /// <summary>
        /// The group count is ignored in this stub, unlike DevExpress, which treats that many
        /// leading entries as grouping columns and the rest as sorting.
        /// </summary>
        public void ClearAndAddRange(GridColumnSortInfo[] items, int groupCount) { ClearAndAddRange(items); }
        public int GroupCount { get; set; }
        protected override void InsertItem(int index, GridColumnSortInfo item) { base.InsertItem(index, item); view?.ApplySort(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); view?.ApplySort(); }
        protected override void ClearItems() { base.ClearItems(); view?.ApplySort(); }
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }
}
