// Stand-in for the DevExpress WinForms controls (DevExpress.XtraTreeList): TreeList builds its nodes from the data source
// (KeyFieldName/ParentFieldName) or from AppendNode and shows them in a TreeView (text of the first visible column; the
// other visible columns drawn in cells at the row's right, edited with their column editors).
// Written from the program's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Builds a tree of nodes from a bound list or from appended nodes, and shows that tree in a
    /// TreeView it hosts. In a bound list, a row's parent is the row whose key matches its parent
    /// field. Cells are edited in place or in editors laid over the row. Check, expand, visible and
    /// value state live on each TreeListNode. A change to a node collection rebuilds the whole
    /// TreeView unless an update count is open. TreeView events feed back into the nodes, and a
    /// building flag stops them from echoing back out during a rebuild.
    /// </summary>
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }
    public enum DragNodesMode { None, Single, Multiple, Standard, Advanced }
    public enum DropNodesMode { Default, Standard, Advanced, Smart }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum TreeListEditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }
    public enum NodeChangeTypeEnum { Add, Remove, Expanded, Collapsed, CheckedState, Checked = CheckedState, ImageIndex, SelectImageIndex, StateImageIndex, Tag, User1, User2, User3, MoveNode }
    public enum TreeListState { Regular, Editing, NodeDragging }
    public enum HitInfoType { None, Cell, Column, Button, RowIndicator, Empty, Row, StateImage, SelectImage, NodeCheckBox }

    public class NodeEventArgs : EventArgs { public NodeEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; } }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs { public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; } public TreeListNode OldNode { get; } }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class NodeChangedEventArgs : NodeEventArgs { public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum type) : base(node) { ChangeType = type; } public NodeChangeTypeEnum ChangeType { get; } }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
    public class CheckNodeEventArgs : NodeEventArgs { public CheckNodeEventArgs(TreeListNode node, CheckState prev, CheckState state) : base(node) { PrevState = prev; State = state; } public CheckState PrevState { get; } public CheckState State { get; set; } public bool CanCheck { get; set; } = true; }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public class FilterNodeEventArgs : NodeEventArgs { public FilterNodeEventArgs(TreeListNode node) : base(node) { } public bool Handled { get; set; } }
    public delegate void FilterNodeEventHandler(object sender, FilterNodeEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs { public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node) { Column = column; Value = value; } public TreeListColumn Column { get; } public object Value { get; } public object ChangedByUser { get; set; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class GetCustomNodeCellEditEventArgs : NodeEventArgs { public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column, RepositoryItem item) : base(node) { Column = column; RepositoryItem = item; } public TreeListColumn Column { get; } public RepositoryItem RepositoryItem { get; set; } }
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs { public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; } public TreeListColumn Column { get; } public AppearanceObject Appearance { get; } }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public class GetSelectImageEventArgs : NodeEventArgs { public GetSelectImageEventArgs(TreeListNode node, bool focused) : base(node) { FocusedNode = focused; } public bool FocusedNode { get; } public int NodeImageIndex { get; set; } = -1; }
    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs { public CustomColumnDisplayTextEventArgs(TreeListNode node, TreeListColumn column, object value, string text) { Node = node; Column = column; Value = value; DisplayText = text; } public TreeListNode Node { get; } public TreeListColumn Column { get; } public object Value { get; } public string DisplayText { get; set; } }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class GetNodeDisplayValueEventArgs : NodeEventArgs { public GetNodeDisplayValueEventArgs(TreeListNode node, TreeListColumn column) : base(node) { Column = column; } public TreeListColumn Column { get; } public object Value { get; set; } }
    public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);
    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        public CustomDrawNodeCellEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, string text) { Cache = cache; Bounds = bounds; Appearance = appearance; Node = node; Column = column; CellText = text; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public string CellText { get; set; }
        public object CellValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public class BeforeDragNodeEventArgs : NodeEventArgs { public BeforeDragNodeEventArgs(TreeListNode node, List<TreeListNode> nodes) : base(node) { Nodes = nodes; } public List<TreeListNode> Nodes { get; } public bool CanDrag { get; set; } = true; }
    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);
    public class AfterDragNodeEventArgs : NodeEventArgs { public AfterDragNodeEventArgs(TreeListNodes nodes, TreeListNode node) : base(node) { NewParent = node?.ParentNode; } public AfterDragNodeEventArgs(TreeListNode node, TreeListNode oldParent, TreeListNode newParent) : base(node) { OldParent = oldParent; NewParent = newParent; } public TreeListNode OldParent { get; } public TreeListNode NewParent { get; } public int NewIndex { get; set; } }
    public delegate void AfterDragNodeEventHandler(object sender, AfterDragNodeEventArgs e);
    public class AfterDropNodeEventArgs : AfterDragNodeEventArgs { public AfterDropNodeEventArgs(TreeListNode node, TreeListNode destination) : base(node, null, destination) { DestinationNode = destination; } public TreeListNode DestinationNode { get; } public bool IsSuccess { get; set; } }
    public delegate void AfterDropNodeEventHandler(object sender, AfterDropNodeEventArgs e);
    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs { public CalcNodeDragImageIndexEventArgs(TreeListNode node) : base(node) { } public int ImageIndex { get; set; } public Point PtClient { get; set; } public DragEventArgs DragArgs { get; set; } }
    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);

    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowIndentAsRowStyle { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowSummaryFooter { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }
        public DefaultNodeCheckBoxStyle RootCheckBoxStyle { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public DefaultBoolean ShowTreeLines { get; set; }
        public bool AutoCalcPreviewLineCount { get; set; }
        public bool ShowRowFooterSummary { get; set; }
        public bool ShowFilterPanel { get; set; }
        public DefaultBoolean ShowBandsMode { get; set; }
        public DefaultBoolean ShowHierarchyIndentationLines { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowFirstLines { get; set; }
    }
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool EnableFiltering { get; set; }
        /// <summary>
        /// AllowIndeterminateCheckState and AllowRecursiveNodeChecking are never read in this stub,
        /// so checking a node leaves its children and parent unchanged. With recursive checking,
        /// DevExpress checks the children and sets the parent to checked, unchecked or
        /// indeterminate.
        /// </summary>
        public bool AllowIndeterminateCheckState { get; set; }
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool ImmediateEditor { get; set; } = true;
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool PopulateServiceColumns { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool ExpandNodeOnDrag { get; set; } = true;
        public bool SmartMouseHover { get; set; } = true;
        public bool AutoNodeHeight { get; set; } = true;
        public DefaultBoolean AllowPixelScrolling { get; set; }
        public DefaultBoolean AllowBoundCheckBoxesInVirtualMode { get; set; }
        public TreeListEditorShowMode EditorShowMode { get; set; }
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool AllowCopyToClipboard { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public bool ResizeNodes { get; set; } = true;
        public bool DragNodes { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
    }
    public class TreeListOptionsSelection { public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceFocusedRow { get; set; } = true; public bool InvertSelection { get; set; } public bool UseIndicatorForSelection { get; set; } public DevExpress.XtraTreeList.TreeListMultiSelectMode MultiSelectMode { get; set; } public bool SelectNodesOnRightClick { get; set; } }
    public enum TreeListMultiSelectMode { RowSelect, CellSelect }
    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableNodeMenu { get; set; } = true; public bool ShowAutoFilterRowItem { get; set; } = true; public bool ShowExpandCollapseItems { get; set; } = true; public bool ShowConditionalFormattingItem { get; set; } }
    public class TreeListOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public bool AllowColumnMRUFilterList { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; public FilterMode FilterMode { get; set; } public bool ShowAllValuesInFilterPopup { get; set; } public bool ShowAllValuesInCheckedFilterPopup { get; set; } = true; public DefaultBoolean ExpandNodesOnFiltering { get; set; } }
    public enum FilterMode { Default, Standard, Extended, Smart, Matches, ParentBranch, EntireBranch }
    public class TreeListOptionsCustomization { public bool AllowColumnMoving { get; set; } = true; public bool AllowColumnResizing { get; set; } = true; public bool AllowFilter { get; set; } = true; public bool AllowSort { get; set; } = true; public bool AllowQuickHideColumns { get; set; } = true; public bool AllowBandMoving { get; set; } = true; public bool AllowBandResizing { get; set; } = true; public bool ShowBandsInCustomizationForm { get; set; } = true; public bool AllowChangeColumnParent { get; set; } }
    public class TreeListOptionsFind { public string FindFilterColumns { get; set; } = "*"; public bool AllowIncrementalSearch { get; set; } public bool AlwaysVisible { get; set; } public bool AllowFindPanel { get; set; } = true; public bool ShowCloseButton { get; set; } = true; public bool ShowFindButton { get; set; } = true; public bool ShowClearButton { get; set; } = true; public int FindDelay { get; set; } = 1000; public DefaultBoolean ExpandNodesOnSearch { get; set; } public string FindNullPrompt { get; set; } public DevExpress.XtraTreeList.FindMode FindMode { get; set; } }
    public enum FindMode { Default, Always, FindClick }
    public class TreeListOptionsDragAndDrop { public DragNodesMode DragNodesMode { get; set; } public DropNodesMode DropNodesMode { get; set; } public bool AcceptOuterNodes { get; set; } public bool CanCloneNodesOnDrop { get; set; } public DefaultBoolean ExpandNodeOnDrag { get; set; } }
    public class TreeListOptionsPrint { public bool PrintPreview { get; set; } public bool PrintHorzLines { get; set; } = true; public bool PrintVertLines { get; set; } = true; public bool PrintTree { get; set; } = true; public bool PrintTreeButtons { get; set; } = true; public bool PrintImages { get; set; } = true; public bool PrintPageHeader { get; set; } = true; public bool PrintReportFooter { get; set; } = true; public bool PrintFilledTreeIndent { get; set; } public bool AutoWidth { get; set; } = true; public bool PrintAllNodes { get; set; } = true; public bool PrintCheckBoxes { get; set; } public bool UsePrintStyles { get; set; } = true; }
    public class TreeListOptionsNavigation { public bool AutoFocusNewNode { get; set; } public bool AutoMoveRowFocus { get; set; } = true; public bool EnterMovesNextColumn { get; set; } public bool MoveOnEdit { get; set; } = true; public bool UseTabKey { get; set; } = true; }
    public class TreeListOptionsLayout { public bool StoreAppearance { get; set; } public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; public bool StoreAllOptions { get; set; } }
    public class TreeListAppearanceCollection : DevExpress.XtraGrid.Views.Base.ViewAppearances
    {
        public AppearanceObject FocusedNode { get { return Get("FocusedNode"); } }
        public AppearanceObject TreeLine { get { return Get("TreeLine"); } }
    }

    /// <summary>The nodes of a tree, shown in a TreeView.</summary>
    public class TreeList : Control, ISupportInitialize, DevExpress.XtraPrinting.IBasePrintable
    {
        internal readonly TreeView View = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = System.Windows.Forms.BorderStyle.None };
        object dataSource;
        string dataMember = "";
        TreeListNode focusedNode;
        int updates, nextId;
        bool building;

        public TreeList(object ignore) : this() { }
        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            Selection = new TreeListMultiSelection(this);
            NodesIterator = new TreeListNodesIterator(this);
            Controls.Add(View);
            View.AfterSelect += (s, e) => { if (!building) FocusedNode = e.Node?.Tag as TreeListNode; };
            // as in DevExpress, only the user's check raises the check events, a check set in code does not
            View.BeforeCheck += (s, e) =>
            {
                if (building || e.Action == TreeViewAction.Unknown || !(e.Node.Tag is TreeListNode n)) return;
                var a = new CheckNodeEventArgs(n, n.CheckState, e.Node.Checked ? CheckState.Unchecked : CheckState.Checked);
                BeforeCheckNode?.Invoke(this, a);
                if (!a.CanCheck) e.Cancel = true;
            };
            View.AfterCheck += (s, e) =>
            {
                if (building || e.Action == TreeViewAction.Unknown || !(e.Node.Tag is TreeListNode n)) return;
                n.SetCheckedFromView(e.Node.Checked);
                AfterCheckNode?.Invoke(this, new NodeEventArgs(n));
                NodeChanged?.Invoke(this, new NodeChangedEventArgs(n, NodeChangeTypeEnum.CheckedState));
            };
            View.AfterExpand += (s, e) => { if (!building && e.Node.Tag is TreeListNode n) { n.SetExpandedFromView(true); AfterExpand?.Invoke(this, new NodeEventArgs(n)); } };
            View.AfterCollapse += (s, e) => { if (!building && e.Node.Tag is TreeListNode n) { n.SetExpandedFromView(false); AfterCollapse?.Invoke(this, new NodeEventArgs(n)); } };
            View.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right && e.Node != null) View.SelectedNode = e.Node; };
            View.MouseDown += (s, e) => OnMouseDown(e);
            View.MouseUp += (s, e) => OnMouseUp(e);
            View.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            View.DoubleClick += (s, e) => OnDoubleClick(e);
            View.Click += (s, e) => OnClick(e);
            View.KeyDown += (s, e) => OnKeyDown(e);
            View.KeyUp += (s, e) => OnKeyUp(e);
            View.MouseMove += (s, e) => OnMouseMove(e);
            View.DragEnter += (s, e) => OnDragEnter(e);
            View.DragOver += (s, e) => OnDragOver(e);
            View.DragDrop += (s, e) => OnDragDrop(e);
            View.DragLeave += (s, e) => OnDragLeave(e);
            View.ItemDrag += (s, e) => StartDrag(e.Item as TreeNode);
            View.AfterLabelEdit += (s, e) => OnAfterLabelEdit(e);
            View.DrawNode += (s, e) => DrawButtonCells(e);
            View.NodeMouseClick += (s, e) => ClickButtonCell(e);
        }
        public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; View.AllowDrop = value; } }

        /// <summary>Drags the selected nodes (or the one under the mouse) as an IDragNodesProvider.</summary>
        void StartDrag(TreeNode viewNode)
        {
            if (OptionsDragAndDrop.DragNodesMode == DragNodesMode.None || !(viewNode?.Tag is TreeListNode node)) return;
            var nodes = Selection.Contains(node) ? Selection.ToList() : new List<TreeListNode> { node };
            var before = new BeforeDragNodeEventArgs(node, nodes);
            BeforeDragNode?.Invoke(this, before);
            if (!before.CanDrag) return;
            var data = new DataObject();
            data.SetData(typeof(IDragNodesProvider), new DragNodesProvider(nodes));
            data.SetData(typeof(TreeListNode), node);
            View.DoDragDrop(data, DragDropEffects.Move | DragDropEffects.Copy);
        }
        sealed class DragNodesProvider : IDragNodesProvider { public DragNodesProvider(List<TreeListNode> nodes) { DragNodes = nodes; } public List<TreeListNode> DragNodes { get; } }

        TreeListViewInfo viewInfo;
        public TreeListViewInfo ViewInfo { get { return viewInfo ?? (viewInfo = CreateViewInfo()); } }
        protected virtual TreeListViewInfo CreateViewInfo() { return new TreeListViewInfo(this); }
        protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag) { return new TreeListNode(nodeID, owner) { Tag = tag }; }
        internal TreeListNode NewNode(TreeListNodes owner, object row, object tag)
        {
            var node = CreateNode(NextId(), owner, tag);
            node.TreeList = this;
            node.Row = row;
            return node;
        }
        protected virtual void RaiseCalcNodeDragImageIndex(CalcNodeDragImageIndexEventArgs e) { CalcNodeDragImageIndex?.Invoke(this, e); }
        /// <summary>The nodes are built again from the data source.</summary>
        protected virtual void DoDataSourceChanged() { BuildFromDataSource(); DataSourceChanged?.Invoke(this, EventArgs.Empty); }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public TreeListOptionsClipboard OptionsClipboard { get; } = new TreeListOptionsClipboard();

        public TreeListNodes Nodes { get; }
        public TreeListColumnCollection Columns { get; }
        public TreeListMultiSelection Selection { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; } = new TreeListOptionsDragAndDrop();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public TreeListOptionsNavigation OptionsNavigation { get; } = new TreeListOptionsNavigation();
        public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public ToolTipController ToolTipController { get; set; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        /// <summary>
        /// ImageIndexFieldName, CheckBoxFieldName and PreviewFieldName are stored but never read
        /// here, so bound rows set no node image, check state or preview text. DevExpress takes
        /// these from the named fields.
        /// </summary>
        public string ImageIndexFieldName { get; set; }
        public string CheckBoxFieldName { get; set; }
        public string PreviewFieldName { get; set; }
        public object RootValue { get; set; } = 0;
        public object SelectImageList { get; set; }
        public object StateImageList { get; set; }
        public int TreeLevelWidth { get; set; } = 18;
        /// <summary>
        /// RowHeight is never applied, so the TreeView keeps its own ItemHeight. DevExpress uses a
        /// positive RowHeight as the height of each row.
        /// </summary>
        public int RowHeight { get; set; } = -1;
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public TreeListState State { get; internal set; }
        public object MenuManager { get; set; }
        public int AllNodesCount { get { return AllNodes().Count(); } }
        public TreeListColumn FocusedColumn { get; set; }
        public object FocusedValue { get { return focusedNode?.GetValue(FocusedColumn); } set { focusedNode?.SetValue(FocusedColumn, value); } }
        /// <summary>
        /// EditingValue is a plain property with no link to the open editor. In DevExpress it reads
        /// and writes the active editor's value.
        /// </summary>
        public object EditingValue { get; set; }
        DevExpress.XtraEditors.BaseEdit activeEditor;
        /// <summary>
        /// This stays null while the first column is edited through the TreeView's label edit. Only
        /// the overlay editors of the other columns set it, whereas DevExpress exposes the editor
        /// for any edited cell.
        /// </summary>
        public DevExpress.XtraEditors.BaseEdit ActiveEditor { get { return activeEditor; } }
        public TreeListNodesIterator NodesIterator { get; }
        public bool IsLoading { get { return updates > 0; } }
        public bool IsLookUpMode { get; set; }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeChangedEventHandler NodeChanged;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        /// <summary>
        /// BeforeExpand and BeforeCollapse are never raised in this stub, so a false CanExpand
        /// cannot stop a node from opening or closing. DevExpress raises them first and honours
        /// CanExpand.
        /// </summary>
        public event EventHandler<BeforeExpandEventArgs> BeforeExpand;
        public event EventHandler<BeforeExpandEventArgs> BeforeCollapse;
        public event FilterNodeEventHandler FilterNode;
        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// CellValueChanging and EditorKeyDown are never raised here. DevExpress raises
        /// CellValueChanging while the user edits a cell, and EditorKeyDown on keys pressed in the
        /// open editor.
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanging;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEditForEditing;
        /// <summary>
        /// NodeCellStyle, GetSelectImage, GetStateImage and CustomDrawNodeCell are declared but
        /// never raised here, since the rows are painted by the TreeView and DrawButtonCells.
        /// DevExpress raises them while painting each cell and node image.
        /// </summary>
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event GetSelectImageEventHandler GetSelectImage;
        public event GetSelectImageEventHandler GetStateImage;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event GetNodeDisplayValueEventHandler GetNodeDisplayValue;
        public event BeforeDragNodeEventHandler BeforeDragNode;
        /// <summary>
        /// AfterDragNode and AfterDropNode are never raised here. A drop is only passed on to the
        /// control's DragDrop event and moves no node. When DragNodesMode allows it, DevExpress
        /// moves the dragged nodes itself and then raises these events.
        /// </summary>
        public event AfterDragNodeEventHandler AfterDragNode;
        public event AfterDropNodeEventHandler AfterDropNode;
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
        public event EventHandler SelectionChanged;
        public event EventHandler DataSourceChanged;
        public event KeyEventHandler EditorKeyDown;
        public event CreateCustomNodeEventHandler CreateCustomNode;

        public object DataSource { get { return dataSource; } set { if (List is IBindingList old) old.ListChanged -= OnListChanged; dataSource = value; if (List is IBindingList list) list.ListChanged += OnListChanged; DoDataSourceChanged(); } }
        /// <summary>A bound tree follows its list: a row added to it gets its node under its parent's node.</summary>
        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            // Only ItemAdded is followed. A removed or changed row, or a list reset, leaves the
            // nodes as they were until the data source is set again or RefreshDataSource runs.
            // DevExpress also updates its nodes on those changes.
            if (e.ListChangedType != ListChangedType.ItemAdded || !(sender is IList list) || e.NewIndex < 0 || e.NewIndex >= list.Count) return;
            var row = list[e.NewIndex];
            if (AllNodes().Any(n => n.Row == row)) return;
            var parentKey = FindProperty(ParentFieldName)?.GetValue(row);
            var owner = (parentKey == null ? null : FindNodeByKeyID(parentKey))?.Nodes ?? Nodes;
            owner.AddNode(NewNode(owner, row, null));
            RebuildView();
        }
        public string DataMember { get { return dataMember; } set { dataMember = value ?? ""; BuildFromDataSource(); } }
        internal IList List { get { return dataSource == null ? null : DevExpress.Data.DataSourceHelper.GetList(dataSource, dataMember); } }
        internal PropertyDescriptor FindProperty(string name)
        {
            if (string.IsNullOrEmpty(name) || dataSource == null) return null;
            return DevExpress.Data.DataSourceHelper.GetItemProperties(List).Find(name, true);
        }

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (focusedNode == value) return;
                var old = focusedNode;
                focusedNode = value;
                if (value != null) Selection.Focus(value, OptionsSelection.MultiSelect && (ModifierKeys & Keys.Control) != 0);
                if (value?.ViewNode != null && View.SelectedNode != value.ViewNode) { building = true; View.SelectedNode = value.ViewNode; building = false; }
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal int NextId() { return nextId++; }

        /// <summary>Nodes from the rows: a row's parent is the row whose key equals its parent field.</summary>
        void BuildFromDataSource()
        {
            var list = List;
            BeginUnboundLoad();
            Nodes.Clear();
            nextId = 0;
            if (list != null)
            {
                if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns) PopulateColumns();
                var key = FindProperty(KeyFieldName); var parent = FindProperty(ParentFieldName);
                var byKey = new Dictionary<object, TreeListNode>();
                var pending = new List<KeyValuePair<TreeListNode, object>>();
                foreach (var row in list)
                {
                    var node = NewNode(Nodes, row, null);
                    var k = key?.GetValue(row);
                    if (k != null && !byKey.ContainsKey(k)) byKey[k] = node;
                    pending.Add(new KeyValuePair<TreeListNode, object>(node, parent?.GetValue(row)));
                }
                foreach (var p in pending)
                {
                    if (p.Value != null && !(p.Value is DBNull) && byKey.TryGetValue(p.Value, out var parentNode) && parentNode != p.Key) parentNode.Nodes.AddNode(p.Key);
                    else Nodes.AddNode(p.Key);
                }
            }
            EndUnboundLoad();
        }
        public void PopulateColumns()
        {
            Columns.Clear();
            if (dataSource == null) return;
            foreach (PropertyDescriptor p in DevExpress.Data.DataSourceHelper.GetItemProperties(List))
                if (p.IsBrowsable && p.Name != KeyFieldName && p.Name != ParentFieldName) Columns.Add(new TreeListColumn { FieldName = p.Name, Caption = p.DisplayName, Visible = true });
        }

        public void BeginUnboundLoad() { updates++; }
        public void EndUnboundLoad() { if (--updates <= 0) { updates = 0; RebuildView(); } }
        public void BeginUpdate() { updates++; }
        public void EndUpdate() { if (--updates <= 0) { updates = 0; RebuildView(); } }
        public void BeginSort() { BeginUpdate(); }
        public void EndSort() { EndUpdate(); }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }
        public void LockReloadNodes() { BeginUpdate(); }
        public void UnlockReloadNodes() { EndUpdate(); }
        public void BeginInit() { updates++; }
        public void EndInit() { if (--updates <= 0) { updates = 0; RebuildView(); } }
        public void ForceInitialize() { RebuildView(); }
        public void RefreshDataSource() { BuildFromDataSource(); }
        public void RefreshNode(TreeListNode node) { node?.UpdateView(); }
        public void RefreshCell(TreeListNode node, TreeListColumn column) { node?.UpdateView(); }
        public void LayoutChanged() { RebuildView(); }
        public void InvalidateNode(TreeListNode node) { node?.UpdateView(); }
        public void InvalidateNodes() { View.Invalidate(); }

        /// <summary>The TreeView gets the nodes again, keeping the focused node.</summary>
        internal void RebuildView()
        {
            if (updates > 0) return;
            building = true;
            View.BeginUpdate();
            try
            {
                View.CheckBoxes = OptionsView.ShowCheckBoxes || OptionsView.CheckBoxStyle == DefaultNodeCheckBoxStyle.Check;
                View.DrawMode = ButtonColumns.Count > 0 || TextColumns.Count > 1 ? TreeViewDrawMode.OwnerDrawText : TreeViewDrawMode.Normal;
                View.ShowRootLines = OptionsView.ShowRoot;
                View.ShowPlusMinus = OptionsView.ShowButtons;
                View.ImageList = SelectImageList as ImageList;
                View.Nodes.Clear();
                foreach (var n in Nodes) if (n.Visible) View.Nodes.Add(n.CreateViewNode());
                if (focusedNode?.ViewNode != null && focusedNode.TreeList == this) View.SelectedNode = focusedNode.ViewNode;
            }
            finally { View.EndUpdate(); building = false; }
            if (focusedNode == null || focusedNode.TreeList != this) { var first = Nodes.FirstOrDefault(); focusedNode = null; FocusedNode = first; }
        }
        internal bool Building { get { return building || updates > 0; } }

        // Visible columns edited by a button (no text) are drawn as buttons at the row's right end; a click on one raises its editor's Click.
        List<TreeListColumn> ButtonColumns { get { var text = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault(); return Columns.Where(c => c.Visible && c != text && c.ColumnEdit is RepositoryItemButtonEdit b && b.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor).OrderBy(c => c.VisibleIndex).ToList(); } }
        Rectangle ButtonCell(int index, Rectangle row) { return new Rectangle(View.ClientSize.Width - (index + 1) * 26, row.Top, 24, row.Height); }
        // The other visible columns show their text in cells left of the buttons, each a share of the row by its width; the first one ends where they begin.
        List<TreeListColumn> TextColumns { get { var buttons = ButtonColumns; return Columns.Where(c => c.Visible && !buttons.Contains(c)).OrderBy(c => c.VisibleIndex).ToList(); } }
        Rectangle TextCell(TreeListColumn column, Rectangle row)
        {
            var columns = TextColumns;
            int right = View.ClientSize.Width - ButtonColumns.Count * 26, total = Math.Max(1, columns.Sum(c => c.Width)), index = columns.IndexOf(column);
            int Left(int i) => i >= columns.Count ? right : right - right * columns.Skip(i).Sum(c => c.Width) / total;
            return new Rectangle(Left(index), row.Top, Left(index + 1) - Left(index), row.Height);
        }
        void DrawButtonCells(DrawTreeNodeEventArgs e)
        {
            var selected = (e.State & TreeNodeStates.Selected) != 0;
            var text = TextColumns;
            var label = text.Count > 1 ? new Rectangle(e.Bounds.Left, e.Bounds.Top, Math.Max(0, Math.Min(e.Bounds.Width, TextCell(text[1], e.Bounds).Left - e.Bounds.Left)), e.Bounds.Height) : e.Bounds;
            using (var back = new SolidBrush(selected ? SystemColors.Highlight : View.BackColor)) e.Graphics.FillRectangle(back, label);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? View.Font, label, selected ? SystemColors.HighlightText : View.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            foreach (var column in text.Skip(1))
            {
                var r = TextCell(column, e.Bounds);
                using (var back = new SolidBrush(View.BackColor)) e.Graphics.FillRectangle(back, r);
                if (OptionsView.ShowVertLines) e.Graphics.DrawLine(SystemPens.ControlDark, r.Left, r.Top, r.Left, r.Bottom - 1);
                if (e.Node.Tag is TreeListNode node) TextRenderer.DrawText(e.Graphics, node.GetDisplayText(column), View.Font, Rectangle.FromLTRB(r.Left + 3, r.Top, r.Right, r.Bottom), View.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
            var columns = ButtonColumns;
            for (int i = 0; i < columns.Count; i++)
            {
                var r = ButtonCell(i, e.Bounds);
                ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
                TextRenderer.DrawText(e.Graphics, "...", Font, r, SystemColors.ControlText);
            }
        }
        void ClickButtonCell(TreeNodeMouseClickEventArgs e)
        {
            var columns = ButtonColumns;
            for (int i = 0; i < columns.Count; i++)
                if (e.Button == MouseButtons.Left && e.Node?.Tag is TreeListNode node && ButtonCell(i, e.Node.Bounds).Contains(e.X, e.Y)) { FocusedNode = node; FocusedColumn = columns[i]; columns[i].ColumnEdit.RaiseClick(this); }
            foreach (var column in TextColumns.Skip(1))
                if (e.Button == MouseButtons.Left && e.Node?.Tag is TreeListNode node && TextCell(column, e.Node.Bounds).Contains(e.X, e.Y)) { FocusedNode = node; FocusedColumn = column; ShowEditor(); }
        }

        internal string NodeText(TreeListNode node)
        {
            var col = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault() ?? Columns.FirstOrDefault();
            return col == null ? Convert.ToString(node.Tag ?? node.Id) : node.GetDisplayText(col);
        }
        internal string DisplayText(TreeListNode node, TreeListColumn column, object value)
        {
            var text = column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(value) : column.Format.FormatType != FormatType.None ? column.Format.GetDisplayText(value) : Convert.ToString(value);
            if (CustomColumnDisplayText != null) { var e = new CustomColumnDisplayTextEventArgs(node, column, value, text); CustomColumnDisplayText(this, e); text = e.DisplayText; }
            return text;
        }
        internal object RaiseGetNodeDisplayValue(TreeListNode node, TreeListColumn column, object value)
        {
            if (GetNodeDisplayValue == null) return value;
            var e = new GetNodeDisplayValueEventArgs(node, column) { Value = value }; GetNodeDisplayValue(this, e); return e.Value;
        }
        internal void RaiseCellValueChanged(TreeListNode node, TreeListColumn column, object value) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, column, value)); }
        internal void RaiseNodeChanged(TreeListNode node, NodeChangeTypeEnum type) { if (!building) NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, type)); }
        internal void RaiseSelectionChanged() { SelectionChanged?.Invoke(this, EventArgs.Empty); }

        public IEnumerable<TreeListNode> AllNodes() { return Nodes.SelectMany(n => n.SelfAndDescendants()); }
        public object GetDataRecordByNode(TreeListNode node) { return node?.Row; }
        public TreeListNode FindNodeByID(int id) { return AllNodes().FirstOrDefault(n => n.Id == id); }
        public TreeListNode FindNodeByKeyID(object key)
        {
            var p = FindProperty(KeyFieldName);
            return AllNodes().FirstOrDefault(n => Equals(p?.GetValue(n.Row) ?? n.GetValue(KeyFieldName), key) || (key != null && Convert.ToString(p?.GetValue(n.Row)) == Convert.ToString(key) && p?.GetValue(n.Row) != null));
        }
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) { return AllNodes().FirstOrDefault(n => Equals(n.GetValue(fieldName), value)); }
        public TreeListNode FindNode(Predicate<TreeListNode> match) { return AllNodes().FirstOrDefault(n => match(n)); }
        public List<TreeListNode> FindNodes(Predicate<TreeListNode> match) { return AllNodes().Where(n => match(n)).ToList(); }
        public List<TreeListNode> GetNodeList() { return AllNodes().ToList(); }
        public List<TreeListNode> GetAllCheckedNodes() { return AllNodes().Where(n => n.Checked).ToList(); }
        public void CheckAll() { BeginUpdate(); foreach (var n in AllNodes()) n.Checked = true; EndUpdate(); }
        public void UncheckAll() { BeginUpdate(); foreach (var n in AllNodes()) n.Checked = false; EndUpdate(); }
        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive = false) { node.CheckState = state; if (recursive) foreach (var c in node.Nodes) SetNodeCheckState(c, state, true); }
        public void ExpandAll() { foreach (var n in AllNodes()) n.Expanded = true; View.ExpandAll(); }
        public void CollapseAll() { foreach (var n in AllNodes()) n.Expanded = false; View.CollapseAll(); }
        public void ExpandToLevel(int level) { foreach (var n in AllNodes()) n.Expanded = n.Level < level; RebuildView(); }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) { return AppendNode(nodeData, parentNode, null); }
        public TreeListNode AppendNode(object nodeData, int parentNodeId) { return AppendNode(nodeData, FindNodeByID(parentNodeId)); }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = NewNode(parentNode?.Nodes ?? Nodes, null, tag);
            if (nodeData is object[] values) for (int i = 0; i < values.Length && i < Columns.Count; i++) node.SetValueSilent(Columns[i], values[i]);
            (parentNode?.Nodes ?? Nodes).AddNode(node);
            RaiseNodeChanged(node, NodeChangeTypeEnum.Add);
            return node;
        }
        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            // the node's children go with it, and in bound mode their records too
            foreach (var row in node.SelfAndDescendants().Select(n => n.Row).Where(r => r != null).ToList()) List?.Remove(row);
            Selection.Forget(node.SelfAndDescendants());
            (node.ParentNode?.Nodes ?? Nodes).RemoveNode(node);
            if (focusedNode == node) { focusedNode = null; FocusedNode = Nodes.FirstOrDefault(); }
            RaiseNodeChanged(node, NodeChangeTypeEnum.Remove);
        }
        public void DeleteSelectedNodes() { foreach (var n in Selection.ToList()) DeleteNode(n); }
        public void ClearNodes() { Nodes.Clear(); }
        public bool MoveNode(TreeListNode node, TreeListNode destination) { return MoveNode(node, destination, false); }
        public bool MoveNode(TreeListNode node, TreeListNode destination, bool modifySource)
        {
            if (node == null || node == destination || (destination != null && destination.HasAsParent(node))) return false;
            var oldParent = node.ParentNode;
            (oldParent?.Nodes ?? Nodes).RemoveNode(node);
            (destination?.Nodes ?? Nodes).AddNode(node);
            if (modifySource && node.Row != null) { var p = FindProperty(ParentFieldName); var k = FindProperty(KeyFieldName); if (p != null && !p.IsReadOnly) p.SetValue(node.Row, destination == null ? RootValue : k?.GetValue(destination.Row)); }
            RaiseNodeChanged(node, NodeChangeTypeEnum.MoveNode);
            return true;
        }
        public int GetNodeIndex(TreeListNode node) { return (node?.ParentNode?.Nodes ?? Nodes).IndexOf(node); }
        public void SetNodeIndex(TreeListNode node, int index)
        {
            var owner = node?.ParentNode?.Nodes ?? Nodes;
            if (node == null || !owner.Contains(node)) return;
            owner.MoveTo(node, Math.Max(0, Math.Min(owner.Count - 1, index)));
        }
        /// <summary>
        /// The index counts every node in depth-first order, including collapsed and hidden ones.
        /// DevExpress counts only the rows on screen and gives -1 for a node under a collapsed
        /// parent; GetNodeByVisibleIndex below differs in the same way.
        /// </summary>
        public int GetVisibleIndexByNode(TreeListNode node) { return AllNodes().ToList().IndexOf(node); }
        public TreeListNode GetNodeByVisibleIndex(int index) { return AllNodes().ElementAtOrDefault(index); }
        public void MakeNodeVisible(TreeListNode node) { node?.ViewNode?.EnsureVisible(); }
        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }
        public void SelectNode(TreeListNode node) { Selection.Add(node); }
        public void ClearSelection() { Selection.Clear(); }
        public void SelectAll() { foreach (var n in AllNodes()) Selection.Add(n); }
        /// <summary>
        /// Column is always the first column, and the hit type is only ever Empty, NodeCheckBox or
        /// Cell. DevExpress reports the actual column, header, button, indicator or image under the
        /// point.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point p)
        {
            var info = View.HitTest(p);
            var node = info.Node?.Tag as TreeListNode;
            return new TreeListHitInfo { Node = node, HitInfoType = node == null ? HitInfoType.Empty : info.Location == TreeViewHitTestLocations.StateImage ? HitInfoType.NodeCheckBox : HitInfoType.Cell, Column = Columns.FirstOrDefault(), MousePoint = p };
        }
        public object GetRowCellValue(TreeListNode node, TreeListColumn column) { return node?.GetValue(column); }
        public void SetRowCellValue(TreeListNode node, TreeListColumn column, object value) { node?.SetValue(column, value); }
        public void CloseEditor() { PostEditor(); HideEditor(); }
        /// <summary>The open cell editor's value is validated and written to its node's cell.</summary>
        public void PostEditor()
        {
            if (!(activeEditor?.Tag is TreeListNode node)) return;
            var validate = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(activeEditor.EditValue);
            ValidatingEditor?.Invoke(this, validate);
            if (validate.Valid) node.SetValue(FocusedColumn, validate.Value);
        }
        /// <summary>The focused node's text is edited in place (its first column) or in the column editor over its cell (any other
        /// column); the typed text is validated and written to the focused column.</summary>
        public void ShowEditor()
        {
            var node = focusedNode;
            var column = FocusedColumn ?? Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault();
            if (node?.ViewNode == null || column == null || !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly) return;
            var showing = new CancelEventArgs();
            ShowingEditor?.Invoke(this, showing);
            var edit = new GetCustomNodeCellEditEventArgs(node, column, GetCustomNodeCellEdit(node, column));
            CustomNodeCellEditForEditing?.Invoke(this, edit);
            if (showing.Cancel || (edit.RepositoryItem?.ReadOnly ?? false)) return;
            FocusedColumn = column;
            State = TreeListState.Editing;
            if (TextColumns.IndexOf(column) > 0)
            {
                HideEditor();
                State = TreeListState.Editing;
                var editor = (edit.RepositoryItem ?? new RepositoryItemTextEdit()).CreateEditor();
                editor.EditValue = node.GetValue(column);
                editor.Tag = node;
                var cell = TextCell(column, node.ViewNode.Bounds);
                editor.SetBounds(cell.X, cell.Y, cell.Width, Math.Max(cell.Height, editor.Height));
                editor.Leave += (s, e) => { if (editor == activeEditor) CloseEditor(); };
                editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) CloseEditor(); else if (e.KeyCode == Keys.Escape) HideEditor(); };
                activeEditor = editor;
                View.Controls.Add(editor);
                editor.Focus();
                return;
            }
            View.LabelEdit = true;
            node.ViewNode.BeginEdit();
        }
        void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            View.LabelEdit = false;
            State = TreeListState.Regular;
            BeginInvoke((Action)(() => HiddenEditor?.Invoke(this, EventArgs.Empty)));
            if (e.Label == null || !(e.Node.Tag is TreeListNode node)) return;
            var validate = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(e.Label);
            ValidatingEditor?.Invoke(this, validate);
            e.CancelEdit = true;
            if (!validate.Valid) { if (!string.IsNullOrEmpty(validate.ErrorText)) MessageBox.Show(this, validate.ErrorText); return; }
            node.SetValue(FocusedColumn, validate.Value);
            BeginInvoke((Action)node.UpdateView);
        }
        public void HideEditor()
        {
            var editor = activeEditor;
            if (editor == null) return;
            activeEditor = null;
            State = TreeListState.Regular;
            View.Controls.Remove(editor);
            editor.Dispose();
            View.Invalidate();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// CancelCurrentEdit, EndCurrentEdit and BestFitColumns do nothing here. DevExpress cancels
        /// or commits the current record edit and sizes columns to their content.
        /// </summary>
        public void CancelCurrentEdit() { }
        public void EndCurrentEdit() { }
        public void BestFitColumns() { }
        string findText;
        /// <summary>Shows the nodes whose text holds the find text, with their parents (opened to show them).</summary>
        public void ApplyFindFilter(string text) { findText = text; FilterNodes(); }
        public void FilterNodes()
        {
            BeginUpdate();
            foreach (var n in AllNodes().ToList())
            {
                var e = new FilterNodeEventArgs(n);
                FilterNode?.Invoke(this, e);
                // The find text is matched only against each node's first visible column. With the
                // default FindFilterColumns of "*", DevExpress searches every column.
                if (!e.Handled) n.Visible = string.IsNullOrEmpty(findText) || n.SelfAndDescendants().Any(d => NodeText(d).IndexOf(findText, StringComparison.CurrentCultureIgnoreCase) >= 0);
                if (!string.IsNullOrEmpty(findText) && n.Nodes.Any(c => c.Visible && c != n)) n.Expanded = true;
            }
            EndUpdate();
        }
        public void ShowPrintPreview() { DevExpress.XtraPrinting.PrintHelper.ShowPreview(this); }
        public void Print() { DevExpress.XtraPrinting.PrintHelper.Print(this); }
        /// <summary>
        /// ExportToXlsx and the layout save and restore methods below write and read nothing here.
        /// DevExpress writes an XLSX file and saves or restores the column layout.
        /// </summary>
        public void ExportToXlsx(string path) { }
        public void ExportToPdf(string path) { DevExpress.XtraPrinting.PrintHelper.ExportToPdf(this, path); }
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void SaveLayoutToStream(System.IO.Stream stream) { }
        public void RestoreLayoutFromStream(System.IO.Stream stream) { }
        public TreeListNode TopVisibleNode { get { return View.TopNode?.Tag as TreeListNode; } set { if (value?.ViewNode != null) View.TopNode = value.ViewNode; } }
        public RepositoryItem GetCustomNodeCellEdit(TreeListNode node, TreeListColumn column) { var e = new GetCustomNodeCellEditEventArgs(node, column, column?.ColumnEdit); CustomNodeCellEdit?.Invoke(this, e); return e.RepositoryItem; }
        internal void RaiseCreateCustomNode(CreateCustomNodeEventArgs e) { CreateCustomNode?.Invoke(this, e); }
        public void ShowRibbonPrintPreview() { ShowPrintPreview(); }

        // Printing: a row of bricks for each node (every node, or those shown now), its first column indented by its level.
        bool DevExpress.XtraPrinting.IBasePrintable.CreatesIntersectedBricks { get { return false; } }
        void DevExpress.XtraPrinting.IBasePrintable.Initialize(DevExpress.XtraPrinting.IPrintingSystem ps, DevExpress.XtraPrinting.ILink link) { }
        void DevExpress.XtraPrinting.IBasePrintable.Finalize(DevExpress.XtraPrinting.IPrintingSystem ps, DevExpress.XtraPrinting.ILink link) { }
        void DevExpress.XtraPrinting.IBasePrintable.CreateArea(string areaName, DevExpress.XtraPrinting.IBrickGraphics graph)
        {
            if (areaName != "Detail") return;
            var cols = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            if (cols.Count == 0) return;
            float y = 0, rest = cols.Count == 1 ? 0 : 300f / (cols.Count - 1), first = 700 - rest * (cols.Count - 1);
            bool Shown(TreeListNode n) { for (var p = n; p != null; p = p.ParentNode) if (!p.Visible || p != n && !p.Expanded) return false; return true; }
            foreach (var node in AllNodes().Where(n => OptionsPrint.PrintAllNodes ? n.Visible : Shown(n)))
            {
                float indent = node.Level * 15, x = first;
                graph.DrawString(node.GetDisplayText(cols[0]), Color.Black, new RectangleF(indent, y, first - indent, 20), DevExpress.XtraPrinting.BorderSide.Bottom);
                foreach (var c in cols.Skip(1)) { graph.DrawString(node.GetDisplayText(c), Color.Black, new RectangleF(x, y, rest, 20), DevExpress.XtraPrinting.BorderSide.Bottom); x += rest; }
                y += 20;
            }
        }
    }

    public enum DragInsertPosition { None, AsChild, Before, After }
    public interface IDragNodesProvider { List<TreeListNode> DragNodes { get; } }
    public class TreeListOptionsClipboard { public DefaultBoolean AllowCopy { get; set; } public DefaultBoolean CopyColumnHeaders { get; set; } }

    public class DXDragEventArgs
    {
        public DragInsertPosition DragInsertPosition { get; set; }
        public TreeListNode TargetNode { get; set; }
        public DragEventArgs Args { get; set; }
    }
    /// <summary>Where a drop lands on a node: its upper quarter before it, its lower quarter after it, else as its child.</summary>
    public static class DXDragEventArgsExtension
    {
        public static DXDragEventArgs GetDXDragEventArgs(this TreeList tree, DragEventArgs e)
        {
            var p = tree.PointToClient(new Point(e.X, e.Y));
            var node = tree.CalcHitInfo(p).Node;
            var r = node?.ViewNode?.Bounds ?? Rectangle.Empty;
            var pos = node == null ? DragInsertPosition.None : p.Y < r.Top + r.Height / 4 ? DragInsertPosition.Before : p.Y > r.Bottom - r.Height / 4 ? DragInsertPosition.After : DragInsertPosition.AsChild;
            return new DXDragEventArgs { DragInsertPosition = pos, TargetNode = node, Args = e };
        }
    }

    public class BeforeExpandEventArgs : NodeEventArgs { public BeforeExpandEventArgs(TreeListNode node) : base(node) { } public bool CanExpand { get; set; } = true; }
    public class CreateCustomNodeEventArgs : EventArgs { public CreateCustomNodeEventArgs(int nodeId, TreeListNodes owner, object tag) { NodeID = nodeId; Owner = owner; Tag = tag; } public int NodeID { get; } public TreeListNodes Owner { get; } public object Tag { get; } public TreeListNode Node { get; set; } }
    public delegate void CreateCustomNodeEventHandler(object sender, CreateCustomNodeEventArgs e);
    public class VirtualTreeGetChildNodesInfo : EventArgs { public object Node { get; set; } public IEnumerable Children { get; set; } }
    public delegate void VirtualTreeGetChildNodesEventHandler(object sender, VirtualTreeGetChildNodesInfo e);

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public HitInfoType HitInfoType { get; set; }
        public Point MousePoint { get; set; }
        public bool InRow { get { return Node != null; } }
        public bool InRowCell { get { return Node != null && HitInfoType == HitInfoType.Cell; } }
        public bool InColumnPanel { get { return HitInfoType == HitInfoType.Column; } }
        public bool IsValid { get { return true; } }
    }

    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        readonly TreeList tree; readonly List<TreeListNode> nodes = new List<TreeListNode>();
        public TreeListMultiSelection(TreeList tree) { this.tree = tree; }
        public int Count { get { return Items.Count; } }
        List<TreeListNode> Items { get { if (nodes.Count == 0 && tree.FocusedNode != null && !tree.OptionsSelection.MultiSelect) return new List<TreeListNode> { tree.FocusedNode }; return nodes; } }
        public TreeListNode this[int index] { get { return Items[index]; } }
        public void Add(TreeListNode node) { if (node != null && !nodes.Contains(node)) { nodes.Add(node); tree.RaiseSelectionChanged(); } }
        public void Remove(TreeListNode node) { if (nodes.Remove(node)) tree.RaiseSelectionChanged(); }
        public void Clear() { nodes.Clear(); tree.RaiseSelectionChanged(); }
        public void Set(TreeListNode node) { nodes.Clear(); Add(node); }
        public void Set(IEnumerable<TreeListNode> list) { nodes.Clear(); nodes.AddRange(list); tree.RaiseSelectionChanged(); }
        /// <summary>The focused node becomes the selection, or joins it (a Ctrl+click).</summary>
        internal void Focus(TreeListNode node, bool add) { if (!add) nodes.Clear(); if (!nodes.Contains(node)) nodes.Add(node); }
        internal void Forget(IEnumerable<TreeListNode> gone) { foreach (var n in gone.ToList()) nodes.Remove(n); }
        public bool Contains(TreeListNode node) { return Items.Contains(node); }
        public void SelectAll() { tree.SelectAll(); }
        public IEnumerator<TreeListNode> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn { public bool AllowEdit { get; set; } = true; public bool ReadOnly { get; set; } public bool AllowFocus { get; set; } = true; public bool AllowSort { get; set; } = true; public bool AllowMove { get; set; } = true; public bool AllowSize { get; set; } = true; public bool FixedWidth { get; set; } public bool ShowInCustomizationForm { get; set; } = true; public bool AllowMoveToCustomizationForm { get; set; } = true; public bool ShowCaption { get; set; } = true; public DefaultBoolean Printable { get; set; } public DefaultBoolean AllowFilter2b { get; set; } public bool ShowInExpressionEditor { get; set; } = true; }
    public class TreeListOptionsColumnFilter { public bool AllowFilter { get; set; } = true; public bool AllowAutoFilter { get; set; } = true; }

    public class TreeListColumnImageOptions : ImageOptions { public StringAlignment Alignment { get; set; } }
    public class TreeListColumn : Component
    {
        public TreeListColumnImageOptions ImageOptions { get; } = new TreeListColumnImageOptions();
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        string caption; bool visible; int visibleIndex = -1;
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get { return caption ?? FieldName; } set { caption = value; } }
        public bool Visible { get { return visible; } set { visible = value; if (value && visibleIndex < 0) visibleIndex = TreeList?.Columns.Count(c => c.Visible && c != this) ?? 0; if (!value) visibleIndex = -1; } }
        public int VisibleIndex { get { return visible ? visibleIndex : -1; } set { visibleIndex = value; visible = value >= 0; } }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public int AbsoluteIndex { get { return TreeList?.Columns.IndexOf(this) ?? -1; } }
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public DevExpress.XtraEditors.Repository.FormatInfo Format { get; } = new DevExpress.XtraEditors.Repository.FormatInfo();
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        /// <summary>
        /// SortOrder and SortIndex are only stored, so nodes stay in insertion order. DevExpress
        /// sorts the nodes by the columns that have a sort order.
        /// </summary>
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public int SortIndex { get; set; } = -1;
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public DevExpress.XtraTreeList.Columns.FixedStyle Fixed { get; set; }
        public TreeList TreeList { get; internal set; }
        public DevExpress.XtraTreeList.ShowButtonModeEnum ShowButtonMode { get; set; }
        public Type ColumnType { get { return TreeList?.FindProperty(FieldName)?.PropertyType ?? typeof(object); } }
        /// <summary>
        /// BestFit does nothing here, while DevExpress widens the column to fit its content.
        /// </summary>
        public void BestFit() { }
    }
    public enum FixedStyle { None, Left, Right }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        readonly TreeList tree;
        public TreeListColumnCollection(TreeList tree) { this.tree = tree; }
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public TreeListColumn ColumnByFieldName(string fieldName) { return this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)); }
        public TreeListColumn ColumnByName(string name) { return this.FirstOrDefault(c => c.Name == name); }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName }; Add(c); return c; }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        protected override void InsertItem(int index, TreeListColumn item) { item.TreeList = tree; base.InsertItem(index, item); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node: its row (bound) or its own values (unbound), its children and its check and expand state.</summary>
    public class TreeListNode
    {
        readonly Dictionary<object, object> values = new Dictionary<object, object>();
        CheckState checkState; bool expanded; bool visible = true;
        internal TreeNode ViewNode;

        public TreeListNode(int id, TreeListNodes owner) { TreeList = owner?.TreeList; Id = id; Nodes = new TreeListNodes(this); }
        public int Id { get; }
        public TreeList TreeList { get; internal set; }
        public object Row { get; internal set; }
        public object Tag { get; set; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Owner { get { return ParentNode?.Nodes ?? TreeList?.Nodes; } }
        public TreeListNode RootNode { get { var n = this; while (n.ParentNode != null) n = n.ParentNode; return n; } }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        public TreeListNode FirstNode { get { return Nodes.FirstOrDefault(); } }
        public TreeListNode LastNode { get { return Nodes.LastOrDefault(); } }
        public TreeListNode PrevNode { get { var o = Owner; int i = o?.IndexOf(this) ?? -1; return i > 0 ? o[i - 1] : null; } }
        public TreeListNode NextNode { get { var o = Owner; int i = o?.IndexOf(this) ?? -1; return i >= 0 && i + 1 < o.Count ? o[i + 1] : null; } }
        /// <summary>
        /// Both properties ignore expansion and filtering. NextVisibleNode steps into a collapsed
        /// node's first child, and gives null after a last child instead of climbing to the
        /// parent's next sibling. PrevVisibleNode does not descend into the previous sibling's last
        /// shown descendant. DevExpress walks the rows as they are shown.
        /// </summary>
        public TreeListNode PrevVisibleNode { get { return PrevNode ?? ParentNode; } }
        public TreeListNode NextVisibleNode { get { return FirstNode ?? NextNode; } }
        public bool Focused { get { return TreeList?.FocusedNode == this; } set { if (value && TreeList != null) TreeList.FocusedNode = this; } }
        public bool Selected { get { return TreeList?.Selection.Contains(this) ?? false; } set { if (value) TreeList?.Selection.Add(this); else TreeList?.Selection.Remove(this); } }
        public int ImageIndex { get; set; } = -1;
        public int SelectImageIndex { get; set; } = -1;
        public int StateImageIndex { get; set; } = -1;
        public bool Visible { get { return visible; } set { visible = value; TreeList?.RebuildView(); } }
        public bool IsVisible { get { return visible; } }
        public int Index { get { return Owner?.IndexOf(this) ?? -1; } }
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                expanded = value;
                if (ViewNode != null) { if (value) ViewNode.Expand(); else ViewNode.Collapse(); }
                TreeList?.RaiseNodeChanged(this, value ? NodeChangeTypeEnum.Expanded : NodeChangeTypeEnum.Collapsed);
            }
        }
        public bool Checked { get { return checkState == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }
        public CheckState CheckState
        {
            get { return checkState; }
            set
            {
                if (checkState == value) return;
                checkState = value;
                // An Indeterminate state shows as an unchecked box, because the TreeView check box
                // has only two states. DevExpress draws a third, mixed state.
                if (ViewNode != null && TreeList != null) { ViewNode.Checked = value == CheckState.Checked; }
                TreeList?.RaiseNodeChanged(this, NodeChangeTypeEnum.CheckedState);
            }
        }
        internal void SetCheckedFromView(bool value) { checkState = value ? CheckState.Checked : CheckState.Unchecked; }
        internal void SetExpandedFromView(bool value) { expanded = value; }

        public object this[object column] { get { return GetValue(column); } set { SetValue(column, value); } }
        public object GetValue(object column)
        {
            var col = column as TreeListColumn ?? (column is string s ? TreeList?.Columns.ColumnByFieldName(s) : column is int i && TreeList != null && i >= 0 && i < TreeList.Columns.Count ? TreeList.Columns[i] : null);
            var field = col?.FieldName ?? column as string;
            if (Row != null && field != null)
            {
                var p = TreeList?.FindProperty(field) ?? TypeDescriptor.GetProperties(Row).Find(field, true);
                if (p != null) return p.GetValue(Row);
            }
            object v;
            if (col != null && values.TryGetValue(col, out v)) return v;
            if (field != null && values.TryGetValue(field, out v)) return v;
            return null;
        }
        public void SetValue(object column, object value)
        {
            var col = column as TreeListColumn ?? (column is string s ? TreeList?.Columns.ColumnByFieldName(s) : null);
            SetValueSilent(col ?? column, value);
            UpdateView();
            TreeList?.RaiseCellValueChanged(this, col, value);
        }
        internal void SetValueSilent(object column, object value)
        {
            var col = column as TreeListColumn;
            var field = col?.FieldName ?? column as string;
            if (Row != null && field != null)
            {
                var p = TreeList?.FindProperty(field) ?? TypeDescriptor.GetProperties(Row).Find(field, true);
                if (p != null && !p.IsReadOnly) { p.SetValue(Row, value); return; }
            }
            values[(object)col ?? field ?? column] = value;
        }
        public string GetDisplayText(object column)
        {
            var col = column as TreeListColumn ?? (column is string s ? TreeList?.Columns.ColumnByFieldName(s) : null);
            var value = GetValue(column);
            if (col == null || TreeList == null) return Convert.ToString(value);
            return TreeList.DisplayText(this, col, TreeList.RaiseGetNodeDisplayValue(this, col, value));
        }
        public bool HasAsParent(TreeListNode node) { for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        public void ExpandAll() { Expanded = true; foreach (var n in Nodes) n.ExpandAll(); }
        public void CollapseAll() { Expanded = false; foreach (var n in Nodes) n.CollapseAll(); }
        public void CheckAll() { Checked = true; foreach (var n in Nodes) n.CheckAll(); }
        public void UncheckAll() { Checked = false; foreach (var n in Nodes) n.UncheckAll(); }
        public IEnumerable<TreeListNode> SelfAndDescendants() { yield return this; foreach (var c in Nodes) foreach (var d in c.SelfAndDescendants()) yield return d; }

        internal TreeNode CreateViewNode()
        {
            ViewNode = new TreeNode(TreeList?.NodeText(this) ?? "") { Tag = this, Checked = Checked };
            if (ImageIndex >= 0) { ViewNode.ImageIndex = ImageIndex; ViewNode.SelectedImageIndex = SelectImageIndex >= 0 ? SelectImageIndex : ImageIndex; }
            foreach (var c in Nodes) if (c.Visible) ViewNode.Nodes.Add(c.CreateViewNode());
            if (expanded) ViewNode.Expand();
            return ViewNode;
        }
        internal void UpdateView() { if (ViewNode != null && TreeList != null) ViewNode.Text = TreeList.NodeText(this); }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> list = new List<TreeListNode>();
        readonly TreeList tree;
        public TreeListNodes(TreeList tree, TreeListNode parent) { this.tree = tree; ParentNode = parent; }
        internal TreeListNodes(TreeListNode parent) { ParentNode = parent; }
        public TreeList TreeList { get { return tree ?? ParentNode?.TreeList; } }
        public TreeListNode ParentNode { get; }
        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public TreeListNode FirstNode { get { return list.FirstOrDefault(); } }
        public TreeListNode LastNode { get { return list.LastOrDefault(); } }
        public int IndexOf(TreeListNode node) { return list.IndexOf(node); }
        public bool Contains(TreeListNode node) { return list.Contains(node); }
        public TreeListNode Add(object nodeData) { return TreeList.AppendNode(nodeData, ParentNode); }
        public TreeListNode Add(params object[] nodeData) { return TreeList.AppendNode(nodeData, ParentNode); }
        internal void AddNode(TreeListNode node) { node.ParentNode = ParentNode; node.TreeList = TreeList; list.Add(node); Changed(); }
        internal void RemoveNode(TreeListNode node) { if (list.Remove(node)) { node.ParentNode = null; Changed(); } }
        internal void MoveTo(TreeListNode node, int index) { list.Remove(node); list.Insert(index, node); Changed(); }
        public void Remove(TreeListNode node) { TreeList?.DeleteNode(node); }
        public void Clear() { list.Clear(); Changed(); }
        void Changed() { if (TreeList != null && !TreeList.Building) TreeList.RebuildView(); }
        public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool NeedsVisitChildren(TreeListNode node) { return true; }
        public virtual bool CanContinueIteration(TreeListNode node) { return true; }
        public virtual void FinalizeOperation() { }
    }
}

namespace DevExpress.XtraTreeList
{
    public class TreeListNodesIterator
    {
        readonly TreeList tree;
        public TreeListNodesIterator(TreeList tree) { this.tree = tree; }
        /// <summary>Runs an operation on every node, depth first.</summary>
        public void DoOperation(DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation operation) { DoOperation(operation, tree.Nodes); }
        public void DoOperation(DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation operation, TreeListNodes nodes)
        {
            foreach (var n in nodes.ToList())
            {
                if (!operation.CanContinueIteration(n)) break;
                operation.Execute(n);
                if (operation.NeedsVisitChildren(n)) DoOperation(operation, n.Nodes);
            }
            if (nodes == tree.Nodes) operation.FinalizeOperation();
        }
        public void DoOperation(Action<TreeListNode> action) { foreach (var n in tree.AllNodes().ToList()) action(n); }
        public void DoLocalOperation(DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation operation, TreeListNodes nodes) { DoOperation(operation, nodes); }
    }
}

namespace DevExpress.XtraTreeList.Data { public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object } }
namespace DevExpress.XtraTreeList.ViewInfo
{
    public class RowInfo
    {
        public TreeListNode Node { get; set; }
        public Rectangle Bounds { get; set; }
        public Point SelectImageLocation { get; set; }
        public Rectangle PreviewBounds { get; set; }
    }
    public class TreeListResourceCache { public Size SelectImageSize { get; set; } public Size StateImageSize { get; set; } }
    public class TreeListHitTest { public RowInfo RowInfo { get; set; } public DevExpress.XtraTreeList.HitInfoType HitInfoType { get; set; } }

