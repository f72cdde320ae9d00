using System.Drawing;
using System.Windows.Forms;

namespace Manager.ExtendedControls
{
    /// <summary>
    /// Text drawing for the owner-drawn lists (the empty text of ScrollableListView).
    /// </summary>
    public static class TextRendererExtended
    {
        /// <summary>
        /// Draws the text on one line from the given point.
        /// </summary>
        public static void DrawString(Graphics graphics, string text, Font font, Point point, Color color)
        {
            TextRenderer.DrawText(graphics, text, font, point, color, TextFormatFlags.NoPrefix);
        }
    }
}
