/*
 * Lazily lists the installed font families that can draw the Hangul character '모'. A
 * System.Drawing font supplies each family name, and a WPF glyph typeface checks whether that
 * family maps the character.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Media;

namespace Manager.Helpers
{
    public static class FontHelper
    {
        public static IEnumerable<System.Drawing.FontFamily> GetKoreanFonts()
        {
            var col = new InstalledFontCollection();

            foreach (System.Drawing.FontFamily fm in col.Families)
            {
                Font ft = new Font(fm, 12);
                if (HasCharacter(ft, '모'))
                    yield return fm;
                ft.Dispose();
            }
        }

        static bool HasCharacter(Font font, char character)
        {
            Typeface tf = new Typeface(font.FontFamily.Name);
            GlyphTypeface gf;
            // A family that WPF cannot resolve to a glyph typeface counts as not having the
            // character.
            return tf.TryGetGlyphTypeface(out gf) && gf.CharacterToGlyphMap.ContainsKey(character);
        }
    }
}
