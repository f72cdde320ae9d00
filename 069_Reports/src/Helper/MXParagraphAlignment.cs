using DevExpress.Utils;
using PdfSharp.Drawing.Layout;

namespace Reports.Helper
{
    /// <summary>
    /// Alignment of an editor's text on the screen turned into the alignment of the text drawn
    /// for it on the PDF page.
    /// </summary>
    public static class MXParagraphAlignment
    {
        public static XParagraphAlignment ConvertToXParagraphAlignment(this HorzAlignment alignment)
        {
            switch (alignment)
            {
                case HorzAlignment.Center:
                    return XParagraphAlignment.Center;
                case HorzAlignment.Far:
                    return XParagraphAlignment.Right;
                default:
                    return XParagraphAlignment.Left;
            }
        }
    }
}
