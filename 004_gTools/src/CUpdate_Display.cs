using System;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;

namespace gTools
{
    /// <summary>
    /// Library update page: each library with its state (catalog against the server's version,
    /// files missing or out of date) and those files, checked. "Download" rebuilds the out-of-date
    /// catalogs, fetches the checked files with CUpdate_Download, reloads the libraries and then
    /// raises RefreshScreen_Event so the page is built anew. KillApplication_Event is for closing
    /// the program to install a new version of it; no installer is fetched in this version, so it
    /// is not raised.
    /// </summary>
    public class CUpdate_Display : UserControl
    {
        public event KillApplication_Delegate KillApplication_Event;
        public event RefreshScreen_Delegate RefreshScreen_Event;

        private CConfigData ConfigData;
        private TreeControl tc_Libraries;
        private Label lb_Status;
        private Button bt_Check;
        private Button bt_Download;

        public CUpdate_Display(CConfigData c)
        {
            ConfigData = c;
            tc_Libraries = new TreeControl() { Dock = DockStyle.Fill };
            lb_Status = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            bt_Check = new Button() { Text = "Check Status", Dock = DockStyle.Right, Width = 110 };
            bt_Download = new Button() { Text = "Download", Dock = DockStyle.Right, Width = 110 };
            bt_Check.Click += new EventHandler(bt_Check_Click);
            bt_Download.Click += new EventHandler(bt_Download_Click);
            Panel buttons = new Panel() { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            buttons.Controls.AddRange(new Control[] { lb_Status, bt_Check, bt_Download });
            Controls.Add(tc_Libraries);
            Controls.Add(buttons);
            Controls.Add(new Label() { Text = "Library Update", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
            InitializeTab();
        }

        /// <summary>
        /// Lists the libraries from their last check and load, and sets the navigator's update flag
        /// to match.
        /// </summary>
        public void InitializeTab()
        {
            ConfigData.InitializeLibrary(DisplayType.Icon);
            tc_Libraries.Nodes.Clear();
            bool current = ConfigData.GetLibraryVersionResult(LibraryType.Application);
            if (!current)
            {
                tc_Libraries.Nodes.Add(new Node("g!Tools " + Application.ProductVersion + ": a newer version is available"));
            }
            current &= AddLibrary("IR Library", DisplayType.IR, LibraryType.IR, ConfigData.IRLibrary.DisplayMissingFiles);
            current &= AddLibrary("Serial Library", DisplayType.Serial, LibraryType.Serial, ConfigData.SerialLibrary.DisplayMissingFiles);
            current &= AddLibrary("Language Library", DisplayType.Language, LibraryType.Language, ConfigData.LanguageLibrary.DisplayMissingFiles);
            current &= AddLibrary("Firmware Library", DisplayType.Firmware, LibraryType.Firmware, ConfigData.FirmwareLibrary.DisplayMissingFiles);
            current &= AddLibrary("Icon Library", DisplayType.Icon, LibraryType.Icon, ConfigData.IconLibrary.DisplayMissingFiles);
            current &= AddLibrary("Help File Library", DisplayType.Help, LibraryType.Help, ConfigData.HelpLibrary.DisplayMissingFiles);
            current &= AddLibrary("Manuals", DisplayType.Manuals, LibraryType.Catalog, ConfigData.ManualLibrary.DisplayMissingFiles);
            lb_Status.Text = current ? "All libraries are up to date." : "Press Download to update the checked files and the out-of-date catalogs.";
            bt_Check.Enabled = true;
            if (ConfigData.uc_MainNavigation != null)
            {
                ConfigData.uc_MainNavigation.SetupdateStatus(current);
            }
        }

        /// <summary>
        /// Adds the library's node (Tag: its DisplayType) with its missing and out-of-date files
        /// below; true when the library is up to date.
        /// </summary>
        private bool AddLibrary(string name, DisplayType display, LibraryType type, Action<Node> listFiles)
        {
            Node node = new Node(name);
            node.Tag = display;
            listFiles(node);
            bool catalog = ConfigData.GetLibraryVersionResult(type);
            int files = node.Nodes.Count;
            string state = catalog ? "" : "catalog out of date";
            if (files > 0) state += (catalog ? "" : ", ") + files + " file(s) missing or out of date";
            node.Text = name + ": " + ((state == "") ? "up to date" : state);
            node.Visible = true;
            tc_Libraries.Nodes.Add(node);
            node.Expand();
            return catalog && (files == 0);
        }

        private void bt_Check_Click(object sender, EventArgs e)
        {
            bt_Check.Enabled = false;
            lb_Status.Text = "Checking the library versions...";
            ConfigData.CheckLibraryStatus();
        }

        private void bt_Download_Click(object sender, EventArgs e)
        {
            if (ConfigData.GetNumberOfOutDateLibraries() > 0)
            {
                lb_Status.Text = "Rebuilding the library catalogs...";
                lb_Status.Refresh();
                ConfigData.DownloadLibraryXMLFiles();
                InitializeTab();
            }
            foreach (Node node in tc_Libraries.Nodes)
            {
                if ((node.Tag is DisplayType) && AnyChecked(node))
                {
                    using (CUpdate_Download download = new CUpdate_Download(ConfigData, node, false, false))
                    {
                        download.ShowDialog(this);
                    }
                }
            }
            ConfigData.IRLibrary.Load();
            ConfigData.SerialLibrary.Load();
            ConfigData.LanguageLibrary.Load();
            ConfigData.FirmwareLibrary.Load();
            ConfigData.IconLibrary.Load();
            ConfigData.HelpLibrary.Load();
            ConfigData.ManualLibrary.Load();
            if (RefreshScreen_Event != null)
            {
                BeginInvoke(RefreshScreen_Event);
            }
            else
            {
                InitializeTab();
            }
        }

        private static bool AnyChecked(Node node)
        {
            foreach (Node file in node.Nodes)
            {
                if (file.Checked) return true;
            }
            return false;
        }

        /// <summary>
        /// Raised by ConfigData when the library version check ends.
        /// </summary>
        public void LibraryVersion_ResultsUploadComplete_Event()
        {
            if (InvokeRequired)
                BeginInvoke(new Action(InitializeTab));
            else
                InitializeTab();
        }

        /// <summary>
        /// Called before the page is disposed; it holds nothing that needs closing.
        /// </summary>
        public void CloseForm()
        {
        }
    }
}
