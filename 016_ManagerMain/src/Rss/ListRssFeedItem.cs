/*
 * Renders up to the first five RSS items as an HTML fragment. Each item gets its publish date in
 * italics, its title as a bold link in a sized font, then its description and a blank line.
 */
using System.ComponentModel;
using System.Text;
using ResourceDealer.Properties;
using System.Collections.Generic;
using System.Linq;
using AppUtility;

namespace Manager.Main.Rss
{
  public class ListRssFeedItem : List<RssItem>
  {
    public string createHTML()
    {
      RssItem item = null;
      StringBuilder _text = new StringBuilder();

      using (DevHtmlTags tags = new DevHtmlTags())
      {
        // Stops at five items or at the end of the list, whichever comes first; an empty list
        // yields an empty string.
        for (int i = 0; i < 5 && i < Count; ++i)
        {
          item = this[i];
          item.PublishDate.ToString("D");
          _text.Append(tags[HtmlTagNames.Italic].ToHtml(item.PublishDate.ToString("D")));
          _text.AppendLine(tags[HtmlTagNames.LineBreak].ToHtml());
          _text.Append(tags[HtmlTagNames.Bold].StartTag);
          // The size start tag is used as a format string and filled with 10.
          _text.Append(string.Format(tags[HtmlTagNames.Size].StartTag, 10));
          // Braces in the title are doubled, the escape composite format strings use for literal
          // braces; a null title passes through as null.
          _text.Append(tags[HtmlTagNames.Link].ToHtml(item.Title != null ? item.Title.Replace("{", "{{").Replace("}", "}}") : item.Title, item.Link));
          _text.Append(string.Format(tags[HtmlTagNames.Size].EndTag));
          _text.Append(tags[HtmlTagNames.Bold].EndTag);
          _text.AppendLine(tags[HtmlTagNames.LineBreak].ToHtml());
          // The description is appended as is, without escaping.
          _text.Append(item.Description);
          _text.AppendLine(tags[HtmlTagNames.LineBreak].ToHtml());
          _text.AppendLine(tags[HtmlTagNames.LineBreak].ToHtml());
        }
      }
      return _text.ToString();
    }
  }
}
