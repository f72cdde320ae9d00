/*
 * Keeps a master-detail grid in step with a tree list. When a tree node is selected,
 * RefreshGridView binds the grid to one row object per appliance-type structure node below the
 * node found by FindParentNodeByType. Each row holds the node's measurements, inspections and
 * autotests as detail rows. While the rows are built, treeListNodeDictionary maps every data Id to
 * its tree node, so filter highlighting, focus marking and ExpandGridRow can get from a grid row
 * back to the tree. Toolbar check items switch the find panel, auto filter row and custom filter
 * panel, and the retest-duration button writes a month count into every listed structure object.
 */
namespace Manager.Controls.Browser
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Data.Extensions;
    using DevExpress.Utils;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTreeList.Nodes;
    using Manager.Controls.Browser.Filters;
    using Manager.Database;
    using Manager.Database.GUIDataHelper;
    using Manager.Database.Interfaces;
    using Manager.DevHelper;
    using Manager.Helpers;
    using Manager.Util;
    using Manager.WindowsComponents;
    using ResourceDealer;

    public partial class PATTableViewControl : BaseBrowser, ITableViewControl
    {
        /// <summary>
        /// Turning the find panel on unchecks both the custom filter and the row filter items, so
        /// the find panel is not shown together with either of them. Turning it off leaves the
        /// other two items as they are.
        /// </summary>
        private void chkFindPanel_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.gridView1.OptionsFind.AlwaysVisible = ((DevExpress.XtraBars.BarCheckItem)sender).Checked;
            if (((DevExpress.XtraBars.BarCheckItem)sender).Checked)
            {
                this.chkCustomFilter.Checked = false;
                this.chkRowFilter.Checked = false;
            }
        }

        /// <summary>
        /// Turning on the auto filter row unchecks only the find panel item; the custom filter item
        /// is not touched, so those two can be on together.
        /// </summary>
        private void chkRowFilter_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.gridView1.OptionsView.ShowAutoFilterRow = ((DevExpress.XtraBars.BarCheckItem)sender).Checked;
            if (((DevExpress.XtraBars.BarCheckItem)sender).Checked)
            {
                this.chkFindPanel.Checked = false;
            }
        }

        /// <summary>
        /// Shows or hides the custom filter panel; showing it also unchecks the find panel item,
        /// matching the rule kept by chkFindPanel_CheckedChanged.
        /// </summary>
        public void ToggleFilterControl(bool value)
        {
            this.pnlFilter.Visible = value;
            if (value)
            {
                this.chkFindPanel.Checked = false;
            }
        }

        private void chkCustomFilter_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ToggleFilterControl(((DevExpress.XtraBars.BarCheckItem)sender).Checked);
        }

        /// <summary>
        /// Node and Action are set only by the first event that has this action value while Node is
        /// still null; after that the stored pair is kept.
        /// </summary>
        private void FilterChanged(object sender, DevExpress.XtraEditors.FilterChangedEventArgs e)
        {
            if (Node == null && e.Action == (DevExpress.XtraEditors.FilterChangedAction)2)
            {
                Node = e.CurrentNode;
                Action = e.Action;
            }
            else
            {
                e = new DevExpress.XtraEditors.FilterChangedEventArgs(this.Action, this.Node);
            }
        }

        /// <summary>
        /// Also called with a null EventArgs from RefreshGridControl after each rebind, so
        /// highlighting and the row count follow the new rows as well as filter changes.
        /// </summary>
        private void GridView1_ColumnFilterChanged(object sender, EventArgs e)
        {
            if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView gridView))
            {
                return;
            }

            // Re-applying the current find text makes the find filter take effect again after the
            // column filter changed.
            gridView.ApplyFindFilter(gridView.FindFilterText);

            string filterText = this.gridView1.FindFilterText;
            // The highlight on the rows matched last time is cleared first, so only current
            // matches stay marked; e.g. text "A" marks rows 1 and 3, changing it to "AB" clears
            // both and then marks only the rows still shown.
            if (this._prevFilteredRows != null)
            {
                foreach (var item in this._prevFilteredRows)
                {
                    changeBackColor(item, false);
                }
            }

            if (string.IsNullOrEmpty(filterText))
            {
                this._prevFilteredRows = null;
            }
            else
            {
                // The list is kept so the next call, or RefreshGridControl, can clear exactly
                // these highlights.
                this._prevFilteredRows = GetVisibleRows();
                foreach (var item in this._prevFilteredRows)
                {
                    changeBackColor(item, true);
                }
            }

            if (gridView.IsFocusedView)
            {
                // The indexer needs the focused row's Id to be a key in treeListNodeDictionary; if
                // it is missing, a KeyNotFoundException is thrown.
                if (gridView.GetRow(gridView.FocusedRowHandle) is IStructureBaseObject item)
                {
                    // The previous node's fore color is reset before the new node is marked, so
                    // only one tree node carries the mark at a time.
                    TreeListHelper.ChangeForeColor(this.treeList1, this._PrevTreeListNode, false);
                    this._PrevTreeListNode = this.treeListNodeDictionary[item.TvdMask.TvData.Id];
                    TreeListHelper.ChangeForeColor(this.treeList1, this._PrevTreeListNode, true);
                }
            }

            // DataRowCount counts the data rows left after filtering, so the label shows the
            // filtered count.
            this.lblRowCount.Text = ResourceDealer.Properties.Resources.RowCount + ": " + this.gridView1.DataRowCount.ToString();
        }

        /// <summary>
        /// Rows whose Id has no tree node in the dictionary are skipped. Expanding the node and
        /// calling RefreshNode makes the changed background visible right away.
        /// </summary>
        private void changeBackColor(IStructureBaseObject item, bool isChanged)
        {
            if (this.treeListNodeDictionary.TryGetValue(item.TvdMask.TvData.Id, out MyTreeListNode node))
            {
                node.ChangeBackgroundColor = isChanged;
                node.Expanded = true;
                this.treeList1.RefreshNode(node);
            }
        }

        /// <summary>
        /// Row handles 0 to DataRowCount - 1 are the data rows that pass the current filters, in
        /// their displayed order.
        /// </summary>
        private List<IStructureBaseObject> GetVisibleRows()
        {
            List<IStructureBaseObject> items = new List<IStructureBaseObject>();
            for (int i = 0; i < this.gridView1.DataRowCount; i++)
            {
                items.Add(this.gridView1.GetRow(i) as IStructureBaseObject);
            }

            return items;
        }

        /// <summary>
        /// The dialog opens with the duration read from the first row. On OK, every data row that
        /// holds a TVDStructureObject gets the new retest period and is marked modified. Its
        /// expiration date becomes the test date plus that many months; e.g. 12 months moves it to
        /// one year after the test date.
        /// </summary>
        private void setRetestDurationButton_Click(object sender, EventArgs e)
        {
            using (CommonControls.Forms.SelectDurationForm selectForm = new CommonControls.Forms.SelectDurationForm(this.GetCurrentRetestDuration()))
            {
                var form = FindForm();
                var result = selectForm.ShowDialog(form);
                if (result == DialogResult.OK)
                {
                    int monthDuration = selectForm.SelectedMonths;
                    for (int i = 0; i < this.gridView1.DataRowCount; i++)
                    {
                        var data = this.gridView1.GetRow(i) as IStructureBaseObject;
                        if (data != null)
                        {
                            // An exception for one row is caught and dropped, so the loop goes on
                            // with the next row.
                            try
                            {
                                var obj = data.TvdMask.TvData as TVDStructureObject;
                                if (obj == null)
                                {
                                    continue;
                                }
                                TVDStructureObject.SetRetestPeriod(obj, monthDuration);
                                obj.IsModified = true;
                                // The "?? """ turns a missing test date into an empty string,
                                // which TryParse rejects; the retest period is then still stored,
                                // but the expiration date is left unchanged.
                                if (DateTime.TryParse(obj.GetXElementValue(((int)StructureTranslator.Enums.En.Properties.TestDate).ToString()) ?? "", out var dt))
                                {
                                    // Only the date part is kept, so any time of day in the parsed
                                    // test date is dropped before conversion.
                                    var nextTestDate = dt.AddMonths(monthDuration);
                                    obj.UpdateXElementValue(((int)StructureTranslator.Enums.En.Properties.ExpirationDate).ToString(), IxvoTro.StructureTranslator.Helpers.ElsalixDateTimeHelper.ToElsalixDateTime(nextTestDate.Date));
                                }
                            }
                            catch
                            {

                            }
                        }
                    }

                    // RefreshData shows the changed values; the focused tree node is then passed
                    // to treeList1_FocusedNodeChanged again so it handles the changed data.
                    this.gridView1.RefreshData();
                    if (this.treeList1.FocusedNode != null)
                    {
                        this.treeList1_FocusedNodeChanged(this.treeList1, this.treeList1.FocusedNode);
                    }
                }
            }
        }

        /// <summary>
        /// An empty grid gives false. Visible rows that are not StructureBaseObject are skipped, so
        /// a non-empty grid without any StructureBaseObject rows gives true. Otherwise the result
        /// is true only if every such row's ObjectID is in relevantApplianceStructureObjectIDs.
        /// </summary>
        private bool IsShowingOnlyPredefinedAppliances()
        {
            if (gridView1.RowCount == 0)
            {
                return false;
            }
            for (int i = 0; i < gridView1.RowCount; i++)
            {
                int handle = gridView1.GetVisibleRowHandle(i);
                if (!(gridView1.GetRow(handle) is StructureBaseObject row))
                {
                    continue;
                }
                if (!relevantApplianceStructureObjectIDs.Contains(row.TvdMask.TvData.ObjectID))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the first data row is read. The result defaults to 1, and parsed values below 1 are
        /// ignored; e.g. "24" gives 24, while "0", a missing value or a non-number gives 1.
        /// </summary>
        private int GetCurrentRetestDuration()
        {
            var duration = 1;
            if (this.gridView1.DataRowCount > 0)
            {
                var data = this.gridView1.GetRow(0) as IStructureBaseObject;
                if (data != null)
                { 
                    var obj = data.TvdMask.TvData as TVDStructureObject;
                    if (obj == null)
                    {
                        return duration;
                    }
                    if (int.TryParse(obj.GetXElementValue(215.ToString()) ?? "", out var currentDuration))
                    {
                        if (currentDuration >= 1)
                        {
                            duration = currentDuration;
                        }
                    }
                }
            }

            return duration;
        }   
        private Dictionary<string, List<TreeListNode>> groupedSelectionDictionary = new Dictionary<string, List<TreeListNode>>();
        private readonly List<DevExpress.XtraBars.BarButtonItem> filterListPopupMenuItems = new List<DevExpress.XtraBars.BarButtonItem>();

        public List<Filter> Filters { get; set; } = new List<Filter>();

        /// <summary>
        /// Used only by IsShowingOnlyPredefinedAppliances. It has 7 ids and is not the same set as
        /// applianceTypeStructureObjectIds: it contains 125, which that array lacks, and lacks 109
        /// to 118.
        /// </summary>
        private readonly HashSet<int> relevantApplianceStructureObjectIDs = new HashSet<int>
        {
            35,
            42,
            76,
            78,
            80,
            82,
            125
        };

        /// <summary>
        /// The one list instance bound to GridControl1. It is reused on every refresh: DisposeItems
        /// runs on it before the new rows are added.
        /// </summary>
        private readonly StructureBaseObjectList structureBaseObjectList = new StructureBaseObjectList();
        /// <summary>
        /// Used twice in RefreshGridControl: to look up the appliance ancestor of the selected node
        /// and to choose which descendants become grid rows.
        /// </summary>
        private readonly int[] applianceTypeStructureObjectIds = {35,
            42,
            76,
            78,
            80,
            82,
            109,
            111,
            113,
            115,
            117,
            118
        };

        /// <summary>
        /// Maps a data Id to its tree node for each grid row and for its measurements, inspections,
        /// autotests and autotest children. It is cleared and refilled by RefreshGridControl, and
        /// Dictionary.Add throws if an Id comes twice.
        /// </summary>
        private readonly Dictionary<string, MyTreeListNode> treeListNodeDictionary = new Dictionary<string, MyTreeListNode>();

        /// <summary>
        /// The grid fills the control and pixel scrolling is off in all three views. Master-detail
        /// mode shows expandable detail rows. The list's structure ids are taken once from
        /// StructureHelper.
        /// </summary>
        public PATTableViewControl()
        {
            this.InitializeComponent();
            Initialize();
            GridControl1.Dock = DockStyle.Fill;
            gridView1.VertScrollVisibility = ScrollVisibility.Auto;
            gridView1.HorzScrollVisibility = ScrollVisibility.Auto;
            gridView1.OptionsBehavior.AllowPixelScrolling = DefaultBoolean.False;
            gridView2.OptionsBehavior.AllowPixelScrolling = DefaultBoolean.False;
            gridView5.OptionsBehavior.AllowPixelScrolling = DefaultBoolean.False;

            gridView1.OptionsDetail.EnableMasterViewMode = true;
            gridView1.OptionsView.ShowDetailButtons = true;

            structureBaseObjectList.StructureObjectIds = StructureHelper.StructureParameterIds.ToList();
        }

        public DevExpress.XtraGrid.GridControl GetGridControl()
        {
            return this.GridControl1;
        }

        public int MaximumItemNumberForReport
        {
            get
            {
                return 500;
            }
        }

        /// <summary>
        /// The data source and handler are set up only outside the designer. The ElementMerged
        /// handler passes the merged element to RiskAnalysisCachedObj only when the cache exists
        /// and IsRiskAnalysisAvailable is true.
        /// </summary>
        public PATTableViewControl(ListTreeViewData data) : this()
        {
            if (!DesignMode)
            {
                DatasourceTv = data;
                DatasourceTv.ElementMerged += (o, e) =>
                {
                    if (RiskAnalysisCachedObj != null)
                    {
                        if (IsRiskAnalysisAvailable)
                        {
                            RiskAnalysisCachedObj.DataSourceAddNode(new List<ITreeViewData> { ((ElementMergedEventArgs)e).ElementToAdd });
                        }
                    }
                };
            }
        }

        /// <summary>
        /// The base refresh runs first. Automatic scrolling on grid focus changes is switched off
        /// during the rebuild and switched back on in the finally block, even after an error.
        /// Exceptions are logged, not rethrown, and EvaluateSetRetestDuration runs in every case.
        /// </summary>
        protected override void RefreshGridView(TreeListNode selectedNode)
        {
            base.RefreshGridView(selectedNode);
            try
            {
                disabledAutoScrollingOnGridFocusChanged = true;
                using (new WaitCursor())
                {
                    try
                    {
                        if (selectedNode != null)
                        {
                            this.RefreshGridControl(selectedNode);
                            var grid = ExpandGridRow(selectedNode);
                            if (grid != null)
                            {
                                // BeginInvoke posts the call to the message queue, so the row is
                                // scrolled into view only after this refresh has returned.
                                this.BeginInvoke((InvokeDelegate)(() => grid.MakeRowVisible(grid.FocusedRowHandle)));
                            }
                        }
                        else
                        {
                            // With no selected node, the grid is unbound and the property list is
                            // emptied.
                            GridControl1.DataSource = null;
                            this.PropertyItems.Items.Clear();
                        }
                    }
                    catch (ArgumentNullException err)
                    {
                        MLogger.WriteError("error on null linq ", err, true);
                    }
                    catch (System.Exception errLoop)
                    {
                        MLogger.WriteError("error on linq ", errLoop, true);
                    }
                }
            }
            catch (System.Exception err)
            {
                MLogger.WriteError((err.InnerException != null) ? err.InnerException.ToString() : null, true);
            }
            finally
            {
                disabledAutoScrollingOnGridFocusChanged = false;
            }

            EvaluateSetRetestDuration();
        }

        /// <summary>
        /// BeginUpdate is called when the source starts modifying and EndUpdate when it stops, so
        /// the grid redraws once after a batch of changes. A sender that is not a ListTreeViewData
        /// counts as not modifying and leads to EndUpdate.
        /// </summary>
        protected override void DatasourceTv_ModifingChanged(object sender, EventArgs e)
        {
            if ((sender as ListTreeViewData)?.Modifing ?? false)
            {
                this.GridControl1.BeginUpdate();
            }
            else
            {
                this.GridControl1.EndUpdate();
            }
        }

        /// <summary>
        /// Builds the grid rows from the tree. Old highlights are cleared, the dictionary and rows
        /// are rebuilt, the list is rebound and visible columns are set. Finally, the filter
        /// handler runs again to highlight the new rows.
        /// </summary>
        private void RefreshGridControl(TreeListNode selectedNode)
        {
            this.GridControl1.BeginUpdate();
            this.GridControl1.SuspendLayout();
            // This has to run before the dictionary is cleared, because changeBackColor finds each
            // node through it.
            if (_prevFilteredRows != null)
            {
                foreach (var item in this._prevFilteredRows)
                {
                    changeBackColor(item, false);
                }

                _prevFilteredRows.Clear();
            }

            treeListNodeDictionary.Clear();
            try
            {
                structureBaseObjectList.DisposeItems();
                // The node passed to GetChildrenToList is the one FindParentNodeByType returns for
                // the selected record's Id, the structure type and the appliance-type ids.
                TreeListNode applianceNode = this.FindParentNodeByType((this.treeList1.GetDataRecordByNode(selectedNode) as ITreeViewData)?.Id, typeof(Database.TVDStructureObject), applianceTypeStructureObjectIds);

                foreach (var item in GetChildrenToList(applianceNode, true).OfType<MyTreeListNode>())
                {
                    var data = treeList1.GetDataRecordByNode(item) as ITreeViewData;
                    // Only structure objects whose ObjectID is an appliance type become rows; all
                    // other descendants are skipped.
                    if (data is TVDStructureObject && applianceTypeStructureObjectIds.Contains(data.ObjectID))
                    {
                        // CreateIStructBaseObject adds the Ids of the node's test children to the
                        // dictionary; the row's own Id is added next. A duplicate Id throws and is
                        // wrapped below.
                        var structBaseObj = CreateIStructBaseObject(item, data);
                        structureBaseObjectList.Add(structBaseObj);
                        treeListNodeDictionary.Add(data.Id, item);
                    }
                }

                // Setting null first makes the grid take the same list instance as a new data
                // source instead of keeping its old binding.
                this.GridControl1.DataSource = null;
                this.GridControl1.DataSource = this.structureBaseObjectList;
                StructureHelper.ShowColumnsBasedOnFilter(this.gridView1, filterControl.FilterString);
            }
            catch (Exception exc)
            {
                throw new Exception("Error on refresh grid", exc);
            }
            finally
            {
                // These pair with BeginUpdate and SuspendLayout at the top, so the grid is
                // unlocked even when building the rows fails.
                this.GridControl1.ResumeLayout();
                this.GridControl1.EndUpdate();
                GridView1_ColumnFilterChanged(this.gridView1, null);
            }
        }

        /// <summary>
        /// Returns the view whose row matches the selected node, or null for the root level and for
        /// nodes that cannot be placed. A structure object expands its own row in gridView1. A
        /// measurement, inspection or autotest under a structure object expands its parent row and
        /// focuses it in the detail view. Deeper nodes recurse to their parent first.
        /// </summary>
        private GridView ExpandGridRow(TreeListNode selectedNode)
        {
            if (selectedNode == null || selectedNode.Level == 0)
            {
                return null;
            }

            var data = treeList1.GetDataRecordByNode(selectedNode) as ITreeViewData;
            if (data is TVDStructureObject)
            {
                gridView1.ExpandMasterRow<IStructureBaseObject>((item) => item.TvdMask.TvData.Id.Equals(data.Id));
                return this.gridView1;
            }

            if (data?.ObjectOwner is TVDStructureObject)
            {
                if (data is TVDMeasurement || data is TVDInspection || data is TVDAutotest)
                {
                    var handle = gridView1.ExpandMasterRow<IStructureBaseObject>((item) => item.TvdMask.TvData.Id.Equals(data.ParentID));
                    // A negative handle means no master row matched the parent Id.
                    if (handle < 0)
                    {
                        return null;
                    }
                    if (!(this.gridView1.GetDetailView(handle, this.gridView1.GetVisibleDetailRelationIndex(handle)) is GridView gridViewMeasurement))
                    {
                        return null;
                    }

                    int idx = -1;
                    gridViewMeasurement.BeginUpdate();
                    try
                    {
                        // The master row is read through its row handle, so sorting and filtering
                        // of the master grid are taken into account.
                        var bindingList = ((IStructureBaseObject)this.gridView1.GetRow(handle)).SingleTestCollection;
                        // The loop does not stop at a match, so idx ends as the last matching
                        // entry and every match is expanded.
                        for (int i = 0; i < bindingList.Count; i++)
                        {
                            if (bindingList[i].TreeVieeDataInfo.Id.Equals(data.Id))
                            {
                                idx = i;
                                gridViewMeasurement.ExpandMasterRow(idx);
                            }
                        }
                    }
                    finally
                    {
                        gridViewMeasurement.EndUpdate();
                    }

                    // With no match idx stays -1, and the detail view's focus is left unchanged.
                    if (idx >= 0)
                    { 
                        gridViewMeasurement.FocusedRowHandle = gridViewMeasurement.GetRowHandle(gridViewMeasurement.GetRowHandle(idx));
                    }

                    return gridViewMeasurement;
                }
            }

            // Each recursion step moves to the parent node, so it ends at level 0 or at a parent
            // Id missing from the dictionary.
            if (data != null)
            {
                if (this.treeListNodeDictionary.ContainsKey(data.ParentID))
                {
                    MyTreeListNode parentNode = this.treeListNodeDictionary[data.ParentID];
                    var grid = ExpandGridRow(parentNode);
                    if (!(grid?.DataSource is IBaseObjectBindingList parentGridDataSource))
                    {
                        return null;
                    }
                    // The parent's position in its detail list is used as the row handle for
                    // reading its own detail view.
                    var rHandle = parentGridDataSource.FindIndex((item) => item.TreeVieeDataInfo.Id.Equals(data.ParentID));

                    if (!(grid.GetDetailView(rHandle, grid.GetVisibleDetailRelationIndex(rHandle)) is GridView gridViewAutotest))
                    {
                        return null;
                    }

                    gridViewAutotest.FocusedRowHandle = gridViewAutotest.ExpandMasterRow<IBaseObject>((item) => item.TreeVieeDataInfo.Id.Equals(data.Id));
                    return gridViewAutotest;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds one grid row from a structure node. Its Status comes from SetParentNodesOperation
        /// run over the child nodes, and any property change refreshes the grid. Each direct child
        /// that is a measurement, custom inspection, inspection or autotest becomes a detail entry
        /// and is added to the dictionary. Other children are ignored.
        /// </summary>
        private IStructureBaseObject CreateIStructBaseObject(TreeListNode treelistNode, ITreeViewData data)
        {
            var structBaseObj = new StructureBaseObject(data, StructureHelper.StructureParameterIds);
            structBaseObj.StructurePath = GetTreePath(treelistNode);
            structBaseObj.ObjectName = data.Name;
            var operationToColorizeParentRow = new SetParentNodesOperation(this.treeList1);
            if (treelistNode != null)
            {
                this.treeList1.NodesIterator.DoLocalOperation(operationToColorizeParentRow, treelistNode.Nodes);
            }

            structBaseObj.Status = operationToColorizeParentRow.Status;
            structBaseObj.Properties.ListChanged += this.StructBaseObjPropertiesListChanged;
            try
            {
                if (treelistNode != null)
                {
                    foreach (TreeListNode item in treelistNode.Nodes)
                    {
                        if (this.treeList1.GetDataRecordByNode(item) is ITreeViewData dataOfNode)
                        {
                            if (dataOfNode is TVDMeasurement)
                            {
                                var structMeasrement = TableViewControlHelper.FillFunctionViewData(item, dataOfNode);
                                structBaseObj.SingleTestCollection.Add(structMeasrement);
                                treeListNodeDictionary.Add(dataOfNode.Id, (MyTreeListNode)item);
                            }
                            else if (dataOfNode is TVDCustomInspection)
                            {
                                var structMeasurementAndInspectionTogether = TableViewControlHelper.CreateCustomInspectionObject(treelistNode, dataOfNode);
                                structBaseObj.SingleTestCollection.Add(structMeasurementAndInspectionTogether);
                                treeListNodeDictionary.Add(dataOfNode.Id, (MyTreeListNode)item);
                            }
                            else if (dataOfNode is TVDInspection)
                            {
                                var structInspection = TableViewControlHelper.CreateInspectionObject(item, dataOfNode);
                                structBaseObj.SingleTestCollection.Add(structInspection);
                                treeListNodeDictionary.Add(dataOfNode.Id, (MyTreeListNode)item);
                            }
                            else if (dataOfNode is TVDAutotest)
                            {
                                // Each child node is paired with its data record, so one list
                                // feeds both the autotest object and the dictionary entries for
                                // its children.
                                var treeChildNodes = new List<Tuple<MyTreeListNode, ITreeViewData>>(item.Nodes.Select(node => new Tuple<MyTreeListNode, ITreeViewData>((MyTreeListNode)node, this.treeList1.GetDataRecordByNode(node) as ITreeViewData)));
                                var structAutotest = TableViewControlHelper.CreateAutotestObject(dataOfNode, treeChildNodes.Select(tuple => tuple.Item2).ToList());
                                structBaseObj.SingleTestCollection.Add(structAutotest);
                                treeListNodeDictionary.Add(dataOfNode.Id, (MyTreeListNode)item);
                                foreach (var element in treeChildNodes)
                                {
                                    treeListNodeDictionary.Add(element.Item2.Id, element.Item1);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Error on refresh grid", exc);
            }

            return structBaseObj;
        }

        /// <summary>
        /// A change to any row's property list refreshes the whole grid.
        /// </summary>
        private void StructBaseObjPropertiesListChanged(object sender, ListChangedEventArgs e)
        {
            this.gridView1.RefreshData();
        }

        /// <summary>
        /// Walks from the node up to the root and puts each node's column 1 text in front; e.g.
        /// root "Site", child "Room", node "Drill" gives "Site/Room/Drill". A null node gives an
        /// empty string.
        /// </summary>
        private static string GetTreePath(TreeListNode node)
        {
            string path = string.Empty;
            for (; node != null; node = node.ParentNode)
            {
                if (string.IsNullOrEmpty(path))
                {
                    path = node.GetDisplayText(1);
                }
                else
                {
                    path = path.Insert(0, node.GetDisplayText(1) + "/");
                }
            }

            return path;
        }

        /// <summary>
        /// The event args are read as DXMouseEventArgs. The result is true when the hit test at the
        /// mouse location gives one of the three listed values.
        /// </summary>
        private bool ClickedOnRowDetail(GridView view, EventArgs e)
        {
            DXMouseEventArgs args = e as DXMouseEventArgs;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = view.CalcHitInfo(args.Location);
            return hi.HitTest == (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest)14 ||
                   hi.HitTest == (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest)8 ||
                   hi.HitTest == (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest)17;
        }

        /// <summary>
        /// Stores the clicked view, focused row handle, focused row and source row handle in shared
        /// fields that the button handlers read. The owning row in the parent view decides the
        /// action: a row on a virtual instrument opens measurement editing, and any other row shows
        /// the graphs. Errors are logged.
        /// </summary>
        private void GridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView gridView))
                {
                    return;
                }

                focusedGrid = gridView;
                resultRowClickedHandle = focusedGrid.FocusedRowHandle;
                focuseddetailedRow = focusedGrid.GetRow(resultRowClickedHandle);
                gridView1RowClickedHandle = focusedGrid.SourceRowHandle;
                var row = focusedGrid.ParentView.GetRow(gridView1RowClickedHandle);

                if (row is IBaseObject baseObject)
                {
                    selectedIBaseObject = row as IBaseObject;
                    if (selectedIBaseObject.TreeVieeDataInfo.GetInstrumentInfo().IsVirtual())
                    {
                        btnEditMeasurement_ItemClick(null, null);
                    }
                    else
                    {
                        btnShowGraphs_ItemClick(null, null);
                    }

                }
            }
            catch (Exception exc)
            {
                MLogger.WriteError("error on double click", exc, true);
            }
        }

        /// <summary>
        /// focusedGrid is set even when the click hits one of the values tested by
        /// ClickedOnRowDetail and the handler returns early. Only the focused row itself is
        /// checked: virtual-instrument rows open measurement editing, and other rows do nothing.
        /// </summary>
        private void GridView_MeasurementDoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView gridView))
                {
                    return;
                }

                focusedGrid = gridView;

                if (ClickedOnRowDetail((DevExpress.XtraGrid.Views.Grid.GridView)sender, e))
                {
                    return;
                }
                resultRowClickedHandle = focusedGrid.FocusedRowHandle;
                focuseddetailedRow = focusedGrid.GetRow(resultRowClickedHandle);
                gridView1RowClickedHandle = focusedGrid.SourceRowHandle;

                if (focuseddetailedRow is IBaseObject)
                {
                    selectedIBaseObject = focuseddetailedRow as IBaseObject;
                    if (selectedIBaseObject.TreeVieeDataInfo.GetInstrumentInfo().IsVirtual())
                    {
                        btnEditMeasurement_ItemClick(null, null);
                    }

                }
            }
            catch (Exception exc)
            {
                MLogger.WriteError("error on double click", exc, true);
            }
        }

        /// <summary>
        /// Formulas of the expanded row are computed under a wait cursor; rows that are not
        /// IBaseObject are ignored, and errors are logged.
        /// </summary>
        private void gridView_MasterRowExpanded(object sender, DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventArgs e)
        {
            if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView gridView))
            {
                return;
            }

            var row = gridView.GetRow(e.RowHandle);
            using (new WaitCursor())
            {
                try
                {

                    (row as IBaseObject)?.CalculateFormulas();
                }
                catch (Exception exc)
                {
                    MLogger.WriteError("MasterRowExpanded error", exc, true);
                }
            }

        }
    }
}
