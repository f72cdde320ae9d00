// Stand-in for the DevExpress WinForms controls (DevExpress.XtraReports, XtraRichEdit, XtraCharts, Office):
// renderers with no engine of their own. Reports keep their bands and controls, the rich-edit control is a
// RichTextBox, the chart draws its series as plain lines. Written from the program's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI { public interface IReport { } }

namespace DevExpress.XtraReports.Localization
{
    public class LocalizationItem
    {
        public LocalizationItem(object component, string culture, string propertyName, object value) { Component = component; Culture = culture; PropertyName = propertyName; Value = value; }
        public object Component { get; }
        public string Culture { get; }
        public string PropertyName { get; }
        public object Value { get; }
    }
    /// <summary>A report's localized property values; those of the default culture (the designer's layout) are set as they are added.</summary>
    public class LocalizationItemCollection : Collection<LocalizationItem>
    {
        public void AddRange(IEnumerable<LocalizationItem> items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, LocalizationItem item)
        {
            base.InsertItem(index, item);
            var p = item.Culture == "Default" ? item.Component?.GetType().GetProperty(item.PropertyName) : null;
            if (p != null && p.CanWrite && (item.Value == null || p.PropertyType.IsInstanceOfType(item.Value))) p.SetValue(item.Component, item.Value);
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XRControlCollection : Collection<XRControl>
    {
        readonly XRControl owner;
        public XRControlCollection(XRControl owner) { this.owner = owner; }
        public void AddRange(XRControl[] controls) { foreach (var c in controls) Add(c); }
        protected override void InsertItem(int index, XRControl item) { item.Parent = owner; base.InsertItem(index, item); }
    }

    /// <summary>An element of a report; keeps its text, place and style.</summary>
    public class XRControl : Component, ISupportInitialize
    {
        public XRControl() { Controls = new XRControlCollection(this); }
        public string Name { get; set; }
        public virtual string Text { get; set; }
        public object Tag { get; set; }
        public PointFloat LocationFloat { get; set; } = new PointFloat();
        public SizeF SizeF { get; set; }
        public float WidthF { get { return SizeF.Width; } set { SizeF = new SizeF(value, SizeF.Height); } }
        public float HeightF { get { return SizeF.Height; } set { SizeF = new SizeF(SizeF.Width, value); } }
        public Point Location { get { return new Point((int)LocationFloat.X, (int)LocationFloat.Y); } set { LocationFloat = new PointFloat(value.X, value.Y); } }
        public Size Size { get { return Size.Round(SizeF); } set { SizeF = value; } }
        public int Width { get { return Size.Width; } set { WidthF = value; } }
        public int Height { get { return Size.Height; } set { HeightF = value; } }
        public RectangleF BoundsF { get { return new RectangleF(LocationFloat.X, LocationFloat.Y, SizeF.Width, SizeF.Height); } }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public DevExpress.XtraPrinting.BorderDashStyle BorderDashStyle { get; set; }
        public DevExpress.XtraPrinting.PaddingInfo Padding { get; set; }
        public DevExpress.XtraPrinting.TextAlignment TextAlignment { get; set; }
        public bool Visible { get; set; } = true;
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; } = true;
        public bool Multiline { get; set; }
        public float Dpi { get; set; } = 100;
        public string StyleName { get; set; }
        public XRControlStyles Styles { get; } = new XRControlStyles();
        public XRControlCollection Controls { get; }
        public XRControl Parent { get; internal set; }
        public XtraReport RootReport { get { var c = this; while (c.Parent != null) c = c.Parent; return c as XtraReport; } }
        public List<object> ExpressionBindings { get; } = new List<object>();
        public List<object> DataBindings { get; } = new List<object>();
        public event System.Drawing.Printing.PrintEventHandler BeforePrint;
        public event EventHandler AfterPrint;
        protected virtual void OnBeforePrint(System.Drawing.Printing.PrintEventArgs e) { BeforePrint?.Invoke(this, e); }
        internal void RaiseBeforePrint(Action print = null) { OnBeforePrint(new System.Drawing.Printing.PrintEventArgs()); foreach (var c in Controls) c.RaiseBeforePrint(); print?.Invoke(); AfterPrint?.Invoke(this, EventArgs.Empty); }
        public PointF LocationF { get { return new PointF(LocationFloat.X, LocationFloat.Y); } set { LocationFloat = new PointFloat(value.X, value.Y); } }
        public int Bottom { get { return (int)(LocationFloat.Y + SizeF.Height); } }
        public StylePriority StylePriority { get; } = new StylePriority();
        public void BeginInit() { }
        public void EndInit() { }
        public XRControl FindControl(string name, bool ignoreCase) { foreach (var c in Controls) { if (string.Equals(c.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)) return c; var r = c.FindControl(name, ignoreCase); if (r != null) return r; } return null; }
    }
    public class StylePriority { public bool UseFont { get; set; } = true; public bool UseBackColor { get; set; } = true; public bool UseForeColor { get; set; } = true; public bool UseBorders { get; set; } = true; public bool UseBorderColor { get; set; } = true; public bool UseBorderWidth { get; set; } = true; public bool UseTextAlignment { get; set; } = true; public bool UsePadding { get; set; } = true; }
    public class XRControlStyles { public XRControlStyle Style { get; set; } public string EvenStyle { get; set; } public string OddStyle { get; set; } }
    public class XRControlStyle : Component { public string Name { get; set; } public Font Font { get; set; } public Color BackColor { get; set; } public Color ForeColor { get; set; } public Color BorderColor { get; set; } public BorderSide Borders { get; set; } public DevExpress.XtraPrinting.PaddingInfo Padding { get; set; } public DevExpress.XtraPrinting.TextAlignment TextAlignment { get; set; } }
    public class XRControlStyleSheet : Collection<XRControlStyle> { public void AddRange(XRControlStyle[] styles) { foreach (var s in styles) Add(s); } }

