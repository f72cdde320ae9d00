// Stand-in for the DevExpress WinForms controls (DevExpress.Utils and DevExpress.Data): appearances, image collections,
// tool tips, menus and the small shared types. Written from the program's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }
    public enum Locations { Default, Top, Bottom, Left, Right }
    public enum ToolTipAnchor { Default, Object, Cursor }
    public enum ToolTipLocation { Default, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight, LeftTop, RightTop }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseImage { get; set; }
        public bool UseImageIndex { get; set; }
        public bool UseImageList { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
    }

    /// <summary>Colours, font and text layout of an element.</summary>
    public class AppearanceObject
    {
        public static Font DefaultFont { get; set; } = SystemFonts.DefaultFont;
        Font font;
        Color backColor, foreColor;

        public AppearanceObject() { }
        public AppearanceObject(AppearanceObject source) { Assign(source); }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Font Font { get { return font ?? DefaultFont; } set { font = value; Options.UseFont = value != null; } }
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = !value.IsEmpty; } }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = !value.IsEmpty; } }
        public Color BorderColor { get; set; }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object ImageList { get; set; }
        public FontStyle FontStyleDelta { get { return fontStyleDelta; } set { fontStyleDelta = value; if (value != FontStyle.Regular) Font = new Font(Font, Font.Style | value); } }
        FontStyle fontStyleDelta;
        /// <summary>
        /// This value is only stored. The font is never resized by it here, while DevExpress adds
        /// this many points to the font size.
        /// </summary>
        public int FontSizeDelta { get; set; }
        public HorzAlignment HAlignment { get { return TextOptions.HAlignment; } set { TextOptions.HAlignment = value; } }

        /// <summary>
        /// Copies only the font, the colours, BackColor2, BorderColor, three Use flags and three
        /// text options. Image, gradient, trimming and the other Use flags keep their values,
        /// unlike DevExpress Assign, which copies every setting.
        /// </summary>
        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            font = source.font; backColor = source.backColor; foreColor = source.foreColor; BackColor2 = source.BackColor2; BorderColor = source.BorderColor;
            Options.UseFont = source.Options.UseFont; Options.UseBackColor = source.Options.UseBackColor; Options.UseForeColor = source.Options.UseForeColor;
            TextOptions.HAlignment = source.TextOptions.HAlignment; TextOptions.VAlignment = source.TextOptions.VAlignment; TextOptions.WordWrap = source.TextOptions.WordWrap;
        }
        /// <summary>
        /// Clears only the font, the back and fore colours and their Use flags. Text options,
        /// border colour and image stay, while DevExpress Reset restores every setting.
        /// </summary>
        public void Reset() { font = null; backColor = foreColor = Color.Empty; Options.UseFont = Options.UseBackColor = Options.UseForeColor = false; }

        public StringFormat GetStringFormat()
        {
            var f = new StringFormat();
            // TextOptions.Trimming is never read here, so these formats never trim text with
            // ellipses as DevExpress does.
            f.Alignment = TextOptions.HAlignment == HorzAlignment.Center ? StringAlignment.Center : TextOptions.HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            f.LineAlignment = TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near : TextOptions.VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (TextOptions.WordWrap == WordWrap.NoWrap) f.FormatFlags |= StringFormatFlags.NoWrap;
            return f;
        }
        /// <summary>
        /// Each call returns a new brush that the caller must dispose, and the cache argument is
        /// ignored. DevExpress returns a brush owned by the GraphicsCache.
        /// </summary>
        public Brush GetForeBrush(object cache = null) { return new SolidBrush(ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor); }
        public Brush GetBackBrush(object cache = null) { return new SolidBrush(BackColor.IsEmpty ? SystemColors.Window : BackColor); }
        public Font GetFont() { return Font; }
        public void DrawString(object cache, string text, Rectangle bounds)
        {
            var g = cache as Graphics ?? (cache as DevExpress.Utils.Drawing.GraphicsCache)?.Graphics;
            if (g == null) return;
            using (var b = GetForeBrush()) using (var f = GetStringFormat()) g.DrawString(text ?? "", Font, b, bounds, f);
        }
        public void DrawString(object cache, string text, Rectangle bounds, StringFormat format)
        {
            var g = cache as Graphics ?? (cache as DevExpress.Utils.Drawing.GraphicsCache)?.Graphics;
            if (g == null) return;
            using (var b = GetForeBrush()) g.DrawString(text ?? "", Font, b, bounds, format);
        }
        public void FillRectangle(object cache, Rectangle bounds)
        {
            var g = cache as Graphics ?? (cache as DevExpress.Utils.Drawing.GraphicsCache)?.Graphics;
            if (g == null) return;
            using (var b = GetBackBrush()) g.FillRectangle(b, bounds);
        }
        public SizeF CalcTextSize(object cache, string text, int width)
        {
            var g = cache as Graphics ?? (cache as DevExpress.Utils.Drawing.GraphicsCache)?.Graphics;
            return g == null ? TextRenderer.MeasureText(text ?? "", Font) : g.MeasureString(text ?? "", Font, width);
        }
        public void DrawString(object cache, string text, Rectangle bounds, Font font, StringFormat format)
        {
            var g = cache as Graphics ?? (cache as DevExpress.Utils.Drawing.GraphicsCache)?.Graphics;
            if (g == null) return;
            using (var b = GetForeBrush()) g.DrawString(text ?? "", font, b, bounds, format);
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(AppearanceObject source) : base(source) { }
    }

    public class AppearanceDefault : AppearanceObject { }

    /// <summary>Images kept by index and by key; a key set past the end grows the list with blank places.</summary>
    public class ImageCollectionImages : IEnumerable<Image>
    {
        readonly List<Image> images = new List<Image>();
        readonly List<string> keys = new List<string>();
        public int Count { get { return images.Count; } }
        public Image this[int index] { get { return index >= 0 && index < images.Count ? images[index] : null; } }
        public Image this[string key] { get { int i = keys.IndexOf(key); return i < 0 ? null : images[i]; } }
        public void Add(Image image) { images.Add(image); keys.Add(null); }
        public void Add(Image image, string key) { images.Add(image); keys.Add(key); }
        public void AddRange(Image[] list) { foreach (var i in list) Add(i); }
        public void SetKeyName(int index, string name)
        {
            while (images.Count <= index) Add(null);
            keys[index] = name;
        }
        public int IndexOf(string key) { return keys.IndexOf(key); }
        internal void Set(int index, Image image) { while (images.Count <= index) Add(null); images[index] = image; }
        public bool ContainsKey(string key) { return keys.Contains(key); }
        public void Clear() { images.Clear(); keys.Clear(); }
        public IEnumerator<Image> GetEnumerator() { return images.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return images.GetEnumerator(); }
    }

    /// <summary>The images of a collection as the resources hold them: one PNG strip of square images side by side.</summary>
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer { internal readonly List<Image> Images = new List<Image>(); }
    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType); }
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (!(value is byte[] bytes)) return base.ConvertFrom(context, culture, value);
            var streamer = new ImageCollectionStreamer();
            using (var strip = new Bitmap(new System.IO.MemoryStream(bytes)))
                for (int x = 0; x + strip.Height <= strip.Width; x += strip.Height) streamer.Images.Add(strip.Clone(new Rectangle(x, 0, strip.Height, strip.Height), strip.PixelFormat));
            return streamer;
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        ImageCollectionStreamer imageStream;
        public ImageCollectionStreamer ImageStream { get { return imageStream; } set { imageStream = value; if (value != null) for (int i = 0; i < value.Images.Count; i++) Images.Set(i, value.Images[i]); } }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }
        public void AddImage(Image image) { Images.Add(image); }
        /// <summary>Puts an image from the named manifest resource of the registered assemblies at an index.</summary>
        public void InsertImage(int index, string key, string resourceName, int x)
        {
            Image image = null;
            foreach (var a in assemblies)
            {
                var asm = Array.Find(AppDomain.CurrentDomain.GetAssemblies(), loaded => loaded.GetName().Name == a);
                var s = asm?.GetManifestResourceStream(resourceName);
                if (s != null) { image = Image.FromStream(s); break; }
            }
            Images.SetKeyName(index, key);
            Images.Set(index, image);
        }
        readonly List<string> assemblies = new List<string>();
        public void RegisterAssemblies(string[] names) { assemblies.AddRange(names); }
        public void AddImage(Image image, string key) { Images.Add(image, key); }
        public void BeginInit() { }
        public void EndInit() { }
        public static Image GetImageListImage(object images, int index)
        {
            if (images is ImageCollection ic) return ic.Images[index];
            if (images is SharedImageCollection sc) return sc.ImageSource.Images[index];
            if (images is ImageList il) return index >= 0 && index < il.Images.Count ? il.Images[index] : null;
            return null;
        }
        /// <summary>Puts the given image at an index under a key.</summary>
        public void InsertImage(Image image, string key, string resourceName, int index)
        {
            Images.SetKeyName(index, key);
            Images.Set(index, image);
        }
    }

    public class SharedImageCollection : Component, ISupportInitialize
    {
        public SharedImageCollection() { }
        public SharedImageCollection(IContainer container) { container?.Add(this); }
        public ImageCollection ImageSource { get; } = new ImageCollection();
        public Control ParentControl { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PointFloat
    {
        public PointFloat() { }
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    public class KeyShortcut
    {
        public KeyShortcut() { }
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public static KeyShortcut Empty { get; } = new KeyShortcut();
        public override string ToString() { return Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key); }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public bool IsHMouseWheel { get; set; }
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<MouseEventArgs, DXMouseEventArgs> map = new System.Runtime.CompilerServices.ConditionalWeakTable<MouseEventArgs, DXMouseEventArgs>();
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            if (e is DXMouseEventArgs dx) return dx;
            return map.GetValue(e, a => new DXMouseEventArgs(a.Button, a.Clicks, a.X, a.Y, a.Delta));
        }
        public static DXMouseEventArgs GetMouseArgs(Control control, EventArgs e)
        {
            if (e is MouseEventArgs m) return GetMouseArgs(m);
            var p = control == null ? Point.Empty : control.PointToClient(Control.MousePosition);
            return new DXMouseEventArgs(Control.MouseButtons, 1, p.X, p.Y, 0);
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItem { }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public bool AllowHtmlText { get; set; }
        public string Text { get { return string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text)); } }
    }

    public class SuperToolTipSetupArgs
    {
        public ToolTipItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) { Object = obj; Text = text; Title = title; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public Point ToolTipPosition { get; set; }
        public bool Interval { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public object SelectedObject { get; set; }
        public Control SelectedControl { get; set; }
    }

    /// <summary>Shows tool tips over a WinForms ToolTip; controls ask for their text through GetActiveObjectInfo.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        public static ToolTipController DefaultController { get; } = new ToolTipController();
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        /// <summary>
        /// Appearance, AppearanceTitle, AllowHtmlText, KeepWhileHovered, Rounded, ShowBeak,
        /// ToolTipType, ToolTipLocation, IconSize, ToolTipIconType and CloseOnClick are stored but
        /// never read. Tips show as plain WinForms tool tips, whereas DevExpress applies these
        /// settings.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public bool AllowHtmlText { get; set; }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int ReshowDelay { get { return tip.ReshowDelay; } set { tip.ReshowDelay = value; } }
        public bool KeepWhileHovered { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public bool Active { get { return tip.Active; } set { tip.Active = value; } }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public int IconSize { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public DefaultBoolean CloseOnClick { get; set; }

        public void SetToolTip(Control control, string text) { tip.SetToolTip(control, text); }
        public string GetToolTip(Control control) { return tip.GetToolTip(control); }
        /// <summary>
        /// A super tip becomes its item texts joined by new lines, so the titles, images and
        /// formatting that DevExpress shows are lost.
        /// </summary>
        public void SetSuperTip(Control control, SuperToolTip superTip) { tip.SetToolTip(control, superTip?.Text); }
        /// <summary>
        /// This method is empty, so the title is dropped, where DevExpress shows it with the tip.
        /// </summary>
        public void SetTitle(Control control, string title) { }
        public void ShowHint(string text) { ShowHint(text, Control.MousePosition); }
        public void ShowHint(string text, Point location)
        {
            var form = Form.ActiveForm;
            if (form != null) tip.Show(text, form, form.PointToClient(location), 3000);
        }
        /// <summary>
        /// The title here, and the location in the next overload, are ignored, unlike in
        /// DevExpress.
        /// </summary>
        public void ShowHint(string text, string title) { ShowHint(text); }
        public void ShowHint(string text, ToolTipLocation location) { ShowHint(text); }
        public void ShowHint(ToolTipControlInfo info) { if (info != null) ShowHint(info.Text); }
        public void ShowHint(ToolTipControllerShowEventArgs args) { if (args != null) ShowHint(args.ToolTip); }
        public void ShowHint(ToolTipControllerShowEventArgs args, Point location) { if (args != null) ShowHint(args.ToolTip, location); }
        public ToolTipControllerShowEventArgs CreateShowArgs() { return new ToolTipControllerShowEventArgs(); }
        public void HideHint() { var form = Form.ActiveForm; if (form != null) tip.Hide(form); }

        /// <summary>Asks the handlers for the tip of the object under the mouse of a control and shows it.</summary>
        public void RaiseGetActiveObjectInfo(Control control, Point point)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, point);
            GetActiveObjectInfo?.Invoke(this, e);
            if (e.Info != null) tip.SetToolTip(control, e.Info.SuperTip?.Text ?? e.Info.Text);
        }
    }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }

    public class ImageOptions
    {
        Image image;
        public Image Image { get { return image; } set { image = value; ImageChanged?.Invoke(); } }
        internal event Action ImageChanged;
        public Image LargeImage { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public DevExpress.XtraEditors.ImageLocation Location { get; set; }
        public string ImageUri { get; set; }
    }

    public static class ResourceImageHelper
    {
        public static Image CreateImageFromResources(string name, System.Reflection.Assembly assembly)
        {
            using (var s = assembly.GetManifestResourceStream(name)) return s == null ? null : Image.FromStream(s);
        }
    }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage
    {
        /// <summary>
        /// Both loaders return an empty image without reading the file or stream, and Width and
        /// Height stay 0, whereas DevExpress parses the SVG.
        /// </summary>
        public static SvgImage FromFile(string path) { return new SvgImage(); }
        public static SvgImage FromStream(System.IO.Stream stream) { return new SvgImage(); }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) { Graphics = e.Graphics; }
        public Graphics Graphics { get; }
        /// <summary>
        /// Each call makes a new brush or pen that this cache does not keep, and Dispose below is
        /// empty, so the caller must dispose them. A DevExpress GraphicsCache keeps and disposes
        /// its own brushes and pens.
        /// </summary>
        public Brush GetSolidBrush(Color color) { return new SolidBrush(color); }
        public Pen GetPen(Color color) { return new Pen(color); }
        public Pen GetPen(Color color, int width) { return new Pen(color, width); }
        public void FillRectangle(Brush brush, Rectangle r) { Graphics.FillRectangle(brush, r); }
        public void FillRectangle(Color color, Rectangle r) { using (var b = new SolidBrush(color)) Graphics.FillRectangle(b, r); }
        public void DrawRectangle(Pen pen, Rectangle r) { Graphics.DrawRectangle(pen, r); }
        public void DrawImage(Image image, Rectangle r) { if (image != null) Graphics.DrawImage(image, r); }
        public void DrawImage(Image image, Point p) { if (image != null) Graphics.DrawImage(image, p); }
        public void DrawString(string s, Font font, Brush brush, Rectangle r, StringFormat format) { Graphics.DrawString(s, font, brush, r, format); }
        public void DrawString(string s, Font font, Brush brush, Rectangle r) { Graphics.DrawString(s, font, brush, r); }
        public void DrawLine(Pen pen, Point a, Point b) { Graphics.DrawLine(pen, a, b); }
        public SizeF CalcTextSize(string s, Font font, StringFormat format, int width) { return Graphics.MeasureString(s, font, width, format); }
        public void Dispose() { }
    }

    public class ObjectInfoArgs
    {
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; set; }
    }

    public class GroupObjectInfoArgs : ObjectInfoArgs
    {
        public Rectangle CaptionBounds { get; set; }
        public string Caption { get; set; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
    }

    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) { Caption = caption; Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public Image ImageOptionsImage { get { return Image; } }
        public DevExpress.Utils.ImageOptions ImageOptions { get; } = new DevExpress.Utils.ImageOptions();
        public bool BeginGroup { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public event EventHandler Click;
        public void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }

        /// <summary>The WinForms item that shows this one.</summary>
        public virtual ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image ?? ImageOptions.Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            item.Click += (s, e) => PerformClick();
            return item;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image) { Checked = check; CheckedChanged += checkedChanged; }
        public bool Checked { get; set; }
        public event EventHandler CheckedChanged;
        public override ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Checked = Checked, Enabled = Enabled, Visible = Visible };
            item.Click += (s, e) => { Checked = !Checked; CheckedChanged?.Invoke(this, EventArgs.Empty); PerformClick(); };
            return item;
        }
    }

    public class DXMenuItemCollection : List<DXMenuItem>
    {
        public new DXMenuItem Add(DXMenuItem item) { base.Add(item); return item; }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        public void Remove(DXMenuItem item) { Items.Remove(item); }
        /// <summary>Removes the items whose Tag is the given command.</summary>
        public void Remove(object command) { Items.RemoveAll(i => Equals(i.Tag, command)); }
        public override ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible };
            foreach (var i in Items) item.DropDownItems.Add(i.CreateToolStripItem());
            return item;
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public DXPopupMenu(string caption) : base(caption) { }
        /// <summary>
        /// This value is only stored. ShowPopup shows a plain ContextMenuStrip whatever it holds,
        /// whereas DevExpress can show the menu as a ribbon mini toolbar or a toolbar.
        /// </summary>
        public MenuViewType MenuViewType { get; set; }

        public void ShowPopup(Control control, Point p)
        {
            var menu = new ContextMenuStrip();
            foreach (var i in Items)
            {
                if (i.BeginGroup && menu.Items.Count > 0) menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(i.CreateToolStripItem());
            }
            menu.Show(control, p);
        }
    }
    public enum MenuViewType { Menu, RibbonMiniToolbar, Toolbar }

    public static class MenuManagerHelper
    {
        /// <summary>
        /// The look-and-feel and menu manager are ignored, so the menu never takes a manager's
        /// style as it does in DevExpress.
        /// </summary>
        public static void ShowMenu(DXPopupMenu menu, object lookAndFeel, object manager, Control control, Point p) { menu.ShowPopup(control, p); }
    }
}

