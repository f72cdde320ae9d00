// Stand-in for the DevExpress WinForms controls (DevExpress.XtraSplashScreen, XtraWaitForm, XtraLayout, XtraWizard):
// splash and wait forms as small windows, the rest over the nearest WinForms controls.
// Written from the program's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraWaitForm;

namespace DevExpress.XtraSplashScreen
{
    public enum SplashFormStartPosition { Default, Manual, CenterScreen }
    public enum ParentFormState { Locked, Unlocked }
    public enum WaitAnimationType { Default, Ring, Bar, Line }
    public enum SplashScreenType { Default }

    public interface IOverlayWindowPainter { void Draw(OverlayWindowCustomDrawContext context); }
    public class OverlayWindowCustomDrawContext
    {
        public OverlayWindowCustomDrawContext(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds) { Cache = cache; DrawArgs = new OverlayDrawArgs { Bounds = bounds, Cache = cache }; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public OverlayDrawArgs DrawArgs { get; }
        public bool Handled { get; set; }
        /// <summary>
        /// These three methods draw nothing in this stub. In DevExpress they paint the overlay's
        /// default background and wait image.
        /// </summary>
        public void DrawDefault() { }
        public void DrawBackground() { }
        public void DrawImage() { }
    }
    public class OverlayDrawArgs { public Rectangle Bounds { get; set; } public Rectangle ImageBounds { get; set; } public DevExpress.Utils.Drawing.GraphicsCache Cache { get; set; } }
    public class OverlayWindowPainterBase : IOverlayWindowPainter { public virtual void Draw(OverlayWindowCustomDrawContext context) { } }
    public class OverlayTextPainter : OverlayWindowPainterBase
    {
        public string Text { get; set; }
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public Color Color { get; set; } = Color.Black;
        public override void Draw(OverlayWindowCustomDrawContext context) { if (!string.IsNullOrEmpty(Text)) TextRenderer.DrawText(context.Cache.Graphics, Text, Font, context.DrawArgs.Bounds, Color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter); }
    }
    public class OverlayImagePainter : OverlayWindowPainterBase
    {
        public OverlayImagePainter(Image image, Image hoverImage = null, Action clickAction = null) { Image = image; HoverImage = hoverImage; ClickAction = clickAction; }
        public Image Image { get; set; }
        public Image HoverImage { get; set; }
        public Action ClickAction { get; set; }
        public ImageLayoutMode ImageLayoutMode { get; set; }
        public Point ImageOffset { get; set; }
        /// <summary>
        /// Only the image is drawn, at the top-left corner of the bounds. ImageLayoutMode,
        /// ImageOffset, HoverImage and ClickAction are ignored.
        /// </summary>
        public override void Draw(OverlayWindowCustomDrawContext context) { if (Image != null) context.Cache.Graphics.DrawImage(Image, context.DrawArgs.Bounds.Location); }
    }
    public enum ImageLayoutMode { Default, TopCenter, MiddleCenter, BottomCenter, TopLeft, MiddleLeft, BottomLeft, TopRight, MiddleRight, BottomRight }
    public class OverlayWindowCompositePainter : OverlayWindowPainterBase
    {
        public OverlayWindowCompositePainter(params IOverlayWindowPainter[] painters) { Painters = painters; }
        public IOverlayWindowPainter[] Painters { get; }
        public override void Draw(OverlayWindowCustomDrawContext context) { foreach (var p in Painters) p.Draw(context); }
    }
    public class OverlayWindowOptions
    {
        public OverlayWindowOptions() { }
        /// <summary>
        /// The startupDelay and image arguments are ignored here.
        /// </summary>
        public OverlayWindowOptions(bool? startupDelay = null, Color? backColor = null, double? opacity = null, Image image = null, IOverlayWindowPainter customPainter = null) { BackColor = backColor ?? Color.White; Opacity = opacity ?? 0.5; CustomPainter = customPainter; }
        public Color BackColor { get; set; } = Color.White;
        public double Opacity { get; set; } = 0.5;
        public IOverlayWindowPainter CustomPainter { get; set; }
    }

