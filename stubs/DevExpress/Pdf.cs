// Stand-in for the DevExpress WinForms controls (DevExpress.Pdf and DevExpress.XtraPdfViewer): the document processor
// loads, joins, deletes and saves pages with PDFsharp; the viewer keeps the document it is given and shows its page count.
// Written from the program's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Pdf
{
    /// <summary>The pages of a processor; a page added from another processor is copied into this one.</summary>
    public class PdfProcessorPageList : IEnumerable<PdfSharp.Pdf.PdfPage>
    {
        internal readonly List<PdfSharp.Pdf.PdfPage> Items = new List<PdfSharp.Pdf.PdfPage>();
        public int Count { get { return Items.Count; } }
        public PdfSharp.Pdf.PdfPage this[int index] { get { return Items[index]; } }
        public void Add(PdfSharp.Pdf.PdfPage page) { Items.Add(page); }
        public void Insert(int index, PdfSharp.Pdf.PdfPage page) { Items.Insert(index, page); }
        public void RemoveAt(int index) { Items.RemoveAt(index); }
        public IEnumerator<PdfSharp.Pdf.PdfPage> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class PdfProcessorDocument
    {
        public PdfProcessorPageList Pages { get; } = new PdfProcessorPageList();
    }

    /// <summary>Loads a PDF's pages (import mode), keeps a page list and writes it as a new document.</summary>
    public class PdfDocumentProcessor : IDisposable
    {
        readonly List<PdfSharp.Pdf.PdfDocument> sources = new List<PdfSharp.Pdf.PdfDocument>();
        public PdfProcessorDocument Document { get; private set; } = new PdfProcessorDocument();
        public void CreateEmptyDocument() { Document = new PdfProcessorDocument(); }
        /// <summary>
        /// The path is ignored in this stub: the document stays in memory and nothing is written to
        /// that file, whereas DevExpress creates the document in that file.
        /// </summary>
        public void CreateEmptyDocument(string path) { CreateEmptyDocument(); }
        public void LoadDocument(string path) { using (var s = File.OpenRead(path)) LoadDocument(s); }
        public void LoadDocument(Stream stream) { LoadDocument(stream, false); }
        public void LoadDocument(Stream stream, bool detachStreamAfterLoadComplete)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            ms.Position = 0;
            var doc = PdfSharp.Pdf.IO.PdfReader.Open(ms, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            sources.Add(doc);
            Document = new PdfProcessorDocument();
            foreach (PdfSharp.Pdf.PdfPage p in doc.Pages) Document.Pages.Add(p);
        }
        /// <summary>Removes a page by its number (from 1).</summary>
        public void DeletePage(int pageNumber) { if (pageNumber >= 1 && pageNumber <= Document.Pages.Count) Document.Pages.RemoveAt(pageNumber - 1); }
        public void SaveDocument(string path) { using (var s = File.Create(path)) SaveDocument(s); }
        public void SaveDocument(Stream stream)
        {
            var output = new PdfSharp.Pdf.PdfDocument();
            foreach (var p in Document.Pages) output.AddPage(p);
            output.Save(stream, false);
        }
        public void SaveDocument(Stream stream, bool leaveOpen) { SaveDocument(stream); }
        public void CloseDocument() { Document = new PdfProcessorDocument(); }
        public void Dispose() { foreach (var d in sources) d.Dispose(); sources.Clear(); }
    }
}

namespace DevExpress.XtraPdfViewer
{
    public enum PdfZoomMode { Custom, ActualSize, FitToWidth, FitToVisible, PageLevel }
    /// <summary>Keeps the PDF it loads and shows how many pages it has.</summary>
    public class PdfViewer : Control
    {
        readonly DevExpress.Pdf.PdfDocumentProcessor processor = new DevExpress.Pdf.PdfDocumentProcessor();
        public PdfViewer() { SetStyle(ControlStyles.ResizeRedraw, true); BackColor = SystemColors.AppWorkspace; }
        public string DocumentFilePath { get; private set; }
        public int PageCount { get { return processor.Document.Pages.Count; } }
        /// <summary>
        /// Setting CurrentPageNumber, ZoomMode or ZoomFactor only stores the value in this stub.
        /// The DevExpress viewer scrolls to that page or changes the zoom.
        /// </summary>
        public int CurrentPageNumber { get; set; } = 1;
        public PdfZoomMode ZoomMode { get; set; }
        public float ZoomFactor { get; set; } = 100;
        public bool ReadOnly { get; set; }
        public object MenuManager { get; set; }
        public event EventHandler DocumentChanged;
        public void LoadDocument(string path) { processor.LoadDocument(path); DocumentFilePath = path; Changed(); }
        public void LoadDocument(Stream stream) { processor.LoadDocument(stream); Changed(); }
        public void CloseDocument() { processor.CloseDocument(); DocumentFilePath = null; Changed(); }
        public void SaveDocument(string path) { processor.SaveDocument(path); }
        public void SaveDocument(Stream stream) { processor.SaveDocument(stream); }
        public void Print() { DevExpress.XtraPrinting.PrintHelper.Print(this); }
        void Changed() { Invalidate(); DocumentChanged?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// Only a line giving the page count is drawn here, while the DevExpress viewer renders the
        /// pages themselves.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (PageCount > 0) TextRenderer.DrawText(e.Graphics, "PDF document, " + PageCount + " page(s)", Font, ClientRectangle, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
        protected override void Dispose(bool disposing) { if (disposing) processor.Dispose(); base.Dispose(disposing); }
    }
}