    public class EditOptions { public bool Enabled { get; set; } public bool ReadOnly { get; set; } }
    public class XRLabel : XRControl { public EditOptions EditOptions { get; } = new EditOptions(); public string[] Lines { get { return (Text ?? "").Split('\n'); } set { Text = string.Join("\n", value ?? new string[0]); } } public bool AutoWidth { get; set; } public string TextFormatString { get; set; } public XRSummary Summary { get; set; } public bool AllowMarkupText { get; set; } public float Angle { get; set; } }
    public class XRSummary { }
    public class XRTableCell : XRLabel { public double Weight { get; set; } = 1; public int RowSpan { get; set; } = 1; }
    public class XRTableRow : XRControl
    {
        public double Weight { get; set; } = 1;
        public XRTableCellCollection Cells { get; }
        public XRTableRow() { Cells = new XRTableCellCollection(this); }
    }
    public class XRTableCellCollection : Collection<XRTableCell>
    {
        readonly XRTableRow row;
        public XRTableCellCollection(XRTableRow row) { this.row = row; }
        public void AddRange(XRTableCell[] cells) { foreach (var c in cells) Add(c); }
        protected override void InsertItem(int index, XRTableCell item) { base.InsertItem(index, item); row.Controls.Add(item); }
    }
    public class XRTable : XRControl
    {
        public XRTableRowCollection Rows { get; }
        public XRTable() { Rows = new XRTableRowCollection(this); }
        public void AdjustSize() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
    public class XRTableRowCollection : Collection<XRTableRow>
    {
        readonly XRTable table;
        public XRTableRowCollection(XRTable table) { this.table = table; }
        public void AddRange(XRTableRow[] rows) { foreach (var r in rows) Add(r); }
        protected override void InsertItem(int index, XRTableRow item) { base.InsertItem(index, item); table.Controls.Add(item); }
    }
    public class XRPictureBox : XRControl { public Image Image { get; set; } public object ImageSource { get; set; } public string ImageUrl { get; set; } public ImageSizeMode Sizing { get; set; } }
    public class XRPageInfo : XRLabel { public PageInfo PageInfo { get; set; } public string Format { get; set; } public int StartPageNumber { get; set; } = 1; }
    public class XRLine : XRControl { public float LineWidth { get; set; } = 1; public LineDirection LineDirection { get; set; } public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; } }
    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }
    public class XRPanel : XRControl { }
    public class XRRichText : XRControl { public string Rtf { get; set; } }
    public class XRSubreport : XRControl { public XtraReport ReportSource { get; set; } }
    public class XRPageBreak : XRControl { }
    public class XRShape : XRControl { }
    public class XRCheckBox : XRControl { public bool Checked { get; set; } }
    public enum WinControlPrintMode { Default, AsImage, AsBricks }
    /// <summary>Holds a Windows Forms control in a report; takes the control's size.</summary>
    public class XRWinControlContainerBase : XRControl
    {
        Control winControl;
        public Control WinControl { get { return winControl; } set { winControl = value; if (value != null) SizeF = value.Size; } }
        public WinControlPrintMode PrintMode { get; set; }
        public bool KeepTogether { get; set; }
    }
    public class WinControlContainer : XRWinControlContainerBase { }

