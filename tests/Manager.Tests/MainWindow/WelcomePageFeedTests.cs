/*
 * Exercises the welcome page's feed reading against files served by CloudFixture. Put writes XML
 * under the fixture's static data root, and the test builds the matching URL from the server's
 * base address. HttpRequestHelper.GetXDocument fetches that URL for MarketingLinks and NewsFeed to
 * parse. A second test expects GetXDocument to return null both for a path with no file and for a
 * file that isn't well-formed XML.
 */
using System.IO;
using System.Linq;
using Manager.Main.News;
using Manager.Main.Rss;
using Manager.Tests.Cloud;
using Xunit;

namespace Manager.Tests.MainWindow
{
    /// <summary>
    /// The welcome page reads its marketing links and news from the dealer's marketing folder on
    /// the update server (here the local stand-in), as RssManager does.
    /// </summary>
    public class WelcomePageFeedTests
    {
        /// <summary>
        /// Names the per-product subfolder under marketing, used in both the file paths and the
        /// URLs.
        /// </summary>
        private const string ProductCode = "KOPA1";

        private static void Put(CloudFixture cloud, string path, string text)
        {
            // Files go below static in the data root, so a file put at "marketing/X/a.xml" is
            // fetched at BaseUrl + "marketing/X/a.xml"; the folder is created first because
            // WriteAllText won't create it.
            var file = Path.Combine(cloud.DataRoot, "static", path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        [Fact]
        public void ReadsMarketingLinksAndNewsFromTheMarketingFolder()
        {
            using (var cloud = new CloudFixture())
            {
                Put(cloud, "marketing/" + ProductCode + "/MarketingLinks.xml",
                    "<Settings><RssFeeds><RssFeed Name=\"Blog\">http://127.0.0.1/rss</RssFeed></RssFeeds>" +
                    "<Videos><Link Name=\"Intro\">http://127.0.0.1/intro</Link><Link Name=\"Reports\">http://127.0.0.1/reports</Link></Videos>" +
                    "<FollowUsLinks><FollowLink Name=\"Site\">http://127.0.0.1/</FollowLink></FollowUsLinks></Settings>");
                Put(cloud, "marketing/" + ProductCode + "/NewsFeed/News.xml",
                    "<News><Items><item><title>New firmware</title><description>Version 2</description><link>http://127.0.0.1/fw</link></item></Items></News>");
                string folder = cloud.Server.BaseUrl + "marketing/";

                var links = new MarketingLinks(HttpRequestHelper.GetXDocument(folder + ProductCode + "/MarketingLinks.xml"));
                var news = new NewsFeed(HttpRequestHelper.GetXDocument(folder + ProductCode + "/NewsFeed/News.xml"));

                // Video names must come back in document order; the document has no cloud location
                // element, so CloudLocation stays null.
                Assert.Equal(new[] { "Intro", "Reports" }, links.VideoLinks.Select(x => x.Name));
                Assert.Equal("http://127.0.0.1/rss", links.RssFeeds.Single().Link);
                Assert.Null(links.CloudLocation);
                Assert.Equal("New firmware", news.NewsFeedItems.Single().Title);
            }
        }

        [Theory]
        [InlineData("marketing/KOPA1/Missing.xml", null)]
        [InlineData("marketing/KOPA1/Broken.xml", "<Settings><unclosed></Settings>")]
        public void AMissingOrMalformedDocumentReadsAsNull(string path, string content)
        {
            using (var cloud = new CloudFixture())
            {
                // The missing-file row passes null content, so nothing is written and the server
                // has no such file.
                if (content != null)
                    Put(cloud, path, content);

                Assert.Null(HttpRequestHelper.GetXDocument(cloud.Server.BaseUrl + path));
            }
        }
    }
}
