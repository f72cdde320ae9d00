// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid.Views.BandedGrid and the smaller grid namespaces):
// banded views show their band columns as plain grid columns. Written from the program's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>
    /// Bands link themselves to their view and parent band when they are inserted into a
    /// collection, and a band's columns are copied into the view's flat Columns list, so a banded
    /// view reads and shows them as plain grid columns. The copy happens only at insertion. A band
    /// added under a parent that has no view gets no view. Adding that parent to a view later
    /// copies only the parent's own columns, not those of its child bands.
    /// </summary>
    public class OptionsBand
    {
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowPress { get; set; } = true;
        public bool AllowHotTrack { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowChangeBandParent { get; set; }
    }

    /// <summary>A band: a caption over a group of columns.</summary>
    public class GridBand
    {
        public GridBand() { Columns = new BandedGridColumnCollection(this); Children = new GridBandCollection(null, this); }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public int RowCount { get; set; } = 1;
        public bool AutoFillDown { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public DevExpress.XtraGrid.Columns.FixedStyle Fixed { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public BandedGridColumnCollection Columns { get; }
        public GridBandCollection Children { get; }
        public GridBand ParentBand { get; internal set; }
        public BandedGridView View { get; internal set; }
        public bool HasChildren { get { return Children.Count > 0; } }
        public int Index { get { return (ParentBand?.Children ?? View?.Bands)?.IndexOf(this) ?? -1; } }
        public GridBandImageOptions ImageOptions { get; } = new GridBandImageOptions();
        public override string ToString() { return Caption; }
    }
    public class GridBandImageOptions : ImageOptions { }

    public class GridBandCollection : Collection<GridBand>
    {
        readonly BandedGridView view; readonly GridBand parent;
        public GridBandCollection(BandedGridView view, GridBand parent) { this.view = view; this.parent = parent; }
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public GridBand AddBand(string caption) { var b = new GridBand { Caption = caption }; Add(b); return b; }
        public GridBand this[string name] { get { foreach (var b in this) if (b.Name == name) return b; return null; } }
        public int VisibleBandCount { get { return this.Count(b => b.Visible); } }
        public GridBand FirstVisibleBand { get { return this.FirstOrDefault(b => b.Visible); } }
        protected override void InsertItem(int index, GridBand item)
        {
            item.ParentBand = parent; item.View = view ?? parent?.View;
            base.InsertItem(index, item);
            var v = view ?? parent?.View;
            if (v != null) foreach (var c in item.Columns) if (!v.Columns.Contains(c)) v.Columns.Add(c);
        }
    }

    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; internal set; }
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
        public int ColVIndex { get; set; }
        public bool AutoFillDown { get; set; }
        public int RowCount { get; set; } = 1;
    }

    public class BandedGridColumnCollection : Collection<BandedGridColumn>
    {
        readonly GridBand band;
        public BandedGridColumnCollection(GridBand band) { this.band = band; }
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
        protected override void InsertItem(int index, BandedGridColumn item)
        {
            item.OwnerBand = band;
            base.InsertItem(index, item);
            var view = band.View;
            if (view != null && !view.Columns.Contains(item)) view.Columns.Add(item);
        }
    }

    public class BandedGridOptionsView : GridOptionsView
    {
        public bool ShowBands { get; set; } = true;
    }

    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this, null); }
        public BandedGridView(GridControl grid) : this() { GridControl = grid; }
        protected override string ViewName { get { return "BandedGridView"; } }
        protected override GridColumn CreateColumn() { return new BandedGridColumn(); }
        public GridBandCollection Bands { get; }
        public new BandedGridOptionsView OptionsView { get; } = new BandedGridOptionsView();
        public int BandPanelRowHeight { get; set; } = -1;
        public int MinBandPanelRowCount { get; set; } = 1;
        public void SetColumnPosition(BandedGridColumn column, int rowIndex, int colIndex) { column.RowIndex = rowIndex; column.ColVIndex = colIndex; }
        /// <summary>
        /// This stub never raises CustomDrawBandHeader, while DevExpress raises it for each band
        /// header it draws.
        /// </summary>
        public event EventHandler<BandCustomDrawEventArgs> CustomDrawBandHeader;
    }
    public class BandCustomDrawEventArgs : DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs
    {
        public BandCustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, GridBand band) : base(cache, bounds, appearance) { Band = band; }
        public GridBand Band { get; }
    }

    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl grid) : base(grid) { }
        protected override string ViewName { get { return "AdvBandedGridView"; } }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public class BandedGridViewInfo : DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo
    {
        public BandedGridViewInfo(BandedGridView view) : base(view) { }
    }
    public class AdvBandedGridViewInfo : BandedGridViewInfo
    {
        public AdvBandedGridViewInfo(AdvBandedGridView view) : base(view) { }
    }
    public class BandedGridHitInfo : DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo { }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.Handler
{
    public class AdvBandedGridHandler : DevExpress.XtraGrid.Views.Grid.Handler.GridHandler
    {
        public AdvBandedGridHandler(AdvBandedGridView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.Drawing
{
    public class BandedGridPainter : DevExpress.XtraGrid.Views.Base.BaseViewPainter
    {
        public BandedGridPainter(BandedGridView view) : base(view) { }
    }
    public class AdvBandedGridPainter : BandedGridPainter
    {
        public AdvBandedGridPainter(AdvBandedGridView view) : base(view) { }
        /// <summary>The row preview text in the preview bounds.</summary>
        protected virtual void DrawRowPreview(DevExpress.XtraGrid.Views.Grid.Drawing.GridViewDrawArgs e, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridDataRowInfo ri)
        {
            var view = e.ViewInfo?.View;
            var text = view == null || string.IsNullOrEmpty(view.PreviewFieldName) ? "" : Convert.ToString(view.GetRowCellValue(ri.RowHandle, view.PreviewFieldName));
            ri.AppearancePreview.DrawString(e.Cache, text, ri.PreviewBounds);
        }
        protected void DrawCellEdit(DevExpress.XtraGrid.Views.Grid.Drawing.GridViewDrawArgs e, object editViewInfo, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell, AppearanceObject appearance, bool isSelected)
        {
            appearance?.DrawString(e.Cache, cell?.Editor?.GetDisplayText(editViewInfo is DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo vi ? vi.EditValue : cell.CellValue) ?? "", cell?.Bounds ?? Rectangle.Empty);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>
    /// LayoutView derives from GridView in this stub, while in DevExpress it derives from
    /// ColumnView.
    /// </summary>
    public class LayoutView : DevExpress.XtraGrid.Views.Grid.GridView
    {
        public LayoutView() { }
        public LayoutView(GridControl grid) : base(grid) { }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewColumnMenu : DevExpress.XtraGrid.Views.Grid.GridViewMenu
    {
        public GridViewColumnMenu(DevExpress.XtraGrid.Views.Grid.GridView view) : base(view) { }
        public GridColumn Column { get; set; }
    }
    public class GridViewGroupPanelMenu : DevExpress.XtraGrid.Views.Grid.GridViewMenu
    {
        public GridViewGroupPanelMenu(DevExpress.XtraGrid.Views.Grid.GridView view) : base(view) { }
    }
}

namespace DevExpress.XtraGrid.Design { public static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Procedures { public static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Printing { public static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Repository { public static class NamespaceHolder { } }

namespace DevExpress.XtraGrid.Extensions
{
    public class ColumnViewDragDropSource
    {
        public ColumnViewDragDropSource(DevExpress.XtraGrid.Views.Base.ColumnView view) { View = view; }
        public DevExpress.XtraGrid.Views.Base.ColumnView View { get; }
    }
}
