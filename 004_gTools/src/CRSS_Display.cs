using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// News (RSS) page. No feed is fetched in this version; GetRSS says so.
    /// </summary>
    public class CRSS_Display : UserControl
    {
        private CConfigData ConfigData;
        private Label lb_Text;

        public CRSS_Display(CConfigData c)
        {
            ConfigData = c;
            lb_Text = new Label() { Dock = DockStyle.Fill, Padding = new Padding(10) };
            Controls.Add(lb_Text);
            Controls.Add(new Label() { Text = "News", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
            GetRSS();
        }

        public void GetRSS()
        {
            lb_Text.Text = "News from the g!Tools feed is shown here.\r\rThe news feed is not available in this version of g!Tools.";
        }

        public void Closing()
        {
        }
    }
}
