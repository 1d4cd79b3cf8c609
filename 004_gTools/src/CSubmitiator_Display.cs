using System.Drawing;
using System.Windows.Forms;
using SyroTix;

namespace gTools
{
    /// <summary>
    /// Review queue for IR and serial files that users submitted (post or reject). The queue is not
    /// read in this version.
    /// </summary>
    public class CSubmitiator_Display : UserControl
    {
        private CConfigData ConfigData;
        private CUniversalCommands UniversalCommands;

        public CSubmitiator_Display(CConfigData c, CUniversalCommands u)
        {
            ConfigData = c;
            UniversalCommands = u;
            Controls.Add(new Label() { Text = "IR and serial files submitted by users are reviewed here, then posted to the library or rejected.\r\rThe review queue is not available in this version of g!Tools.", Dock = DockStyle.Fill, Padding = new Padding(10) });
            Controls.Add(new Label() { Text = "Submitted Files", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
        }

        public void Closing()
        {
        }
    }
}
