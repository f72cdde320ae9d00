/*
 * Builds feeds of RssItem objects in memory, turns them into HTML with createHTML, and checks the
 * result by searching the HTML for each item's text.
 */
using System;
using System.Linq;
using Manager.Main.Rss;
using Xunit;

namespace Manager.Tests.MainWindow
{
    /// <summary>
    /// The welcome page's RSS news: the feed is turned into HTML with at most the first five items.
    /// </summary>
    public class RssNewsHtmlTests
    {
        [Theory]
        [InlineData(0, 0)]
        [InlineData(3, 3)]
        [InlineData(7, 5)]
        public void HtmlHoldsAtMostTheFirstFiveItems(int count, int shown)
        {
            var items = new ListRssFeedItem();
            // Day i of the month is the publish date. Counts stay at 7 or below, so each date is
            // valid.
            items.AddRange(Enumerable.Range(1, count).Select(i => new RssItem
            {
                Title = "News" + i, Link = "http://127.0.0.1/n" + i, Description = "Text" + i, PublishDate = new DateTime(2026, 1, i)
            }));

            string html = items.createHTML();

            // Items are counted by their descriptions found in the HTML. For example, 7 items in
            // give 5 descriptions found, and 0 items give an empty range and a count of 0.
            Assert.Equal(shown, Enumerable.Range(1, count).Count(i => html.Contains("Text" + i)));
        }

        [Fact]
        public void TitleWithCurlyBracesIsShownAsWritten()
        {
            var items = new ListRssFeedItem();
            items.Add(new RssItem { Title = "Set {A} news", Link = "http://127.0.0.1/n1", Description = "Text1", PublishDate = new DateTime(2026, 1, 1) });

            string html = items.createHTML();

            // The braces must come out as written, neither dropped nor taken as a placeholder.
            Assert.Contains("Set {A} news", html);
        }
    }
}
