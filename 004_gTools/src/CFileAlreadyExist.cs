/*
 * Asks what to do when a copy's target file already exists, and reports the choice through
 * DialogResult and Filename. When it is shown with ShowDialog, Overwrite and a successful Rename
 * both close it with OK, so Filename holds either the original target or the new path. Skip or
 * Escape closes it with Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// The target of a copy already exists: Overwrite keeps it as Filename, Rename puts the typed
    /// name in the same folder (refused while that exists too), Skip cancels. Paths use '\' as
    /// everywhere in the program, so they are split by hand rather than with Path.
    /// </summary>
    public class CFileAlreadyExist : Form
    {
        private string Folder;
        private TextBox tb_Name;

        public CFileAlreadyExist(string fromFilename, string toFilename)
        {
            // index is one past the last separator, or 0 when there is none, so Folder is then
            // empty; for example "C:\docs\a.pdf" gives index 8, Folder "C:\docs\" and name
            // "a.pdf".
            int index = toFilename.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
            Folder = toFilename.Substring(0, index);
            Filename = toFilename;
            Label label = new Label();
            label.Text = "The file \"" + toFilename.Substring(index) + "\" already exists.\nOverwrite it, or enter a new name:";
            label.SetBounds(12, 12, 316, 32);
            tb_Name = new TextBox();
            tb_Name.Text = toFilename.Substring(index);
            tb_Name.SetBounds(12, 50, 316, 20);
            Button bt_Overwrite = new Button();
            bt_Overwrite.Text = "Overwrite";
            // Overwrite closes with OK and leaves Filename as the original target.
            bt_Overwrite.DialogResult = DialogResult.OK;
            bt_Overwrite.SetBounds(12, 82, 90, 25);
            Button bt_Rename = new Button();
            bt_Rename.Text = "Rename";
            bt_Rename.SetBounds(125, 82, 90, 25);
            // Rename sets no DialogResult, so the dialog stays open until bt_Rename_Click accepts
            // a name.
            bt_Rename.Click += new EventHandler(bt_Rename_Click);
            Button bt_Skip = new Button();
            bt_Skip.Text = "Skip";
            bt_Skip.DialogResult = DialogResult.Cancel;
            bt_Skip.SetBounds(238, 82, 90, 25);
            this.Controls.AddRange(new Control[] { label, tb_Name, bt_Overwrite, bt_Rename, bt_Skip });
            this.CancelButton = bt_Skip;
            this.ClientSize = new Size(340, 118);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "File Already Exists";
        }

        public string Filename { get; private set; }

        private void bt_Rename_Click(object sender, EventArgs e)
        {
            string name = tb_Name.Text.Trim();
            string filename = Folder + name;
            // Empty names, names with path or wildcard characters, and names that already exist in
            // the folder are refused, and the dialog stays open for another try.
            if ((name.Length == 0) || (name.IndexOfAny("\\/:*?\"<>|".ToCharArray()) >= 0) || File.Exists(filename))
            {
                MessageBox.Show("Please enter a new, valid file name.", "Rename", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // Filename is set before DialogResult, because setting DialogResult closes the modal
            // form.
            Filename = filename;
            this.DialogResult = DialogResult.OK;
        }
    }
}
