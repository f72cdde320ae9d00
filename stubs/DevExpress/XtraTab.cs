// Stand-in for the DevExpress WinForms controls (DevExpress.XtraTab and XtraTabbedMdi): XtraTabControl over a TabControl,
// raising SelectedPageChanging/Changed. Written from the program's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Imitates the DevExpress tab control and tabbed MDI manager on top of the WinForms
    /// TabControl: XtraTabControl keeps its own ordered page list and inserts or removes each page
    /// in the base TabControl as PageVisible changes. It turns the WinForms selecting and selection
    /// events into SelectedPageChanging and SelectedPageChanged.
    /// </summary>
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders, InActiveTabPageAndTabControlHeader, InAllTabPagesAndTabControlHeader, InTabControlHeader, InActiveTabPageHeaderAndOnMouseHover }
    public enum PinPageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders }
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    [Flags] public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 3 }
    public enum TabButtonShowMode { Default, Always, WhenNeeded, Never }
    public enum TabOrientation { Default, Horizontal, Vertical }
    public interface IXtraTab
    {
        DevExpress.XtraTab.ViewInfo.BaseTabControlViewInfo ViewInfo { get; }
        Point ScreenPointToControl(Point point);
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
    public class ClosePageButtonEventArgs : EventArgs { public ClosePageButtonEventArgs(XtraTabPage page) { Page = page; PrevPage = page; } public XtraTabPage Page { get; } public object PrevPage { get; } }

    public class XtraTabPage : TabPage
    {
        public PageAppearance Appearance { get; } = new PageAppearance();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public bool PageVisible { get { return visible; } set { visible = value; (Parent as XtraTabControl)?.SyncVisible(this); } }
        bool visible = true;
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
        public DefaultBoolean ShowCloseButton { get; set; }
        /// <summary>
        /// TabPageWidth is only stored here and headers keep their WinForms size, while DevExpress
        /// uses it as the page header's width.
        /// </summary>
        public int TabPageWidth { get; set; }
        public string Tooltip { get; set; }
        /// <summary>
        /// Tooltip and SuperTip are only stored, and no tooltip appears over the header, unlike
        /// DevExpress.
        /// </summary>
        public SuperToolTip SuperTip { get; set; }
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
    }
    public class PageAppearance { public AppearanceObject Header { get; } = new AppearanceObject(); public AppearanceObject HeaderActive { get; } = new AppearanceObject(); public AppearanceObject PageClient { get; } = new AppearanceObject(); public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject(); }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly XtraTabControl owner;
        internal readonly List<XtraTabPage> All = new List<XtraTabPage>();
        public XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public int Count { get { return All.Count; } }
        public XtraTabPage this[int index] { get { return All[index]; } }
        public void Add(XtraTabPage page) { All.Add(page); owner.SyncVisible(page); }
        public XtraTabPage Add(string text) { var p = new XtraTabPage { Text = text }; Add(p); return p; }
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
        public void Insert(int index, XtraTabPage page) { All.Insert(index, page); owner.SyncVisible(page); }
        public void Remove(XtraTabPage page) { All.Remove(page); owner.BaseTabPages.Remove(page); }
        public void RemoveAt(int index) { Remove(All[index]); }
        public void Clear() { All.Clear(); owner.BaseTabPages.Clear(); }
        public bool Contains(XtraTabPage page) { return All.Contains(page); }
        public int IndexOf(XtraTabPage page) { return All.IndexOf(page); }
        public IEnumerator<XtraTabPage> GetEnumerator() { return All.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Tab pages over a TabControl; hidden pages are taken out of it.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize, IXtraTab
    {
        public DevExpress.XtraTab.ViewInfo.BaseTabControlViewInfo ViewInfo { get { return new DevExpress.XtraTab.ViewInfo.BaseTabControlViewInfo(this); } }
        public Point ScreenPointToControl(Point point) { return PointToClient(point); }
        XtraTabPage lastPage;
        public XtraTabControl() { pageList = new XtraTabPageCollection(this); }
        XtraTabPageCollection pageList;
        public new XtraTabPageCollection TabPages { get { return pageList; } }
        internal TabPageCollection BaseTabPages { get { return base.TabPages; } }
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { if (value != null && base.TabPages.Contains(value)) SelectedTab = value; }
        }
        public int SelectedTabPageIndex { get { return SelectedTabPage == null ? -1 : pageList.IndexOf(SelectedTabPage); } set { if (value >= 0 && value < pageList.Count) SelectedTabPage = pageList[value]; } }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// The close-button mode, header buttons and orientation are only stored here, and no close
        /// or scroll buttons are drawn. CloseButtonClick is raised only through
        /// RaiseCloseButtonClick. DevExpress draws these buttons and raises the event when the
        /// close button is clicked.
        /// </summary>
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public TabHeaderLocation HeaderLocation { get { return (TabHeaderLocation)(int)Alignment; } set { Alignment = value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : value == TabHeaderLocation.Left ? TabAlignment.Left : value == TabHeaderLocation.Right ? TabAlignment.Right : TabAlignment.Top; } }
        public TabButtons HeaderButtons { get; set; }
        public TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public TabOrientation HeaderOrientation { get; set; }
        /// <summary>
        /// Turning headers off here sets a fixed 0 by 1 item size, which still leaves a one-pixel
        /// header strip, and setting the value back does not restore the size. DevExpress removes
        /// the headers entirely.
        /// </summary>
        public DefaultBoolean ShowTabHeader { get { return showTabHeader; } set { showTabHeader = value; if (value == DefaultBoolean.False) { ItemSize = new Size(0, 1); SizeMode = TabSizeMode.Fixed; } } }
        DefaultBoolean showTabHeader;
        public DefaultBoolean ShowHeaderFocus { get; set; }
        public DefaultBoolean ShowToolTips { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStylePage { get; set; }
        public object Images { get; set; }
        public int TabPageWidth { get; set; }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event EventHandler CloseButtonClick;
        public event DevExpress.XtraTab.ViewInfo.PageEventHandler TabMiddleClick;
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Middle) return;
            for (int i = 0; i < base.TabPages.Count; i++)
                if (GetTabRect(i).Contains(e.Location)) { TabMiddleClick?.Invoke(this, new DevExpress.XtraTab.ViewInfo.PageEventArgs(base.TabPages[i] as XtraTabPage)); return; }
        }
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            var e2 = new TabPageChangingEventArgs(SelectedTabPage, e.TabPage as XtraTabPage);
            SelectedPageChanging?.Invoke(this, e2);
            if (e2.Cancel) e.Cancel = true;
            base.OnSelecting(e);
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var prev = lastPage;
            lastPage = SelectedTabPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, lastPage));
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is XtraTabPage p && !pageList.All.Contains(p)) pageList.All.Add(p);
            if (lastPage == null) lastPage = SelectedTabPage;
        }
        /// <summary>A page shows in the TabControl while PageVisible, in its collection's order.</summary>
        internal void SyncVisible(XtraTabPage page)
        {
            bool shown = base.TabPages.Contains(page);
            if (page.PageVisible && !shown)
            {
                int index = 0;
                foreach (var p in pageList.All) { if (p == page) break; if (base.TabPages.Contains(p)) index++; }
                base.TabPages.Insert(Math.Min(index, base.TabPages.Count), page);
            }
            else if (!page.PageVisible && shown)
            {
                base.TabPages.Remove(page);
                // Mono leaves the page that becomes selected hidden when the selected one goes
                if (SelectedTab != null && !SelectedTab.Visible) { var selected = SelectedIndex; SelectedIndex = -1; SelectedIndex = selected; }
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, whereas DevExpress holds back
        /// repainting between them.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        internal void RaiseCloseButtonClick(XtraTabPage page) { CloseButtonClick?.Invoke(this, new ClosePageButtonEventArgs(page)); }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public class PageEventArgs : EventArgs { public PageEventArgs(DevExpress.XtraTab.XtraTabPage page) { Page = page; } public DevExpress.XtraTab.XtraTabPage Page { get; } }
    public delegate void PageEventHandler(object sender, PageEventArgs e);
    public class BaseTabPageViewInfo
    {
        public XtraTabPage Page { get; set; }
        public Rectangle Bounds { get; set; }
        public Rectangle Text { get; set; }
    }
    public class BaseTabHeaderViewInfo
    {
        readonly XtraTabControl tab;
        public BaseTabHeaderViewInfo(XtraTabControl tab) { this.tab = tab; }
        /// <summary>The page whose header is under a point of the control.</summary>
        public BaseTabPageViewInfo FindPage(Point p)
        {
            for (int i = 0; i < tab.BaseTabPages.Count; i++)
            {
                var r = tab.GetTabRect(i);
                if (r.Contains(p)) return new BaseTabPageViewInfo { Page = tab.BaseTabPages[i] as XtraTabPage, Bounds = r, Text = r };
            }
            return null;
        }
    }
    public class BaseTabControlViewInfo
    {
        public BaseTabControlViewInfo(XtraTabControl tab) { HeaderInfo = new BaseTabHeaderViewInfo(tab); }
        public BaseTabHeaderViewInfo HeaderInfo { get; }
    }
}

namespace DevExpress.XtraTabbedMdi
{
    public class XtraMdiTabPage { public Form MdiChild { get; internal set; } public string Text { get { return MdiChild?.Text; } } }
    public class MdiTabPageEventArgs : EventArgs { public MdiTabPageEventArgs(XtraMdiTabPage page) { Page = page; } public XtraMdiTabPage Page { get; } }
    public delegate void MdiTabPageEventHandler(object sender, MdiTabPageEventArgs e);

    /// <summary>Follows the MDI children of its parent form as pages.</summary>
    public class XtraTabbedMdiManager : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        Form mdiParent;
        public XtraTabbedMdiManager() { }
        public XtraTabbedMdiManager(IContainer container) { container?.Add(this); }
        public List<XtraMdiTabPage> Pages { get; } = new List<XtraMdiTabPage>();
        /// <summary>
        /// Setting SelectedPage only stores the page here, while DevExpress activates that page's
        /// MDI child. This manager draws no tabs and only tracks children as they are activated and
        /// closed.
        /// </summary>
        public XtraMdiTabPage SelectedPage { get; set; }
        public DevExpress.XtraTab.ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public DevExpress.XtraTab.TabButtons HeaderButtons { get; set; }
        public DevExpress.XtraTab.TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public DefaultBoolean ShowToolTips { get; set; }
        public object MenuManager { get; set; }
        public event MdiTabPageEventHandler PageAdded;
        public event MdiTabPageEventHandler PageRemoved;
        public event EventHandler SelectedPageChanged;
        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                mdiParent = value;
                if (value == null) return;
                value.MdiChildActivate += (s, e) =>
                {
                    var child = value.ActiveMdiChild;
                    if (child == null) return;
                    var page = Pages.FirstOrDefault(p => p.MdiChild == child);
                    if (page == null)
                    {
                        page = new XtraMdiTabPage { MdiChild = child };
                        Pages.Add(page);
                        child.FormClosed += (s2, e2) => { Pages.Remove(page); PageRemoved?.Invoke(this, new MdiTabPageEventArgs(page)); };
                        PageAdded?.Invoke(this, new MdiTabPageEventArgs(page));
                    }
                    if (SelectedPage != page) { SelectedPage = page; SelectedPageChanged?.Invoke(this, EventArgs.Empty); }
                };
            }
        }
    }
}
