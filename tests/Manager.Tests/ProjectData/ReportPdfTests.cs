/*
 * Checks PDFUtils.MinimizePdfFileSize against real files in a fresh temporary folder. A three-page
 * document written with PdfSharp must still have three pages when iTextSharp reads the output. A
 * missing input must end in an IOException. Each test deletes its folder recursively in finally,
 * so the files go even when an assertion fails.
 */
using System.IO;
using Manager.IOUtils;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class ReportPdfTests
    {
        [Fact]
        public void SavedReportPdfIsCopiedWithAllItsPages()
        {
            // A random folder name under the temp path keeps concurrent runs from sharing files.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                var input = Path.Combine(dir, "report.tmp.pdf");
                var output = Path.Combine(dir, "report.pdf");
                using (var document = new PdfSharp.Pdf.PdfDocument())
                {
                    for (int i = 0; i < 3; i++)
                        document.AddPage();
                    document.Save(input);
                }

                PDFUtils.MinimizePdfFileSize(input, output);

                using (var reader = new iTextSharp.text.pdf.PdfReader(output))
                    Assert.Equal(3, reader.NumberOfPages);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AReportPdfThatCannotBeReadIsNotTakenAsCopied()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // report.tmp.pdf is never created here; ThrowsAny passes for IOException or any
                // type derived from it.
                Assert.ThrowsAny<IOException>(() => PDFUtils.MinimizePdfFileSize(Path.Combine(dir, "report.tmp.pdf"), Path.Combine(dir, "report.pdf")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
