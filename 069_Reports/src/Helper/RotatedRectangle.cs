using System;
using System.Linq;
using PdfSharp.Drawing;

namespace Reports.Helper
{
    /// <summary>
    /// Turns a rectangle about a point, for text that is drawn into a rotated drawing space.
    /// </summary>
    public static class RotatedRectangle
    {
        /// <summary>
        /// Turns the four corners of rect by angle degrees about center and returns the rectangle
        /// that bounds them.
        /// </summary>
        public static XRect GetRotatedCorners(XRect rect, double angle, XPoint center)
        {
            double radians = angle * Math.PI / 180;
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);

            XPoint[] corners = { rect.TopLeft, rect.TopRight, rect.BottomRight, rect.BottomLeft };
            XPoint[] turned = corners.Select(p => new XPoint(center.X + (p.X - center.X) * cos - (p.Y - center.Y) * sin,
                                                             center.Y + (p.X - center.X) * sin + (p.Y - center.Y) * cos)).ToArray();

            double left = turned.Min(p => p.X);
            double top = turned.Min(p => p.Y);
            return new XRect(left, top, turned.Max(p => p.X) - left, turned.Max(p => p.Y) - top);
        }
    }
}