    public class Band : XRControl { public bool KeepTogether { get; set; } public PageBreak PageBreak { get; set; } public SubBandCollection SubBands { get; } = new SubBandCollection(); }
    public enum PageBreak { None, BeforeBand, AfterBand, BeforeBandExceptFirstEntry, AfterBandExceptLastEntry }
    public class SubBand : Band { }
    public class SubBandCollection : Collection<SubBand> { public void AddRange(SubBand[] bands) { foreach (var b in bands) Add(b); } }
    public class DetailBand : Band { public bool KeepTogetherWithDetailReports { get; set; } }
    public class VerticalDetailBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class ReportHeaderBand : Band { }
    public class ReportFooterBand : Band { }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class GroupHeaderBand : Band { }
    public class GroupFooterBand : Band { }
    public class DetailReportBand : Band { public object DataSource { get; set; } public string DataMember { get; set; } }
    public class BandCollection : Collection<Band>
    {
        readonly XtraReport report;
        public BandCollection(XtraReport report) { this.report = report; }
        public void AddRange(Band[] bands) { foreach (var b in bands) Add(b); }
        public Band this[string name] { get { return this.FirstOrDefault(b => b.Name == name); } }
        public T GetBandByType<T>() where T : Band { return this.OfType<T>().FirstOrDefault(); }
        protected override void InsertItem(int index, Band item) { base.InsertItem(index, item); report.Controls.Add(item); }
    }

