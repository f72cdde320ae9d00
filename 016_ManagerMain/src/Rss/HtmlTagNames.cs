/*
 * Enumerates the HTML formatting tag kinds known to the Rss code.
 */
namespace Manager.Main.Rss
{
    public enum HtmlTagNames
    {
        LineBreak, Color, BackColor, Size, Bold, Italic, Strikethrought, Underline, Image, Link, NonBreakingSpaceCharacter
    }
}
