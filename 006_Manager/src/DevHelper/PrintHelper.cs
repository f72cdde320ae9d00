using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.XtraPrinting;

namespace Manager.DevHelper
{
    /// <summary>
    /// Prints a grid or tree list through its own printing system, so that a report page can take
    /// the control's printout as PDF pages of the size the page gives it.
    /// </summary>
    public class PrintHelper : IDisposable
    {
        private readonly PrintingSystem printingSystem = new PrintingSystem();

        /// <summary>
        /// The control's printout as a PDF in memory, on pages of the given kind (PaperKind.Custom:
        /// of the given size in hundredths of an inch), with no margins; the stream stands at its start.
        /// </summary>
        public Stream ExportToPdf(IComponent component, PaperKind paperKind, Size size)
        {
            var link = new PrintableComponentLink(printingSystem)
            {
                Component = component,
                PaperKind = paperKind,
                CustomPaperSize = size,
                Margins = new Margins(0, 0, 0, 0),
                MinMargins = new Margins(0, 0, 0, 0)
            };
            link.CreateDocument();

            var stream = new MemoryStream();
            link.ExportToPdf(stream);
            stream.Position = 0;
            return stream;
        }

        public void Dispose()
        {
            printingSystem.Dispose();
        }
    }
}
