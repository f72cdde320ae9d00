/*
 * Parses the marketing settings XML into named links: RSS feeds, video links and follow-us links,
 * plus an optional cloud location string. Each link element yields a NamedLink built from its Name
 * attribute and its text.
 */
using AppUtility;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Manager.Main.Rss
{

  public class MarketingLinks
  {
    XDocument xdoc;
    const string RootElementName = "Settings";

    public MarketingLinks(XDocument xdoc)
    {
      this.xdoc = xdoc;
      RssFeeds = new List<NamedLink>();
      VideoLinks = new List<NamedLink>();
      FollowUsLinks = new List<NamedLink>();

      parse(xdoc);
    }

    void parse(XDocument xdoc)
    {
      var rooElement = this.xdoc.Element(RootElementName);
      // The RssFeeds, Videos and FollowUsLinks sections are required. If any is missing, Element
      // returns null and the call throws NullReferenceException.
      RssFeeds.AddRange(rooElement.Element("RssFeeds").Elements("RssFeed").Select(x => new NamedLink(x)));
      VideoLinks.AddRange(rooElement.Element("Videos").Elements("Link").Select(x => new NamedLink(x)));
      FollowUsLinks.AddRange(rooElement.Element("FollowUsLinks").Elements("FollowLink").Select(x => new NamedLink(x)));
      // Unlike the link sections, CloudLocation may be absent, and then it stays null.
      CloudLocation = rooElement.Element("CloudLocation")?.Value;
    }

    public List<NamedLink> RssFeeds { get; set; }
    public List<NamedLink> VideoLinks { get; set; }
    public List<NamedLink> FollowUsLinks { get; set; }
    public string CloudLocation { get; set; }
  }

  public class NamedLink
  {
    XElement x;
    public NamedLink(XElement x)
    {
      this.x = x;
      // A missing Name attribute throws NullReferenceException; the link is the element's whole
      // text value.
      Name = x.Attribute("Name").Value;
      Link = x.Value;
    }

    public string Name { get; set; }
    public string Link { get; set; }
  }
}
