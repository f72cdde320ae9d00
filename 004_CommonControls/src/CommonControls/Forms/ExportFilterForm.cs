/*
 * Lets the user choose which structure-object properties, measurement parameters, results, limits
 * and inspection items go into a tabular export, shows a preview grid and writes it to an xlsx
 * file. ExportFilterModel turns the selected items into three flat Id/ParentId node lists, and the
 * Load handler binds them to three check-box trees depending on ExportType. The grid first gets
 * ten fixed columns and is filled from a DataTable built from the selection. Each check change in
 * a tree reaches treeList_NodeChanged, which adds or removes grid columns keyed by ObjectType plus
 * ObjectId and recomputes the parents' check states. Check selections can be saved to and reloaded
 * from a small XML .filter file keyed by node Id.
 */
using DevExpress.XtraEditors;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CommonControls.Forms
{
    public class ExportFilterForm : XtraForm, IExportFilterForm
    {
        /// <summary>
        /// Number of grid columns currently added for checked structure-object properties
        /// (ObjectType P). CreateColumns adds 3 for the two multi-column type ids and 1 otherwise,
        /// and subtracts 1 for each column it removes. Measurement columns are inserted at this
        /// count plus 4, so they land after the property columns.
        /// </summary>
        int _StructureParameterColomunCount;
        /// <summary>
        /// Built in the constructor from this form and the model; it only stores the two
        /// references.
        /// </summary>
        private ExportFilterPresenter presenter;
        /// <summary>
        /// Supplies the selection, ExportType and the three tree data sources; it is readonly, so
        /// every handler works on the same model instance.
        /// </summary>
        private readonly ExportFilterModel m_Model;
        /// <summary>
        /// Element names of the .filter XML. sBtnSave_Click writes them and sBtnLoad_Click looks
        /// them up, so both must keep using these fields.
        /// </summary>
        private readonly string xStructureNodes = "StructureNodes";
        private readonly string xMeasurements = "Measurements";
        private readonly string xInspections = "Inspections";

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl FileterTabControl;
        private DevExpress.XtraTab.XtraTabPage tabStructureObjects;
        private DevExpress.XtraTab.XtraTabPage tabMeasurments;
        private DevExpress.XtraTreeList.TreeList treeListMeasurements;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraTreeList.TreeList treeListStructureObjects;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl pnlCheckBtns;
        private DevExpress.XtraEditors.SimpleButton btnDeselectAll;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup pageHome;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraTab.XtraTabPage tabInspections;
        private DevExpress.XtraTreeList.TreeList treeListInspections;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraEditors.SimpleButton sBtnLoad;
        private DevExpress.XtraEditors.SimpleButton sBtnSave;
        private DevExpress.XtraBars.BarButtonItem btnToExcell;

        /// <summary>
        /// m_Model is assigned before InitializeComponent, so it is already set when the Load
        /// handler wired there reads it to bind the trees.
        /// </summary>
        public ExportFilterForm(ExportFilterModel model)
        {
            this.m_Model = model;
            InitializeComponent();
            presenter = new ExportFilterPresenter(this, this.m_Model);
        }

        /// <summary>
        /// Runs when the form is first shown. Grid columns are created before the grid is filled,
        /// so the fixed columns exist when the table is bound. Each tree gets a data source only
        /// when ExportType includes it, and a tab whose tree has no source or an empty list is
        /// hidden. Example: ExportType.Structure binds only the structure tree, so the Measurements
        /// and Inspections tabs are hidden.
        /// </summary>
        private void ExportFilterForm_Load(object sender, EventArgs e)
        {
            using (new Manager.WindowsComponents.WaitCursor())
            {
                // The dealer setting can make the inspections tab visible here, but the checks
                // below can still hide it.
                tabInspections.PageVisible = DealerSpecificProperties.ExportOptions_ShowVisualInspections;
                CreateDefaultColumnsInGrid();
                FillGridWithDataSource();

                // Only the measurement and structure trees are wrapped in BeginUpdate/EndUpdate;
                // the inspections tree is bound without it.
                treeListMeasurements.BeginUpdate();
                treeListStructureObjects.BeginUpdate();

                switch (m_Model.ExportType)
                {
                    case ExportType.Complete:
                        {
                            treeListMeasurements.DataSource = m_Model.DataSourceMeasurements;
                            treeListStructureObjects.DataSource = m_Model.DataSourceSO;
                            treeListInspections.DataSource = m_Model.DataSourceInspections;

                            break;
                        }
                    case ExportType.MeasuredValues:
                        {
                            treeListMeasurements.DataSource = m_Model.DataSourceMeasurements;
                            treeListStructureObjects.DataSource = null;
                            treeListInspections.DataSource = null;

                            break;
                        }
                    case ExportType.Structure:
                        {
                            treeListMeasurements.DataSource = null;
                            treeListStructureObjects.DataSource = m_Model.DataSourceSO;
                            treeListInspections.DataSource = null;

                            break;
                        }
                    case ExportType.Inspections:
                        {
                            treeListMeasurements.DataSource = null;
                            treeListStructureObjects.DataSource = null;
                            treeListInspections.DataSource = m_Model.DataSourceInspections;

                            break;
                        }
                }
                // A null list makes ?.Count yield null, and null == 0 is false. So the tab is
                // hidden only for a missing data source or for a list that exists but is empty.
                if (treeListMeasurements.DataSource == null || m_Model.DataSourceMeasurements?.Count == 0)
                {
                    tabMeasurments.PageVisible = false;
                }

                if (treeListStructureObjects.DataSource == null || m_Model.DataSourceSO?.Count == 0)
                {
                    tabStructureObjects.PageVisible = false;
                }

                // The inspections tab also needs at least one TVDInspection in the selection;
                // custom inspections alone do not keep it visible.
                if (treeListInspections.DataSource == null || !m_Model.Selection.Any(x => x is Manager.Database.TVDInspection))
                {
                    tabInspections.PageVisible = false;
                }

                // ForceInitialize builds the nodes from the newly set data sources, so the trees
                // hold their nodes before the form is shown.
                treeListStructureObjects.ForceInitialize();
                treeListMeasurements.ForceInitialize();
                treeListInspections.ForceInitialize();
                treeListMeasurements.EndUpdate();
                treeListStructureObjects.EndUpdate();
            }
        }

        /// <summary>
        /// Builds the preview rows. The filtered selection is turned into a parent-linked
        /// collection, RowCreator fills an ExportTable DataTable from it, and the table is bound to
        /// the grid. Grid columns bind to table columns by FieldName, so a column added later shows
        /// values only where the table has a column of the same name.
        /// </summary>
        private void FillGridWithDataSource()
        {
            var ds = new System.Data.DataSet();
            System.Data.DataTable dt = new System.Data.DataTable("ExportTable");
            gridControl1.BeginUpdate();

            // Both helper objects are disposed once the table has been filled, and the grid binds
            // dt after the using blocks end.
            using (Manager.Database.GUIDataHelper.RecursiveTreeViewData rtvd = new Manager.Database.GUIDataHelper.RecursiveTreeViewData())
            {
                using (Manager.Database.GUIDataHelper.RecursiveTreeViewdataCollection recDataSourceObjectColl = rtvd.FlatObjectsToRecursiveParentObjects(m_Model.GetFilteredSelection()))
                {
                    var z = new IOUtils.Export.RowCreator(dt, recDataSourceObjectColl);
                    z.FillTableWithData();
                }
            }
            gridControl1.DataSource = dt;
            gridControl1.EndUpdate();
        }

        /// <summary>
        /// Adds the ten fixed columns in display order: PATH_NAME, PATH_TYPE, AS_NAME, MEAS_NAME,
        /// comment, status, user, serial, firmware version and calibration date. Later insertions
        /// depend on this order. Property columns go at index 2, right after the two path columns.
        /// Measurement columns go at 4 plus the property count, right after MEAS_NAME. Inspection
        /// columns keep the last four of these columns to their right. AllowShowHide is false on
        /// each column, so the user cannot hide it.
        /// </summary>
        private void CreateDefaultColumnsInGrid()
        {
            var columnView = gridView1;
            columnView.BeginUpdate();

            // MinWidth reads _minColumnWidth, which is already set because field initializers run
            // before the constructor body.
            var pathCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "PATH_NAME",
                Caption = ResourceDealer.Properties.Resources.Path,
                FieldName = "PATH_NAME",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(pathCol);

            var typeCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "PATH_TYPE",
                Caption = ResourceDealer.Properties.Resources.Type,
                FieldName = "PATH_TYPE",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(typeCol);

            var asCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "AS_NAME",
                Caption = ResourceDealer.Properties.Resources.Autotest,
                FieldName = "AS_NAME",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(asCol);

            var msCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "MEAS_NAME",
                Caption = ResourceDealer.Properties.Resources.MeasurementName,
                FieldName = "MEAS_NAME",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(msCol);

            var mpcCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "MP_Comment",
                Caption = ResourceDealer.Properties.Resources.Comment,
                FieldName = "MP_Comment",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(mpcCol);

            var mscCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "M_Status",
                Caption = ResourceDealer.Properties.Resources.Status,
                FieldName = "M_Status",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(mscCol);

            var uCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "User",
                Caption = ResourceDealer.Properties.Resources.User,
                FieldName = "User",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(uCol);

            var sCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "Serial",
                Caption = ResourceDealer.Properties.Resources.Serial,
                FieldName = "Serial",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(sCol);

            var fwvCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "FWver",
                Caption = ResourceDealer.Properties.Resources.FWVersion,
                FieldName = "FWver",
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(fwvCol);

            // Unlike the other fixed columns, the calibration date column is declared unbound
            // DateTime and uses DateTime display formatting.
            var dCol = new DevExpress.XtraGrid.Columns.GridColumn
            {
                OptionsColumn = { AllowShowHide = false },
                Name = "CalDate",
                Caption = ResourceDealer.Properties.Resources.CalibrationDate,
                FieldName = "CalDate",
                UnboundType = DevExpress.Data.UnboundColumnType.DateTime,
                DisplayFormat = { FormatType = DevExpress.Utils.FormatType.DateTime },
                Visible = true,
                MinWidth = _minColumnWidth
            };

            columnView.Columns.Add(dCol);

            columnView.EndUpdate();
        }

        /// <summary>
        /// Shared BeforeCheckNode handler of the structure and measurement trees. It keeps nodes
        /// that stand for the same object in step: two nodes are duplicates when their Ids differ
        /// but their ObjectId and non-empty ObjectType match. Example: parameter 3 under
        /// measurements 5 and 7 gives nodes M5P3 and M7P3, both MP with ObjectId 3, so checking one
        /// also checks the other; both map to the same grid column MP3. Group nodes have an empty
        /// ObjectType and never count as duplicates.
        /// </summary>
        private void treeList1_BeforeCheckNode(object sender, DevExpress.XtraTreeList.CheckNodeEventArgs e)
        {
            var node = e.Node;

            // An indeterminate target is turned into a definite one: a node that was checked
            // becomes unchecked and any other becomes checked, so a click on a partly checked
            // parent always resolves.
            if (e.State == CheckState.Indeterminate)
            {
                e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            }

            using (new Manager.WindowsComponents.WaitCursor())
            {
                // node.Checked still holds the state before the change, so this branch handles
                // unchecking.
                if (node.Checked == true)
                {
                    // Collects the records of the nodes the iterator yields for the clicked node.
                    // It then searches only the currently checked nodes of the tree for duplicates
                    // of any of them.
                    Manager.DevHelper.ChildNodesIterator cni = new Manager.DevHelper.ChildNodesIterator(node);
                    var currentLayerLevel = cni.AllNodes.Select(x => node.TreeList.GetDataRecordByNode(x) as StructureObjectNode).ToList();
                    var duplicateNodesCollection = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();

                    foreach (var cN in currentLayerLevel)
                    {
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in node.TreeList.GetAllCheckedNodes())
                        {
                            var dN = node.TreeList.GetDataRecordByNode(item) as StructureObjectNode;
                            if (dN.Id != cN.Id && dN.ObjectId == cN.ObjectId && dN.ObjectType == cN.ObjectType && !string.IsNullOrEmpty(dN.ObjectType))
                            {
                                if (!duplicateNodesCollection.Contains(item))
                                    duplicateNodesCollection.Add(item);
                            }
                        }
                    }
                    // The user is asked only when duplicates exist. Answering false cancels the
                    // whole uncheck through CanCheck and leaves every node as it was; any other
                    // answer continues.
                    if (duplicateNodesCollection.Count > 0 && Manager.WindowsComponents.Prompt.ShowMessageBoxCheck("FoundSpecificDuplicates", ResourceDealer.Properties.Messages.FoundSpecificDuplicates + "\r\n" + ResourceDealer.Properties.Messages.WantToStillContinue, ResourceDealer.Properties.Messages.DuplicatesFound, true) == false)
                    {
                        e.CanCheck = false;
                        return;
                    }
                    else
                    {
                        // Unchecks the clicked subtree, then each duplicate elsewhere. From each
                        // duplicate it walks up and recomputes every ancestor with
                        // OneOfChildsIsChecked, so parents show checked, unchecked or
                        // indeterminate.
                        node.UncheckAll();
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in duplicateNodesCollection)
                        {
                            item.CheckState = CheckState.Unchecked;
                            DevExpress.XtraTreeList.Nodes.TreeListNode eventNode = item;
                            while (eventNode.ParentNode != null)
                            {
                                eventNode = eventNode.ParentNode;
                                eventNode.CheckState = OneOfChildsIsChecked(eventNode);
                            }
                        }
                    }
                }
                else
                {
                    // Checking branch: duplicates are looked for among all nodes of the tree,
                    // checked or not, and no question is asked.
                    Manager.DevHelper.ChildNodesIterator cni = new Manager.DevHelper.ChildNodesIterator(node);
                    var currentLayerLevel = cni.AllNodes.Select(x => node.TreeList.GetDataRecordByNode(x) as StructureObjectNode).ToList();
                    var duplicateNodesCollection = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
                    foreach (var cN in currentLayerLevel)
                    {
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in new Manager.DevHelper.ChildNodesIterator(node.TreeList).AllNodes)
                        {
                            var dN = node.TreeList.GetDataRecordByNode(item) as StructureObjectNode;
                            if (dN.Id != cN.Id && dN.ObjectId == cN.ObjectId && dN.ObjectType == cN.ObjectType && !string.IsNullOrEmpty(dN.ObjectType))
                            {
                                if (!duplicateNodesCollection.Contains(item))
                                    duplicateNodesCollection.Add(item);
                            }
                        }
                    }
                    // Expands the node and checks it with its subtree, then checks each duplicate
                    // and fixes that duplicate's ancestors, as the unchecking branch does.
                    node.Expanded = true;
                    node.CheckAll();
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in duplicateNodesCollection)
                    {
                        item.CheckState = CheckState.Checked;
                        DevExpress.XtraTreeList.Nodes.TreeListNode eventNode = item;
                        while (eventNode.ParentNode != null)
                        {
                            eventNode = eventNode.ParentNode;
                            eventNode.CheckState = OneOfChildsIsChecked(eventNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// BeforeCheckNode of the inspections tree. It walks only the root nodes and unchecks every
        /// one except the MP1 node (ObjectType MP, ObjectId 1), so AllLevel and TopLevelOnly
        /// exclude each other while MP1 stays independent. When the clicked node is MP1, the loop
        /// returns on reaching it; the model adds MP1 as the first root, so nothing is unchecked
        /// then. Example: clicking TopLevelOnly skips MP1, unchecks AllLevel and TopLevelOnly, and
        /// the pending change is then applied to TopLevelOnly.
        /// </summary>
        private void treeListInspections_BeforeCheckNode(object sender, DevExpress.XtraTreeList.CheckNodeEventArgs e)
        {
            var tN = e.Node.TreeList.GetDataRecordByNode(e.Node);
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in e.Node.TreeList.Nodes)
            {
                var subN = e.Node.TreeList.GetDataRecordByNode(item) as StructureObjectNode;
                if (subN?.ObjectType == "MP" && subN?.ObjectId == 1)
                { 
                    if (item == e.Node)
                    {
                        return;
                    }
                    continue;
                }
                item.Checked = false;
            }
        }

        /// <summary>
        /// Derives a parent's state from its direct children: the first child's state when all
        /// children share it, otherwise Indeterminate. Example: Checked, Checked gives Checked;
        /// Checked, Unchecked gives Indeterminate. It reads Nodes[0], so it needs a node with at
        /// least one child; callers only pass ParentNode values, which always have one.
        /// </summary>
        private CheckState OneOfChildsIsChecked(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            foreach (var item in node.Nodes)
            {
                if (((DevExpress.XtraTreeList.Nodes.TreeListNode)item).CheckState != node.Nodes[0].CheckState)
                {
                    return CheckState.Indeterminate;
                }
            }
            return node.Nodes[0].CheckState;
        }

        private void treeList1_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
        }

        /// <summary>
        /// Set while the check of parameter 1 is being copied to the matching nodes of one tree. A
        /// NodeChanged call that sees it set skips both copy branches, and each call clears it
        /// again at its end.
        /// </summary>
        bool isChanging;
        /// <summary>
        /// Central reaction to check changes in all three trees. It stores the new state on the
        /// record, adds or removes grid columns by ObjectType, and recomputes the ancestors'
        /// states. For measurement parameter 1 it also copies the state to the other nodes of that
        /// parameter in the same tree. The grid view stays in BeginUpdate for the whole change.
        /// </summary>
        private void treeList_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
        {
            if (e.ChangeType == DevExpress.XtraTreeList.NodeChangeTypeEnum.Checked)
            {
                var GridCon = gridView1;
                GridCon.BeginUpdate();
                var treeList = sender as DevExpress.XtraTreeList.TreeList;
                var x = (treeList.GetDataRecordByNode(e.Node) as StructureObjectNode);
                // Keeps the record's Checked in step with the node.
                x.Checked = e.Node.Checked;

                // ObjectTypes not listed add no columns. These include SO for structure-object and
                // measurement roots and the empty type of group nodes.
                switch (x.ObjectType)
                {
                    // Properties.
                    case "P":
                        {
                            // Property columns are inserted at index 2, right after the two path
                            // columns.
                            CreateColumns(e, x, 2);
                            break;
                        }
                    // Measurement Parameters.
                    case "MP":
                    // Results.
                    case "R":
                    // Results´ limits.
                    case "L":
                        {
                            // Measurement items go after the property columns and the first four
                            // fixed columns. Example: with no property columns the index is 4,
                            // just after MEAS_NAME. After one property of a three-column type is
                            // checked, the count is 3 and the index is 7.
                            CreateColumns(e, x, _StructureParameterColomunCount + 4);
                            break;
                        }
                    // AllLevel adds the inspection definition columns plus their direct child
                    // columns, while ITop adds only the top ones. An offset of 5 keeps the last
                    // four fixed columns to the right.
                    case "IAll":
                        {
                            createInspectionColumns(e, x, 5, true);
                            break;
                        }
                    case "ITop":
                        {
                            createInspectionColumns(e, x, 5, false);
                            break;
                        }
                }
                // Walks from the changed node up to the root, so each ancestor's check box
                // reflects its children after this change.
                var node = e.Node;
                while (node.ParentNode != null)
                {
                    node = node.ParentNode;
                    node.CheckState = OneOfChildsIsChecked(node);
                }
                // Parameter 1 can appear under several measurements and as the MP1 root of the
                // inspections tree, and all of these share the grid column key MP1. In the tree
                // that raised the event, every node with ObjectType MP and ObjectId 1 is set to
                // the same state. The records are read back from that tree's DataSource as the
                // model's list, and each node is found by its Id.
                if (!isChanging && treeList == treeListInspections && 
                    x.ObjectType == "MP" && x.ObjectId == 1)
                {
                    isChanging = true;
                    var list = treeListInspections.DataSource as List<StructureObjectNode>;
                    
                    foreach (var item in list.Where(n => n.ObjectId == 1 && n.ObjectType == "MP"))
                    {
                        treeListInspections.FindNodeByKeyID(item.Id).Checked = x.Checked;
                    }
                }
                else if (!isChanging && treeList == treeListMeasurements && 
                         x.ObjectType == "MP" && x.ObjectId == 1)
                {
                    isChanging = true;
                    var list = treeListMeasurements.DataSource as List<StructureObjectNode>;
                    foreach (var item in list.Where(n => n.ObjectId == 1 && n.ObjectType == "MP"))
                    {
                        treeListMeasurements.FindNodeByKeyID(item.Id).Checked = x.Checked;
                    }
                }
                isChanging = false;
                GridCon.EndUpdate();
            }
        }

        private void createInspectionColumns(DevExpress.XtraTreeList.NodeChangedEventArgs e, StructureObjectNode data, int insertOffset, bool addChilds)
        {
            // Inspections are matched by exact runtime type and reduced to one per ObjectID before
            // their definitions are read.
            if (e.Node.Checked)
            {
                // Insp Int Layer 
                var inspColl = m_Model.Selection.Where(x => x.GetType().Equals(typeof(Manager.Database.TVDInspection))).Select(x => x).ToList().DistinctBy(z => z.ObjectID);

                var key = "";
                foreach (var item in inspColl)
                {
                    var insp = new Manager.Database.DataSets.InspectionViewObject(item);
                    key = $"I{insp.BaseInterlayerObjectDefinition.Id}";

                    // A column is added only when no column has this Name. Child columns are added
                    // only with a newly added top column, so a definition reached from two
                    // inspections is shown once.
                    if (!gridView1.Columns.Any(x => x.Name == key))
                    {
                        var colIns = new DevExpress.XtraGrid.Columns.GridColumn
                        {
                            OptionsColumn = { AllowShowHide = false },
                            Name = key,
                            FieldName = key,
                            Caption = insp.BaseInterlayerObjectDefinition.Caption,
                            MinWidth = 50,
                            Tag = "Inspection",
                            Visible = true 
                        };
                        gridView1.Columns.Add(colIns);
                        // Count already includes the new column, so Count minus 5 leaves four
                        // columns after it. Example: ten fixed columns plus the new one give Count
                        // 11 and index 6, in front of User, Serial, FWver and CalDate.
                        colIns.VisibleIndex = (gridView1.Columns.Count) - insertOffset;
                        if (addChilds)
                        {
                            key = CreateInspectionColumnsRecursively(data, insertOffset, insp, key);
                        }
                    }
                }

                // Insp Cust
                var cInspColl = m_Model.Selection.Where(x => x.GetType().Equals(typeof(Manager.Database.TVDCustomInspection))).Select(x => x).ToList();
                // Custom inspections are taken without DistinctBy; the key lookup in
                // gridView1.Columns keeps one column per name. Unlike the inspection branch, child
                // columns are added here even when the top column already exists.
                Manager.Database.DataSets.CustomInspectionBaseObject cInsp = null;
                foreach (var item in cInspColl)
                {
                    cInsp = new Manager.Database.DataSets.CustomInspectionBaseObject(item);
                    key = $"CI{cInsp.CustomInspectionDefinition.Name}".Replace(" ", "");
                    {
                        if (gridView1.Columns[key] == null)
                        {
                            var colIns = new DevExpress.XtraGrid.Columns.GridColumn
                            {
                                OptionsColumn = { AllowShowHide = false },
                                Name = key,
                                FieldName = key,
                                Caption = cInsp.CustomInspectionDefinition.Name,
                                MinWidth = 50,
                                Tag = "Inspection",
                                Visible = true 
                            };
                            gridView1.Columns.Add(colIns);
                            colIns.VisibleIndex = gridView1.Columns.Count - insertOffset;
                        };
                        // Child columns come from the custom inspection's Values and are added
                        // only for the AllLevel node.
                        if (addChilds) // Every child collection (Only for Level Insp.)
                        {
                            key = CreateCustomInspectionColumnsRecursively(data, insertOffset, cInsp.Values, key);
                        }
                    }
                }
            }
            else
            {
                var arrow = gridView1.Columns.Where(x => x.Tag as string == "Inspection").ToArray();
                foreach (var item in arrow)
                {
                    gridView1.Columns.Remove(item);
                }
            }
        }

        private string CreateInspectionColumnsRecursively(StructureObjectNode data, int insertOffset, Manager.Database.DataSets.InspectionViewObject insp, string key)
        {
            foreach (var item in insp.Values)
            {
                if (item is Manager.Database.DataSets.InspectionViewObject)
                {
                    key = $"I{(item as Manager.Database.DataSets.InspectionViewObject).BaseInterlayerObjectDefinition.Id }";
                    // If its already shown exit!
                    if (!gridView1.Columns.Any(x => x.Name == key)) 
                    {
                        var colIns = new DevExpress.XtraGrid.Columns.GridColumn
                        {
                            OptionsColumn = { AllowShowHide = false },
                            Name = key,
                            FieldName = key,
                            Caption = (item as Manager.Database.DataSets.InspectionViewObject).BaseInterlayerObjectDefinition.Caption,
                            MinWidth = 50,
                            Tag = "Inspection",
                            Visible = true 
                        };
                        gridView1.Columns.Add(colIns);
                        colIns.VisibleIndex = (gridView1.Columns.Count) - insertOffset;
                    }
                }
            }
            return key;
        }

        /// <summary>
        /// Works like the inspection variant, for custom inspections. Each CIDRowObject in the list
        /// gets a CI key built from its Name with spaces removed, and its caption comes from its
        /// Definition's Name. Other row types are skipped, and the last key computed is returned.
        /// </summary>
        private string CreateCustomInspectionColumnsRecursively(StructureObjectNode data, int insertOffset, System.ComponentModel.BindingList<Manager.Database.DataSets.IRowObject> cColl, string key)
        {
            foreach (var item in cColl)
            {
                if (item is Manager.Database.DataSets.CIDRowObject)
                {
                    key = $"CI{(item as Manager.Database.DataSets.CIDRowObject).Name}".Replace(" ", "");
                    if (!gridView1.Columns.Any(x => x.Name == key)) // If its already shown exit!
                    {
                        var colIns = new DevExpress.XtraGrid.Columns.GridColumn
                        {
                            OptionsColumn = { AllowShowHide = false },
                            Name = key,
                            FieldName = key,
                            Caption = (item as Manager.Database.DataSets.CIDRowObject).Definition.Name,
                            MinWidth = 50,
                            Tag = "Inspection",
                            Visible = true
                        };
                        gridView1.Columns.Add(colIns);
                        colIns.VisibleIndex = (gridView1.Columns.Count) - insertOffset;
                    }
                }
            }
            return key;
        }

        /// <summary>
        /// Adds or removes the grid columns of one property, parameter, result or limit. The key is
        /// ObjectType followed by ObjectId, such as P12 or MP3, and every column added here carries
        /// it in Tag so that removal finds them all. Type ids 7 and 18 get three columns (_unit,
        /// _val and _pref); any other type gets one column named by the key. Removal deletes every
        /// column with that Tag and lowers the property count once per removed column, undoing the
        /// 3 or 1 that was added.
        /// </summary>
        private void CreateColumns(DevExpress.XtraTreeList.NodeChangedEventArgs e, StructureObjectNode data, int insertOffset)
        {
            var myKey = data.ObjectType + data.ObjectId;
            if (e.Node.Checked)
            {
                // Checking an item whose key is already in use adds nothing; a duplicate node
                // under another measurement is one such case.
                if (gridView1.Columns.Any(x => x.Tag as string == myKey))// If its already shown exit!
                {
                    return;
                }

                // Each of the three columns is given the same VisibleIndex. Each later column is
                // therefore placed before the ones added just before it, and they end up in the
                // order _pref, _val, _unit.
                if (data.GlobalParameterTypeId == 7 || 
                    data.GlobalParameterTypeId == 18)
                {
                    if (data.ObjectType == "P")
                    {
                        _StructureParameterColomunCount += 3;
                    }

                    var col = new DevExpress.XtraGrid.Columns.GridColumn
                    {
                        OptionsColumn = { AllowShowHide = false },
                        Name = myKey + "_unit",
                        FieldName = myKey + "_unit",
                        Caption = data.Caption + "_unit",
                        MinWidth = 50,
                        Tag = myKey,
                        Visible = true 
                    };
                    gridView1.Columns.Add(col);
                    col.VisibleIndex = insertOffset;

                    col = new DevExpress.XtraGrid.Columns.GridColumn
                    {
                        OptionsColumn = { AllowShowHide = false },
                        Name = myKey + "_val",
                        FieldName = myKey + "_val",
                        Caption = data.Caption + "_val",
                        MinWidth = 50,
                        Tag = myKey,
                        Visible = true 
                    };
                    gridView1.Columns.Add(col);
                    col.VisibleIndex = insertOffset;

                    col = new DevExpress.XtraGrid.Columns.GridColumn
                    {
                        OptionsColumn = { AllowShowHide = false },
                        Name = myKey + "_pref",
                        FieldName = myKey + "_pref",
                        Caption = data.Caption + "_pref",
                        MinWidth = 50,
                        Tag = myKey,
                        Visible = true 
                    };
                    gridView1.Columns.Add(col);
                    col.VisibleIndex = insertOffset;
                    return;
                }
                // This second check compares FieldName with the key and stops a single-column item
                // from being added twice.
                if (gridView1.Columns.All(x => x.FieldName != myKey))// If its already shown exit!
                {

                    if (data.ObjectType == "P")
                    {
                        _StructureParameterColomunCount++;
                    }

                    var col = new DevExpress.XtraGrid.Columns.GridColumn
                    {
                        OptionsColumn = { AllowShowHide = false },
                        Name = myKey,
                        FieldName = myKey,
                        Caption = data.Caption,
                        MinWidth = 50,
                        Tag = myKey,
                        Visible = true 
                    };
                    gridView1.Columns.Add(col);
                    col.VisibleIndex = insertOffset;
                }
            }
            else
            {
                // ToArray copies the matches first, so the removals do not change the sequence
                // being walked.
                foreach (var item in gridView1.Columns.Where(x => x.Tag as string == myKey).ToArray())
                {
                    if (data.ObjectType == "P")
                    {
                        _StructureParameterColomunCount--;
                    }
                    gridView1.Columns.Remove(item);
                }
            }
        }

        /// <summary>
        /// Select all and Deselect all act on the tree of the selected tab, which
        /// getFocusedTreeList supplies.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            getFocusedTreeList().CheckAll();
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            getFocusedTreeList().UncheckAll();
        }

        /// <summary>
        /// Returns the structure tree when its tab is selected and the measurement tree for any
        /// other tab. The buttons that call it are hidden on the inspections tab.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList getFocusedTreeList()
        {
            if (FileterTabControl.SelectedTabPage == tabStructureObjects)
            {
                return treeListStructureObjects;
            }
            return treeListMeasurements;
        }


        /// <summary>
        /// Hides Select all and Deselect all on the inspections tab, whose roots are kept mutually
        /// exclusive by treeListInspections_BeforeCheckNode.
        /// </summary>
        private void FileterTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            btnDeselectAll.Visible = e.Page != tabInspections;
            btnSelectAll.Visible = e.Page != tabInspections;
        }

        /// <summary>
        /// Writes the Ids of all checked nodes of the three trees to an XML file. Each node becomes
        /// one Item element under the StructureNodes, Measurements or Inspections element of a
        /// Root. Example: checked measurement nodes M5 and M5P3 give Measurements two Item elements
        /// with Id attributes M5 and M5P3. Checked parent nodes are stored as well, so the file
        /// holds the exact checked set.
        /// </summary>
        private void sBtnSave_Click(object sender, EventArgs e)
        {
            var root = new System.Xml.Linq.XElement("Root");
            using (new Manager.WindowsComponents.WaitCursor())
            {
                // An error while collecting is logged and shown, but the save dialog still opens
                // with the part of root built so far.
                try
                {
                    var structureObjectsNode = new System.Xml.Linq.XElement(xStructureNodes);
                    root.Add(structureObjectsNode);
                    var stObjColl = treeListStructureObjects.GetAllCheckedNodes()
                                                            .Select(x => treeListStructureObjects.GetDataRecordByNode(x) as StructureObjectNode)
                                                            .ToList();
                    foreach (var item in stObjColl)
                    {
                        // item?.Id != null skips nodes whose record is not a StructureObjectNode
                        // as well as records that have no Id.
                        if (item?.Id != null)
                        {
                            structureObjectsNode.Add(new System.Xml.Linq.XElement("Item", new System.Xml.Linq.XAttribute("Id", item.Id)));
                        }
                    }

                    var MeasurementsNode = new System.Xml.Linq.XElement(xMeasurements);
                    root.Add(MeasurementsNode);
                    var mesVal = treeListMeasurements.GetAllCheckedNodes()
                                                     .Select(x => treeListMeasurements.GetDataRecordByNode(x) as StructureObjectNode)
                                                     .ToList();
                    foreach (var item in mesVal)
                    {
                        if (item?.Id != null)
                        {
                            MeasurementsNode.Add(new System.Xml.Linq.XElement("Item", new System.Xml.Linq.XAttribute("Id", item.Id)));
                        }
                    }

                    var InspNode = new System.Xml.Linq.XElement(xInspections);
                    root.Add(InspNode);
                    var colInsp = treeListInspections.GetAllCheckedNodes()
                                                     .Select(x => treeListInspections.GetDataRecordByNode(x) as StructureObjectNode)
                                                     .ToList();
                    foreach (var item in colInsp)
                    {
                        if (item?.Id != null)
                        {
                            InspNode.Add(new System.Xml.Linq.XElement("Item", new System.Xml.Linq.XAttribute("Id", item.Id)));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Manager.Util.MLogger.WriteError(ex.Message);
                    Manager.WindowsComponents.Prompt.ShowMessageBoxError(ex.Message);
                }
            }

            using (var sfd = new DevExpress.XtraEditors.XtraSaveFileDialog())
            {
                sfd.DefaultExt = ".filter";
                sfd.AddExtension = true;
                // With the argument filter, the pattern becomes *.filter.
                sfd.Filter = string.Format("Filter files ({0})|*.{0}", "filter");
                sfd.FileName = ResourceDealer.Properties.Resources.ShowFiltered;
                // The file name is preset from a resource string, and the folder is the
                // application's default folder.
                sfd.InitialDirectory = Manager.AppUtility.CommonData.GetDefaultFolder();
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(sfd.FileName);
                        // DisableFormatting writes the XML without indentation; sBtnLoad_Click
                        // reads it back with LoadOptions.PreserveWhitespace.
                        root.Save(fi.FullName, System.Xml.Linq.SaveOptions.DisableFormatting);
                    }
                    catch (Exception ex)
                    {
                        Manager.Util.MLogger.WriteError(ex.StackTrace);
                        Manager.WindowsComponents.Prompt.ShowMessageBoxError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the current check selection with the one stored in a .filter file. All three
        /// trees are unchecked first. Each Item Id under the matching element is then looked up
        /// with FindNodeByKeyID and checked. Ids with no node in the current trees are skipped,
        /// such as those of measurements outside this selection, and a missing element leaves that
        /// tree unchecked.
        /// </summary>
        private void sBtnLoad_Click(object sender, EventArgs e)
        {
            var DefText = ".filter";
            string strFile;
            DialogResult result;
            using (var ofd = new DevExpress.XtraEditors.XtraOpenFileDialog())
            {
                ofd.DefaultExt = DefText;
                // DefText already starts with a dot, so this pattern is also *.filter.
                ofd.Filter = string.Format("Filter files ({0})|*{0}", DefText);
                ofd.Multiselect = false;
                ofd.InitialDirectory = Manager.AppUtility.CommonData.GetDefaultFolder();
                result = ofd.ShowDialog();
                // The file name and result are copied out so the dialog can be disposed before the
                // file is read.
                strFile = ofd.FileName;
            }

            if (result == DialogResult.OK)
            {
                treeListStructureObjects.BeginUpdate();
                treeListMeasurements.BeginUpdate();
                try
                {
                    // Clearing all trees first means the loaded file sets the whole selection
                    // instead of adding to the current one.
                    treeListStructureObjects.UncheckAll();
                    treeListMeasurements.UncheckAll();
                    treeListInspections.UncheckAll();

                    // Any failure while reading or applying the file is logged and reported with
                    // the file name. Checks applied before the failure stay in place.
                    var root = System.Xml.Linq.XElement.Load(strFile, System.Xml.Linq.LoadOptions.PreserveWhitespace);

                    DevExpress.XtraTreeList.Nodes.TreeListNode itemNode = null;
                    if (root.Element(xStructureNodes) != null)
                    {
                        foreach (System.Xml.Linq.XElement item in root.Element(xStructureNodes).Descendants("Item"))
                        {
                            // A missing Id attribute passes null to FindNodeByKeyID, and the null
                            // check below skips any Id that has no node.
                            itemNode = treeListStructureObjects.FindNodeByKeyID(item.Attribute("Id")?.Value);
                            if (itemNode != null)
                            {
                                itemNode.Checked = true;
                            }
                        }
                    }
                    if (root.Element(xMeasurements) != null)
                    {
                        foreach (System.Xml.Linq.XElement item in root.Element(xMeasurements).Descendants("Item"))
                        {
                            itemNode = treeListMeasurements.FindNodeByKeyID(item.Attribute("Id")?.Value);
                            if (itemNode != null)
                            {
                                itemNode.Checked = true;
                            }
                        }
                    }
                    if (root.Element(xInspections) != null)
                    {
                        foreach (System.Xml.Linq.XElement item in root.Element(xInspections).Descendants("Item"))
                        {
                            itemNode = treeListInspections.FindNodeByKeyID(item.Attribute("Id")?.Value);
                            if (itemNode != null)
                            {
                                itemNode.Checked = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Manager.Util.MLogger.WriteError(ex.StackTrace);
                    Manager.WindowsComponents.Prompt.ShowMessageBoxError(string.Format(ResourceDealer.Properties.ErrorMessages.CaNotOpenFile, strFile));
                }
                finally
                {
                    // EndUpdate runs in finally, so an error does not leave the two trees in
                    // update mode.
                    treeListStructureObjects.EndUpdate();
                    treeListMeasurements.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Minimum width of the ten fixed grid columns; columns added on check use 50.
        /// </summary>
        private readonly int _minColumnWidth = 100;

        /// <summary>
        /// Exports the grid as shown, with its current columns, to an xlsx file and then opens that
        /// file. The workbook is built in a MemoryStream and copied to the file afterwards. A file
        /// that is still in use stops the export with a message, and cancelling the dialog returns
        /// before anything is written.
        /// </summary>
        private void btnToExcell_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            System.IO.FileInfo fileInfo = null;
            using (var sf = new DevExpress.XtraEditors.XtraSaveFileDialog())
            {
                sf.DefaultExt = ".xlsx";
                sf.AddExtension = true;
                sf.Filter = string.Format("Excel files (xlsx)|*.xlsx");
                // The proposed file name is the form caption with asterisks removed.
                sf.FileName = Text.Replace("*", "");
                sf.InitialDirectory = Manager.AppUtility.CommonData.GetDefaultFolder();
                if (sf.ShowDialog() == DialogResult.OK)
                {
                    // Trim removes surrounding spaces from the chosen path before the path is
                    // checked and written.
                    fileInfo = new System.IO.FileInfo(sf.FileName.Trim());
                    if (Manager.Util.MFile.IsFileinUse(fileInfo))
                    {
                        Manager.WindowsComponents.Prompt.ShowMessageBoxInfo(ResourceDealer.Properties.Messages.FileIsInUse);
                        return;
                    }

                    // to solve issue where xlsx file only would be readable after closing ApplicationMessageChecker
                    // by DevExpress Exporters.
                    using (var stream = new System.IO.MemoryStream())
                    {
                        DevExpress.XtraPrinting.XlsxExportOptionsEx options =
                            new DevExpress.XtraPrinting.XlsxExportOptionsEx(DevExpress.XtraPrinting.TextExportMode.Value);

                        // Grid lines are switched off, and CustomizeCell removes cell borders, so
                        // the sheet has no lines.
                        options.CustomizeCell += Options_CustomizeCell;

                        options.AllowHorzLines = DevExpress.Utils.DefaultBoolean.False;
                        options.AllowVertLines = DevExpress.Utils.DefaultBoolean.False;

                        gridView1.ExportToXlsx(stream, options);
                        using (var fileStream = System.IO.File.Create(fileInfo.FullName))
                        {
                            // The stream is rewound because writing the workbook leaves its
                            // position at the end; without the seek, CopyTo would copy nothing.
                            stream.Seek(0, System.IO.SeekOrigin.Begin);
                            stream.CopyTo(fileStream);
                            fileStream.Close();
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            try
            {
                // Opening the saved file is best effort: the export has already been written, and
                // a failure here is only logged.
                Manager.Util.MFile.OpenWithItsProgram(fileInfo.FullName);
            }
            catch (Exception ex)
            {
                Manager.Util.MLogger.WriteError("Can not open file " + fileInfo.FullName, ex);
            }
        }

        /// <summary>
        /// Sets every border of each exported cell to line style None and marks the cell as
        /// handled, so the exporter applies this formatting.
        /// </summary>
        private void Options_CustomizeCell(DevExpress.Export.CustomizeCellEventArgs e)
        {
            e.Formatting.Border = DevExpress.Export.Xl.XlBorder.AllBorders(DevExpress.Export.Xl.XlColor.FromColor(Control.DefaultForeColor), DevExpress.Export.Xl.XlBorderLineStyle.None);
            e.Handled = true;
        }

        private void gridControl1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hides the group, ungroup, clear sorting, generic column and auto filter row entries of
        /// the column header menu. Entries are matched by their localized captions, so the hiding
        /// follows the active grid localizer.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
            {
                var item = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumnGroupByThisColumn);
                if (item != null)
                    item.Visible = false;

                item = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumnUnGroup);
                if (item != null)
                    item.Visible = false;

                item = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumnClearSorting);
                if (item != null)
                    item.Visible = false;

                item = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumn);
                if (item != null)
                    item.Visible = false;

                item = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumnAutoFilterRowShow);
                if (item != null)
                    item.Visible = false;
            }
        }

        /// <summary>
        /// Returns the first entry of menu.Items whose caption equals the localized text of id, or
        /// null when no entry matches. Callers check for null because an entry may not be in the
        /// menu.
        /// </summary>
        private DevExpress.Utils.Menu.DXMenuItem GetItemByStringId(DevExpress.Utils.Menu.DXPopupMenu menu, DevExpress.XtraGrid.Localization.GridStringId id)
        {
            foreach (DevExpress.Utils.Menu.DXMenuItem item in menu.Items)
            {
                if (item.Caption == DevExpress.XtraGrid.Localization.GridLocalizer.Active.GetLocalizedString(id))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Disposes the designer container, which owns imageCollection1, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. All three trees use Id as key field and ParentId as parent field,
        /// matching the model's nodes; they show Caption with check boxes and are read-only. The
        /// structure and measurement trees share treeList1_BeforeCheckNode, the inspections tree
        /// has its own handler, and all three use treeList_NodeChanged. Only the structure tree
        /// allows indeterminate check states. The grid is read-only, with grouping, filter editor,
        /// find panel and most menus disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportFilterForm));
            this.FileterTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabStructureObjects = new DevExpress.XtraTab.XtraTabPage();
            this.treeListStructureObjects = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tabMeasurments = new DevExpress.XtraTab.XtraTabPage();
            this.treeListMeasurements = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tabInspections = new DevExpress.XtraTab.XtraTabPage();
            this.treeListInspections = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.pnlCheckBtns = new DevExpress.XtraEditors.PanelControl();
            this.sBtnLoad = new DevExpress.XtraEditors.SimpleButton();
            this.sBtnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeselectAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnToExcell = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.pageHome = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.FileterTabControl)).BeginInit();
            this.FileterTabControl.SuspendLayout();
            this.tabStructureObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListStructureObjects)).BeginInit();
            this.tabMeasurments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListMeasurements)).BeginInit();
            this.tabInspections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListInspections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCheckBtns)).BeginInit();
            this.pnlCheckBtns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // FileterTabControl
            // 
            resources.ApplyResources(this.FileterTabControl, "FileterTabControl");
            this.FileterTabControl.Name = "FileterTabControl";
            this.FileterTabControl.SelectedTabPage = this.tabStructureObjects;
            this.FileterTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabStructureObjects,
            this.tabMeasurments,
            this.tabInspections});
            this.FileterTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.FileterTabControl_SelectedPageChanged);
            // 
            // tabStructureObjects
            // 
            this.tabStructureObjects.Controls.Add(this.treeListStructureObjects);
            this.tabStructureObjects.Name = "tabStructureObjects";
            resources.ApplyResources(this.tabStructureObjects, "tabStructureObjects");
            // 
            // treeListStructureObjects
            // 
            this.treeListStructureObjects.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            resources.ApplyResources(this.treeListStructureObjects, "treeListStructureObjects");
            this.treeListStructureObjects.KeyFieldName = "Id";
            this.treeListStructureObjects.Name = "treeListStructureObjects";
            this.treeListStructureObjects.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.treeListStructureObjects.OptionsBehavior.Editable = false;
            this.treeListStructureObjects.OptionsBehavior.ReadOnly = true;
            this.treeListStructureObjects.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.treeListStructureObjects.OptionsView.ShowColumns = false;
            this.treeListStructureObjects.OptionsView.ShowHorzLines = false;
            this.treeListStructureObjects.OptionsView.ShowVertLines = false;
            this.treeListStructureObjects.ParentFieldName = "ParentId";
            this.treeListStructureObjects.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeList1_BeforeCheckNode);
            this.treeListStructureObjects.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeList1_AfterCheckNode);
            this.treeListStructureObjects.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.treeList_NodeChanged);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "Caption";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // tabMeasurments
            // 
            this.tabMeasurments.Controls.Add(this.treeListMeasurements);
            this.tabMeasurments.Name = "tabMeasurments";
            resources.ApplyResources(this.tabMeasurments, "tabMeasurments");
            // 
            // treeListMeasurements
            // 
            this.treeListMeasurements.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName});
            resources.ApplyResources(this.treeListMeasurements, "treeListMeasurements");
            this.treeListMeasurements.KeyFieldName = "Id";
            this.treeListMeasurements.Name = "treeListMeasurements";
            this.treeListMeasurements.OptionsBehavior.Editable = false;
            this.treeListMeasurements.OptionsBehavior.ReadOnly = true;
            this.treeListMeasurements.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.treeListMeasurements.OptionsView.ShowColumns = false;
            this.treeListMeasurements.OptionsView.ShowHorzLines = false;
            this.treeListMeasurements.OptionsView.ShowVertLines = false;
            this.treeListMeasurements.ParentFieldName = "ParentId";
            this.treeListMeasurements.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeList1_BeforeCheckNode);
            this.treeListMeasurements.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeList1_AfterCheckNode);
            this.treeListMeasurements.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.treeList_NodeChanged);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Caption";
            this.colName.Name = "colName";
            // 
            // tabInspections
            // 
            this.tabInspections.Controls.Add(this.treeListInspections);
            this.tabInspections.Name = "tabInspections";
            resources.ApplyResources(this.tabInspections, "tabInspections");
            // 
            // treeListInspections
            // 
            this.treeListInspections.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn2});
            resources.ApplyResources(this.treeListInspections, "treeListInspections");
            this.treeListInspections.KeyFieldName = "Id";
            this.treeListInspections.Name = "treeListInspections";
            this.treeListInspections.OptionsBehavior.Editable = false;
            this.treeListInspections.OptionsBehavior.ReadOnly = true;
            this.treeListInspections.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.treeListInspections.OptionsView.ShowColumns = false;
            this.treeListInspections.OptionsView.ShowHorzLines = false;
            this.treeListInspections.OptionsView.ShowVertLines = false;
            this.treeListInspections.ParentFieldName = "ParentId";
            this.treeListInspections.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeListInspections_BeforeCheckNode);
            this.treeListInspections.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.treeList_NodeChanged);
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "Caption";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.Load += new System.EventHandler(this.gridControl1_Load);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowPartialGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsEditForm.ShowOnEnterKey = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsEditForm.ShowOnF2Key = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsEditForm.ShowUpdateCancelPanel = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFind.AllowFindPanel = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView1.OptionsMenu.ShowSplitItem = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            // 
            // splitterControl1
            // 
            resources.ApplyResources(this.splitterControl1, "splitterControl1");
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.TabStop = false;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.FileterTabControl);
            this.panelControl2.Controls.Add(this.pnlCheckBtns);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // pnlCheckBtns
            // 
            this.pnlCheckBtns.Controls.Add(this.sBtnLoad);
            this.pnlCheckBtns.Controls.Add(this.sBtnSave);
            this.pnlCheckBtns.Controls.Add(this.btnDeselectAll);
            this.pnlCheckBtns.Controls.Add(this.btnSelectAll);
            resources.ApplyResources(this.pnlCheckBtns, "pnlCheckBtns");
            this.pnlCheckBtns.Name = "pnlCheckBtns";
            // 
            // sBtnLoad
            // 
            this.sBtnLoad.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("sBtnLoad.ImageOptions.Image")));
            resources.ApplyResources(this.sBtnLoad, "sBtnLoad");
            this.sBtnLoad.Name = "sBtnLoad";
            this.sBtnLoad.Click += new System.EventHandler(this.sBtnLoad_Click);
            // 
            // sBtnSave
            // 
            this.sBtnSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("sBtnSave.ImageOptions.Image")));
            resources.ApplyResources(this.sBtnSave, "sBtnSave");
            this.sBtnSave.Name = "sBtnSave";
            this.sBtnSave.Click += new System.EventHandler(this.sBtnSave_Click);
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDeselectAll.ImageOptions.Image")));
            resources.ApplyResources(this.btnDeselectAll, "btnDeselectAll");
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.ImageOptions.Image")));
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.AllowMinimizeRibbon = false;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.btnToExcell,
            this.ribbonControl1.SearchEditItem});
            resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
            this.ribbonControl1.MaxItemId = 4;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowPageHeadersInFormCaption = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl1.ShowQatLocationSelector = false;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            // 
            // btnToExcell
            // 
            resources.ApplyResources(this.btnToExcell, "btnToExcell");
            this.btnToExcell.Id = 3;
            this.btnToExcell.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnToExcell.ImageOptions.LargeImage")));
            this.btnToExcell.Name = "btnToExcell";
            this.btnToExcell.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnToExcell_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.pageHome});
            this.ribbonPage1.Name = "ribbonPage1";
            resources.ApplyResources(this.ribbonPage1, "ribbonPage1");
            // 
            // pageHome
            // 
            this.pageHome.AllowTextClipping = false;
            this.pageHome.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.pageHome.ItemLinks.Add(this.btnToExcell);
            this.pageHome.Name = "pageHome";
            resources.ApplyResources(this.pageHome, "pageHome");
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "diskette_32.png");
            this.imageCollection1.Images.SetKeyName(1, "file_32.png");
            // 
            // ExportFilterForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.ribbonControl1);
            this.IconOptions.ShowIcon = false;
            this.Name = "ExportFilterForm";
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ExportFilterForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.FileterTabControl)).EndInit();
            this.FileterTabControl.ResumeLayout(false);
            this.tabStructureObjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListStructureObjects)).EndInit();
            this.tabMeasurments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListMeasurements)).EndInit();
            this.tabInspections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListInspections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCheckBtns)).EndInit();
            this.pnlCheckBtns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds the three node lists shown in the trees, once, in its constructor, from the
        /// selected items. Each node carries an Id and a ParentId, with -1 for roots, so the trees
        /// can rebuild the hierarchy from flat lists. Structure objects get their region's
        /// parameters as P children. Measurements always get Parameters and Results groups, and
        /// SubResults and Limits groups only when those have entries, with MP, R and L children.
        /// The inspections list holds three fixed roots.
        /// </summary>
        public class ExportFilterModel : IExportFilterModel
        {
            /// <summary>
            /// The items chosen for export as passed in; GetFilteredSelection returns them
            /// unchanged.
            /// </summary>
            private IEnumerable<Manager.Database.Interfaces.ITreeViewData> _selection;

            public IEnumerable<Manager.Database.Interfaces.ITreeViewData> Selection
            {
                get
                {
                    return _selection;
                }
            }
            /// <summary>
            /// The lists are created at construction and filled in place, so the getters return the
            /// same instances the trees are bound to.
            /// </summary>
            List<StructureObjectNode> _DataSourceSO = new List<StructureObjectNode>();
            public List<StructureObjectNode> DataSourceSO => _DataSourceSO;

            List<StructureObjectNode> _DataSourceMeasurements = new List<StructureObjectNode>();
            public List<StructureObjectNode> DataSourceMeasurements => _DataSourceMeasurements;

            List<StructureObjectNode> _DataSourceInspections = new List<StructureObjectNode>();
            public List<StructureObjectNode> DataSourceInspections => _DataSourceInspections;

            /// <summary>
            /// Read by the form's Load handler to choose which trees receive data sources, so it
            /// has to be set before the form loads.
            /// </summary>
            public ExportType ExportType { get; set; }

            /// <summary>
            /// The selection is stored before FillTreeListWithDefinition runs because that method
            /// reads it.
            /// </summary>
            public ExportFilterModel(IEnumerable<Manager.Database.Interfaces.ITreeViewData> coll)
            {
                _selection = coll;
                FillTreeListWithDefinition();
            }
            /// <summary>
            /// Holds the SubResults or Limits group node until it is known whether the group has
            /// children; the node is only added when they exist.
            /// </summary>
            StructureObjectNode lastAddedNode;
            /// <summary>
            /// Fills the lists in a fixed order: structure objects, then their parameters, then for
            /// each measurement its groups and children, graph-linked items and limits, and finally
            /// the three inspection roots. Measurement node Ids are built from M plus ids. Example:
            /// measurement 5 with parameter 3 gives root M5, its child Parameters_5, and below that
            /// M5P3.
            /// </summary>
            private void FillTreeListWithDefinition()
            {
                // Structure objects are taken once per ObjectID, even when the selection lists one
                // several times.
                foreach (Manager.Database.Interfaces.ITreeViewData soData in _selection.Where(x => x is Manager.Database.TVDStructureObject).DistinctBy(z => z.ObjectID))
                {
                    DataSourceSO.Add(new StructureObjectNode(Manager.Util.MStructure.StructureObject.StringValue + soData.ObjectID, "-1", InterLayer.InterLayer.IntLayer.StructureObjects.GetById(soData.ObjectID).Caption, soData.ObjectID, "SO", 0));
                }
                // Iterates a copy because the loop adds parameter nodes to the same list.
                foreach (StructureObjectNode soData in _DataSourceSO.ToList()) // first: get all LearnType.PROPERTY Ids for each so
                {
                    foreach (var spd in InterLayer.InterLayer.IntLayer.StructureObjects.GetById(soData.ObjectId).Parameters.GetByRegion(Manager.AppUtility.Constants.CurrentRegion))
                    {
                        // Each parameter node's Id joins the object's id and the parameter id, and
                        // its ParentId is the object node's Id. The parameter's value data type id
                        // is passed last.
                        DataSourceSO.Add(new StructureObjectNode(Manager.Util.MStructure.StructureObject.StringValue + soData.ObjectId + Manager.Util.MStructure.Parameter.StringValue + spd.Parameter.Id, soData.Id, spd.Parameter.Caption, spd.Parameter.Id, "P", spd.Parameter.ValueDataType.Id));
                    }
                }
                foreach (var item in _selection.Where(x => x is Manager.Database.TVDMeasurement).DistinctBy(z => z.ObjectID))
                {
                    DataSourceMeasurements.Add(new StructureObjectNode("M" + item.ObjectID, "-1", InterLayer.InterLayer.IntLayer.Measurements.GetById(item.ObjectID).Caption, item.ObjectID, "SO", 0));
                }
                // ToList again gives a copy, since group and child nodes are appended to the list
                // being iterated.
                foreach (var meas in _DataSourceMeasurements.ToList())
                {
                    // Group nodes have ObjectId 0 and an empty ObjectType, so they create no grid
                    // columns and never count as duplicates.
                    DataSourceMeasurements.Add(new StructureObjectNode("Parameters_" + meas.ObjectId, meas.Id, ResourceDealer.Properties.Resources.Parameters, 0, "", 0));
                    // Only parameters that are visible locally and not obsolete are listed;
                    // results, sub-results and limits below are filtered the same way.
                    foreach (var item in InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectId).Parameters.GetByRegion(Manager.AppUtility.Constants.CurrentRegion).Where(x => x.PcVisibleLocal && !x.IsObsolete))
                    {
                        DataSourceMeasurements.Add(new StructureObjectNode("M" + meas.ObjectId + "P" + item.Id, "Parameters_" + meas.ObjectId, InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(item.Id).Caption, item.Id, "MP", InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(item.Id).ValueDataType.Id));
                    }

                    DataSourceMeasurements.Add(new StructureObjectNode("Results_" + meas.ObjectId, meas.Id, ResourceDealer.Properties.Resources.Results, 0, "", 0));
                    foreach (var item in InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectId).Results.GetByRegion(Manager.AppUtility.Constants.CurrentRegion).Where(x => x.PcVisibleLocal && !x.IsObsolete))
                    {
                        DataSourceMeasurements.Add(new StructureObjectNode("M" + meas.ObjectId + "R" + item.Id, "Results_" + meas.ObjectId, InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(item.Id).Caption, item.Id, "R", InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(item.Id).ValueDataType.Id));
                    }


                    // Sub-result children use type R and the same Id form as results, so a checked
                    // sub-result uses an R grid column key.
                    lastAddedNode = new StructureObjectNode("SubResults_" + meas.ObjectId, meas.Id, ResourceDealer.Properties.Resources.Subresults, 0, "", 0);
                    var coll1 = InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectId).SubResults.GetByRegion(Manager.AppUtility.Constants.CurrentRegion).Where(x => x.PcVisibleLocal && !x.IsObsolete);
                    if (coll1.Count() != 0)
                    {
                        DataSourceMeasurements.Add(lastAddedNode);
                        foreach (var item in coll1)
                        {
                            DataSourceMeasurements.Add(new StructureObjectNode("M" + meas.ObjectId + "R" + item.Id, "SubResults_" + meas.ObjectId, InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(item.Id).Caption, item.Id, "R", InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(item.Id).ValueDataType.Id));
                        }
                    }

                    // Axes of non-obsolete graphs can add parameters or results that the loops
                    // above did not list. The letters of GetAsociatedPresenter's string before its
                    // first digit give the type. For a string such as R4, the type is R, and a
                    // node M5R4 is added under Results_5 unless a node with that Id already
                    // exists. A string without a digit gives an empty type and adds nothing.
                    var graphColl = InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectId).MeasurementGraphs.Where(x => !x.IsObsolete);
                    if (graphColl.Count() != 0)
                    {
                        foreach (var graphData in graphColl)
                        {
                            foreach (var graphStream in graphData.GraphStreams)
                            {
                                foreach (var Axis in graphStream.StreamAxes)
                                {
                                    var typ = 0;
                                    var res = Manager.Database.Graphs.GraphHelper.GetAsociatedPresenter(Axis, out typ);
                                    if (res != null)
                                    {
                                        if (!DataSourceMeasurements.Any(x => x.Id == "M" + meas.ObjectId + res))
                                        {
                                            var firstChar = (res).FirstOrDefault(c => char.IsDigit(c));
                                            string type = "";
                                            if (firstChar != default(char))
                                            {
                                                type = res.Substring(0, res.IndexOf(firstChar));
                                            }

                                            switch (type)
                                            {
                                                // MeasurementParameters
                                                case "MP":
                                                    {
                                                        DataSourceMeasurements.Add(new StructureObjectNode("M" + meas.ObjectId + res, "Parameters_" + meas.ObjectId, InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(Manager.Database.Graphs.GraphHelper.GetAsociatedId(Axis)).Caption, Manager.Database.Graphs.GraphHelper.GetAsociatedId(Axis), "MP", InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(Manager.Database.Graphs.GraphHelper.GetAsociatedId(Axis)).ValueDataType.Id));
                                                        break;
                                                    }
                                                // Results
                                                case "R":
                                                    {
                                                        DataSourceMeasurements.Add(new StructureObjectNode("M" + meas.ObjectId + res, "Results_" + meas.ObjectId, InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(Manager.Database.Graphs.GraphHelper.GetAsociatedId(Axis)).Caption, Manager.Database.Graphs.GraphHelper.GetAsociatedId(Axis), "R", InterLayer.InterLayer.IntLayer.MeasurementResults.GetById(Manager.Database.Graphs.GraphHelper.GetAsociatedId(Axis)).ValueDataType.Id));
                                                        break;
                                                    }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Limits
                    lastAddedNode = new StructureObjectNode("Limits_" + meas.ObjectId, meas.Id, ResourceDealer.Properties.Resources.Limits, 0, "", 0);

                    // Result limits and sub-result limits are merged and taken once per
                    // ResultLimitId. Each node's caption names the limit, followed by its result
                    // in parentheses.
                    var coll2 = InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectId).ResultLimits.GetByRegion(Manager.AppUtility.Constants.CurrentRegion).Where(x => x.ResultLimit.PcVisibleLocal && !x.ResultLimit.IsObsolete);
                    var coll3 = InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectId).SubResultLimits.GetByRegion(Manager.AppUtility.Constants.CurrentRegion).Where(x => x.ResultLimit.PcVisibleLocal && !x.ResultLimit.IsObsolete);
                    if (coll2.Concat(coll3).DistinctBy(x => x.ResultLimitId).Count() != 0)
                    {
                        DataSourceMeasurements.Add(lastAddedNode);
                        foreach (var item in coll2.Concat(coll3).DistinctBy(x => x.ResultLimitId))
                        {
                            DataSourceMeasurements.Add(new StructureObjectNode("M" + meas.ObjectId + "L" + item.ResultLimit.Id, "Limits_" + meas.ObjectId, item.ResultLimit.Caption + " (" + item.Result.Caption + ")", item.ResultLimit.Id, "L", item.ResultLimit.ValueDataType.Id));
                        }
                    }
                }
                // The inspections list always gets these three roots in this order, and
                // treeListInspections_BeforeCheckNode relies on MP1 coming first. MP1 shares its
                // grid column key with measurement parameter 1.
                _DataSourceInspections.Add(new StructureObjectNode("MP1", "-1", InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(1).Caption, 1, "MP", -1));
                _DataSourceInspections.Add(new StructureObjectNode("AllLevel", "-1", ResourceDealer.Properties.Resources.AllLevels, 0, "IAll", -1));
                _DataSourceInspections.Add(new StructureObjectNode("TopLevelOnly", "-1", ResourceDealer.Properties.Resources.TopLevelOnly, 0, "ITop", -1));
            }

            /// <summary>
            /// Returns Selection as it is; FillGridWithDataSource builds its rows from this.
            /// </summary>
            public IEnumerable<Manager.Database.Interfaces.ITreeViewData> GetFilteredSelection() => Selection;
        }

        /// <summary>
        /// Stores the form and model it is given; nothing in the class reads them again.
        /// </summary>
        class ExportFilterPresenter
        {
            private IExportFilterForm exportFilterForm;
            private ExportFilterModel m_Model;

            public ExportFilterPresenter(IExportFilterForm exportFilterForm, ExportFilterModel m_Model)
            {
                this.exportFilterForm = exportFilterForm;
                this.m_Model = m_Model;
            }
        }
        /// <summary>
        /// Taken from DealerSpecificPropertiesBase.Current when the form is constructed, and read
        /// on load to decide whether the inspections tab may be shown.
        /// </summary>
        Manager.AppUtility.DealerSpecificPropertiesBase DealerSpecificProperties = Manager.AppUtility.DealerSpecificPropertiesBase.Current;

    }

}
