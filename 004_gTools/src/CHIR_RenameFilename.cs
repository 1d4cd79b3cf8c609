/*
 * Shows a modal rename dialog for a library entry given as a backslash path, offering a text box
 * or, for categories, a drop-down filled from Categories.dat. The constructor picks the file
 * extension and the visible input control from the DisplayType. On Rename, IsExist builds the
 * target path from the configured local folder, the path's sub-folder and the typed name with its
 * extension replaced. The dialog closes with OK only when the text is non-empty and no such file
 * exists. Callers then read FromFilename, ToFilename or Filename.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace gTools
{
    public class CHIR_RenameFilename : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Backslash-separated path of the entry being renamed; for Categories and Brands it is
        /// used as the current name itself.
        /// </summary>
        private string ActivePath = "";
        private string Extension = ".EIR";
        /// <summary>
        /// Full target path, written only by IsExist for IR, Serial and Language. It stays empty
        /// for other types and is current only after a Rename click.
        /// </summary>
        private string _Filename = "";
        private CConfigData ConfigData;

        private Button bt_Rename;
        private Button bt_Cancel;
        private TextBox tb_Filename;
        private ComboBox cb_Categories;

        public string ToFilename
        {
            get
            {
                return _Filename;
            }
        }

        /// <summary>
        /// Rebuilds the current file's full path by replacing the first path segment with the
        /// configured local folder. Example for IR with ActivePath "IR\TV.HIR": the last backslash
        /// is at 2, giving "IR\"; the first is also at 2, leaving ""; the prefix gives
        /// LocalIRFolder, and the name after the last backslash, "TV.HIR", is appended. Types other
        /// than IR, Serial and Language get no folder prefix.
        /// </summary>
        public string FromFilename
        {
            get
            {
                string from = ActivePath;
                int index = from.LastIndexOf('\\');
                // A backslash at index 0, or none at all, skips this trim, and the same holds for
                // the trim below.
                if (index > 0)
                {
                    from = from.Substring(0, index + 1);
                }
                index = from.IndexOf('\\');
                if (index > 0)
                {
                    from = from.Substring(index + 1);
                }
                switch (type)
                {
                    case DisplayType.IR: from = ConfigData.LocalIRFolder + from; break;
                    case DisplayType.Serial: from = ConfigData.LocalSerialFolder + from; break;
                    case DisplayType.Language: from = ConfigData.LocalLanguageFolder + from; break;
                }
                string file = ActivePath;
                index = file.LastIndexOf('\\');
                if (index > 0)
                {
                    file = file.Substring(index + 1);
                }
                from += file;
                return from;
            }
        }

        DisplayType type;
        /// <summary>
        /// Reads whichever input the constructor made visible.
        /// </summary>
        public string Filename
        {
            get
            {
                if (type == DisplayType.Categories)
                {
                    return cb_Categories.Text;
                }

                return tb_Filename.Text;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CHIR_RenameFilename));
            this.bt_Rename = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.tb_Filename = new System.Windows.Forms.TextBox();
            this.cb_Categories = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // bt_Rename
            // 
            this.bt_Rename.Location = new System.Drawing.Point(260, 484);
            this.bt_Rename.Name = "bt_Rename";
            this.bt_Rename.Size = new System.Drawing.Size(132, 32);
            this.bt_Rename.TabIndex = 2;
            this.bt_Rename.Text = "Rename";
            this.bt_Rename.UseVisualStyleBackColor = true;
            this.bt_Rename.Click += new System.EventHandler(this.bt_Rename_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.Location = new System.Drawing.Point(398, 484);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(132, 32);
            this.bt_Cancel.TabIndex = 3;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // tb_Filename
            // 
            this.tb_Filename.Location = new System.Drawing.Point(323, 235);
            this.tb_Filename.Name = "tb_Filename";
            this.tb_Filename.Size = new System.Drawing.Size(144, 20);
            this.tb_Filename.TabIndex = 1;
            this.tb_Filename.Text = "New File";
            // 
            // cb_Categories
            // 
            this.cb_Categories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Categories.FormattingEnabled = true;
            this.cb_Categories.Location = new System.Drawing.Point(307, 272);
            this.cb_Categories.Name = "cb_Categories";
            this.cb_Categories.Size = new System.Drawing.Size(176, 21);
            this.cb_Categories.TabIndex = 4;
            // 
            // CHIR_RenameFilename
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 528);
            this.Controls.Add(this.cb_Categories);
            this.Controls.Add(this.tb_Filename);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_Rename);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CHIR_RenameFilename";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rename File";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Fields are assigned before InitializeComponent, and LoadCategories and the control setup
        /// below need both the config and the created controls.
        /// </summary>
        public CHIR_RenameFilename(CConfigData c, string a, DisplayType t)
        {
            ConfigData = c;
            ActivePath = a;
            type = t;
            InitializeComponent();

            // Extension stays ".EIR" for every type other than IR, Serial and Language.
            switch (type)
            {
                case DisplayType.IR: Extension = ".HIR"; break;
                case DisplayType.Serial: Extension = ".HSR"; break;
                case DisplayType.Language: Extension = ".XML"; break;
            }
            // The drop-down moves to the text box's vertical position and replaces it.
            if (type == DisplayType.Categories)
            {
                LoadCategories();
                cb_Categories.Top = tb_Filename.Top;
                tb_Filename.Visible = false;
                cb_Categories.Visible = true;
                // In DropDownList mode the text only selects an item when it matches one. The
                // empty catch means a failed assignment just leaves no selection, which the next
                // check handles.
                try
                {
                    cb_Categories.Text = ActivePath;
                }
                catch
                {
                }
                // Falls back to the first category so Filename does not return empty text while
                // the list has items.
                if (cb_Categories.SelectedIndex < 0 && cb_Categories.Items.Count > 0)
                {
                    cb_Categories.SelectedIndex = 0;
                }
            }
            else if (type == DisplayType.Brands)
            {
                // Brands prefill the box with the current name; other types keep the designer's
                // "New File" text.
                tb_Filename.Text = ActivePath;
                tb_Filename.Visible = true;
                cb_Categories.Visible = false;
            }
            else
            {
                tb_Filename.Visible = true;
                cb_Categories.Visible = false;
            }
        }

        /// <summary>
        /// Checks the text box even when the category drop-down is shown, in which case the hidden
        /// box holds its initial text. IsExist runs only for non-empty text and also fills
        /// _Filename. Setting DialogResult closes the modal dialog; after either error the box gets
        /// focus so the user can retype.
        /// </summary>
        private void bt_Rename_Click(object sender, EventArgs e)
        {
            if (tb_Filename.Text.Length < 1)
            {
                MessageBox.Show(this, "Filename is not valid.\rPlease enter a filename.", "Filename Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (IsExist() == true)
            {
                MessageBox.Show(this, "Filename already exist in the library.\rPlease change the filename.", "Filename Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                DialogResult = DialogResult.OK;
                return;
            }
            tb_Filename.Focus();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Returns true only for IR, Serial and Language when a file already exists at the would-be
        /// target. Every other type returns false and leaves _Filename unchanged. The folder part
        /// is built the same way as in FromFilename.
        /// </summary>
        private bool IsExist()
        {
            if (type != DisplayType.None &&
                type != DisplayType.Categories &&
                type != DisplayType.Brands)
            {
                string from = ActivePath;
                int index = from.LastIndexOf('\\');
                if (index > 0)
                {
                    from = from.Substring(0, index + 1);
                }
                index = from.IndexOf('\\');
                if (index > 0)
                {
                    from = from.Substring(index + 1);
                }
                switch (type)
                {
                    case DisplayType.IR: from = ConfigData.LocalIRFolder + from; break;
                    case DisplayType.Serial: from = ConfigData.LocalSerialFolder + from; break;
                    case DisplayType.Language: from = ConfigData.LocalLanguageFolder + from; break;
                }
                string file = tb_Filename.Text;
                // The text after the last dot is replaced. "Remote.txt" becomes "Remote.HIR",
                // "Remote" gets ".HIR" appended, and a leading dot stays part of the name.
                index = file.LastIndexOf('.');
                if (index > 0)
                {
                    file = file.Substring(0, index);
                }
                file += Extension;
                _Filename = from + file;
                if (File.Exists(_Filename))
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Refills the drop-down from Categories.dat in the local gTools folder, one entry per
        /// line. Lines are trimmed, and those shorter than two characters are skipped; a missing
        /// file leaves the list empty.
        /// </summary>
        private void LoadCategories()
        {
            cb_Categories.Items.Clear();
            string path = ConfigData.LocalgToolsFolder + "Categories.dat";
            if (File.Exists(path))
            {
                Stream r = File.OpenRead(path);
                StreamReader sr = new StreamReader(r);
                while (sr.EndOfStream == false)
                {
                    string line = sr.ReadLine();
                    line = line.Trim();
                    if (line != null && line.Length > 1)
                    {
                        cb_Categories.Items.Add(line);
                    }
                }
                sr.Close();
                r.Close();
            }
        }
    }
}
