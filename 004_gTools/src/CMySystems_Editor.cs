/*
 * Shows a fixed-size dialog where one user edits a free-text note of at most MaxiumTextSize
 * characters. The constructor stores the user and sets the title. The Load handler caps the box
 * and fills it from the user's notes file. Both buttons close the dialog through DialogResult.
 * Save writes the whole box back through User.SaveNotes, while Cancel leaves the file untouched.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace gTools
{
    public class CMySystems_Editor : Form
    {
        /// <summary>
        /// Character limit applied to the notes box on load and checked on each key press; it
        /// replaces the designer's MaxLength, so changing it here changes both.
        /// </summary>
        int MaxiumTextSize = 10000;             // 10K is the maximum text size allowed

        //---------------------------------------------------
        // CONTROLS
        //---------------------------------------------------
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Button bt_Cancel;
        private System.Windows.Forms.RichTextBox rt_Notes;

        //---------------------------------------------------
        // CONSTRUCTORS
        //---------------------------------------------------
        private CConfigData ConfigData;
        private CUserSystem User;

        public CMySystems_Editor(CConfigData c, CUserSystem user)
        {
            ConfigData = c;
            User = user;

            InitializeComponent();

            // Set after InitializeComponent, which would otherwise overwrite the title with the
            // class name.
            this.Text = user.User + " Notes Editor";
        }

        //---------------------------------------------------
        // LOAD EVENT
        //---------------------------------------------------
        private void CMySystems_Editor_Load(object sender, EventArgs e)
        {
            rt_Notes.MaxLength = MaxiumTextSize;

            ReadNotes();

            // Puts the caret after the loaded text with nothing selected, so typing continues at
            // the end.
            rt_Notes.Select(rt_Notes.Text.Length, 0);
            rt_Notes.Focus();
        }

        //---------------------------------------------------
        // METHODS
        //---------------------------------------------------
        private void ReadNotes()
        {
            // With no notes file yet, the box stays empty and LoadNotes is not called.
            if (System.IO.File.Exists(User.Filename))
            {
                string s = User.LoadNotes();

                rt_Notes.AppendText(s);
            }
        }

        private void SaveNotes()
        {
            // Save the notes text
            User.SaveNotes(rt_Notes.Text);
        }

        //---------------------------------------------------
        // OK BUTTON EVENT
        //---------------------------------------------------
        private void bt_OK_Click(object sender, EventArgs e)
        {
            // Save the data to the file
            User.SaveNotes(rt_Notes.Text);

            // On a form shown with ShowDialog, setting DialogResult closes it and hands OK back to
            // the caller.
            DialogResult = DialogResult.OK;
        }

        //---------------------------------------------------
        // CANCEL BUTTON EVENT
        //---------------------------------------------------
        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void rt_Notes_KeyPress(object sender, KeyPressEventArgs e)
        {
            // MaxLength already stops further input at the limit; this only tells the user why the
            // key had no effect.
            if (rt_Notes.TextLength >= MaxiumTextSize)
            {
                MessageBox.Show("Notes must be less than 10K.",
                    "Maximum Size", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //---------------------------------------------------
        // DESIGNER
        //---------------------------------------------------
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMySystems_Editor));
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.rt_Notes = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // bt_OK
            // 
            this.bt_OK.Location = new System.Drawing.Point(159, 364);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(132, 32);
            this.bt_OK.TabIndex = 1;
            this.bt_OK.Text = "Save";
            this.bt_OK.UseVisualStyleBackColor = true;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.Location = new System.Drawing.Point(297, 364);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(132, 32);
            this.bt_Cancel.TabIndex = 2;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // rt_Notes
            // 
            this.rt_Notes.Dock = System.Windows.Forms.DockStyle.Top;
            this.rt_Notes.Location = new System.Drawing.Point(0, 0);
            this.rt_Notes.MaxLength = 10000;
            this.rt_Notes.Name = "rt_Notes";
            this.rt_Notes.Size = new System.Drawing.Size(588, 344);
            this.rt_Notes.TabIndex = 0;
            this.rt_Notes.Text = "";
            this.rt_Notes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rt_Notes_KeyPress);
            // 
            // CMySystems_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(200, 199, 198);
            this.ClientSize = new System.Drawing.Size(588, 408);
            this.Controls.Add(this.rt_Notes);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMySystems_Editor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CMySystems_Editor";
            this.Load += new System.EventHandler(this.CMySystems_Editor_Load);
            this.ResumeLayout(false);
        }
    }
}
