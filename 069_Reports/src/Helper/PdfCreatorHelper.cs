/*
 * Turns report pages into PDFsharp PDF pages. A DevExpress grid or tree list is exported to PDF.
 * Each exported page is drawn as a form image onto a new page that pdfDoc.AddPage creates, and the
 * certificate page's editor controls are then walked to draw their stored wizard values on top.
 * Those values appear as text, check marks, images or rich text at the controls' pixel positions,
 * scaled by CorrX and CorrY. generateTableTexts does the same for one page of rows from a
 * WizardTable, placing each cell by the geometry of a template row panel. Font size, font style
 * and alignment live in static fields that are overwritten per control, so they are shared by
 * every instance and call. Many branches print the control's Tag in red instead of its value when
 * IsWizardIdPrint is true.
 */
using DevExpress.Portable;
using DevExpress.Pdf;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Layout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using InterLayer.BaseClasses;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Wizard.WizardParameters;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.DevHelper;
using Manager.DevHelper.AdvancedGUI;
using Manager.Util;
using Manager.WindowsComponents;
using Ml2Rep;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Reports;
using Reports.CustomControls;
using Reports.Interfaces;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WData;
using Common;


namespace Reports.Helper
{
    /// <summary>
    /// Holds the report page info and the certificate page given at construction. The certificate
    /// page supplies the controls that are drawn after each exported page, and it also supplies the
    /// wizard data whose StoredData entries are looked up by parameter id.
    /// </summary>
    public class PdfCreatorHelper : IDisposable
    {
        #region Private Variables
        /// <summary>
        /// Face name used for almost all text here. The exceptions are controls whose names start
        /// with "c_", which use Arial Narrow, the Wingdings 2 check-mark font, and the Helvetica
        /// watermark font.
        /// </summary>
        private static string fontName = "Segoe UI";
        /// <summary>
        /// Unicode encoding with default embedding. It is shared by every XFont this class creates,
        /// including the static fonts below, which are built once when the type is first used.
        /// </summary>
        static XPdfFontOptions options = new XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode, PdfSharp.Pdf.PdfFontEmbedding.Default);
        /// <summary>
        /// Taken from the current BaseEdit's font in generatePDFTexts and read by every later
        /// drawing branch. A control that is not a BaseEdit reuses whatever size the previous
        /// control left here, because the field is static.
        /// </summary>
        static double fontSize;
        /// <summary>
        /// Set from the current BaseEdit's FontStyle: only a style whose text is exactly "Italic"
        /// or "Bold" maps to that style. A combined style such as "Bold, Italic", or any other
        /// style, becomes Regular.
        /// </summary>
        static XFontStyleEx fontStyle;
        /// <summary>
        /// An 8-point italic face in fontName.
        /// </summary>
        static XFont gridFont = new XFont(fontName, 8, XFontStyleEx.Italic, options);
        /// <summary>
        /// A 100-point Helvetica face.
        /// </summary>
        static XFont watermarkfont = new XFont("Helvetica", 100, XFontStyleEx.Regular, options);
        /// <summary>
        /// A 10-point bold Wingdings 2 face. Wherever a value of "✓" or a true flag must appear,
        /// the code draws the letter "P" with this font instead of the ✓ character itself.
        /// </summary>
        static XFont fontWingdings = new XFont("Wingdings 2", 10, XFontStyleEx.Bold, options);
        /// <summary>
        /// When true, the drawing branches write each control's Tag in red instead of its stored
        /// value, and _rowPanel containers are descended into.
        /// </summary>
        private bool IsWizardIdPrint;
        /// <summary>
        /// Static alignment written by both generateTableTexts and generatePDFTexts before each
        /// cell or control is drawn. A value left here by one call is visible to the next call and
        /// to other instances.
        /// </summary>
        static XParagraphAlignment textPosition = XParagraphAlignment.Left;
        /// <summary>
        /// Consulted for IReport.IsTextPositionConsider, which enables the per-type offset nudges,
        /// and for the parameter definitions used to format dates.
        /// </summary>
        private ReportPageInfo iReportInfo;
        /// <summary>
        /// Source of the wizard StoredData and the per-page saved parameters. The grid and
        /// tree-list methods cast it to CertificatePage to reach its Controls and StartIndex, so
        /// those two methods need that concrete type.
        /// </summary>
        private ICertificatePage certificatePage;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores both arguments and validates neither. A null certificate page only fails later,
        /// when a drawing method dereferences it.
        /// </summary>
        public PdfCreatorHelper(ReportPageInfo _ireportInfo, ICertificatePage _certificatePage)
        {
            this.iReportInfo = _ireportInfo;
            this.certificatePage = _certificatePage;
        }
        #endregion

        #region Public Method

