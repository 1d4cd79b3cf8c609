/*
 * Modal dialog that asks for a new language file name and, once confirmed, exposes its full path
 * through Filename. The Copy button rejects an empty name and asks before overwriting an existing
 * file; only after both checks does it set DialogResult.OK, which closes the dialog. Nothing is
 * copied here; the caller reads Filename after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Summary description for TLanguage_CopyLaguageFileDlg.
    /// </summary>
    public class TLanguage_CopyLaguageFileDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Button bt_Cancel;
        private System.Windows.Forms.TextBox tb_Filename;
        private System.Windows.Forms.Label label1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Base folder given by the caller. It is concatenated directly, so it must end with a
        /// separator; for example, "base\" with the name "fr" gives "base\Data\fr.xml".
        /// </summary>
        private string Path;

        /// <summary>
        /// Rebuilt from the current text box content on every read.
        /// </summary>
        public string Filename
        {
            get
            {
                return Path + @"Data\" + tb_Filename.Text + ".xml";
            }
        }

        public TLanguage_CopyLaguageFileDlg(string path)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Path = path;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TLanguage_CopyLaguageFileDlg));
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.tb_Filename = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(151, 147);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 23);
            this.bt_OK.TabIndex = 1;
            this.bt_OK.Text = "Copy";
            this.bt_OK.UseVisualStyleBackColor = true;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.Location = new System.Drawing.Point(246, 147);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_Cancel.TabIndex = 2;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // tb_Filename
            // 
            this.tb_Filename.Location = new System.Drawing.Point(163, 71);
            this.tb_Filename.Name = "tb_Filename";
            this.tb_Filename.Size = new System.Drawing.Size(147, 20);
            this.tb_Filename.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(83, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "New Filename";
            // 
            // TLanguage_CopyLaguageFileDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(472, 182);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_Filename);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_OK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TLanguage_CopyLaguageFileDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Laguage File";
            this.Load += new System.EventHandler(this.TLanguage_CopyLaguageFileDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void bt_OK_Click(object sender, EventArgs e)
        {
            // An empty name is refused and focus is returned without setting DialogResult, so the
            // dialog stays open.
            if (tb_Filename.Text.Length < 1)
            {
                MessageBox.Show(this, "Filename is empty.\rPlease enter Filename.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb_Filename.Focus();
                return;
            }

            // The same path that Filename returns is checked; any answer other than Yes leaves the
            // dialog open for another name.
            if (System.IO.File.Exists(Path + @"Data\" + tb_Filename.Text + ".xml"))
            {
                if (MessageBox.Show(this, "Filename already exist.\rDo you wish to override it?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Puts the cursor in the name field on load so typing starts there.
        /// </summary>
        private void TLanguage_CopyLaguageFileDlg_Load(object sender, EventArgs e)
        {
            tb_Filename.Focus();
        }
}
}
