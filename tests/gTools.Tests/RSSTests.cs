/*
 * Serves an RSS document from a local HttpListener on a background thread and checks that the RSS
 * page lists the feed's items and reports a feed that cannot be read. The listener answers only
 * /rss/news.xml with the feed, and every other path with 404. Wait pumps the message loop while
 * the page's status label still begins with Reading, which is how the test knows a fetch has
 * ended.
 */
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using gTools;
using Xunit;

namespace gTools.Tests
{
    [Collection("UI")]
    public class RSSTests
    {
        const string Feed = "<rss version=\"2.0\"><channel><title>Test News</title>"
            + "<item><title>First</title><description>One</description><pubDate>Mon, 02 Jun 2025 12:00:00 GMT</pubDate></item>"
            + "<item><title>Second</title><description>Two</description></item></channel></rss>";

        [Fact]
        public void PageListsTheFeedItemsAndReportsAMissingFeed()
        {
            using (HttpListener server = new HttpListener())
            using (Form form = new Form())
            {
                server.Prefixes.Add("http://127.0.0.1:6001/");
                server.Start();
                new Thread(() =>
                {
                    while (server.IsListening)
                    {
                        HttpListenerContext context;
                        // GetContext throws once the listener is closed by disposal, and that ends
                        // the thread.
                        try { context = server.GetContext(); } catch { return; }
                        byte[] body = Encoding.UTF8.GetBytes(Feed);
                        if (context.Request.Url.AbsolutePath == "/rss/news.xml") context.Response.OutputStream.Write(body, 0, body.Length);
                        else context.Response.StatusCode = 404;
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                CConfigData config = new CConfigData(new CListTree());
                config.URL_RSS = "http://127.0.0.1:6001/rss/news.xml";
                CRSS_Display page = new CRSS_Display(config);
                form.Controls.Add(page);
                form.Show();
                ListView list = page.Controls.OfType<ListView>().Single();
                Label status = page.Controls.OfType<Label>().First(l => l.Dock == DockStyle.Bottom);
                Wait(status);
                Assert.Equal(new[] { "First", "Second" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                // The first item's text begins with its pubDate as a year-month-day date; the
                // second item has no pubDate.
                Assert.Equal("2025-06-02", list.Items[0].Text.Substring(0, 10));

                config.URL_RSS = "http://127.0.0.1:6001/missing.xml";
                page.GetRSS();
                Wait(status);
                Assert.Empty(list.Items);
                Assert.Contains("could not be read", status.Text);
                page.Closing();
            }
        }

        static void Wait(Label status)
        {
            // Gives up after 500 rounds of 20 ms, about ten seconds, and returns without failing;
            // the assertions after it then catch a fetch that stalled.
            for (int i = 0; i < 500 && status.Text.StartsWith("Reading"); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
