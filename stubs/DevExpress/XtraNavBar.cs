// Stand-in for the DevExpress WinForms controls (DevExpress.XtraNavBar, XtraVerticalGrid, XtraScheduler and namespaces
// the program only names): the nav bar lists its groups and links as link labels, the property grid is a PropertyGrid.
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

namespace DevExpress.XtraNavBar
{
    public enum NavBarViewKind { Default, ExplorerBar, SideBar, NavigationPane }
    public enum LinkSelectionModeType { None, OneInGroup, OneInControl, OneInGroupAndAllowAutoSelect }
    [Flags] public enum NavBarDragDrop { None = 0, AllowDrag = 1, AllowDrop = 2, AllowOuterDrop = 4, Default = 8 }
    public enum NavBarHitTest { None, GroupCaption, GroupCaptionButton, Link, LinkCaption, LinkImage, GroupBottom, GroupTop, ContentButton }
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }

    public class NavBarLinkEventArgs : EventArgs { public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; } public NavBarItemLink Link { get; } }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public class NavBarGroupEventArgs : EventArgs { public NavBarGroupEventArgs(NavBarGroup group) { Group = group; } public NavBarGroup Group { get; } }
    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);
    public class NavBarGroupCancelEventArgs : NavBarGroupEventArgs { public NavBarGroupCancelEventArgs(NavBarGroup group) : base(group) { } public bool Cancel { get; set; } }
    public delegate void NavBarGroupCancelEventHandler(object sender, NavBarGroupCancelEventArgs e);

    public class NavBarItem : Component
    {
        public NavBarItem() { }
        public NavBarItem(string caption) { Caption = caption; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public string Hint { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public Image SmallImage { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarLinkEventHandler LinkPressed;
        /// <summary>
        /// Both events fire here together, LinkPressed first and then LinkClicked, when a link is
        /// clicked. The real nav bar raises LinkPressed when the mouse button goes down on a link
        /// and LinkClicked only after the click is complete.
        /// </summary>
        internal void RaiseLinkClicked(NavBarItemLink link) { LinkPressed?.Invoke(this, new NavBarLinkEventArgs(link)); LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); }
    }

    public class NavBarItemLink
    {
        internal NavBarItemLink(NavBarItem item, NavBarGroup group) { Item = item; Group = group; }
        public NavBarItem Item { get; }
        public NavBarGroup Group { get; }
        public string Caption { get { return Item.Caption; } }
        public bool Visible { get { return Item.Visible; } }
        public NavBarControl NavBar { get { return Group?.NavBar; } }
        /// <summary>Clicks the link as the user would.</summary>
        public void PerformClick() { if (NavBar != null) NavBar.PerformLinkClick(this); else Item.RaiseLinkClicked(this); }
    }

    public class NavLinkCollection : Collection<NavBarItemLink>
    {
        readonly NavBarGroup group;
        public NavLinkCollection(NavBarGroup group) { this.group = group; }
        public NavBarItemLink Add(NavBarItem item) { var l = new NavBarItemLink(item, group); Add(l); return l; }
        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) Add(l); }
        protected override void InsertItem(int index, NavBarItemLink item) { base.InsertItem(index, item); group.NavBar?.Rebuild(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); group.NavBar?.Rebuild(); }
        protected override void ClearItems() { base.ClearItems(); group.NavBar?.Rebuild(); }
    }

    public class NavBarGroup : Component
    {
        bool expanded;
        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Expanded { get { return expanded; } set { if (expanded == value) return; expanded = value; NavBar?.Rebuild(); } }
        public NavBarGroupStyle GroupStyle { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public NavLinkCollection ItemLinks { get; }
        public NavBarControl NavBar { get; internal set; }
        public Control ControlContainer { get; set; }
        public int GroupClientHeight { get; set; }
        public NavBarItemLink AddItem() { var item = new NavBarItem(); return ItemLinks.Add(item); }
        /// <summary>The group's selected link, kept by the nav bar.</summary>
        public NavBarItemLink SelectedLink { get { return NavBar?.SelectedLink?.Group == this ? NavBar.SelectedLink : null; } set { if (NavBar != null) NavBar.SelectedLink = value; } }
    }

    public class NavGroupCollection : Collection<NavBarGroup>
    {
        readonly NavBarControl nav;
        public NavGroupCollection(NavBarControl nav) { this.nav = nav; }
        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) Add(g); }
        public NavBarGroup Add(string caption) { var g = new NavBarGroup(caption); Add(g); return g; }
        protected override void InsertItem(int index, NavBarGroup item) { item.NavBar = nav; base.InsertItem(index, item); nav.Rebuild(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); nav.Rebuild(); }
    }

    public class NavItemCollection : Collection<NavBarItem> { public void AddRange(NavBarItem[] items) { foreach (var i in items) Add(i); } }

    public class NavBarHitInfo { public NavBarHitTest HitTest { get; set; } public NavBarItemLink Link { get; set; } public NavBarGroup Group { get; set; } public bool InLink { get { return Link != null; } } public bool InGroupCaption { get { return HitTest == NavBarHitTest.GroupCaption; } } }

    /// <summary>Groups of links: each group is a header button, its links are link labels under it.</summary>
    public class NavBarControl : Control, ISupportInitialize
    {
        public bool StoreDefaultPaintStyleName { get; set; }
        readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        NavBarGroup activeGroup; NavBarItemLink selectedLink; int updates;
        public NavBarControl() { Groups = new NavGroupCollection(this); Controls.Add(panel); }
        public NavGroupCollection Groups { get; }
        public NavItemCollection Items { get; } = new NavItemCollection();
        /// <summary>
        /// This stub only checks whether the mode is None. Every other value keeps one selected
        /// link for the whole bar, so OneInGroup behaves like OneInControl. The real control can
        /// keep a separate selected link in each group.
        /// </summary>
        public LinkSelectionModeType LinkSelectionMode { get; set; }
        public NavBarDragDrop DragDropFlags { get; set; }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        /// <summary>
        /// This value, PaintStyleName and the navigation pane options are stored but ignored.
        /// Rebuild always lays the groups out as a flat list of header buttons and link labels,
        /// unlike the real control, which draws each view kind differently.
        /// </summary>
        public NavBarViewKind PaintStyleKind { get; set; }
        public string PaintStyleName { get; set; }
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public object MenuManager { get; set; }
        public event NavBarGroupEventHandler ActiveGroupChanged;
        public event NavBarGroupCancelEventHandler GroupExpanding;
        public event NavBarGroupEventHandler GroupExpanded;
        public event NavBarGroupEventHandler GroupCollapsed;
        public event NavBarLinkEventHandler LinkClicked;
        public event EventHandler SelectedLinkChanged;
        public NavBarGroup ActiveGroup
        {
            get { return activeGroup; }
            set { if (activeGroup == value) return; activeGroup = value; if (value != null) value.Expanded = true; Rebuild(); ActiveGroupChanged?.Invoke(this, new NavBarGroupEventArgs(value)); }
        }
        public NavBarItemLink SelectedLink { get { return selectedLink; } set { selectedLink = value; Rebuild(); SelectedLinkChanged?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// This only reports Link, GroupCaption or None, taken from the Tag of the child control
        /// under the point. The real control also reports caption buttons, link images, group edges
        /// and the other NavBarHitTest values.
        /// </summary>
        public NavBarHitInfo CalcHitInfo(Point p)
        {
            var c = panel.GetChildAtPoint(panel.PointToClient(PointToScreen(p)));
            return new NavBarHitInfo { Link = c?.Tag as NavBarItemLink, Group = c?.Tag as NavBarGroup, HitTest = c?.Tag is NavBarItemLink ? NavBarHitTest.Link : c?.Tag is NavBarGroup ? NavBarHitTest.GroupCaption : NavBarHitTest.None };
        }
        public void BeginUpdate() { updates++; }
        public void EndUpdate() { if (--updates <= 0) { updates = 0; Rebuild(); } }
        public void BeginInit() { updates++; }
        public void EndInit() { EndUpdate(); }
        internal void Rebuild()
        {
            if (updates > 0) return;
            panel.SuspendLayout();
            panel.Controls.Clear();
            foreach (var g in Groups.Where(g => g.Visible))
            {
                var group = g;
                var header = new Button { Text = g.Caption, Width = Math.Max(60, panel.ClientSize.Width - 8), TextAlign = ContentAlignment.MiddleLeft, Tag = g, FlatStyle = FlatStyle.Flat };
                header.Click += (s, e) => Toggle(group);
                header.MouseUp += (s, e) => ChildMouseUp(header, e);
                panel.Controls.Add(header);
                if (!g.Expanded) continue;
                foreach (var l in g.ItemLinks.Where(l => l.Visible))
                {
                    var link = l;
                    var label = new NavLinkLabel { Text = l.Caption, AutoSize = true, Tag = l, Margin = new Padding(16, 2, 2, 2), Enabled = l.Item.Enabled };
                    if (l == selectedLink) label.Font = new Font(label.Font, FontStyle.Bold);
                    label.LinkClicked += (s, e) => Click(link);
                    panel.Controls.Add(label);
                }
            }
            panel.ResumeLayout();
        }
        void Toggle(NavBarGroup g)
        {
            if (!g.Expanded)
            {
                var e = new NavBarGroupCancelEventArgs(g); GroupExpanding?.Invoke(this, e); if (e.Cancel) return;
                g.Expanded = true; GroupExpanded?.Invoke(this, new NavBarGroupEventArgs(g));
            }
            else { g.Expanded = false; GroupCollapsed?.Invoke(this, new NavBarGroupEventArgs(g)); }
            ActiveGroup = g;
        }
        /// <summary>A press on a group's header or a link is the bar's mouse up, at the bar's point (CalcHitInfo finds the link there).</summary>
        internal void ChildMouseUp(Control child, MouseEventArgs e)
        {
            var p = PointToClient(child.PointToScreen(e.Location));
            OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }
        /// <summary>A link label whose mouse up is the bar's before the link's click: a handler of the bar's mouse up (the lists organizer saving the list it leaves) still sees what the click replaces.</summary>
        class NavLinkLabel : LinkLabel
        {
            protected override void OnMouseUp(MouseEventArgs e) { (Parent?.Parent as NavBarControl)?.ChildMouseUp(this, e); base.OnMouseUp(e); }
        }
        internal void PerformLinkClick(NavBarItemLink link) { Click(link); }
        void Click(NavBarItemLink link)
        {
            if (LinkSelectionMode != LinkSelectionModeType.None) SelectedLink = link;
            link.Item.RaiseLinkClicked(link);
            LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
        }
    }
    public class OptionsNavPane { public int AnimationFramesCount { get; set; } public bool ShowOverflowPanel { get; set; } = true; public bool ShowExpandButton { get; set; } = true; public bool ShowSplitter { get; set; } = true; public int ExpandedWidth { get; set; } public NavPaneState NavPaneState { get; set; } public bool ShowGroupImageInHeader { get; set; } }
    public enum NavPaneState { Expanded, Collapsed }
    public class NavBarAppearances { public AppearanceObject GroupHeader { get; } = new AppearanceObject(); public AppearanceObject Item { get; } = new AppearanceObject(); public AppearanceObject ItemActive { get; } = new AppearanceObject(); public AppearanceObject Background { get; } = new AppearanceObject(); }
}

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Alphabetical, Categorized }
    public enum TreeButtonStyle { Default, ExplorerBar, TreeView }
    public class RowProperties { public string FieldName { get; set; } public string Caption { get; set; } public bool ReadOnly { get; set; } public DevExpress.XtraEditors.Repository.RepositoryItem RowEdit { get; set; } public object Value { get; set; } }

    /// <summary>Properties of the selected object in a PropertyGrid; rows are its grid items.</summary>
    public class PropertyGridControl : PropertyGrid, ISupportInitialize
    {
        public PropertyGridControl()
        {
            PropertyValueChanged += (s, e) => CellValueChanged?.Invoke(this, new Events.CellValueChangedEventArgs(RowOf(e.ChangedItem), e.ChangedItem?.Value));
            SelectedGridItemChanged += (s, e) => FocusedRowChanged?.Invoke(this, new Events.FocusedRowChangedEventArgs(RowOf(e.NewSelection), RowOf(e.OldSelection)));
        }
        static Rows.BaseRow RowOf(GridItem item) { return item == null ? null : new Rows.BaseRow(item); }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public PGOptionsBehavior OptionsBehavior { get; } = new PGOptionsBehavior();
        public PGOptionsView OptionsView { get; } = new PGOptionsView();
        public new PropertySort PropertySort { get { return base.PropertySort == System.Windows.Forms.PropertySort.NoSort ? PropertySort.NoSort : base.PropertySort == System.Windows.Forms.PropertySort.Alphabetical ? PropertySort.Alphabetical : PropertySort.Categorized; } set { base.PropertySort = value == PropertySort.NoSort ? System.Windows.Forms.PropertySort.NoSort : value == PropertySort.Alphabetical ? System.Windows.Forms.PropertySort.Alphabetical : System.Windows.Forms.PropertySort.Categorized; } }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public int RecordWidth { get; set; }
        public int RowHeaderWidth { get; set; }
        public TreeButtonStyle TreeButtonStyle { get; set; }
        public bool AutoGenerateRows { get; set; } = true;
        /// <summary>
        /// This always returns null in this stub, even while a value is being edited. The real grid
        /// returns the editor that is currently open.
        /// </summary>
        public DevExpress.XtraEditors.BaseEdit ActiveEditor { get { return null; } }
        /// <summary>
        /// Each read wraps the selected grid item in a new BaseRow, so two reads give different
        /// objects. BaseRow.Equals compares the wrapped items, so use it rather than reference
        /// equality. The real grid returns the same row object each time.
        /// </summary>
        public Rows.BaseRow FocusedRow { get { return RowOf(SelectedGridItem); } set { if (value?.Item != null) SelectedGridItem = value.Item; } }
        public event Events.CellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// This event is never raised in this stub, nor are the custom cell edit, ValidatingEditor,
        /// CustomPropertyDescriptors, ShownEditor and ShowingEditor events declared below. The real
        /// grid raises them while rows are built and their values are edited.
        /// </summary>
        public event Events.CellValueChangedEventHandler CellValueChanging;
        public event Events.FocusedRowChangedEventHandler FocusedRowChanged;
        public event Events.GetCustomRowCellEditEventHandler CustomRowCellEdit;
        public event Events.GetCustomRowCellEditEventHandler CustomRecordCellEdit;
        public event Events.GetCustomRowCellEditEventHandler CustomRecordCellEditForEditing;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public PGOptionsMenu OptionsMenu { get; } = new PGOptionsMenu();
        public event Events.CustomPropertyDescriptorsEventHandler CustomPropertyDescriptors;
        public event EventHandler ShownEditor;
        public event CancelEventHandler ShowingEditor;
        public PropertyDescriptor GetPropertyDescriptor(Rows.BaseRow row) { return row?.Item?.PropertyDescriptor; }
        /// <summary>
        /// The search starts from the root of the selected grid item, so it gives null when no item
        /// is selected. The real grid finds a row by field name whether or not any row is focused.
        /// </summary>
        public Rows.BaseRow GetRowByFieldName(string fieldName) { return RowOf(Find(RootItem(), fieldName)); }
        GridItem RootItem() { var g = SelectedGridItem; while (g?.Parent != null) g = g.Parent; return g; }
        static GridItem Find(GridItem item, string name) { if (item == null) return null; if (item.PropertyDescriptor?.Name == name) return item; foreach (GridItem c in item.GridItems) { var r = Find(c, name); if (r != null) return r; } return null; }
        /// <summary>
        /// This only focuses the control and opens no editor, unlike the real grid, which activates
        /// the focused row's editor.
        /// </summary>
        public void ShowEditor() { Focus(); }
        /// <summary>
        /// Both this and PostEditor do nothing in this stub. The real grid closes or saves the
        /// value of an open editor, so a pending edit is not committed here.
        /// </summary>
        public void CloseEditor() { }
        public void PostEditor() { }
        public void UpdateRows() { Refresh(); }
        public void RetrieveFields() { Refresh(); }
        public void ExpandAllRows() { ExpandAllGridItems(); }
        public void CollapseAllRows() { CollapseAllGridItems(); }
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// Nothing is locked here, and EndUpdate just refreshes the grid. The real grid stops
        /// repainting between the two calls.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { Refresh(); }
    }
    public class PGOptionsBehavior { public bool CopyToClipboardWithRowHeaders { get; set; } = true; public bool Editable { get; set; } = true; public PropertySort PropertySort { get; set; } public bool UseEnterAsTab { get; set; } public bool ResizeRowHeaders { get; set; } = true; public bool ResizeHeaderPanel { get; set; } = true; }
    public class PGOptionsMenu { public bool EnableContextMenu { get; set; } = true; }
    public class PGOptionsView { public bool ShowRootCategories { get; set; } = true; public bool ShowFocusedFrame { get; set; } = true; public bool ShowButtons { get; set; } = true; public bool ShowEmptyRowImage { get; set; } public DefaultBoolean AllowReadOnlyRowAppearance { get; set; } public int FixedLineWidth { get; set; } public int MinRowAutoHeight { get; set; } }

    /// <summary>The description of the property grid's selected row.</summary>
    public class PropertyDescriptionControl : Label
    {
        PropertyGridControl grid;
        public PropertyGridControl PropertyGrid { get { return grid; } set { grid = value; if (value != null) value.SelectedGridItemChanged += (s, e) => Text = e.NewSelection?.PropertyDescriptor?.Description; } }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class BaseRow
    {
        /// <summary>
        /// The row properties are copied from the grid item once, when the row is created, so later
        /// changes to the item's value are not reflected. The real grid's row properties follow the
        /// grid's current data.
        /// </summary>
        internal BaseRow(GridItem item) { Item = item; Properties = new DevExpress.XtraVerticalGrid.RowProperties { FieldName = item?.PropertyDescriptor?.Name, Caption = item?.Label, Value = item?.Value, ReadOnly = item?.PropertyDescriptor?.IsReadOnly ?? true }; }
        internal GridItem Item { get; }
        public DevExpress.XtraVerticalGrid.RowProperties Properties { get; }
        public bool Visible { get; set; } = true;
        public bool Expanded { get { return Item?.Expanded ?? false; } set { if (Item != null && Item.Expandable) Item.Expanded = value; } }
        public string Name { get { return Properties.FieldName; } }
        public BaseRow ParentRow { get { return Item?.Parent == null ? null : new BaseRow(Item.Parent); } }
        public override bool Equals(object obj) { return obj is BaseRow r && r.Item == Item; }
        public override int GetHashCode() { return Item?.GetHashCode() ?? 0; }
    }
    public class EditorRow : BaseRow { internal EditorRow(GridItem item) : base(item) { } }
    public class CategoryRow : BaseRow { internal CategoryRow(GridItem item) : base(item) { } }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class RowEventArgs : EventArgs { public RowEventArgs(DevExpress.XtraVerticalGrid.Rows.BaseRow row) { Row = row; } public DevExpress.XtraVerticalGrid.Rows.BaseRow Row { get; } }
    public class CellValueChangedEventArgs : RowEventArgs { public CellValueChangedEventArgs(DevExpress.XtraVerticalGrid.Rows.BaseRow row, object value) : base(row) { Value = value; } public object Value { get; } public int RecordIndex { get; set; } public int CellIndex { get; set; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class FocusedRowChangedEventArgs : RowEventArgs { public FocusedRowChangedEventArgs(DevExpress.XtraVerticalGrid.Rows.BaseRow row, DevExpress.XtraVerticalGrid.Rows.BaseRow oldRow) : base(row) { OldRow = oldRow; } public DevExpress.XtraVerticalGrid.Rows.BaseRow OldRow { get; } }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class GetCustomRowCellEditEventArgs : RowEventArgs { public GetCustomRowCellEditEventArgs(DevExpress.XtraVerticalGrid.Rows.BaseRow row, DevExpress.XtraEditors.Repository.RepositoryItem item) : base(row) { RepositoryItem = item; } public DevExpress.XtraEditors.Repository.RepositoryItem RepositoryItem { get; set; } public int RecordIndex { get; set; } public int CellIndex { get; set; } }
    public delegate void GetCustomRowCellEditEventHandler(object sender, GetCustomRowCellEditEventArgs e);
    public class CustomPropertyDescriptorsEventArgs : EventArgs { public object Source { get; set; } public PropertyDescriptorCollection Properties { get; set; } public Attribute[] Attributes { get; set; } public object Context { get; set; } }
    public delegate void CustomPropertyDescriptorsEventHandler(object sender, CustomPropertyDescriptorsEventArgs e);
}

namespace DevExpress.XtraScheduler
{
    public class SchedulerStorage : Component, ISupportInitialize
    {
        public SchedulerStorage() { }
        public SchedulerStorage(IContainer container) { container?.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

// Namespaces that the program's usings name without using a type of them: each holds one empty marker class.
namespace DevExpress.Xpo { public static class NamespaceHolder { } }
namespace DevExpress.Portable { public static class NamespaceHolder { } }
namespace DevExpress.Drawing.Native
{
    public static class RectangleExtensions
    {
        /// <summary>The middle point of a rectangle.</summary>
        public static System.Drawing.Point Center(this System.Drawing.Rectangle r) { return new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2); }
    }
}
namespace DevExpress.Spreadsheet { public static class NamespaceHolder { } }
namespace DevExpress.Data.Linq { public static class NamespaceHolder { } }
namespace DevExpress.Data.Linq.Helpers { public static class NamespaceHolder { } }
namespace DevExpress.Data.Helpers { public static class NamespaceHolder { } }
namespace DevExpress.Data.Browsing { public static class NamespaceHolder { } }
namespace DevExpress.Data.Extensions { public static class NamespaceHolder { } }
namespace DevExpress.Utils.Layout { public static class NamespaceHolder { } }
namespace DevExpress.Utils.Serializing
{
    /// <summary>Base of the program's XML settings classes; they write their own files.</summary>
    public class XmlXtraSerializer { }
}
namespace DevExpress.Utils.Registrator { public static class NamespaceHolder { } }
namespace DevExpress.Utils.AccessibleNameProviders { public static class NamespaceHolder { } }
namespace DevExpress.XtraDialogs { public static class NamespaceHolder { } }
namespace DevExpress.XtraEditors.Drawing { public static class NamespaceHolder { } }
namespace DevExpress.XtraEditors.Filtering { public class Node { } }
namespace DevExpress.XtraEditors.Menu { public static class NamespaceHolder { } }
namespace DevExpress.Datasources { public static class NamespaceHolder { } }
namespace DevExpress.Structures { public static class NamespaceHolder { } }