    /// <summary>A half-transparent window over a control while it is busy; closed by Close or CloseOverlayForm.</summary>
    public interface IOverlaySplashScreenHandle : IDisposable { void Close(); void QueueFocus(IntPtr handle); void QueueCloseUpAction(Action action); }
    public class OverlayHandle : IOverlaySplashScreenHandle
    {
        internal Form Window;
        public void Close() { var w = Window; Window = null; if (w != null) { if (w.InvokeRequired) w.BeginInvoke(new Action(w.Close)); else w.Close(); } }
        public void Dispose() { Close(); }
        /// <summary>
        /// QueueFocus does nothing in this stub. QueueCloseUpAction runs the action at once rather
        /// than after the overlay has closed.
        /// </summary>
        public void QueueFocus(IntPtr handle) { }
        public void QueueCloseUpAction(Action action) { action?.Invoke(); }
    }

    /// <summary>The default wait form: a progress panel that shows the caption and the description.</summary>
    public class DemoWaitForm : WaitForm
    {
        readonly ProgressPanel panel = new ProgressPanel { Dock = DockStyle.Fill, Caption = "Please wait", Description = "Loading..." };
        public DemoWaitForm() { Controls.Add(panel); }
        public override void SetCaption(string text) { panel.Caption = text; }
        public override void SetDescription(string text) { panel.Description = text; }
    }
    public class SplashScreen : DemoWaitForm { }

