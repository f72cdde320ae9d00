/*
 * Fills a nested DevExpress master-detail grid with one top-level row per child of the tree node
 * selected in the browser, and handles its drawing, display text, filtering, context menu, editing
 * and printing. RefreshGridView rebuilds the shared ofs list through TableViewControlHelper,
 * expands the first master row and refits the grid; gridView1 is the top level, gridView2,
 * gridView3 and gridView4 are its detail levels, and gridView5 and gridView6 sit under gridView4
 * rows. The grid is kept as tall as its whole content inside xtraScrollableControl2, which does
 * the scrolling, so expand, collapse, resize and filter changes call ResetScrollableControl. A row
 * click or double-click stores the clicked object, row, view and handle in shared fields that the
 * edit, graph and print handlers read later. The isCalculating and
 * disabledAutoScrollingOnGridFocusChanged flags silence the expand handlers and the auto-scrolling
 * during bulk expansion and rebuilds.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using InterLayer;
using InterLayer.BaseClasses;
using InterLayer.Common.Statuses;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Result;
using Ion.PvDb.Core.Models;
using Ion.Tools.Results;
using Manager.AppUtility;
using Manager.Controls.Browser.PV;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Graphs;
using Manager.Database.InterlayerTools;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.Helpers;
using Manager.Properties;
using Manager.ReportWizard;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer;
using CommonControls.Medical;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Application = System.Windows.Forms.Application;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// The TableViewControl is the View of the FunctionView.
    /// </summary>
    public partial class TableViewControl : BaseBrowser, ITableViewControl
    {
        #region Fields

        /// <summary>
        /// Set by SetMasterAllRowsExpanded while it walks the grid, so GridView_MasterRowExpanded
        /// and GridView_MasterRowCollapsed skip formula calculation and refitting for every single
        /// row.
        /// </summary>
        private bool isCalculating = false;
        /// <summary>
        /// Data source of GridControl1 and the one list instance the control keeps:
        /// RefreshGridControl clears and refills it, ShowPrintPreview reads it, and closing the
        /// control clears it.
        /// </summary>
        private BindingList<IBaseObject> ofs = new BindingList<IBaseObject>();
        /// <summary>
        /// Holds the clicked view's SourceRowHandle, the handle of the master row in the parent
        /// view that owns a detail view; GridView_DoubleClick reads the parent row through it.
        /// </summary>
        private int gridView1RowClickedHandle;
        /// <summary>
        /// The row object focused in the view that was last clicked; btnEditMeasurement_ItemClick
        /// picks its branch by this object's type and the graph dialog receives it.
        /// </summary>
        private object focuseddetailedRow;
        /// <summary>
        /// The view that was last clicked or double-clicked; the edit handler refreshes and
        /// regroups it after an edit.
        /// </summary>
        private GridView focusedGrid;
        /// <summary>
        /// Focused row handle of focusedGrid at the last click, used to find the detail view to
        /// refresh after an edit.
        /// </summary>
        private int resultRowClickedHandle { get; set; }
        /// <summary>
        /// The top-level object of the last click: the clicked row itself in gridView1, or the
        /// master row in the parent view when a detail view was clicked.
        /// </summary>
        private IBaseObject selectedIBaseObject;
        /// <summary>
        /// True while RefreshGridView rebuilds the grid, so focus changes raised by the rebuild do
        /// not scroll the outer container.
        /// </summary>
        private bool disabledAutoScrollingOnGridFocusChanged;
        /// <summary>
        /// UTC time of the last handled row click, used to ignore a second click that arrives
        /// within 250 ms.
        /// </summary>
        private DateTime? gridRowClickTimestamp;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TableViewControl"/> class.
        /// </summary>
        public TableViewControl() : base()
        {
            // Creates all views, columns and event hookups; the data binding below needs
            // GridControl1 to exist.
            InitializeComponent();

            // Binds the still empty list, so later refreshes only refill ofs and rebind the same
            // instance.
            GridControl1.DataSource = ofs;
            gridView1.ExpandAllGroups();
        }

        #endregion Constructors

        #region Public Functions
        public GridControl GetGridControl()
        {
            return GridControl1;
        }



        /// <summary>
        /// Gets the maximum item number for report.
        /// </summary>
        /// <value>The maximum item number for report.</value>
        public int MaximumItemNumberForReport
        {
            // Returns -1 whatever the grid holds.
            get { return -1; }
        }

        #endregion Public Functions

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TableViewControl"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public TableViewControl(ListTreeViewData data) : this()
        {
            // Chains to the parameterless constructor first, so the grid is already bound to ofs
            // when DatasourceTv is set.
            this.DatasourceTv = data;
        }

        #endregion Public constructors

        #region Private Functions
        private void HideEmptyColumns(ColumnView view)
        {
            // Only columns that are visible now are tested; a column already hidden stays hidden
            // even if it has data.
            foreach (GridColumn column in view.Columns)
                if (column.Visible)
                    column.Visible = !IsColumnEmpty(view, column);
        }

        private bool IsColumnEmpty(ColumnView view, GridColumn column)
        {
            // Scans every row up to the view's RowCount and stops at the first non-empty display
            // text; a view with zero rows returns true, so all its visible columns would be
            // hidden.
            for (int i = 0; i < view.RowCount; i++)
                if (view.GetRowCellDisplayText(i, column) != string.Empty)
                    return false;
            return true;
        }

        /// <summary>
        /// Renders the data source.
        /// </summary>
        /// <param name="selectedNode">The selected node.</param>
        protected override void RefreshGridView(TreeListNode selectedNode)
        {
            // The base handler runs first, before the grid is rebuilt from the selected node.
            base.RefreshGridView(selectedNode);
            try
            {
                // Raised before the rebuild and lowered in the finally block, so
                // GridView2_FocusedRowChanged and GridControl1_FocusedViewChanged do not scroll
                // while rows are replaced.
                disabledAutoScrollingOnGridFocusChanged = true;
                using (new WaitCursor())
                {
                    try
                    {
                        if (selectedNode != null)
                        {
                            // Rebuilds ofs, expands the first top-level row (handle 0) through
                            // RecursExpand and then refits the grid, which replaces the height
                            // RecursExpand added with the measured content height.
                            RefreshGridControl(selectedNode);
                            RecursExpand(gridView1, 0);
                            ResetScrollableControl();
                        }
                        else
                        {
                            // With no node selected the grid is unbound and the property list is
                            // emptied instead of showing stale rows.
                            GridControl1.DataSource = null;
                            ResetScrollableControl();
                            PropertyItems.Items.Clear();
                        }
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Errors here are logged and swallowed, so the grid keeps whatever the
                        // rebuild had reached when it failed.
                        MLogger.WriteError("error on null linq ", ex);
                    }
                    catch (Exception ex)
                    {
                        MLogger.WriteError("error on linq ", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the inner exception text is logged, so an exception without an inner one
                // logs an empty message.
                MLogger.WriteError(ex.InnerException?.ToString());
            }
            finally
            {
                disabledAutoScrollingOnGridFocusChanged = false;
            }
        }

        protected override void DatasourceTv_ModifingChanged(object sender, EventArgs e)
        {
            // While the tree data is dirty the grid is frozen with BeginUpdate; the next
            // notification without IsDirty, or from a sender that is not ListTreeViewData, calls
            // EndUpdate, so dirty and clean notifications must come in pairs.
            if ((sender as ListTreeViewData)?.IsDirty == true)
                GridControl1.BeginUpdate();
            else
                GridControl1.EndUpdate();
        }

        /// <summary>
        /// Renders the grid data.
        /// </summary>
        /// <param name="selectedNode">The selected node.</param>
        private void RefreshGridControl(TreeListNode selectedNode)
        {
            // Both the update and the layout are suspended while the list is refilled, so the grid
            // does not redraw per added row; the finally block resumes both even when an exception
            // is thrown.
            GridControl1.BeginUpdate();
            GridControl1.SuspendLayout();
            try
            {
                ofs.Clear();
                // Each child node becomes one top-level row; the type checks compare exact types
                // with GetType, so a subclass of one of the four tree data types is skipped like
                // any unknown type.
                foreach (TreeListNode node in GetChildrenToList(selectedNode, true))
                {
                    ITreeViewData tvd = treeList1.GetDataRecordByNode(node) as ITreeViewData;
                    // Nodes whose data record is not ITreeViewData produce no row.
                    if (tvd == null) continue;
                    else if (tvd.GetType() == typeof(TVDMeasurement))
                    {
                        IBaseObject wdvd = TableViewControlHelper.FillFunctionViewData(node, tvd);
                        ofs.Add(wdvd);
                    }
                    else if (tvd.GetType() == typeof(TVDInspection))
                    {
                        IBaseObject ido = TableViewControlHelper.CreateInspectionObject(node, tvd);
                        ofs.Add(ido);
                    }
                    else if (tvd.GetType() == typeof(TVDAutotest))
                    {
                        // Pairs each direct child node with its data record; the cast to
                        // MyTreeListNode throws for any other node type, and only the data records
                        // are passed on to CreateAutotestObject.
                        var children = node.Nodes.Select(x => new Tuple<MyTreeListNode, ITreeViewData>((MyTreeListNode)x, treeList1.GetDataRecordByNode(x) as ITreeViewData)).ToList();
                        var terbaru = TableViewControlHelper.CreateAutotestObject(node, tvd, children.Select(y => y.Item2).ToList());
                        ofs.Add(terbaru);
                    }
                    else if (tvd.GetType() == typeof(TVDCustomInspection))
                    {
                        IBaseObject ido = TableViewControlHelper.CreateCustomInspectionObject(node, tvd);
                        ofs.Add(ido);
                    }
                }

                // Rebinding the same list makes the grid rebuild its views for the new rows.
                GridControl1.DataSource = ofs;

                // Hides every column bound to the Comment field in every view; in the views set up
                // by InitializeComponent that is gv1Comment in gridView1, so comments are hidden
                // after each refresh.
                foreach (BaseView view in GridControl1.ViewCollection)
                {
                    GridView gv = view as GridView;
                    if (gv != null)
                    {
                        if (gv.Columns.ColumnByFieldName("Comment") != null)
                            gv.Columns.ColumnByFieldName("Comment").Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The wrapped exception leaves only after the finally block has resumed layout and
                // ended the update.
                throw new Exception("Error on refresh grid", ex);
            }
            finally
            {
                GridControl1.ResumeLayout();
                GridControl1.EndUpdate();
            }
        }

        private void ComboBoxValues_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks whether the double click hit a row detail, the row indicator or an empty area.
        /// </summary>
        private bool ClickedOnRowDetail(GridView view, EventArgs e)
        {
            var mouseArgs = e as DXMouseEventArgs;
            GridHitInfo hitInfo = view.CalcHitInfo(mouseArgs.Location);
            // True for the detail area, the row indicator or the empty space below the rows, so
            // GridView_MeasurementDoubleClick ignores double-clicks there.
            return hitInfo.HitTest == GridHitTest.RowDetail
                || hitInfo.HitTest == GridHitTest.RowIndicator
                || hitInfo.HitTest == GridHitTest.EmptyRow;
        }

        private void ResetScrollableControl()
        {
            try
            {
                // The view info is null until the view has been laid out, and then nothing is
                // resized.
                var viewInfo = gridView1.GetViewInfo() as GridViewInfo;
                if (viewInfo == null)
                    return;

                // A 100000-pixel tall rectangle lets the view measure its full content height with
                // all expanded details instead of the visible height.
                int realHeight = viewInfo.CalcRealViewHeight(new Rectangle(GridControl1.Location.X, GridControl1.Location.Y, GridControl1.Width, 100000), true);
                gridView1.GridControl.Width = xtraScrollableControl2.ClientRectangle.Width;

                // The grid never ends shorter than the container: with a 600 px container, the
                // grid at Y 0 and 400 px of content the grid gets 600 px; with 1500 px of content
                // it gets 1500 px and the container scrolls.
                if (realHeight < xtraScrollableControl2.Height)
                    GridControl1.Height = xtraScrollableControl2.Height - GridControl1.Location.Y;
                else
                    GridControl1.Height = realHeight;

                // The final width is the container width minus the grid's left offset.
                GridControl1.Width = xtraScrollableControl2.Width - GridControl1.Location.X;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Reset crollable control", ex);
            }
        }

        #endregion Private Functions

        #region Own contextmenu from GridView

        /// <summary>
        /// Handles the RowClick event of the grid views.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RowClickEventArgs"/> instance containing the event data.</param>
        private void GridView_RowClick(object sender, RowClickEventArgs e)
        {
            GridView view = sender as GridView;
            if (gridRowClickTimestamp != null)
            {
                // A click within 250 ms of the last handled click is dropped; since the timestamp
                // is only updated for handled clicks, clicks at 0, 200 and 300 ms handle the first
                // and third.
                if (DateTime.UtcNow.Subtract(gridRowClickTimestamp.Value).TotalMilliseconds < 250) //perform a single click and only open one, as for rows that don't have edit on double click
                    return;
            }
            gridRowClickTimestamp = DateTime.UtcNow;

            if (view == null)
                return;
            // In a detail view the selected object is the master row in the parent view, reached
            // through SourceRowHandle; in the top-level view it is the clicked row itself.
            if (view.ParentView != null)
            {
                selectedIBaseObject =
                    view.ParentView.GetRow(view.SourceRowHandle) as IBaseObject;
            }
            else
            {
                selectedIBaseObject = view.GetRow(e.RowHandle) as IBaseObject;
            }
            // These fields use the view's focused row handle, not e.RowHandle, and are read later
            // by the edit, graph and print handlers.
            focusedGrid = view;
            resultRowClickedHandle = view.FocusedRowHandle;
            focuseddetailedRow = view.GetRow(resultRowClickedHandle);
            gridView1RowClickedHandle =
                view.SourceRowHandle;
            // On a right click the menu items are shown or hidden for the selected object before
            // the popup opens at the cursor.
            if (e.Button == MouseButtons.Right)
            {
                ShowOrHideContextMenuCommands(selectedIBaseObject);
                functionContextMenu.ShowPopup(Control.MousePosition);
            }
        }

        /// <summary>
        /// Shows the or hide context menu commands.
        /// </summary>
        /// <param name="selected">The selected.</param>
        private void ShowOrHideContextMenuCommands(object selected)
        {
            // The edit predicate is true only for objects whose instrument info is virtual, and
            // never for autotest objects; for a table row the owning BaseObject's instrument is
            // checked.
            btnEdit.ShowIf(() =>
            {
                if (selected is IBaseObject)
                    return !(selected is AutotestlayerObject)
                        ? (selected as IBaseObject).TreeVieeDataInfo.GetInstrumentInfo().IsVirtual()
                        : false;
                if (selected is ITableRowData)
                    return (selected as ITableRowData).BaseObject.TreeVieeDataInfo.GetInstrumentInfo().IsVirtual();
                return false;
            });
            // The graph predicate is true when the object, other than autotest, custom inspection
            // and inspection objects, or the row's BaseObject has at least one GraphTableRowData
            // among its RowDataSets.
            btnShowGraphs.ShowIf(() =>
            {
                if (selected is IBaseObject)
                    return !(selected is AutotestlayerObject) && !(selected is CustomInspectionViewObject) &&
                           !(selected is InspectionViewObject)
                        ? (selected as IBaseObject).RowDataSets.OfType<GraphTableRowData>().Any()
                        : false;
                if (selected is ITableRowData)
                    return (selected as ITableRowData).BaseObject.RowDataSets.OfType<GraphTableRowData>().Any();
                return false;
            });
        }

        #endregion Own contextmenu from GridView

        private void GridView2_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                // Skipped during a rebuild; otherwise the outer container scrolls so the newly
                // focused row of gridView2 or gridView5 is visible.
                if (disabledAutoScrollingOnGridFocusChanged)
                    return;

                xtraScrollableControl2.ScrollDataRowIntoView(sender as GridView, e.FocusedRowHandle);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("TableViewControl.GridView2_FocusedRowChanged", ex);
            }
        }

        private void GridView2_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = (GridView)sender;
            GridHitInfo hi = view.CalcHitInfo(e.X, e.Y);

            // A press on a group expand button is marked handled, so the user cannot collapse
            // category groups, which AutoExpandAllGroups keeps open.
            if (hi.HitTest.Equals(GridHitTest.RowGroupButton))
            {
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }

        private void gridView2_MouseMove(object sender, MouseEventArgs e)
        {
            var view = sender as GridView;
            GridHitInfo hitInfo = view.CalcHitInfo(e.X, e.Y);

            // The hand cursor appears only over the value cell of a GraphTableRowData row in
            // gridView2 or gridView5; every other position sets the default cursor back.
            if (hitInfo != null && hitInfo.InRowCell
                && (hitInfo.Column?.Name == gridColumnValue.Name || hitInfo.Column?.Name == gv5Value.Name)
                && view.GetRow(hitInfo.RowHandle) is GraphTableRowData)
            {
                view.GridControl.Cursor = Cursors.Hand;
                return;
            }

            view.GridControl.Cursor = Cursors.Default;
        }

        private void GridView2_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
            try
            {
                var rowData = (sender as GridView)?.GetRow(e.RowHandle) as ITableRowData;
                // Adds 18 px per ChildViewValue in the chain, matching the extra lines
                // gridView2_CustomDrawCell draws; a row with two chained children and a base
                // height of 20 gets 56.
                while (rowData?.ChildViewValue != null)
                {
                    e.RowHeight += 18;
                    rowData = rowData.ChildViewValue;
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on calculate row height", ex);
            }
        }

        private void GridView2_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var view = sender as GridView;
            // The list source row is turned into a row handle so the row object can be read.
            var rowData = view?.GetRow(view.GetRowHandle(e.ListSourceRow)) as ITableRowData;

            // Graph rows skip this check and are filtered only by the view's filter string.
            if (rowData is GraphTableRowData)
                return;

            // Rows with no value caption, with Visible false, or with no ITableRowData are marked
            // Handled, so the view uses the event's Visible value instead of its own filter result
            // for them.
            if (string.IsNullOrEmpty(rowData?.Value?.Caption) || !rowData.Visible)
                e.Handled = true;
        }

        private void gridView2_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                var view = sender as GridView;
                var rowData = view?.GetRow(e.RowHandle) as ITableRowData;
                Rectangle bounds = e.Bounds;

                // The name branch matches only gridColumnName in gridView2; the value branch
                // further down matches the value columns of both gridView2 and gridView5.
                if (e.Column.Name == gridColumnName.Name)
                {
                    var parameterRow = rowData as ParameterTableRowData;
                    // A parameter row with ValueType 47 takes its Value from the parameter row
                    // with ObjectId 463 in the same data source, or null if there is none, so
                    // drawing writes back into the row data.
                    if (parameterRow != null && parameterRow.ValueType == 47)
                    {
                        rowData.Value = (view.DataSource as IEnumerable)
                            .OfType<ParameterTableRowData>()
                            .FirstOrDefault(x => x.ObjectId == 463)?.Value;
                    }

                    parameterRow = rowData as ParameterTableRowData;
                    var parentValue = parameterRow?.ParentViewValue;
                    // Children of a row with ValueType 47 are drawn by hand in italics, shifted 20
                    // px right, and the default drawing is skipped.
                    if (parentValue != null && parentValue.ValueType == 47)
                    {
                        bounds.Offset(20, 0);
                        e.Appearance.DrawString(e.Cache, rowData.Caption, bounds, Constants.GeneralFont8Italic, new StringFormat());
                        e.Handled = true;
                    }
                }

                if (e.Column.Name == gridColumnValue.Name || e.Column.Name == gv5Value.Name)
                {
                    // A value cell without row data throws here; the catch below logs it and the
                    // cell keeps the default drawing.
                    if (rowData == null)
                        throw new ArgumentNullException("FunctionViewValue");

                    var graphRow = rowData as GraphTableRowData;
                    if (graphRow != null)
                    {
                        // A graph row shows a chart icon only when its XML holds values, and never
                        // any text, because the event is handled either way.
                        var hasValues = graphRow.Xml.GraphHasValues();
                        if (hasValues.IsSuccess && hasValues.Value)
                            e.Cache.DrawImage(Resources.stats_line_chart_16, e.Bounds.Location);
                        e.Handled = true;
                        return;
                    }

                    // Post-processing rows always show the chart icon in place of a value.
                    if (rowData is PostProcModuleDataRowData)
                    {
                        e.Cache.DrawImage(Resources.stats_line_chart_16, e.Bounds.Location);
                        e.Handled = true;
                        return;
                    }

                    // Chained values are stacked: the row's own value 2 px below the top, then
                    // each child as "Caption: Value" in a smaller font 15 px lower, so one child
                    // puts the lines at 2 and 17 px.
                    var currentValue = rowData;
                    bool firstLine = true;
                    while (currentValue.ChildViewValue != null)
                    {
                        // Clearing DisplayText keeps the default text from printing over the lines
                        // drawn by hand.
                        e.DisplayText = "";
                        if (firstLine)
                        {
                            bounds.Offset(0, 2);
                            e.Appearance.DrawString(e.Cache, currentValue.Value.ToString(), bounds, Constants.GeneralFont8, new StringFormat());
                        }
                        bounds.Offset(0, 15);
                        e.Appearance.DrawString(e.Cache, currentValue.ChildViewValue.Caption + ": " + currentValue.ChildViewValue.Value?.ToString(), bounds, Constants.GeneralFont7, new StringFormat());
                        currentValue = currentValue.ChildViewValue;
                        firstLine = false;
                    }

                    // A null value leaves the cell blank and stops the default drawing.
                    if (rowData.Value == null)
                    {
                        e.Appearance.DrawString(e.Cache, "", e.Bounds);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on custom draw cell on grid", ex);
            }
        }

        private void GridView_MeasurementDoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Bound to gridView1 only; the detail views use GridView_DoubleClick.
                GridView view = sender as GridView;
                if (view == null)
                    return;

                focusedGrid = view;
                if (ClickedOnRowDetail(view, e))
                    return;
                resultRowClickedHandle = focusedGrid.FocusedRowHandle;
                focuseddetailedRow = focusedGrid.GetRow(resultRowClickedHandle);

                // A top-level object with a virtual instrument opens the edit dialog, any other
                // opens the graph dialog; both read the fields set just above.
                if (focuseddetailedRow is IBaseObject)
                {
                    selectedIBaseObject = focuseddetailedRow as IBaseObject;
                    if (selectedIBaseObject.TreeVieeDataInfo.GetInstrumentInfo().IsVirtual())
                        btnEditMeasurement_ItemClick(null, null);
                    else
                        BtnShowGraphs_ItemClick(null, null);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("error on double click", ex);
            }
        }

        private void GridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                var view = sender as GridView;
                if (view == null)
                    return;

                focusedGrid = view;
                resultRowClickedHandle = focusedGrid.FocusedRowHandle;
                focuseddetailedRow = focusedGrid.GetRow(resultRowClickedHandle);
                // Detail views reach their master row through SourceRowHandle; a view without a
                // ParentView throws here and the catch logs it.
                gridView1RowClickedHandle =
                    view.SourceRowHandle;
                var masterLevel = focusedGrid.ParentView.GetRow(gridView1RowClickedHandle);

                if (masterLevel is IBaseObject)
                {
                    selectedIBaseObject = masterLevel as IBaseObject;
                    if (selectedIBaseObject.TreeVieeDataInfo.GetInstrumentInfo().IsVirtual())
                        btnEditMeasurement_ItemClick(null, null);
                    else
                    {
                        // For non-virtual objects only a graph row whose XML has values opens the
                        // graph dialog; other rows do nothing.
                        var gridFocusedRow = focuseddetailedRow as GraphTableRowData;
                        if (gridFocusedRow != null)
                        {
                            var hasValues = gridFocusedRow.Xml.GraphHasValues();
                            if (hasValues.IsSuccess && hasValues.Value)
                                BtnShowGraphs_ItemClick(null, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("error on double click", ex);
            }
        }

        private void GridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                var gridView = sender as GridView;
                if (gridView == null)
                    return;
                // Each case pairs the gridView2 column with its gridView5 twin, since both views
                // share this handler.
                switch (e.Column.Name)
                {
                    case "gv5Value":
                    case "gridColumnValue":
                        // A null cell value keeps the default display text.
                        if (e.Value != null)
                        {
                            var valueObject = (gridView.GetRow(gridView.GetRowHandle(e.ListSourceRowIndex)) as ITableRowData);
                            if (valueObject == null)
                                break;

                            var proposedType = valueObject.ValueType;
                            // type processing
                            switch (proposedType)
                            {
                                // Numbers and strings are reparsed into a StoredValue and shown in
                                // the current culture; the three boolean variants are parsed into
                                // their typed caption, and a failed parse shows an empty cell.
                                case (int)DataHelper.Variants.Double:
                                case (int)DataHelper.Variants.Int:
                                case (int)DataHelper.Variants.String:
                                    var storedValue = new StoredValue(e.Value.ToString());
                                    e.DisplayText = storedValue.ToString(CultureInfo.CurrentCulture, true);
                                    break;
                                case (int)DataHelper.Variants.Boolean_TrueFalse:
                                    TrueFalseBool trueFalse;
                                    if (BooleanDataTypeParsers.TryParse(valueObject.Value.ToString(), out trueFalse))
                                    {
                                        e.DisplayText = trueFalse.Caption;
                                    }
                                    else
                                    {
                                        e.DisplayText = "";
                                    }
                                    break;
                                case (int)DataHelper.Variants.Boolean_YesNo:
                                    YesNoBool yesNo;
                                    if (BooleanDataTypeParsers.TryParse(valueObject.Value.ToString(), out yesNo))
                                    {
                                        e.DisplayText = yesNo.Caption;
                                    }
                                    else
                                    {
                                        e.DisplayText = "";
                                    }
                                    break;
                                case (int)DataHelper.Variants.Boolean_PassFail:
                                    PassFailBool passFail;
                                    if (BooleanDataTypeParsers.TryParse(valueObject.Value.ToString(), out passFail))
                                    {
                                        e.DisplayText = passFail.Caption;
                                    }
                                    else
                                    {
                                        e.DisplayText = "";
                                    }
                                    break;
                                // Every other value type falls back to
                                // DatasourceHelper.ValueToCaption.
                                default:
                                    e.DisplayText = DatasourceHelper.ValueToCaption(valueObject.Value, valueObject.ValueType);
                                    break;
                            }
                        }
                        break;

                    case "gv5Status":
                    case "gridColumnStatus":
                        var status = (gridView.GetRow(gridView.GetRowHandle(e.ListSourceRowIndex)) as ITableRowData)?.Status?.Value;

                        if (status == null)
                            break;

                        // Ignored and NotRun statuses show an empty cell instead of a caption.
                        if (status == GeneralStatus.Ignored || status == GeneralStatus.NotRun)
                        {
                            e.DisplayText = string.Empty;
                        }
                        break;

                    case "gv5Name":
                    case "gridColumnName":
                        var obj = (gridView.GetRow(gridView.GetRowHandle(e.ListSourceRowIndex)) as ITableRowData);
                        if (obj == null)
                            break;

                        // Only rows of the Limits category get result captions appended; all other
                        // names keep the default text.
                        if (obj.CategoryIndex != DataHelper.CategoryIndex.Limits)
                            break;

                        var resultVariantDisplayText = string.Empty;

                        if (obj.BaseObject is MeasurementInterlayerObject)
                        {
                            var measurementObject = (MeasurementInterlayerObject)obj.BaseObject;
                            var resultLimitsToPrint = new List<ResultLimitWithComparer>();

                            // Limits are matched by ResultLimitId against the row's ObjectId in
                            // both ResultLimits and SubResultLimits, so one row can gather
                            // captions from both lists.
                            resultLimitsToPrint.AddRange(
                                measurementObject.BaseInterlayerObjectDefinition.ResultLimits.Where(
                                    x => x.ResultLimitId == obj.ObjectId).ToList());
                            resultLimitsToPrint.AddRange(
                                measurementObject.BaseInterlayerObjectDefinition.SubResultLimits.Where(
                                    x => x.ResultLimitId == obj.ObjectId).ToList());

                            if (!resultLimitsToPrint.Any())
                                break;

                            foreach (var resultLimit in resultLimitsToPrint)
                            {
                                if (resultVariantDisplayText.Length == 0)
                                    resultVariantDisplayText = resultLimit.Result.Caption;
                                else
                                    resultVariantDisplayText += ", " + resultLimit.Result.Caption;
                            }

                            // Two matching limits with results A and B turn the name N into "N
                            // (A, B)", with two spaces before the parenthesis.
                            e.DisplayText = e.Value?.ToString() + "  (" + resultVariantDisplayText + ")";
                        }

                        break;

                    case "gv6Category":
                    case "gv5Category":
                    case "gridColumnCategory":
                        // Category cells show the translation of the category index, while
                        // grouping and sorting still use the index itself.
                        e.DisplayText = e.Value.GetTranslation();
                        break;
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on DisplayCustomText", ex);
            }
        }

        /// <summary>
        /// The filter is applied to both value views, gridView2 for measurements and gridView5 for
        /// measurements inside automatic tests. Both always require Available and Visible; the
        /// Important mode additionally keeps only categories 1 and 2. The updates are ended also
        /// when an exception occurs.
        /// </summary>
        private void FiltercomboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Both updates start before the sender check, so the early return still reaches
                // the EndUpdate calls in finally.
                gridView2.BeginUpdate();
                gridView5.BeginUpdate();
                LookUpEdit val = sender as LookUpEdit;
                if (val == null)
                    return;

                // EditValue holds the Value member of the chosen lookup item, which Browser_Load
                // sets up from FunctionViewMode, so it unboxes to that enum.
                var var = (FunctionViewMode)val.EditValue;
                switch (var)
                {
                    case FunctionViewMode.All:
                        gridView2.ActiveFilterString = "Available=true && Visible=true";
                        gridView5.ActiveFilterString = "Available=true && Visible=true";
                        break;   // No filtering needed here

                    case FunctionViewMode.Important: // Filter out any non-primary
                        gridView2.ActiveFilterString = "Available=true && Visible=true && (CategoryIndex=1 || CategoryIndex=2)";
                        gridView5.ActiveFilterString = "Available=true && Visible=true && (CategoryIndex=1 || CategoryIndex=2)";
                        break;
                    default:
                        gridView2.ActiveFilterString = "Available=true && Visible=true";
                        gridView5.ActiveFilterString = "Available=true && Visible=true";
                        break;
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error OnActivated selectedindex Changed", ex);
            }
            finally
            {
                gridView2.EndUpdate();
                gridView5.EndUpdate();
            }
        }

        protected override void Browser_Load(object sender, EventArgs e)
        {
            try
            {
                // When the tree source cannot be set the control is closed, but the rest of the
                // method still runs.
                if (!this.SetTreeListDataSource())
                {
                    this.Close();
                }
                base.Browser_Load(sender, e);
                // The lookup lists the human-readable items of FunctionViewMode; the drop-down row
                // count equals the item count, so every mode shows without a scroll bar.
                this.comboFilter.Properties.DataSource = ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(FunctionViewMode));
                this.comboFilter.Properties.DisplayMember = "HumanReadable";
                this.comboFilter.Properties.ValueMember = "Value";
                this.comboFilter.Properties.ShowHeader = false;
                comboFilter.Properties.NullText = "";
                comboFilter.Properties.DropDownRows = ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(FunctionViewMode)).Count;
                this.comboFilter.Properties.Columns.Add(new LookUpColumnInfo("HumanReadable", 0) { Alignment = HorzAlignment.Far });
                // Setting the value last raises EditValueChanged, which applies the initial All
                // filter to gridView2 and gridView5.
                this.comboFilter.EditValue = FunctionViewMode.All;
            }
            catch
            {
                // Any load failure shows a message that closes by itself after 3000 ms.
                Prompt.AutoCloseMessageBox(ResourceDealer.Properties.Messages.FileIsEmptyOrCorrupted, 3000);
            }
        }

        #region MasterRows

        private void GridView_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null)
                return;

            // Skipped during SetMasterAllRowsExpanded, which would otherwise calculate formulas
            // and refit once per expanded row.
            if (isCalculating)
                return;

            var masterObject = (IBaseObject)view.GetRow(e.RowHandle);

            try
            {
                // Formulas are calculated before the detail view refreshes, so the opened detail
                // shows the new values; the grid is refitted to its new height in between.
                masterObject.CalculateFormulas();
                ResetScrollableControl();
                view.GetDetailView(e.RowHandle, e.RelationIndex).RefreshData();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("MasterRowExpanded error", ex);
            }
        }

        private void GridView_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            if (isCalculating)
                return;
            GridView view = sender as GridView;
            // Bound to gridView1 only; the refit after a collapse runs with the view frozen and a
            // wait cursor.
            view?.BeginUpdate();
            using (new WaitCursor())
                try
                {
                    ResetScrollableControl();
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("MasterRowCollapsed error", ex);
                }
            view?.EndUpdate();
        }


        /// <summary>
        /// Handle of the last master row expanded in gridView2 or gridView5, read by
        /// gridControl1_ViewRegistered to pick row colors; RecursExpand's parameter of the same
        /// name hides it and leaves it unchanged.
        /// </summary>
        private int masterRowHandle;

        public void RecursExpand(GridView masterView, int masterRowHandle)
        {
            masterView.BeginUpdate();
            try
            {
                // Expands only the given row; the method does not descend into further levels.
                masterView.ExpandMasterRow(masterRowHandle);// Set main GridView to be expanded at the given row

                GridView detailView = masterView.GetDetailView(masterRowHandle, 0) as GridView;// Gets detail view of the main gridview
                if (detailView != null && detailView.RowCount != 0)
                {
                    // Adds the master view's DetailHeight to the grid height once per data row of
                    // the first detail, so three detail rows under gridView1 add 3000 px;
                    // RefreshGridView then replaces this height in ResetScrollableControl.
                    var rowCount = detailView.DataRowCount;
                    for (int i = 0; i < rowCount; i++)
                        GridControl1.Height += masterView.DetailHeight;
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("recurivelly expand errro", ex);
            }
            finally
            {
                masterView.EndUpdate();
            }
        }

        private void gridControl1_ViewRegistered(object sender, ViewOperationEventArgs e)
        {
            try
            {
                Color c, s;
                // An even masterRowHandle takes gridView2's odd-row colors and an odd one its
                // even-row colors, so handle 4 gives the light gray odd-row color.
                if (masterRowHandle % 2 == 0)
                {
                    c = gridView2.Appearance.OddRow.BackColor;
                    s = gridView2.Appearance.OddRow.BackColor2;
                }
                else
                {
                    c = gridView2.Appearance.EvenRow.BackColor;
                    s = gridView2.Appearance.EvenRow.BackColor2;
                }

                if (e.View is GridView)
                {
                    var view = e.View as GridView;
                    if (view != null)
                    {
                        // Every newly registered grid view, each detail clone included, gets these
                        // colors as its row background.
                        view.Appearance.Row.BackColor = c;
                        view.Appearance.Row.BackColor2 = s;
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("ViewRegistered error", ex);
            }
        }

        private void GridView2_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            this.masterRowHandle = e.RowHandle;
        }

        private void GridView2_MouseWheel(object sender, MouseEventArgs e)
        {
            // Scrolls the outer container by the wheel delta and stops at zero: value 50 with
            // delta 120 gives 0, value 300 with delta 120 gives 180, and a negative delta scrolls
            // down.
            if (xtraScrollableControl2.VerticalScroll.Value - e.Delta < 0)
            {
                xtraScrollableControl2.VerticalScroll.Value = 0;
                return;
            }

            xtraScrollableControl2.VerticalScroll.Value -= e.Delta;
        }

        private void XtraScrollableControl2_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                var control = sender as XtraScrollableControl;
                if (control == null)
                    return;

                // Layout is suspended while the width and height are set, so the container lays
                // out once.
                control.SuspendLayout();

                GridControl1.Width = control.ClientRectangle.Width;
                ResetScrollableControl();

                control.ResumeLayout();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("ScrollableControl2_SizeChanged error", ex);
            }
        }

        #endregion MasterRows

        #region Printing

        private void btnPrintToPDFSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (new WaitCursor())
            {
                // Prints the whole grid followed by the printable parts of the graph forms built
                // for the last selected object, so a row must have been clicked first.
                var printables = new List<DevExpress.XtraPrinting.IPrintable> { GridControl1 };
                printables.AddRange(TableViewControlHelper.CreateGraphForms(selectedIBaseObject)
                    .SelectMany(x => x.GetPrintableControls()));
                TableViewControlHelper.ShowPrintPreview(printables, selectedIBaseObject.TreeVieeDataInfo);
            }
        }

        private void BtnPrintToPDF_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (new WaitCursor())
            {
                // Prints every row, not only the selected ones.
                ShowPrintPreview(false);
            }
        }

        /// <summary>
        /// Builds the results report for the shown rows and opens its print preview.
        /// </summary>
        /// <param name="printOnlySelectedRows">If set to <c>true</c> only the selected rows are printed.</param>
        protected override void ShowPrintPreview(bool printOnlySelectedRows)
        {
            try
            {
                var instruments = new List<Tuple<UserData, Instrument>>();
                // Collects one entry per instrument of each object that has instrument data on a
                // non-virtual instrument, paired with the object's user data for the report
                // header.
                foreach (IBaseObject baseObject in ofs)
                {
                    if (baseObject.TreeVieeDataInfo.HavingInstrumentData && !baseObject.TreeVieeDataInfo.GetInstrumentInfo().IsVirtual())
                    {
                        foreach (Instrument instrument in baseObject.TreeVieeDataInfo.GetInstrumentInfo())
                            instruments.Add(new Tuple<UserData, Instrument>(baseObject.TreeVieeDataInfo.GetUserData(), instrument));
                    }
                }

                FontFamily fontFamily = null;
                // Under the ko-KR culture a Korean font is required; without one the exception is
                // logged and no preview opens.
                if (Thread.CurrentThread.CurrentCulture.Name == "ko-KR")
                {
                    fontFamily = FontHelper.GetKoreanFonts().FirstOrDefault();
                    if (fontFamily == null)
                        throw new Exception("Missing korean font");
                }

                var report = new ResultsPrintPreviewHeaderXtraReport(GridControl1, printOnlySelectedRows, instruments, fontFamily)
                {
                    RequestParameters = false
                };

                var parameters = new Dictionary<string, object>
                {
                    { "Operator", ApplicationSettings.ApplicationSettingsPoco.Operator },
                    { "Location", ApplicationSettings.ApplicationSettingsPoco.Location }
                };

                // The first measurement with a non-virtual instrument supplies the Measurement
                // parameter; without one the report gets only Operator and Location.
                var measurement = ofs.FirstOrDefault(x => x.TreeVieeDataInfo is TVDMeasurement
                    && !((TVDMeasurementWithUserData)x.TreeVieeDataInfo).Instruments.IsVirtual());
                if (measurement != null)
                    parameters.Add("Measurement", measurement.TreeVieeDataInfo);

                // Parameters are filled before CreateDocument, so the built document already
                // contains them.
                report.FillParameters(parameters);
                report.CreateDocument();

                var printTool = new CommonControls.ExtendedControls.ReportPrintToolEx(report, false);
                PrintHelper.SetPrintingCommand(printTool.PrintingSystem);
                printTool.ShowRibbonPreview();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("ShowPrintPreview Error", ex);
            }
        }

        #endregion Printing
    }

    #region BaseTabUpdate

    /// <summary>
    /// The TableViewControl is the View of the FunctionView.
    /// </summary>
    public partial class TableViewControl : BaseBrowser
    {
        #region Private Members

        private void BtnShowGraphs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Uses the object and row stored by the last click or double-click.
            TableViewControlHelper.ShowGraphDialog(selectedIBaseObject, focuseddetailedRow);
        }

        /// <summary>
        /// Recalculates the status of the parent auto test node of the given object.
        /// </summary>
        /// <param name="mRowViewData">The edited object.</param>
        private void SetParentStatus(IBaseObject mRowViewData)
        {
            // The parent's status is recomputed only when the parent node is an autotest;
            // SetParentNodesOperation walks all its child nodes and its resulting Status is
            // assigned to the parent's data.
            TreeListNode parentNode = treeList1.FindNodeByKeyID(mRowViewData.TreeVieeDataInfo.Id).ParentNode;
            var parentTvd = treeList1.GetDataRecordByNode(parentNode) as ITreeViewData;
            if (parentTvd is TVDAutotest)
            {
                var operation = new SetParentNodesOperation(treeList1);
                if (parentNode != null)
                    treeList1.NodesIterator.DoLocalOperation(operation, parentNode.Nodes);
                parentTvd.Status = operation.Status;
            }
        }

        #region Edit function

        /// <summary>
        /// Handles the ItemClick event of the btnEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ItemClickEventArgs" /> instance containing the event data.</param>
        private void btnEditMeasurement_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The branch is chosen by the type of the focused row, then by the selected
                // object; the first matching type wins, so an ITableRowData row always takes the
                // measurement path.
                if (focuseddetailedRow is ITableRowData)
                {
                    // Casting a non-measurement object throws and is logged below; a null
                    // selection casts to null, the dialog returns at once, and the return below
                    // skips all the refresh steps.
                    var mRowViewData = (MeasurementInterlayerObject)selectedIBaseObject;
                    ShowEditFunctionDialog(mRowViewData, focuseddetailedRow as ITableRowData, false, true);
                    if (mRowViewData == null)
                        return;
                }
                else if (focuseddetailedRow is InspectionViewObject || focuseddetailedRow is InspectionRowObject)
                {
                    var ivd = (InspectionViewObject)selectedIBaseObject;
                    TableViewControlHelper.ShowEditInspectionForm(ivd, true);
                    this.SetParentStatus(ivd);
                }
                //If we are editing an IDObject.
                else if (focuseddetailedRow is CustomInspectionViewObject)
                {
                    var cid = (CustomInspectionViewObject)focuseddetailedRow;
                    TableViewControlHelper.ShowCustomEditInspectionForm(cid, true);
                    this.SetParentStatus(cid);
                }
                else if (focuseddetailedRow is CIDRowObject)
                {
                    TableViewControlHelper.ShowCustomEditInspectionForm((CustomInspectionViewObject)selectedIBaseObject, true);
                }
                //If we are editing a DTC from an ID.
                else if (focuseddetailedRow is DateTimeRowObject && selectedIBaseObject is InspectionViewObject)
                {
                    InspectionViewObject ivd = (InspectionViewObject)selectedIBaseObject;
                    TableViewControlHelper.ShowEditInspectionForm(ivd, true);
                    this.SetParentStatus(ivd);
                }
                else if (focuseddetailedRow is DateTimeRowObject && selectedIBaseObject is CustomInspectionViewObject)
                {
                    CustomInspectionViewObject cid = (CustomInspectionViewObject)selectedIBaseObject;
                    TableViewControlHelper.ShowCustomEditInspectionForm(cid, true);
                    this.SetParentStatus(cid);
                }
                else if (focuseddetailedRow is MeasurementInterlayerObject)
                {
                    var measurement = focuseddetailedRow as MeasurementInterlayerObject;
                    ShowEditFunctionDialog(measurement, null, false, true);
                    this.SetParentStatus(measurement);
                }

                // After the edit the detail view of the clicked row is refreshed, the groups are
                // collapsed and expanded again to regroup rows, and the change is pushed up to the
                // parent views before the grid is rebuilt.
                focusedGrid.GetVisibleDetailView(resultRowClickedHandle)?.RefreshData();

                focusedGrid?.CollapseAllGroups();
                focusedGrid?.ExpandAllGroups();
                focusedGrid?.RefreshData();

                if (focusedGrid != null)
                    GridViewHelper.UpdateParentViews(focusedGrid);
                RefreshGridView();
                var selectedTreeNode = treeList1.FindNodeByKeyID(selectedIBaseObject.TreeVieeDataInfo.Id);
                var selectedTvd = (ITreeViewData)treeList1.GetDataRecordByNode(selectedTreeNode);
                // The node status icons in the tree are reloaded for the edited object's node.
                GetTreeStatus().ReloadNodeStatus(selectedTreeNode);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on function edit click", ex);
            }
        }

        /// <summary>
        /// Shows the edit dialog of the given measurement and refreshes its tree nodes afterwards.
        /// </summary>
        private void ShowEditFunctionDialog(MeasurementInterlayerObject mRowViewData,
                                            ITableRowData focusedFunctionViewValue,
                                            bool showGraphs,
                                            bool showCommitBtn)
        {
            ITreeViewData tvd;
            RibbonForm selectedRibbonForm = null;

            try
            {
                if (mRowViewData == null)
                    return;

                // Outside the medical region the function is edited through
                // ObjectFunctionViewData; in the medical region its XML is edited by the medical
                // EditFunction dialog.
                if (!Constants.CurrentRegion.IsMedicalRegion())
                {
                    ObjectFunctionViewData mFunctionViewData = new ObjectFunctionViewData(mRowViewData, Constants.CurrentRegion);

                    if (showGraphs)
                    {
                        // With graphs, the edit form and one graph form per graph data set with
                        // XML open as MDI children of a modal container.
                        using (EditFunctionContainer editFunctionContainer = new EditFunctionContainer(mFunctionViewData.TreeVieeDataInfo))
                        {
                            EditFunctionNew editFunctionForm = new EditFunctionNew(mFunctionViewData, focusedFunctionViewValue, GridControl1, false, FunctionControlEditMode.FunctionView);
                            editFunctionForm.ShowRibbonCommitBtn(showCommitBtn);
                            editFunctionForm.MdiParent = editFunctionContainer;
                            editFunctionForm.HideEditButtons();
                            editFunctionForm.Show();

                            // Graph rows are not selected directly; the matching graph form
                            // opened below becomes the selected child instead.
                            if (focusedFunctionViewValue?.CategoryIndex != DataHelper.CategoryIndex.Graphs)
                                selectedRibbonForm = editFunctionForm;

                            //fill graphs
                            if (mRowViewData.RowDataSets.Any(x => x.CategoryIndex == DataHelper.CategoryIndex.Graphs && x.Xml != null))
                            {
                                foreach (var data in mRowViewData.RowDataSets.Where(x =>
                                x.CategoryIndex == DataHelper.CategoryIndex.Graphs))
                                {
                                    if (data.Xml == null) continue;

                                    var frm = new GraphRibbonForm(data);
                                    frm.MdiParent = editFunctionContainer;
                                    frm.Show();
                                    // When focusedFunctionViewValue is null the ?. comparison
                                    // above is true, the edit form is already selected, and this
                                    // short-circuit never reads ObjectId; otherwise the graph form
                                    // with the focused row's ObjectId is selected.
                                    if (selectedRibbonForm == null && data.ObjectId == focusedFunctionViewValue.ObjectId)
                                        selectedRibbonForm = frm;
                                }
                            }

                            editFunctionContainer.SetSelectedMdiChild(selectedRibbonForm);
                            editFunctionContainer.ShowDialog();
                        }
                    }
                    else
                    {
                        using (EditFunctionNew editFunctionForm = new EditFunctionNew(mFunctionViewData, focusedFunctionViewValue, GridControl1, false, FunctionControlEditMode.Edit))
                        {
                            editFunctionForm.ShowDialog();
                        }

                        tvd = mRowViewData.TreeVieeDataInfo;

                        // After a modal edit of a NotRun measurement, the parent node gets the
                        // PvModule found for its owner, or loses the one it has when none is
                        // found.
                        if (tvd.Status == GeneralStatus.NotRun)
                        {
                            PvModule externalDbModule = PvHelper.GetPvModuleFromTvd(tvd.ObjectOwner);
                            TreeListNode measurementNode = treeList1.FindNode((x) => ((ITreeViewData)treeList1.GetDataRecordByNode(x)).Id == tvd.Id);
                            if (measurementNode != null)
                            {
                                if (externalDbModule != null)
                                    this.SetPvModuleToTreeListNode(measurementNode.ParentNode, externalDbModule);
                                else
                                    this.RemovePvModuleFromNode(measurementNode.ParentNode);
                            }
                        }
                    }

                    // Rebuilds the object's rows from the edited XML in both non-medical paths.
                    mRowViewData.CreateFromXMLData();
                }
                else
                {
                    var med = mRowViewData.TreeVieeDataInfo.DataOwner;
                    var editM = new CommonControls.Medical.EditFunction().WithValue(mRowViewData.Xml);
                    if (mRowViewData.TreeVieeDataInfo.ObjectOwner is TVDAutotest)
                        editM.ForView();

                    // A cancelled dialog or a missing element returns without touching the object
                    // or the tree.
                    if (editM.ShowDialog() == DialogResult.Cancel || editM.FunctionElement == null)
                        return;

                    mRowViewData.TreeVieeDataInfo.Element = editM.FunctionElement;
                    mRowViewData.CreateFromXMLData();

                    // The tree data takes the status recomputed from the new XML.
                    mRowViewData.TreeVieeDataInfo.Status = mRowViewData.Status;
                }

                // Refreshes the edited node and then its parent, so both show the new status.
                treeList1.RefreshNode(treeList1.FindNodeByKeyID(mRowViewData.TreeVieeDataInfo.Id));
                treeList1.RefreshNode(treeList1.FindNodeByKeyID(mRowViewData.TreeVieeDataInfo.Id).ParentNode);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Show Edit function form error", ex);
            }
        }
        #endregion Edit function

        #endregion Private Members

        #region Public Members

        #region GridView properties

        /// <summary>
        /// Handles the MasterRowGetChildList event of the gridView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MasterRowGetChildListEventArgs" /> instance containing the event data.</param>
        private void GridView1_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            object row = (sender as GridView)?.GetRow(e.RowHandle);
            // Supplies the detail rows by row type for gridView1 and gridView4; any other type
            // leaves ChildList unset.
            if (row is InspectionViewObject)
                e.ChildList = ((InspectionViewObject)row).Values;
            else if (row is MeasurementInterlayerObject)
                e.ChildList = ((MeasurementInterlayerObject)row).RowDataSets;
            else if (row is AutotestlayerObject)
                e.ChildList = ((AutotestlayerObject)row).BaseObjectList;
            else if (row is CustomInspectionViewObject)
                e.ChildList = ((CustomInspectionViewObject)row).Values;
        }

        private void GridView1_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
        {
            object row = (sender as GridView)?.GetRow(e.RowHandle);
            // The relation names must match the level tree: Values selects gridView3 or gridView6,
            // RowDataSets gridView2 or gridView5, and BaseObjectList gridView4.
            if (row is InspectionViewObject || row is CustomInspectionViewObject)
                e.RelationName = "Values";
            else if (row is MeasurementInterlayerObject)
                e.RelationName = "RowDataSets";
            else if (row is AutotestlayerObject)
                e.RelationName = "BaseObjectList";
        }

        private void GridView3_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            var view = sender as GridView;
            // Used by gridView3 and gridView6, whose rows are inspection values or custom
            // inspection rows.
            var row = view?.GetRow(view.GetRowHandle(e.ListSourceRowIndex));

            try
            {
                switch (e.Column.Name)
                {
                    case "gv6Status":
                    case "valuesColStatus":
                        if (row is IBaseObject)
                        {
                            var bo = row as IBaseObject;
                            // An empty value shows nothing; a predefined value shows its caption,
                            // any other its ToString text.
                            if (bo?.Value == null)
                                e.DisplayText = "";
                            else if ((((IBaseObject)row).Value) is MPredefinedValue)
                                e.DisplayText = (((IBaseObject)row).Value as MPredefinedValue).Caption;
                            else
                                e.DisplayText = ((IBaseObject)row).Value.ToString();
                        }
                        else if (row is CIDRowObject)
                        {
                            // Custom inspection rows show the caption of their value, or nothing
                            // when it is null.
                            if (row as CIDRowObject == null || (row as CIDRowObject).Value == null)
                            {
                                e.DisplayText = "";
                            }
                            else
                            {
                                e.DisplayText = (row as CIDRowObject).Value.Caption;
                            }
                        }

                        break;

                    case "gv6Name":
                    case "valuesColName":
                        if (row is IBaseObject)
                        {
                            // Among base objects only inspection rows are indented; the others
                            // keep the default name text.
                            var disObj = row as InspectionViewObject;
                            if (disObj != null)
                            {
                                // The name is prefixed with one fixed block of spaces per
                                // LevelIndent level, so deeper items appear further right.
                                string strOffset = string.Concat(Enumerable.Repeat("         ", disObj.LevelIndent));
                                e.DisplayText = strOffset + e.Value?.ToString();
                            }
                        }
                        else if (row is CIDRowObject)
                        {
                            // Custom inspection rows are indented by their definition's
                            // LevelIndent the same way and show their Name.
                            string strOffset = string.Concat(Enumerable.Repeat("         ", (row as CIDRowObject).Definition.LevelIndent));
                            e.DisplayText = strOffset + (row as CIDRowObject)?.Name;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error custom display text on view 3", ex);
            }
        }

        private void BtnExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetMasterAllRowsExpanded(gridView1, true);
            // The grid is refitted once after the whole tree has been expanded.
            ResetScrollableControl();
        }

        /// <summary>
        /// Recursively set if the GridView should be expanded on not.
        /// </summary>
        /// <param name="view">GridView.</param>
        /// <param name="expanded">If set to <c>true</c> then all rows will be expanded.</param>
        public void SetMasterAllRowsExpanded(GridView view, bool expanded)
        {
            if (view == null)
                return;

            // The previous flag is kept and restored afterwards, so a recursive call does not
            // clear it while an outer call still runs.
            var wasCalculating = isCalculating;
            isCalculating = true;
            view.GridControl.SuspendLayout();
            view.BeginUpdate();
            try
            {
                // Walks the data rows 0 to DataRowCount - 1, expanding or collapsing each and
                // recursing into its visible detail; a collapsed row has no visible detail, so the
                // recursive call gets null and returns.
                var ttt = view.DataRowCount;
                for (int i = 0; i < ttt; i++)
                {
                    view.SetMasterRowExpanded(i, expanded);
                    SetMasterAllRowsExpanded(view.GetVisibleDetailView(i) as GridView, expanded);
                }
            }
            finally
            {
                view.EndUpdate();
            }
            view.GridControl.ResumeLayout();
            isCalculating = wasCalculating;
        }

        private void BtnCollapseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetMasterAllRowsExpanded(gridView1, false);
            ResetScrollableControl();
        }

        private void GridView3_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                var view = sender as GridView;
                if (view == null)
                    return;

                // Unlike the gridView2 handler this one also updates the stored focused row and
                // does not check the rebuild flag before scrolling.
                resultRowClickedHandle = view.FocusedRowHandle;
                focuseddetailedRow = view.GetRow(resultRowClickedHandle);

                xtraScrollableControl2.ScrollDataRowIntoView(view, e.FocusedRowHandle);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("TableViewControl.GridView3_FocusedRowChanged", ex);
            }
        }

        private void GridControl1_FocusedViewChanged(object sender, ViewFocusEventArgs e)
        {
            try
            {
                var view = e.View as GridView;
                // No scrolling while RefreshGridView is rebuilding the grid.
                if (view == null || disabledAutoScrollingOnGridFocusChanged == true)
                    return;

                xtraScrollableControl2.ScrollDataRowIntoView(view, view.FocusedRowHandle);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("TableViewControl.GridControl1_FocusedViewChanged", ex);
            }
        }

        private void GridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                // Scrolls to the new focused row of gridView1, even during a rebuild.
                xtraScrollableControl2.ScrollDataRowIntoView(sender as GridView, e.FocusedRowHandle);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("TableViewControl.GridView1_FocusedRowChanged", ex);
            }
        }

        private void TableViewControl_ClientSizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the grid's width and height fitted to the container whenever the control
                // is resized.
                ResetScrollableControl();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("TableViewControl.TableViewControl_ClientSizeChanged", ex);
            }
        }

        /// <summary>
        /// Gridviews the 1 key down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void GridView1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;

                if (view == null)
                    return;
                // The right arrow expands a collapsed master row, the left arrow collapses an expanded one:
                if (e.KeyCode == Keys.Right)
                {
                    if (!view.GetMasterRowExpanded(view.FocusedRowHandle))
                    {
                        view.ExpandMasterRow(view.FocusedRowHandle);
                        // Collapsing with the left arrow needs no call here, because
                        // GridView_MasterRowCollapsed refits the grid itself.
                        ResetScrollableControl();
                    }
                }
                else if (e.KeyCode == Keys.Left)
                {
                    if (view.GetMasterRowExpanded(view.FocusedRowHandle))
                    {
                        view.CollapseMasterRow(view.FocusedRowHandle);
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("PATTableViewControl.GridView1_KeyDown", ex);
            }
        }

        /// <summary>
        /// Handles the ShowFilterPopupListBox event of the gridView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FilterPopupListBoxEventArgs"/> instance containing the event data.</param>
        private void gridView1_ShowFilterPopupListBox(object sender, FilterPopupListBoxEventArgs e)
        {
            int index = 0;
            // Looks up the localized text of the blanks item so the entry can be found in any
            // language.
            string removeStr = GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterBlanks);

            for (int i = 0; i < e.ComboBox.Items.Count; i++)
            {
                if (e.ComboBox.Items[i].ToString() == removeStr)
                {
                    index = i;
                    break;
                }
            }
            // Removes the blanks entry from the filter drop-down of gridView1.
            e.ComboBox.Items.RemoveAt(index);
        }

        /// <summary>
        /// Handles the ColumnFilterChanged event of the gridView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void gridView1_ColumnFilterChanged(object sender, EventArgs e)
        {
            // A filter change alters the row count, so the size handler is reused to refit the
            // grid to the new content.
            XtraScrollableControl2_SizeChanged(this.xtraScrollableControl2, null);
        }

        #endregion GridView properties

        #region Custom Drawing

        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            #region Customize drawing of Name column

            // Only the image column of gridView1 is drawn here; the icon depends on the tree data
            // type, its object id and the row status.
            if (e.Column == colImage)
            {
                IBaseObject obj = (sender as GridView)?.GetRow(e.RowHandle) as IBaseObject;
                var image = StructureImageHelper.GetImage(obj.TreeVieeDataInfo.GetType(), obj.TreeVieeDataInfo.ObjectID, obj.Status.Value);
                e.Cache.DrawImage(image, e.Bounds.Location);

                // Autotest rows also get one small dot per status in their node's status set,
                // starting 18 px right and 6 px down and 7 px apart, so two statuses put dots at
                // 18 and 25 px.
                if (obj.TreeVieeDataInfo is TVDAutotest)
                {
                    var treeStatus = GetTreeStatus();
                    treeStatus.NodeIndexDictionary.TryGetValue(obj.TreeVieeDataInfo, out int nodeIndex);
                    treeStatus.Dictionary.TryGetValue(nodeIndex, out HashSet<GeneralStatus> list);
                    int img_padding = 18;
                    foreach (var item in list)
                    {
                        switch (item)
                        {
                            case GeneralStatus.OK:
                                e.Cache.DrawImage(ResourceDealer.Properties.Resources.dotGreen, new Point(e.Bounds.X + img_padding, e.Bounds.Y + 6));
                                break;

                            case GeneralStatus.Fail:
                                e.Cache.DrawImage(ResourceDealer.Properties.Resources.dotRed, new Point(e.Bounds.X + img_padding, e.Bounds.Y + 6));
                                break;

                            case GeneralStatus.NotRun:
                                e.Cache.DrawImage(ResourceDealer.Properties.Resources.dotEmpty, new Point(e.Bounds.X + img_padding, e.Bounds.Y + 6));
                                break;

                            case GeneralStatus.Ignored:
                                e.Cache.DrawImage(ResourceDealer.Properties.Resources.dotBlue, new Point(e.Bounds.X + img_padding, e.Bounds.Y + 6));
                                break;
                        }
                        img_padding += 7;
                    }
                }
            }

            #endregion Customize drawing of Name column
        }

        private void gridView1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
        }

        private void gridView1_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
            var gridView = sender as GridView;
            var value = gridView?.GetRow(e.RowHandle);

            if (gridView == null && gridView.Name != "gridView1")
                return;
            // Rows with a non-empty comment are shrunk to 80 percent by integer math, so a 25 px
            // row becomes 20 px.
            if (e.RowHandle >= 0 && !string.IsNullOrEmpty(((IBaseObject)value).Comment))
            {
                e.RowHeight = e.RowHeight * 8 / 10;
            }
        }

        private void ToolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Only the grid's tooltips are handled; other controls keep their own.
            if (e.SelectedControl != GridControl1)
                return;

            ToolTipControlInfo info = null;

            //Get the view at the tooltip's location
            GridView view = GridControl1.GetViewAt(e.ControlMousePosition) as GridView;
            if (view == null) return;

            //Find row and column item indices

            GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo?.View == null)
                return;
            // Tooltips appear only over the name cells of gridView2 and gridView5 and show the
            // row's Description.
            if (hitInfo.View.Name == gridView2.Name || hitInfo.View.Name == gridView5.Name)
            {
                if (hitInfo.Column?.Name == gridColumnName.Name || hitInfo.Column?.Name == gv5Name.Name)
                {
                    //Get the selected item's ToolTip
                    var focusedValue = hitInfo.View.GetRow(hitInfo.RowHandle) as ITableRowData;
                    // The key combines the hit area and the row handle, so the tooltip updates
                    // when the mouse moves to another row. Over the column header there is no row.
                    if (focusedValue != null)
                        info = new ToolTipControlInfo(
                            hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString(), focusedValue.Description);
                }
            }

            if (info != null)
                e.Info = info;
        }

        #endregion Custom Drawing

        private void TableViewControl_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Empties the shared list and unbinds the grid, so no rows stay bound once the control
            // is closed.
            ofs.Clear();
            GridControl1.DataSource = null;
            GridControl1.Refresh();
        }
    }
}

#endregion Public Members

#endregion BaseTabUpdate
