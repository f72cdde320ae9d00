/*
 * Event argument types that carry a parsed RSS channel, marketing links or a news feed to
 * subscribers. RssManager raises the marketing and news events with null in place of an argument
 * when loading fails.
 */
using System;

namespace Manager.Main.Rss
{
  public class RssFeedArgument : EventArgs
  {
    public RssChannel RssChanel { get; set; }

    public RssFeedArgument(RssChannel items)
    {
      this.RssChanel = items;
    }
  }

  public class MarketingLinksArgument : EventArgs
  {
    public MarketingLinks MarketLinks { get; set; }
    public MarketingLinksArgument(MarketingLinks links)
    {
      this.MarketLinks = links;
    }
  }

  public class NewsFeedArgument : EventArgs
  {
    public News.NewsFeed NewsFeed { get; set; }
    public NewsFeedArgument(News.NewsFeed items)
    {
      this.NewsFeed = items;
    }
  }
}