    /// <summary>Shows one splash or wait form at a time on the UI thread.</summary>
    public class SplashScreenManager : Component
    {
        static SplashScreenManager defaultManager;
        static Form current;
        readonly Form parent; readonly Type formType;
        public SplashScreenManager() { }
        public SplashScreenManager(IContainer container) { container?.Add(this); }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut) { parent = parentForm; formType = splashFormType; }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool allowGlowEffect) : this(parentForm, splashFormType, useFadeIn, useFadeOut) { }
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, int closingDelay) : this(parentForm, splashFormType, useFadeIn, useFadeOut) { }
        public static SplashScreenManager Default { get { return defaultManager; } }
        public bool IsSplashFormVisible { get { return current != null && !current.IsDisposed && current.Visible; } }
        public int ClosingDelay { get; set; }
        public SplashFormStartPosition SplashFormStartPosition { get; set; }
        public Point SplashFormLocation { get; set; }
        public string ActiveSplashFormTypeInfo { get; set; }

        /// <summary>
        /// The form is shown on the calling thread. DevExpress shows splash and wait forms on a
        /// separate thread. Any form already open is closed first.
        /// </summary>
        static void ShowForm(Form form, Form owner)
        {
            CloseCurrent();
            current = form;
            if (owner != null && !owner.IsDisposed && owner.Visible) form.Show(owner); else form.Show();
            form.Refresh();
        }
        static void CloseCurrent() { var f = current; current = null; if (f != null && !f.IsDisposed) { if (f.InvokeRequired) f.BeginInvoke(new Action(f.Close)); else f.Close(); } }
        static Form Create(Type type) { return (type != null && typeof(Form).IsAssignableFrom(type) ? Activator.CreateInstance(type) as Form : null) ?? new DemoWaitForm(); }

        public static void ShowForm(Type type) { ShowForm(null, type, false, false, false); }
        public static void ShowForm(Form parent, Type type) { ShowForm(parent, type, false, false, false); }
        public static void ShowForm(Form parent, Type type, bool useFadeIn, bool useFadeOut) { ShowForm(parent, type, useFadeIn, useFadeOut, false); }
        /// <summary>
        /// The useFadeIn, useFadeOut and throwException arguments are ignored, so the form appears
        /// without fading and a second call replaces the first form.
        /// </summary>
        public static void ShowForm(Form parent, Type type, bool useFadeIn, bool useFadeOut, bool throwException) { defaultManager = new SplashScreenManager(parent, type, useFadeIn, useFadeOut); ShowForm(Create(type), parent); }
        /// <summary>
        /// The start position, location and ParentFormState are ignored, so Locked does not disable
        /// the parent form as it does in DevExpress.
        /// </summary>
        public static void ShowForm(Form parent, Type type, bool useFadeIn, bool useFadeOut, SplashFormStartPosition position, Point location, ParentFormState state) { ShowForm(parent, type, useFadeIn, useFadeOut, false); }
        public static void ShowForm(Form parent, Type type, bool useFadeIn, bool useFadeOut, ParentFormState state) { ShowForm(parent, type, useFadeIn, useFadeOut, false); }
        public static void ShowDefaultWaitForm() { ShowDefaultWaitForm(null, null); }
        public static void ShowDefaultWaitForm(string description) { ShowDefaultWaitForm(null, description); }
        public static void ShowDefaultWaitForm(string caption, string description) { ShowDefaultWaitForm(null, false, false, false, caption, description); }
        public static void ShowDefaultWaitForm(Form parent, bool useFadeIn, bool useFadeOut, bool throwException, string caption, string description)
        {
            var f = new DemoWaitForm();
            if (caption != null) f.SetCaption(caption);
            if (description != null) f.SetDescription(description);
            defaultManager = new SplashScreenManager(parent, typeof(WaitForm), false, false);
            ShowForm(f, parent);
        }
        public static void ShowDefaultWaitForm(Form parent, bool useFadeIn, bool useFadeOut, string caption, string description) { ShowDefaultWaitForm(parent, useFadeIn, useFadeOut, false, caption, description); }
        public static void CloseForm() { CloseCurrent(); }
        public static void CloseForm(bool throwException) { CloseCurrent(); }
        /// <summary>
        /// The delay and parent are ignored, and the form closes at once.
        /// </summary>
        public static void CloseForm(bool throwException, int delay, Form parent) { CloseCurrent(); }
        public static void CloseForm(bool throwException, bool waitForSplashFormClose) { CloseCurrent(); }
        public static void CloseDefaultWaitForm() { CloseCurrent(); }
        public static void CloseDefaultSplashScreen() { CloseCurrent(); }
        /// <summary>
        /// ShowImage and HideImage do nothing here. In DevExpress they show and hide an image as a
        /// splash screen.
        /// </summary>
        public static void ShowImage(Image image) { }
        public static void HideImage() { }

        public void ShowWaitForm() { defaultManager = this; ShowForm(Create(formType), parent); }
        public void CloseWaitForm() { CloseCurrent(); }
        public void SetWaitFormCaption(string caption) { Invoke(f => (f as WaitForm)?.SetCaption(caption)); }
        public void SetWaitFormDescription(string description) { Invoke(f => (f as WaitForm)?.SetDescription(description)); }
        public void SendCommand(Enum cmd, object arg) { Invoke(f => (f as WaitForm)?.ProcessCommand(cmd, arg)); }
        static void Invoke(Action<Form> action)
        {
            var f = current; if (f == null || f.IsDisposed) return;
            if (f.InvokeRequired) f.BeginInvoke(new Action(() => action(f))); else action(f);
        }

        /// <summary>Covers a control with a half-transparent window drawn by the painter.</summary>
        public static IOverlaySplashScreenHandle ShowOverlayForm(Control owner) { return ShowOverlayForm(owner, new OverlayWindowOptions()); }
        public static IOverlaySplashScreenHandle ShowOverlayForm(Control owner, OverlayWindowOptions options)
        {
            var handle = new OverlayHandle();
            if (owner == null || !owner.IsHandleCreated) return handle;
            // This window is plain and half-transparent, with no wait indicator unless a custom
            // painter draws one. Its bounds are set once and do not follow the owner when it moves
            // or resizes. An owner without a handle gets a handle with no window.
            var window = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, BackColor = options?.BackColor ?? Color.White, Opacity = options?.Opacity ?? 0.5 };
            window.Bounds = owner.RectangleToScreen(owner.ClientRectangle);
            if (options?.CustomPainter != null) window.Paint += (s, e) => options.CustomPainter.Draw(new OverlayWindowCustomDrawContext(new DevExpress.Utils.Drawing.GraphicsCache(e.Graphics), window.ClientRectangle));
            handle.Window = window;
            window.Show(owner.FindForm());
            return handle;
        }
        public static IOverlaySplashScreenHandle ShowOverlayForm(Control owner, bool? fadeIn = null, bool? fadeOut = null, Color? backColor = null, Color? foreColor = null, int? opacity = null, Image image = null, IOverlayWindowPainter customPainter = null, string skinName = null, bool? useDirectX = null, int? startupDelay = null)
        {
            // Only backColor, opacity and customPainter are used; all other arguments are ignored.
            // Opacity is read on a 0–255 scale, so for example 128 becomes about 0.5.
            return ShowOverlayForm(owner, new OverlayWindowOptions { BackColor = backColor ?? Color.White, Opacity = opacity.HasValue ? opacity.Value / 255.0 : 0.5, CustomPainter = customPainter });
        }
        public static void CloseOverlayForm(IOverlaySplashScreenHandle handle) { handle?.Close(); }
    }
}

