/*
 * Gives a grid-and-tree browser control its print preview, context-menu visibility, grid
 * navigation, tooltip, edit, delete and expand/collapse commands. The handlers share the control's
 * selection state: focuseddetailedRow, selectedIBaseObject, focusedGrid and
 * resultRowClickedHandle. Edits and deletes are mirrored between the grid's
 * StructureBaseObjectList data source and the nodes of treeList1, which are found by the objects'
 * tree-data Id. After that, parent and tree statuses are recomputed, so the tree stays consistent
 * with the grid. Exceptions in most handlers are logged through MLogger rather than rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using CommonControls.Medical;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Measurement;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.Helpers;
using Manager.ReportWizard;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using static Manager.Util.MStructure;

namespace Manager.Controls.Browser
{
    public partial class PATTableViewControl : BaseBrowser, ITableViewControl
    {
        /// <summary>
        /// Collects a (user data, instrument) pair for each instrument of the tests and their
        /// nested objects. It picks a font when the culture is Korean, fills the operator, location
        /// and measurement parameters, builds the report over GridControl1 and opens the ribbon
        /// preview.
        /// </summary>
        protected override void ShowPrintPreview(bool printOnlySelectedRows)
        {
            var instruments = new List<Tuple<UserData, Instrument>>();

            // limits holds every single test of every structure object; inspections keeps only the
            // tests that carry a nested BaseObjectList, whose members are added below.
            IEnumerable<IBaseObject> limits = structureBaseObjectList.SelectMany(x => x.SingleTestCollection);
            IEnumerable<IBaseObject> inspections = structureBaseObjectList.SelectMany(x => x.SingleTestCollection).Where(y => y.BaseObjectList != null);

            // Union yields each object once under its default equality, so an object reached both
            // as a test and as a nested object contributes its instruments only once.
            foreach (var inspectionObject in limits.Union(inspections.SelectMany(z => z.BaseObjectList)))
            {
                // The virtual check applies to the object's whole instrument collection; if it
                // reports virtual, none of that object's instruments are listed.
                if (inspectionObject.TreeVieeDataInfo.HavingInstrumentData && !inspectionObject.TreeVieeDataInfo.GetInstrumentInfo().IsVirtual())
                {
                    foreach (var instrument in inspectionObject.TreeVieeDataInfo.GetInstrumentInfo())
                    {
                        var userData = inspectionObject.TreeVieeDataInfo.GetUserData();

                        // An unnamed user record falls back to the InstrumentUserName element of
                        // the instrument XML; a missing element yields null through ?. and leaves
                        // the name empty.
                        if (string.IsNullOrEmpty(userData.Name))
                        {
                            string name = instrument.XmlElement.Element(InstrumentUserName.StringValue)?.Value;
                            if (!string.IsNullOrEmpty(name))
                            {
                                userData.Name = name;
                            }
                        }

                        // One entry per instrument, so an object with two instruments adds two
                        // tuples that share the same user data lookup.
                        instruments.Add(new Tuple<UserData, Instrument>(userData, instrument));
                    }
                }
            }

            FontFamily koreanFont = null;
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Only the exact "ko-KR" culture name selects a Korean font, and the preview is
            // aborted with an exception before any report is built if none is installed.
            if (culture.Name == "ko-KR")
            {
                koreanFont = Helpers.FontHelper.GetKoreanFonts().FirstOrDefault();
                if (koreanFont == null)
                {
                    throw new System.Exception("Missing korean font");
                }
            }

            // RequestParameters = false makes the report open without asking the user for
            // parameter values; they are supplied through FillParameters instead.
            var report = new ResultsPrintPreviewHeaderXtraReport(this.GridControl1,printOnlySelectedRows, instruments, koreanFont)
            {
                RequestParameters = false
            };

            Dictionary<string, object> dictionary = new Dictionary<string, object>
            {
                { "Operator", ApplicationSettings.ApplicationSettingsPoco.Operator },
                { "Location", ApplicationSettings.ApplicationSettingsPoco.Location }
            };

            // The first single test whose tree data is a non-virtual TVDMeasurement supplies the
            // measurement header. The cast assumes such tree data is a TVDMeasurementWithUserData,
            // otherwise an InvalidCastException ends the preview.
            var printedObject = structureBaseObjectList.SelectMany(x => x.SingleTestCollection).FirstOrDefault(x => x.TreeVieeDataInfo is TVDMeasurement tvdMeasurement && !((TVDMeasurementWithUserData)(x.TreeVieeDataInfo as TVDMeasurement)).Instruments.IsVirtual());

            // With no qualifying measurement, the report receives only the Operator and Location
            // parameters.
            if (printedObject != null)
            {
                dictionary.Add("Measurement", printedObject.TreeVieeDataInfo);
            }

            // Parameters are filled before CreateDocument so the generated pages already contain
            // them.
            report.FillParameters(dictionary);
            report.CreateDocument();
            var printingSystem = new CommonControls.ExtendedControls.ReportPrintToolEx(report, false);
            // The printing command is set on the print tool's printing system before the preview
            // window is shown.
            DevHelper.PrintHelper.SetPrintingCommand(printingSystem.PrintingSystem);
            printingSystem.ShowRibbonPreview();
        }

        /// <summary>
        /// Sets the visibility of the Delete, Edit and Show Graphs items for the given selection.
        /// Delete ignores the argument and looks only at focuseddetailedRow.
        /// </summary>
        private void ShowOrHideContextMenuCommands(object selected)
        {
            contextBtnDelete.ShowIf(() => focuseddetailedRow is StructureBaseObject);
            // Edit is offered for base objects other than autotests and for table rows when the
            // first instrument is missing or virtual; a real first instrument, or any other
            // selection including null, hides it.
            contextBtnEdit.ShowIf(() =>
            {
                if (selected is IBaseObject iBaseObject)
                {
                    if (iBaseObject is AutotestlayerObject)
                    {
                        return false;
                    }
                                        
                    var valueX = iBaseObject.TreeVieeDataInfo.GetInstrumentInfo().FirstOrDefault();
                    return valueX == null || valueX != null && valueX.IsVirtual;
                }

                if (selected is ITableRowData itRowData)
                {
                    var valueX = itRowData.BaseObject.TreeVieeDataInfo.GetInstrumentInfo().FirstOrDefault();
                    return valueX == null || valueX != null && valueX.IsVirtual;
                }

                return false;
            });

            // Show Graphs needs at least one GraphTableRowData row for base objects (never for
            // autotest or inspection objects) and for table rows. Any other value, including null
            // from the column menu, shows it.
            contextBtnShowGraphs.ShowIf(() =>
            {
                return selected is IBaseObject ibo ? !(selected is AutotestlayerObject || selected is CustomInspectionViewObject || selected is InspectionViewObject) && ((IBaseObject)selected).RowDataSets.OfType<GraphTableRowData>().Any() :
                    selected is ITableRowData itrd ?  itrd.BaseObject.RowDataSets.OfType<GraphTableRowData>().Any() : true;
            });
        }

        /// <summary>
        /// For a column-header right-click, the control's own menu is shown at the mouse position,
        /// with null passed so Edit is hidden and Show Graphs is visible.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs args)
        {
            try
            {
                if (args.MenuType == GridMenuType.Column)
                {
                    ShowOrHideContextMenuCommands(null);
                    gridContextMenu.ShowPopup(Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("PATTableViewControl.gridView1_PopupMenuShowing", ex);
            }
        }

        /// <summary>
        /// Scrolls the newly focused row into view and refreshes the cut/paste buttons. Setting
        /// disabledAutoScrollingOnGridFocusChanged suppresses both steps.
        /// </summary>
        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
                if (view == null || disabledAutoScrollingOnGridFocusChanged)
                {
                    return;
                }

                view.MakeRowVisible(e.FocusedRowHandle);
                this.EnableCutAndPasteButtons();
            }
            catch (Exception ex)
            {
                MLogger.WriteError("PATTableViewControl.gridView_FocusedRowChanged", ex);
            }
        }

        /// <summary>
        /// Same scrolling when focus moves to another view such as an opened detail view, honouring
        /// the same suppression flag.
        /// </summary>
        private void gridControl1_FocusedViewChanged(object sender, DevExpress.XtraGrid.ViewFocusEventArgs e)
        {
            try
            {
                GridView gridView = e.View as GridView;
                if (gridView == null || disabledAutoScrollingOnGridFocusChanged)
                {
                    return;
                }

                gridView.MakeRowVisible(gridView.FocusedRowHandle);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("PATTableViewControl.gridControl1_FocusedViewChanged", ex);
            }
        }

        private void PATTableViewControl_ClientSizeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Right arrow expands a collapsed master row and Left collapses an expanded one; already
        /// matching states and other keys are left alone.
        /// </summary>
        private void gridView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
                if (view == null)
                {
                    return;
                }

                if (e.KeyCode == Keys.Right && !view.GetMasterRowExpanded(view.FocusedRowHandle))
                {
                    view.ExpandMasterRow(view.FocusedRowHandle);

                }
                else if (e.KeyCode == Keys.Left && view.GetMasterRowExpanded(view.FocusedRowHandle))
                {
                    view.CollapseMasterRow(view.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("PATTableViewControl.gridView_KeyDown", ex);
            }
        }

        private void gridContextMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            try
            {
                // Clear Filters appears only while a column filter or find-panel text is active;
                // Cut needs gridView1 focused with at least one selected row.
                clearFiltersButton.ShowIf(() => !gridView1.ActiveFilter.IsEmpty || !string.IsNullOrEmpty(gridView1.FindFilterText));
                btnCut.ShowIf(() => gridView1.IsFocusedView && gridView1.SelectedRowsCount > 0);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("PATTableViewControl.gridContextMenu_BeforePopup", ex);
            }
        }

        private void clearFiltersButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Both the column filter and the find-panel text are cleared, matching the two
                // conditions that make the button visible.
                gridView1.ActiveFilter.Clear();
                gridView1.ApplyFindFilter(string.Empty);
            }
            catch (Exception ex)
            {
                MLogger.WriteError("PATTableViewControl.gridContextMenu_BeforePopup", ex);
            }
        }

        private void contextBtnPrintSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The using block restores the cursor on every exit, including the early return when
            // nothing is selected.
            using (new WaitCursor())
            {
                List<IPrintable> printableLinks = new List<IPrintable>();
                // The grid itself is always the first printable, ahead of any graphs.
                printableLinks.Add(this.GridControl1);
                // Only the first selected row is printed with its graphs; with no selection,
                // nothing is printed.
                int[] selectedRows = gridView1.GetSelectedRows();
                if (selectedRows.Length == 0)
                {
                    return;
                }

                // Only the first selected row contributes graphs, one set per single test in
                // collection order. The row must be an IStructureBaseObject or the as-cast yields
                // null and the loop throws.
                foreach (var inspection in (gridView1.GetRow(selectedRows[0]) as IStructureBaseObject).SingleTestCollection)
                {
                    printableLinks.AddRange(TableViewControlHelper.CreateGraphForms(inspection).SelectMany(x => x.GetPrintableControls()));
                }

                // The preview header takes its data from selectedIBaseObject, which is the
                // control's selection state rather than the row read above.
                TableViewControlHelper.ShowPrintPreview(printableLinks, selectedIBaseObject.TreeVieeDataInfo);
            }
        }

        private void PATTableViewControl_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // The shared object list is disposed with the form and must not be used afterwards.
            this.structureBaseObjectList.Dispose();
        }

        /// <summary>
        /// Supplies tooltips only for the name columns of gridView3 and gridView6, showing the
        /// row's Description. Views and columns are matched by Name.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != this.GridControl1)
            {
                return;
            }

            ToolTipControlInfo info = null;

            GridView view = this.GridControl1.GetViewAt(e.ControlMousePosition) as GridView;
            if (view == null)
            {
                return;
            }

            GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo?.View == null)
            {
                return;
            }

            if (hitInfo.View.Name == this.gridView3.Name || hitInfo.View.Name == this.gridView6.Name)
            {
                if (hitInfo.Column?.Name == this.gv3Name.Name ||
                    hitInfo.Column?.Name == this.gv6Name.Name)
                {
                    ITableRowData data = hitInfo.View.GetRow(hitInfo.RowHandle) as ITableRowData;
                    if (data != null)
                    {
                        // The tooltip key joins hit test and row handle, e.g. "RowCell" and 5 give
                        // "RowCell5", so moving to another row changes the key and refreshes the
                        // tooltip.
                        info = new ToolTipControlInfo(hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString(), data.Description);
                    }
                }
            }

            // When nothing matched, e.Info is left as it was, so no tooltip is added here.
            if (info != null)
            {
                e.Info = info;
            }
        }

        /// <summary>
        /// Shows a hand cursor over value cells whose row is a GraphTableRowData, marking them as
        /// clickable; every other position resets the cursor to default.
        /// </summary>
        private void gridView3_MouseMove(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            GridHitInfo hitInfo = view.CalcHitInfo(e.X, e.Y);
            if (hitInfo == null)
            {
                view.GridControl.Cursor = Cursors.Default;
                return;
            }

            if (hitInfo.InRowCell)
            {
                // Either view's value column name is accepted regardless of which view raised the
                // event.
                if (hitInfo.Column?.Name == this.gv3Value.Name ||
                    hitInfo.Column?.Name == this.gv6Value.Name)
                {
                    if ((sender as GridView)?.GetRow(hitInfo.RowHandle) is GraphTableRowData)
                    {
                        view.GridControl.Cursor = Cursors.Hand;
                        return;
                    }
                }
            }

            view.GridControl.Cursor = Cursors.Default;
        }

        private void btnShowGraphs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Graph display is delegated with both the selected object and the focused detail row,
            // so the helper can choose which graphs to show.
            TableViewControlHelper.ShowGraphDialog(this.selectedIBaseObject, this.focuseddetailedRow);
        }

        /// <summary>
        /// Opens the editor matching the focused detail row's type, then updates the parent status
        /// and risk analysis, and refreshes the grids and the tree node status. The checks run in
        /// order, so a row matching an earlier type never reaches a later branch.
        /// </summary>
        private void btnEditMeasurement_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (focuseddetailedRow is ITableRowData rowData)
                {
                    // Table-row edits assume selectedIBaseObject is the owning measurement; a
                    // different type makes the cast throw, which the catch below logs.
                    MeasurementInterlayerObject tn = (MeasurementInterlayerObject)selectedIBaseObject;
                    this.ShowEditFunctionDialog(tn, rowData, false, true);
                    this.SetParentStatus(tn);
                    // The returned Task is not awaited, so the grid refresh below runs while the
                    // risk analysis update may still be in progress.
                    this.UpdateRiskAnalisysForRow(tn);
                }
                else if (focuseddetailedRow is InspectionViewObject || focuseddetailedRow is InspectionRowObject)
                {
                    InspectionViewObject tn = (InspectionViewObject)selectedIBaseObject;
                    ShowEditInspectionForm(tn, true);
                    this.SetParentStatus(tn);
                    this.UpdateRiskAnalisysForRow(tn);
                }
                else if (focuseddetailedRow is CustomInspectionViewObject)
                {
                    CustomInspectionViewObject tn = focuseddetailedRow as CustomInspectionViewObject;
                    ShowCustomEditInspectionForm(tn, true);
                    this.SetParentStatus(tn);
                    this.UpdateRiskAnalisysForRow(tn);
                }
                else if (focuseddetailedRow is CIDRowObject)
                {
                    // CIDRowObject edits only open the form; no parent status or risk analysis
                    // update follows for them.
                    TableViewControlHelper.ShowCustomEditInspectionForm((CustomInspectionViewObject)selectedIBaseObject, true);
                }
                else if (focuseddetailedRow is MeasurementInterlayerObject tn)
                {
                    this.ShowEditFunctionDialog(tn, null, false, true);
                    this.SetParentStatus(tn);
                    this.UpdateRiskAnalisysForRow(tn);
                }

                // After any branch, the clicked detail view is refreshed and groups are collapsed
                // and re-expanded. Then parent views update and the selected object's tree node
                // reloads its status.
                focusedGrid.GetVisibleDetailView(this.resultRowClickedHandle)?.RefreshData();
                focusedGrid?.CollapseAllGroups();
                focusedGrid?.ExpandAllGroups();
                focusedGrid?.RefreshData();
                this.focusedGrid?.UpdateParentViews();
                TreeListNode node = this.treeList1.FindNodeByKeyID(selectedIBaseObject.TreeVieeDataInfo.Id);
                treeList1.GetDataRecordByNode(node);
                this.GetTreeStatus().ReloadNodeStatus(node);
            }
            catch (Exception exp)
            {
                MLogger.WriteError("Error on function edit click", exp);
            }
        }

        /// <summary>
        /// Recomputes risk analysis for the tree parent of the given row. The row's Id must exist
        /// in treeList1, because the parent is read from the found node.
        /// </summary>
        private async Task UpdateRiskAnalisysForRow(IBaseObject row)
        {
            var parentRow = treeList1.FindNodeByKeyID(row.TreeVieeDataInfo.Id).ParentNode;
            var parentRowData = this.treeList1.GetDataRecordByNode(parentRow) as ITreeViewData;
            await this.UpdateRiskAnalysisData(new ITreeViewData[] { parentRowData }, true);
        }

        /// <summary>
        /// Only when the parent is an autotest is its status recomputed, by running
        /// SetParentNodesOperation over the parent's child nodes and copying the aggregated Status
        /// up.
        /// </summary>
        private void SetParentStatus(IBaseObject mRowViewData)
        {
            TreeListNode node = this.treeList1.FindNodeByKeyID(mRowViewData.TreeVieeDataInfo.Id);
            TreeListNode parentNode = node.ParentNode;
            ITreeViewData parentRowData = this.treeList1.GetDataRecordByNode(parentNode) as ITreeViewData;

            if (parentRowData is TVDAutotest)
            {
                //Set the status recursivelly for the parent
                var myTreeStatus = new SetParentNodesOperation(this.treeList1);
                if (parentNode != null)
                {
                    this.treeList1.NodesIterator.DoLocalOperation(myTreeStatus, parentNode.Nodes);
                }

                parentRowData.Status = myTreeStatus.Status;
            }
        }

        /// <summary>
        /// After confirmation, deletes a focused StructureBaseObject by removing its tree node
        /// first, then the grid row. All tree statuses are then reinitialized; other row types are
        /// ignored.
        /// </summary>
        private void contextBtnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!Prompt.ShowMessageBoxQuestion(Messages.DeleteNode))
            {
                return;
            }

            if (!(focuseddetailedRow is StructureBaseObject tn))
            {
                return;
            }

            TreeListNode node = this.treeList1.FindNodeByKeyID(tn.TvdMask.TvData.Id);
            this.treeList1.DeleteNode(node);
            (this.GridControl1.DataSource as StructureBaseObjectList).Remove(tn);
            this.GetTreeList().InitializeStatuses();
        }

        private void contextBtnDeleteAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!Prompt.ShowMessageBoxQuestion(Messages.DeleteAllItems))
            {
                return;
            }

            // Tree nodes are deleted while iterating the list, and the list is cleared only after
            // the loop, because changing it during foreach would throw.
            foreach (IStructureBaseObject row in this.GridControl1.DataSource as StructureBaseObjectList)
            {
                TreeListNode node = treeList1.FindNodeByKeyID((row as StructureBaseObject).TvdMask.TvData.Id);
                treeList1.DeleteNode(node);
            }

            this.GetTreeList().InitializeStatuses();
            (this.GridControl1.DataSource as StructureBaseObjectList).Clear();
        }

        /// <summary>
        /// Collapses every detail with layout suspended; errors are caught inside, so ResumeLayout
        /// always runs.
        /// </summary>
        private void btnCollapseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.GridControl1.SuspendLayout();
            using (new WaitCursor())
            {
                try
                {
                    this.gridView1.CollapseAllDetails();
                }
                catch (Exception exp)
                {
                    MLogger.WriteError("collapse all error : ", exp);
                }
            }
            this.GridControl1.ResumeLayout();
        }

        /// <summary>
        /// Expands every master row inside BeginUpdate/EndUpdate so the grid repaints once.
        /// </summary>
        private void btnExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.GridControl1.SuspendLayout();
            this.gridView1.BeginUpdate();
            using (new WaitCursor())
            {
                try
                {
                    // Data row indices 0..count-1 are used as row handles. With three rows and row
                    // 1 open, row 1 is closed and reopened while rows 0 and 2 are simply opened,
                    // so every row ends expanded.
                    int count = this.gridView1.DataRowCount;
                    for (int i = 0; i < count; i++)
                    {
                        if (this.gridView1.GetMasterRowExpanded(i))
                        {
                            this.gridView1.SetMasterRowExpanded(i, false);
                        }

                        this.gridView1.SetMasterRowExpanded(i, true);

                    }
                }
                catch (Exception exp)
                {
                    MLogger.WriteError("MasterRowExpanded error", exp);
                }
            }
            this.gridView1.EndUpdate();
            this.GridControl1.ResumeLayout();
        }

        /// <summary>
        /// When the grid becomes empty, the previously highlighted tree node gets its normal fore
        /// colour back and is forgotten.
        /// </summary>
        private void gridView1_DataSourceChanged(object sender, EventArgs e)
        {
            if ((sender as GridView).DataRowCount == 0)
            {
                TreeListHelper.ChangeForeColor(this.treeList1, this._PrevTreeListNode, false);
                this._PrevTreeListNode = null;
            }
        }

        /// <summary>
        /// Inspection rows use the "Values" relation and measurement rows "RowDataSets"; other rows
        /// keep the grid's default relation name.
        /// </summary>
        private void gridView2_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
        {
            object myRowView = (sender as GridView)?.GetRow(e.RowHandle);
            if (myRowView is InspectionViewObject || myRowView is CustomInspectionViewObject)
            {
                e.RelationName = "Values";
            }
            else if (myRowView is MeasurementInterlayerObject)
            {
                e.RelationName = "RowDataSets";
            }
        }

        /// <summary>
        /// Outside the medical region, each row type supplies its own child collection, with
        /// autotests exposing their nested objects. In the medical region, measurement and
        /// inspection rows get an empty list, so their details show nothing.
        /// </summary>
        private void gridView2_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            if (!MoUtils.IsMedicalRegion(Constants.CurrentRegion))
            {
                object myRowView = (sender as GridView)?.GetRow(e.RowHandle);
                if (myRowView is InspectionViewObject)
                {
                    e.ChildList = (myRowView as InspectionViewObject).Values;
                }
                else if (myRowView is MeasurementInterlayerObject)
                {
                    e.ChildList = (myRowView as MeasurementInterlayerObject).RowDataSets;
                }
                else if (myRowView is AutotestlayerObject)
                {
                    e.ChildList = (myRowView as AutotestlayerObject).BaseObjectList;
                }
                else if (myRowView is CustomInspectionViewObject)
                {
                    e.ChildList = (myRowView as CustomInspectionViewObject).Values;
                }
            }
            else
            {
                if (sender is GridView view)
                {
                    object myRowView = view.GetRow(e.RowHandle);
                    if (myRowView is MeasurementInterlayerObject ||
                        myRowView is InspectionViewObject ||
                        myRowView is CustomInspectionViewObject)
                    {
                        e.ChildList = new List<object>();
                    }
                }
            }
        }

        /// <summary>
        /// Mouse-downs on a detail area are marked handled, so the grid's default mouse handling
        /// skips them.
        /// </summary>
        private void gridView2_MouseDown(object sender, MouseEventArgs e)
        {
            var gridView = sender as GridView;
            var info = gridView.CalcHitInfo(e.X, e.Y);
            if (info.HitTest == GridHitTest.Detail)
            {
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }
    }
}
