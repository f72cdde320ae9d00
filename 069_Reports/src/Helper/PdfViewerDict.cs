/*
 * Dictionary from PDF viewers to PdfSharp forms; Dispose disposes every key and value.
 */
using DevExpress.XtraPdfViewer;
using PdfSharp.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reports.Helper
{
    public class PdfViewerDict : Dictionary<PdfViewer, XPdfForm>, IDisposable
    {
        public void Dispose()
        {
            // Iterates over a snapshot list, and the disposed entries stay in the dictionary.
            foreach (var item in this.ToList())
            {
                item.Key.Dispose();
                item.Value.Dispose();
            }
        }
    }

}
