using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.XtraPrinting;

namespace Manager.DevHelper
{
    /// <summary>
    /// Prints controls through a printing system of its own, and sets the commands that the
    /// program's print previews offer.
    /// </summary>
    public class PrintHelper : IDisposable
    {
        private readonly PrintingSystem printingSystem = new PrintingSystem();

        /// <summary>
        /// The commands of a preview: printing and export stay, opening and saving a document, the
        /// watermark and the parameters panel are hidden (the program fills the parameters).
        /// </summary>
        public static void SetPrintingCommand(PrintingSystemBase ps)
        {
            if (ps == null) return;
            ps.SetCommandVisibility(new[]
            {
                PrintingSystemCommand.Open,
                PrintingSystemCommand.Save,
                PrintingSystemCommand.Watermark,
                PrintingSystemCommand.Parameters
            }, CommandVisibility.None);
        }

        /// <summary>
        /// Exports the component (a grid or a tree list) to PDF on pages of the given kind and size
        /// without margins. The returned stream is positioned at its start and stays readable after
        /// this helper is disposed; the caller closes it.
        /// </summary>
        public Stream ExportToPdf(IComponent component, PaperKind paperKind, Size paperSize)
        {
            using (var link = new PrintableComponentLink(printingSystem))
            {
                link.Component = component;
                link.PaperKind = paperKind;
                link.CustomPaperSize = paperSize;
                link.Margins = new Margins(0, 0, 0, 0);
                link.CreateDocument();
            }
            var stream = new MemoryStream();
            printingSystem.ExportToPdf(stream);
            stream.Position = 0;
            return stream;
        }

        public void Dispose()
        {
            printingSystem.Dispose();
        }
    }
}