namespace DevExpress.Utils.Animation { public enum WaitAnimationType { Default, Ring, Bar, Line } }
namespace DevExpress.XtraWaitForm
{
    public enum ShowFormOnTopMode { Default, AboveParent, AboveAll, ObsoleteAboveAll }

    /// <summary>A plain top-most window; the forms derived from it show the caption, description and progress.</summary>
    public class WaitForm : Form
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle; ControlBox = false; ShowInTaskbar = false; TopMost = true; StartPosition = FormStartPosition.CenterScreen; Size = new Size(260, 90);
        }
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
        public ShowFormOnTopMode ShowOnTopMode { get; set; }
    }
    public class ManualWaitForm : WaitForm { }

    /// <summary>Draws the caption in bold and the description under it.</summary>
    public class ProgressPanel : Control
    {
        string caption, description;
        public ProgressPanel() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }
        public string Caption { get { return caption; } set { caption = value; Invalidate(); } }
        public string Description { get { return description; } set { description = value; Invalidate(); } }
        public bool ShowCaption { get; set; } = true;
        public bool ShowDescription { get; set; } = true;
        public int AnimationToTextDistance { get; set; }
        public DevExpress.Utils.Animation.WaitAnimationType WaitAnimationType { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        /// <summary>
        /// The panel draws only the caption and description text, with no wait animation.
        /// WaitAnimationType, AnimationToTextDistance and the general Appearance are ignored.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var captionFont = AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : new Font(Font, FontStyle.Bold);
            var descriptionFont = AppearanceDescription.Options.UseFont ? AppearanceDescription.Font : Font;
            var half = ClientSize.Height / 2;
            if (ShowCaption) TextRenderer.DrawText(e.Graphics, caption ?? string.Empty, captionFont, new Rectangle(0, 0, ClientSize.Width, half), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis);
            if (ShowDescription) TextRenderer.DrawText(e.Graphics, description ?? string.Empty, descriptionFont, new Rectangle(0, half, ClientSize.Width, ClientSize.Height - half), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
        }
    }
}

