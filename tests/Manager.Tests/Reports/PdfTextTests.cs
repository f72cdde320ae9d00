using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Reports.Helper;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The formatter PdfCreatorHelper writes the page fields with: lines, absolute line spacing,
    /// and how much of the text fits the field height.
    /// </summary>
    public class PdfTextTests
    {
        [Theory]
        [InlineData("Insulation test passed", 100, 1, 22)]     // one line, fits
        [InlineData("Insulation\ntest\npassed", 100, 3, 22)]  // line breaks are kept
        [InlineData("Insulation\ntest\npassed", 30, 3, 15)]   // only two of the three lines fit the height
        [InlineData("Insulation\ntest\npassed", 5, 3, -1)]    // not even the first line fits
        public void FieldTextWrapsAndFits(string text, double height, int lines, int fittingChars)
        {
            PdfFontResolver.Register();
            var document = new PdfDocument();
            using (var gfx = XGraphics.FromPdfPage(document.AddPage()))
            {
                var formatter = new XTextFormatterEx2(gfx, new XTextFormatterEx2.LayoutOptions { Spacing = 12f, SpacingMode = XTextFormatterEx2.SpacingMode.Absolute });

                formatter.PrepareDrawString(text, new XFont("Arial", 10), new XRect(0, 0, 1000, height), out int chars, out double needed);

                Assert.Equal(lines * 12.0, needed, 3);
                Assert.Equal(fittingChars, chars);
                formatter.DrawString(XBrushes.Black, XStringFormats.TopLeft);
            }
        }
    }
}
