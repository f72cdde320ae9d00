/*
 * Implements deletion of tree nodes with undo support, the tree's right-click menu and drag
 * handling, and the property panel built from the focused node's structure-object ancestors.
 * Deletion saves the selected subtrees' records first, then passes UserActionManager one delegate
 * that deletes and one that rebuilds the nodes. On mouse-up the code sets focus and selection,
 * then calls the focused-node-changed handler and ShowItemLinks to set which menu items show or
 * are enabled. It then sets the PV buttons and the panel and curve Id fields from the focused
 * measurement. FillStructureObjects walks from a node up to the root and adds one SelectedObject
 * per plain structure object to PropertyItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonControls.Medical;
using DevExpress.Data;
using DevExpress.Printing.Utils;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Ion.Tools.Results;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.Util;
using Manager.Util.UndoRedo;
using Manager.WindowsComponents;
using ResourceDealer.Properties;

namespace Manager.Controls.Browser
{
    public partial class BaseBrowser : Browser, IUserActionManageble
    {
        public override void DeleteSelectedNodes()
        {
            // Despite its name, this list holds the top-level nodes, while the next list holds the
            // current selection.
            List<TreeListNode> selected = Enumerable.ToList(treeList1.Nodes);
            List<TreeListNode> focused = Enumerable.ToList(Enumerable.Select(treeList1.Selection, n => (TreeListNode)n));

            // When AreNodeListsEqual reports that the selection matches the top-level node list,
            // the user gets a warning and nothing is deleted.
            if (AreNodeListsEqual(selected, focused))
            {
                Prompt.ShowMessageBoxWarning(Messages.CanNotDeleteLastNode);
                return;
            }

            XtraMessageBoxArgs xtraMessageBoxArgs = new XtraMessageBoxArgs();
            xtraMessageBoxArgs.Text = Messages.DeleteNode;
            xtraMessageBoxArgs.Caption = Resources.DeletenodeCaption;
            // Only Yes and No are offered, and the Showing handler hides the form's control box,
            // so the dialog can only be answered through these two buttons.
            xtraMessageBoxArgs.Buttons = new DialogResult[] { DialogResult.Yes, DialogResult.No };
            xtraMessageBoxArgs.DefaultButtonIndex = 0;
            xtraMessageBoxArgs.Showing += (sender, e) =>
            {
                e.Form.Shown += (form, _) =>
                {
                    ((Form)form).ControlBox = false; // No close form button
                };
            };

            // Any answer other than Yes leaves the tree untouched, and no user action is recorded.
            if (XtraMessageBox.Show(xtraMessageBoxArgs) == DialogResult.Yes)
            {
                // The selected subtrees, the focused node's record and its index are captured before
                // deletion, because the undo delegate below rebuilds the nodes from these saved
                // values.
                var deletedRootNodes = Enumerable.ToList(Enumerable.Where(treeList1.Selection, n => !Enumerable.Any(treeList1.Selection, p => n.HasAsParent(p))));
                // Only nodes with no selected ancestor are kept as roots. If A and its child B are
                // both selected, only A is kept, because deleting A already removes B.
                var deletedRootsData = Enumerable.ToList(Enumerable.Select(deletedRootNodes, n => treeList1.GetDataRecordByNode(n) as ITreeViewData));
                var deletedNodesData = Enumerable.ToList(Enumerable.SelectMany(deletedRootNodes, n => GetDataRecordsFromChildNodes(n)));

                ITreeViewData expectedDeleteData = treeList1.GetDataRecordByNode(treeList1.FocusedNode) as ITreeViewData;
                // The focused node's record and its position among its siblings are stored so that
                // the undo delegate can put that node back at the same index.
                int expectedDeleteDataIndex = treeList1.GetNodeIndex(treeList1.FocusedNode);

                TreeStatus treeStatus = GetTreeStatus();

                UserActionManager.Do(new UserActionWithSavedValues<ITreeViewData, Tuple<IEnumerable<ITreeViewData>, ITreeViewData, int>>(expectedDeleteData,
                    new Tuple<IEnumerable<ITreeViewData>, ITreeViewData, int>(
                        deletedNodesData,
                        expectedDeleteData,
                        expectedDeleteDataIndex),
                    value =>
                    {
                        // The delete delegate. BeginUpdate here is paired with EndUpdate in the
                        // finally block, so tree repainting resumes even if deleting throws.
                        treeList1.BeginUpdate();

                        try
                        {
                            deletingNodes = true;
                            // The selection is rebuilt from the saved root Ids instead of using
                            // whatever is selected when the delegate runs, so the delegate always
                            // deletes the same subtrees. If an Id is no longer in the tree, the
                            // null node throws, and the catch block logs it and returns false.
                            treeList1.Selection.Clear();
                            foreach (ITreeViewData deletedRoot in deletedRootsData)
                            {
                                treeList1.FindNodeByFieldValue("Id", deletedRoot.Id).Selected = true;
                            }

                            var objs = Enumerable.ToList(Enumerable.Select(treeList1.Selection, treeNode => treeList1.GetDataRecordByNode(treeNode)));
                            // The records are removed from the risk-analysis cache before the tree
                            // nodes are deleted, while they can still be read from the selection.
                            RiskAnalysisCachedObj?.DataSourceRemoveNode(Enumerable.Cast<ITreeViewData>(objs));
                            treeList1.DeleteSelectedNodes();

                            return true;
                        }
                        catch (Exception ex)
                        {
                            MLogger.WriteError("error on DeleteSelectedNodes", ex);
                            return false;
                        }
                        finally
                        {
                            // The deletingNodes flag is true only while this deletion runs, and
                            // the finally block resets it whether the delegate succeeds or fails.
                            deletingNodes = false;
                            treeList1.EndUpdate();
                            treeList1.InitializeStatuses();

                            // The handler is called directly after deletion, so the views that
                            // depend on the newly focused node are refreshed.
                            treeList1_FocusedNodeChanged(treeList1, treeList1.FocusedNode);

                            UpdateRiskAnalysisData(DatasourceTv.SelectedElement);
                        }
                    },
                    tuple =>
                    {
                        #region Backup

                        // The restore delegate. Each saved record from the deleted subtrees is
                        // added back to the data source and moved into place, and its node is
                        // focused, expanded and registered in the tree status captured before
                        // deletion.
                        treeList1.BeginUpdate();

                        foreach (ITreeViewData data in tuple.Item1)
                        {
                            DatasourceTv.Add(data);

                            FindAndRelocateNode(data.Id, StructureObjectDataType.Node);

                            TreeListNode node = treeList1.FindNodeByFieldValue("Id", data.Id);
                            treeList1.FocusedNode = node;
                            treeList1.FocusedNode.Expanded = true;

                            treeStatus.AddNode(node);
                        }

                        // After all records are back, the node that was focused before deletion is
                        // moved to its saved sibling index. For example, if it was third among its
                        // siblings, it returns to index 2.
                        treeList1.SetNodeIndex(treeList1.FindNodeByFieldValue("Id", tuple.Item2.Id), tuple.Item3);

                        treeList1.EndUpdate();

                        UpdateRiskAnalysisData(DatasourceTv.SelectedElement);
                        
                        return true;

                        #endregion
                    }));
            }
        }

        public MyTreeList GetTreeList()
        {
            return treeList1;
        }

        protected TreeStatus GetTreeStatus()
        {
            return treeList1.TreeStatus;
        }

        /// <summary>
        /// The work is done by the three-argument overload. A failed result, or a successful result
        /// whose value is false, is returned without renaming the window or starting the scheduler.
        /// </summary>
        public async Task<Result<bool>> SaveDatabase(bool showSaveDialog)
        {
            var result = await SaveDatabase(showSaveDialog, DatasourceTv, SaveToDefaultIfNotSet);
            if (result.IsFailed || !result.Value)
            {
                return result;
            }

            Text = DatasourceTv.Name;
            if (DatasourceTv.DataStorageType == DataStorageType.LocalDB)
            {
                // For the LocalDB storage type, a scheduler is started after each successful save,
                // and its starter object is disposed as soon as StartScheduler returns.
                using (SchedulerStarter schedulerDataStore = new SchedulerStarter()) schedulerDataStore.StartScheduler();
            }

            return result;
        }

        /// <summary>
        /// Collects the nodes below a node depth-first in pre-order, with the node itself first if
        /// addSelf is true. The code does not descend into nodes whose record is a TVDAutotest or
        /// is null. For R &gt; A &gt; A1 with addSelf true, the result is [R, A, A1]; if R were an
        /// autotest, it would be [R].
        /// </summary>
        protected List<TreeListNode> GetChildrenToList(TreeListNode treeListNode, bool addSelf)
        {
            List<TreeListNode> nodes = new List<TreeListNode>();

            if (addSelf)
            {
                nodes.Add(treeListNode);
            }

            var data = treeList1.GetDataRecordByNode(treeListNode);
            if (data != null && !(data is TVDAutotest))
            {
                foreach (TreeListNode node in treeListNode.Nodes)
                {
                    nodes.Add(node);
                    nodes.AddRange(GetChildrenToList(node, false));
                }
            }

            return nodes;
        }

        private bool CanViewMeasurements(ITreeViewData data)
        {
            // The && binds tighter than ||. An autotest always qualifies, while a measurement or
            // inspection qualifies only if its owner is not an autotest. The region and visibility
            // checks must pass in both cases.
            return MoUtils.IsMedicalRegion(Constants.CurrentRegion) && DealerSpecificProperties.MainForm_bbiMeasurementsOrganizerVisibility &&
                   (data is TVDAutotest || (data is TVDMeasurement || data is TVDInspection) && !(data.ObjectOwner is TVDAutotest));
        }

        protected void TreeList_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (!(sender is TreeList treeList))
                {
                    return;
                }

                // Right-clicks are handled only without modifier keys and when the tree is not in
                // the middle of another operation such as dragging.
                if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None && treeList.State == TreeListState.Regular)
                {
                    TreeListNode hitNode = TreeListHelper.GetNodeAtPosition(treeList, treeList.PointToClient(MousePosition));
                    if (hitNode != null)
                    {
                        // A right-click on a node that is already selected keeps the
                        // multi-selection. The loop goes over a copy, so it does not enumerate the
                        // collection it modifies. A click on an unselected node focuses that node
                        // instead.
                        if (Enumerable.Any(treeList.Selection, node => node.Equals(hitNode)))
                        {
                            foreach (TreeListNode selectedNode in new List<TreeListNode>(treeList.Selection))
                            {
                                selectedNode.Selected = true;
                            }
                        }
                        else
                        {
                            treeList.FocusedNode = hitNode;
                        }

                        treeList1_FocusedNodeChanged(treeList, treeList.FocusedNode);
                        ShowItemLinks(treeList.GetDataRecordByNode(hitNode) as ITreeViewData);

                        treeListPopupMenu.ShowPopup(MousePosition);
                    }

                    // The PV button state below is reset and recomputed on every right-click,
                    // including one that hits no node.
                    btnPv.ShowIf(() => DealerSpecificProperties.MainForm_groupPVdbExplorerVisibility && IsPvFunctionalityAvailable);
                    btnPv.Enabled = true;
                    btnPostProcModule.Enabled = false;

                    // The counters and all four Id fields are cleared first, so Ids from an
                    // earlier right-click do not carry over when neither measurement case below
                    // applies.
                    CurveIuCounter = 0;
                    PanelCounter = 0;

                    StructurePanelId = string.Empty;
                    MeasPanelId = string.Empty;
                    StructureIuCurveId = string.Empty;
                    MeasIuCurveId = string.Empty;
                    ITreeViewData selectedTV = treeList1.GetDataRecordByNode(treeList.FocusedNode) as ITreeViewData;
                    TVDMeasurement measurementTvd = selectedTV as TVDMeasurement;
                    // For a focused measurement with ObjectID 252, the panel and curve Ids are
                    // filled only when exactly one sibling has ObjectID 255. With zero or two such
                    // siblings, the Ids stay empty and post-processing stays disabled.
                    if (measurementTvd != null && measurementTvd.ObjectID == 252 && treeList.FocusedNode.ParentNode.Nodes.Count(node => (treeList1.GetDataRecordByNode(node) as TVDMeasurement)?.ObjectID == 255) == 1)
                    {
                        TVDMeasurement measurementTvd255 = treeList.FocusedNode.ParentNode.Nodes.Select(node => treeList1.GetDataRecordByNode(node) as TVDMeasurement).FirstOrDefault(measurement => measurement?.ObjectID == 255);
                        if (measurementTvd255 != null)
                        {
                            MeasIuCurveId = measurementTvd255.Id;
                            StructureIuCurveId = measurementTvd255.ParentID;
                            MeasPanelId = measurementTvd.Id;
                            StructurePanelId = measurementTvd.ParentID;
                            btnPv.Enabled = true;
                            btnPostProcModule.Enabled = true;
                        }
                    }

                    TVDMeasurement tvdMeasurment255 = selectedTV as TVDMeasurement;
                    if (tvdMeasurment255 != null && tvdMeasurment255.ObjectID == 255)
                    {
                        MeasIuCurveId = tvdMeasurment255.Id;
                        // The owner is searched for only among the selected nodes' data. If it is
                        // an autotest, the structure Id is taken from the autotest's own parent.
                        // If it is a structure object, the measurement's parent Id is used. If the
                        // owner is not found or is any other type, the structure Id is left empty.
                        ITreeViewData owner = GetSelectedNodesData(false, true).FirstOrDefault(data => data.Id == tvdMeasurment255.ParentID);
                        if (owner is TVDAutotest)
                        {
                            StructureIuCurveId = owner.ParentID;
                        }
                        else if (owner is TVDStructureObject)
                        {
                            StructureIuCurveId = tvdMeasurment255.ParentID;
                        }
                        else
                        {
                            StructureIuCurveId = string.Empty;
                        }

                        btnPv.Enabled = true;
                        btnPostProcModule.Enabled = true;
                    }

                    SetPvButtonVisibility();
                    EnablePvButtons(selectedTV);
                }
                else if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None && treeList.Selection.Count > 1)
                {
                    treeList1_FocusedNodeChanged(treeList, treeList.FocusedNode);

                    TreeListNode hitNode = TreeListHelper.GetNodeAtPosition(treeList, treeList.PointToClient(MousePosition));
                    if (hitNode != null)
                    {
                        treeList.Selection.Clear();
                        hitNode.Selected = true;
                    }
                }
                else if (treeList.CalcHitInfo(e.Location).HitInfoType != HitInfoType.Empty)
                {
                    treeList1_FocusedNodeChanged(treeList, treeList.FocusedNode);
                }
            }
            catch (Exception exception)
            {
                MLogger.WriteError(exception.Message, exception);
            }
        }

        private void TreeList1_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            try
            {
                if (!(sender is TreeList treelist))
                {
                    return;
                }

                // The assignment inside the condition sets CanDrag. A drag is refused if any
                // dragged node's parent holds an autotest. When the drag is allowed, every dragged
                // node records the parent of the primary drag node, e.Node, as its source parent.
                // This cast requires the nodes to be MyTreeListNode instances.
                if (e.CanDrag = !Enumerable.Any(e.Nodes, node => node.ParentNode != null && treelist.GetDataRecordByNode(node.ParentNode) is TVDAutotest))
                {
                    e.Nodes.ForEach(node =>
                    {
                        ((MyTreeListNode)node).TempParentSourceTreeListNode = (MyTreeListNode)e.Node.ParentNode;
                    });
                }
            }
            catch (Exception exception)
            {
                MLogger.WriteError(exception.Message, exception);
            }
        }

        private void ShowItemLinks(ITreeViewData focusedData = null)
        {
            // When no record is passed, the focused node's record is used. If neither is
            // available, the menu items are left as they are.
            focusedData = focusedData ?? treeList1.GetDataRecordByNode(treeList1.FocusedNode) as ITreeViewData;

            if (focusedData == null)
            {
                return;
            }

            bool autotestDataFound = false;
            bool structureInstrumentsFound = false;

            // The autotest check uses the focused node's parent for every selected node, not the
            // parent of each node. The loop stops at the first node with instrument data under an
            // autotest parent, and at that point structureInstrumentsFound is already true.
            ITreeViewData FocusedParent = treeList1.FocusedNode.ParentNode != null ? treeList1.GetDataRecordByNode(treeList1.FocusedNode.ParentNode) as ITreeViewData : null;
            foreach (TreeListNode node in treeList1.Selection)
            {
                ITreeViewData nodeData = (ITreeViewData)treeList1.GetDataRecordByNode(node);
                structureInstrumentsFound = structureInstrumentsFound || nodeData.HavingInstrumentData;
                if (nodeData.HavingInstrumentData && FocusedParent is TVDAutotest)
                {
                    autotestDataFound = true;
                    break;
                }
            }

            if (structureInstrumentsFound)
            {
                // The instrument-data item shows only if something is selected and the focused
                // record's first instrument entry is not virtual.
                bbiInstrumentData.ShowIf(() =>
                    {
                        if (treeList1.Selection.Any() &&
                            focusedData.GetInstrumentInfo()?.Any() == true)
                        {
                            return focusedData.GetInstrumentInfo()?.First().IsVirtual == false;
                        }

                        return false;
                    });
                bbiEdit.SetVisibility(BarItemVisibility.Never);
                bbiAddAttachment.SetVisibility(BarItemVisibility.Never);

                // When instrument data sits under an autotest, copy, cut and delete are disabled
                // in both sets of buttons. The else branch re-enables only the bbi buttons, so the
                // copyBarButton, cutBarButton and deleteBarButton items keep their previous
                // enabled state there.
                copyBarButton.Enabled = !autotestDataFound;
                cutBarButton.Enabled = !autotestDataFound;
                deleteBarButton.Enabled = !autotestDataFound;

                bbiCopy.Enabled = !autotestDataFound;
                bbiCut.Enabled = !autotestDataFound;
                bbiDelete.Enabled = !autotestDataFound;
            }
            else
            {
                bbiInstrumentData.SetVisibility(BarItemVisibility.Never);
                bbiEdit.SetVisibility(BarItemVisibility.Always);
                bbiAddAttachment.SetVisibility(BarItemVisibility.Always);

                bbiCopy.Enabled = true;
                bbiCut.Enabled = true;
                bbiDelete.Enabled = true;
            }
        }

        protected virtual void RefreshGridView()
        {
            // The parameterless overload calls the virtual node overload, so a subclass that
            // overrides only the node overload also changes this path.
            RefreshGridView(treeList1.FocusedNode);
        }

        protected virtual void RefreshGridView(TreeListNode selectedNode)
        {
            FillStructureObjects(selectedNode);
        }

        protected void FillStructureObjects(TreeListNode selectedNode)
        {
            try
            {
                MLogger.WriteTrace("FillStructureObjects: Start");
                // The property list is cleared before the walk. A null node therefore gives an
                // empty list, and the change event is still raised once at the end.
                PropertyItems.Items.Clear();

                if (selectedNode != null)
                {
                    MLogger.WriteTrace("FillStructureObjects: selectedNode != null");

                    List<TreeListNode> parents = GetParents(selectedNode);
                    MLogger.WriteTrace($"{"FillStructureObjects"}: Parent count {parents.Count}");

                    foreach (TreeListNode node in parents)
                    {
                        TVDStructureObject tvd = treeList1.GetDataRecordByNode(node) as TVDStructureObject;
                        MLogger.WriteTrace($"{"FillStructureObjects"}: Parent {parents.IndexOf(node)}: {tvd?.Name}");

                        if (tvd != null)
                        {
                            MLogger.WriteTrace($"{"FillStructureObjects"}: Type {tvd.GetType()}");
                        }

                        // The exact type is compared, so records of types derived from
                        // TVDStructureObject are skipped. Entries are added from the selected node
                        // up to the root.
                        if (tvd != null && tvd.GetType() == typeof(TVDStructureObject))
                        {
                            MLogger.WriteTrace("FillStructureObjects: TVData not null");

                            tvd.ParameterCollection = FillStructureObject(tvd);
                            PropertyItems.Items.Add(tvd.ParameterCollection);

                            MLogger.WriteTrace("FillStructureObjects: Parameter collection filled");
                        }
                    }
                }

                MLogger.WriteTrace("FillStructureObjects: End");

                PropertyItems.RaiseChangeEvent();
                MLogger.WriteTrace("FillStructureObjects: Change event raised.");
            }
            catch (Exception exception)
            {
                MLogger.WriteError("Tab filling error! => " + exception.Message, false);
                // The error is logged and then rethrown wrapped in a new exception, so callers
                // still see the failure with its original cause attached.
                throw new Exception("Error on fill structure parameter objects", exception);
            }
        }

        private List<TreeListNode> GetParents(TreeListNode treeListNode)
        {
            // Returns the node followed by its ancestors, ending at the root. For C under B under
            // A, the result is [C, B, A].
            List<TreeListNode> parents = new List<TreeListNode>() { treeListNode };
            for (TreeListNode node = treeListNode.ParentNode; node != null; node = node.ParentNode)
            {
                parents.Add(node);
            }

            return parents;
        }

        internal SelectedObject FillStructureObject(TVDStructureObject tvd)
        {
            // The structure-object definition is looked up by the record's ObjectID and bundled
            // with the record and this browser's data source.
            InterLayer.DBParameters.DataSets.StructureObjects.StructureObject structObject = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(tvd.ObjectID);

            SelectedObject selectedObj = new SelectedObject()
            {
                TvData = tvd,
                ShownObjectDefinition = structObject,
                DatasourceTV = DatasourceTv
            };

            return selectedObj;
        }
    }
}