namespace DevExpress.XtraLayout
{
    public enum ItemDragDropMode { Default, Disable, Allow }
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public string Name { get; set; }
        string text;
        /// <summary>The caption; the item's name until a text is given.</summary>
        public string Text { get { return text ?? Name; } set { text = value; } }
        public bool TextVisible { get; set; } = true;
        public DevExpress.XtraLayout.Utils.LayoutVisibility Visibility { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size TextSize { get; set; }
        public LayoutControlGroup Parent { get; internal set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public DevExpress.XtraLayout.Utils.Padding Padding { get; set; }
        public DevExpress.XtraLayout.Utils.Padding Spacing { get; set; }
        public bool AllowHotTrack { get; set; }
        public object Tag { get; set; }
        public int Width { get { return Size.Width; } set { Size = new Size(value, Size.Height); } }
        public int Height { get { return Size.Height; } set { Size = new Size(Size.Width, value); } }
        public double BestFitWeight { get; set; } = 100;
        public bool ShowInCustomizationForm { get; set; } = true;
    }
    public class LayoutItemCollection : List<BaseLayoutItem>
    {
        /// <summary>The rectangle that holds all items (their controls where they have no size of their own).</summary>
        public Rectangle ItemsBounds
        {
            get
            {
                Rectangle r = Rectangle.Empty;
                foreach (var i in this)
                {
                    var b = i.Size.IsEmpty && i is LayoutControlItem li && li.Control != null ? li.Control.Bounds : new Rectangle(i.Location, i.Size);
                    if (b.IsEmpty || i.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never) continue;
                    r = r.IsEmpty ? b : Rectangle.Union(r, b);
                }
                return r;
            }
        }
    }
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public class LayoutControlItem : BaseLayoutItem { public Control Control { get; set; } public bool AllowHtmlStringInCaption { get; set; } public TextAlignModeItem TextAlignMode { get; set; } }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, AlignInGroups, AlignInLayoutControl }
    public class EmptySpaceItem : BaseLayoutItem { }
    public class SplitterItem : BaseLayoutItem { }
    public class SimpleLabelItem : BaseLayoutItem { }
    public class SimpleSeparator : BaseLayoutItem { }
    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutItemCollection Items { get; } = new LayoutItemCollection();
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public bool Expanded { get; set; } = true;
        public bool AllowCustomizeChildren { get; set; } = true;
        public OptionsCustomizationGroup OptionsCustomization { get; } = new OptionsCustomizationGroup();
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) { i.Parent = this; Items.Add(i); } }
        public LayoutControlItem AddItem(string text, Control control) { var i = new LayoutControlItem { Text = text, Control = control }; AddRange(new BaseLayoutItem[] { i }); return i; }
        public LayoutControlItem AddItem(BaseLayoutItem item) { AddRange(new[] { item }); return item as LayoutControlItem; }
        public LayoutControlGroup AddGroup(string text) { var g = new LayoutControlGroup { Text = text }; AddRange(new BaseLayoutItem[] { g }); return g; }
        public LayoutControlItem AddItem() { var i = new LayoutControlItem(); AddRange(new BaseLayoutItem[] { i }); return i; }
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
    public class TabbedControlGroup : LayoutControlGroup { public List<LayoutControlGroup> TabPages { get; } = new List<LayoutControlGroup>(); public LayoutControlGroup SelectedTabPage { get; set; } }
    public class OptionsCustomizationForm { public bool ShowLoadButton { get; set; } = true; public bool ShowSaveButton { get; set; } = true; public bool ShowPropertyGrid { get; set; } }
    public class OptionsItemText { public int TextToControlDistance { get; set; } }
    public class OptionsView { public bool UseDefaultDragAndDropRendering { get; set; } public ItemDragDropMode ItemDragDropMode { get; set; } public bool ShareLookAndFeelWithChildren { get; set; } = true; public bool DrawItemBorders { get; set; } public bool FitControlsToDisplayAreaWidth { get; set; } }
    public class OptionsCustomizationGroup { public ItemDragDropMode AllowDrag { get; set; } public ItemDragDropMode AllowDrop { get; set; } }

    /// <summary>Holds controls laid out by its items; the controls keep the places the designer gives them.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        public LayoutControlGroup Root { get; set; } = new LayoutControlGroup();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public OptionsView OptionsView { get; } = new OptionsView();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public bool AllowCustomization { get; set; }
        public bool AllowCustomizationMenu { get; set; }
        public object MenuManager { get; set; }
        public List<BaseLayoutItem> HiddenItems { get; } = new List<BaseLayoutItem>();
        public LayoutItemCollection Items { get { Arrange(); var l = new LayoutItemCollection(); Collect(Root, l); return l; } }
        static void Collect(LayoutControlGroup g, List<BaseLayoutItem> l) { l.Add(g); foreach (var i in g.Items) { if (i is LayoutControlGroup sub) Collect(sub, l); else l.Add(i); } }
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public LayoutControlItem GetItemByControl(Control control) { return Find(Root, control); }
        static LayoutControlItem Find(LayoutControlGroup g, Control c) { foreach (var i in g.Items) { if (i is LayoutControlItem li && li.Control == c) return li; if (i is LayoutControlGroup sub) { var r = Find(sub, c); if (r != null) return r; } } return null; }
        public LayoutControlGroup AddGroup(string text) { return Root.AddGroup(text); }
        public LayoutControlItem AddItem(string text, Control control) { Controls.Add(control); return Root.AddItem(text, control); }
        public void BestFit() { Arrange(); }

        // the items given a control in code, which this places: one under another, each caption left of its control
        readonly HashSet<LayoutControlItem> placed = new HashSet<LayoutControlItem>();
        /// <summary>
        /// DevExpress arranges every item, group and tab itself. This stub lays out only top-level
        /// control items added in code, stacked one under another, and leaves controls already
        /// parented here where the designer put them. Groups, splitters, padding and spacing are
        /// not applied.
        /// </summary>
        void Arrange()
        {
            int y = 0, width = 0;
            foreach (var item in Root.Items.OfType<LayoutControlItem>())
            {
                if (item.Control == null || (item.Control.Parent == this && !placed.Contains(item))) continue;
                if (placed.Add(item)) Controls.Add(item.Control);
                item.Control.Visible = item.Visibility != DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                if (item.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never) continue;
                int caption = item.TextVisible ? item.TextSize.Width + 5 : 0, height = Math.Max(item.Control.Height, item.TextSize.Height);
                item.Location = new Point(0, y);
                item.Size = new Size(caption + item.Control.Width, height);
                item.Control.Location = new Point(caption, y);
                y += height + 4;
                width = Math.Max(width, item.Size.Width);
            }
            if (placed.Count == 0) return;
            Root.Size = Root.MinSize = new Size(width, y);
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var item in placed.Where(i => i.TextVisible && i.Visibility != DevExpress.XtraLayout.Utils.LayoutVisibility.Never))
                TextRenderer.DrawText(e.Graphics, item.Text, item.AppearanceItemCaption.Options.UseFont ? item.AppearanceItemCaption.Font : Font, new Rectangle(item.Location, new Size(item.TextSize.Width, item.Size.Height)), ForeColor,
                    (item.AppearanceItemCaption.TextOptions.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left) | TextFormatFlags.VerticalCenter);
        }
    }
}

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public struct Padding { public Padding(int all) { Left = Right = Top = Bottom = all; } public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; } public int Left { get; set; } public int Right { get; set; } public int Top { get; set; } public int Bottom { get; set; } }
}

