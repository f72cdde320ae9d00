/*
 * Extends the DevExpress tree list to print its nodes as text and image bricks, to move nodes by
 * drag and drop, and to keep each record's SortIndex in step with the node order, with an undoable
 * drag move. Printing runs in a fixed order: IBasePrintable.Initialize stores the printing system,
 * then CreateArea stores the brick graphics and, for the Detail area, walks the tree from the root
 * nodes down. During that walk every brick is placed at the shared yGlobal offset. Drops update
 * ListTreeViewData through MoveFunction and set the selected element. AfterDragNode renumbers the
 * siblings of the moved node and then rebuilds TreeStatus. DragDropUserAction performs a move when
 * it is constructed and records the origin parent and node indexes that UndoAction uses to put the
 * nodes back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using InterLayer.Common.Statuses;
using Manager.Database;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.DevHelper.Helper;
using Manager.Helpers;
using Manager.Util;
using Manager.Util.UndoRedo;
using DevExpress.XtraTreeList.ViewInfo;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;

namespace Manager.DevHelper
{
    /// <summary>
    /// Printing needs both ps and graph to be set, so IBasePrintable.Initialize must run before
    /// CreateArea produces any bricks.
    /// </summary>
    public class MyTreeList : TreeList, IPrintable, Interfaces.IFormState
    {
        /// <summary>
        /// Set by IBasePrintable.Initialize. DrawBrick asks it to create every printed brick by
        /// type name.
        /// </summary>
        private IPrintingSystem ps;
        /// <summary>
        /// Holds the graphics from the latest CreateArea call. CreateIcons sets its default style
        /// and DrawBrick places bricks on it.
        /// </summary>
        private IBrickGraphics graph;

        /// <summary>
        /// Width of every name and comment rectangle drawn in print output, before createBrick
        /// shrinks it.
        /// </summary>
        private Int32 commentWidth = 500;
        /// <summary>
        /// Wrap width passed to MString.WrapString. The number of wrapped lines sets the height of
        /// a comment.
        /// </summary>
        private Int32 wrapLimit = 80;

        /// <summary>
        /// Taken from ViewInfo.RowHeight each time a Detail area is created, so print spacing
        /// follows the on-screen row height.
        /// </summary>
        private Int32 _rowHeight;
        private Int32 _detailRowHeight;

        private const String Blank = "B";

        public bool IsEditable { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsBrowsable { get; set; }
        public bool IsShowMandatory { get; set; }
        public bool EnableResetLayout { get; set; }
        public byte[] DefaultLayout { get; set; }

        /// <summary>
        /// GetBuffer hands back the stream's underlying array, whose length is the buffer capacity
        /// and not the number of bytes written.
        /// </summary>
        public void SaveDefaultLayout()
        {
            using (var stream = new MemoryStream())
            {
                SaveLayoutToStream(stream);
                DefaultLayout = stream.GetBuffer();
            }
        }

        public void ResetLayout()
        {
            // Does nothing further when EnableResetLayout is false.
            if (!EnableResetLayout)
                return;
        }

        public void SetAsReadOnly(bool readOnlyValue)
        {
            // Changes sit between BeginUpdate and EndUpdate, and the finally block keeps EndUpdate
            // paired even when a step throws.
            BeginUpdate();
            try
            {
                if (IsEditable)
                {
                    for (int i = 0, count = Columns.Count; i < count; i++)
                    {
                        if (!readOnlyValue)
                        {
                            bool tmp = Columns[i].OptionsColumn.AllowEdit;
                        }
                    }
                }
                else if (IsBrowsable)
                {
                    // A browsable but non-editable tree becomes read-only by disabling the whole
                    // control. For example, readOnlyValue true sets Enabled to false.
                    Enabled = !readOnlyValue;
                    bool tmp = Enabled;
                }
            }
            finally 
            {
                EndUpdate();
            }
        }

        public void Clear()
        { }


        /// <summary>
        /// The tree is editable, like the mapping tree
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool IsTreeListEditable { get; set; }

        [DefaultValue(false)]
        [Browsable(false)]
        public bool AllowMoveNode { get; set; }

        /// <summary>
        /// Any treelist node with a bad data
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool IsCellError { get; set; }

        public Int32 NodeLevel { get; set; }

        /// <summary>
        /// Automate adding nodes: Should create a new node by clicking the tab exit. This is mostly used by the data acquistion tree.
        /// </summary>
        [DefaultValue(false)]
        public Boolean AutomateAddNodes { get; set; }

        /// <summary>
        /// If the <code>AutomateAddNodes</code> then can be used to set the text that shoud be shown in the empty node.
        /// </summary>
        [DefaultValue("")]
        public String EmptyNodeText { get; set; }
        /// <summary>
        /// The field in the datasource that should be used as the nodetext.
        /// </summary>
        [DefaultValue("")]
        public String DescriptionField { get; set; }


        /// <summary>
        /// Blank spots to be added to the left of nodes
        /// </summary>
        public Point StartPoint { get; set; }

        /// <summary>
        /// for mass selection of a tree
        /// </summary>
        public TreeListSelectionManager SelectionManager { get; set; }

        /// <summary>
        /// Passes a null source tree to the other constructor, so both constructors attach the same
        /// drag handlers and create the same helpers.
        /// </summary>
        public MyTreeList()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor with object graphs
        /// </summary>
        /// <param name="treelist"></param>
        public MyTreeList(TreeList treelist)
            : base(treelist)
        {
            // DragOver chooses the cursor effect, DragDrop updates the data source, and
            // AfterDragNode renumbers SortIndex and rebuilds statuses.
            DragDrop += TreeList_DragDrop;
            DragOver += TreeList_DragOver;
            AfterDragNode += MyTreeList_AfterDragNode;
            // Both helpers receive this control once the base constructor has run.
            SelectionManager = new TreeListSelectionManager(this);
            TreeStatus = new TreeStatus(this);
        }

        private void MyTreeList_AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
            // Renumbers the moved node's siblings before statuses are rebuilt, so TreeStatus sees
            // the new order.
            SaveNewRecordPosition(e.Node);

            InitializeStatuses();
        }

        protected override TreeListViewInfo CreateViewInfo()
        {
            // Supplies MyTreeListViewInfo so that its select-image override applies to this
            // control.
            return new MyTreeListViewInfo(this);
        }

        protected override TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag)
        {
            // Every node this control creates is a MyTreeListNode that carries the given tag.
            var node = new MyTreeListNode(nodeID, owner) { Tag = tag };
            return node;
        }

        /// <summary>
        /// When true, printing skips any child whose ITreeViewData record has IsMeasurementType,
        /// together with that child's whole subtree.
        /// </summary>
        private bool isNotPrintResults;

        public bool IsNotPrintResults
        {
            get { return isNotPrintResults; }
            set { isNotPrintResults = value; }
        }

        public MyTreeListNode ForeColorChangedTreeListNode
        {
            get;
            set;
        }

        #region Printing

        void IPrintable.AcceptChanges()
        {/*nothing*/}

        bool IPrintable.HasPropertyEditor()
        {
            return true;
        }

        UserControl IPrintable.PropertyEditorControl
        {
            get { return null; }
        }

        void IPrintable.RejectChanges()
        {/*nothing*/}

        void IPrintable.ShowHelp()
        { /*nothing*/}

        bool IPrintable.SupportsHelp()
        {
            return false;
        }

        /// <summary>
        /// Reports to the printing system that bricks from this control may overlap.
        /// </summary>
        bool IBasePrintable.CreatesIntersectedBricks
        {
            get { return true; }
        }

        void IBasePrintable.CreateArea(string areaName, IBrickGraphics graph)
        {
            this.graph = graph;
            // Only the Detail area gets content, and the name comparison is case-sensitive. Other
            // areas only replace graph.
            if (areaName.Equals("Detail"))
                CreateDetail();
        }

        void IBasePrintable.Finalize(IPrintingSystem ps, ILink link)
        {
            //nothing
        }

        void IBasePrintable.Initialize(IPrintingSystem ps, ILink link)
        {
            // Must run before CreateArea, because DrawBrick calls ps.CreateBrick.
            this.ps = ps;
        }

        private void CreateDetail()
        {
            _rowHeight = ViewInfo.RowHeight;
            // A RowHeight of 20 gives 20 for the name line and 13 for each wrapped comment line.
            _detailRowHeight = _rowHeight - 7;
            CreateIcons();
        }

        private void CreateIcons()
        {
            // Every brick defaults to a transparent background with no border sides.
            graph.DefaultBrickStyle.BackColor = Color.Transparent;
            graph.DefaultBrickStyle.BorderColor = Color.Black;
            graph.DefaultBrickStyle.Sides = BorderSide.None;

            // Counters passed by ref through the recursion. index counts visited nodes and
            // detailIndex counts wrapped comment lines. Drawing positions come from yGlobal alone.
            var index = 0;
            var detailIndex = 0;

            // yGlobal is shared by every node of one print pass. Resetting it here makes each pass
            // start at the top rather than below the previous one.
            yGlobal = 0;
            // Only root nodes start the walk, and CreateNodeIcon recurses into their children
            // depth-first.
            foreach (TreeListNode item in Nodes)
                CreateNodeIcon(item, ref index, ref detailIndex);
        }

        /// <summary>
        /// Draws one node and then its children. A node whose record is not ITreeViewData draws
        /// nothing and none of its children are visited. The indent is 10 per level, so a level-2
        /// node puts its image at x 20 and its name at x 30.
        /// </summary>
        private void CreateNodeIcon(TreeListNode item, ref int index, ref int detailIndex)
        {
            try
            {
                index += 1;
                var indent = 10 * item.Level;

                var treeNode = GetDataRecordByNode(item) as ITreeViewData;
                if (treeNode != null)
                {
                    DrawDetailImage(
                        StructureImageHelper.GetImage(treeNode.GetType(), treeNode.ObjectID,
                            treeNode.Status.Value),
                        new Rectangle(new Point(indent, yGlobal), new Size(10, _rowHeight)));

                    DrawItem(
                        treeNode.Name,
                        new Rectangle(new Point(indent + 10, yGlobal),
                            new Size(commentWidth, _rowHeight)),
                        Color.Empty);

                    // Moves down by row height minus 7 and adds the 7 back after any comment. A
                    // node with no comment therefore advances exactly one row: 20 - 7 + 7 = 20.
                    yGlobal += _rowHeight - 7;

                    if (!String.IsNullOrEmpty(treeNode.Comment))
                    {
                        // The wrapped text is split on line breaks, dropping empty entries, only
                        // to count its lines. With 3 lines and _detailRowHeight 13, the comment
                        // brick is 39 tall and yGlobal advances by 39.
                        var wordList = MString.WrapString(treeNode.Comment.Trim(), wrapLimit).Split(
                            new String[] { "\n" },
                            StringSplitOptions.RemoveEmptyEntries);

                        // The whole wrapped text, line breaks included, goes into one brick.
                        var text = MString.WrapString(treeNode.Comment.Trim(), wrapLimit);

                        DrawItem(text,
                            new Rectangle(new Point(indent + 10, yGlobal), new Size(commentWidth, _detailRowHeight * wordList.Length)),
                            Color.CornflowerBlue);
                        detailIndex = detailIndex + wordList.Length;
                        yGlobal = (yGlobal + (_detailRowHeight * wordList.Length));
                    }

                    yGlobal += 7;

                    // A collapsed node prints its children only when OptionsPrint.PrintAllNodes is
                    // set.
                    if (item.Expanded || OptionsPrint.PrintAllNodes)
                    {
                        foreach (TreeListNode subItem in item.Nodes)
                        {
                            var someNode = GetDataRecordByNode(subItem);
                            // Skipping here leaves out the measurement child and all of its
                            // descendants when IsNotPrintResults is set.
                            if (someNode is ITreeViewData && (someNode as ITreeViewData).IsMeasurementType &&
                                isNotPrintResults)
                                continue;

                            CreateNodeIcon(subItem, ref index, ref detailIndex);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs to the console and rethrows with the original stack, so a failure on any
                // node ends the whole print pass.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Vertical position for the next printed brick, shared across CreateIcons and every
        /// recursive CreateNodeIcon call.
        /// </summary>
        private Int32 yGlobal;


        private void DrawItem(string text, Rectangle info, Color color)
        {
            // Names pass Color.Empty and print black. Comments pass CornflowerBlue explicitly.
            if (Equals(color, Color.Empty))
                color = Color.Black;

            DrawDetailText(text, info, color);
        }

        /// <summary>
        /// Narrows the bounds by 18 and shifts them right by 21 and down by 4. Bounds at x 30 with
        /// width 500 become width 482 at x 51.
        /// </summary>
        private IBrick createBrick(Rectangle bounds)
        {
            Rectangle rec = bounds;
            rec.Width = bounds.Width - 18;
            rec.Offset(bounds.Width - rec.Width + 3, 4);

            var drawBrick = DrawBrick("TextBrick", rec) as TextBrick;
            if (null != drawBrick)
            {
                drawBrick.SeparableVert = false;
                drawBrick.SeparableHorz = false;
            }
            return drawBrick;
        }

        /// <summary>
        /// Styles the text brick through name/value pairs: a fixed 7-point Helvetica font, no
        /// border, a transparent background and the given color.
        /// </summary>
        private void DrawDetailText(string itemText, Rectangle bounds, Color fontcolor)
        {
            IBrick brick = createBrick(bounds);

            var font = new Font("Helvetica", 7f);
            brick.SetProperties(
                new object[,]
                {
                    {"Text", itemText},
                    {"Sides", BorderSide.None},
                    {"Font", font},
                    {"BackColor", Color.Transparent},
                    {"ForeColor", fontcolor},
                    {"Separable", false},
                    {"SeparableVert", false}
                });
        }

        /// <summary>
        /// Leaves the font and fore color at the brick's defaults.
        /// </summary>
        private void DrawDetailText(string itemText, Rectangle bounds)
        {
            createBrick(bounds).SetProperties(
                new object[,]
                {
                    {"Text", itemText}, {"Sides", BorderSide.None}, {"BackColor", Color.Transparent},
                    {"Separable", false}, {"SeparableVert", false}
                });
        }

        /// <summary>
        /// Draws the bitmap at its own size, not at the width of info. It sits 2 in from the left
        /// and is centered vertically with integer division: a 16-high bitmap in a 20-high row is
        /// offset by (20 - 16) / 2 = 2.
        /// </summary>
        private void DrawDetailImage(Bitmap bitmap, Rectangle info)
        {
            Rectangle rec = info;
            rec.Size = bitmap.Size;
            rec.Offset(2, (info.Height - rec.Height) / 2);
            DrawBrick("ImageBrick", rec).SetProperties(
                new object[,]
                {
                    {"Image", bitmap}, {"Sides", BorderSide.None}, {"BackColor", Color.Transparent},
                    {"Separable", false}, {"SeparableVert", false}
                });
        }

        private IBrick DrawBrick(string typeName, RectangleF rect)
        {
            // Requires ps from Initialize and graph from CreateArea.
            var brick = ps.CreateBrick(typeName);
            return graph.DrawBrick(brick, rect);
        }

        private IBrick DrawBrick(string typeName, object[,] properties, RectangleF rect)
        {
            var brick = ps.CreateBrick(typeName);
            // Applies the properties before the brick is placed on graph.
            brick.SetProperties(properties);
            return graph.DrawBrick(brick, rect);
        }

        #endregion

        private ListTreeViewData getDatasourceTV()
        {            
            // Returns null when DataSource is not a ListTreeViewData.
            return DataSource as ListTreeViewData;
        }

        /// <summary>
        /// Handles a drop of IDragNodesProvider data. After its guards pass, each dragged record is
        /// moved in the data source and made the SelectedElement. AsChild moves under the hit
        /// record, while Before and After move relative to the hit record's parent.
        /// </summary>
        private void TreeList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                IDragNodesProvider source = e.Data.GetData(typeof(IDragNodesProvider)) as IDragNodesProvider;
                // Drops carrying any other data format are ignored.
                if (null == source)
                    return;

                Point p = PointToClient(new Point(e.X, e.Y));
                TreeListNode targetedNode = CalcHitInfo(p).Node;
                // Ignores drops on empty space, on a node of another tree, or on a node that is
                // selected.
                if (this != targetedNode?.TreeList || targetedNode.Selected)
                    return;

                // An insert position of None means the control offers no place to insert at this
                // point.
                if (DXDragEventArgsExtension.GetDXDragEventArgs(this, e).DragInsertPosition == DragInsertPosition.None)
                    return;

                var hitTest = ViewInfo.GetHitTest(p);

                // The target is resolved again through a view-info hit test, and nothing happens
                // if that test misses a row.
                TreeListNode targetNode = hitTest?.RowInfo?.Node;
                if (targetNode == null)
                    return;

                ITreeViewData hitLocation = GetDataRecordByNode(targetNode) as ITreeViewData;
                int index = GetNodeIndex(targetNode);

                DragInsertPosition position = DXDragEventArgsExtension.GetDXDragEventArgs(this, e).DragInsertPosition;
                DragDropDirection direction = position == DragInsertPosition.After
                    ? DragDropDirection.After
                    : DragDropDirection.Before;

                // Finds the node whose Id field equals the hit record's ParentID. Its record is
                // the parent passed for Before and After.
                TreeListNode draggingTo = FindNodeByFieldValue("Id", hitLocation.ParentID);

                ITreeViewData parentObject =  GetDataRecordByNode(draggingTo) as ITreeViewData;

                if (DataSource is IList)
                {
                    // BeginSort holds sorting until EndSort, so the tree sorts once after every
                    // dragged node is handled.
                    BeginSort();

                    // ToList takes a snapshot of the dragged nodes before the loop changes the
                    // data source.
                    foreach (TreeListNode node in source.DragNodes.ToList())
                    { 
                        ITreeViewData sourceLocation = node.TreeList.GetDataRecordByNode(node) as ITreeViewData;
                        switch (position)
                        {
                            case DragInsertPosition.AsChild:
                                // Only records with HavingInstrumentData move in the data source.
                                // Every dragged record is still set as SelectedElement, so the
                                // last one in the loop ends up selected.
                                if (sourceLocation.HavingInstrumentData)
                                    getDatasourceTV().MoveFunction(sourceLocation, hitLocation, DragDropDirection.AsChild);
                                getDatasourceTV().SelectedElement = sourceLocation;
                                break;
                            case DragInsertPosition.After:
                            case DragInsertPosition.Before:
                                if (sourceLocation.HavingInstrumentData)
                                    getDatasourceTV().MoveFunction(sourceLocation, parentObject, direction);
                                getDatasourceTV().SelectedElement = sourceLocation;
                                break;
                        }
                    }
                    EndSort();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// For each node whose record is exactly a TVDStructureObject and whose previous sibling
        /// has HavingInstrumentData, sets its index to that of the first TVDMeasurement sibling. A
        /// node with no previous record is left alone.
        /// </summary>
        private void SetNodeIndexForTvdStructureObject(IEnumerable<TreeListNode> nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                ITreeViewData targetLoc = GetDataRecordByNode(node) as ITreeViewData;
                ITreeViewData previousLoc = GetDataRecordByNode(node.PrevNode) as ITreeViewData;

                if (previousLoc != null)
                    if ((targetLoc?.GetType() == typeof(TVDStructureObject)) && previousLoc.HavingInstrumentData)
                        SetNodeIndex(node, GetNodeIndex(node.ParentNode.Nodes.FirstOrDefault(x => GetDataRecordByNode(x).GetType() == typeof(TVDMeasurement))));
            }
        }

        public delegate bool ValidateDragDropEventHandler(TreeListNode sourceNode, TreeListNode targetNode, DragInsertPosition direction);

        /// <summary>
        /// Starts from Move and narrows it. A missing provider or nodes from another tree give
        /// None. Otherwise, any insert position other than None is decided by CopyPasteHelper, and
        /// with no position the effect stays Move.
        /// </summary>
        protected void TreeList_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
            try
            {
                TreeList treelist = sender as TreeList;
                if (null == treelist)
                    return;

                IDragNodesProvider source = e.Data.GetData(typeof(IDragNodesProvider)) as IDragNodesProvider;
                Point p = treelist.PointToClient(Control.MousePosition);
                TreeListNode targetedNode = treelist.CalcHitInfo(p).Node;

                DragInsertPosition position = DXDragEventArgsExtension.GetDXDragEventArgs(treelist, e).DragInsertPosition;

                if (source?.DragNodes.First().TreeList != treelist)
                    e.Effect = DragDropEffects.None;
                else if (position != DragInsertPosition.None)
                    e.Effect = CopyPasteHelper.GetDragDropEffect(treelist, source?.DragNodes, targetedNode, position);
            }
            catch (Exception ex)
            {
                // Any exception forces None, so a failing check never permits the drop, and is
                // logged at trace level.
                e.Effect = DragDropEffects.None;
                MLogger.Logger.Trace(ex, "Drag over exception");
            }
        }

        private MyTreeListNode GetDragNode(IDataObject data)
        {
            return data.GetData(typeof(MyTreeListNode)) as MyTreeListNode;
        }

        private IDragNodesProvider GetMultiSelectDragNode(IDataObject data)
        {
            return data.GetData(typeof(IDragNodesProvider)) as IDragNodesProvider;
        }

        protected void TreeList_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Writes each sibling's displayed position, starting at 0, into the SortIndex column, so
        /// three siblings get 0, 1 and 2. Root nodes use the tree's top-level collection.
        /// </summary>
        public void SaveNewRecordPosition(TreeListNode node)
        {
            TreeListNodes nodes = node.ParentNode == null ? node.TreeList.Nodes : node.ParentNode.Nodes;
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].SetValue("SortIndex", i);
            }
        }

        /// <summary>
        /// Sets SortIndex on each record to its node's index, handling descendants before the node
        /// itself. A null collection returns at once.
        /// </summary>
        public void UpdateNodesPositions(TreeListNodes nodes)
        {
            List<TreeListNode> selectedNodes = new List<TreeListNode>();

            if (nodes == null)
                return;

            // Copies the nodes to a list and then iterates that copy.
            foreach (TreeListNode selectedNode in nodes)
            {
                selectedNodes.Add(selectedNode);
            }

            foreach (TreeListNode selectedNode in selectedNodes)
            {
                UpdateNodesPositions(selectedNode.Nodes);
                (GetDataRecordByNode(selectedNode) as ITreeViewData).SortIndex = this.GetNodeIndex(selectedNode);
            }
        }

        private string GetValue(TreeListNode node)
        {
            // Reads the DescriptionField column as trimmed text.
            return Convert.ToString(node.GetValue(DescriptionField)).Trim();
        }

        private int GetNodeId(TreeListNode node, string field)
        {
            // Reads ParentFieldName only when field equals it. Any other field name reads
            // KeyFieldName.
            return Convert.ToInt32(node.GetValue(field == ParentFieldName ? ParentFieldName : KeyFieldName));
        }

        protected override void RaiseCalcNodeDragImageIndex(CalcNodeDragImageIndexEventArgs e)
        {

            base.RaiseCalcNodeDragImageIndex(e);
        }

        protected override void DoDataSourceChanged()
        {
            try
            {
                // Base handling and RefreshDataSource run inside one delegate passed to
                // MControl.InvokeIfRequired, so they always run together and in this order.
                MControl.InvokeIfRequired(this, () =>
                {
                    base.DoDataSourceChanged();
                    RefreshDataSource();
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        public void OnDataSourceChanged()
        {
            // Public entry point to the protected DoDataSourceChanged.
            DoDataSourceChanged();
        }

        public TreeListNode FocusedNodeAlt
        {
            // Returns FocusedNode only when that node reports Focused, and null otherwise. The
            // setter writes FocusedNode directly.
            get { return FocusedNode != null && FocusedNode.Focused ? FocusedNode : null; }
            set { FocusedNode = value; }
        }

        /// <summary>
        /// Created in the constructor. InitializeStatuses rebuilds it after every drag.
        /// </summary>
        public TreeStatus TreeStatus;

        public void InitializeStatuses()
        {
            TreeStatus.Initialize(this);
        }
    }

    /// <summary>
    /// Wrapper class of the MyTreeList control, so all paint and size functions can be customized
    /// </summary>
    public class MyTreeListViewInfo : TreeListViewInfo
    {
        public MyTreeListViewInfo(TreeList treeList)
            : base(treeList)
        {
        }

        /// <summary>
        /// When the control has no select image size, the row's select-image location is reset to
        /// Point.Empty after the base calculation.
        /// </summary>
        protected override void CalcSelectImageBounds(RowInfo rInfo, Rectangle indentBounds)
        {
            try
            {
                base.CalcSelectImageBounds(rInfo, indentBounds);

                if (Size.Empty == RC.SelectImageSize)
                    rInfo.SelectImageLocation = Point.Empty;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        protected override void CalcRowPreviewInfo(RowInfo rInfo)
        {
            try
            {
                base.CalcRowPreviewInfo(rInfo);
            }
            catch (Exception e)
            {
                // Logs to the console and rethrows with the original stack.
                Console.WriteLine(e);
                throw;
            }
        }
    }

    /// <summary>
    /// Undoable drag move. The constructor records the origin parent and each node's index, sorts
    /// the nodes by that index, performs the move and sets IsDone. DoAction repeats the move, and
    /// UndoAction restores the recorded indexes under the origin parent.
    /// </summary>
    public class DragDropUserAction : UserActionBase
    {
        private const string Id = "Id";
        private readonly List<MyTreeListNode> draggedNodes;
        private TreeListNode destinationNode;
        private readonly DragInsertPosition direction;
        private readonly MyTreeList treeList;
        private readonly AfterDragNodeEventHandler afterDragNodeHandler;
        private ListTreeViewData DatasourceTV;
        /// <summary>
        /// Read from the first dragged node only, and UndoAction uses it for every node.
        /// </summary>
        private readonly string originParentId = string.Empty;
        /// <summary>
        /// Each dragged node's index among its siblings before the move, used both to order the
        /// nodes and to restore them.
        /// </summary>
        private readonly Dictionary<TreeListNode, int> originNodeIndexes = new Dictionary<TreeListNode, int>();

        public DragDropUserAction(
            MyTreeList treelist, 
            TreeListNode destinationNode, 
            IEnumerable<MyTreeListNode> nodes, 
            DragInsertPosition direction,
            AfterDragNodeEventHandler afterDragNodeHandler)
        {
            if (treelist == null)
                throw new ArgumentNullException(nameof(treelist));

            if (destinationNode == null)
                throw new ArgumentNullException(nameof(destinationNode));

            if (nodes == null)
                throw new ArgumentNullException(nameof(nodes));

            treeList = treelist;

            // Null when the tree's data source is not a ListTreeViewData.
            DatasourceTV = treeList.DataSource as ListTreeViewData;

            draggedNodes = new List<MyTreeListNode>(nodes);
            this.destinationNode = destinationNode;
            this.direction = direction;
            this.afterDragNodeHandler = afterDragNodeHandler;

            TreeListNode firstNode = draggedNodes.FirstOrDefault();
            if (firstNode?.TreeList != null)
                originParentId = (firstNode.TreeList.GetDataRecordByNode(firstNode) as ITreeViewData)?.ParentID;

            foreach (MyTreeListNode draggedNode in draggedNodes)
                originNodeIndexes[draggedNode] = draggedNode.TreeList.GetNodeIndex(draggedNode);

            // Ascending original index: nodes at indexes 5, 2 and 7 are ordered 2, 5, 7. Nodes
            // from different parents are compared by index alone.
            draggedNodes.Sort((node1, node2) => originNodeIndexes[node1] - originNodeIndexes[node2]);
            // Building the action already changes the tree and data source.
            MoveNodes(true);
            IsDone = true;
        }

        /// <summary>
        /// shouldMoveManually decides whether the tree nodes are moved and the after-drag handler
        /// is raised. Data-source updates and Modified happen either way.
        /// </summary>
        private void MoveNodes(bool shouldMoveManually)
        {
            var hitLocation = destinationNode.TreeList.GetDataRecordByNode(destinationNode) as ITreeViewData;

            // A destination without an ITreeViewData record leaves everything unchanged.
            if (hitLocation == null)
                return;

            // For After the node is set one past the anchor's index, for Before the index is used
            // as is. With the anchor at index 4, After gives 5 and Before gives 4; one less when
            // the node itself sits above the anchor among the same siblings.
            int indexIncrement = direction == DragInsertPosition.After ? 1 : 0;

            // Nodes were sorted by their original index, so reversing handles them last-to-first.
            // After places each one right below the destination, Before right above the node
            // placed last, which keeps the group's top-to-bottom order at the drop point.
            List<MyTreeListNode> reversedNodes = Enumerable.Reverse(draggedNodes).ToList();
            TreeListNode anchorNode = destinationNode;

            foreach (MyTreeListNode node in reversedNodes)
            {
                ITreeViewData sourceLocation = node.TreeList.GetDataRecordByNode(node) as ITreeViewData;
                if (sourceLocation == null)
                    continue;

                switch (direction)
                {
                    case DragInsertPosition.AsChild:
                        if (shouldMoveManually)
                            treeList.MoveNode(node, destinationNode, true);

                        if (sourceLocation.HavingInstrumentData)
                            DatasourceTV.MoveFunction(sourceLocation, hitLocation, DragDropDirection.AsChild);
                        DatasourceTV.SelectedElement = sourceLocation;
                        break;
                    case DragInsertPosition.After:
                    case DragInsertPosition.Before:
                        TreeListNode parentNode = treeList.FindNodeByFieldValue(Id, hitLocation.ParentID);
                        ITreeViewData parentObject = treeList.GetDataRecordByNode(parentNode) as ITreeViewData;

                        if (shouldMoveManually)
                        {
                            // Re-parents only when the parents differ. Otherwise the node is just
                            // reordered among its siblings.
                            if (sourceLocation.ParentID != hitLocation.ParentID)
                                treeList.MoveNode(node, parentNode, true);
                            int index = treeList.GetNodeIndex(anchorNode);
                            // The node's own index is read after any re-parent, so the comparison
                            // is made within the new sibling list.
                            treeList.SetNodeIndex(node, index + indexIncrement - (treeList.GetNodeIndex(node) < index ? 1 : 0));
                            if (this.direction == DragInsertPosition.Before)
                                anchorNode = node;
                        }

                        var direction = this.direction == DragInsertPosition.After ? DragDropDirection.After : DragDropDirection.Before;

                        if (sourceLocation.HavingInstrumentData)
                            DatasourceTV.MoveFunction(sourceLocation, parentObject, direction);

                        DatasourceTV.SelectedElement = sourceLocation;
                        break;
                }

                // Marks the data source modified once for each moved record.
                DatasourceTV.Modified = true;

                if (shouldMoveManually)
                    afterDragNodeHandler?.Invoke(treeList, new AfterDragNodeEventArgs(treeList.Nodes, node));
            }

            // BeginInvoke queues the selection so it runs after the current message is handled and
            // the moves are done.
            treeList.BeginInvoke(new Action(() => treeList.SelectionManager.SelectNodes(draggedNodes)));
        }

        protected override bool DoAction()
        {
            // Redo repeats the full move, including the tree node moves.
            MoveNodes(true);
            return true;
        }

        /// <summary>
        /// Works through the nodes in ascending original index, so earlier nodes are back in place
        /// before later indexes are set.
        /// </summary>
        protected override bool UndoAction()
        {
            // Stays null when no origin parent was recorded. Nodes are then moved back to the
            // root level.
            TreeListNode destinationNode = null;
            if (!string.IsNullOrEmpty(originParentId))
                destinationNode = treeList.FindNodeByFieldValue(Id, originParentId);

            treeList.BeginUpdate();
            try
            {
               
                // Taken from the parent of the first restored node and reused for every
                // measurement moved back.
                ITreeViewData parentObject = null;
                foreach (MyTreeListNode node in draggedNodes)
                {
                    ITreeViewData location = treeList.GetDataRecordByNode(node) as ITreeViewData;

                    if (location != null)
                    {
                        // Re-parents only when the parent differs by exact ordinal comparison. A
                        // null origin parent node moves the node to the root level.
                        if (string.CompareOrdinal(originParentId, location.ParentID) != 0)
                            treeList.MoveNode(node, destinationNode, true);

                        if (parentObject == null)
                            parentObject = treeList.GetDataRecordByNode(node.ParentNode) as ITreeViewData;

                        // Restores the index recorded by the constructor within the node's current
                        // sibling list.
                        treeList.SetNodeIndex(node, originNodeIndexes[node]);

                        // Only TVDMeasurement records are moved back in the data source, and
                        // always as children of parentObject.
                        if (location is TVDMeasurement)
                            DatasourceTV.MoveFunction(location, parentObject, DragDropDirection.AsChild);
                        DatasourceTV.Modified = true;
                    }
                }
            }
            finally
            {
                // Closes the BeginUpdate even if a move throws, so the control redraws once when
                // the undo finishes.
                treeList.EndUpdate();
            }
            return true;
        }
    }
}
