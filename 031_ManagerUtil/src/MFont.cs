/*
 * Shrinks a font so a string fits a given width, as a WinForms Font measured by TextRenderer, as a
 * PDFsharp XFont measured by an XGraphics, or as a bare size, and also maps FontStyle flags to
 * XFontStyleEx. Each scaling method multiplies the size by width over measured width only when
 * that ratio is below 1, so fonts never grow, and applies a lower bound only when the delimiter
 * occurs inside the text.
 */
using PdfSharp.Drawing;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Manager.Util
{
    public static class MFont
    {
        /// <summary>
        /// Size max cela co chu
        /// </summary>
        /// <param name="width"></param>
        /// <param name="font"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static Font ScaleFont(int width, Font font, string text, char delimiter, float minFontSize)
        {
            // Null or empty text returns the input font object itself, and nothing is measured.
            if (string.IsNullOrEmpty(text))
            {
                return font;
            }

            bool isSplit = false;
            // Trimming first means a delimiter only at either end does not count: with ';', text
            // ";ab;" leaves isSplit false while "a;b" sets it.
            if (text.Trim(delimiter).Contains(delimiter))
            {
                isSplit = true;
            }

            Size textSize = TextRenderer.MeasureText(text, font);

            var percentRatio = (float)width / (float)textSize.Width;

            // Example: width 100, measured width 200 and size 12 give ratio 0.5 and size 6; a
            // measured width of 0 gives an infinite ratio, which keeps the size.
            var newSize = percentRatio < 1 ? (font.Size * percentRatio) : font.Size;

            // With minFontSize 8, that size 6 rises to 8 only for split text such as "a;b";
            // unsplit text keeps 6 even below the minimum.
            if (newSize < minFontSize && isSplit)
            {
                newSize = minFontSize;
            }

            return new Font(font.FontFamily, (float)newSize, font.Style);
        }

        public static Font ScaleFont(int width, Font font, string text, float minFontSize)
        {
            // Passing '\0' means the minimum applies only if the text holds a NUL character inside
            // it.
            return MFont.ScaleFont(width, font, text, '\0', minFontSize);
        }

        public static XFont ScaleFont(double width, XGraphics xGraphic, XFont font, string text, char delimiter, float minFontSize)
        {
            if (string.IsNullOrEmpty(text))
            {
                return font;
            }

            bool isSplit = false;
            if (text.Trim(delimiter).Contains(delimiter))
            {
                isSplit = true;
            }

            var textSize = xGraphic.MeasureString(text, font);

            // Same ratio rule as the Font overload, with width compared directly to the XGraphics
            // measurement, so both must be in the same units.
            var percentRatio = (float)width / (float)textSize.Width;

            var newSize = percentRatio < 1 ? (font.Size * percentRatio) : font.Size;

            if (newSize < minFontSize && isSplit)
            {
                newSize = minFontSize;
            }

            // The rebuilt XFont keeps the family name, style and PDF options of the input.
            return new XFont(font.FontFamily.Name, (float)newSize, font.Style, font.PdfOptions);
        }

        /// <summary>
        /// Lấy size font max cho chiều rộng w
        /// </summary>
        /// <param name="width"></param>
        /// <param name="font"></param>
        /// <param name="text"></param>
        public static float ScaleFontSize(int width, Font font, string text, char delimiter, float minFontSize)
        {
            if (string.IsNullOrEmpty(text))
            {
                return font.Size;
            }

            bool isSplit = false;
            if (text.Trim(delimiter).Contains(delimiter))
            {
                isSplit = true;
            }

            Size textSize = TextRenderer.MeasureText(text, font);

            var percentRatio = (float)width / (float)textSize.Width;

            // Gives the size the Font overload of ScaleFont would use, without creating a Font.
            var newSize = percentRatio < 1 ? (font.Size * percentRatio) : font.Size;

            if (newSize < minFontSize && isSplit)
            {
                newSize = minFontSize;
            }

            return (float)newSize;
        }

        public static XFontStyleEx ToXFontStyleEx(this FontStyle style)
        {
            XFontStyleEx xStyle = XFontStyleEx.Regular;

            // Single flags match a case directly; combinations such as Bold | Italic miss every
            // case and are OR-ed bit by bit in default.
            switch (style)
            {
                case FontStyle.Italic:
                    xStyle = XFontStyleEx.Italic;
                    break;

                case FontStyle.Bold:
                    xStyle = XFontStyleEx.Bold;
                    break;

                case FontStyle.Underline:
                    xStyle = XFontStyleEx.Underline;
                    break;

                case FontStyle.Strikeout:
                    xStyle = XFontStyleEx.Strikeout;
                    break;

                // Regular, with no bits set, also lands here and stays Regular.
                default:
                    if ((style & FontStyle.Bold) != 0) xStyle |= XFontStyleEx.Bold;
                    if ((style & FontStyle.Italic) != 0) xStyle |= XFontStyleEx.Italic;
                    if ((style & FontStyle.Underline) != 0) xStyle |= XFontStyleEx.Underline;
                    if ((style & FontStyle.Strikeout) != 0) xStyle |= XFontStyleEx.Strikeout;
                    break;
            }

            return xStyle;
        }
    }
}
