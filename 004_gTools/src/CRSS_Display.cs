/*
 * Fetches an RSS feed in the background and lists its items. GetRSS aborts any pending request,
 * keeps the new one in Request and starts it. The callback loads the XML off the UI thread and
 * passes it through BeginInvoke to ShowFeed, which runs only if that request is still current.
 * Closing aborts and forgets the pending request, so late results are dropped.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace gTools
{
    /// <summary>
    /// News (RSS) page: fetches the RSS 2.0 feed at ConfigData.URL_RSS in the background when first
    /// shown and on each GetRSS (every revisit), and lists its items; the selected item's text and
    /// link are shown below the list.
    /// </summary>
    public class CRSS_Display : UserControl
    {
        private CConfigData ConfigData;
        private Label lb_Title;
        private Label lb_Status;
        private ListView lv_Items;
        private TextBox tb_Text;
        /// <summary>
        /// The request in flight, or null when there is none; callbacks compare against it to
        /// discard stale results.
        /// </summary>
        private WebRequest Request;

        public CRSS_Display(CConfigData c)
        {
            ConfigData = c;
            lv_Items = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            lv_Items.Columns.Add("Date", 180);
            lv_Items.Columns.Add("Title", 600);
            lv_Items.SelectedIndexChanged += delegate
            {
                // The Tag holds the description and link text built in ShowFeed; with no selection
                // the box is emptied.
                tb_Text.Text = lv_Items.SelectedItems.Count > 0 ? (string)lv_Items.SelectedItems[0].Tag : "";
            };
            tb_Text = new TextBox() { Dock = DockStyle.Bottom, Height = 160, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            lb_Status = new Label() { Dock = DockStyle.Bottom, Height = 24, Padding = new Padding(10, 4, 0, 0) };
            lb_Title = new Label() { Text = "News", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) };
            // Later-added docked controls take their edges first, so the list added first fills
            // what the bottom and top bars leave.
            Controls.Add(lv_Items);
            Controls.Add(tb_Text);
            Controls.Add(lb_Status);
            Controls.Add(lb_Title);
            Load += delegate { GetRSS(); };
        }

        public void GetRSS()
        {
            // Aborting the earlier request first makes its callback fail; because Request has
            // changed, that callback then shows nothing.
            Closing();
            lv_Items.Items.Clear();
            tb_Text.Text = "";
            lb_Status.Text = "Reading the news from " + ConfigData.URL_RSS + " ...";
            WebRequest request;
            try
            {
                // Create throws for a malformed or unsupported address, and the error is reported
                // in the status line instead.
                request = WebRequest.Create(ConfigData.URL_RSS);
            }
            catch (Exception ex)
            {
                lb_Status.Text = "The news feed could not be read: " + ex.Message;
                return;
            }
            Request = request;
            request.BeginGetResponse(delegate (IAsyncResult result)
            {
                XmlDocument feed = new XmlDocument();
                string error = null;
                try
                {
                    // Runs on a background thread; an aborted or failed request throws here, and
                    // its message is kept for the UI thread.
                    using (WebResponse response = request.EndGetResponse(result))
                        feed.Load(response.GetResponseStream());
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
                try
                {
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        // The captured request equals Request only if no later GetRSS or Closing
                        // came in between.
                        if (request == Request) ShowFeed(feed, error);
                    }));
                }
                catch (InvalidOperationException)
                {
                    // The page was closed meanwhile.
                }
            }, null);
        }

        private void ShowFeed(XmlDocument feed, string error)
        {
            Request = null;
            XmlNodeList items = feed.SelectNodes("/rss/channel/item");
            // A well-formed document without an rss/channel element is also reported as an error.
            if (error == null && feed.SelectSingleNode("/rss/channel") == null) error = "it is not an RSS feed";
            if (error != null)
            {
                lb_Status.Text = "The news feed could not be read: " + error;
                return;
            }
            lb_Title.Text = NodeText(feed.DocumentElement, "channel/title", "News");
            foreach (XmlNode item in items)
            {
                DateTime date;
                string published = NodeText(item, "pubDate", "");
                // Parsed dates are shown in a fixed sortable format; otherwise the feed's own text
                // is shown as given.
                if (DateTime.TryParse(published, out date)) published = date.ToString("yyyy-MM-dd HH:mm");
                lv_Items.Items.Add(new ListViewItem(new string[] { published, NodeText(item, "title", "") })
                {
                    // The multiline TextBox breaks lines only on CRLF, so bare newlines are
                    // widened; the link follows after a blank line.
                    Tag = NodeText(item, "description", "").Replace("\n", "\r\n") + "\r\n\r\n" + NodeText(item, "link", "")
                });
            }
            lb_Status.Text = items.Count.ToString() + " news item(s) from " + ConfigData.URL_RSS;
        }

        private static string NodeText(XmlNode node, string path, string defaultValue)
        {
            XmlNode found = node.SelectSingleNode(path);
            return found == null ? defaultValue : found.InnerText.Trim();
        }

        public void Closing()
        {
            if (Request != null) Request.Abort();
            Request = null;
        }
    }
}
