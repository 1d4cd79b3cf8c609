/*
 * Lets the user pick one file to import, limited to the extensions allowed for the given display
 * type. The constructor lists the matching files at the top level of the data transfer folder and
 * preselects the first one. Browse can add a matching file from anywhere and selects it. After OK,
 * the caller reads Filename, the full path of the selected entry, and TpyeString, its upper-cased
 * extension.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Chooses the file to import: the matching files of the data transfer folder are listed, and
    /// Browse picks one elsewhere. TpyeString is the chosen file's extension, e.g. ".HIR".
    /// </summary>
    public class CHIR_ImportFileLocation : Form
    {
        private string[] Extensions;
        private ListBox lb_Files;
        private Button bt_OK;

        public CHIR_ImportFileLocation(CConfigData c, DisplayType type)
        {
            switch (type)
            {
                // IR, Serial and Language each have their own set; any other type may import only
                // .zip_System files.
                case DisplayType.IR: Extensions = new string[] { ".HIR", ".EIR", ".IRF", ".zip_IR" }; break;
                case DisplayType.Serial: Extensions = new string[] { ".HSR", ".SC4_Ser", ".zip_Serial" }; break;
                case DisplayType.Language: Extensions = new string[] { ".XML", ".zip_Language" }; break;
                default: Extensions = new string[] { ".zip_System" }; break;
            }
            Label label = new Label();
            label.Text = "Files (" + String.Join(", ", Extensions) + ") in " + c.LocalDataTransferFolder;
            label.SetBounds(12, 9, 416, 32);
            lb_Files = new ListBox();
            lb_Files.SetBounds(12, 44, 416, 200);
            // OK is enabled only while an entry is selected, and a double click accepts only then.
            lb_Files.SelectedIndexChanged += delegate { bt_OK.Enabled = lb_Files.SelectedIndex >= 0; };
            lb_Files.DoubleClick += delegate { if (bt_OK.Enabled) this.DialogResult = DialogResult.OK; };
            Button bt_Browse = new Button();
            bt_Browse.Text = "Browse...";
            bt_Browse.SetBounds(12, 254, 90, 25);
            bt_Browse.Click += new EventHandler(bt_Browse_Click);
            bt_OK = new Button();
            bt_OK.Text = "OK";
            bt_OK.Enabled = false;
            bt_OK.DialogResult = DialogResult.OK;
            bt_OK.SetBounds(256, 254, 80, 25);
            Button bt_Cancel = new Button();
            bt_Cancel.Text = "Cancel";
            bt_Cancel.DialogResult = DialogResult.Cancel;
            bt_Cancel.SetBounds(348, 254, 80, 25);
            this.Controls.AddRange(new Control[] { label, lb_Files, bt_Browse, bt_OK, bt_Cancel });
            // A missing or unreadable transfer folder leaves the list empty; subfolders are not
            // searched.
            try
            {
                foreach (string file in Directory.GetFiles(c.LocalDataTransferFolder))
                {
                    AddFile(file);
                }
            }
            catch
            {
            }
            // Selecting the first entry fires SelectedIndexChanged, which enables OK.
            if (lb_Files.Items.Count > 0)
            {
                lb_Files.SelectedIndex = 0;
            }
            this.AcceptButton = bt_OK;
            this.CancelButton = bt_Cancel;
            this.ClientSize = new Size(440, 290);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import File";
        }

        public string Filename
        {
            // This is null when nothing is selected.
            get { return (string)lb_Files.SelectedItem; }
        }

        public string TpyeString
        {
            get
            {
                string file = Filename ?? "";
                int index = file.LastIndexOf('.');
                // The last dot counts only if it lies after the last slash or backslash, so a dot
                // in a folder name gives "". For example, "C:\in\rem.zip_IR" gives ".ZIP_IR",
                // "C:\a.b\rem" gives "", and no selection gives "".
                return ((index >= 0) && (index > file.LastIndexOfAny(new char[] { '\\', '/' }))) ? file.Substring(index).ToUpper() : "";
            }
        }

        private bool AddFile(string file)
        {
            foreach (string extension in Extensions)
            {
                // Matching ignores case and checks the end of the full path; the first matching
                // extension adds the path and returns true.
                if (file.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                {
                    lb_Files.Items.Add(file);
                    return true;
                }
            }
            return false;
        }

        private void bt_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // For IR the filter reads "Import Files|*.HIR;*.EIR;*.IRF;*.zip_IR|All Files|*.*".
            // Because All Files allows any pick, AddFile checks the extension again.
            dialog.Filter = "Import Files|*" + String.Join(";*", Extensions) + "|All Files|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (AddFile(dialog.FileName))
                {
                    // The new entry is the last one, and selecting it enables OK.
                    lb_Files.SelectedIndex = lb_Files.Items.Count - 1;
                }
                else
                {
                    MessageBox.Show("This file type can not be imported here.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }
    }
}
