/*
 * Collects five text fields for a manual file. Browse fills the name, folder and date from an
 * OpenFileDialog choice, and fills the title from the file name when none was typed. OK closes the
 * dialog with OK only when the folder and name, joined by a backslash, point to an existing file;
 * the caller then reads the properties.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Picks the manual (PDF) to upload and asks for its title and version. Browse fills the file
    /// name, its folder (no trailing separator) and the file's time (en-US), as the catalog keeps it.
    /// </summary>
    public class CUploadManuals_GetFile : Form
    {
        private static readonly string[] Names = { "File name", "Title", "Version", "Date", "Folder" };
        /// <summary>
        /// Fields[i] holds Names[i], and the properties below index into this order.
        /// </summary>
        private TextBox[] Fields = new TextBox[Names.Length];

        public CUploadManuals_GetFile()
        {
            for (int i = 0; i < Names.Length; i++)
            {
                Label label = new Label();
                label.Text = Names[i];
                label.SetBounds(12, 15 + i * 28, 100, 20);
                Fields[i] = new TextBox();
                Fields[i].SetBounds(120, 12 + i * 28, 348, 20);
                this.Controls.AddRange(new Control[] { label, Fields[i] });
            }
            Button bt_Browse = new Button();
            bt_Browse.Text = "Browse...";
            bt_Browse.SetBounds(12, 156, 90, 25);
            bt_Browse.Click += new EventHandler(bt_Browse_Click);
            Button bt_OK = new Button();
            bt_OK.Text = "OK";
            bt_OK.SetBounds(302, 156, 80, 25);
            bt_OK.Click += delegate
            {
                // The backslash is added here because Browse stores the folder without a trailing
                // separator; typed values are checked the same way.
                if (File.Exists(FilePath + "\\" + Filename))
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("Please choose an existing file.", "Get Manual", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            };
            Button bt_Cancel = new Button();
            bt_Cancel.Text = "Cancel";
            bt_Cancel.DialogResult = DialogResult.Cancel;
            bt_Cancel.SetBounds(388, 156, 80, 25);
            this.Controls.AddRange(new Control[] { bt_Browse, bt_OK, bt_Cancel });
            this.AcceptButton = bt_OK;
            this.CancelButton = bt_Cancel;
            this.ClientSize = new Size(480, 192);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Get Manual";
        }

        public string Filename { get { return Fields[0].Text; } set { Fields[0].Text = value; } }
        public string FileTitle { get { return Fields[1].Text; } set { Fields[1].Text = value; } }
        public string FileVersion { get { return Fields[2].Text; } set { Fields[2].Text = value; } }
        public string FileDate { get { return Fields[3].Text; } set { Fields[3].Text = value; } }
        public string FilePath { get { return Fields[4].Text; } set { Fields[4].Text = value; } }

        private void bt_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Manuals (*.pdf)|*.pdf";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string file = dialog.FileName;
                // Either separator counts, so the split works for both path styles.
                int index = file.LastIndexOfAny(new char[] { '\\', '/' });
                // C:\Docs\guide.pdf gives Filename guide.pdf and FilePath C:\Docs.
                Filename = file.Substring(index + 1);
                // With no separator, index -1 leaves the whole text as the name, and Math.Max
                // makes the folder empty instead of throwing.
                FilePath = file.Substring(0, Math.Max(index, 0));
                // The last-write time is formatted with the en-US culture, so the text does not
                // depend on the user's regional settings.
                FileDate = File.GetLastWriteTime(file).ToString(new CultureInfo("en-US"));
                int dot = Filename.LastIndexOf('.');
                // A title already typed is kept; only an empty one is filled.
                if (FileTitle.Length == 0)
                {
                    // The extension is dropped, so guide.pdf gives guide; a dot at position 0, as
                    // in .pdf, keeps the whole name.
                    FileTitle = (dot > 0) ? Filename.Substring(0, dot) : Filename;
                }
            }
        }
    }
}
