/*
 * Wraps a PdfSharp document together with a list that records, for each page added through it, the
 * page and its report page info. PdfPrintSettings holds correction factors, offsets and a font,
 * and can be deep-copied.
 */
using PdfSharp.Pdf;
using Reports.Interfaces;
using System;
using System.Collections.Generic;

namespace Reports.Helper
{
    public class PdfdocumentInfo : IDisposable
    {
        private PdfPrintSettings printSettings = new PdfPrintSettings();
        /// <summary>
        /// Always returns the instance created with this object.
        /// </summary>
        public PdfPrintSettings PrintSettings
        {
            get
            {
                return printSettings;
            }
            set
            {
            }

        }


        public PdfDocument Document { get; private set; }


        public PdfdocumentInfo(PdfDocument _doc) 
        {
            Document = _doc;
        }
        private List<PdfPageInfo> _pages;
        /// <summary>
        /// Created on first access, so it is never null.
        /// </summary>
        public List<PdfPageInfo> Pages 
        {
            get 
            {
                if (_pages == null)
                {
                    _pages = new List<PdfPageInfo>();
                }
                return _pages;
            }
        }
        public PdfPage AddPage(PdfPage referencedPage, ICertificatePage certPage)
        {
            var myPage = Document.AddPage(referencedPage);
            // PageCount is read after the add, so the first page added to an empty document gets
            // index 1.
            Pages.Add(new PdfPageInfo(Document.PageCount, myPage, certPage.ReportPageInfo));
            return myPage;
        }
        #region IDisposable Support
        private bool disposedValue = false;


        /// <summary>
        /// Disposes each recorded page info once, whatever the disposing flag; the document itself
        /// is left untouched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
                foreach (var item in Pages)
                {
                    item.Dispose();
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }

    public class PdfPageInfo : IDisposable
    {
        public PdfPageInfo(int pageIndex, PdfPage page, ReportPageInfo reportInfo)
        {
            PageIndex = pageIndex;
            PdfPage = page;
            ReportInfo = reportInfo;
        }
        public int PageIndex { get; set; }
        public PdfPage PdfPage { get; set; }
        public ReportPageInfo ReportInfo { get; set; }

        #region IDisposable Support
        private bool disposedValue = false; // Ermittelt, ob redundante Aufrufe vorliegen.

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
                // Disposal only drops the page and report info references.
                PdfPage = null;
                ReportInfo = null;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion


    }

    /// <summary>
    /// Correction factors, integer offsets and font used when printing into a PDF.
    /// </summary>
    public class PdfPrintSettings
    {
        public double CorrX { get; set; }
        public double CorrY { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public System.Drawing.Font Font { get; set; }
        internal PdfPrintSettings DeepCopy()
        {
            return new PdfPrintSettings()
            {
                CorrX = CorrX,
                CorrY = CorrY,
                OffsetX = OffsetX,
                OffsetY = OffsetY,
                Font = Font != null ? new System.Drawing.Font(Font.Name, Font.Size, Font.Style) : null
            };
        }
    }
}
