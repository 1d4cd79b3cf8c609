/*
 * A modal dialog that collects a brand, category, remote file name and template for a new remote,
 * then builds the full path of the file to create. The constructor fills the brand list from the
 * brands array, the category list from the device list and the template list from a fixed set. It
 * preselects brand and category from the backslash-separated parts of the f argument. Create runs
 * CheckFile, which validates the fields, forces a .HIR extension, composes Filename and asks
 * before overwriting; the result is OK only if all of that passes. Callers read Filename and
 * TemplateName after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace gTools
{
	public class TRemoteNew : System.Windows.Forms.Form
	{
        /// <summary>
        /// Prefix joined directly to "IRLibrary\" in CheckFile, so it needs its own trailing
        /// separator.
        /// </summary>
        private String CommonResourceLibraryFolder = "";
        private string[] FullPath;
        private string[] Brands;
        private List<TAutoFill_Device> Devices;

        public String TemplateName {
            // Reads the combo text, so this is "< NONE>" unless the user picked another entry.
            get { return cb_Template.Text; }
        }

        /// <summary>
        /// Set by CheckFile; it is also assigned when the user then declines the overwrite prompt.
        /// </summary>
        public string Filename;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar6;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar5;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar4;
        private System.Windows.Forms.TextBox tb_RemoteName;
        private System.Windows.Forms.ComboBox cb_Categories;
        private System.Windows.Forms.ComboBox cb_Brands;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
        private ComboBox cb_Template;

        public TRemoteNew(String c, List<TAutoFill_Device> d, String[] b, String f)
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
            CommonResourceLibraryFolder = c;
            Brands = b;
            // For example "A\B\C" splits into A, B, C, so B preselects the brand and C the
            // category; a string with no backslash preselects neither.
            FullPath = f.Split('\\');
            Devices = d;

            DisplayBrands();
            DisplayCategories();
            DisplayTemplates();
		}

        private void DisplayTemplates()
        {
            cb_Template.Items.Clear();
            cb_Template.Items.Add("< NONE>");
            cb_Template.Items.Add("AM/FM Tuner");
            cb_Template.Items.Add("Apple TV");
            cb_Template.Items.Add("BLU Ray");
            cb_Template.Items.Add("Cable");
            cb_Template.Items.Add("CD Player");
            cb_Template.Items.Add("CD/DVD Changer");
            cb_Template.Items.Add("Dish");
            cb_Template.Items.Add("DirecTV");
            cb_Template.Items.Add("DVD Player");
            cb_Template.Items.Add("ELAN OSD");
            cb_Template.Items.Add("FiOS");
            cb_Template.Items.Add("IR Driven Receiver");
            cb_Template.Items.Add("IR Driven TV");
            cb_Template.Items.Add("TIVO");
            cb_Template.Items.Add("Universal Remote");
            cb_Template.Items.Add("VCR");
            cb_Template.Items.Add("Windows Media Center");
          
            cb_Template.SelectedIndex = 0;
        }

        private void DisplayBrands()
        {
            foreach (String s in Brands)
            {
                // The match is exact and case-sensitive, so only that one entry name is dropped.
                if (s != "IRLibrary.xml") { cb_Brands.Items.Add(s); }
            }

            if (FullPath.Length > 1) {
                // The brand box is editable, so this text need not be one of the listed brands,
                // and the user may type a new one.
                cb_Brands.Text = FullPath[1];
            }
            else if (cb_Brands.Items.Count > 0) {
                // With no brand other than IRLibrary.xml the box starts empty for typing.
                cb_Brands.SelectedIndex = 0;
            }
        }

        private void DisplayCategories()
        {
            foreach (TAutoFill_Device device in Devices)
            {
                cb_Categories.Items.Add(device.Name);
            }

            if (FullPath.Length > 2) {
                cb_Categories.Text = FullPath[2];
            }
            else {
                // The category box is a drop-down list, so the first device name becomes the
                // default choice.
                cb_Categories.SelectedIndex = 0;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (CheckFile())
            {
                // Setting DialogResult closes a dialog shown with ShowDialog; when a check fails
                // the dialog stays open for correction.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private bool CheckFile()
        {
            String s;

            if (tb_RemoteName.Text.Length < 1) {
                s = "Please enter filename.";
                MessageBox.Show(s, "Filename Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb_RemoteName.Focus();
                return false;
            }

            if (cb_Categories.Text.Length < 1) {
                s = "Please select category.";
                MessageBox.Show(s, "Filename Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cb_Categories.Focus();
                return false;
            }

            if (cb_Brands.Text.Length < 1) {
                s = "Please enter brand name.";
                MessageBox.Show(s, "Filename Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cb_Brands.Focus();
                return false;
            }

            // Lowercasing lets any case of ".hir" pass, so "remote.Hir" is kept and "remote"
            // becomes "remote.HIR"; the suffix stays in the box even if a later step refuses.
            String s1 = tb_RemoteName.Text.ToLower();
            if (!s1.EndsWith(".hir"))  {
                tb_RemoteName.Text += ".HIR";
            }

            // With folder "D:\Lib\", brand B, category C and name r.HIR this gives
            // D:\Lib\IRLibrary\B\C\r.HIR.
            Filename = CommonResourceLibraryFolder + @"IRLibrary\" + cb_Brands.Text + @"\" + cb_Categories.Text + @"\" + tb_RemoteName.Text;

            if (File.Exists(Filename))
            {
                s = "File already exist.\r";
                s += "Do you wish to override existing file?\r";
                // Any answer other than Yes keeps the dialog open with focus on the name.
                if (MessageBox.Show(s, "Filename Error", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    tb_RemoteName.Focus();
                    return false;
                }
            }

            return true;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so this null check keeps disposal
				// from throwing.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TRemoteNew));
            this.titleBar6 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.titleBar5 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.titleBar4 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tb_RemoteName = new System.Windows.Forms.TextBox();
            this.cb_Categories = new System.Windows.Forms.ComboBox();
            this.cb_Brands = new System.Windows.Forms.ComboBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.cb_Template = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // titleBar6
            // 
            this.titleBar6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar6.Location = new System.Drawing.Point(387, 37);
            this.titleBar6.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar6.Name = "titleBar6";
            this.titleBar6.Size = new System.Drawing.Size(165, 23);
            this.titleBar6.TabIndex = 20;
            this.titleBar6.Text = "Remote Name";
            this.titleBar6.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // titleBar5
            // 
            this.titleBar5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar5.Location = new System.Drawing.Point(215, 37);
            this.titleBar5.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar5.Name = "titleBar5";
            this.titleBar5.Size = new System.Drawing.Size(165, 23);
            this.titleBar5.TabIndex = 19;
            this.titleBar5.Text = "Category";
            this.titleBar5.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // titleBar4
            // 
            this.titleBar4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar4.Location = new System.Drawing.Point(43, 37);
            this.titleBar4.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar4.Name = "titleBar4";
            this.titleBar4.Size = new System.Drawing.Size(165, 23);
            this.titleBar4.TabIndex = 18;
            this.titleBar4.Text = "Brand";
            this.titleBar4.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tb_RemoteName
            // 
            this.tb_RemoteName.Location = new System.Drawing.Point(387, 61);
            this.tb_RemoteName.Name = "tb_RemoteName";
            this.tb_RemoteName.Size = new System.Drawing.Size(165, 20);
            this.tb_RemoteName.TabIndex = 17;
            // 
            // cb_Categories
            // 
            this.cb_Categories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Categories.FormattingEnabled = true;
            this.cb_Categories.Location = new System.Drawing.Point(215, 60);
            this.cb_Categories.Name = "cb_Categories";
            this.cb_Categories.Size = new System.Drawing.Size(165, 21);
            this.cb_Categories.TabIndex = 16;
            // 
            // cb_Brands
            // 
            this.cb_Brands.FormattingEnabled = true;
            this.cb_Brands.Location = new System.Drawing.Point(43, 60);
            this.cb_Brands.Name = "cb_Brands";
            this.cb_Brands.Size = new System.Drawing.Size(165, 21);
            this.cb_Brands.TabIndex = 15;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(438, 142);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 14;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(319, 142);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 13;
            this.button1.Text = "Create";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // titleBar1
            // 
            this.titleBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar1.Location = new System.Drawing.Point(617, 37);
            this.titleBar1.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(165, 23);
            this.titleBar1.TabIndex = 22;
            this.titleBar1.Text = "Template";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cb_Template
            // 
            this.cb_Template.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Template.FormattingEnabled = true;
            this.cb_Template.Location = new System.Drawing.Point(617, 60);
            this.cb_Template.Name = "cb_Template";
            this.cb_Template.Size = new System.Drawing.Size(165, 21);
            this.cb_Template.TabIndex = 21;
            // 
            // TRemoteNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(832, 199);
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.cb_Template);
            this.Controls.Add(this.titleBar6);
            this.Controls.Add(this.titleBar5);
            this.Controls.Add(this.titleBar4);
            this.Controls.Add(this.tb_RemoteName);
            this.Controls.Add(this.cb_Categories);
            this.Controls.Add(this.cb_Brands);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TRemoteNew";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Remote";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
