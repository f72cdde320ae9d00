/*
 * Loads marketing links and a news feed from a dealer-specific web folder on two low-priority
 * background threads and reports each result through an event. ReadFeed is called separately. It
 * waits on syncEvent until marketing links are available, then downloads the first configured RSS
 * feed into a channel and raises RssParseCompleted. Events are raised on whichever thread did the
 * work, so handlers for loads started by Start run on background threads.
 */
using AppUtility;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading;
using Manager.Util;
using Manager.AppUtility;
using Manager.Main.News;

namespace Manager.Main.Rss
{
  public class RssManager
  {
    DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;
    private readonly AutoResetEvent mWaitForThread = new AutoResetEvent(false);
    MarketingLinks _links;
    NewsFeed _newsFeed;

    public event EventHandler<RssFeedArgument> RssParseCompleted;
    public event EventHandler<MarketingLinksArgument> MarketingLinksParseCompleted;
    public event EventHandler<NewsFeedArgument> NewsFeedParseCompleted;

    /// <summary>
    /// Manual-reset, so once set it stays signaled and every later ReadFeed call proceeds at once.
    /// </summary>
    ManualResetEvent syncEvent = new ManualResetEvent(false);

    public RssManager() { }

    public void Start()
    {
      // When neither panel is allowed, nothing is loaded and no event fires.
      if (!DealerSpecificProperties.VideoPanelAllowed && !DealerSpecificProperties.NewsPanelAllowed)
        return;

      new Thread(ReadMarketingSettings) { Priority = ThreadPriority.Lowest, IsBackground = true }.Start();
      new Thread(ReadNewsFeed) { Priority = ThreadPriority.Lowest, IsBackground = true }.Start();
    }

    void OnRssFeedCompleted(RssFeedArgument _rssItems)
    {
      if (RssParseCompleted != null)
        RssParseCompleted(this, _rssItems);
    }

    void OnMarketingLinksParseCompleted(MarketingLinksArgument _links)
    {
      if (MarketingLinksParseCompleted != null)
        MarketingLinksParseCompleted(this, _links);
    }

    void OnNewsFeedParseCompleted(NewsFeedArgument _links)
    {
      if (NewsFeedParseCompleted != null)
        NewsFeedParseCompleted(this, _links);
    }

    public void ReadFeed()
    {
      // Has no timeout: it returns only after syncEvent is set, which follows a successful
      // marketing-links parse.
      syncEvent.WaitOne();
      // With no RSS feeds configured, no channel is built and RssParseCompleted does not fire.
      if (!_links.RssFeeds.Any())
        return;

      RssChannel channel = new RssChannel();
      ListRssFeedItem items = new ListRssFeedItem();

      try
      {
        var httpWebRequest = WebRequest.Create(_links.RssFeeds.First().Link);

        using (var ds = new DataSet())
        {
          channel.Title = ds.DataSetName;
          channel.Link = _links.RssFeeds.First().Link;

          try
          {
            ds.ReadXml(httpWebRequest.GetResponse().GetResponseStream());
          }
          catch
          {
            // A failed request or unreadable XML ends ReadFeed without raising the event.
            return;
          }


          // Rows missing a column or holding non-numeric ids are logged and skipped, and the
          // remaining rows are still read.
          foreach (DataRow row in ds.Tables["item"].Rows)
          {
            try
            {
              // PublishDate is not filled, so it keeps DateTime's default value.
              items.Add(new RssItem()
              {
                ChannelId = Convert.ToInt32(row["channel_Id"]),
                Description = Convert.ToString(row["description"]),
                ItemId = Convert.ToInt32(row["item_Id"]),
                Link = Convert.ToString(row["link"]),
                Title = Util.MString.StripHTML(Convert.ToString(row["title"])),
              });
            }
            catch (Exception se)
            {
              MLogger.WriteTrace("Can not read RSS feed --  " + row.ItemArray[0]);
            }
          }

        }
      }
      catch (Exception e)
      {
        MLogger.WriteTrace("Cann not connect to RSS feed");
      }

      // Also reached after the outer catch, so subscribers may receive a channel with no items.
      channel.RssItems.AddRange(items);
      OnRssFeedCompleted(new RssFeedArgument(channel));
    }

    public void ReadMarketingSettings()
    {
      try
      {
        // The URL is the marketing folder, followed by the application's code and then the file
        // name.
        var xDoc = HttpRequestHelper.GetXDocument(DealerSpecificProperties.MarketingSettingFolder + ApplicationInfoBase.Current.MesmKopaKoda + "/MarketingLinks.xml");
        if (xDoc == null)
        {
          // Failure is signalled by raising the event with a null argument, and syncEvent stays
          // unset.
          OnMarketingLinksParseCompleted(null);
          return;
        }

        _links = new MarketingLinks(xDoc);
        // Set before the event is raised, so a waiting ReadFeed can continue.
        syncEvent.Set();
        OnMarketingLinksParseCompleted(new MarketingLinksArgument(_links));
      }
      catch (Exception e)
      {
        MLogger.WriteError("Can not RSS Feed", e);
        OnMarketingLinksParseCompleted(null);
      }
    }

    public void ReadNewsFeed()
    {
      try
      {
        var xDoc = HttpRequestHelper.GetXDocument(DealerSpecificProperties.MarketingSettingFolder + ApplicationInfoBase.Current.MesmKopaKoda + "/NewsFeed/News.xml");
        if (xDoc == null)
        {
          OnNewsFeedParseCompleted(null);
          return;
        }

        _newsFeed = new NewsFeed(xDoc);
        // Sets syncEvent only if marketing links are already loaded; a second Set on a
        // ManualResetEvent has no further effect.
        if (_links != null)
          syncEvent.Set();
        OnNewsFeedParseCompleted(new NewsFeedArgument(_newsFeed));
      }
      catch (Exception e)
      {
        MLogger.WriteError("Can not RSS Feed", e);
        OnNewsFeedParseCompleted(null);
      }
    }
  }
}
