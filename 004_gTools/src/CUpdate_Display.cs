using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Library update page: shows which local libraries have missing or out-of-date files. The
    /// download itself is not available in this version, so KillApplication_Event and
    /// RefreshScreen_Event are never raised yet.
    /// </summary>
    public class CUpdate_Display : UserControl
    {
        public event KillApplication_Delegate KillApplication_Event;
        public event RefreshScreen_Delegate RefreshScreen_Event;

        private CConfigData ConfigData;
        private Label lb_Status;

        public CUpdate_Display(CConfigData c)
        {
            ConfigData = c;
            lb_Status = new Label() { Dock = DockStyle.Fill, Padding = new Padding(10) };
            Controls.Add(lb_Status);
            Controls.Add(new Label() { Text = "Library Update", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
            InitializeTab();
        }

        public void InitializeTab()
        {
            string text = "Local library status:\r\r";
            text += Status("IR Library", ConfigData.IRLibrary);
            text += Status("Serial Library", ConfigData.SerialLibrary);
            text += Status("Language Library", ConfigData.LanguageLibrary);
            text += Status("Firmware Library", ConfigData.FirmwareLibrary);
            text += Status("Icon Library", ConfigData.IconLibrary);
            text += Status("Help Library", ConfigData.HelpLibrary);
            if (ConfigData.ManualLibrary != null)
                text += "Manual Library: " + (ConfigData.ManualLibrary.AnyMissingFiles() ? "missing or out-of-date files" : "up to date") + "\r";
            text += "\rDownloading library updates is not available in this version of g!Tools.";
            lb_Status.Text = text;
        }

        private string Status(string name, CBaseLibrary library)
        {
            if (library == null)
                return name + ": not loaded\r";
            return name + ": " + (library.AnyMissingFiles() ? "missing or out-of-date files" : "up to date") + "\r";
        }

        /// <summary>
        /// Raised by ConfigData when the library version check ends, possibly off the UI thread.
        /// </summary>
        public void LibraryVersion_ResultsUploadComplete_Event()
        {
            if (InvokeRequired)
                BeginInvoke(new Action(InitializeTab));
            else
                InitializeTab();
        }

        public void CloseForm()
        {
        }
    }
}