        #region Pdf Tablo yaratma
        /// <summary>
        /// Draws the rows from startIndex up to the smaller of startIndex + rowsPerPage and the row
        /// count. rowsPerPage comes from the second ';' field of tablePanel.Tag, and each row's
        /// height is the panel height divided by it. The returned index is always startIndex +
        /// rowsPerPage, even when fewer rows remained. Example: Tag "x;10", panel height 300,
        /// startIndex 20 and 25 rows give a row height of 30, draw rows 20 to 24 and return 30. A
        /// null table draws nothing and returns 0.
        /// </summary>
        public int generateTableTexts(PanelControl tablePanel, PanelControl rowPanel, XGraphics gfx, PdfPrintSettings printSettings, WizardTable wizardTable, int startIndex)
        {
            if (wizardTable == null)
                return 0;

            // gridview width'i float olarak tutulunca, dipnot4'te job header da girince pdf export'da>graph.DrawImage cropping yapıyordu. Integer'a cevrilip koyulmalı
            //
            //  what does Control.Bounds Property do
            //  Gets or sets the size and location of the control including its
            //  nonclient elements, in pixels, relative to the parent control.Returns:A Rectangle that represents
            //  the bounds of the control, including nonclient elements.
            double rowHeight = 0;
            // The Tag must hold at least two ';'-separated fields, and the second must convert to
            // an integer. Otherwise Split indexing or Convert.ToInt32 throws before anything is
            // drawn.
            int rowsPerPage = Convert.ToInt32(tablePanel.Tag.ToString().Split(';')[1]);
            // Base italic face at the print-settings size. Combo cells pass it to MFont.ScaleFont
            // together with the available width to get the font actually drawn.
            XFont f = new XFont(fontName, printSettings.Font.Size, XFontStyleEx.Italic, options);

            // The double division keeps fractional heights, so row tops do not drift from
            // truncation. For example, a height of 100 with 3 rows gives 33.33 per row, and the
            // third row starts at 66.67.
            rowHeight = (tablePanel.Size.Height) / (double)(rowsPerPage);
            // The panel's pixel origin is added to every cell offset before the sum is multiplied
            // by CorrX or CorrY to get page coordinates.
            int left = tablePanel.Left;
            int top = tablePanel.Top;
            double toTop = 0;
            int indexCounter = 0;
            // Clamping to the row count lets the last page draw only the rows that remain.
            int endIndex = Math.Min(startIndex + rowsPerPage, wizardTable.Table.Rows.Count);
            // Horizontal inset for the current cell, recomputed from the editor's margin for every
            // cell.
            int texterPos = 0;
            for (int rowIndex = startIndex; rowIndex < endIndex; rowIndex++)
            {
                // indexCounter counts rows drawn on this page, not table rows, so the first drawn
                // row always sits at the panel top. For example, with startIndex 20 the row at
                // index 22 gets toTop = 2 * rowHeight.
                toTop = rowHeight * indexCounter;

                #region satir boyama
                // Rows are shaded only when the table carries a RowSourceType column. Tables
                // without that column get no backgrounds.
                if (wizardTable.Table.Columns.Contains("RowSourceType"))//eger veri db'deki veriyse (hatta engel veriyse)
                {
                    // The "as int?" conversion yields null for any cell that is not a boxed int,
                    // such as DBNull. Such a row is not shaded.
                    int? type = wizardTable.Table.Rows[rowIndex]["RowSourceType"] as int?; //default olarak db'den geliyor boyle eklenen rowlardaki veriler. parametre override de girebilr
                    if (type == (int)WData.RowSourceType.DB)
                    {
                        // The semi-transparent fill (alpha 150) is painted before the row's text,
                        // so the text appears above it.
                        XColor rowBackColor = XColor.FromArgb(150, 240, 248, 255);
                        var brush = new XSolidBrush(rowBackColor);
                        // The shaded band starts at the row panel's left bound plus its left
                        // margin and is as wide as the row panel minus its right margin, scaled
                        // like the text.
                        gfx.DrawRectangle(new XPen(rowBackColor), brush, new XRect((rowPanel.Bounds.Left + left + rowPanel.Margin.Left) * printSettings.CorrX, (toTop + top) * printSettings.CorrY, (rowPanel.Bounds.Width - rowPanel.Margin.Right) * printSettings.CorrX, rowHeight * printSettings.CorrY));
                    }
                }
                #endregion

                // One formatter with 90 percent line spacing serves every cell in this row. The
                // combo branch relies on its PrepareDrawString state.
                XTextFormatterEx2 xtextFormatter = new XTextFormatterEx2(gfx, new XTextFormatterEx2.LayoutOptions() { Spacing = 90f, SpacingMode = XTextFormatterEx2.SpacingMode.Percentage });

                // Every child of rowPanel is treated as a template cell whose Tag names a
                // DataTable column. The foreach casts each child to BaseEdit, so any other control
                // type in rowPanel throws InvalidCastException.
                foreach (BaseEdit editor in rowPanel.Controls)//dondurulen rowPanel tamamen viewdaki milimetrik nesnelerin kopyası
                {
                    // The DataColumnCollection string indexer returns null for an unknown name, so
                    // a template cell with no matching column is skipped by the next check.
                    DataColumn column = wizardTable.Table.Columns[editor.Tag as string];

                    // Columns carrying a "Visible" extended property are never printed, whatever
                    // its value.
                    if (column == null || column.ExtendedProperties.Contains("Visible")) continue;//parametre sınıfındaki hesaplanan columnlarda girer buraya. mo ve mi columnlarinda girmiyor

                    object value = wizardTable.Table.Rows[rowIndex][column.ColumnName];//dipnotlar tablosundaki access formatindaki header metin yazsa da util da '-' atiyor
                    // Null, empty and DBNull cells are skipped here, because DBNull's ToString()
                    // is the empty string. Only non-empty values reach the per-editor drawing.
                    if (!string.IsNullOrEmpty(value?.ToString()))
                    {
                        if (editor != null && value != null)
                        {
                            #region Text Position
                            // The cell's alignment follows the template editor's horizontal
                            // alignment, converted by ConvertToXParagraphAlignment.
                            textPosition = editor.Properties.Appearance.TextOptions.HAlignment.ConvertToXParagraphAlignment();
                            // Left- or right-aligned text is shifted by the editor's left margin.
                            // Centered text gets no shift, so it centers over the full cell width.
                            texterPos = textPosition != XParagraphAlignment.Center ? editor.Margin.Left : 0;
                            #endregion

                            #region component type ComboBoxEdit
                            // The editor branches compare exact runtime types. An editor of a
                            // derived type matches none of them and draws nothing.
                            if (editor.GetType() == typeof(ComboBoxEdit))
                            {
                                if (value != System.DBNull.Value)
                                {
                                    // The value is cast to string here, so a non-string value in a
                                    // combo column throws InvalidCastException instead of being
                                    // drawn.
                                    if (((string)value).Equals("✓"))
                                    {
                                        //wordwrap sonrası wingdings font'u görnmüyor o yüzden string olarak basıyorum
                                        gfx.DrawString("P", fontWingdings, XBrushes.Black,
                                            new XRect(((editor.Bounds.Left + left) + editor.Margin.Left) * printSettings.CorrX,
                                            (toTop + top + editor.Margin.Top) * printSettings.CorrY,
                                            (editor.Bounds.Width - editor.Margin.Right) * printSettings.CorrX,
                                            (editor.Bounds.Height) * printSettings.CorrY),
                                            XStringFormats.Center);
                                    }
                                    else
                                    {
                                        // The font is chosen by MFont.ScaleFont from the cell
                                        // width in page units, the base font, the text, a space
                                        // separator and 5.9f.
                                        XFont setFont = MFont.ScaleFont(editor.Bounds.Width * printSettings.CorrX, gfx, f, value.ToString(), ' ', 5.9f);

                                        // Non-centered text starts texterPos pixels inside the
                                        // cell. The width excludes the right margin, and the
                                        // height is the full editor height.
                                        var layout = new XRect((editor.Bounds.Left + left + texterPos) * printSettings.CorrX,
                                                                (toTop + top + editor.Margin.Top) * printSettings.CorrY,
                                                                (editor.Bounds.Width - editor.Margin.Right) * printSettings.CorrX, (editor.Bounds.Height) * printSettings.CorrY);
                                        xtextFormatter.Alignment = textPosition;

                                        // PrepareDrawString lays the text out in the rectangle and
                                        // reports how many characters fit and the height used. The
                                        // later DrawString call renders this prepared layout.
                                        xtextFormatter.PrepareDrawString(value.ToString(), setFont, layout, out int charsFit, out double height);
                                        // When any text fit, the layout is widened one unit at a
                                        // time, up to six times, and re-prepared after each step.
                                        // The loop stops early once charsFit comes back negative.
                                        // Example: a starting width of 80 can grow to at most 86.
                                        if (charsFit > 0)
                                        {
                                            for (int i = 0; i < 6; i++)
                                            {
                                                layout.Width = layout.Width + 1;
                                                xtextFormatter.PrepareDrawString(value.ToString(), setFont, layout, out charsFit, out height);
                                                if (charsFit < 0)
                                                    break;
                                            }
                                        }
                                        layout = new XRect(layout.X, layout.Y, layout.Width, height);
                                        // Renders the prepared layout with a near-black gray brush
                                        // (gray level 0.01) in top-left format.
                                        xtextFormatter.DrawString(new XSolidBrush(XColor.FromGrayScale(0.01)), XStringFormats.TopLeft);

                                    }

                                }
                                else//null
                                {
                                    XFont setFont = MFont.ScaleFont(editor.Bounds.Width * printSettings.CorrX, gfx, f, value?.ToString(), ' ', 5.9f);
                                    xtextFormatter.LayoutRectangle = new XRect((editor.Bounds.Left + left + texterPos) * printSettings.CorrX,
                                                                                (toTop + top + editor.Margin.Top) * printSettings.CorrY,
                                                                                (editor.Bounds.Width - editor.Margin.Right) * printSettings.CorrX,
                                                                                (editor.Bounds.Height) * printSettings.CorrY);

                                    xtextFormatter.Alignment = textPosition;

                                    xtextFormatter.DrawString(value?.ToString(), setFont, XBrushes.Black,
                                        new XRect((editor.Bounds.Left + left + texterPos) * printSettings.CorrX,
                                        (toTop + top + editor.Margin.Top) * printSettings.CorrY,
                                        (editor.Bounds.Width - editor.Margin.Right) * printSettings.CorrX,
                                        (editor.Bounds.Height) * printSettings.CorrY));
                                }
                            }
                            #endregion

                            #region component type DateEdit
                            else if (editor.GetType() == typeof(DateEdit))
                            {
                                DateTime dValue;

                                // Only values that DateTime.TryParse accepts under the current
                                // culture are printed. An unparseable date leaves the cell blank.
                                if (DateTime.TryParse(value.ToString(), out dValue))
                                {
                                    // editor.Properties.DisplayFormat.FormatString -> genel display formatı, editor.Properties.DisplayFormat.Format ->     culture dependent (dipnot vs örnekleri)
                                    string formatWithStyle = dValue.ToString(editor.Properties.DisplayFormat.FormatString);
                                    XFont setFont = MFont.ScaleFont(editor.Bounds.Width * printSettings.CorrX, gfx, f, value?.ToString(), ' ', 5.9f);

                                    xtextFormatter.LayoutRectangle = new XRect((editor.Bounds.Left + left + texterPos) * printSettings.CorrX,
                                                                                (toTop + top + editor.Margin.Top) * printSettings.CorrY,
                                                                                (editor.Bounds.Width - editor.Margin.Right) * printSettings.CorrX,
                                                                                (editor.Bounds.Height) * printSettings.CorrY);
                                    // The same static textPosition computed above is applied
                                    // before drawing the formatted date.
                                    xtextFormatter.Alignment = textPosition;
                                    xtextFormatter.DrawString(formatWithStyle, setFont, XBrushes.Black,
                                        new XRect((editor.Bounds.Left + left + texterPos) * printSettings.CorrX,
                                        (toTop + top + editor.Margin.Top) * printSettings.CorrY,
                                        (editor.Bounds.Width - editor.Margin.Right) * printSettings.CorrX,
                                        (editor.Bounds.Height) * printSettings.CorrY));
                                }
                            }

                            #endregion
                            else if (editor.GetType().Equals(typeof(CheckEdit)) && value.ToString().Equals(bool.TrueString))
                            {
                                // A CheckEdit cell draws the Wingdings 2 "P" only when the value's
                                // text equals bool.TrueString exactly. The comparison is
                                // case-sensitive, so "true" or "1" draws nothing.
                                gfx.DrawString("P", fontWingdings, XBrushes.Black,
                                        new XRect((editor.Bounds.Left + left + texterPos) * printSettings.CorrX,
                                        (toTop + top + editor.Margin.Top) * printSettings.CorrY,
                                        (editor.Bounds.Width - editor.Margin.Right) * printSettings.CorrX,
                                        (editor.Bounds.Height) * printSettings.CorrY),
                                        XStringFormats.Center);

                            }

                        }
                    }
                }
                // The counter advances once per drawn row, which moves the next row down by one
                // rowHeight.
                indexCounter++;
            }
            // The caller can pass this value back as startIndex for the next page. Once it reaches
            // or passes the row count, no rows remain.
            return startIndex + rowsPerPage;
        }
        #endregion

