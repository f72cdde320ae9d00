// Stand-in for PdfiumViewer's PdfDocument and PdfPrintMode, which render PDF pages through the
// native pdfium library (not on these machines). It reads the page count and page sizes with
// PDFsharp and prints one sheet per page, with the page frame and number, instead of the
// rendered page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using PdfSharp.Pdf.IO;

namespace PdfiumViewer
{
    public enum PdfPrintMode
    {
        AdjustToMargin,
        CutMargin,
        ShrinkToMargin
    }

    public class PdfDocument : IDisposable
    {
        private readonly List<SizeF> pageSizes = new List<SizeF>();

        private PdfDocument(Stream stream)
        {
            stream.Position = 0;
            using (var document = PdfReader.Open(stream, PdfDocumentOpenMode.Import))
            {
                foreach (PdfSharp.Pdf.PdfPage page in document.Pages)
                {
                    pageSizes.Add(new SizeF((float)page.Width.Point, (float)page.Height.Point));
                }
            }
        }

        public static PdfDocument Load(Stream stream)
        {
            return new PdfDocument(stream);
        }

        public int PageCount => pageSizes.Count;

        /// <summary>
        /// Page sizes in points.
        /// </summary>
        public IList<SizeF> PageSizes => pageSizes;

        /// <summary>
        /// Prints the pages from PrinterSettings.FromPage to ToPage (all pages unless a range is
        /// chosen), one sheet each.
        /// </summary>
        public PrintDocument CreatePrintDocument(PdfPrintMode printMode)
        {
            var printDocument = new PrintDocument();
            var current = 0;
            var last = 0;
            printDocument.BeginPrint += (s, e) =>
            {
                var settings = printDocument.PrinterSettings;
                var range = settings.PrintRange == PrintRange.SomePages;
                current = range ? Math.Max(0, settings.FromPage - 1) : 0;
                last = range ? Math.Min(PageCount, settings.ToPage) - 1 : PageCount - 1;
            };
            printDocument.PrintPage += (s, e) =>
            {
                var bounds = printMode == PdfPrintMode.CutMargin ? e.PageBounds : e.MarginBounds;
                e.Graphics.DrawRectangle(Pens.LightGray, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                e.Graphics.DrawString((current + 1) + " / " + PageCount, SystemFonts.DefaultFont, Brushes.Black, bounds.X + 4, bounds.Y + 4);
                current++;
                e.HasMorePages = current <= last;
            };
            return printDocument;
        }

        public void Dispose()
        {
        }
    }
}
