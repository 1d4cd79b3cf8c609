using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Registration page: shows the registration found at start-up (ConfigData.UserID, -1 when none).
    /// </summary>
    public class CRegistration_Display : UserControl
    {
        private CConfigData ConfigData;

        public CRegistration_Display(CConfigData c)
        {
            ConfigData = c;
            string text = ConfigData.UserID > 0
                ? "This PC is registered. User ID: " + ConfigData.UserID.ToString()
                : "No registration was found for this PC at start-up (or the registration server could not be reached).";
            text += "\r\rEditing the registration details is not available in this version of g!Tools.";
            Controls.Add(new Label() { Text = text, Dock = DockStyle.Fill, Padding = new Padding(10) });
            Controls.Add(new Label() { Text = "Registration", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
        }

        public void Closing()
        {
        }
    }
}