        #region grid view'i pdf sahifesi faqat bobog
        /// <summary>
        /// Exports the grid through PrintHelper into a PDF stream whose custom paper size equals
        /// containerRect. Each exported page is then wrapped in its own one-page document, a new
        /// output page is created from referencedPage, the grid page is drawn into containerRect,
        /// and the certificate page's controls are drawn over it. A null DataSource, or a DataTable
        /// with no rows, returns before anything is added to pdfDoc.
        /// </summary>
        public void CreatePdfPagesFromGridView(PdfSharp.Pdf.PdfPage referencedPage, PdfdocumentInfo pdfDoc, PdfPrintSettings prSettings, GridControl abg_gridControl1, Rectangle containerRect)
        {
            Stream stm = null;
            using (PrintHelper ph = new PrintHelper())
            {
                // The grid is made visible before the export and is left visible afterwards.
                abg_gridControl1.Visible = true;
                if (abg_gridControl1.DataSource == null) return;
                // Only DataTable sources are tested for emptiness. Any other non-null source is
                // exported even if it holds no rows.
                if (abg_gridControl1.DataSource is DataTable && ((DataTable)abg_gridControl1.DataSource).Rows.Count == 0) return;

                // Sizing the custom paper to the container makes each exported page match the
                // rectangle it is later stretched into.
                stm = ph.ExportToPdf(abg_gridControl1, PaperKind.Custom, containerRect.Size);
            }

            using (PdfDocumentProcessor processor = new PdfDocumentProcessor())
            {
                processor.LoadDocument(stm);

                for (int i = 0; i < processor.Document.Pages.Count; i++)
                {
                    using (PdfDocumentProcessor pdfViewerHelper = new PdfDocumentProcessor())
                    {
                        pdfViewerHelper.CreateEmptyDocument();
                        // Copying the single page into an empty document lets
                        // createPagesFromPdfViewer save and draw just that page as one form.
                        pdfViewerHelper.Document.Pages.Add(processor.Document.Pages[i]);

                        // Each exported grid page produces exactly one new output page. The grid
                        // image is drawn first and the text second, so the text is painted on top.
                        PdfSharp.Pdf.PdfPage page = pdfDoc.AddPage(referencedPage, certificatePage);
                        using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        {
                            createPagesFromPdfViewer(pdfViewerHelper, containerRect, prSettings, gfx);
                            // certificatePage must be a CertificatePage here. Its StartIndex is
                            // passed through, but the top-level generatePDFTexts uses it only when
                            // it recurses into child panels.
                            generatePDFTexts(((CertificatePage)certificatePage).Controls, gfx, prSettings, ((CertificatePage)certificatePage).StartIndex);
                        }
                    }
                }
            }
            // The export stream is closed only after the processor that read it has been disposed.
            stm.Close();
            stm.Dispose();
        }
        #endregion

        #region treelist view'i pdf sahifesi faqat bobog

        /// <summary>
        /// Works like the grid variant, but first binds tvDataSourceTemp, shows the "Name" column
        /// and expands every node so the export contains the whole tree. The export is sized to the
        /// tree list itself, and each page is drawn into the tree list's Bounds, which are relative
        /// to its parent.
        /// </summary>
        public void CreatePdfPagesFromTreeList(PdfSharp.Pdf.PdfPage referencedPage, PdfdocumentInfo pdfDoc, PdfPrintSettings prSettings, TreeList treeList1, ListTreeViewData tvDataSourceTemp)
        {
            Stream stm = null;
            using (PrintHelper ph = new PrintHelper())
            {
                // Control'un görünür almak için
                treeList1.Visible = true;

                treeList1.DataSource = tvDataSourceTemp;
                treeList1.Columns["Name"].Visible = true;
                // Expanding all nodes before the export puts collapsed branches into the PDF as
                // well.
                treeList1.ExpandAll();

                // containerpanel rect yerine treelist.Size'i kullanıyoruz.
                stm = ph.ExportToPdf(treeList1, PaperKind.Custom, treeList1.Size);
            }

            using (PdfDocumentProcessor processor = new PdfDocumentProcessor())
            {
                processor.LoadDocument(stm);

                for (int i = 0; i < processor.Document.Pages.Count; i++)
                {
                    using (PdfDocumentProcessor pdfViewerHelper = new PdfDocumentProcessor())
                    {
                        pdfViewerHelper.CreateEmptyDocument();
                        pdfViewerHelper.Document.Pages.Add(processor.Document.Pages[i]);

                        PdfSharp.Pdf.PdfPage page = pdfDoc.AddPage(referencedPage, certificatePage);
                        using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        {
                            // Using Bounds for the target keeps the drawn image the same size as
                            // the export, whose paper size was treeList1.Size.
                            createPagesFromPdfViewer(pdfViewerHelper, treeList1.Bounds, prSettings, gfx);
                            generatePDFTexts(((CertificatePage)certificatePage).Controls, gfx, prSettings, ((CertificatePage)certificatePage).StartIndex);
                        }
                    }
                }
            }
            stm.Close();
            stm.Dispose();
        }

        #endregion

        #region Pdf Viewer'i pdf sahifesi
        /// <summary>
        /// Saves the processor's document to memory, loads it as a PDFsharp form and draws it
        /// scaled into rect. The rectangle is moved by the print offsets plus one extra pixel in Y.
        /// Example: rect (10, 20, 200, 100) with zero offsets and CorrX = CorrY = 0.75 draws at
        /// (7.5, 15.75) with size 150 x 75. Nothing is drawn when the saved stream is not
        /// recognised as PDF.
        /// </summary>
        public void createPagesFromPdfViewer(PdfDocumentProcessor processor, Rectangle rect, PdfPrintSettings printSettings, XGraphics gfx)
        {
            XImage img = null;
            using (Stream stm = new MemoryStream())
            {
                processor.SaveDocument(stm);
                // The stream is rewound after SaveDocument so the PDF check and the form loader
                // read from the first byte.
                stm.Position = 0;
                stm.Seek(0, SeekOrigin.Begin);
                // PdfReader.TestPdfFile returns 0 for data it does not recognise as PDF, and in
                // that case the image is skipped.
                if (PdfReader.TestPdfFile(stm) > 0)
                {
                    img = XPdfForm.FromStream(stm);
                    if (img != null)
                    {
                        var point = rect.Location;
                        var ratio = Math.Min(printSettings.CorrX, printSettings.CorrY);

                        // The form is stretched to exactly the scaled rect. Any aspect-ratio
                        // difference between the export and rect is not corrected.
                        gfx.DrawImage(img,
                            new PdfSharp.Drawing.XRect((point.X + printSettings.OffsetX) * printSettings.CorrX,
                                                        (point.Y + printSettings.OffsetY + 1) * printSettings.CorrY,
                                                        rect.Width * printSettings.CorrX,
                                                        rect.Height * printSettings.CorrY));
                    }
                }
            }
        }
        #endregion

