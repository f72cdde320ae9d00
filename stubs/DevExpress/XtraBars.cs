// Stand-in for the DevExpress WinForms controls (DevExpress.XtraBars): bar items and their links, shown as ToolStrip items,
// bars, popup menus (ContextMenuStrip) and popup containers. Each item's ItemClick is raised when its ToolStrip item is clicked.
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

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum CheckBoxVisibility { None, BeforeText, AfterText }
    public enum BarCheckStyles { Standard, Radio }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarLinkUserDefines { None }
    public enum BarMenuMerge { Add, MergeItems, Replace, Remove }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class HighlightedLinkChangedEventArgs : EventArgs
    {
        public HighlightedLinkChangedEventArgs(BarItemLink link, BarItemLink prevLink) { Link = link; PrevLink = prevLink; }
        public BarItemLink Link { get; }
        public BarItemLink PrevLink { get; }
    }
    public delegate void HighlightedLinkChangedEventHandler(object sender, HighlightedLinkChangedEventArgs e);

    public class BarShortcut
    {
        public BarShortcut() { }
        public BarShortcut(Keys key) { Key = key; }
        /// <summary>
        /// This stub merges both keys into one Key with a bitwise OR. DevExpress keeps the second
        /// key apart, as the second keystroke of a two-key shortcut.
        /// </summary>
        public BarShortcut(Keys key1, Keys key2) { Key = key1 | key2; }
        public Keys Key { get; }
        public static BarShortcut Empty { get; } = new BarShortcut();
        public bool IsExist { get { return Key != Keys.None; } }
    }

    public class BarItemAppearance
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public class BarItemImageOptions : ImageOptions { public int DisabledLargeImageIndex { get; set; } = -1; }

    /// <summary>A command of bars, ribbons and menus; ItemClick is raised by PerformClick.</summary>
    public class BarItem : Component
    {
        public bool AllowRightClickInMenu { get; set; } = true;
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;
        internal readonly List<ToolStripItem> Shown = new List<ToolStripItem>();

        // a new small image shows on the items already made (a status picture), not on large ribbon buttons
        public BarItem() { ImageOptions.ImageChanged += () => { foreach (var t in Shown) if (!(t is ToolStripControlHost) && t.TextImageRelation != TextImageRelation.ImageAboveText) t.Image = SmallImage(null); }; }
        public string Caption { get { return caption; } set { caption = value; foreach (var t in Shown) if (!(t is ToolStripControlHost)) t.Text = value; } }
        public string Name { get; set; }
        public int Id { get; set; } = -1;
        public object Tag { get; set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public BarShortcut ItemShortcut { get; set; } = BarShortcut.Empty;
        public bool Enabled { get { return enabled; } set { enabled = value; foreach (var t in Shown) t.Enabled = value; } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; foreach (var t in Shown) t.Visible = IsVisible; } }
        internal bool IsVisible { get { return visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime; } }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public Image Glyph { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        public Image LargeGlyph { get { return ImageOptions.LargeImage; } set { ImageOptions.LargeImage = value; } }
        public int ImageIndex { get { return ImageOptions.ImageIndex; } set { ImageOptions.ImageIndex = value; } }
        public int LargeImageIndex { get { return ImageOptions.LargeImageIndex; } set { ImageOptions.LargeImageIndex = value; } }
        public BarItemAppearance ItemAppearance { get; } = new BarItemAppearance();
        public BarItemAppearance ItemInMenuAppearance { get; } = new BarItemAppearance();
        public AppearanceObject Appearance { get { return ItemAppearance.Normal; } }
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public Guid CategoryGuid { get; set; }
        public bool VisibleInSearchMenu { get; set; } = true;
        public int MergeOrder { get; set; }
        public BarMenuMerge MergeType { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public bool CausesValidation { get; set; }
        public Size Size { get; set; }
        public int Width { get; set; }
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; internal set; }
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public event ItemClickEventHandler ItemClick;
        /// <summary>
        /// Nothing in this stub raises ItemDoubleClick. DevExpress raises it when the item is
        /// double-clicked.
        /// </summary>
        public event ItemClickEventHandler ItemDoubleClick;
        public event ItemClickEventHandler ItemPress;

        public virtual void PerformClick() { PerformClick(Links.FirstOrDefault()); }
        internal void PerformClick(BarItemLink link)
        {
            if (!enabled) return;
            var e = new ItemClickEventArgs(this, link);
            ItemPress?.Invoke(this, e);
            ItemClick?.Invoke(this, e);
            Manager?.RaiseItemClick(e);
            Ribbon?.RaiseItemClick(e);
        }
        /// <summary>
        /// This stub's Refresh does nothing. Instead, the Caption, Enabled, Visibility and image
        /// setters push their values straight to the ToolStrip items in Shown, so no separate
        /// redraw step is needed here.
        /// </summary>
        public void Refresh() { }
        public void ResetSuperTip() { SuperTip = null; }

        internal Image SmallImage(object images)
        {
            return ImageOptions.Image ?? ImageCollection.GetImageListImage(images ?? Manager?.Images ?? Ribbon?.Images, ImageOptions.ImageIndex);
        }
        internal Image LargeImage(object images)
        {
            return ImageOptions.LargeImage ?? ImageCollection.GetImageListImage(images ?? Manager?.LargeImages ?? Ribbon?.LargeImages, ImageOptions.LargeImageIndex) ?? SmallImage(null);
        }

        /// <summary>A ToolStrip item that shows this item; clicking it raises ItemClick.</summary>
        internal virtual ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu, bool large)
        {
            var image = large ? LargeImage(null) : SmallImage(null);
            ToolStripItem t = inMenu ? new ToolStripMenuItem(caption, image) : (ToolStripItem)new ToolStripButton(caption, image);
            if (!inMenu && large && image != null) { t.TextImageRelation = TextImageRelation.ImageAboveText; t.ImageScaling = ToolStripItemImageScaling.None; }
            Bind(t, link);
            t.Click += (s, e) => PerformClick(link);
            return t;
        }
        internal void Bind(ToolStripItem t, BarItemLink link)
        {
            t.Enabled = enabled;
            t.Visible = IsVisible && (link == null || link.Visible);
            t.ToolTipText = SuperTip?.Text ?? Hint;
            if (ItemAppearance.Normal.Options.UseFont) t.Font = new Font(t.Font, ItemAppearance.Normal.Font.Style);
            t.Tag = this;
            if (Alignment == BarItemLinkAlignment.Right) t.Alignment = ToolStripItemAlignment.Right;
            if (t is ToolStripMenuItem mi && ItemShortcut.IsExist) try { mi.ShortcutKeys = ItemShortcut.Key; } catch (InvalidEnumArgumentException) { }
            Shown.Add(t);
            t.Disposed += (s, e) => Shown.Remove(t);
        }
    }

    public class BarButtonItem : BarItem
    {
        public DefaultBoolean CloseSubMenuOnClickMode { get; set; }
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption)
        {
            Manager = manager; Caption = caption;
            if (manager is DevExpress.XtraBars.Ribbon.RibbonBarManager rm) rm.Ribbon.Items.Add(this); else manager?.Items.Add(this);
        }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public BarButtonStyle ButtonStyle { get; set; }
        public object DropDownControl { get; set; }
        public bool DropDownEnabled { get; set; } = true;
        public bool ActAsDropDown { get; set; }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        bool down;
        public bool Down { get { return down; } set { down = value; foreach (var t in Shown.OfType<ToolStripButton>()) t.Checked = value; DownChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public bool RememberLastCommand { get; set; }
        public event ItemClickEventHandler DownChanged;
        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu, bool large)
        {
            if (ButtonStyle == BarButtonStyle.DropDown && DropDownControl is PopupMenu menu)
            {
                var image = large ? LargeImage(null) : SmallImage(null);
                // In a menu the drop-down is a sub-menu; its own click is the command unless it acts as a drop-down only.
                ToolStripDropDownItem t = inMenu ? new ToolStripMenuItem(Caption, image) : ActAsDropDown ? (ToolStripDropDownItem)new ToolStripDropDownButton(Caption, image) : new SplitButton(Caption, image);
                if (large && image != null) { t.TextImageRelation = TextImageRelation.ImageAboveText; t.ImageScaling = ToolStripItemImageScaling.None; }
                Bind(t, link);
                if (t is ToolStripSplitButton sb) sb.ButtonClick += (s, e) => PerformClick(link);
                if (inMenu && !ActAsDropDown) t.Click += (s, e) => PerformClick(link);
                t.DropDownOpening += (s, e) => { t.DropDownItems.Clear(); if (menu.RaiseBeforePopup()) { menu.RaisePopup(); menu.FillItems(t.DropDownItems); } };
                t.DropDownItems.Add(new ToolStripMenuItem("..."));
                return t;
            }
            var item = base.CreateToolStripItem(link, inMenu, large);
            if (item is ToolStripButton b && (ButtonStyle == BarButtonStyle.Check || GroupIndex != 0)) { b.Checked = down; item.Click += (s, e) => Down = AllowAllUp || GroupIndex == 0 ? !down : true; }
            return item;
        }
    }

    /// <summary>
    /// Mono's split button looks for its arrow at the top of its strip only, so in the overflow menu, lower
    /// down, its arrow opened nothing and the click closed the menu; the arrow opens the drop-down there too,
    /// and a command chosen in it closes the overflow menu as it closes the drop-down.
    /// </summary>
    internal class SplitButton : ToolStripSplitButton
    {
        public SplitButton(string text, Image image) : base(text, image) { }
        protected override bool DismissWhenClicked => !DropDown.Visible;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.X < Bounds.Right - DropDownButtonWidth) base.OnMouseDown(e);
            else base.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y - Bounds.Top, e.Delta));
        }
        protected override void OnDropDownItemClicked(ToolStripItemClickedEventArgs e)
        {
            if (IsOnOverflow) Owner.OverflowButton.HideDropDown();
            base.OnDropDownItemClicked(e);
        }
    }

    public class BarLargeButtonItem : BarButtonItem { }

    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { Manager = manager; isChecked = check; }
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                foreach (var t in Shown) { if (t is ToolStripButton b) b.Checked = value; if (t is ToolStripMenuItem m) m.Checked = value; }
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }
        public bool BindableChecked { get { return Checked; } set { Checked = value; } }
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public BarCheckStyles CheckStyle { get; set; }
        public int GroupIndex { get; set; }
        public event ItemClickEventHandler CheckedChanged;
        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu, bool large)
        {
            var t = base.CreateToolStripItem(link, inMenu, large);
            if (t is ToolStripButton b) b.Checked = isChecked;
            if (t is ToolStripMenuItem m) m.Checked = isChecked;
            t.Click += (s, e) => Checked = !Checked;
            return t;
        }
    }

    public class BarToggleSwitchItem : BarCheckItem { }

    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; }
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public bool ShowImageInToolbar { get; set; } = true;
        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu, bool large)
        {
            var t = new ToolStripStatusLabel(Caption, SmallImage(null)) { Spring = AutoSize == BarStaticItemSize.Spring };
            Bind(t, link);
            t.Click += (s, e) => PerformClick(link);
            return t;
        }
    }

    public class BarHeaderItem : BarStaticItem { }

    /// <summary>An editor in a bar; the editor is made from the Edit repository item.</summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; }
        public CaptionAlignment CaptionAlignment { get; set; }
        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (var t in Shown.OfType<ToolStripControlHost>()) if (t.Control is DevExpress.XtraEditors.BaseEdit be && !Equals(be.EditValue, value)) be.EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public event EventHandler EditValueChanged;
        public void ShowEditor() { }
        public void HideEditor() { }
        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu, bool large)
        {
            var editor = Edit?.CreateEditor() ?? new DevExpress.XtraEditors.TextEdit();
            editor.Width = EditWidth;
            editor.EditValue = editValue;
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            var host = new ToolStripControlHost(editor) { AutoSize = false, Width = EditWidth, ToolTipText = Caption };
            Bind(host, link);
            return host;
        }
    }
    public enum CaptionAlignment { Left, Top, Right, Bottom }

    public class BarLinkContainerItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinkPersistInfoCollection LinksPersistInfo { get; }
        public BarLinkContainerItem() { LinksPersistInfo = new LinkPersistInfoCollection(ItemLinks); }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { ItemLinks.AddRange(items); }
        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu, bool large)
        {
            var image = SmallImage(null);
            ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem(Caption, image) : new ToolStripDropDownButton(Caption, image);
            if (!inMenu && large && LargeImage(null) != null) { t.Image = LargeImage(null); t.TextImageRelation = TextImageRelation.ImageAboveText; t.ImageScaling = ToolStripItemImageScaling.None; }
            Bind(t, link);
            t.DropDownOpening += (s, e) => { Popup?.Invoke(this, EventArgs.Empty); t.DropDownItems.Clear(); BarRender.Fill(t.DropDownItems, ItemLinks, true, false); };
            BarRender.Fill(t.DropDownItems, ItemLinks, true, false);
            return t;
        }
        public event EventHandler Popup;
        /// <summary>
        /// Nothing in this stub raises CloseUp. DevExpress raises it when the sub-menu closes. Here
        /// only Popup is raised, on DropDownOpening.
        /// </summary>
        public event EventHandler CloseUp;
    }

    public class BarSubItem : BarLinkContainerItem
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption) { Manager = manager; Caption = caption; manager?.Items.Add(this); }
        public DefaultBoolean AllowDrawArrow { get; set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public BarSubItemAppearance MenuAppearance { get; } = new BarSubItemAppearance();
    }
    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText }
    public class BarSubItemAppearance { public AppearanceObject HeaderItemAppearance { get; } = new AppearanceObject(); public AppearanceObject Menu { get; } = new AppearanceObject(); }

    public class RibbonGalleryBarItem : BarItem
    {
        public DevExpress.XtraBars.Ribbon.Gallery.InRibbonGallery Gallery { get; } = new DevExpress.XtraBars.Ribbon.Gallery.InRibbonGallery();
    }
    public class SkinRibbonGalleryBarItem : RibbonGalleryBarItem { }
    public class SkinBarSubItem : BarSubItem { }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        internal static BarItemLink Create(BarItem item, bool beginGroup) { return item is BarSubItem sub ? new BarSubItemLink(sub, beginGroup) : new BarItemLink(item, beginGroup); }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public string Caption { get { return Item.Caption; } }
        public BarItemLinkAlignment Alignment { get { return Item.Alignment; } }
        public Rectangle Bounds { get { var t = Item.Shown.FirstOrDefault(); return t == null ? Rectangle.Empty : t.Bounds; } }
        public Rectangle ScreenBounds { get { var t = Item.Shown.LastOrDefault(i => i.Owner != null); return t?.Owner == null ? Rectangle.Empty : t.Owner.RectangleToScreen(t.Bounds); } }
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles UserRibbonStyle { get; set; }
        public string UserCaption { get; set; }
        public object Data { get; set; }
        public bool ActAsButtonGroup { get; set; }
        public BarLinkContainerItem OwnerItem { get; internal set; }
        /// <summary>
        /// Focus is empty in this stub, so the link never takes keyboard focus as it does in
        /// DevExpress.
        /// </summary>
        public void Focus() { }
        public Point GetScreenPoint() { return ScreenBounds.Location; }
    }

    public class BarSubItemLink : BarItemLink
    {
        internal BarSubItemLink(BarSubItem item, bool beginGroup) : base(item, beginGroup) { }
        public new BarSubItem Item { get { return (BarSubItem)base.Item; } }
    }

    /// <summary>The links of a bar, menu, group or sub-item; a change rebuilds the ToolStrips that show them.</summary>
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public event EventHandler CollectionChanged;
        public BarItemLink Add(BarItem item) { return Add(item, false); }
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = BarItemLink.Create(item, beginGroup); Add(l); return l; }
        /// <summary>
        /// The keyTip argument is ignored in this stub. In DevExpress it becomes the link's key
        /// tip.
        /// </summary>
        public BarItemLink Add(BarItem item, string keyTip) { return Add(item, false); }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        /// <summary>
        /// Both key tip arguments are ignored in this stub. Only beginGroup and visible reach the
        /// link.
        /// </summary>
        public BarItemLink Add(BarItem item, bool beginGroup, string keyTip, string dropDownKeyTip, bool visible) { var l = Add(item, beginGroup); l.Visible = visible; return l; }
        public BarItemLink Insert(int index, BarItem item) { var l = BarItemLink.Create(item, false); Insert(index, l); return l; }
        public void Remove(BarItem item) { foreach (var l in this.Where(l => l.Item == item).ToList()) Remove(l); }
        public bool Contains(BarItem item) { return this.Any(l => l.Item == item); }
        public int IndexOf(BarItem item) { for (int i = 0; i < Count; i++) if (this[i].Item == item) return i; return -1; }
        protected override void InsertItem(int index, BarItemLink item) { base.InsertItem(index, item); item.Item.Links.Add(item); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { this[index].Item.Links.Remove(this[index]); base.RemoveItem(index); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { foreach (var l in this) l.Item.Links.Remove(l); base.ClearItems(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public void AddRange(System.Collections.Generic.IEnumerable<BarItem> items) { foreach (var i in items) Add(i); }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        /// <summary>
        /// This stub keeps only item, beginGroup and visible. Caption, width and mostRecentlyUsed
        /// are ignored, unlike DevExpress, which applies them to the link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width) { Item = item; BeginGroup = beginGroup; Visible = visible; }
        /// <summary>
        /// The paintStyle argument is ignored in this stub. Only item and beginGroup are kept.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup, BarItemPaintStyle paintStyle) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class LinkPersistInfoCollection
    {
        readonly BarItemLinkCollection links;
        public LinkPersistInfoCollection(BarItemLinkCollection links) { this.links = links; }
        public void AddRange(LinkPersistInfo[] infos) { foreach (var i in infos) { var l = links.Add(i.Item, i.BeginGroup); l.Visible = i.Visible; } }
        public void Add(LinkPersistInfo info) { AddRange(new[] { info }); }
        public void Clear() { links.Clear(); }
        public int Count { get { return links.Count; } }
    }

    internal static class BarRender
    {
        /// <summary>ToolStrip items for links, with separators for BeginGroup.</summary>
        public static void Fill(ToolStripItemCollection target, IEnumerable<BarItemLink> links, bool inMenu, bool large)
        {
            foreach (var link in links.ToList())
            {
                // A hidden item is made too, hidden (Bind), so that showing it later brings it in.
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(link.Item.CreateToolStripItem(link, inMenu, large));
            }
        }
    }

    public class BarItems : Collection<BarItem>
    {
        readonly BarManager manager;
        public BarItems(BarManager manager) { this.manager = manager; }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public BarItem this[string name] { get { return this.FirstOrDefault(i => i.Name == name); } }
        public BarItem FindById(int id) { return this.FirstOrDefault(i => i.Id == id); }
        protected override void InsertItem(int index, BarItem item) { if (manager != null) item.Manager = manager; base.InsertItem(index, item); }
    }

    public class BarOptions
    {
        public bool UseWholeRow { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool DrawSizeGrip { get; set; }
        public bool AllowRename { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool AllowCollapse { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
    }

    /// <summary>A toolbar or menu bar of a BarManager, shown as a ToolStrip in its dock control.</summary>
    public class Bar
    {
        internal ToolStrip Strip;
        public Bar() { ItemLinks.CollectionChanged += (s, e) => Rebuild(); LinksPersistInfo = new LinkPersistInfoCollection(ItemLinks); }
        public Bar(BarManager manager) : this() { Manager = manager; }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public BarManager Manager { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinkPersistInfoCollection LinksPersistInfo { get; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public bool Visible { get { return Strip?.Visible ?? visible; } set { visible = value; if (Strip != null) Strip.Visible = value; } }
        bool visible = true;
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public bool IsMainMenu { get; set; }
        public bool IsStatusBar { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void AddItem(BarItem item) { ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { ItemLinks.AddRange(items); }
        /// <summary>
        /// ApplyDockRowCol is empty in this stub. DockRow and DockCol never affect placement: Build
        /// puts each bar's ToolStrip in the first dock control whose DockStyle matches the bar's.
        /// </summary>
        public void ApplyDockRowCol() { }
        public void BeginUpdate() { }
        public void EndUpdate() { Rebuild(); }
        internal void Rebuild()
        {
            if (Strip == null) return;
            Strip.SuspendLayout();
            Strip.Items.Clear();
            BarRender.Fill(Strip.Items, ItemLinks, false, false);
            Strip.ResumeLayout();
        }
    }

    public class Bars : Collection<Bar>
    {
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
        public Bar this[string name] { get { return this.FirstOrDefault(b => b.BarName == name); } }
    }

    /// <summary>Keeps the bars and items of a form; on EndInit each bar becomes a ToolStrip in its dock control.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { Items = new BarItems(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }
        public Control Form { get; set; }
        public Bars Bars { get; } = new Bars();
        public BarItems Items { get; }
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool DockingEnabled { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public bool UseAltKeyForMenu { get; set; } = true;
        public bool UseF10KeyForMenu { get; set; } = true;
        public DefaultBoolean TransparentEditorsMode { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public BarManagerController Controller { get; set; }
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public bool ShowShortcutInScreenTips { get; set; } = true;
        public int OptionsMenuMinWidth { get; set; }
        public bool ShowCloseButton { get; set; }
        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        /// <summary>
        /// Nothing in this stub raises HighlightedLinkChanged. Setting HighlightedLink raises no
        /// event, unlike DevExpress, where the event follows changes to the highlighted link.
        /// </summary>
        public event HighlightedLinkChangedEventHandler HighlightedLinkChanged;
        internal void RaiseItemClick(ItemClickEventArgs e) { ItemPress?.Invoke(this, e); ItemClick?.Invoke(this, e); }
        public int GetNewItemId() { return ++MaxItemId; }
        public void BeginInit() { }
        public void EndInit() { Build(); }
        public void BeginUpdate() { }
        public void EndUpdate() { Build(); }
        public void ForceInitialize() { Build(); }
        public void ForceLinkCreate() { Build(); }
        public BarItemLink PressedLink { get; set; }
        public BarItemLink HighlightedLink { get; set; }

        void Build()
        {
            foreach (var bar in Bars)
            {
                bar.Manager = this;
                if (bar.Strip == null)
                {
                    bar.Strip = bar.IsStatusBar || bar == StatusBar ? new StatusStrip { LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow } : bar.IsMainMenu || bar == MainMenu ? new MenuStrip() : new ToolStrip();
                    bar.Strip.Visible = bar.Visible;
                    var dock = bar.StandaloneBarDockControl ?? DockControls.FirstOrDefault(d => d.DockStyle == bar.DockStyle);
                    if (dock != null) dock.AddStrip(bar.Strip);
                    else if (Form != null) { bar.Strip.Dock = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top; Form.Controls.Add(bar.Strip); }
                }
                bar.Rebuild();
            }
        }
    }
    public class BarManagerController { }

    /// <summary>The place at a form's edge where bars dock.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; Height = 0; }
        public BarManager Manager { get; set; }
        BarDockStyle dockStyle;
        /// <summary>The edge: as set, else from Dock, else from its place in the manager's DockControls (top, bottom, left, right).</summary>
        public BarDockStyle DockStyle
        {
            get
            {
                if (dockStyle != BarDockStyle.None) return dockStyle;
                switch (base.Dock)
                {
                    case System.Windows.Forms.DockStyle.Top: return BarDockStyle.Top;
                    case System.Windows.Forms.DockStyle.Bottom: return BarDockStyle.Bottom;
                    case System.Windows.Forms.DockStyle.Left: return BarDockStyle.Left;
                    case System.Windows.Forms.DockStyle.Right: return BarDockStyle.Right;
                }
                int i = Manager?.DockControls.IndexOf(this) ?? -1;
                return i == 0 ? BarDockStyle.Top : i == 1 ? BarDockStyle.Bottom : i == 2 ? BarDockStyle.Left : i == 3 ? BarDockStyle.Right : BarDockStyle.None;
            }
            set { dockStyle = value; }
        }
        internal void AddStrip(ToolStrip strip)
        {
            strip.Dock = System.Windows.Forms.DockStyle.Top;
            if (DockStyle == BarDockStyle.Left || DockStyle == BarDockStyle.Right) { strip.Dock = System.Windows.Forms.DockStyle.Fill; strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow; }
            Controls.Add(strip);
            if (base.Dock == System.Windows.Forms.DockStyle.None) base.Dock = DockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : DockStyle == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left : DockStyle == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right : System.Windows.Forms.DockStyle.Top;
        }
    }

    public class StandaloneBarDockControl : BarDockControl
    {
        public bool IsVertical { get; set; }
    }

    /// <summary>A context menu of bar items, shown as a ContextMenuStrip.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public bool AllowRibbonQATMenu { get; set; } = true;
        ContextMenuStrip strip;
        public PopupMenu() { LinksPersistInfo = new LinkPersistInfoCollection(ItemLinks); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinkPersistInfoCollection LinksPersistInfo { get; }
        public string Name { get; set; }
        public string MenuCaption { get; set; }
        public bool ShowCaption { get; set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public bool Visible { get { return strip != null && strip.Visible; } }
        public bool Opened { get { return Visible; } }
        public int MinWidth { get; set; }
        public object Tag { get; set; }
        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public event EventHandler BeforeClose;
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { ItemLinks.AddRange(items); }
        public void ClearLinks() { ItemLinks.Clear(); }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void BeginInit() { }
        public void EndInit() { }
        internal void RaisePopup() { Popup?.Invoke(this, EventArgs.Empty); }
        internal bool RaiseBeforePopup() { var e = new CancelEventArgs(); BeforePopup?.Invoke(this, e); return !e.Cancel; }
        internal void FillItems(ToolStripItemCollection items) { BarRender.Fill(items, ItemLinks, true, false); }
        public void ShowPopup(Point screenPoint) { ShowPopup(Manager, screenPoint); }
        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            if (!RaiseBeforePopup()) return;
            Popup?.Invoke(this, EventArgs.Empty);
            strip?.Dispose();
            strip = new ContextMenuStrip();
            if (ShowCaption && !string.IsNullOrEmpty(MenuCaption)) { strip.Items.Add(new ToolStripLabel(MenuCaption) { Font = new Font(strip.Font, FontStyle.Bold) }); strip.Items.Add(new ToolStripSeparator()); }
            FillItems(strip.Items);
            strip.Closing += (s, a) => BeforeClose?.Invoke(this, EventArgs.Empty);
            strip.Closed += (s, a) => CloseUp?.Invoke(this, EventArgs.Empty);
            strip.Show(screenPoint);
        }
        public void HidePopup() { strip?.Close(); }
        protected override void Dispose(bool disposing) { if (disposing) strip?.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A panel shown as a drop-down at a point.</summary>
    public class PopupControlContainer : PopupContainerBase
    {
        public PopupControlContainer() { Visible = false; }
        public PopupControlContainer(IContainer container) : this() { }
        public Size FormMinimumSize { get { return MinimumSize; } set { MinimumSize = value; } }
    }

    public class PopupContainerBase : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        ToolStripDropDown dropDown;
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool CloseOnLostFocus { get; set; } = true;
        public bool ShowCloseButton { get; set; }
        public bool ShowSizeGrip { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public bool IsOpened { get { return dropDown != null && dropDown.Visible; } }
        public void ShowPopup(Point screenPoint) { ShowPopup(Manager, screenPoint); }
        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            HidePopup();
            Popup?.Invoke(this, EventArgs.Empty);
            if (AutoSize) Size = PreferredSize;
            owner = Parent;
            if (dropDown == null)
            {
                dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = CloseOnOuterMouseClick };
                dropDown.Closed += (s, e) => { CloseUp?.Invoke(this, EventArgs.Empty); ReturnToOwner(); };
            }
            var host = new ToolStripControlHost(this) { AutoSize = false, Size = Size, Margin = Padding.Empty, Padding = Padding.Empty };
            Location = Point.Empty;
            dropDown.Items.Add(host);
            Visible = true;
            dropDown.Show(screenPoint);
            if (CloseOnOuterMouseClick) Application.AddMessageFilter(outerClick = new OuterClick(this));
        }
        // Mono stops closing a drop-down on an outer click once a menu shown from inside it has closed (the menu
        // took the keyboard capture that its tracking hangs on); while it is open, a click on the window it is shown over closes it here.
        OuterClick outerClick;
        class OuterClick : IMessageFilter
        {
            readonly PopupContainerBase popup;
            public OuterClick(PopupContainerBase popup) { this.popup = popup; }
            public bool PreFilterMessage(ref Message m)
            {
                // WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_MBUTTONDOWN
                if ((m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0x207) && popup.owner != null && Control.FromHandle(m.HWnd)?.TopLevelControl == popup.owner.TopLevelControl) popup.HidePopup();
                return false;
            }
        }
        // the panel goes back to its form after each showing; the drop-down is kept for the next one
        // (Mono's message loop may still hold it after a click inside it) and goes with the panel
        Control owner;
        // outside its popup the container stays hidden in its parent: showing it there only makes its window
        protected override void SetVisibleCore(bool value)
        {
            if (value && (dropDown == null || dropDown.Items.Count == 0)) { if (!IsHandleCreated) CreateHandle(); return; }
            base.SetVisibleCore(value);
        }
        public void HidePopup() { if (dropDown != null) { if (dropDown.Visible) dropDown.Close(); ReturnToOwner(); } }
        void ReturnToOwner() { if (outerClick != null) { Application.RemoveMessageFilter(outerClick); outerClick = null; } dropDown.Items.Clear(); if (Parent == dropDown) dropDown.Controls.Remove(this); if (owner != null && !owner.IsDisposed && Parent != owner) { Visible = false; owner.Controls.Add(this); } }
        protected override void Dispose(bool disposing) { if (disposing) { dropDown?.Dispose(); dropDown = null; } base.Dispose(disposing); }
    }

    public class BarAndDockingController : Component
    {
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
    }
}

namespace DevExpress.XtraBars.Controls { public static class NamespaceHolder { } }

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public class GalleryItem { public string Caption { get; set; } public object Tag { get; set; } public Image Image { get; set; } public bool Checked { get; set; } }
    public class GalleryItemGroup { public string Caption { get; set; } public List<GalleryItem> Items { get; } = new List<GalleryItem>(); }
    public class InRibbonGallery
    {
        public List<GalleryItemGroup> Groups { get; } = new List<GalleryItemGroup>();
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public bool ShowItemText { get; set; }
        public bool AllowHoverImages { get; set; }
        public bool FixedHoverImageSize { get; set; } = true;
        public Size ImageSize { get; set; }
        public Locations ItemImageLocation { get; set; }
        public GalleryAppearances Appearance { get; } = new GalleryAppearances();
        public event EventHandler<GalleryItemClickEventArgs> ItemClick;
        internal void RaiseItemClick(GalleryItem item) { ItemClick?.Invoke(this, new GalleryItemClickEventArgs { Item = item }); }
    }
    public class GalleryAppearances { public BarItemAppearance ItemCaptionAppearance { get; } = new BarItemAppearance(); }
    public class GalleryItemClickEventArgs : EventArgs { public GalleryItem Item { get; set; } }
}