    /// <summary>A report: its bands and controls, its page settings and its printing system. No pages are drawn.</summary>
    public class XtraReport : XRControl, IReport
    {
        public XtraReport() { Bands = new BandCollection(this); }
        public BandCollection Bands { get; }
        /// <summary>Every control of the report's bands and sub bands, at any depth, that is a T.</summary>
        public IEnumerable<T> AllControls<T>() where T : XRControl
        {
            var stack = new Stack<XRControl>(Bands.Cast<XRControl>().Reverse());
            while (stack.Count > 0)
            {
                var c = stack.Pop();
                if (c is T t && !(c is Band)) yield return t;
                if (c is Band band) foreach (var sub in band.SubBands.Reverse()) stack.Push(sub);
                foreach (var child in c.Controls.Reverse()) stack.Push(child);
            }
        }
        public DevExpress.XtraReports.Localization.LocalizationItemCollection LocalizationItems { get; } = new DevExpress.XtraReports.Localization.LocalizationItemCollection();
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public System.Drawing.Printing.Margins Margins { get; set; } = new System.Drawing.Printing.Margins(100, 100, 100, 100);
        public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.A4;
        public Size PageSize { get; set; }
        public int PageWidth { get; set; } = 827;
        public int PageHeight { get; set; } = 1169;
        public bool Landscape { get; set; }
        public ReportUnit ReportUnit { get; set; }
        public string Version { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string DisplayName { get; set; }
        public bool RequestParameters { get; set; }
        public bool ShowPrintMarginsWarning { get; set; }
        public bool ShowPrintStatusDialog { get; set; }
        public DevExpress.XtraPrinting.Drawing.Watermark Watermark { get; } = new DevExpress.XtraPrinting.Drawing.Watermark();
        public PrintingSystemBase PrintingSystem { get; } = new PrintingSystem();
        public List<Page> Pages { get { return PrintingSystem.Pages; } }
        /// <summary>The pages CreateDocument drew, which the preview, print and PDF export show.</summary>
        internal List<Bitmap> Document { get; private set; }
        public ExportOptions ExportOptions { get { return PrintingSystem.ExportOptions; } }
        public event EventHandler ParametersRequestSubmit;
        /// <summary>Runs the controls' BeforePrint handlers, draws the pages, then runs AfterPrint.</summary>
        public void CreateDocument() { CreateDocument(false); }
        public void CreateDocument(bool buildPagesInBackground)
        {
            PrintingSystem.ClearContent();
            // the pages are drawn before the report's AfterPrint, which may undo what its BeforePrint set up for them
            RaiseBeforePrint(() => Document = PageRenderer.Render(this));
            // Pages always holds a single entry after CreateDocument, however many pages the drawn
            // Document has. DevExpress lists one page per printed page.
            PrintingSystem.Pages.Add(new Page { Index = 0 });
            PrintingSystem.End();
        }
        // a document already made is shown as it is, as the report's handlers ran for it
        public void ShowPreview() { if (Pages.Count == 0) CreateDocument(); PrintHelper.ShowPreview(this); }
        public void ShowPreviewDialog() { ShowPreview(); }
        public void ShowRibbonPreview() { ShowPreview(); }
        public void ShowRibbonPreviewDialog() { ShowPreview(); }
        public void Print() { if (Pages.Count == 0) CreateDocument(); PrintHelper.Print(this); }
        public void PrintDialog() { Print(); }
        public void ExportToPdf(string path) { if (Pages.Count == 0) CreateDocument(); PrintHelper.ExportToPdf(this, path); }
        /// <summary>
        /// In this stub the stream overload only builds the document and writes nothing to the
        /// stream. DevExpress writes the PDF into it.
        /// </summary>
        public void ExportToPdf(Stream stream) { CreateDocument(); }
        public void ExportToPdf(string path, PdfExportOptions options) { ExportToPdf(path); }
        public void ExportToPdf(Stream stream, PdfExportOptions options) { ExportToPdf(stream); }
        /// <summary>
        /// DevExpress writes an Excel workbook here. This stub writes only what
        /// PrintHelper.WritePlaceholder produces, and it rebuilds the document on each call.
        /// </summary>
        public void ExportToXlsx(string path) { CreateDocument(); PrintHelper.WritePlaceholder(path); }
        public void ExportToImage(string path) { CreateDocument(); PrintHelper.WritePlaceholder(path); }
        /// <summary>
        /// SaveLayout, SaveLayoutToXml and LoadLayout have empty bodies in this stub, so no layout
        /// file is written or read. DevExpress saves the report definition to the file or restores
        /// it from the file.
        /// </summary>
        public void SaveLayout(string path) { }
        public void SaveLayoutToXml(string path) { }
        public void LoadLayout(string path) { }
        /// <summary>
        /// In this stub this does nothing, and LocalizationItems of other cultures are never
        /// applied. DevExpress switches the report's properties to the values stored for the given
        /// culture.
        /// </summary>
        public void ApplyLocalization(string culture) { }
    }
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }

