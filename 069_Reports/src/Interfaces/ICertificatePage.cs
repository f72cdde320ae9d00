/*
 * Contract for one certificate page backed by a PDF. It carries the page's file path, caption,
 * indices and stream, and exposes steps to initialize it, fill its controls, render it into PDF
 * pages, accept changes and close it.
 */
using PdfSharp.Pdf;
using Reports.Helper;
using System.IO;

namespace Reports.Interfaces
    {
    public interface ICertificatePage
        {
        string PdfPageFilePath { get; set; }

        string PageCaption { get; set; }

        ReportPageInfo ReportPageInfo { get; set; }

        /// <summary>
        /// These three counters are separate settable values, and nothing here ties them together.
        /// </summary>
        int StartIndex { get; set; }
        int PageNumber { get; set; }
        int PageNumber_OverAll { get; set; }


        Stream pageStreamPdf { get; set; }

        string PageStreamNumber { get; set; }

        void InitializePdfPage(PdfdocumentInfo pdfInfoDoc);

        Stream GetPdfFromResource();

        void FillAndModifyPageControls();

        void CreateAndFillPdfPages(PdfPage referencedPage, PdfdocumentInfo pdfInfoDoc, PdfPrintSettings prSettings);


        bool CalculateContinuousPage();


        void AcceptChanges();


        void ClosePage();


        bool PageVisible { get; set; }
        }
    }
