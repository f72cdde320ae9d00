using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.IO;

namespace Manager.IOUtils
{
    public class PDFUtils
    {
        //cReates a Filestream from pdf minimizing the size of the file.
        public static void MinimizePdfFileSize(string inPdf, string filename)
        {
            // PdfSmartCopy writes identical resources such as fonts or images only once, which is
            // where the size saving comes from. Errors are printed to the console and passed on, so
            // the caller knows when filename is not complete.
            try
            {
                Stream outfile = new FileStream(filename, FileMode.Create);
                try
                {
                using (Document document = new Document())
                {
                    using (PdfReader inPdfStream = new PdfReader(inPdf))
                    {
                        using (PdfSmartCopy pdfCopyProvider = new PdfSmartCopy(document, outfile))
                        {
                            document.Open();

                            for (int reader = 0; reader < inPdfStream.NumberOfPages; reader++)
                            {
                                // PdfReader numbers pages from 1.
                                PdfImportedPage page =
                                pdfCopyProvider.GetImportedPage(inPdfStream, reader + 1);
                                pdfCopyProvider.AddPage(page);
                            }
                        }
                    }
                }
                }
                finally
                {
                    outfile.Close();
                    outfile.Dispose();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

    }
}
