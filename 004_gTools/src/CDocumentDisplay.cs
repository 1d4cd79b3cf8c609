using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// The page of the Manuals and Help libraries: the document chosen in the tree (a path below
    /// the library folder), what the library knows of it, and a button that hands it to the
    /// system's viewer. The page keeps no file open: SetFile("close") drops the selection, so an
    /// update can replace the file.
    /// </summary>
    public class CDocumentDisplay : UserControl
    {
        protected CConfigData ConfigData;
        private string Folder;
        private string Noun;
        private string m_SelectedFile = "";
        private string FullPath = "";
        private Label lb_File;
        private Button bt_Open;

        public CDocumentDisplay(CConfigData c, string title, string noun, string folder)
        {
            ConfigData = c;
            Noun = noun;
            Folder = folder;
            lb_File = new Label() { Dock = DockStyle.Top, Height = 150, Padding = new Padding(10) };
            bt_Open = new Button() { Text = "Open " + System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(noun), Location = new Point(10, 185), Width = 140, Height = 28 };
            bt_Open.Click += new EventHandler(bt_Open_Click);
            Controls.Add(bt_Open);
            Controls.Add(lb_File);
            Controls.Add(new Label() { Text = title, Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
            SetFile("close", false);
        }

        public string SelectedFile { get { return m_SelectedFile; } }

        public void SetFile(string filename, bool editable)
        {
            m_SelectedFile = filename == "close" ? "" : filename;
            FullPath = (m_SelectedFile != "") && File.Exists(Folder + m_SelectedFile) ? Folder + m_SelectedFile : "";
            if (m_SelectedFile == "")
                lb_File.Text = "Select a " + Noun + " in the library tree.";
            else
                lb_File.Text = Describe(m_SelectedFile) + (FullPath == "" ? "\n\nThis " + Noun + " has not been downloaded yet: see the Update page." : "");
            bt_Open.Enabled = FullPath != "";
        }

        /// <summary>The lines shown for a chosen file.</summary>
        protected virtual string Describe(string filename)
        {
            return filename;
        }

        /// <summary>
        /// Mono's shell execute runs the file itself (a document gives "Access denied"), so on
        /// Linux the desktop's opener, xdg-open, gets the file.
        /// </summary>
        protected virtual void Open(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + path.Replace('\\', '/') + "\"");
            else
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        private void bt_Open_Click(object sender, EventArgs e)
        {
            try
            {
                Open(FullPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, bt_Open.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