namespace DevExpress.Utils.Behaviors
{
    public abstract class Behavior : IDisposable
    {
        public virtual void Dispose() { }
    }

    /// <summary>Keeps the behaviours attached to controls.</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        readonly Dictionary<object, List<Behavior>> behaviors = new Dictionary<object, List<Behavior>>();
        public BehaviorManager() { }
        public BehaviorManager(IContainer container) { container?.Add(this); }
        public void Attach(object target, Behavior behavior)
        {
            if (!behaviors.TryGetValue(target, out var list)) behaviors[target] = list = new List<Behavior>();
            list.Add(behavior);
            (behavior as DevExpress.Utils.DragDrop.DragDropBehavior)?.AttachTo(target);
        }
        public void Attach<T>(object target, Action<T> setup = null) where T : Behavior, new()
        {
            var b = new T(); setup?.Invoke(b); Attach(target, b);
        }
        /// <summary>
        /// This only forgets the behaviours. They are not disposed, and the mouse and drag handlers
        /// that AttachTo added stay on the control, so dragging keeps working. DevExpress detaches
        /// them.
        /// </summary>
        public void Detach(object target) { behaviors.Remove(target); }
        public T GetBehavior<T>(object target) where T : Behavior
        {
            return behaviors.TryGetValue(target, out var list) ? list.Find(b => b is T) as T : null;
        }
        public void SetBehaviors(object target, Behavior[] list) { foreach (var b in list) Attach(target, b); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils.DragDrop
{
    public enum DragDropActions { None, Move, Copy }
    public enum InsertType { None, Before, After, AsChild }

    public class DragDropEventArgs : EventArgs
    {
        public object Source { get; set; }
        public object Target { get; set; }
        public object Data { get; set; }
        public DragDropActions Action { get; set; }
        public InsertType InsertType { get; set; }
        public Point Location { get; set; }
        public bool Handled { get; set; }
        public Keys KeyState { get; set; }
        public T GetData<T>() { return Data is T t ? t : default(T); }
    }
    public class DragOverEventArgs : DragDropEventArgs
    {
        public Cursor Cursor { get; set; }
        /// <summary>
        /// This method is empty here, so the action, cursor and insert indicator stay as the
        /// handler left them. In DevExpress it runs the default drag-over handling.
        /// </summary>
        public void Default() { }
        public Size InsertIndicatorSize { get; set; }
        public Point InsertIndicatorLocation { get; set; }
        public object InsertIndicator { get; set; }
    }
    /// <summary>Drag-over details on a grid view: the dragged rows and the insert place.</summary>
    public class DragOverGridEventArgs : DragOverEventArgs
    {
        public object[] DataRows { get; set; } = new object[0];
        public object HitInfo { get; set; }
        /// <summary>The drag over args of a grid view, with the dragged rows taken from their row handles.</summary>
        public static DragOverGridEventArgs GetDragOverGridEventArgs(DragOverEventArgs e)
        {
            var a = new DragOverGridEventArgs { Source = e.Source, Target = e.Target, Data = e.Data, Action = e.Action, InsertType = e.InsertType, Location = e.Location, KeyState = e.KeyState, Cursor = e.Cursor, InsertIndicator = e.InsertIndicator, InsertIndicatorLocation = e.InsertIndicatorLocation, InsertIndicatorSize = e.InsertIndicatorSize };
            var view = e.Source as DevExpress.XtraGrid.Views.Base.ColumnView;
            if (e.Data is int[] handles && view != null) a.DataRows = Array.ConvertAll(handles, h => view.GetRow(h));
            else if (e.Data is object[] rows) a.DataRows = rows;
            else if (e.Data != null) a.DataRows = new[] { e.Data };
            if (e.Target is DevExpress.XtraGrid.Views.Grid.GridView target && target.GridControl != null) a.HitInfo = target.CalcHitInfo(target.GridControl.PointToClient(e.Location));
            return a;
        }
    }

    public class BeginDragDropEventArgs : DragDropEventArgs
    {
        public bool Cancel { get; set; }
        public object PreviewImage { get; set; }
    }
    public class EndDragDropEventArgs : DragDropEventArgs { }

    /// <summary>Drag-and-drop events of one control; raised from the control's WinForms drag events.</summary>
    public class DragDropEvents : Component
    {
        public DragDropEvents() { }
        public DragDropEvents(IContainer container) { container?.Add(this); }
        public event EventHandler<BeginDragDropEventArgs> BeginDragDrop;
        public event EventHandler<DragOverEventArgs> DragOver;
        public event EventHandler<DragDropEventArgs> DragDrop;
        /// <summary>
        /// EndDragDrop, DragEnter and DragLeave have no raise method here and are never fired,
        /// unlike in DevExpress.
        /// </summary>
        public event EventHandler<EndDragDropEventArgs> EndDragDrop;
        public event EventHandler<DragDropEventArgs> DragEnter;
        public event EventHandler<DragDropEventArgs> DragLeave;
        internal void RaiseDragOver(DragOverEventArgs e) { DragOver?.Invoke(this, e); }
        internal void RaiseDragDrop(DragDropEventArgs e) { DragDrop?.Invoke(this, e); }
        internal void RaiseBeginDragDrop(BeginDragDropEventArgs e) { BeginDragDrop?.Invoke(this, e); }
    }

    public class DragDropBehavior : DevExpress.Utils.Behaviors.Behavior
    {
        public DragDropEvents Events { get; private set; }
        public bool AllowDrop { get; set; } = true;
        public bool AllowDrag { get; set; } = true;
        /// <summary>
        /// Neither flag is read, so no insert indicator or drag preview is drawn, as DevExpress
        /// does when they are set.
        /// </summary>
        public bool InsertIndicatorVisible { get; set; }
        public bool PreviewVisible { get; set; }
        public event EventHandler<DragOverEventArgs> DragOver;
        public event EventHandler<DragDropEventArgs> DragDrop;
        public event EventHandler<BeginDragDropEventArgs> BeginDragDrop;
        public static DragDropBehavior Create(Type type, bool previewVisible, bool insertIndicatorVisible, bool allowDrop, DragDropEvents events)
        {
            return new DragDropBehavior { PreviewVisible = previewVisible, InsertIndicatorVisible = insertIndicatorVisible, AllowDrop = allowDrop, Events = events };
        }
        public static DragDropBehavior Create(Type type, bool previewVisible, bool insertIndicatorVisible, bool allowDrop, bool allowDrag, DragDropEvents events)
        {
            return new DragDropBehavior { PreviewVisible = previewVisible, InsertIndicatorVisible = insertIndicatorVisible, AllowDrop = allowDrop, AllowDrag = allowDrag, Events = events };
        }

        // the drag under way, until its drop (Mono's DoDragDrop returns before the drop is delivered): its source view and
        // the dragged row handles
        static BeginDragDropEventArgs dragged;
        DragDropActions lastAction = DragDropActions.Move;

        /// <summary>
        /// A grid view's drag events come from the DataGridView that shows it (it covers its grid control). A drag starts
        /// from a row moved with the left button held past the drag size, its data the row's handle; the drop gets the
        /// action the last drag over chose (Copy marks a refused drop).
        /// </summary>
        internal void AttachTo(object target)
        {
            var view = target as DevExpress.XtraGrid.Views.Base.BaseView;
            var control = target as Control ?? view?.GridControl?.Grid;
            if (control == null) return;
            control.AllowDrop = AllowDrop;
            Point down = Point.Empty;
            int[] rows = null;
            control.MouseDown += (s, e) =>
            {
                var hit = view?.CalcHitInfo(e.Location);
                rows = e.Button == MouseButtons.Left && hit != null && hit.InRow ? new[] { hit.RowHandle } : null;
                down = e.Location;
            };
            control.MouseMove += (s, e) =>
            {
                if (!AllowDrag || rows == null || e.Button != MouseButtons.Left || (Math.Abs(e.X - down.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - down.Y) < SystemInformation.DragSize.Height)) return;
                var begin = new BeginDragDropEventArgs { Source = target, Data = rows, Action = DragDropActions.Move, Location = control.PointToScreen(e.Location) };
                rows = null;
                Events?.RaiseBeginDragDrop(begin); BeginDragDrop?.Invoke(this, begin);
                if (begin.Cancel) return;
                dragged = begin;
                control.DoDragDrop(new DataObject(begin.Data), DragDropEffects.Move | DragDropEffects.Copy);
            };
            control.DragOver += (s, e) =>
            {
                var a = new DragOverEventArgs { Source = dragged?.Source, Target = target, Data = dragged?.Data ?? e.Data?.GetData(typeof(object)), Location = new Point(e.X, e.Y), Action = DragDropActions.Move };
                Events?.RaiseDragOver(a); DragOver?.Invoke(this, a);
                lastAction = a.Action;
                e.Effect = a.Action == DragDropActions.None ? DragDropEffects.None : a.Action == DragDropActions.Copy ? DragDropEffects.Copy : DragDropEffects.Move;
            };
            control.DragDrop += (s, e) =>
            {
                var a = new DragDropEventArgs { Source = dragged?.Source, Target = target, Data = dragged?.Data ?? e.Data?.GetData(typeof(object)), Location = new Point(e.X, e.Y), Action = lastAction };
                dragged = null;
                Events?.RaiseDragDrop(a); DragDrop?.Invoke(this, a);
            };
        }
    }
}

namespace DevExpress.Utils.CommonDialogs
{
    public enum FolderBrowserDialogStyle { Default, Compact, Wide }
}

namespace DevExpress.Utils
{
    public delegate TResult Function<TResult>();
}

namespace DevExpress.Utils.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>Runs an action on the control's thread.</summary>
        public static void InvokeAction(this Control control, Action action)
        {
            if (control.InvokeRequired) control.Invoke(action); else action();
        }
        public static bool IsNullOrEmpty(this string s) { return string.IsNullOrEmpty(s); }
    }
    public static class EnumerableExtensions
    {
        /// <summary>Runs an action on every item of a sequence.</summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}

namespace DevExpress.Utils.Helpers
{
    public static class ComponentEventsHelper
    {
        /// <summary>The event handler list of a component (its protected Events).</summary>
        public static EventHandlerList Events(Component component)
        {
            var p = typeof(Component).GetProperty("Events", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return component == null ? new EventHandlerList() : (EventHandlerList)p.GetValue(component);
        }
    }