        #region Pdf saıfesine text ekleme
        /// <summary>
        /// Draws each control of the collection that has a Tag and a usable value. The first Tag
        /// field is matched to a StoredData parameter id, falling back to the value saved for this
        /// page index. Controls are dispatched on item.ToString() compared with full type names, so
        /// a control whose ToString() differs falls to default. Panels recurse with their location
        /// added to the offsets. One exception ends drawing for this collection only, because it is
        /// logged and each recursive call has its own catch.
        /// </summary>
        public void generatePDFTexts(Control.ControlCollection controlCollection, XGraphics gfx, PdfPrintSettings _printSettings, int startIndex)
        {
            string[] tagAttributes;

            // Offset changes below are applied to the object DeepCopy returns. The captured
            // initial offsets let every control start from the same base.
            PdfPrintSettings printSettings = _printSettings.DeepCopy();
            int initValueOffsetX = printSettings.OffsetX, initValueOffsetY = printSettings.OffsetY;

            try
            {
                StoredData storedData;
                foreach (Control item in controlCollection)
                {
                    if (item.Tag == null)//taglar null geliyor
                        continue;
                    // Controls named starting with "t_table", compared in lower case, are never
                    // drawn here.
                    if (item.Name.ToLower().StartsWith("t_table"))
                        continue;


                    // The first Tag field is compared with each StoredData's WizardParameterId
                    // text. FirstOrDefault means a duplicated id uses the earliest entry.
                    tagAttributes = ((string)item.Tag).Split(';');// starts with  wizardParameters.HeaderName or WizardParameters.Id
                    storedData = certificatePage.ReportPageInfo.WizardObject.WizardObjectData.WizardStoredData.FirstOrDefault(o => o.WizardParameterId.ToString().Equals(tagAttributes[0]));

                    // Controls named "_fixed..." skip the value requirement, so the fixed logo can
                    // print without any stored data.
                    if (!item.Name.StartsWith("_fixed"))
                    {
                        if (storedData?.Value == null)
                        {
                            // PanelControls continue even without a value, so their children can
                            // still be reached by the recursion further down.
                            if (!(item is PanelControl))
                            {

                                // The fallback matches both the current PageIndex and the
                                // parameter id. If WizardData is null, the null-conditional chain
                                // yields null and there is no fallback.
                                SavedByPageParameter value = certificatePage.ReportPageInfo.WizardObject.WizardData?.SavedByPageParameters.FirstOrDefault(x => x.PageIndex == certificatePage.ReportPageInfo.PageIndex && x.StoredData.WizardParameterId.ToString().Equals(tagAttributes[0]));
                                if (value != null)
                                {
                                    // The page-saved value is used only when that parameter's
                                    // value data type id is not 24.
                                    if (certificatePage.ReportPageInfo.IReport.CertificateDefinition.WizardParameters.GetById(value.StoredData.WizardParameterId).ValueDataType.Id != 24)//value type is not templetetext as paragraf
                                        storedData = value.StoredData;
                                }

                                // A non-panel control with no value from either source is skipped
                                // entirely, even in id print mode.
                                if (storedData?.Value == null)
                                {
                                    continue;
                                }
                            }
                        }
                    }

                    // Names starting with "_" other than "_pict" and "_fixed" are never drawn
                    // themselves. Only a "_rowPanel" in id print mode is visited, with startIndex
                    // 0 and no offset for the panel's location.
                    if (item.Name.StartsWith("_") && !(item.Name.StartsWith("_pict") || item.Name.StartsWith("_fixed")))
                    {
                        if (item.Name.StartsWith("_rowPanel") & IsWizardIdPrint)
                        {
                            this.generatePDFTexts(item.Controls, gfx, printSettings, 0);
                        }
                        continue;
                    }

                    #region offset'i want back to the initial values at the very beginning of the for loop

                    // The offsets are reset before each control, because the per-type nudges below
                    // change them on the shared settings object.
                    printSettings.OffsetY = initValueOffsetY; printSettings.OffsetX = initValueOffsetX;
                    #endregion


                    // Only BaseEdit controls update the static font size and style. Other controls
                    // draw with whatever the previous BaseEdit left.
                    if (item is BaseEdit)
                    {//RichEditControl bu tipten türetilmedigi ici ayrı handle ederim

                        fontSize = (item as BaseEdit).Font.Size;
                        //make font to XFontStyle format
                        FontStyle itemStyle = (item as BaseEdit).Font.Style;
                        // The switch uses the text form of FontStyle, so only a single Italic or
                        // Bold flag is recognised.
                        switch (itemStyle.ToString())
                        {
                            case "Italic": fontStyle = XFontStyleEx.Italic; break;
                            case "Bold": fontStyle = XFontStyleEx.Bold; break;
                            default: fontStyle = XFontStyleEx.Regular; break;
                        }

                        printSettings.OffsetY = initValueOffsetY; printSettings.OffsetX = initValueOffsetX;
                        // With IsTextPositionConsider set, each editor type is nudged by a few
                        // pixels before scaling. For example, a ComboBoxEdit moves 2 right and 4
                        // down, which is 3 points down at CorrY 0.75. Types not listed keep the
                        // initial offsets.
                        if (iReportInfo.IReport.IsTextPositionConsider)
                        {
                            switch (item.ToString())
                            {
                                case "DevExpress.XtraEditors.ComboBoxEdit":
                                case "Reports.CustomControls.NoUnitComboBoxEdit":
                                    printSettings.OffsetY = initValueOffsetY + 4;
                                    printSettings.OffsetX = initValueOffsetX + 2;
                                    break;
                                case "DevExpress.XtraEditors.DateEdit":
                                    printSettings.OffsetY = initValueOffsetY + 3;
                                    printSettings.OffsetX = initValueOffsetX + 2;
                                    break;
                                case "DevExpress.XtraEditors.MemoEdit":
                                case "Manager.WindowsComponents.MemoEditMWheel":
                                    printSettings.OffsetY = initValueOffsetY + 2;
                                    printSettings.OffsetX = initValueOffsetX + 2;
                                    break;
                                case "DevExpress.XtraEditors.CheckEdit":
                                    printSettings.OffsetY = initValueOffsetY + 1;
                                    printSettings.OffsetX = initValueOffsetX + 1;
                                    break;
                                default:// hangi tip editordan geliyor bilmiyorum filan halinde resetliyorum.
                                    printSettings.OffsetY = initValueOffsetY;
                                    printSettings.OffsetX = initValueOffsetX;
                                    break;
                            }
                        }
                        // SetTextPosition writes the static textPosition from the editor's
                        // HAlignment, mapping Far to Center.
                        SetTextPosition(item);
                    }


                    // BaseEdits take their alignment from HAlignment via
                    // ConvertToXParagraphAlignment. Every other control, such as RichEditControl
                    // or a panel, is centered.
                    if (item is BaseEdit)
                        textPosition = (item as BaseEdit).Properties.Appearance.TextOptions.HAlignment.ConvertToXParagraphAlignment();
                    else
                        textPosition = XParagraphAlignment.Center;

                    switch (item.ToString())
                    {
                        // Outside id print mode, the stored value is loaded into the live control
                        // as RTF, the view padding becomes the section margins, and the page is
                        // sized to the control's pixel size. The result is exported to PDF and
                        // drawn as a form over the control's rectangle.
                        case "DevExpress.XtraRichEdit.RichEditControl":
                            if (!IsWizardIdPrint)
                            {
                                Stream richedit = new MemoryStream();
                                try
                                {
                                    (item as RichEditControl).Document.RtfText = storedData.Value;

                                    (item as RichEditControl).Document.Sections[0].Margins.Top = (float)(item as RichEditControl).Views.SimpleView.Padding.Top;
                                    (item as RichEditControl).Document.Sections[0].Margins.Left = (float)(item as RichEditControl).Views.SimpleView.Padding.Left;
                                    (item as RichEditControl).Document.Sections[0].Margins.Right = (float)(item as RichEditControl).Views.SimpleView.Padding.Right;
                                    (item as RichEditControl).Document.Sections[0].Margins.Bottom = (float)(item as RichEditControl).Views.SimpleView.Padding.Bottom;

                                    (item as RichEditControl).Document.Sections[0].Page.Width = DevExpress.Office.Utils.Units.PixelsToDocumentsF((float)(item as RichEditControl).Width, (item as RichEditControl).DpiX);
                                    (item as RichEditControl).Document.Sections[0].Page.Height = DevExpress.Office.Utils.Units.PixelsToDocumentsF((float)(item as RichEditControl).Height, (item as RichEditControl).DpiY);

                                    (item as RichEditControl).ExportToPdf(richedit);
                                    XImage img = null;
                                    richedit.Position = 0;
                                    richedit.Seek(0, SeekOrigin.Begin);
                                    // The exported stream is used only if PDFsharp recognises it
                                    // as PDF.
                                    if (PdfReader.TestPdfFile(richedit) > 0)
                                    {
                                        img = XPdfForm.FromStream(richedit);
                                    }
                                    if (img != null)
                                    {
                                        gfx.DrawImage(img,
                                            new PdfSharp.Drawing.XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                                                        item.Width * printSettings.CorrX,
                                                                        item.Height * printSettings.CorrY));
                                    }
                                    img.Dispose();
                                }
                                finally
                                {
                                    richedit?.Dispose();
                                }
                                break;
                            }
                            else
                            {
                                // In id print mode, the rich edit's Tag is written in bold red
                                // inside the control's rectangle instead of its content.
                                XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                {
                                    LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY),
                                    Alignment = textPosition
                                };
                                xtextFormatter.DrawString((item as RichEditControl).Tag.ToString(),
                                    new XFont(fontName, fontSize, XFontStyleEx.Bold, options),
                                    XBrushes.Red,
                                    new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY));
                                break;
                            }
                        case "Reports.CustomControls.SignaturePictureEdit":
                        case "DevExpress.XtraEditors.PictureEdit":

                            // SignaturePictureEdit shares this branch, but only controls that
                            // really are PictureEdit continue.
                            if ((item is PictureEdit) == false)
                                break;

                            System.Drawing.Image bm = null;

                            if (item.Name.StartsWith("_fixed"))
                            {
                                // The fixed logo prints only when a ShowLogo GUI setting exists
                                // and its value converts to true.
                                GuiSettingData data = certificatePage.ReportPageInfo.WizardObject.WizardData.WizardGuiSettings.FirstOrDefault(x => x.SettingsParameterName.Equals(GeneralConstats.ShowLogo));

                                if (data == null || !Convert.ToBoolean(data.Value))
                                    break;

                                bm = MImage.Base64ToImage(Constants.Fixed_Logo_Base64);
                            }
                            else
                            {
                                // A non-fixed picture needs a non-empty stored value, which is
                                // decoded from base64 into a bitmap.
                                if (string.IsNullOrEmpty(storedData?.Value)) break;
                                bm = MImage.Base64ToImage(storedData.Value);
                            }

                            if ((item as PictureEdit).Enabled)
                            {
                                // An enabled picture control is forced to a height of 65 pixels
                                // before it is measured. This changes the live control's Height.
                                item.Height = 65;
                                if (!IsWizardIdPrint)
                                {
                                    PictureEdit ctrl = item as PictureEdit;
                                    // Using the smaller of the two ratios makes the whole bitmap
                                    // fit while keeping its aspect ratio. Example: a 200 x 65
                                    // control and a 400 x 100 bitmap give ratios 0.65 and 0.5, so
                                    // the image becomes 200 x 50, centered 7 pixels down after int
                                    // truncation of 7.5.
                                    double ratioByHeight = (ctrl.Height / (double)bm.Height);
                                    double ratioByWidth = (ctrl.Width / (double)bm.Width);

                                    double imgHeight = 0, imgWidth = 0;
                                    if (ratioByHeight < ratioByWidth)
                                    {
                                        imgHeight = bm.Height * ratioByHeight;
                                        imgWidth = bm.Width * ratioByHeight;
                                    }
                                    else
                                    {
                                        imgHeight = bm.Height * ratioByWidth;
                                        imgWidth = bm.Width * ratioByWidth;
                                    }

                                    // The bitmap is re-encoded as PNG so XImage can read it from a
                                    // stream.
                                    XImage image = XImage.FromStream(MImage.ToStream(bm, ImageFormat.Png));

                                    // The int cast truncates the centering offset to whole pixels
                                    // before the print offset is added.
                                    double toLeft = (int)(ctrl.Left + (ctrl.Width - imgWidth) / 2.0);
                                    double toTop = (int)(ctrl.Top + (ctrl.Height - imgHeight) / 2.0);
                                    gfx.DrawImage(image, new PdfSharp.Drawing.XRect((toLeft + printSettings.OffsetX) * printSettings.CorrX,
                                                (toTop + printSettings.OffsetY) * printSettings.CorrY,
                                                imgWidth * printSettings.CorrX,
                                                imgHeight * printSettings.CorrY));
                                    image.Dispose();
                                    break;
                                }
                                else
                                {
                                    XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                    {
                                        LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY),
                                        Alignment = textPosition
                                    };
                                    // In id print mode for an enabled picture, the control's Tag
                                    // is written in red.
                                    xtextFormatter.DrawString(item.Tag.ToString(),
                                        new XFont(fontName, fontSize, XFontStyleEx.Bold, options),
                                        XBrushes.Red,
                                        new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                    break;
                                }
                            }
                            else
                            {
                                // A disabled picture control prints nothing normally and prints
                                // only its Tag in id print mode.
                                if (!IsWizardIdPrint)
                                    break;
                                XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                {
                                    LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY),
                                    Alignment = textPosition
                                };
                                xtextFormatter.DrawString(item.Tag.ToString(),
                                    new XFont(fontName, fontSize, XFontStyleEx.Bold, options),
                                    XBrushes.Red,
                                    new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY));
                                break;
                            }
                        // Draws each button caption of the combo-fields editor in equal slots,
                        // whose width is the control width divided by the text MaxLength. That is
                        // integer division, because both values are int. Example: width 100 and
                        // MaxLength 8 give 12-pixel slots at offsets 0, 12, 24 and so on. A
                        // MaxLength of 0 throws DivideByZeroException, which the outer catch logs.
                        // A null EditValue draws nothing.
                        case "Reports.ComboFieldsEdit":
                            ComboFieldsEdit comboField = (item as ComboFieldsEdit);
                            if (comboField.EditValue == null)
                                break;

                            int buttonOrder = 0;
                            // The cast requires the editor's Properties to be a
                            // RepositoryItemTextEdit. The resulting slot width stays an int.
                            var inc_x = item.Width / ((RepositoryItemTextEdit)comboField.Properties).MaxLength;
                            foreach (EditorButton button in comboField.Properties.Buttons)
                            {
                                XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                {
                                    LayoutRectangle = new XRect((item.Left + (int)(buttonOrder * inc_x) + printSettings.OffsetX) * printSettings.CorrX,
                                                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                                                inc_x * printSettings.CorrX,
                                                                item.Height * printSettings.CorrY),
                                    Alignment = textPosition
                                };

                                xtextFormatter.DrawString(button.Caption, new XFont(fontName, fontSize, XFontStyleEx.Bold, options), XBrushes.Black,
                                new XRect((item.Left + (int)(buttonOrder * inc_x) + printSettings.OffsetX) * printSettings.CorrX,
                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                inc_x * printSettings.CorrX,
                                item.Height * printSettings.CorrY));

                                buttonOrder++;
                            }
                            break;
                        case "DevExpress.XtraEditors.ComboBoxEdit":
                        case "Reports.CustomControls.NoUnitComboBoxEdit":

                            ComboBoxEdit el = (item as ComboBoxEdit);
                            // The alignment is recomputed from this combo's own HAlignment,
                            // overriding the Center/Left mapping set just before.
                            textPosition = el.Properties.Appearance.TextOptions.HAlignment.ConvertToXParagraphAlignment();

                            Point loc;
                            // The stored text is upper- or lower-cased to match the editor's
                            // CharacterCasing before it is drawn.
                            string iremStr = ChangeCasing(storedData.Value, ((RepositoryItemTextEdit)(item as ComboBoxEdit).Properties).CharacterCasing);
                            if (!string.IsNullOrEmpty(storedData?.Value))
                            {

                                // Controls named "c_..." print the cased value in Arial Narrow
                                // with the control's own font style, and skip the check-mark test.
                                if (item.Name.ToString().StartsWith("c_"))
                                {
                                    loc = item.Location;

                                    XTextFormatter xtextFormatter1 = new XTextFormatter(gfx)
                                    {
                                        LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY),
                                        Alignment = textPosition
                                    };

                                    xtextFormatter1.DrawString(iremStr,
                                        new XFont("Arial Narrow", fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                        XBrushes.Black,
                                        new XRect((loc.X + printSettings.OffsetX) * printSettings.CorrX,
                                        (loc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                    break;
                                }


                                // When the stored value's caption is "✓", a check mark is drawn
                                // instead of text in normal mode, and the Tag is drawn in red in
                                // id print mode.
                                if (ValueToCaption(storedData) == "✓")
                                {
                                    if (!IsWizardIdPrint)//cs. checkEditler
                                    {
                                        loc = item.Location;
                                        // PDFsharp's XTextFormatter.DrawString with an XRect
                                        // replaces LayoutRectangle with that rectangle, so the
                                        // rectangle passed to DrawString decides where the text
                                        // goes. The Alignment set here still applies.
                                        XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                        {
                                            LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                            (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                            item.Width * printSettings.CorrX,
                                            item.Height * printSettings.CorrY),
                                            Alignment = textPosition
                                        };
                                        xtextFormatter.DrawString("P", fontWingdings, XBrushes.Black,
                                            new XRect((loc.X + printSettings.OffsetX) * printSettings.CorrX,
                                            (loc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                            item.Width * printSettings.CorrX,
                                            item.Height * printSettings.CorrY));
                                        break;
                                    }
                                    else//wizardId.R Pdf'le
                                    {
                                        XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                        {
                                            LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                            (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                            item.Width * printSettings.CorrX,
                                            item.Height * printSettings.CorrY),
                                            Alignment = textPosition
                                        };
                                        loc = item.Location;
                                        xtextFormatter.DrawString((item as BaseEdit).Tag.ToString(),
                                        new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                        XBrushes.Red,
                                        new XRect((loc.X + printSettings.OffsetX) * printSettings.CorrX,
                                        (loc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                        break;
                                    }
                                }
                                else
                                {
                                    if (!IsWizardIdPrint)//wizard
                                    {
                                        // Line breaks become spaces so the value is laid out as
                                        // running text, not as separate lines.
                                        string iremStrFix = iremStr.Replace("\r", " ").Replace("\n", " ");//textedit deki kadar satir atmamasi gerekirse diye
                                        if (string.IsNullOrEmpty(iremStrFix))
                                            break;

                                        XFont font = new XFont(fontName, fontSize, fontStyle, options);
                                        // The face is built from the static font size and style
                                        // and then passed to MFont.ScaleFont with the control
                                        // width in page units, a '\0' separator and 5.9f.
                                        XFont setFont = MFont.ScaleFont(item.Width * printSettings.CorrX, gfx, font, iremStrFix, '\0', 5.9f);

                                        var xtextFormatter = new XTextFormatterEx2(gfx, new XTextFormatterEx2.LayoutOptions() { Spacing = 10f, SpacingMode = XTextFormatterEx2.SpacingMode.Absolute })
                                        {

                                            LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY),
                                            Alignment = textPosition
                                        };

                                        xtextFormatter.DrawString(iremStrFix, setFont, XBrushes.Black,
                                            new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                            (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                            item.Width * printSettings.CorrX,
                                            item.Height * printSettings.CorrY));

                                        break;

                                    }
                                    else//wizardId
                                    {
                                        XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                        {
                                            LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY),
                                            Alignment = textPosition
                                        };

                                        loc = item.Location;
                                        xtextFormatter.DrawString((item as BaseEdit).Tag.ToString(),
                                        new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                        XBrushes.Red,
                                        new XRect((loc.X + printSettings.OffsetX) * printSettings.CorrX,
                                        (loc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                        break;
                                    }


                                }
                            }
                            // Reached only when the stored value is empty. In id print mode, the
                            // Tag is still printed in bold red so every field's id appears.
                            if (IsWizardIdPrint)//istek olarak wizardid yazılsın diye-girildi.
                            {
                                XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                {
                                    LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY),
                                    Alignment = textPosition
                                };
                                loc = item.Location;
                                xtextFormatter.DrawString((item as BaseEdit).Tag.ToString(),
                                    new XFont(fontName, fontSize, XFontStyleEx.Bold, options),
                                    XBrushes.Red,
                                    new XRect((loc.X + printSettings.OffsetX) * printSettings.CorrX,
                                    (loc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY));
                                break;

                            }
                            break;
                        case "Reports.CustomControls.NewLocationToPdfTextEdit":
                        case "Manager.DevHelper.AdvancedGUI.MultiLineButtonEdit": //parametre sayfasında olmayan parametreler için defaultta bu edit girer
                            // A NewLocationToPdfTextEdit supplies its own PdfLocation for the
                            // drawn text. Other controls use their normal Location.
                            Point piktoLoc = item.Location;
                            if (item is NewLocationToPdfTextEdit if1)
                            {
                                piktoLoc = if1.PdfLocation;
                            }

                            if (!string.IsNullOrEmpty(storedData?.Value))
                            {
                                if (item.Name.ToString().StartsWith("c_"))
                                {
                                    XTextFormatter xtextFormatter44 = new XTextFormatter(gfx)
                                    {
                                        LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY),
                                        Alignment = textPosition
                                    };

                                    // Because the DrawString rectangle replaces LayoutRectangle,
                                    // "c_..." text lands at piktoLoc, not at item.Left/Top.
                                    xtextFormatter44.DrawString(storedData.Value,
                                        new XFont("Arial Narrow", fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                        XBrushes.Black,
                                        new XRect((piktoLoc.X + printSettings.OffsetX) * printSettings.CorrX,
                                        (piktoLoc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                    break;
                                }


                                // Same check-mark logic as the combo branch, but positioned at
                                // piktoLoc.
                                if (ValueToCaption(storedData) == "✓")
                                {
                                    if (!IsWizardIdPrint)
                                    {
                                        XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                        {
                                            LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY),
                                            Alignment = textPosition
                                        };

                                        xtextFormatter.DrawString("P", fontWingdings, XBrushes.Black,
                                            new XRect((piktoLoc.X + printSettings.OffsetX) * printSettings.CorrX,
                                            (piktoLoc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                            item.Width * printSettings.CorrX,
                                            item.Height * printSettings.CorrY));
                                        break;
                                    }
                                    else
                                    {
                                        XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                        {
                                            LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY),
                                            Alignment = textPosition
                                        };
                                        xtextFormatter.DrawString((item as BaseEdit).Tag.ToString(),
                                        new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                        XBrushes.Red,
                                        new XRect((piktoLoc.X + printSettings.OffsetX) * printSettings.CorrX,
                                        (piktoLoc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                        break;
                                    }
                                }
                                else
                                {
                                    if (!IsWizardIdPrint)
                                    {
                                        XFont sss = new XFont(fontName, fontSize, fontStyle, options);
                                        // The font is scaled against the control's displayed Text,
                                        // while the text actually drawn is the stored value.
                                        var selam = MFont.ScaleFont(item.Width * printSettings.CorrX, gfx, sss, (item as BaseEdit).Text, '\0', 5.9f); ; //Karar:Textbox sadece search engellerde kullanılıyor. pitolooca min middle max de tüm metin görünyor

                                        XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                        {
                                            LayoutRectangle = new XRect((piktoLoc.X + printSettings.OffsetX) * printSettings.CorrX,
                                        (piktoLoc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY),
                                            Alignment = textPosition

                                        };

                                        xtextFormatter.DrawString(storedData.Value, selam, XBrushes.Black,
                                            new XRect((piktoLoc.X + printSettings.OffsetX) * printSettings.CorrX,
                                            (piktoLoc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                            item.Width * printSettings.CorrX,
                                            item.Height * printSettings.CorrY));

                                        break;
                                    }
                                    else
                                    {
                                        XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                        {
                                            LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY),
                                            Alignment = textPosition
                                        };

                                        xtextFormatter.DrawString((item as BaseEdit).Tag.ToString(),
                                        new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                        XBrushes.Red,
                                        new XRect((piktoLoc.X + printSettings.OffsetX) * printSettings.CorrX,
                                        (piktoLoc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                        break;
                                    }


                                }
                            }
                            // Prints the Tag in bold red at piktoLoc when the value is empty in id
                            // print mode.
                            if (IsWizardIdPrint)//istek olarak wizardid yazılsın diye-girildi
                            {
                                XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                {
                                    LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY),
                                    Alignment = textPosition
                                };
                                xtextFormatter.DrawString((item as BaseEdit).Tag.ToString(),
                                            new XFont(fontName, fontSize, XFontStyleEx.Bold, options),
                                            XBrushes.Red,
                                            new XRect((piktoLoc.X + printSettings.OffsetX) * printSettings.CorrX,
                                            (piktoLoc.Y + printSettings.OffsetY) * printSettings.CorrY,
                                            item.Width * printSettings.CorrX,
                                            item.Height * printSettings.CorrY));
                                break;

                            }
                            break;

                        case "DevExpress.XtraEditors.DateEdit":
                            // An empty or missing stored value prints nothing, even in id print
                            // mode.
                            if (string.IsNullOrEmpty(storedData?.Value))
                            { break; }

                            if (!IsWizardIdPrint)
                            {
                                // DataConverter.GetDateString receives the parameter definition
                                // found by id, together with the raw stored value, and returns the
                                // text to print.
                                string snKutuphne = DataConverter.GetDateString(iReportInfo.IReport.CertificateDefinition.WizardParameters.GetById(storedData.WizardParameterId), storedData.Value);
                                XFont font = new XFont(fontName, fontSize, fontStyle, options);
                                XFont setFont = MFont.ScaleFont(item.Width * printSettings.CorrX, gfx, font, snKutuphne, '\0', 5.9f);

                                var xtextFormatter = new XTextFormatterEx2(gfx, new XTextFormatterEx2.LayoutOptions() { Spacing = 10f, SpacingMode = XTextFormatterEx2.SpacingMode.Absolute })
                                {
                                    // The date is placed at item.Location, which for a control
                                    // equals Left/Top.
                                    LayoutRectangle = new XRect((item.Location.X + printSettings.OffsetX) * printSettings.CorrX,
                                (item.Location.Y + printSettings.OffsetY) * printSettings.CorrY,
                                item.Width * printSettings.CorrX,
                                item.Height * printSettings.CorrY),
                                    Alignment = textPosition
                                };

                                xtextFormatter.DrawString(snKutuphne, setFont, XBrushes.Black,
                                    new XRect((item.Location.X + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Location.Y + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY));

                                break;

                            }
                            else//wizardId
                            {
                                XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                {
                                    LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                item.Width * printSettings.CorrX,
                                item.Height * printSettings.CorrY),
                                    Alignment = textPosition
                                };
                                xtextFormatter.DrawString((item as BaseEdit).Tag.ToString(),
                                    new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                    XBrushes.Red,
                                    new XRect((item.Location.X + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Location.Y + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY));
                                break;
                            }
                        case "Reports.RotatedTextEdit":
                            // Builds the font from the static size and style and passes it through
                            // MFont.ScaleFont with the control's displayed Text.
                            XFont fontt = new XFont(fontName, fontSize, fontStyle, options);
                            var setFontt = MFont.ScaleFont(item.Width * printSettings.CorrX, gfx, fontt, (item as BaseEdit).Text, '\0', 5.9f);


                            // The rectangle is shifted 5 pixels left before scaling. Its
                            // bottom-right corner becomes the pivot for the rotation.
                            XRect rect = new XRect(((item.Left + printSettings.OffsetX) - 5) * printSettings.CorrX,
                                                                                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                                                                                item.Width * printSettings.CorrX,
                                                                                                item.Height * printSettings.CorrY);

                            // The pivot is the bottom-right corner of the shifted rectangle.
                            // Example: Left 100, Top 50, width 40, height 20, zero offsets and
                            // scale 1 give rect X = 95 and a pivot of (135, 70).
                            XPoint center = new XPoint(rect.X + item.Width * printSettings.CorrX, rect.Y + item.Height * printSettings.CorrY);

                            var xRect = new XRect((item.Location.X + printSettings.OffsetX) * printSettings.CorrX,
                                                                                                (item.Location.Y + printSettings.OffsetY) * printSettings.CorrY,
                                                                                                item.Width * printSettings.CorrX,
                                                                                                item.Height * printSettings.CorrY);
                            // The unshifted control rectangle is rotated -90 degrees about the
                            // pivot, and the result is used as the text box inside the rotated
                            // coordinate system.
                            var rt = RotatedRectangle.GetRotatedCorners(xRect, -90, center);

                            if (storedData?.Value != null)
                            {
                                XTextFormatterEx2 xtextFormatter = new XTextFormatterEx2(gfx, new XTextFormatterEx2.LayoutOptions() { Spacing = 10f, SpacingMode = XTextFormatterEx2.SpacingMode.Absolute });

                                // The -90 rotation must be undone by the matching +90 rotation
                                // below. Otherwise every later control on this page would be drawn
                                // rotated.
                                gfx.RotateAtTransform(-90, center);
                                if (!IsWizardIdPrint)
                                {
                                    // Normal mode writes the stored value in italic black. It uses
                                    // the static fontSize with Italic, not the scaled font
                                    // computed above.
                                    xtextFormatter.DrawString(storedData.Value, new XFont(fontName, fontSize, XFontStyleEx.Italic, options), XBrushes.Black, (XRect)rt);


                                }
                                else
                                {
                                    xtextFormatter.DrawString((item as RotatedTextEdit).Tag.ToString(), new XFont(fontName, fontSize, XFontStyleEx.Italic, options), XBrushes.Red, (XRect)rt);
                                }


                                gfx.RotateAtTransform(90, center);
                                break;
                            }
                            else
                            {
                                // Without a value, nothing prints in normal mode. In id print
                                // mode, the Tag is drawn in red at the pivot point under the same
                                // rotate and unrotate pair.
                                if (!IsWizardIdPrint)
                                    break;

                                gfx.RotateAtTransform(-90, center);
                                gfx.DrawString((item as RotatedTextEdit).Tag.ToString(),
                                    new XFont(fontName, fontSize, XFontStyleEx.Italic, options),
                                    XBrushes.Red, center);
                                gfx.RotateAtTransform(90, center);


                                break;
                            }
                        case "DevExpress.XtraEditors.MemoEdit":
                        case "Manager.WindowsComponents.MemoEditMWheel": //612 300 but real printer paper size is 612, 273
                            // The branch checks the live control's EditValue first. In normal
                            // mode, the stored value must also be non-empty before anything is
                            // drawn.
                            if ((item as MemoEdit).EditValue != null)
                            {
                                char[] seps = { '\r', '\n' };
                                if (!IsWizardIdPrint)
                                {

                                    if (string.IsNullOrEmpty(storedData.Value))
                                        break;

                                    var s = (item as MemoEdit).MaskBox;

                                    var xtextFormatter = new XTextFormatterEx2(gfx, new XTextFormatterEx2.LayoutOptions() { Spacing = 10f, SpacingMode = XTextFormatterEx2.SpacingMode.Absolute })
                                    {
                                        LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                item.Width * printSettings.CorrX,
                                item.Height * printSettings.CorrY),
                                        Alignment = textPosition
                                    };

                                    // The memo's Tag may carry a line count as its second ';'
                                    // field. A Tag with fewer fields takes the plain formatter
                                    // path below.
                                    string[] xx = (item as MemoEdit).Tag as string != null ? ((item as MemoEdit).Tag as string).Split(new string[] { ";" }, StringSplitOptions.None) : null;

                                    if (xx != null && xx.Length >= 2)
                                    {
                                        // The line count spreads the lines evenly over the control
                                        // height. lineSpacing = (height * CorrY - lines *
                                        // fontSize) / (lines - 1), and the spacing passed is
                                        // lineSpacing + fontSize * CorrY. Example: height 100,
                                        // CorrY 0.75, 4 lines and size 9 give (75 - 36) / 3 = 13,
                                        // so the spacing is 19.75. A non-numeric count makes
                                        // int.Parse throw into the outer catch.
                                        int totalLines = int.Parse(xx[1]);
                                        double lineSpacing = ((item.Height * printSettings.CorrY) - (totalLines * fontSize)) / (totalLines - 1);
                                        new XTextFormatterEx2(gfx, new XTextFormatterEx2.LayoutOptions() { Spacing = Convert.ToSingle(lineSpacing + fontSize * printSettings.CorrY), SpacingMode = XTextFormatterEx2.SpacingMode.Absolute })
                                            .DrawString(storedData.Value, new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options), XBrushes.Black,
                                        new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));

                                        break;
                                    }

                                    // Without a line count, the stored value is drawn with fixed
                                    // 10-unit absolute spacing and the control's own font style.
                                    xtextFormatter.DrawString(storedData.Value, new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options), XBrushes.Black,
                                         new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                         (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                         item.Width * printSettings.CorrX,
                                         item.Height * printSettings.CorrY));

                                    break;

                                }
                                else
                                {
                                    XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                    {
                                        LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                item.Width * printSettings.CorrX,
                                item.Height * printSettings.CorrY),
                                        Alignment = textPosition
                                    };
                                    // This id print path writes the memo control's Tag in red.
                                    xtextFormatter.DrawString(item.Tag.ToString(),
                                    new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                    XBrushes.Red,
                                    new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY));
                                    break;
                                }
                            }
                            else
                            {
                                // A memo whose EditValue is null prints only its red Tag, and only
                                // in id print mode.
                                if (!IsWizardIdPrint)
                                    break;
                                XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                {
                                    LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                item.Width * printSettings.CorrX,
                                item.Height * printSettings.CorrY),
                                    Alignment = textPosition
                                }; xtextFormatter.DrawString(item.Tag.ToString(),
                                    new XFont(fontName, fontSize, item.Font.Style.ToXFontStyleEx(), options),
                                    XBrushes.Red,
                                    new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY));
                                break;
                            }
                        case "DevExpress.XtraEditors.CheckEdit":
                            if (!IsWizardIdPrint)
                            {
                                if (string.IsNullOrEmpty(storedData?.Value)) break;
                                // Any non-empty value other than the exact text "False" prints the
                                // check mark, so "True", "1" and "false" all draw it. It is
                                // centered and drawn in dark slate gray.
                                if (storedData.Value != bool.FalseString)
                                {
                                    new XTextFormatter(gfx)
                                    {
                                        LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                                item.Width * printSettings.CorrX,
                                                item.Height * printSettings.CorrY),
                                        Alignment = XParagraphAlignment.Center
                                    }.DrawString("P", fontWingdings, XBrushes.DarkSlateGray,
                                        new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));

                                }
                                break;
                            }
                            else//wizardId
                            {
                                // In id print mode, the CheckEdit's Tag is centered in bold red,
                                // whether or not a value exists.
                                new XTextFormatter(gfx)
                                {
                                    LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                                item.Width * printSettings.CorrX,
                                                item.Height * printSettings.CorrY),
                                    Alignment = XParagraphAlignment.Center
                                }.DrawString(item.Tag.ToString(),
                                    new XFont(fontName, fontSize, XFontStyleEx.Bold, options),
                                    XBrushes.Red,
                                    new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                    (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                    item.Width * printSettings.CorrX,
                                    item.Height * printSettings.CorrY));
                                break;
                            }

                        default:
                            // Outside id print mode, a control of another type with a non-empty
                            // value prints either a check mark, when its own Text is "✓", or the
                            // stored value in bold black. A container that prints a value here is
                            // not descended into.
                            if (!string.IsNullOrEmpty(storedData?.Value) && !IsWizardIdPrint)
                            {
                                if (item.Text == "✓")
                                {
                                    //wordwrap sonrası wingdings font'u görnmüyor o yüzden string olarak basıyorum

                                    new XTextFormatter(gfx)
                                    {
                                        LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                                item.Width * printSettings.CorrX,
                                                item.Height * printSettings.CorrY),
                                        Alignment = textPosition
                                    }.DrawString("P", fontWingdings, XBrushes.Black,
                                        new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                    break;
                                }
                                else
                                {
                                    XTextFormatter xtextFormatter = new XTextFormatter(gfx)
                                    {
                                        LayoutRectangle = new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                                (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                                item.Width * printSettings.CorrX,
                                                item.Height * printSettings.CorrY),
                                        Alignment = textPosition
                                    };
                                    xtextFormatter.DrawString(storedData.Value,
                                        new XFont(fontName, fontSize, XFontStyleEx.Bold, options),
                                        XBrushes.Black,
                                        new XRect((item.Left + printSettings.OffsetX) * printSettings.CorrX,
                                        (item.Top + printSettings.OffsetY) * printSettings.CorrY,
                                        item.Width * printSettings.CorrX,
                                        item.Height * printSettings.CorrY));
                                    break;
                                }

                            }
                            // Child controls are drawn with the container's location added to the
                            // offsets, so their positions stay relative to it. Example: a panel at
                            // (30, 40) with a child at (5, 5) draws the child at (35, 45) before
                            // scaling.
                            if (item.Controls.Count > 0) //tableRow
                            {
                                PdfPrintSettings pdfPanelPrintSet = printSettings.DeepCopy();
                                pdfPanelPrintSet.OffsetX = pdfPanelPrintSet.OffsetX + item.Location.X;
                                pdfPanelPrintSet.OffsetY = pdfPanelPrintSet.OffsetY + item.Location.Y;
                                this.generatePDFTexts(item.Controls, gfx, pdfPanelPrintSet, startIndex);
                                break;
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. Controls after the failing one in this collection
                // are not drawn, and the page keeps whatever was already painted.
                MLogger.WriteError("generatePDFTexts --> " + ex.Message);
            }

        }

        #endregion
        #endregion

        #region private Method

        /// <summary>
        /// Upper and Lower return a changed copy of the string. Normal and any other casing return
        /// the value unchanged. A null value with Upper or Lower throws NullReferenceException.
        /// </summary>
        private string ChangeCasing(string value, System.Windows.Forms.CharacterCasing characterCasing)
        {
            switch (characterCasing)
            {
                case System.Windows.Forms.CharacterCasing.Upper:
                    return value.ToUpper();
                case System.Windows.Forms.CharacterCasing.Lower:
                    return value.ToLower();
                case System.Windows.Forms.CharacterCasing.Normal:
                default:
                    return value;
            }
        }
        /// <summary>
        /// data itself must be non-null. A null Value returns null, and any other value is
        /// converted through StoredValue.ToString(false), whose result is compared with "✓" by the
        /// callers.
        /// </summary>
        private string ValueToCaption(StoredData data)
        {
            string value = data.Value;
            if (value != null)
            {
                return new StoredValue(value).ToString(false);
            }
            return null;
        }

        /// <summary>
        /// Maps Center and Far both to Center, and Near or any other alignment to Left. The editor
        /// must be a BaseEdit, or the cast throws. The result is stored in the static textPosition.
        /// </summary>
        private static void SetTextPosition(Control editor)
        {
            switch (((BaseEdit)editor).Properties.Appearance.TextOptions.HAlignment.ToString())
            {
                case "Center":
                case "Far":
                    textPosition = XParagraphAlignment.Center;
                    break;
                case "Near":
                    textPosition = XParagraphAlignment.Left;
                    break;
                default:
                    textPosition = XParagraphAlignment.Left;
                    break;
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Dispose only sets this flag. No font, stream or certificate page is released by this
        /// class.
        /// </summary>
        bool disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        /// <summary>
        /// Calls Dispose(true) directly.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        #endregion
    }

}
