/*
 * Controls how the measurement and inspection grids of the table view show, size, filter and react
 * to their rows, and opens the editors for functions and inspections. The display-text handlers
 * pick formatting by column name, so each gv3/gv6 and gv4/gv7 pair shares one branch. The
 * custom-draw and row-height handlers walk the same ChildViewValue chain, one stacking the child
 * lines in the cell and the other adding height for each of them. The row-click handlers set
 * selectedIBaseObject and then pass to rowClickHandler, whose right-click path stores focusedGrid
 * and resultRowClickedHandle, which ShowCustomEditInspectionForm later uses. Each edit dialog ends
 * by refreshing the edited tree node and its parent.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CommonControls.Medical;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using InterLayer.Common.Statuses;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Result;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.InterlayerTools;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.Helpers;
using Manager.Properties;
using Manager.Util;


#endregion


namespace Manager.Controls.Browser
{
    public partial class PATTableViewControl : BaseBrowser, ITableViewControl
    {
        #region Function View data stuff

        /// <summary>
        /// Sets the text shown in measurement grid cells, chosen by column name. The row is read
        /// from the view and not from e.Value alone, because the format depends on the row's
        /// ValueType and category. Any exception is logged and the cell keeps its default text.
        /// </summary>
        private void gridViewMeasurements_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            GridView gv = sender as GridView;
            if (gv == null)
            {

                return;
            }

            try
            {
                switch (e.Column.Name)
                {
                    case "gv3Value":
                    case "gv6Value":
                        {
                            if (e.Value == null)
                            {
                                return;
                            }

                            // ListSourceRowIndex is an index into the data source, so it is turned
                            // into a row handle before the row is fetched. Rows that are not
                            // ITableRowData keep their default text.
                            var curRow = gv.GetRow(gv.GetRowHandle(e.ListSourceRowIndex)) as ITableRowData;
                            if (curRow == null)
                            {
                                return;
                            }
                            // ValueType is stored as an int, so each case casts the
                            // DataHelper.Variants member to int before comparing.
                            switch (curRow.ValueType)
                            {
                                case (int)DataHelper.Variants.Double:
                                case (int)DataHelper.Variants.Int:
                                case (int)DataHelper.Variants.String:
                                    {
                                        // Double, Int and String values are rebuilt as a
                                        // StoredValue from the cell's string and then rendered
                                        // with the current UI culture.
                                        var storedValue = new StoredValue((e.Value).ToString());
                                        e.DisplayText = storedValue.ToString(System.Globalization.CultureInfo.CurrentCulture, true);
                                        break;
                                    }
                                case (int)DataHelper.Variants.Boolean_TrueFalse:
                                    // The boolean variants parse curRow.Value and not e.Value. A
                                    // value that does not parse shows as an empty cell, never as
                                    // its raw text.
                                    if (InterLayer.BooleanDataTypeParsers.TryParse((curRow.Value).ToString(), out InterLayer.TrueFalseBool tfb))
                                    {
                                        e.DisplayText = tfb.ToString();
                                    }
                                    else
                                    {
                                        e.DisplayText = "";
                                    }
                                    break;
                                case (int)DataHelper.Variants.Boolean_YesNo:
                                    if (InterLayer.BooleanDataTypeParsers.TryParse((curRow.Value).ToString(), out InterLayer.YesNoBool ynb))
                                    {
                                        e.DisplayText = ynb.ToString();
                                    }
                                    else
                                    {
                                        e.DisplayText = "";
                                    }
                                    break;
                                case (int)DataHelper.Variants.Boolean_PassFail:
                                    if (InterLayer.BooleanDataTypeParsers.TryParse((curRow.Value).ToString(), out InterLayer.PassFailBool pfb))
                                    {
                                        e.DisplayText = pfb.ToString();
                                    }
                                    else
                                    {
                                        e.DisplayText = "";
                                    }
                                    break;
                                default:
                                    // Every other variant shows the row value's Caption, mapped
                                    // through ValueToCaption for the row's ValueType.
                                    e.DisplayText = DatasourceHelper.ValueToCaption(curRow.Value.Caption, curRow.ValueType);
                                    break;
                            }
                            break;
                        }

                    case "gv3Status":
                    case "gv6Status":
                        {
                            var curRow = gv.GetRow(gv.GetRowHandle(e.ListSourceRowIndex)) as ITableRowData;

                            // Only EXCLUDED clears the status text. OK, ERR and any other status
                            // keep the grid's default text.
                            switch (curRow.Status.Value)
                            {
                                case GeneralStatus.OK:
                                case GeneralStatus.ERR:
                                    break;
                                case GeneralStatus.EXCLUDED:
                                    e.DisplayText = string.Empty;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        }
                    case "gv3Name":
                    case "gv6Name":
                        {
                            var row = (sender as GridView).GetRow((sender as GridView).GetRowHandle(e.ListSourceRowIndex)) as ITableRowData;
                            // Limit captions are appended only for rows in the Results category. A
                            // null row fails the comparison through ?. and keeps its default text.
                            if (row?.CategoryIndex == DataHelper.CategoryIndex.Results) //result view
                            {                              
                                var appendeResultLimit = "";

                                if (row.BaseObject is MeasurementInterlayerObject mObj)
                                {
                                    // Gathers the result limits first and then the sub-result
                                    // limits, keeping only those whose Identifier equals the row's
                                    // ObjectId, so the captions appear in that order.
                                    var validResultLimits = new List<ResultLimitWithComparer>();
                                    validResultLimits.AddRange(
                                        mObj.BaseInterlayerObjectDefinition.ResultLimits.Where(y =>
                                            y.Identifier == row.ObjectId).ToList());
                                    validResultLimits.AddRange(
                                        mObj.BaseInterlayerObjectDefinition.SubResultLimits.Where(y =>
                                            y.Identifier == row.ObjectId).ToList());

                                    if (validResultLimits.Count > 0)
                                    {
                                        // Joins the captions with ", ". For example, limits
                                        // captioned "Low" and "High" on a row named "Temp" give
                                        // "Temp  (Low, High)". When no limit matches, the name is
                                        // left unchanged.
                                        foreach (var resultLimitWithComparer in validResultLimits)
                                        {
                                            if (appendeResultLimit.Length == 0)
                                            {
                                                appendeResultLimit = resultLimitWithComparer.Result.Caption;
                                            }
                                            else
                                            {
                                                appendeResultLimit = appendeResultLimit + ", " + resultLimitWithComparer.Result.Caption;
                                            }
                                        }

                                        e.DisplayText = e.Value?.ToString() + "  (" + appendeResultLimit + ")";
                                    }
                                }       
                            }

                            break;
                        }
                    case "gv3Category":
                        // The category cells show the translated form of the stored value, not the
                        // value itself.
                        e.DisplayText = ResourceDealer.ResourceDealerClass.GetTranslation(e.Value);
                        break;
                    case "gv6Category":
                        e.DisplayText = ResourceDealer.ResourceDealerClass.GetTranslation(e.Value);
                        break;
                }

            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on DisplayCustomText", ex);
            }
        }

        /// <summary>
        /// Handles the Load event of the Browser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void Browser_Load(object sender, EventArgs e)
        {

            try
            {
                // The tree list's data source is bound before the base load handler runs.
                SetTreeListDataSource();

                base.Browser_Load(sender, e);

                // The filter combo lists the FunctionViewMode values. It shows the HumanReadable
                // text, stores the Value and hides the column header.
                comboFilter.Properties.DataSource = ResourceDealer.ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(FunctionViewMode));
                comboFilter.Properties.DisplayMember = "HumanReadable";
                comboFilter.Properties.ValueMember = "Value";
                comboFilter.Properties.ShowHeader = false;

                comboFilter.Properties.NullText = "";
                // DropDownRows equals the number of modes, so the whole list shows without a
                // scroll bar. The prepared data source is built a second time just to count it.
                comboFilter.Properties.DropDownRows =
                    ResourceDealer.ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(FunctionViewMode)).Count;
                var lc = new LookUpColumnInfo("HumanReadable", 0)
                {
                    Alignment = DevExpress.Utils.HorzAlignment.Far
                };
                comboFilter.Properties.Columns.Add(lc);
                // Starts on ResultState. Unlike the grid handlers, which log and go on, any
                // failure here is wrapped and thrown again.
                comboFilter.EditValue = FunctionViewMode.ResultState;
            }
            catch (Exception ex)
            {
                throw new Exception("Error on Load TableView", ex);
            }
        }

        /// <summary>
        /// Row click for grids that can hold detail views.
        /// </summary>
        private void GridView_RowClick(object sender, RowClickEventArgs e)
        {
            var view = sender as GridView;
            // In a detail view the selected object is taken from the master row that owns it, not
            // from the detail row that was clicked. For a top-level view, the clicked row itself
            // is used.
            selectedIBaseObject = view.ParentView != null
                ? view.ParentView.GetRow(view.SourceRowHandle) as IBaseObject
                : view.GetRow(e.RowHandle) as IBaseObject;
            EnableCutAndPasteButtons();

            rowClickHandler(sender, e);
        }


        /// <summary>
        /// Row click for the measurement grid. It always takes the clicked row itself, even inside
        /// a detail view, and then runs the shared handling.
        /// </summary>
        private void GridView_MeasurementRowClick(object sender, RowClickEventArgs e)
        {
            var view = sender as GridView;
            selectedIBaseObject = view.GetRow(e.RowHandle) as IBaseObject;
            EnableCutAndPasteButtons();
            rowClickHandler(sender, e);
        }
        /// <summary>
        /// Shared click logic. The right button opens the context menu for the focused row, and the
        /// left button highlights that row's node in the tree.
        /// </summary>
        private void rowClickHandler(object sender, RowClickEventArgs e)
        {
            var view = sender as GridView;
            if (view == null)
            {
                return;
            }
            // A right click that comes less than 250 ms after the last accepted one is ignored.
            // For example, a second click after 180 ms returns at once, while one after 300 ms
            // goes on. The timestamp is updated only for accepted clicks.
            if (e.Button == MouseButtons.Right)
                {
                    if (gridRowClickTimestamp != null)
                    {
                        if (DateTime.UtcNow.Subtract((DateTime)gridRowClickTimestamp).TotalMilliseconds < 250)
                        {
                            return;
                        }
                    }

                    gridRowClickTimestamp = DateTime.UtcNow;

                    // Stores the grid, the focused row handle, the focused row and the parent's
                    // source row handle for the context menu commands to use. selectedIBaseObject
                    // is replaced only when the focused row is an IBaseObject, and otherwise keeps
                    // the value the row-click handler set.
                    focusedGrid = view;

                    resultRowClickedHandle = view.FocusedRowHandle;
                    focuseddetailedRow = view.GetRow(resultRowClickedHandle);
                    if (focuseddetailedRow is IBaseObject)
                    {
                        selectedIBaseObject = focuseddetailedRow as IBaseObject;
                    }

                    gridView1RowClickedHandle = view.SourceRowHandle;

                    // The menu commands are shown or hidden for the selected object before the
                    // popup opens at the current mouse position.
                    ShowOrHideContextMenuCommands(selectedIBaseObject);
                    gridContextMenu.ShowPopup(Control.MousePosition);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // Uses the focused row, not e.RowHandle. The row kinds are tested in this
                    // order and the first match wins. Each kind finds its tree node by a different
                    // id: TvdMask.TvData.Id, TreeVieeDataInfo.Id, or the TreeVieeDataInfo.Id of
                    // its BaseObject.
                    var detailedRow = view.GetRow(view.FocusedRowHandle);

                    if (detailedRow is IStructureBaseObject)
                    {
                        // The previous node is un-highlighted first. If the new id is not in
                        // treeListNodeDictionary, nothing is highlighted and _PrevTreeListNode
                        // keeps pointing at the old node.
                        TreeListHelper.ChangeForeColor(treeList1, _PrevTreeListNode, false);
                        if (treeListNodeDictionary.ContainsKey((detailedRow as IStructureBaseObject).TvdMask.TvData.Id))
                        {
                            _PrevTreeListNode = treeListNodeDictionary[(detailedRow as IStructureBaseObject).TvdMask.TvData.Id];
                            TreeListHelper.ChangeForeColor(treeList1, _PrevTreeListNode, true);
                        }
                    }
                    else if (detailedRow is IBaseObject)
                    {
                        TreeListHelper.ChangeForeColor(treeList1, _PrevTreeListNode, false);
                        if (treeListNodeDictionary.ContainsKey((detailedRow as IBaseObject).TreeVieeDataInfo.Id))
                        {
                            _PrevTreeListNode = treeListNodeDictionary[(detailedRow as IBaseObject).TreeVieeDataInfo.Id];
                            TreeListHelper.ChangeForeColor(treeList1, _PrevTreeListNode, true);
                        }
                    }
                    else if (detailedRow is ITableRowData)
                    {
                        TreeListHelper.ChangeForeColor(treeList1, _PrevTreeListNode, false);
                        if (treeListNodeDictionary.ContainsKey((detailedRow as ITableRowData).BaseObject.TreeVieeDataInfo.Id))
                        {
                            _PrevTreeListNode = treeListNodeDictionary[(detailedRow as ITableRowData).BaseObject.TreeVieeDataInfo.Id];
                            TreeListHelper.ChangeForeColor(treeList1, _PrevTreeListNode, true);
                        }
                    }
                }
        }
        /// <summary>
        /// Marks mouse presses on the empty area below the last row as handled, so the grid does
        /// not act on them.
        /// </summary>
        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            if ((sender as GridView).CalcHitInfo(e.X, e.Y).HitTest == GridHitTest.EmptyRow)
            {
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }
        /// <summary>
        /// Draws the line chart icon and the child values, if available
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {            
            try
            {
                // Paints the value cells only. Other columns get the default painting.
                var gv = sender as GridView;
                if (gv == null)
                {
                    return;
                }
                switch (e.Column.Name)
                {
                    case "gv3Value":
                    case "gv6Value":
                        {
                            Rectangle rect = e.Bounds;
                            var ftr = gv.GetRow(e.RowHandle) as ITableRowData;
                            if (ftr == null)
                            {
                                // A value cell whose row is not ITableRowData throws here. The
                                // catch below logs the exception, so the cell falls back to
                                // default painting.
                                throw new ArgumentNullException("FunctionViewValue");
                            }

                            if (ftr is GraphTableRowData)
                            {
                                // Graph rows get a line-chart icon at the cell's top-left corner,
                                // and Handled stops the default text from being drawn. The
                                // child-value drawing below still runs.
                                e.Cache.DrawImage(Resources.stats_line_chart_16, e.Bounds.Location);
                                e.Handled = true;
                            }

                            var tempFtr = ftr;
                            bool firsttime = true;
                            // The parent's own value is drawn once, 2 px down in 8 pt. Each
                            // child's "Caption: Value" is then drawn another 15 px lower in 7 pt.
                            // For example, with one child the parent text sits at top+2 and the
                            // child at top+17. DisplayText is cleared so the default painting does
                            // not draw over these lines.
                            if (ftr.ChildViewValue != null)
                            {
                                while (tempFtr.ChildViewValue != null)
                                {
                                    e.DisplayText = "";

                                    if (firsttime)
                                    {
                                        rect.Offset(0, 2);
                                        e.Appearance.DrawString(e.Cache, tempFtr.Value.ToString(), rect,
                                            new Font("Helvetica", 8, FontStyle.Regular), new StringFormat());
                                    }

                                    rect.Offset(0, 15);      
                                    e.Appearance.DrawString(e.Cache, tempFtr.ChildViewValue.Caption + ": " + tempFtr.ChildViewValue.Value, 
                                        rect, new Font("Helvetica", 7, FontStyle.Regular), new StringFormat());

                                    tempFtr = tempFtr.ChildViewValue;
                                    firsttime = false;
                                }
                            }

                            // A row with no value is painted as an empty cell and marked handled.
                            if (ftr.Value == null)
                            {
                                e.Appearance.DrawString(e.Cache, "", e.Bounds);
                                e.Handled = true;
                            }

                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on custom draw cell on grid", ex);
            }
        }

        /// <summary>
        /// Makes room for the lines drawn by GridView_CalcRowHeight's sibling, the custom-draw
        /// handler. Each link in the ChildViewValue chain adds 18 px, so a row with two chained
        /// children grows by 36 px. Rows that are not ITableRowData keep their height.
        /// </summary>
        private void GridView_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
            try
            {
                var gv = sender as GridView;
                if (gv == null)
                {
                    return;
                }
                var ftr = gv.GetRow(e.RowHandle) as ITableRowData;

                if (ftr != null)
                {
                    var tempFtr = ftr;
                    while (tempFtr.ChildViewValue != null)
                    {
                        e.RowHeight = e.RowHeight + 18;
                        tempFtr = tempFtr.ChildViewValue;
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on calculate row height", ex);
            }
        }

        /// <summary>
        /// Does nothing when mRowViewData is null. With showGraphs, the function editor and one
        /// graph form per Graphs row are opened as MDI children of a modal container. Without it,
        /// non-medical regions get the modal function editor, and medical regions get the
        /// EditFunction wizard on the object's Xml. A cancelled wizard returns before anything is
        /// rebuilt. Every other path rebuilds the object from its XML and refreshes the tree node,
        /// its parent and the grid. Errors are logged.
        /// </summary>
        private void ShowEditFunctionDialog(MeasurementInterlayerObject mRowViewData, ITableRowData focusedFunctionViewValue, bool showGraphs, bool showCommitBtn)
        {
            RibbonForm activeEditView = null;
            try
            {
                if (mRowViewData != null)
                {
                    var objViewData = new ObjectFunctionViewData(mRowViewData, Constants.CurrentRegion);

                    if (showGraphs)
                    {
                        using (var editFunctionContainer = new EditFunctionContainer(objViewData.TreeVieeDataInfo))
                        {
                            var curEditFunction = new EditFunctionNew(objViewData, focusedFunctionViewValue, GridControl1, false, FunctionControlEditMode.UpdateTableViewAfterEditWithGraphs);

                            curEditFunction.ShowRibbonCommitBtn(showCommitBtn);

                            curEditFunction.MdiParent = editFunctionContainer;

                            curEditFunction.HideEditButtons();

                            curEditFunction.Show();
                            // The function editor becomes the active child unless the focused row
                            // is in the Graphs category.
                            if (!(focusedFunctionViewValue?.CategoryIndex ==
                                  DataHelper.CategoryIndex.Graphs))
                            {
                                activeEditView = curEditFunction;
                            }

                            // Graph forms are created only when at least one Graphs row has Xml.
                            // After that, every Graphs row gets a form.
                            if (mRowViewData.RowDataSets.Any(x =>
                                        x.CategoryIndex == DataHelper.CategoryIndex.Graphs && x.Xml != null))
                            {
                                foreach (var tableRowData in mRowViewData.RowDataSets.Where(x =>
                                        x.CategoryIndex == DataHelper.CategoryIndex.Graphs))
                                {
                                    var curGraphRibbonForm = new GraphRibbonForm(tableRowData);
                                    curGraphRibbonForm.MdiParent = editFunctionContainer;

                                    curGraphRibbonForm.Show();

                                    if (activeEditView == null)
                                    {

                                        // This is reached only when the focused row is a graph, so
                                        // focusedFunctionViewValue is not null here. The graph
                                        // form whose ObjectId matches the focused row becomes the
                                        // active child.
                                        if (tableRowData.ObjectId == focusedFunctionViewValue.ObjectId)
                                        {
                                            activeEditView = curGraphRibbonForm;
                                        }
                                    }
                                }
                            }

                            // If no graph form matched, activeEditView is still null when it is
                            // passed to the container.
                            editFunctionContainer.SetSelectedMdiChild(activeEditView);

                            editFunctionContainer.ShowDialog();
                        }
                    }
                    else
                    {
                        if (!MoUtils.IsMedicalRegion(Constants.CurrentRegion))
                        {
                            var curEditFunction = new EditFunctionNew(objViewData, focusedFunctionViewValue, GridControl1, false, FunctionControlEditMode.UpdateTableViewAfterEdit);

                            curEditFunction.ShowDialog();
                        }
                        else
                        {
                            var efWizard = new EditFunction().WithValue(mRowViewData.Xml);

                            //dirty hack to disable editing in autotests
                            if (mRowViewData.TreeVieeDataInfo.ObjectOwner is TVDAutotest)
                            {
                                efWizard.ForView();
                            }

                            // Cancelling, or closing with no function element, leaves the object
                            // as it was and skips the refresh.
                            if (efWizard.ShowDialog() == DialogResult.Cancel || efWizard.FunctionElement == null)
                            {
                                return;
                            }

                            // An accepted wizard writes the new element into the tree data and
                            // copies the object's status onto it.
                            mRowViewData.TreeVieeDataInfo.Element = efWizard.FunctionElement;
                            mRowViewData.TreeVieeDataInfo.Status = mRowViewData.Status;
                        }
                    }
                    mRowViewData.CreateFromXMLData();
                    // The edited node and its parent are both refreshed, because the parent's
                    // display depends on its children. FindNodeByKeyID is called again for the
                    // parent.
                    treeList1.RefreshNode(treeList1.FindNodeByKeyID(mRowViewData.TreeVieeDataInfo.Id));
                    treeList1.RefreshNode(treeList1.FindNodeByKeyID(mRowViewData.TreeVieeDataInfo.Id).ParentNode);
                    RefreshGridView();
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Show Edit function form error", ex);
            }
        }

        /// <summary>
        /// Delegates the edit to the helper, then refreshes the inspection's tree node and its
        /// parent. The grid itself is not refreshed here.
        /// </summary>
        private void ShowEditInspectionForm(InspectionViewObject inspection, bool editable = true)
        {
            Manager.Helpers.TableViewControlHelper.ShowEditInspectionForm(inspection, editable);
            treeList1.RefreshNode(treeList1.FindNodeByKeyID(inspection.TreeVieeDataInfo.Id));
            treeList1.RefreshNode(treeList1.FindNodeByKeyID(inspection.TreeVieeDataInfo.Id).ParentNode);
        }

        private void ShowCustomEditInspectionForm(CustomInspectionViewObject inspection, bool editable = true)
        {
            // Non-medical regions use the helper's custom inspection editor. Medical regions use
            // the EditFunction wizard on the inspection's element, following the same view-only,
            // cancel and write-back rules as the function editor.
            if (!MoUtils.IsMedicalRegion(Constants.CurrentRegion))
            {
                TableViewControlHelper.ShowCustomEditInspectionForm(inspection, editable);
            }
            else
            {
                var efWizard = new EditFunction().WithValue(inspection.TreeVieeDataInfo.Element);

                //dirty hack to disable editing in autotests
                if (inspection.TreeVieeDataInfo.ObjectOwner is TVDAutotest)
                {
                    efWizard.ForView();
                }

                if (efWizard.ShowDialog() == DialogResult.Cancel || efWizard.FunctionElement == null)
                {
                    return;
                }

                inspection.TreeVieeDataInfo.Element = efWizard.FunctionElement;
                inspection.TreeVieeDataInfo.Status = inspection.Status;
            }

            // Refreshes the detail view under resultRowClickedHandle in focusedGrid, which are the
            // values the last accepted right click stored. ?. skips this when no such detail view
            // is visible.
            focusedGrid.GetVisibleDetailView(resultRowClickedHandle)?.RefreshData();
            treeList1.RefreshNode(treeList1.FindNodeByKeyID(inspection.TreeVieeDataInfo.Id));
            treeList1.RefreshNode(treeList1.FindNodeByKeyID(inspection.TreeVieeDataInfo.Id).ParentNode);
        }

        /// <summary>
        /// Sets the text shown in inspection grid cells for the status and name columns. Errors are
        /// logged.
        /// </summary>
        private void GridViewInspections_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            var gv = sender as GridView;
            if (gv == null)
            {
                return;
            }
            var curRow = gv.GetRow(gv.GetRowHandle(e.ListSourceRowIndex));
            try
            {
                switch (e.Column.Name)
                {
                    case "gv4Status":
                    case "gv7Status":
                        // IBaseObject rows show the Caption only when Value is an
                        // MPredefinedValue. Any other non-null value sets DisplayText to null, and
                        // a null value shows an empty cell. CIDRowObject rows show their value's
                        // Caption.
                        if (curRow is IBaseObject)
                        {
                            var curObjectViewObject = (IBaseObject)curRow;

                            if (curObjectViewObject?.Value == null)
                            {
                                e.DisplayText = "";
                                break;
                            }

                            e.DisplayText = (curRow as IBaseObject)?.Value is MPredefinedValue value ? value.Caption : null;
                            break;
                        }
                        if (curRow is CIDRowObject)
                        {
                            if ((curRow as CIDRowObject)?.Value == null)
                            {
                                e.DisplayText = "";
                                break;
                            }
                            e.DisplayText = (curRow as CIDRowObject).Value.Caption;
                            break;
                        }
                        // Rows of any other type keep the default status text.
                        break;
                    case "gv4Name":
                    case "gv7Name":
                        {   
                            if (curRow is IBaseObject)
                            {
                                if ((curRow as InspectionViewObject) != null)
                                {
                                    // Indents by nine spaces per LevelIndent. For example, a
                                    // LevelIndent of 2 puts 18 spaces before the name. Other
                                    // IBaseObject rows keep their default name.
                                    var intend = string.Concat(Enumerable.Repeat("         ", (curRow as InspectionViewObject).LevelIndent));
                                    e.DisplayText = intend + e.Value;
                                }

                                break;
                            }

                            if (curRow is CIDRowObject)
                            {
                                // CIDRowObject rows take their indent from their Definition and
                                // show their own Name instead of the cell value.
                                var intend = string.Concat(Enumerable.Repeat("         ", (curRow as CIDRowObject).Definition.LevelIndent));
                                e.DisplayText = intend + (curRow as CIDRowObject)?.Name;
                            }

                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error custom display text on view 3", ex);
            }
        }

        /// <summary>
        /// Hides ITableRowData rows whose value caption is empty or whose Visible flag is false.
        /// Graph rows, other row types and rows that pass are not marked handled, so the grid's
        /// normal filter decides for them.
        /// </summary>
        private void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {

            var gv = sender as GridView;
            var row = gv?.GetRow(gv.GetRowHandle(e.ListSourceRow));

            if (!(row is ITableRowData) || row is GraphTableRowData) { return; }

            if (string.IsNullOrEmpty((row as ITableRowData).Value.Caption) || !(row as ITableRowData).Visible)
            {
                e.Visible = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only sets ResetEditorEventHandlers to false when the filter dialog is shown. Nothing
        /// else in the dialog is changed.
        /// </summary>
        private void GridView1_CustomFilterDialog(object sender, CustomFilterDialogEventArgs e)
        {

            e.ResetEditorEventHandlers = false;
        }
        #endregion
    }
}
