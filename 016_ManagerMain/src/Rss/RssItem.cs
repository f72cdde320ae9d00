/*
 * Plain data for one RSS entry, filled by RssManager.ReadFeed and rendered by ListRssFeedItem.
 */
using System;

namespace Manager.Main.Rss
{
  public class RssItem
  {
    public string Title { get; set; }
    public string Description { get; set; }
    public string Link { get; set; }
    public int ItemId { get; set; }
    public DateTime PublishDate { get; set; }
    public int ChannelId { get; set; }
  }
}
