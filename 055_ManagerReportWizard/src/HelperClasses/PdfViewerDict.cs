/*
 * Pairs each PDF viewer with the PDFsharp form it shows; disposing the dictionary disposes both
 * the viewer and the form of every entry.
 */
using DevExpress.XtraPdfViewer;
using PdfSharp.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Manager.ReportWizard.HelperClasses
{
    public class PdfViewerDict : Dictionary<PdfViewer, PdfSharp.Drawing.XPdfForm>, IDisposable
    {
        public void Dispose()
        {
            foreach (var kvp in this.ToList())
            {
                kvp.Key.Dispose();
                kvp.Value.Dispose();
            }
        }
    }
}
