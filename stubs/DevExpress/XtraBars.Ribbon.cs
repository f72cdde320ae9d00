// Stand-in for the DevExpress WinForms controls (DevExpress.XtraBars.Ribbon, Docking, Docking2010 and Alerter): the ribbon
// shows its pages as tabs and the selected page's groups as ToolStrip items; tabbed documents follow the MDI children;
// alerts are small windows. Written from the program's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Every change to the ribbon's pages, groups, page text, page visibility, selection or merge
    /// goes through RefreshPages, which rebuilds the tab strip and then calls RefreshItems to
    /// rebuild the item strip. While the updates counter from BeginInit or BeginUpdate is positive,
    /// both rebuilds are skipped, and the matching End call rebuilds once. A ribbon on an MDI
    /// parent listens to MdiChildActivate, hides the active child's ribbon and merges its pages in;
    /// pages that share a caption show as one tab, with their groups joined. DocumentManager wraps
    /// each newly activated MDI child in a document. DockManager docks panels to the form's edges
    /// behind the listed top controls, and AlertControl stacks timed topmost windows upward from
    /// the bottom right of the primary screen.
    /// </summary>
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, MacOffice, OfficeUniversal, TabletOffice, Office }
    public enum RibbonMdiMergeStyle { Default, Always, OnlyWhenMaximized, Never }
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
    public enum RibbonPageGroupState { Auto, Expanded, Collapsed }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum RibbonControlColorScheme { Default }

    public class RibbonPageChangingEventArgs : CancelEventArgs
    {
        public RibbonPageChangingEventArgs(RibbonPage page) { Page = page; }
        public RibbonPage Page { get; }
    }
    public delegate void RibbonPageChangingEventHandler(object sender, RibbonPageChangingEventArgs e);

    public class RibbonMergeEventArgs : EventArgs
    {
        public RibbonMergeEventArgs(RibbonControl merged) { MergedChild = merged; }
        public RibbonControl MergedChild { get; }
        public RibbonControl MergeOwner { get; set; }
    }
    public delegate void RibbonMergeEventHandler(object sender, RibbonMergeEventArgs e);

    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public RibbonCustomizationMenuEventArgs(PopupMenu menu, BarItemLink link) { CustomizationMenu = menu; Link = link; }
        public PopupMenu CustomizationMenu { get; }
        public BarItemLink Link { get; }
        public bool ShowCustomizationMenu { get; set; } = true;
        public RibbonHitInfo HitInfo { get; set; }
    }
    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);
    public class RibbonHitInfo { public BarItemLink Item { get; set; } public RibbonPage Page { get; set; } public RibbonPageGroup PageGroup { get; set; } }

    public class RibbonPageGroup : Component
    {
        public RibbonPageGroup() { LinksPersistInfo = new LinkPersistInfoCollection(ItemLinks); ItemLinks.CollectionChanged += (s, e) => Page?.Ribbon?.RefreshItems(); }
        public RibbonPageGroup(string text) : this() { Text = text; }
        public string Text { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;
        public bool AllowTextClipping { get; set; } = true;
        public DefaultBoolean CaptionButtonVisible { get; set; }
        public RibbonPageGroupState State { get; set; }
        public object Tag { get; set; }
        public int MergeOrder { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public RibbonPage Page { get; internal set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinkPersistInfoCollection LinksPersistInfo { get; }
        public event EventHandler CaptionButtonClick;
        public void AddItem(BarItem item) { ItemLinks.Add(item); }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        readonly RibbonPage page;
        public RibbonPageGroupCollection(RibbonPage page) { this.page = page; }
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }
        public RibbonPageGroup GetGroupByName(string name) { return this.FirstOrDefault(g => g.Name == name); }
        protected override void InsertItem(int index, RibbonPageGroup item) { item.Page = page; base.InsertItem(index, item); page.Ribbon?.RefreshItems(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); page.Ribbon?.RefreshItems(); }
    }

    public class RibbonPage : Component
    {
        bool visible = true; string text;
        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string text) : this() { Text = text; }
        public string Text { get { return text; } set { text = value; Ribbon?.RefreshPages(); } }
        public string Name { get; set; }
        public bool Visible { get { return visible; } set { visible = value; Ribbon?.RefreshPages(); } }
        public object Tag { get; set; }
        public int MergeOrder { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public RibbonPageGroupCollection Groups { get; }
        public RibbonControl Ribbon { get; internal set; }
        public RibbonPageCategory Category { get; internal set; }
        public bool IsMerged { get; internal set; }
        public int PageIndex { get { return Ribbon?.Pages.IndexOf(this) ?? -1; } }
        public RibbonPageGroup GetGroupByName(string name) { return Groups.GetGroupByName(name); }
    }

    public class RibbonPageCategory : Component
    {
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public Color Color { get; set; }
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection(null);
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        readonly RibbonControl ribbon;
        public RibbonPageCollection(RibbonControl ribbon) { this.ribbon = ribbon; }
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }
        public RibbonPage GetPageByName(string name) { return this.FirstOrDefault(p => p.Name == name); }
        public RibbonPage GetPageByText(string text) { return this.FirstOrDefault(p => p.Text == text); }
        protected override void InsertItem(int index, RibbonPage item) { item.Ribbon = ribbon; base.InsertItem(index, item); ribbon?.RefreshPages(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); ribbon?.RefreshPages(); }
        protected override void ClearItems() { base.ClearItems(); ribbon?.RefreshPages(); }
    }

    public class RibbonQuickAccessToolbar
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public bool ShowCustomizeItem { get; set; } = true;
    }

    public class RibbonOptionsTouch { public bool ShowTouchUISelectorInQAT { get; set; } }
    public class RibbonSearchEditItem : BarEditItem { }
    public class RibbonExpandCollapseItem : BarButtonItem { }

    /// <summary>The ribbon: page tabs in one ToolStrip, the selected page's groups in a second one.</summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        readonly ToolStrip tabs = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        readonly ToolStrip items = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32) };
        RibbonPage selectedPage;
        int updates;
        RibbonControl mergedChild;

        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            Items = new RibbonBarItems(this);
            Dock = DockStyle.Top;
            Controls.Add(items);
            Controls.Add(tabs);
            Height = 120;
            ExpandCollapseItem = new RibbonExpandCollapseItem { Caption = "", Id = 0 };
            SearchEditItem = new RibbonSearchEditItem();
            items.Layout += (s, e) => UpdateHeight();
            tabs.Layout += (s, e) => UpdateHeight();
        }
        void UpdateHeight() { var h = (tabs.Visible ? tabs.Height : 0) + (items.Visible ? items.Height : 0); if (h > 0 && Height != h) Height = h; }
        public RibbonPageCollection Pages { get; }
        public RibbonBarItems Items { get; }
        public List<RibbonPageCategory> PageCategories { get; } = new List<RibbonPageCategory>();
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        public object ApplicationButtonDropDownControl { get; set; }
        public string ApplicationButtonText { get; set; }
        public Image ApplicationIcon { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public BarItemLinkCollection QuickToolbarItemLinks { get { return Toolbar.ItemLinks; } }
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new BarItemLinkCollection();
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public RibbonMdiMergeStyle MdiMergeStyle { get; set; }
        ShowPageHeadersMode showPageHeadersMode;
        public ShowPageHeadersMode ShowPageHeadersMode { get { return showPageHeadersMode; } set { showPageHeadersMode = value; tabs.Visible = value != ShowPageHeadersMode.Hide; } }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public DefaultBoolean ShowFullScreenButton { get; set; }
        public int OptionsMenuMinWidth { get; set; }
        public DefaultBoolean TransparentEditorsMode { get; set; }
        public bool ShowCategoryInCaption { get; set; } = true;
        public bool ShowQatLocationSelector { get; set; } = true;
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public DefaultBoolean ShowPageHeadersInFormCaption { get; set; }
        public bool ShowSearchItem { get; set; }
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool AllowKeyTips { get; set; } = true;
        public bool AllowCustomization { get; set; }
        public bool AllowTrimPageText { get; set; } = true;
        public bool AutoHideEmptyItems { get; set; }
        public bool AutoSizeItems { get; set; }
        public int PageAnimationLength { get; set; }
        public int ItemAnimationLength { get; set; }
        public int GroupAnimationLength { get; set; }
        public DefaultBoolean ShowItemCaptionsInQAT { get; set; }
        public DefaultBoolean DrawGroupCaptions { get; set; }
        public DefaultBoolean ShowMoreCommandsButton { get; set; }
        public DefaultBoolean ShowTouchUISelectorInQAT { get; set; }
        public DefaultBoolean DrawGroupsBorder { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public RibbonOptionsTouch OptionsTouch { get; } = new RibbonOptionsTouch();
        public ToolTipController ToolTipController { get; set; }
        public BarItem ExpandCollapseItem { get; set; }
        public BarItem SearchEditItem { get; set; }
        public List<RibbonMiniToolbar> MiniToolbars { get; } = new List<RibbonMiniToolbar>();
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        RibbonBarManager manager;
        public RibbonBarManager Manager { get { return manager ?? (manager = new RibbonBarManager(this)); } }
        /// <summary>
        /// Minimized here only hides the item strip and never raises MinimizedChanged, whereas
        /// DevExpress raises that event whenever the ribbon is minimized or restored.
        /// </summary>
        public bool Minimized { get { return !items.Visible; } set { items.Visible = !value; UpdateHeight(); } }
        public RibbonControl MergedRibbon { get { return mergedChild; } }
        public RibbonPageCollection MergedPages { get { return mergedChild?.Pages ?? new RibbonPageCollection(null); } }
        public RibbonControlColorScheme ColorScheme { get; set; }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        public event EventHandler SelectedPageChanged;
        public event RibbonPageChangingEventHandler SelectedPageChanging;
        public event RibbonMergeEventHandler Merge;
        public event RibbonMergeEventHandler UnMerge;
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;
        public event EventHandler ApplicationButtonClick;
        public event EventHandler MinimizedChanged;
        internal void RaiseItemClick(ItemClickEventArgs e) { ItemPress?.Invoke(this, e); ItemClick?.Invoke(this, e); }

        public RibbonPage SelectedPage
        {
            get { return selectedPage ?? VisiblePages.FirstOrDefault(); }
            set
            {
                if (selectedPage == value) return;
                var e = new RibbonPageChangingEventArgs(value);
                SelectedPageChanging?.Invoke(this, e);
                if (e.Cancel) return;
                selectedPage = value;
                RefreshPages();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        // a merged child's page with the caption of one of this ribbon's pages joins that page, after its groups
        IEnumerable<RibbonPage> AllPages { get { return Pages.Concat(mergedChild?.Pages ?? Enumerable.Empty<RibbonPage>()).Where(p => p.Visible); } }
        IEnumerable<RibbonPage> VisiblePages { get { return AllPages.GroupBy(p => p.Text).Select(g => g.First()); } }

        /// <summary>The page tabs and, for the selected page, its groups' items.</summary>
        internal void RefreshPages()
        {
            if (updates > 0) return;
            tabs.SuspendLayout();
            // a File menu left open (its Open item, which has a drop-down, opens a project whose window merges its pages) closes
            // with its button: Mono paints a drop-down whose button has left the strip with a NullReferenceException
            foreach (var open in tabs.Items.OfType<ToolStripDropDownItem>()) open.HideDropDown();
            tabs.Items.Clear();
            if (ApplicationButtonDropDownControl is PopupMenu appMenu && ShowApplicationButton != DefaultBoolean.False)
            {
                var app = new ToolStripDropDownButton(string.IsNullOrEmpty(ApplicationButtonText) ? "File" : ApplicationButtonText);
                app.DropDownOpening += (s, e) => { app.DropDownItems.Clear(); appMenu.RaisePopup(); appMenu.FillItems(app.DropDownItems); };
                app.DropDownItems.Add(new ToolStripMenuItem("..."));
                tabs.Items.Add(app);
            }
            foreach (var link in Toolbar.ItemLinks) if (link.Item.Visibility != BarItemVisibility.Never) tabs.Items.Add(link.Item.CreateToolStripItem(link, false, false));
            foreach (var page in VisiblePages)
            {
                var p = page;
                var tab = new ToolStripButton(page.Text) { Checked = page.Text == SelectedPage?.Text, CheckOnClick = false, Tag = page };
                tab.Click += (s, e) => SelectedPage = p;
                tabs.Items.Add(tab);
            }
            foreach (var link in PageHeaderItemLinks) { var t = link.Item.CreateToolStripItem(link, false, false); t.Alignment = ToolStripItemAlignment.Right; tabs.Items.Add(t); }
            tabs.ResumeLayout();
            RefreshItems();
        }
        internal void RefreshItems()
        {
            if (updates > 0) return;
            items.SuspendLayout();
            items.Items.Clear();
            var page = SelectedPage;
            if (page != null)
            {
                var groups = AllPages.Where(p => p.Text == page.Text).SelectMany(p => p.Groups).Where(g => g.Visible).ToList();
                foreach (var g in groups)
                {
                    if (items.Items.Count > 0) items.Items.Add(new ToolStripSeparator());
                    foreach (var link in g.ItemLinks.ToList())
                    {
                        var item = link.Item;
                        item.Ribbon = item.Ribbon ?? this;
                        if (link.BeginGroup && items.Items.Count > 0) items.Items.Add(new ToolStripSeparator());
                        bool large = (item.RibbonStyle & RibbonItemStyles.Large) != 0 || item.RibbonStyle == RibbonItemStyles.Default && item.LargeImage(LargeImages) != null;
                        // A hidden item is made too, hidden, so that showing it later brings it in.
                        var shown = item.CreateToolStripItem(link, false, large);
                        shown.Visible = item.IsVisible;
                        items.Items.Add(shown);
                    }
                }
            }
            items.ResumeLayout();
        }

        public void BeginInit() { updates++; }
        public void EndInit() { if (--updates <= 0) { updates = 0; foreach (var i in Items) i.Ribbon = this; RefreshPages(); } }
        public void BeginUpdate() { updates++; }
        public void EndUpdate() { if (--updates <= 0) { updates = 0; RefreshPages(); } }
        public void ForceInitialize() { RefreshPages(); }
       
        public void MergeRibbon(RibbonControl child)
        {
            if (child == null || child == this) return;
            mergedChild = child;
            foreach (var i in child.Items) i.Ribbon = i.Ribbon ?? child;
            RefreshPages();
            var e = new RibbonMergeEventArgs(child) { MergeOwner = this };
            Merge?.Invoke(this, e);
            child.Merge?.Invoke(child, e);
        }
        public void UnMergeRibbon()
        {
            var child = mergedChild;
            mergedChild = null;
            if (selectedPage != null && !Pages.Contains(selectedPage)) selectedPage = null;
            RefreshPages();
            if (child == null) return;
            var e = new RibbonMergeEventArgs(child) { MergeOwner = this };
            UnMerge?.Invoke(this, e);
            child.UnMerge?.Invoke(child, e);
        }
        /// <summary>
        /// The point is ignored and empty hit information comes back, whereas DevExpress reports
        /// the page, group or item link that lies under the given point.
        /// </summary>
        public RibbonHitInfo CalcHitInfo(Point p) { return new RibbonHitInfo(); }
        public void ShowApplicationButtonContentControl() { (ApplicationButtonDropDownControl as PopupMenu)?.ShowPopup(PointToScreen(new Point(0, tabs.Height))); }
        public void HideApplicationButtonContentControl() { (ApplicationButtonDropDownControl as PopupMenu)?.HidePopup(); }
        public int GetNewItemId() { return ++MaxItemId; }
        Form mdiParent;
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RefreshPages();
            var form = FindForm();
            if (form != null && form.IsMdiContainer && mdiParent != form && MdiMergeStyle != RibbonMdiMergeStyle.Never)
            {
                mdiParent = form;
                form.MdiChildActivate += (s, a) => MergeActiveChild();
            }
        }
        /// <summary>The ribbon of the active MDI child shows its pages in this one; its own ribbon is hidden meanwhile.</summary>
        void MergeActiveChild()
        {
            var child = mdiParent?.ActiveMdiChild;
            var childRibbon = (child as RibbonForm)?.Ribbon ?? child?.Controls.OfType<RibbonControl>().FirstOrDefault();
            if (childRibbon == mergedChild) return;
            if (mergedChild != null) { mergedChild.Visible = true; UnMergeRibbon(); }
            if (childRibbon != null && (MdiMergeStyle != RibbonMdiMergeStyle.OnlyWhenMaximized || child.WindowState == FormWindowState.Maximized))
            {
                childRibbon.Visible = false;
                MergeRibbon(childRibbon);
            }
        }
        internal void RaiseCustomizationMenu(RibbonCustomizationMenuEventArgs e) { ShowCustomizationMenu?.Invoke(this, e); }
    }

    /// <summary>The bar manager of a ribbon: items made with it belong to the ribbon.</summary>
    public class RibbonBarManager : BarManager
    {
        public RibbonBarManager(RibbonControl ribbon) { Ribbon = ribbon; }
        public RibbonControl Ribbon { get; }
    }

    public class RibbonBarItems : Collection<BarItem>
    {
        readonly RibbonControl ribbon;
        public RibbonBarItems(RibbonControl ribbon) { this.ribbon = ribbon; }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public BarItem this[string name] { get { return this.FirstOrDefault(i => i.Name == name); } }
        public BarItem FindById(int id) { return this.FirstOrDefault(i => i.Id == id); }
        protected override void InsertItem(int index, BarItem item) { item.Ribbon = ribbon; base.InsertItem(index, item); }
    }

    /// <summary>The status bar under a ribbon form: a StatusStrip of its item links.</summary>
    public class RibbonStatusBar : Control
    {
        readonly StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false, LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow };
        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom; Height = 24;
            Controls.Add(strip);
            ItemLinks.CollectionChanged += (s, e) => Rebuild();
        }
        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public bool ShowSizeGrip { get { return strip.SizingGrip; } set { strip.SizingGrip = value; } }
        void Rebuild()
        {
            strip.SuspendLayout();
            strip.Items.Clear();
            foreach (var link in ItemLinks.ToList())
            {
                if (Ribbon != null && link.Item.Ribbon == null) link.Item.Ribbon = Ribbon;
                if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(link.Item.CreateToolStripItem(link, false, false));
            }
            strip.ResumeLayout();
        }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }
    }

    /// <summary>
    /// This is a plain XtraForm: Ribbon, StatusBar and RibbonVisibility are only stored and nothing
    /// is drawn in the caption bar, whereas the DevExpress RibbonForm draws its ribbon into the
    /// window's title area.
    /// </summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public DefaultBoolean AllowFormGlass { get; set; }
        public RibbonVisibility RibbonVisibility { get; set; }
    }
    public enum RibbonVisibility { Auto, Visible, Hidden }

    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu() { }
        public ApplicationMenu(IContainer container) : base(container) { }
        public Control RightPaneControlContainer { get; set; }
        public bool ShowRightPane { get; set; }
        public int RightPaneWidth { get; set; }
        public PopupControlContainer BottomPaneControlContainer { get; set; }
    }

    public class RibbonMiniToolbar : Component
    {
        public RibbonMiniToolbar() { }
        public RibbonMiniToolbar(IContainer container) { container?.Add(this); }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public PopupMenu PopupMenu { get; set; }
        public RibbonControl Ribbon { get; set; }
        public Control ParentControl { get; set; }
        public void Show(Point p) { PopupMenu?.ShowPopup(p); }
        public void Hide() { PopupMenu?.HidePopup(); }
    }

    public class BackstageViewControl : Control { }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }
    public enum AutoHiddenPanelShowMode { Default, MouseHover, MouseClick }

    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool AllowDockLeft { get; set; } = true;
        public bool AllowDockRight { get; set; } = true;
        public bool AllowDockTop { get; set; } = true;
        public bool AllowDockBottom { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool AllowDockAsTabbedDocument { get; set; }
        public DevExpress.XtraBars.Docking.Helpers.ResizeDirection ResizeDirection { get; set; }
    }

    /// <summary>The client area of a dock panel: fills the panel below its caption.</summary>
    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); if (Parent != null) BringToFront(); }
    }

    /// <summary>A docked side panel with a caption, over a Panel docked to the form's edge.</summary>
    public class DockPanel : Panel
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Height = 20, BackColor = SystemColors.ControlLight, TextAlign = ContentAlignment.MiddleLeft };
        DockingStyle dock;
        DockVisibility visibility;
        public DockPanel() { Controls.Add(caption); }
        public ControlContainer ControlContainer { get { return Controls.OfType<ControlContainer>().FirstOrDefault(); } }
        public DockManager DockManager { get; internal set; }
        public Guid ID { get; set; }
        public Size OriginalSize { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public bool FloatVertical { get; set; }
        public int Index { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public DockPanel SavedParent { get; set; }
        public string TabText { get; set; }
        public string Hint { get; set; }
        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                // Float maps to DockStyle.None, so the panel stays inside its parent instead of
                // moving to a separate floating window as it does in DevExpress.
                base.Dock = value == DockingStyle.Left ? DockStyle.Left : value == DockingStyle.Right ? DockStyle.Right : value == DockingStyle.Top ? DockStyle.Top : value == DockingStyle.Bottom ? DockStyle.Bottom : value == DockingStyle.Fill ? DockStyle.Fill : DockStyle.None;
            }
        }
        public override string Text { get { return base.Text; } set { base.Text = value; caption.Text = value; } }
        /// <summary>
        /// AutoHide leaves the panel visible and docked here, because only Hidden hides it, whereas
        /// DevExpress collapses an auto-hidden panel to a tab on the form's edge.
        /// </summary>
        public DockVisibility Visibility { get { return visibility; } set { visibility = value; Visible = value != DockVisibility.Hidden; VisibilityChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler VisibilityChanged;
        public event EventHandler ClosedPanel;
        public void Close() { Visibility = DockVisibility.Hidden; ClosedPanel?.Invoke(this, EventArgs.Empty); }
        public void Show() { Visibility = DockVisibility.Visible; }
        public void HideImmediately() { Visibility = DockVisibility.Hidden; }
        /// <summary>
        /// This only shows the panel, whereas in DevExpress ShowSliding slides an auto-hidden panel
        /// out from its edge.
        /// </summary>
        public void ShowSliding() { Show(); }
    }

    public class DockPanelCollection : Collection<DockPanel>
    {
        public void AddRange(DockPanel[] panels) { foreach (var p in panels) Add(p); }
        public DockPanel this[string name] { get { return this.FirstOrDefault(p => p.Name == name); } }
    }

    public class DockManager : Component, ISupportInitialize
    {
        public string LayoutVersion { get; set; }
        public DockManagerSerializationOptions SerializationOptions { get; } = new DockManagerSerializationOptions();
        public bool ValidateDockPanelOnDeactivate { get; set; } = true;
        public bool ValidateFloatFormChildrenOnDeactivate { get; set; } = true;
        public int AutoHideSpeed { get; set; } = 1;
        public DockPanelCollection HiddenPanels { get; } = new DockPanelCollection();
        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }
        public Control Form { get; set; }
        public DockPanelCollection RootPanels { get; } = new DockPanelCollection();
        public DockPanelCollection Panels { get { return RootPanels; } }
        public BarManager MenuManager { get; set; }
        public System.Collections.Generic.List<string> TopZIndexControls { get; } = new System.Collections.Generic.List<string>();
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        public AutoHiddenPanelShowMode AutoHiddenPanelShowMode { get; set; }
        public DevExpress.XtraBars.Docking.Helpers.DockMode DockMode { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public object Images { get; set; }
        public event EventHandler ActivePanelChanged;
        /// <summary>
        /// ActivePanel is only stored and ActivePanelChanged is never raised here, whereas
        /// DevExpress raises ActivePanelChanged when another panel becomes active.
        /// </summary>
        public DockPanel ActivePanel { get; set; }
        public DockPanel AddPanel(DockingStyle dock) { var p = new DockPanel { Dock = dock, DockManager = this }; RootPanels.Add(p); Form?.Controls.Add(p); return p; }
        public void BeginInit() { }
        public void EndInit()
        {
            foreach (var p in RootPanels) p.DockManager = this; foreach (var p in HiddenPanels) { p.DockManager = this; p.Visible = false; }
            if (Form != null) { Form.ControlAdded += (s, e) => ArrangeZOrder(); ArrangeZOrder(); }
        }
        /// <summary>The form's edges go first to its top controls (ribbon, bars, status bar), then to the dock panels; its other controls get what is left.</summary>
        void ArrangeZOrder()
        {
            foreach (var p in RootPanels.Where(p => p.Parent == Form)) p.SendToBack();
            foreach (Control c in Form.Controls.Cast<Control>().ToList())
                for (var t = c.GetType(); t != null; t = t.BaseType) if (TopZIndexControls.Contains(t.FullName)) { c.SendToBack(); break; }
        }
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, whereas the DevExpress DockManager
        /// uses them to hold back layout changes until the update ends.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
    public class DockManagerSerializationOptions { public bool RestoreDockPanelsText { get; set; } = true; }
    public class DockingOptions { public bool CloseActiveTabOnly { get; set; } = true; public bool ShowCloseButton { get; set; } = true; public bool HideImmediatelyOnAutoHide { get; set; } public bool ShowAutoHideButton { get; set; } = true; public bool ShowMaximizeButton { get; set; } = true; public bool FloatOnDblClick { get; set; } = true; }
}

namespace DevExpress.XtraBars.Docking.Helpers
{
    public enum DockMode { Standard, VS2005 }
    public enum ResizeDirection { None, WestEast, NorthSouth, All }
}

namespace DevExpress.XtraBars.Docking2010
{
    public class BaseButtonEventArgs : EventArgs { public object Button { get; set; } }
    public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);

    /// <summary>Shows the MDI children of a form as documents of its view.</summary>
    public class DocumentManager : Component, ISupportInitialize
    {
        Form mdiParent;
        public DocumentManager() { }
        public DocumentManager(IContainer container) { container?.Add(this); }
        Views.BaseView view;
        public Views.BaseView View { get { return view; } set { view = value; if (value != null) value.Manager = this; } }
        public List<Views.BaseView> ViewCollection { get; } = new List<Views.BaseView>();
        public object MenuManager { get; set; }
        public Control ContainerControl { get; set; }
        public event Views.DocumentEventHandler DocumentActivate;
        internal void RaiseDocumentActivate(Views.DocumentEventArgs e) { DocumentActivate?.Invoke(this, e); }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                mdiParent = value;
                if (value == null) return;
                value.MdiChildActivate += (s, e) => View?.OnMdiChildActivate(value.ActiveMdiChild);
            }
        }
        public void BeginInit() { }
        public void EndInit() { if (View != null) View.Manager = this; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(BaseDocument document) { Document = document; }
        public BaseDocument Document { get; }
    }
    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);
    public class DocumentCancelEventArgs : DocumentEventArgs { public DocumentCancelEventArgs(BaseDocument d) : base(d) { } public bool Cancel { get; set; } }
    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; set; }
        public Point Point { get; set; }
        public bool Cancel { get; set; }
        public BaseDocument Document { get; set; }
        public object HitInfo { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class BaseDocument : Component
    {
        public Control Control { get; internal set; }
        public Form Form { get { return Control as Form; } }
        public string Caption { get { return Control?.Text; } set { if (Control != null) Control.Text = value; } }
        public string Header { get { return Caption; } }
        public object Tag { get; set; }
        public bool IsActive { get; internal set; }
        public bool IsVisible { get { return Control != null && Control.Visible; } }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public BaseDocumentProperties Properties { get; } = new BaseDocumentProperties();
        public string Tooltip { get; set; }
        public string TooltipTitle { get; set; }
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
    }
    public class BaseDocumentProperties { public DefaultBoolean AllowClose { get; set; } public DefaultBoolean AllowFloat { get; set; } public DefaultBoolean AllowActivate { get; set; } public DefaultBoolean ShowPinButton { get; set; } }

    public class BaseDocumentCollection : List<BaseDocument> { }

    public class BaseView : Component, ISupportInitialize
    {
        public DocumentManager Manager { get; internal set; }
        public BaseDocumentCollection Documents { get; } = new BaseDocumentCollection();
        public BaseDocument ActiveDocument { get; private set; }
        public event DocumentEventHandler DocumentAdded;
        public event DocumentEventHandler DocumentRemoved;
        public event DocumentEventHandler DocumentActivated;
        public event DocumentEventHandler DocumentDeactivated;
        public event DocumentEventHandler DocumentClosed;
        public event DocumentCancelEventHandler DocumentClosing;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        /// <summary>A new MDI child becomes a document; a closed one is removed.</summary>
        internal void OnMdiChildActivate(Form child)
        {
            if (child == null) return;
            var doc = Documents.FirstOrDefault(d => d.Control == child);
            if (doc == null)
            {
                doc = CreateDocument(child);
                Documents.Add(doc);
                child.FormClosing += (s, e) => { var a = new DocumentCancelEventArgs(doc); DocumentClosing?.Invoke(this, a); if (a.Cancel) e.Cancel = true; };
                child.FormClosed += (s, e) =>
                {
                    Documents.Remove(doc);
                    if (ActiveDocument == doc) ActiveDocument = null;
                    DocumentClosed?.Invoke(this, new DocumentEventArgs(doc));
                    DocumentRemoved?.Invoke(this, new DocumentEventArgs(doc));
                };
                if (this is Tabbed.TabbedView) child.WindowState = FormWindowState.Maximized;
                DocumentAdded?.Invoke(this, new DocumentEventArgs(doc));
            }
            if (ActiveDocument != doc)
            {
                if (ActiveDocument != null) { ActiveDocument.IsActive = false; DocumentDeactivated?.Invoke(this, new DocumentEventArgs(ActiveDocument)); }
                ActiveDocument = doc; doc.IsActive = true;
                DocumentActivated?.Invoke(this, new DocumentEventArgs(doc));
                Manager?.RaiseDocumentActivate(new DocumentEventArgs(doc));
            }
        }
        protected virtual BaseDocument CreateDocument(Control control) { return new BaseDocument { Control = control }; }
        public void ActivateDocument(Control control) { (control as Form)?.Activate(); }
        internal void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) { PopupMenuShowing?.Invoke(this, e); }
        public BaseDocument AddDocument(Control control) { var f = control as Form; if (f != null && Manager?.MdiParent != null) { f.MdiParent = Manager.MdiParent; f.Show(); } else OnMdiChildActivate(f); return Documents.FirstOrDefault(d => d.Control == control); }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class Document : DevExpress.XtraBars.Docking2010.Views.BaseDocument { }
    public class DocumentGroup : Component, ISupportInitialize { public void BeginInit() { } public void EndInit() { } public DocumentGroup() { } public DocumentGroup(IContainer container) { container?.Add(this); } public List<Document> Items { get; } = new List<Document>(); }
    public class DocumentProperties { public bool AllowDockFill { get; set; } = true; public bool AllowClose { get; set; } = true; public bool AllowFloat { get; set; } = true; public bool AllowFloatOnDoubleClick { get; set; } = true; public bool AllowDock { get; set; } = true; public bool UseFormIconAsDocumentImage { get; set; } public bool AllowPin { get; set; } public bool ShowPinButton { get; set; } public bool AllowTabReordering { get; set; } = true; public int MaxTabWidth { get; set; } public bool AllowAnimation { get; set; } }
    public class DocumentGroupProperties { public DefaultBoolean ShowTabHeader { get; set; } public DevExpress.XtraTab.ClosePageButtonShowMode ClosePageButtonShowMode { get; set; } public DevExpress.XtraTab.PinPageButtonShowMode PinPageButtonShowMode { get; set; } public int MaxDocuments { get; set; } public DefaultBoolean AllowGlyphSkinning { get; set; } public bool ShowDocumentSelectorButton { get; set; } = true; public DevExpress.XtraTab.TabButtons HeaderButtons { get; set; } public DevExpress.XtraTab.TabButtonShowMode HeaderButtonsShowMode { get; set; } }

    public class LoadingIndicatorProperties { public string Caption { get; set; } public string Description { get; set; } }
    public class TabbedView : DevExpress.XtraBars.Docking2010.Views.BaseView
    {
        public LoadingIndicatorProperties LoadingIndicatorProperties { get; } = new LoadingIndicatorProperties();
        public TabbedView() { }
        public TabbedView(IContainer container) { container?.Add(this); }
        public List<DocumentGroup> DocumentGroups { get; } = new List<DocumentGroup>();
        public DocumentProperties DocumentProperties { get; } = new DocumentProperties();
        public DocumentGroupProperties DocumentGroupProperties { get; } = new DocumentGroupProperties();
        Orientation orientation;
        /// <summary>The documents are tiled in this direction when it is set.</summary>
        public Orientation Orientation { get { return orientation; } set { orientation = value; Controller.CreateNewDocumentGroup(null, value); } }
        protected override DevExpress.XtraBars.Docking2010.Views.BaseDocument CreateDocument(Control control) { return new Document { Control = control }; }
        TabbedViewController controller;
        public TabbedViewController Controller { get { return controller ?? (controller = new TabbedViewController(this)); } }
    }

    public enum TabbedViewControllerCommand { Close, CloseAll, CloseAllButThis, NewHorizontalDocumentGroup, NewVerticalDocumentGroup, Float, Dock, Pin }

    /// <summary>Commands on the documents: activate, close, group (the MDI children are tiled).</summary>
    public class TabbedViewController
    {
        readonly TabbedView view;
        public TabbedViewController(TabbedView view) { this.view = view; }
        public void Activate(DevExpress.XtraBars.Docking2010.Views.BaseDocument document) { (document?.Control as Form)?.Activate(); }
        public void Close(DevExpress.XtraBars.Docking2010.Views.BaseDocument document) { (document?.Control as Form)?.Close(); }
        public void CloseAll() { foreach (var d in view.Documents.ToList()) (d.Control as Form)?.Close(); }
        /// <summary>
        /// ResetLayout cascades the MDI children, and both CreateNewDocumentGroup overloads tile
        /// all of the children and return true for any document, null included, whereas DevExpress
        /// moves the given document into a new document group.
        /// </summary>
        public void ResetLayout() { view.Manager?.MdiParent?.LayoutMdi(MdiLayout.Cascade); }
        public bool CreateNewDocumentGroup(Document document) { return CreateNewDocumentGroup(document, view.Orientation); }
        public bool CreateNewDocumentGroup(Document document, Orientation orientation) { view.Manager?.MdiParent?.LayoutMdi(orientation == Orientation.Horizontal ? MdiLayout.TileHorizontal : MdiLayout.TileVertical); return true; }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public enum AlertFormLocation { BottomRight, BottomLeft, TopRight, TopLeft }
    public enum AlertFormControlBoxPosition { Top, Right }

    public class AlertInfo
    {
        public AlertInfo(string caption, string text) { Caption = caption; Text = text; }
        public AlertInfo(string caption, string text, Image image) : this(caption, text) { Image = image; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
        public string HotTrackedText { get; set; }
    }

    public class AlertClickEventArgs : EventArgs
    {
        public AlertClickEventArgs(AlertInfo info, AlertForm form) { Info = info; AlertForm = form; }
        public AlertInfo Info { get; }
        public AlertForm AlertForm { get; }
    }
    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);

    public class AlertFormLoadEventArgs : EventArgs { public AlertFormLoadEventArgs(AlertForm form) { AlertForm = form; } public AlertForm AlertForm { get; } public object Buttons { get; set; } }
    public delegate void AlertFormLoadEventHandler(object sender, AlertFormLoadEventArgs e);
    public class AlertFormClosingEventArgs : EventArgs { public AlertFormClosingEventArgs(AlertForm form) { AlertForm = form; } public AlertForm AlertForm { get; } public bool Cancel { get; set; } }
    public delegate void AlertFormClosingEventHandler(object sender, AlertFormClosingEventArgs e);

    /// <summary>The small window of one alert.</summary>
    public class AlertForm : Form
    {
        public AlertForm(AlertInfo info) { Info = info; }
        public AlertInfo Info { get; }
        public AlertControl Control { get; internal set; }
    }

    /// <summary>Shows alerts as small topmost windows at the bottom right of the screen for AutoFormDelay ms.</summary>
    public class AlertControl : Component
    {
        public AlertControl() { }
        public AlertControl(IContainer container) { container?.Add(this); }
        public int AutoFormDelay { get; set; } = 7000;
        public bool AllowHtmlText { get; set; }
        public bool AutoHeight { get; set; }
        public bool ShowPinButton { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        /// <summary>
        /// FormLocation, FormMaxCount, AllowHtmlText and the appearance objects are stored but
        /// never read by Show, so every alert opens at the bottom right of the primary screen's
        /// working area, whereas DevExpress places alerts at the corner that FormLocation names.
        /// </summary>
        public AlertFormLocation FormLocation { get; set; }
        public int FormMaxCount { get; set; }
        public AlertFormControlBoxPosition ControlBoxPosition { get; set; }
        public AlertAppearance AppearanceCaption { get; } = new AlertAppearance();
        public AlertAppearance AppearanceText { get; } = new AlertAppearance();
        public AlertAppearance AppearanceHotTrackedText { get; } = new AlertAppearance();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public List<AlertForm> AlertFormList { get; } = new List<AlertForm>();
        public event AlertClickEventHandler AlertClick;
        public event AlertFormLoadEventHandler FormLoad;
        public event AlertFormClosingEventHandler FormClosing;
        public void Show(Form owner, string caption, string text) { Show(owner, new AlertInfo(caption, text)); }
        public void Show(Form owner, string caption, string text, Image image) { Show(owner, new AlertInfo(caption, text, image)); }
        public void Show(Form owner, string caption, string text, string hotTrackedText) { Show(owner, new AlertInfo(caption, text) { HotTrackedText = hotTrackedText }); }
        public void Show(Form owner, string caption, string text, string hotTrackedText, Image image, object tag) { Show(owner, new AlertInfo(caption, text, image) { HotTrackedText = hotTrackedText, Tag = tag }); }
        public void Show(Form owner, AlertInfo info)
        {
            var form = new AlertForm(info) { Control = this, FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual, Size = new Size(300, 110), Text = info.Caption };
            var label = new Label { Dock = DockStyle.Fill, Text = info.Text, Padding = new Padding(8), Cursor = Cursors.Hand };
            label.Click += (s, e) => AlertClick?.Invoke(this, new AlertClickEventArgs(info, form));
            form.Controls.Add(label);
            var area = Screen.PrimaryScreen.WorkingArea;
            form.Location = new Point(area.Right - form.Width - 8, area.Bottom - (form.Height + 8) * (AlertFormList.Count + 1));
            var timer = new Timer { Interval = Math.Max(500, AutoFormDelay) };
            timer.Tick += (s, e) => { timer.Stop(); form.Close(); };
            form.FormClosing += (s, e) => { var a = new AlertFormClosingEventArgs(form); FormClosing?.Invoke(this, a); if (a.Cancel) e.Cancel = true; };
            form.FormClosed += (s, e) => { timer.Dispose(); AlertFormList.Remove(form); };
            AlertFormList.Add(form);
            FormLoad?.Invoke(this, new AlertFormLoadEventArgs(form));
            form.Show(owner);
            timer.Start();
        }
    }
    public class AlertAppearance : AppearanceObject { }
}
