/*
 * Parses a news XML document into a list of items, each holding the title, description and link
 * text of one item element under News/Items.
 */
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Manager.Main.News
{
  public class NewsFeed
  {
    XDocument xdoc;
    const string RootElementName = "News";

    public NewsFeed(XDocument xdoc)
    {
      this.xdoc = xdoc;
      NewsFeedItems = new List<NewsFeedItem>();

      parse(xdoc);
    }
    void parse(XDocument xdoc)
    {
      // Reads the field rather than the parameter; both hold the same document. A missing News or
      // Items element makes the next line throw NullReferenceException.
      var rootElement = this.xdoc.Element(RootElementName);

      NewsFeedItems.AddRange(rootElement.Element("Items").Elements("item").Select(x => new NewsFeedItem(x)));
    }
    public List<NewsFeedItem> NewsFeedItems { get; set; }
  }

  public class NewsFeedItem
  {
    XElement x;
    public NewsFeedItem(XElement x)
    {
      this.x = x;
      // A missing child element leaves the matching property null.
      Title = x.Element("title")?.Value;
      Description = x.Element("description")?.Value;
      Link = x.Element("link")?.Value;
    }

    public string Title { get; set; }
    public string Description { get; set; }
    public string Link { get; set; }
  }
}
