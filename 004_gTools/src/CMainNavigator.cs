/*
 * Builds a column of page buttons from the Pages table, one per name and type pair, and reports
 * the pressed button's DisplayType through SetFile_Event. SetColors sets every button's color from
 * two pieces of shared state, the selected button and whether an update is needed. SetupdateStatus
 * changes that state from any thread by posting itself to the UI thread. StartupDisplay selects
 * the first page, so the host should subscribe to SetFile_Event before calling it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// The left button bar, one button per page. A press raises SetFile_Event with the page's
    /// DisplayType; the Update button turns orange while the libraries need updating.
    /// </summary>
    public class CMainNavigator : UserControl
    {
        // Page names and types in pairs, in the order of the buttons.
        private static readonly object[] Pages =
        {
            "My Systems", DisplayType.MySystemOverview,
            "Key Manager", DisplayType.MySystemKeyManager,
            "HL Service", DisplayType.HLService,
            "Network", DisplayType.Network,
            "IR Library", DisplayType.IR,
            "Serial Library", DisplayType.Serial,
            "Language", DisplayType.Language,
            "Firmware", DisplayType.Firmware,
            "Icons", DisplayType.Icon,
            "Manuals", DisplayType.Manuals,
            "Help", DisplayType.Help,
            "Update", DisplayType.Update,
            "Upload Resources", DisplayType.UploadResources,
            "Submissions", DisplayType.Submitiator,
            "Registration", DisplayType.Registration,
            "RSS News", DisplayType.RSS,
        };

        public event SelectedDisplay SetFile_Event;

        /// <summary>
        /// One button per pair, 16 for the table above. The table must have an even length and
        /// strictly alternate name and type.
        /// </summary>
        private Button[] Buttons = new Button[Pages.Length / 2];
        private Button bt_Update;
        private Button SelectedButton;
        private bool UpdateNeeded = false;
        private CConfigData m_ConfigData;

        public CMainNavigator()
        {
            // Docked to the top in reverse order, so the first page ends up on top.
            for (int i = Buttons.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.Text = (string)Pages[2 * i];
                button.Tag = Pages[2 * i + 1];
                button.Dock = DockStyle.Top;
                button.Height = 38;
                button.FlatStyle = FlatStyle.Flat;
                button.ForeColor = SystemColors.ControlText;
                button.Click += new EventHandler(Page_Click);
                this.Controls.Add(button);
                Buttons[i] = button;
                // Keeps the Update button so its text and color can change later.
                if ((DisplayType)button.Tag == DisplayType.Update)
                {
                    bt_Update = button;
                }
            }
            // Nothing is selected yet, so every button starts in the normal color.
            SetColors();
        }

        public CConfigData ConfigData
        {
            set { m_ConfigData = value; }
        }

        public void StartupDisplay()
        {
            SelectPage(Buttons[0]);
        }

        public void SetupdateStatus(bool upToDate)
        {
            // When called from another thread, the same call is posted to the UI thread and this
            // call returns at once.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<bool>(SetupdateStatus), upToDate);
                return;
            }
            UpdateNeeded = !upToDate;
            // The label tells the user whether an update is needed.
            bt_Update.Text = upToDate ? "Update" : "Update (needed)";
            SetColors();
        }

        private void Page_Click(object sender, EventArgs e)
        {
            SelectPage((Button)sender);
        }

        private void SelectPage(Button button)
        {
            SelectedButton = button;
            SetColors();
            if (SetFile_Event != null)
            {
                // The event is raised even when the pressed button is already selected.
                SetFile_Event((DisplayType)button.Tag);
            }
        }

        private void SetColors()
        {
            foreach (Button button in Buttons)
            {
                // The selected highlight takes precedence, so a selected Update button shows
                // yellow rather than orange.
                if (button == SelectedButton)
                {
                    button.BackColor = Color.FromArgb(255, 255, 192);
                }
                else if (button == bt_Update && UpdateNeeded)
                {
                    button.BackColor = Color.Orange;
                }
                else
                {
                    button.BackColor = SystemColors.Control;
                }
            }
        }
    }
}
