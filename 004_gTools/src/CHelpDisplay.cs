using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Help page: shows the help file selected in the tree (a file in LocalHelpFolder) and opens
    /// it in the system's viewer. SetFile("close") drops the selection.
    /// </summary>
    public class CHelpDisplay : UserControl
    {
        private CConfigData ConfigData;
        private string m_SelectedFile = "";
        private string FullPath = "";
        private Label lb_File;
        private Button bt_Open;

        public CHelpDisplay(CConfigData c)
        {
            ConfigData = c;
            lb_File = new Label() { Dock = DockStyle.Top, Height = 60, Padding = new Padding(10) };
            bt_Open = new Button() { Text = "Open Help File", Location = new Point(10, 95), Width = 140, Height = 28 };
            bt_Open.Click += new EventHandler(bt_Open_Click);
            Controls.Add(bt_Open);
            Controls.Add(lb_File);
            Controls.Add(new Label() { Text = "Help", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
            SetFile("close", false);
        }

        public string SelectedFile { get { return m_SelectedFile; } }

        public void SetFile(string filename, bool editable)
        {
            m_SelectedFile = filename == "close" ? "" : filename;
            FullPath = "";
            if (m_SelectedFile != "")
            {
                foreach (string path in new string[] { m_SelectedFile, ConfigData.LocalHelpFolder + m_SelectedFile, ConfigData.LocalHelpFolder + m_SelectedFile.Substring(m_SelectedFile.LastIndexOf('\\') + 1) })
                {
                    if (File.Exists(path))
                    {
                        FullPath = path;
                        break;
                    }
                }
            }
            if (m_SelectedFile == "")
                lb_File.Text = "Select a help file in the library tree.";
            else
                lb_File.Text = m_SelectedFile + (FullPath == "" ? "\r\rThis help file has not been downloaded yet." : "");
            bt_Open.Enabled = FullPath != "";
        }

        private void bt_Open_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo(FullPath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open Help File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
