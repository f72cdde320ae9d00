/*
 * Holds one RSS channel: its title, link and description, serialized as XML attributes, and its
 * list of items. A channel counts as empty when it has no items.
 */
using AppUtility;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Manager.Main.Rss
{
  public class RssChannel
  {
    /// <summary>
    /// One instance shared by every caller of Empty, and its item list is mutable.
    /// </summary>
    static readonly RssChannel _empty = new RssChannel();

    string _title;
    string _link;
    string _description;
    ListRssFeedItem _rssItems = new ListRssFeedItem();

    public static RssChannel Empty { get { return _empty; } }
    /// <summary>
    /// Only the item count matters, so a channel with a title but no items still counts as empty.
    /// </summary>
    public bool IsEmpty { get { return _rssItems.Count == 0; } }

    [XmlAttribute]
    public string Title
    {
      get { return _title; }
      set { _title = value; }
    }
    [XmlAttribute]
    public string Link
    {
      get { return _link; }
      set { _link = value; }
    }
    [XmlAttribute]
    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }

    public ListRssFeedItem RssItems
    {
      get { return _rssItems; }
    }

    public RssChannel Clone()
    {
      // The new list copies item references, so both channels share the same RssItem objects.
      return new RssChannel(Title, Description, Link,
        new List<RssItem>(RssItems));
    }

    public RssChannel() { }

    public RssChannel(string title, string description, string link,
      IEnumerable<RssItem> items)
    {
      this._title = title;
      this._description = description;
      this._link = link;
      // A null items argument makes AddRange throw ArgumentNullException.
      _rssItems.AddRange(items);
    }
  }
}
