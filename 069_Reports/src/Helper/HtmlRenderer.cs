/*
 * Lays out rich text word by word, using bold or regular font per word. Render draws directly on a
 * GDI+ Graphics. Print places one DevExpress text brick per word. Both parse the text with
 * Words.Parse, then move a pen position left to right. They wrap to the left edge when a word
 * would cross the right bound, and after any word ending in a line break.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DevExpress.XtraPrinting;
using Reports.Helper;
using static Reports.Components.CellRenderer;

namespace Reports.Helper
{
    public static class HtmlRenderer
    {
        /// <summary>
        /// The bold font is derived from f once per call, so every bold word shares one Font
        /// instance.
        /// </summary>
        public static void Render(Graphics g, string tekst, RectangleF rectangle, Font f, SolidBrush brush)
        {
            var w = Words.Parse(tekst);

            Font bolFont = new Font(f, FontStyle.Bold);
            Font getFont(Word x)
            {
                if (x.Bold) return bolFont;
                return f;
            }

            PointF polozaj = new PointF(rectangle.Location.X, rectangle.Location.Y);

            float right = rectangle.Right;

            foreach (var word in w)
            {
                var size = g.MeasureString(word.Text, getFont(word));
                // Wrapping is checked before drawing: a word is moved down only if it would
                // overflow, so a word wider than the whole rectangle still draws from the left
                // edge and runs past it.
                if (size.Width + polozaj.X > right)
                {
                    polozaj.X = rectangle.Left;
                    // Line height here is always the regular font's height, even when the wrapped
                    // word is bold.
                    polozaj.Y += f.Height;
                }
                g.DrawString(word.Text, getFont(word), brush, polozaj);
                // The advance is the measured width of the drawn word, so any trailing space or
                // line-break character inside word.Text is part of the gap.
                polozaj.X = polozaj.X + g.MeasureString(word.Text, getFont(word)).Width;

                // A word carrying a trailing "\n" or "\r" forces a new line after it has been
                // drawn, so the next word starts at the left edge.
                if (word.Text.EndsWith("\n") || word.Text.EndsWith("\r"))
                {
                    polozaj.X = rectangle.Left;
                    polozaj.Y += f.Height;
                }
            }
        }

        /// <summary>
        /// Same layout as Render, but each word becomes its own brick, and the line step uses the
        /// height of the current word's font.
        /// </summary>
        public static void Print(BrickGraphics brickGraphics, IPrintingSystem printingSystem, string text, int borderOffsetX, int borderOffsetY, RectangleF bounds, float padding, CellAppearance cellAppearance)
        {
            var w = Words.Parse(text);

            Font bolFont = new Font(cellAppearance.Font, FontStyle.Bold);
            Font getFont(Word x)
            {
                if (x.Bold) return bolFont;
                return cellAppearance.Font;

            }

            PointF polozaj = new PointF(bounds.Location.X, bounds.Location.Y);

            float left = bounds.Left;
            float right = bounds.Right;

            foreach (var word in w)
            {
                var size = brickGraphics.MeasureString(word.Text, getFont(word));
                if (size.Width + polozaj.X > right)
                {
                    polozaj.X = left;
                    polozaj.Y += getFont(word).Height;
                }

                // Each brick spans from the current x to the right bound and has the full bounds
                // height; for bounds 10 to 110 and x = 40 the brick is 70 wide.
                RectangleF rB = new RectangleF(polozaj, new SizeF(bounds.Right - polozaj.X, bounds.Height));

                DrawBrick(brickGraphics, printingSystem, word.Text, borderOffsetX, borderOffsetY, rB, padding, cellAppearance, getFont(word));
                polozaj.X = polozaj.X + brickGraphics.MeasureString(word.Text, getFont(word)).Width;

                if (word.Text.EndsWith("\n") || word.Text.EndsWith("\r"))
                {
                    polozaj.X = left;
                    polozaj.Y += getFont(word).Height;
                }
            }
        }

        private static void DrawBrick(BrickGraphics brickGraphics, IPrintingSystem printingSystem, string text, int borderOffsetX, int borderOffsetY, RectangleF bounds, float padding, CellAppearance cellAppearance, Font f)
        {
            TextBrick brick = printingSystem.CreateTextBrick() as TextBrick;
            brick.Text = text;
            // Padding is rounded to whole units with Math.Round's default to-even rule, so 2.5
            // gives 2 and 3.5 gives 4; the existing Dpi is kept.
            brick.Padding = new PaddingInfo(Convert.ToInt32(Math.Round(padding)), brick.Padding.Dpi);
            brick.Font = f;
            brick.ForeColor = cellAppearance.Foreground;
            brick.BorderWidth = 0;
            brick.BackColor = Color.Transparent;
            brick.Size = new SizeF(bounds.Width, bounds.Height);
            brick.StringFormat = BrickStringFormat.Create(TextAlignment.TopLeft, cellAppearance.WordWrap);

            // The border offsets shift only the drawn position, not the coordinates used for
            // wrapping.
            brickGraphics.DrawBrick(brick, new RectangleF(bounds.X + borderOffsetX, bounds.Y + borderOffsetY, bounds.Width, bounds.Height));
        }
    }
}