namespace DevExpress.XtraWizard
{
    public enum WizardStyle { Wizard97, WizardAero }
    public enum Direction { Forward, Backward }
    public class WizardPageChangingEventArgs : EventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; }
        public bool Cancel { get; set; }
    }
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
    public class WizardPageChangedEventArgs : EventArgs { public WizardPageChangedEventArgs(BaseWizardPage prev, BaseWizardPage page, Direction d) { PrevPage = prev; Page = page; Direction = d; } public BaseWizardPage PrevPage { get; } public BaseWizardPage Page { get; } public Direction Direction { get; } }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
    public class WizardCommandButtonClickEventArgs : EventArgs { public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; } public BaseWizardPage Page { get; } public bool Handled { get; set; } }
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);
    public class WizardButton { public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; public string Text { get; set; } internal Button Button { get; set; } public void Apply() { if (Button == null) return; Button.Visible = Visible; Button.Enabled = Enabled; if (Text != null) Button.Text = Text; } }
    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        public CustomizeCommandButtonsEventArgs(BaseWizardPage page, WizardButton prev, WizardButton next, WizardButton finish, WizardButton cancel, WizardButton help) { Page = page; PrevButton = prev; NextButton = next; FinishButton = finish; CancelButton = cancel; HelpButton = help; }
        public BaseWizardPage Page { get; }
        public WizardButton PrevButton { get; }
        public WizardButton NextButton { get; }
        public WizardButton FinishButton { get; }
        public WizardButton CancelButton { get; }
        public WizardButton HelpButton { get; }
    }
    public delegate void WizardCustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);

    public class BaseWizardPage : Panel
    {
        public BaseWizardPage() { Dock = DockStyle.Fill; Visible = false; }
        public bool AllowNext { get; set; } = true;
        public bool AllowBack { get; set; } = true;
        public bool AllowCancel { get; set; } = true;
        public bool AllowFinish { get; set; } = true;
        [Browsable(true)] public override string Text { get { return base.Text; } set { base.Text = value; } }
        public WizardControl Owner { get { return Parent?.Parent as WizardControl ?? Parent as WizardControl; } }
        public event WizardPageValidatingEventHandler PageValidating;
        public event EventHandler PageInit;
        public event EventHandler PageCommit;
        public event EventHandler PageRollback;
        /// <summary>
        /// PageCommit and PageRollback are never raised in this stub. DevExpress raises them when
        /// the wizard leaves a page forward or backward.
        /// </summary>
        internal bool RaiseValidating(Direction d) { var e = new WizardPageValidatingEventArgs(d); PageValidating?.Invoke(this, e); return e.Valid; }
        internal void RaisePageInit() { PageInit?.Invoke(this, EventArgs.Empty); }
    }
    public class WizardPageValidatingEventArgs : EventArgs { public WizardPageValidatingEventArgs(Direction d) { Direction = d; } public Direction Direction { get; } public bool Valid { get; set; } = true; public string ErrorText { get; set; } }
    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);
    public class WizardPage : BaseWizardPage { public string DescriptionText { get; set; } }
    public class WelcomeWizardPage : BaseWizardPage { public string IntroductionText { get; set; } public string ProceedText { get; set; } }
    public class CompletionWizardPage : BaseWizardPage { public string FinishText { get; set; } public string ProceedText { get; set; } }

    /// <summary>Pages shown one at a time with Back, Next, Finish and Cancel buttons.</summary>
    public class WizardControl : Control, ISupportInitialize
    {
        readonly Panel body = new Panel { Dock = DockStyle.Fill };
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        readonly Button back = new Button { Text = "< Back" }, next = new Button { Text = "Next >" }, finish = new Button { Text = "Finish" }, cancel = new Button { Text = "Cancel" }, help = new Button { Text = "Help", Visible = false };
        BaseWizardPage selected;
        /// <summary>
        /// No header is drawn. Page Text, DescriptionText, IntroductionText, FinishText, Image,
        /// HeaderImage and WizardStyle have no effect on what is shown.
        /// </summary>
        public WizardControl()
        {
            Dock = DockStyle.Fill;
            Controls.Add(body); Controls.Add(buttons);
            buttons.Controls.AddRange(new Control[] { cancel, finish, next, back, help });
            back.Click += (s, e) => Go(-1);
            next.Click += (s, e) => { var a = new WizardCommandButtonClickEventArgs(selected); NextClick?.Invoke(this, a); if (!a.Handled) Go(1); };
            // Finish and Cancel only raise their events, and the CancelEventArgs result is not
            // read.
            finish.Click += (s, e) => { var a = new CancelEventArgs(); FinishClick?.Invoke(this, a); };
            cancel.Click += (s, e) => { var a = new CancelEventArgs(); CancelClick?.Invoke(this, a); };
            help.Click += (s, e) => HelpClick?.Invoke(this, new WizardCommandButtonClickEventArgs(selected));
        }
        public WizardPageCollection Pages { get { return pages ?? (pages = new WizardPageCollection(this)); } }
        WizardPageCollection pages;
        public WizardStyle WizardStyle { get; set; }
        public Image Image { get; set; }
        public Image HeaderImage { get; set; }
        public string PreviousText { get { return back.Text; } set { back.Text = value; } }
        public string NextText { get { return next.Text; } set { next.Text = value; } }
        public string FinishText { get { return finish.Text; } set { finish.Text = value; } }
        public string CancelText { get { return cancel.Text; } set { cancel.Text = value; } }
        public string HelpText { get { return help.Text; } set { help.Text = value; } }
        public bool HelpVisible { get { return help.Visible; } set { help.Visible = value; } }
        /// <summary>
        /// UseCancelButton and UseAcceptButton are stored but not applied, so Esc and Enter are not
        /// tied to the Cancel and Next buttons.
        /// </summary>
        public bool UseCancelButton { get; set; } = true;
        public bool UseAcceptButton { get; set; } = true;
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event WizardCommandButtonClickEventHandler HelpClick;
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;
        internal void PageAdded(BaseWizardPage page) { body.Controls.Add(page); if (selected == null) SelectedPage = page; }
        public BaseWizardPage SelectedPage
        {
            get { return selected; }
            set
            {
                if (value == null || value == selected) return;
                var old = selected;
                int dir = old == null ? 1 : Pages.IndexOf(value) - Pages.IndexOf(old);
                var e = new WizardPageChangingEventArgs(old, value, dir >= 0 ? Direction.Forward : Direction.Backward);
                SelectedPageChanging?.Invoke(this, e);
                if (e.Cancel || e.Page == null) return;
                selected = e.Page;
                foreach (var p in Pages) p.Visible = p == selected;
                selected.RaisePageInit();
                UpdateButtons();
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(old, selected, e.Direction));
            }
        }
        public int SelectedPageIndex { get { return Pages.IndexOf(selected); } set { if (value >= 0 && value < Pages.Count) SelectedPage = Pages[value]; } }
        void Go(int delta)
        {
            if (selected == null) return;
            if (delta < 0) { var a = new WizardCommandButtonClickEventArgs(selected); PrevClick?.Invoke(this, a); if (a.Handled) return; }
            if (!selected.RaiseValidating(delta > 0 ? Direction.Forward : Direction.Backward)) return;
            int i = Pages.IndexOf(selected) + delta;
            if (i >= 0 && i < Pages.Count) SelectedPage = Pages[i];
        }
        public void SelectNextPage() { Go(1); }
        public void SelectPrevPage() { Go(-1); }
        public void UpdateButtons()
        {
            if (selected == null) return;
            int i = Pages.IndexOf(selected);
            bool last = selected is CompletionWizardPage || i == Pages.Count - 1;
            var prev = new WizardButton { Button = back, Enabled = selected.AllowBack && i > 0, Visible = i > 0 && !(selected is WelcomeWizardPage) };
            var nxt = new WizardButton { Button = next, Enabled = selected.AllowNext, Visible = !last };
            var fin = new WizardButton { Button = finish, Enabled = selected.AllowFinish, Visible = last };
            var can = new WizardButton { Button = cancel, Enabled = selected.AllowCancel, Visible = true };
            var hlp = new WizardButton { Button = help, Visible = help.Visible };
            CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(selected, prev, nxt, fin, can, hlp));
            foreach (var b in new[] { prev, nxt, fin, can, hlp }) b.Apply();
        }
        public void BeginInit() { }
        public void EndInit() { UpdateButtons(); }
    }
    public class WizardPageCollection : Collection<BaseWizardPage>
    {
        readonly WizardControl owner;
        public WizardPageCollection(WizardControl owner) { this.owner = owner; }
        public void AddRange(BaseWizardPage[] pages) { foreach (var p in pages) Add(p); }
        protected override void InsertItem(int index, BaseWizardPage item) { base.InsertItem(index, item); owner.PageAdded(item); }
    }
}