    /// <summary>Layout of the rows of a tree list, from its TreeView.</summary>
    public class TreeListViewInfo
    {
        public TreeListViewInfo(DevExpress.XtraTreeList.TreeList tree) { TreeList = tree; }
        public DevExpress.XtraTreeList.TreeList TreeList { get; }
        public int RowHeight { get { return TreeList.View.ItemHeight; } }
        public TreeListResourceCache RC { get { var il = TreeList.View.ImageList; return new TreeListResourceCache { SelectImageSize = il == null ? Size.Empty : il.ImageSize }; } }
        public TreeListHitTest GetHitTest(Point p)
        {
            var node = TreeList.CalcHitInfo(p).Node;
            if (node?.ViewNode == null) return new TreeListHitTest { HitInfoType = DevExpress.XtraTreeList.HitInfoType.Empty };
            var info = new RowInfo { Node = node, Bounds = node.ViewNode.Bounds };
            CalcSelectImageBounds(info, new Rectangle(0, info.Bounds.Top, info.Bounds.Left, info.Bounds.Height));
            CalcRowPreviewInfo(info);
            return new TreeListHitTest { RowInfo = info, HitInfoType = DevExpress.XtraTreeList.HitInfoType.Cell };
        }
        protected virtual void CalcSelectImageBounds(RowInfo rInfo, Rectangle indentBounds)
        {
            var size = RC.SelectImageSize;
            rInfo.SelectImageLocation = size.IsEmpty ? Point.Empty : new Point(Math.Max(0, indentBounds.Right - size.Width), indentBounds.Top + (indentBounds.Height - size.Height) / 2);
        }
        protected virtual void CalcRowPreviewInfo(RowInfo rInfo) { rInfo.PreviewBounds = Rectangle.Empty; }
    }
}
namespace DevExpress.XtraTreeList.Filtering.Nodes { public static class NamespaceHolder { } }
