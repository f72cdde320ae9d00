using System;
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

namespace Reports.Helper
{
    /// <summary>
    /// Word-wrapping text formatter for the PDF pages, like XTextFormatter but with its own line
    /// spacing: a percentage of the font's line height, or an absolute distance in points from one
    /// line to the next. PrepareDrawString lays the text out and measures it; DrawString(brush,
    /// format) then draws what was prepared.
    /// </summary>
    public class XTextFormatterEx2
    {
        public enum SpacingMode
        {
            Percentage,
            Absolute
        }

        public class LayoutOptions
        {
            public float Spacing { get; set; } = 100f;
            public SpacingMode SpacingMode { get; set; } = SpacingMode.Percentage;
        }

        private readonly XGraphics gfx;
        private readonly LayoutOptions options;
        private List<string> preparedLines = new List<string>();
        private XFont preparedFont;

        public XTextFormatterEx2(XGraphics gfx, LayoutOptions options)
        {
            this.gfx = gfx ?? throw new ArgumentNullException(nameof(gfx));
            this.options = options ?? new LayoutOptions();
        }

        public XRect LayoutRectangle { get; set; }

        public XParagraphAlignment Alignment { get; set; } = XParagraphAlignment.Left;

        /// <summary>
        /// Distance from one line to the next for the font.
        /// </summary>
        private double LineHeight(XFont font)
        {
            if (options.SpacingMode == SpacingMode.Absolute)
            {
                return options.Spacing;
            }
            return font.GetHeight() * options.Spacing / 100.0;
        }

        /// <summary>
        /// Breaks the text into lines that fit the width of the rectangle, at spaces where it can
        /// and inside a word where one word alone is too wide; line breaks in the text are kept.
        /// </summary>
        private List<string> BreakLines(string text, XFont font, double width)
        {
            var lines = new List<string>();
            foreach (var paragraph in (text ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                var line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (gfx.MeasureString(candidate, font).Width <= width || candidate.Length == 0)
                    {
                        line = candidate;
                        continue;
                    }
                    if (line.Length != 0)
                    {
                        lines.Add(line);
                    }
                    line = word;
                    while (line.Length > 1 && gfx.MeasureString(line, font).Width > width)
                    {
                        var fit = line.Length - 1;
                        while (fit > 1 && gfx.MeasureString(line.Substring(0, fit), font).Width > width)
                        {
                            fit--;
                        }
                        lines.Add(line.Substring(0, fit));
                        line = line.Substring(fit);
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Lays the text out in the rectangle and keeps it for DrawString(brush, format).
        /// lastFittingChar is the number of characters whose lines fit in the height of the
        /// rectangle (-1 when not even the first line fits); neededHeight is the height of all lines.
        /// </summary>
        public void PrepareDrawString(string text, XFont font, XRect layoutRectangle, out int lastFittingChar, out double neededHeight)
        {
            LayoutRectangle = layoutRectangle;
            preparedFont = font;
            preparedLines = BreakLines(text, font, layoutRectangle.Width);

            var lineHeight = LineHeight(font);
            neededHeight = preparedLines.Count * lineHeight;
            lastFittingChar = -1;
            var chars = 0;
            for (int i = 0; i < preparedLines.Count; i++)
            {
                if ((i + 1) * lineHeight > layoutRectangle.Height + 0.001)
                {
                    break;
                }
                chars += preparedLines[i].Length + (i == 0 ? 0 : 1);
                lastFittingChar = chars;
            }
        }

        /// <summary>
        /// Draws the text laid out by the last PrepareDrawString.
        /// </summary>
        public void DrawString(XBrush brush, XStringFormat format)
        {
            if (preparedFont == null)
            {
                return;
            }
            DrawLines(preparedLines, preparedFont, brush, LayoutRectangle, format);
        }

        public void DrawString(string text, XFont font, XBrush brush, XRect layoutRectangle)
        {
            DrawString(text, font, brush, layoutRectangle, XStringFormats.TopLeft);
        }

        public void DrawString(string text, XFont font, XBrush brush, XRect layoutRectangle, XStringFormat format)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            LayoutRectangle = layoutRectangle;
            DrawLines(BreakLines(text, font, layoutRectangle.Width), font, brush, layoutRectangle, format);
        }

        private void DrawLines(List<string> lines, XFont font, XBrush brush, XRect rect, XStringFormat format)
        {
            var lineHeight = LineHeight(font);
            var textHeight = lines.Count * lineHeight;
            var top = rect.Y;
            if (format != null && format.LineAlignment == XLineAlignment.Center)
            {
                top += (rect.Height - textHeight) / 2;
            }
            else if (format != null && format.LineAlignment == XLineAlignment.Far)
            {
                top += rect.Height - textHeight;
            }

            for (int i = 0; i < lines.Count; i++)
            {
                var x = rect.X;
                var width = gfx.MeasureString(lines[i], font).Width;
                if (Alignment == XParagraphAlignment.Center)
                {
                    x += (rect.Width - width) / 2;
                }
                else if (Alignment == XParagraphAlignment.Right)
                {
                    x += rect.Width - width;
                }
                gfx.DrawString(lines[i], font, brush, x, top + i * lineHeight, XStringFormats.TopLeft);
            }
        }
    }
}