    /// <summary>Folder look-ups of the breadcrumb folder browsers, over System.IO.</summary>
    public static class FileSystemHelper
    {
        public static bool IsDirExists(string path)
        {
            return !string.IsNullOrEmpty(path) && System.IO.Directory.Exists(path);
        }

        /// <summary>The folders directly under the path (full paths), in name order; none when it cannot be read.</summary>
        public static string[] GetSubFolders(string path)
        {
            try { var dirs = System.IO.Directory.GetDirectories(path); Array.Sort(dirs, StringComparer.OrdinalIgnoreCase); return dirs; }
            catch (Exception e) when (e is UnauthorizedAccessException || e is System.IO.IOException) { return new string[0]; }
        }

        /// <summary>The last part of a folder path; a drive root keeps its whole name.</summary>
        public static string GetDirName(string path)
        {
            if (string.IsNullOrEmpty(path)) return string.Empty;
            string trimmed = path.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
            string name = System.IO.Path.GetFileName(trimmed);
            return string.IsNullOrEmpty(name) ? path : name;
        }

        public static System.IO.DriveInfo[] GetFixedDrives()
        {
            return Array.FindAll(System.IO.DriveInfo.GetDrives(), d => d.DriveType == System.IO.DriveType.Fixed && d.IsReady);
        }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum CacheRowValuesMode { Default, CacheAll, Disabled }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() { }
        public SelectionChangedEventArgs(System.ComponentModel.CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public System.ComponentModel.CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>The list of a data source and the properties of its items (Mono lacks some ListBindingHelper overloads).</summary>
    internal static class DataSourceHelper
    {
        public static IList GetList(object dataSource, string dataMember = null)
        {
            if (dataSource == null) return null;
            if (dataSource is System.Data.DataSet ds && !string.IsNullOrEmpty(dataMember)) return ds.Tables.Contains(dataMember) ? ds.Tables[dataMember].DefaultView : null;
            var list = dataSource is IListSource ls ? ls.GetList() : dataSource as IList;
            if (list == null) return dataSource is IEnumerable e && !(dataSource is string) ? new ArrayList(e.Cast<object>().ToList()) : new ArrayList { dataSource };
            if (!string.IsNullOrEmpty(dataMember))
            {
                var p = GetItemProperties(list).Find(dataMember, true);
                if (p != null && list.Count > 0) return GetList(p.GetValue(list[0]));
            }
            return list;
        }
        public static PropertyDescriptorCollection GetItemProperties(IList list)
        {
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            var type = list?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))?.GetGenericArguments()[0];
            if (type != null && type != typeof(object)) return TypeDescriptor.GetProperties(type);
            if (list != null && list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
        }
    }

    public class CustomSummaryEventArgs : EventArgs
    {
        public object TotalValue { get; set; }
        public object FieldValue { get; set; }
        public int RowHandle { get; set; }
        public bool IsTotalSummary { get; set; }
    }
}
