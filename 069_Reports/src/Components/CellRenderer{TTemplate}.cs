/*
 * Draws one grid column by laying out the child controls of a WinForms template and painting them
 * for each row through a Painter built from that layout. The view's CalcRowHeight event builds a
 * painter for the row, stores it in a cache keyed by view and row handle, and returns its total
 * height. CustomDrawCell then paints from that cache, and DataSourceChanged discards the cache.
 * Printing goes to the base Print, and the grid's default row output is cancelled. A double-click
 * records the grid and focused row, and the data-provider SetText later uses them to remeasure an
 * edited cell and lay out the grid again.
 */
using DevExpress.Utils.Extensions;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Reports.Components {

    public abstract class CellRenderer<TTemplate> : CellRenderer, CellRenderer.ICellDataProvider
        where TTemplate : Control, new() {
        /// <summary>
        /// Lets an editor reach back to the renderer it is attached to; the Editor setter maintains
        /// this link.
        /// </summary>
        public interface ICellEditor {
            CellRenderer<TTemplate> CellRenderer { get; set; }
        }

        /// <summary>
        /// One painter cache per view, keyed by the view's hash code so master and detail views
        /// keep separate row-handle spaces. The whole cache is replaced when the data source
        /// changes.
        /// </summary>
        private Dictionary<int, Painter.Cache> cachedPainters = new Dictionary<int, Painter.Cache>();


        /// <summary>
        /// When set, this decides the template for each row and takes precedence over Template.
        /// </summary>
        public Func<object, TTemplate> TemplateSelector;

        private ICellEditor editor;

        /// <summary>
        /// Row and grid captured on double-click; SetText needs both, and rowHandle must have a
        /// value by then.
        /// </summary>
        private int? rowHandle;

        private GridView grid;

        protected abstract string GetText(object rowData, Control cellTemplate);

        public TTemplate Template { get; set; }

        public ICellEditor Editor
        {
            get { return editor; }
            // Detaches the previous editor before attaching the new one, so at most one editor
            // points back at this renderer through this property.
            set
            {
                if (editor != null)
                    editor.CellRenderer = null;
                editor = value;
                if (editor != null)
                    editor.CellRenderer = this;
            }
        }

        /// <summary>
        /// Layout of each template instance, measured once and keyed by the control object;
        /// PerformLayout, CreatePainter and SetText read it.
        /// </summary>
        readonly Dictionary<Control, LayoutInfo> layouts = new Dictionary<Control, LayoutInfo>();

        public readonly CellAppearance Appearance = new CellAppearance();

        /// <summary>
        /// Resizes and positions the template's child controls to match the measured cells of the
        /// cached painter for the row. Returns the grid cell's width with the height of the stacked
        /// rows, or the template's own size when there is no painter.
        /// </summary>
        public SizeF PerformLayout(GridView view, TTemplate viewTemplate, int rowHandle)
        {
            var painter = GetCachedPainter(view, rowHandle);

            if (painter == null)
                return viewTemplate.Size;

            var cellInfo = (((GridViewInfo)view.GetViewInfo()).GetGridCellInfo(
                rowHandle,
                view.Columns.FirstOrDefault(col => col.Name == ColumnName)));

            // A template that CreateTemplate has not seen yet, such as an editor's own new one,
            // has its layout registered here.
            if (!layouts.ContainsKey(viewTemplate))
                layouts[viewTemplate] = LayoutInfo.Create(viewTemplate);
            var layoutInfo = layouts[viewTemplate];
            var cells = new Dictionary<string, Painter.Cell>();
            // Calc max row heights
            var rowHeights = new Dictionary<int, float>();
            // Each layout row takes the height of its tallest cell. A zero-height cell in a row
            // not yet seen falls back to its template control's height. Example: row 1 cells of 15
            // and 18 give 18.
            painter.GetCells().ForEach(cell => {
                cells[cell.Name] = cell;

                var template = layoutInfo.GetItem(cell.Name);

                if (!rowHeights.ContainsKey(cell.RowIndex))
                    rowHeights[cell.RowIndex] = cell.Bounds.Height > 0 ? cell.Bounds.Height : template.Bounds.Height;

                rowHeights[cell.RowIndex] = Math.Max(rowHeights[cell.RowIndex], cell.Bounds.Height);
                return;
            });
            var controlLayoutSort = from Control control in viewTemplate.Controls
                                    orderby layoutInfo.GetItem(control.Name).Bounds.Y ascending
                                    select control;

            float height = 0f;
            int currentRowIndex = 0;
            float lastRowHeight = 0f;
            // Controls are visited top to bottom. When a cell belongs to a later row, that row
            // starts one pixel below the lowest edge placed so far. Example: row 0 of height 20
            // ends at 20, so row 1 starts at 21, and with height 18 the total is 39. Controls
            // without a painter cell keep their place.
            foreach (var template in controlLayoutSort)
            {
                if (cells.ContainsKey(template.Name))
                {
                    var cellDz = cells[template.Name];
                    if (currentRowIndex < cellDz.RowIndex)
                    {
                        lastRowHeight = height + 1;
                        currentRowIndex = cellDz.RowIndex;
                    }
                    Rectangle bounds = Rectangle.Round(cellDz.Bounds);
                    template.Location = new Point(bounds.X, Convert.ToInt32(Math.Ceiling(lastRowHeight)));
                    template.Height = Convert.ToInt32(Math.Ceiling(rowHeights[cellDz.RowIndex]));
                    template.Width = bounds.Width;
                    height = Math.Max(height, template.Location.Y + template.Height);
                }
            }

            return new SizeF(cellInfo.Bounds.Width, height);
        }

        /// <summary>
        /// Printed rows take the grid's print background rather than its screen colour.
        /// </summary>
        protected override void BeforePrintRow(GridView view, CancelPrintRowEventArgs e)
        {
            Appearance.Background = view.AppearancePrint.Row.BackColor;
            base.BeforePrintRow(view, e);
        }

        /// <summary>
        /// Builds a fresh painter for the row and caches it, replacing any older one, so the later
        /// draw uses the same measurement that set the height. Returns 0 when no template applies.
        /// </summary>
        protected virtual int CalcRowHeight(GridView view, RowHeightEventArgs e)
        {
            var painter = CreatePainter(view.GetRow(e.RowHandle));
            if (painter == null) return 0;

            AddPainterToCache(view, e.RowHandle, painter);

            return Convert.ToInt32(Math.Ceiling(painter.GetAllRowsHeight()));
        }

        /// <summary>
        /// Tries the selector first, then the Template property, then a new instance, and measures
        /// the layout the first time that instance is seen. A null from the selector is passed back
        /// as is.
        /// </summary>
        protected virtual TTemplate CreateTemplate(object rowData)
        {
            var template = TemplateSelector != null
                               ? TemplateSelector(rowData)
                               : Template ?? new TTemplate();

            if (template != null && !layouts.ContainsKey(template))
            {
                layouts[template] = LayoutInfo.Create(template);
            }
            return template;
        }

        protected virtual void SetText(object rowData, Control cellTemplate)
        {

        }


        /// <summary>
        /// Copies the shared appearance and overlays the control's font and colour. A name
        /// containing "_nowordwrap" in any letter case turns off wrapping, e.g.
        /// "lblTotal_NoWordWrap".
        /// </summary>
        protected virtual CellAppearance GetCellAppearance(Control cellTemplate)
        {
            var clone = CellAppearance.From(Appearance);
            clone.Font = cellTemplate.Font;
            clone.Foreground = cellTemplate.ForeColor;
            if (cellTemplate.Name.ToLower().Contains("_nowordwrap"))
            {
                clone.WordWrap = false;
            }
            return clone;
        }

        protected override void SubscribeEvents(GridView view)
        {
            view.CustomDrawCell += GridView_CustomDrawCell;
            view.CalcRowHeight += GridView_CalcRowHeight;
            view.DataSourceChanged += GridView_DataSourceChanged;
            view.BeforePrintRow += GridView_BeforePrintRow;
            view.DoubleClick += GridView_DoubleClick;
        }

        protected override void UnsubscribeEvents(GridView view)
        {
            view.CustomDrawCell -= GridView_CustomDrawCell;
            view.CalcRowHeight -= GridView_CalcRowHeight;
            view.DataSourceChanged -= GridView_DataSourceChanged;
            view.BeforePrintRow -= GridView_BeforePrintRow;
            view.DoubleClick -= GridView_DoubleClick;
        }

        /// <summary>
        /// Accepts data rows only; group rows are left to the grid or to a subclass.
        /// </summary>
        protected virtual bool ShouldDrawRow(int rowHandle)
        {
            return !GridView.IsGroupRow(rowHandle);
        }

        protected override Painter CreatePainter(object rowData, float? availableWidth = null, BrickGraphics brickGraphics = null)
        {
            var template = CreateTemplate(rowData);
            if (template == null) return null;

            var view = GridView;
            var layoutInfo = layouts[template];

            // WidthRatio scales the template's measured width to the target width, which is the
            // grid control's width unless availableWidth is given.
            var painter = new Painter(Graphics.FromHwnd(view.GridControl.Handle), Appearance)
            {
                WidthRatio = CalculateTotalWidthRatio(layoutInfo.Width, availableWidth ?? view.GridControl.Width)
            };

            var controlLayoutSort = from Control control in template.Controls
                                    orderby layoutInfo.GetItem(control.Name).Bounds.Y ascending
                                    select control;

            float currentY = 0f;
            float oldY = 0f;
            var rowIndex = 0;
            var isFirstRow = true;

            // A new row starts only when a control's top lies below the lowest bottom seen so far,
            // so vertically overlapping controls share a row. isFirstRow stops the first control
            // from opening a row when its top is above zero. Example: A at Y 0 with height 20, B
            // at Y 5 with height 10 and C at Y 25 give rows {A, B} and {C}. Each later row's cells
            // are offset by the summed heights of earlier rows.
            foreach (var control in controlLayoutSort)
            {
                var layoutItem = layoutInfo.GetItem(control.Name);

                if (oldY < layoutItem.Bounds.Y
                    && !isFirstRow)
                {
                    currentY += painter.GetRowHeight(rowIndex);
                    rowIndex++;
                }

                var c = painter.AddCell(layoutItem.Name, rowIndex);
                c.Appearance = GetCellAppearance(control);
                c.Text = GetText(rowData, control);
                // With print brick graphics the cell is measured against the print output instead
                // of the screen graphics.
                if (brickGraphics != null)
                {
                    c.CalculateBounds(layoutItem.Bounds, brickGraphics);
                }
                else
                {
                    c.CalculateBounds(layoutItem.Bounds);
                }
                c.Bounds.Offset(0, currentY);
                oldY = Math.Max(oldY, layoutItem.Bounds.Y + layoutItem.Bounds.Height);
                isFirstRow = false;
            }
            return painter;
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            Template = null;
        }

        private void AddPainterToCache(GridView view, int rowHandle, Painter painter)
        {
            int cacheKey = view.GetHashCode();
            if (!cachedPainters.ContainsKey(cacheKey))
                cachedPainters[cacheKey] = new Painter.Cache();
            cachedPainters[cacheKey].Set(rowHandle, painter);
        }

        /// <summary>
        /// If the view already has a cache, its answer for the row is returned without building a
        /// painter. Only a view with no cache yet gets a painter built and stored here.
        /// </summary>
        protected Painter GetCachedPainter(GridView view, int rowHandle)
        {

            int cacheKey = view.GetHashCode();

            if(cachedPainters.ContainsKey(cacheKey))
            {
                return cachedPainters[cacheKey].Get(rowHandle);
            }

            var currentPainter = CreatePainter(view.GetRow(rowHandle));

            if(currentPainter == null)
            {
                return null;
            }

            AddPainterToCache(view, rowHandle, currentPainter);

            if (cachedPainters.ContainsKey(cacheKey))
            {
                return cachedPainters[cacheKey].Get(rowHandle);
            }

            return null;
        }

        /// <summary>
        /// With AutoSize the ratio is available width over template width, e.g. 800 over 400 gives
        /// 2. A null width, or AutoSize off, gives 1.
        /// </summary>
        private double CalculateTotalWidthRatio(int templateWidth, float? availableWidth)
        {
            return Appearance.AutoSize ? (availableWidth / templateWidth) ?? 1f : 1f;
        }

        private void GridView_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
            if (!ShouldDrawRow(e.RowHandle))
                return;

            var view = sender as GridView;

            if (view == null)
                return;

            e.RowHeight = CalcRowHeight(view, e);
        }

        /// <summary>
        /// Draws only this renderer's column on rows that ShouldDrawRow accepts. The cell is marked
        /// handled even when there is no painter, so the grid's default drawing never shows
        /// through.
        /// </summary>
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (!ShouldDrawRow(e.RowHandle) || e.Column.Name != ColumnName)
                return;

            var view = sender as GridView;

            if (view == null)
                return;

            var bounds = e.Graphics.ClipBounds;

            // In a detail level, drawing starts at the parent's client X when that is nonzero, and
            // the first row gets a thin top border line.
            if (!string.IsNullOrEmpty(RelationName))
            {
                var parentViewInfo = view.ParentView?.GetViewInfo() as GridViewInfo;

                if (parentViewInfo != null)
                    if (parentViewInfo.ClientBounds.X != 0)
                        bounds.X = parentViewInfo.ClientBounds.X;

                // internal levels have a border on the top in WinForms
                if (e.RowHandle == 0)
                    e.Graphics.DrawLine(
                        new Pen(Appearance.Border, 0.225f),
                        bounds.X, bounds.Y,
                        bounds.Width, bounds.Y);
            }

            var painter = GetCachedPainter(view, e.RowHandle);

            if(painter != null)
            {
                painter.Paint(bounds, e.Graphics, GetType(), null);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Row handles now point at different data, so every cached painter is dropped.
        /// </summary>
        private void GridView_DataSourceChanged(object sender, EventArgs e)
        {
            cachedPainters = new Dictionary<int, Painter.Cache>();
        }

        private void GridView_BeforePrintRow(object sender, CancelPrintRowEventArgs e)
        {
            if (!ShouldDrawRow(e.RowHandle))
                return;

            Print(sender as GridView, e);
            // Cancelling stops the grid from adding its own output for a row that Print has
            // already handled.
            e.Cancel = true;
        }



        private void GridView_DoubleClick(object sender, EventArgs e)
        {
            // Remembers where the edit started for the later SetText call.
            grid = sender as GridView;
            rowHandle = grid.FocusedRowHandle;
        }

        #region ICellDataProvider Members
        string ICellDataProvider.GetText(object rowData, Control cellTemplate)
        {
            return GetText(rowData, cellTemplate);
        }

        /// <summary>
        /// Expects a double-click to have happened first, since rowHandle must have a value. The
        /// changed cell is measured again against the row's template layout, and then the grid is asked to
        /// lay out again so the new height is applied.
        /// </summary>
        void ICellDataProvider.SetText(object rowData, Control cellTemplate)
        {
            SetText(rowData, cellTemplate);

            var modifiedCell = GetCachedPainter(grid, rowHandle.Value)?.ChangeCellValue(cellTemplate.Name, cellTemplate.Text);

            if (modifiedCell != null)
            {
                // The row's template is fetched again to measure the edited cell against its
                // layout item.
                var template = layouts[CreateTemplate(grid.GetRow(rowHandle.Value))].GetItem(cellTemplate.Name);
                modifiedCell.CalculateBounds(template.Bounds);
            }
            GridView.LayoutChanged();
        }
 
        #endregion
    }
}