    /// <summary>Shows or prints a report through the stand-in printing helpers.</summary>
    public class ReportPrintTool : IDisposable
    {
        public ReportPrintTool(IReport report) { Report = report as XtraReport; }
        public ReportPrintTool(IReport report, bool useAsyncDocumentCreation) : this(report) { }
        public XtraReport Report { get; }
        public PrintingSystemBase PrintingSystem { get { return Report?.PrintingSystem; } }
        public DevExpress.XtraPrinting.Preview.PrintPreviewFormEx PreviewForm { get; } = new DevExpress.XtraPrinting.Preview.PrintPreviewFormEx();
        public DevExpress.XtraPrinting.Preview.PrintPreviewRibbonFormEx PreviewRibbonForm { get; } = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonFormEx();
        public bool AutoShowParametersPanel { get; set; }
        public void ShowPreview() { Report?.ShowPreview(); }
        public void ShowPreview(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { ShowPreview(); }
        public void ShowPreviewDialog() { ShowPreview(); }
        public void ShowPreviewDialog(IWin32Window owner) { ShowPreview(); }
        public void ShowRibbonPreview() { ShowPreview(); }
        public void ShowRibbonPreview(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { ShowPreview(); }
        public void ShowRibbonPreviewDialog() { ShowPreview(); }
        public void ShowRibbonPreviewDialog(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { ShowPreview(); }
        public void Print() { Report?.Print(); }
        /// <summary>
        /// The printer name is ignored here and the report goes to PrintHelper.Print as in the
        /// overload without it. DevExpress prints on the named printer.
        /// </summary>
        public void Print(string printerName) { Report?.Print(); }
        /// <summary>
        /// No dialog is shown in this stub and the result is always true. DevExpress shows the
        /// print dialog and returns the user's choice.
        /// </summary>
        public bool? PrintDialog() { Report?.Print(); return true; }
        /// <summary>
        /// This has an empty body, so a preview opened through this tool is not closed by it,
        /// unlike DevExpress.
        /// </summary>
        public void ClosePreview() { }
        public void Dispose() { PreviewForm.Dispose(); PreviewRibbonForm.Dispose(); }
    }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentLayoutUnit { Document, Twip, Pixel, Point }
    public enum RichEditViewType { Simple, Draft, PrintLayout }
    public enum RichEditScrollbarVisibility { Auto, Visible, Hidden }

    public class ScrollbarOptions { public RichEditScrollbarVisibility Visibility { get; set; } }
    public class RichEditControlOptions
    {
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public ScrollbarOptions VerticalScrollbar { get; } = new ScrollbarOptions();
        public ScrollbarOptions HorizontalScrollbar { get; } = new ScrollbarOptions();
        public RichEditBehaviorOptions Behavior { get; } = new RichEditBehaviorOptions();
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
    }
    public class DocumentCapabilitiesOptions { public DocumentCapability Bookmarks { get; set; } public DocumentCapability Comments { get; set; } public DocumentCapability Hyperlinks { get; set; } }
    public class RulerOptions { public RichEditRulerVisibility Visibility { get; set; } }
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
    public class RichEditBehaviorOptions { public DocumentCapability ShowPopupMenu { get; set; } }
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
    public class SimpleView { public Padding Padding { get; set; } public bool AllowDisplayLineNumbers { get; set; } public bool WordWrap { get; set; } = true; public Color BackColor { get; set; } }
    public class RichEditViews { public SimpleView SimpleView { get; } = new SimpleView(); public SimpleView DraftView { get; } = new SimpleView(); public SimpleView PrintLayoutView { get; } = new SimpleView(); }

    /// <summary>A rich text box; RtfText and Text are those of a RichTextBox.</summary>
    public class RichEditControl : RichTextBox, ISupportInitialize
    {
        public RichEditControl() { Document = new API.Native.Document(this); }
        public API.Native.Document Document { get; }
        public string RtfText { get { return Rtf; } set { try { Rtf = value ?? ""; } catch (ArgumentException) { Text = value ?? ""; } RtfTextChanged?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// Unlike DevExpress, this stub gives no HTML markup. The getter returns the plain text of
        /// the box and the setter puts the given string in as literal text.
        /// </summary>
        public string HtmlText { get { return Text; } set { Text = value; } }
        public RichEditViewType ActiveViewType { get; set; }
        public RichEditViews Views { get; } = new RichEditViews();
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public object MenuManager { get; set; }
        public float DpiX { get { using (var g = CreateGraphics()) return g.DpiX; } }
        public float DpiY { get { using (var g = CreateGraphics()) return g.DpiY; } }
        public bool ShowCaretInReadOnly { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public event EventHandler RtfTextChanged;
        public event EventHandler ContentChanged;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); RtfTextChanged?.Invoke(this, e); ContentChanged?.Invoke(this, e); }
        public void ExportToPdf(string path) { PrintHelper.WritePlaceholder(path); }
        /// <summary>
        /// This has an empty body, so nothing is written to the stream. DevExpress writes the
        /// document as PDF.
        /// </summary>
        public void ExportToPdf(Stream stream) { }
        /// <summary>
        /// RichTextBox.LoadFile with only a path reads RTF and throws ArgumentException for other
        /// content. DevExpress picks the format from the file, so plain text, HTML or OpenXml files
        /// load there but fail here.
        /// </summary>
        public void LoadDocument(string path) { LoadFile(path); }
        /// <summary>
        /// The format argument is ignored. RichTextBox.SaveFile with only a path always writes RTF,
        /// while DevExpress writes the requested format.
        /// </summary>
        public void SaveDocument(string path, DocumentFormat format) { SaveFile(path); }
        public void CreateNewDocument() { Clear(); }
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        /// <summary>The full type name, as the report pages match editors by it.</summary> public override string ToString() { return GetType().FullName; }
    }
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Doc }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public class SectionPage { public float Width { get; set; } public float Height { get; set; } public bool Landscape { get; set; } public System.Drawing.Printing.PaperKind PaperKind { get; set; } }
    public class SectionMargins { public float Left { get; set; } public float Right { get; set; } public float Top { get; set; } public float Bottom { get; set; } }
    public class Section { public SectionPage Page { get; } = new SectionPage(); public SectionMargins Margins { get; } = new SectionMargins(); }
    /// <summary>The text of a rich-edit control.</summary>
    public class Document
    {
        readonly DevExpress.XtraRichEdit.RichEditControl owner;
        public Document(DevExpress.XtraRichEdit.RichEditControl owner) { this.owner = owner; Sections.Add(new Section()); }
        public List<Section> Sections { get; } = new List<Section>();
        public string RtfText { get { return owner.RtfText; } set { owner.RtfText = value; } }
        public string Text { get { return owner.Text; } set { owner.Text = value; } }
        public string HtmlText { get { return owner.Text; } set { owner.Text = value; } }
        public DocumentUnit Unit { get; set; }
        public CharacterProperties DefaultCharacterProperties { get { return new CharacterProperties(owner); } }
        public void AppendText(string text) { owner.AppendText(text); }
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
    public enum DocumentUnit { Document, Inch, Millimeter, Centimeter, Point }
    /// <summary>The font of the whole text of a rich-edit control.</summary>
    public class CharacterProperties
    {
        readonly DevExpress.XtraRichEdit.RichEditControl owner;
        internal CharacterProperties(DevExpress.XtraRichEdit.RichEditControl owner) { this.owner = owner; }
        public string FontName { get { return owner.Font.Name; } set { owner.Font = new Font(value, owner.Font.Size, owner.Font.Style); } }
        public float? FontSize { get { return owner.Font.Size; } set { if (value.HasValue) owner.Font = new Font(owner.Font.FontFamily, value.Value, owner.Font.Style); } }
        public Color? ForeColor { get { return owner.ForeColor; } set { if (value.HasValue) owner.ForeColor = value.Value; } }
        public bool? Bold { get { return owner.Font.Bold; } set { if (value.HasValue) owner.Font = new Font(owner.Font, value.Value ? owner.Font.Style | FontStyle.Bold : owner.Font.Style & ~FontStyle.Bold); } }
    }
}
namespace DevExpress.XtraRichEdit.Export.OpenXml { public static class NamespaceHolder { } }
namespace DevExpress.XtraRichEdit.Layout { public static class NamespaceHolder { } }
namespace DevExpress.XtraRichEdit.Layout.History { public static class NamespaceHolder { } }
namespace DevExpress.Office.History { public static class NamespaceHolder { } }
namespace DevExpress.Office.Utils
{
    public static class Units
    {
        /// <summary>Pixels to documents (1/300 inch).</summary>
        public static float PixelsToDocumentsF(float value, float dpi) { return value * 300f / dpi; }
        public static int PixelsToDocuments(int value, float dpi) { return (int)Math.Round(value * 300f / dpi); }
        public static float DocumentsToPixelsF(float value, float dpi) { return value * dpi / 300f; }
    }
}

namespace DevExpress.XtraCharts
{
    public enum ViewType { Line, Spline, Bar, Point, Area, StepLine, Pie, ScatterLine }
    public enum ChartTitleDockStyle { Top, Bottom, Left, Right }
    public enum ScaleType { Auto, Qualitative, Numerical, DateTime, TimeSpan }
    public class ChartTitle { public string Text { get; set; } public ChartTitleDockStyle Dock { get; set; } public Font Font { get; set; } public bool Visible { get; set; } = true; public StringAlignment Alignment { get; set; } }
    public class AxisTitle { public string Text { get; set; } = ""; public DefaultBoolean Visibility { get; set; } public Font Font { get; set; } public StringAlignment Alignment { get; set; } }
    /// <summary>
    /// This has an empty body in this stub. The chart always scales both axes to the smallest and
    /// largest point values, not to a range set here.
    /// </summary>
    public class WholeRange { public bool AlwaysShowZeroLevel { get; set; } = true; public bool Auto { get; set; } = true; public void SetMinMaxValues(object min, object max) { } }
    public class AxisLabel { public string TextPattern { get; set; } public bool Visible { get; set; } = true; }
    public class AxisBase { public AxisTitle Title { get; } = new AxisTitle(); public WholeRange WholeRange { get; } = new WholeRange(); public WholeRange VisualRange { get; } = new WholeRange(); public AxisLabel Label { get; } = new AxisLabel(); public bool Visible { get; set; } = true; public DefaultBoolean Visibility { get; set; } public string Name { get; set; } public bool Logarithmic { get; set; } public double LogarithmicBase { get; set; } = 10; public NumericScaleOptions NumericScaleOptions { get; } = new NumericScaleOptions(); public GridLines GridLines { get; } = new GridLines(); }
    public class NumericScaleOptions { public bool AutoGrid { get; set; } = true; public double GridSpacing { get; set; } = 1; }
    public class GridLines { public bool Visible { get; set; } public bool MinorVisible { get; set; } }
    public class Axis : AxisBase { }
    public class Axis2D : Axis { }
    public class AxisX : Axis2D { }
    public class AxisY : Axis2D { }
    public class SecondaryAxisX : AxisX { public SecondaryAxisX() { } public SecondaryAxisX(string name) { Name = name; } }
    public class SecondaryAxisY : AxisY { public SecondaryAxisY() { } public SecondaryAxisY(string name) { Name = name; } public AxisAlignment Alignment { get; set; } }
    public enum AxisAlignment { Near, Far, Zero }
    public class Diagram { }
    public class XYDiagram : Diagram
    {
        public AxisX AxisX { get; } = new AxisX();
        public AxisY AxisY { get; } = new AxisY();
        public List<SecondaryAxisY> SecondaryAxesY { get; } = new List<SecondaryAxisY>();
        public List<SecondaryAxisX> SecondaryAxesX { get; } = new List<SecondaryAxisX>();
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisYZooming { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public bool Rotated { get; set; }
    }
    public class SeriesPoint
    {
        public SeriesPoint() { }
        public SeriesPoint(object argument, params object[] values) { Argument = argument; Values = values; }
        public SeriesPoint(double argument, params double[] values) { Argument = argument; Values = values.Cast<object>().ToArray(); }
        public object Argument { get; set; }
        public object[] Values { get; set; }
        public object Tag { get; set; }
        internal double X { get { try { return Convert.ToDouble(Argument); } catch { return double.NaN; } } }
        internal double Y { get { try { return Values == null || Values.Length == 0 ? double.NaN : Convert.ToDouble(Values[0]); } catch { return double.NaN; } } }
    }
    public class SeriesPointCollection : List<SeriesPoint> { public void BeginUpdate() { } public void EndUpdate() { } public void AddPoint(object argument, double value) { Add(new SeriesPoint(argument, value)); } }
    public class SeriesViewBase { public Color Color { get; set; } public object AxisY { get; set; } public object AxisX { get; set; } }
    public class LineSeriesView : SeriesViewBase { public DefaultBoolean MarkerVisibility { get; set; } public LineStyle LineStyle { get; } = new LineStyle(); }
    public class LineStyle { public int Thickness { get; set; } = 1; }
    /// <summary>A named line of points.</summary>
    public class Series
    {
        public Series() { }
        public Series(string name, ViewType viewType) { Name = name; ViewType = viewType; }
        public string Name { get; set; }
        public ViewType ViewType { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public string CrosshairLabelPattern { get; set; }
        public DefaultBoolean LabelsVisibility { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; }
        public SeriesViewBase View { get; set; } = new LineSeriesView();
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public string LegendText { get; set; }
    }
    public class SeriesCollection : List<Series> { }
    public class CrosshairLabelPosition { }
    public class CrosshairFreePosition : CrosshairLabelPosition { public DockCorner DockCorner { get; set; } public object DockTarget { get; set; } public int OffsetX { get; set; } public int OffsetY { get; set; } }
    public enum DockCorner { LeftTop, RightTop, LeftBottom, RightBottom }
    public class CrosshairOptions { public CrosshairLabelPosition CommonLabelPosition { get; set; } public bool ShowGroupHeaders { get; set; } = true; public bool ShowArgumentLine { get; set; } = true; public bool ShowValueLine { get; set; } public bool ShowOnlyInFocusedPane { get; set; } public bool ShowArgumentLabels { get; set; } public bool ShowValueLabels { get; set; } }
    public class ChartOptionsPrint { public DevExpress.XtraCharts.Printing.PrintSizeMode SizeMode { get; set; } }
    public class Legend { public DefaultBoolean Visibility { get; set; } public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } public LegendAlignmentVertical AlignmentVertical { get; set; } }
    public enum LegendAlignmentHorizontal { Left, LeftOutside, Center, Right, RightOutside }
    public enum LegendAlignmentVertical { Top, TopOutside, Center, Bottom, BottomOutside }

    /// <summary>Draws its series as lines over the range of their points.</summary>
    public class ChartControl : Control, ISupportInitialize
    {
        public ChartControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true); BackColor = Color.White; }
        public SeriesCollection Series { get; } = new SeriesCollection();
        public Diagram Diagram { get; set; } = new XYDiagram();
        public List<ChartTitle> Titles { get; } = new List<ChartTitle>();
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();
        public ChartOptionsPrint OptionsPrint { get; } = new ChartOptionsPrint();
        public Legend Legend { get; } = new Legend();
        public DefaultBoolean CrosshairEnabled { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; }
        public object DataSource { get; set; }
        public string PaletteName { get; set; }
        public Series SeriesTemplate { get; } = new Series();
        public void BeginInit() { }
        public void EndInit() { Invalidate(); }
        public void RefreshData() { Invalidate(); }
        public void ShowPrintPreview() { PrintHelper.ShowPreview(this); }
        public void Print() { PrintHelper.Print(this); }
        public void ExportToImage(string path, System.Drawing.Imaging.ImageFormat format)
        {
            using (var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height))) { DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height)); bmp.Save(path, format); }
        }
        public void ExportToPdf(string path) { PrintHelper.WritePlaceholder(path); }
        /// <summary>
        /// The painting reads no diagram, axis, legend, crosshair or series-view setting. Axes are
        /// never logarithmic or titled, and no legend or grid lines appear, unlike DevExpress. Only
        /// visible titles, visible series and their points are used.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int top = 4;
            foreach (var t in Titles.Where(t => t.Visible && !string.IsNullOrEmpty(t.Text)))
            {
                TextRenderer.DrawText(g, t.Text, t.Font ?? Font, new Rectangle(0, top, Width, 20), ForeColor, TextFormatFlags.HorizontalCenter);
                top += 22;
            }
            var area = new Rectangle(40, top + 4, Width - 50, Height - top - 30);
            if (area.Width < 10 || area.Height < 10) return;
            g.DrawRectangle(Pens.Gray, area);
            var pts = Series.Where(s => s.Visible).SelectMany(s => s.Points).Where(p => !double.IsNaN(p.X) && !double.IsNaN(p.Y)).ToList();
            if (pts.Count == 0) return;
            double minX = pts.Min(p => p.X), maxX = pts.Max(p => p.X), minY = pts.Min(p => p.Y), maxY = pts.Max(p => p.Y);
            if (maxX == minX) maxX = minX + 1;
            if (maxY == minY) maxY = minY + 1;
            // Series colors come from this fixed list by the series' order among the visible ones,
            // wrapping after five. A Color set on a series view is not used, while DevExpress
            // draws with it.
            Color[] palette = { Color.RoyalBlue, Color.OrangeRed, Color.SeaGreen, Color.DarkViolet, Color.Goldenrod };
            int n = 0;
            foreach (var s in Series.Where(s => s.Visible))
            {
                var line = s.Points.Where(p => !double.IsNaN(p.X) && !double.IsNaN(p.Y))
                    .Select(p => new PointF(area.Left + (float)((p.X - minX) / (maxX - minX) * area.Width), area.Bottom - (float)((p.Y - minY) / (maxY - minY) * area.Height))).ToArray();
                using (var pen = new Pen(palette[n++ % palette.Length], 1.5f)) if (line.Length > 1) g.DrawLines(pen, line);
            }
            TextRenderer.DrawText(g, minY.ToString("g4"), Font, new Point(2, area.Bottom - 12), ForeColor);
            TextRenderer.DrawText(g, maxY.ToString("g4"), Font, new Point(2, area.Top), ForeColor);
            TextRenderer.DrawText(g, minX.ToString("g4"), Font, new Point(area.Left, area.Bottom + 2), ForeColor);
            TextRenderer.DrawText(g, maxX.ToString("g4"), Font, new Point(area.Right - 40, area.Bottom + 2), ForeColor);
        }
    }
}
namespace DevExpress.XtraCharts.Printing { public enum PrintSizeMode { None, Stretch, Zoom } }
