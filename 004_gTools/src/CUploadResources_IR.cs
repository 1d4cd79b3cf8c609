/*
 * Lets the user upload an IR, serial or firmware library file. The constructor fills a brand tree
 * (and, except for firmware, a category tree) from the library matching the DisplayType, and
 * picking a node copies its text and Tag into the brand or category box. Get File opens a file
 * dialog for that type and fills the name, folder and last-write date boxes unless the library
 * already holds that name. Post checks that every needed box is filled, records the file through
 * CConfigData, then either adds it to the IR or serial library or, for firmware, opens an FTP
 * transfer dialog.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace gTools
{
	/// <summary>
	/// Form for uploading IR, serial and firmware library files.
	/// </summary>
	public class CUploadResources_IR : Form
	{
		private CConfigData ConfigData;
		/// <summary>
		/// Set once in the constructor; every switch in the form branches on it, and a value with
		/// no case does nothing or returns null or false.
		/// </summary>
		DisplayType DisType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Crownwood.DotNetMagic.Controls.TreeControl tc_Brands;
		private Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
		private Crownwood.DotNetMagic.Controls.TitleBar titleBar2;
		private Crownwood.DotNetMagic.Controls.TreeControl tc_Categories;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tb_Brand;
		private System.Windows.Forms.TextBox tb_Category;
		private System.Windows.Forms.Button bt_GetFile;
		private System.Windows.Forms.TextBox tb_Path;
		private System.Windows.Forms.TextBox tb_Date;
		private System.Windows.Forms.TextBox tb_FileName;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button bt_Post;

		public CUploadResources_IR(CConfigData c,DisplayType t)
		{
			DisType = t;

			ConfigData = c;
			
			// Must run before GetResources and SetControls, since both use the controls it
			// creates.
			InitializeComponent();

			GetResources();

			SetControls();
		}

		/// <summary>
		/// Only firmware changes the layout: it has no categories, so the category tree, title and
		/// box are hidden and the brand column is relabelled as devices.
		/// </summary>
		private void SetControls()
		{
			switch (DisType)
			{
				case DisplayType.Firmware:
					titleBar2.Visible = false;
					tc_Categories.Visible = false;
					tb_Category.Visible = false;
					label2.Visible = false;
					label1.Text = "Device";
					titleBar1.Text = "Devices";
					break;
			}
		}

		/// <summary>
		/// Firmware fills only the brand tree; IR and serial fill both trees.
		/// </summary>
		private void GetResources()
		{
			switch(DisType)
			{
				case DisplayType.IR:
					ConfigData.IRLibrary.GetResources(tc_Brands,tc_Categories);
					break;
				case DisplayType.Serial:
					ConfigData.SerialLibrary.GetResources(tc_Brands,tc_Categories);
					break;
				case DisplayType.Firmware:
					ConfigData.FirmwareLibrary.GetResources(tc_Brands);
					break;
			}
		}

		private void tc_Brands_AfterSelect(Crownwood.DotNetMagic.Controls.TreeControl tc, Crownwood.DotNetMagic.Controls.NodeEventArgs e)
		{
			tb_Brand.Text = tc_Brands.SelectedNode.Text;
			// The Tag is kept alongside the text because the serial and firmware posts send the
			// Tag rather than the name.
			tb_Brand.Tag = tc_Brands.SelectedNode.Tag;
		}
		
		private void tc_Categories_AfterSelect(Crownwood.DotNetMagic.Controls.TreeControl tc, Crownwood.DotNetMagic.Controls.NodeEventArgs e)
		{
			tb_Category.Text = tc_Categories.SelectedNode.Text;
			tb_Category.Tag = tc_Categories.SelectedNode.Tag;
		}

		private void bt_GetFile_Click(object sender, System.EventArgs e)
		{
			string filepath = SelectFile();

			if (filepath != null && filepath != "")
			{
				FileInfo file = new FileInfo(filepath);

				// The duplicate check uses the brand and category in the boxes at this moment, so
				// it only means something once they are chosen.
				if (!FileExists(file.Name))
				{
					if (file.Exists)
					{
						tb_FileName.Text = file.Name;
						tb_Path.Text = file.DirectoryName;
						tb_Date.Text = file.LastWriteTime.ToString();
					}
				}
				else
				{
					MessageBox.Show("Filename already used. Please rename file","Filename error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					// Clearing these boxes makes Post's empty-field checks fail, so the duplicate
					// name cannot be posted.
					tb_FileName.Text = "";
					tb_Path.Text = "";
					tb_Date.Text = "";
				}
			}

		}

		private string SelectFile()
		{
			switch (DisType)
			{
				case DisplayType.IR:
					return SelectFile_IR();
				case DisplayType.Serial:
					return SelectFile_Serial();
				case DisplayType.Firmware:
					return SelectFile_Firmware();
				default:
					return null;
			}
		}

		private string SelectFile_IR()
		{
			OpenFileDialog open = new OpenFileDialog();
			open.Filter = "HIR files (*.HIR)|*.HIR|IRF files (*.IRF)|*.IRF";
			open.Title = "Select a file";
			// Cancel returns null, which bt_GetFile_Click treats as no selection.
			if (open.ShowDialog() != DialogResult.OK) return null;
			return open.FileName;
		}
		private string SelectFile_Serial()
		{
			OpenFileDialog open = new OpenFileDialog();
			open.Filter = "HSR files (*.HsR)|*.HSR|SC4 Serial files (*.SC4_SER)|*.SC4_SER";
			open.Title = "Select a file";
			if (open.ShowDialog() != DialogResult.OK) return null;
			return open.FileName;
		}
		private string SelectFile_Firmware()
		{
			OpenFileDialog open = new OpenFileDialog();
			open.Filter = "Bin Files (*.BIN)|*.BIN|HEX files (*.HEX)|*.HEX";
			open.Title = "Select a file";
			if (open.ShowDialog() != DialogResult.OK) return null;
			return open.FileName;
		}

		private bool FileExists(String filename)
		{
			switch (DisType)
			{
				case DisplayType.IR:
					return ConfigData.IRLibrary.FileExists(tb_Brand.Text,tb_Category.Text,filename);
				case DisplayType.Firmware:
					return ConfigData.FirmwareLibrary.FileExists(tb_Brand.Text,filename);
				// Serial falls through to here, so a serial file is never reported as a duplicate.
				default:
					return false;
			}
		}

		private void bt_Post_Click(object sender, System.EventArgs e)
		{
			switch (DisType)
			{
				case DisplayType.IR:
					Post_IR();
					break;
				case DisplayType.Serial:
					Post_Serial();
					break;
				case DisplayType.Firmware:
					Post_Firmware();
					break;
			}
		}

		// Firmware and serial post the brand's ID (its Tag), which is right only while the box still
		// shows the brand picked in the tree.
		private bool BrandPicked()
		{
			// The Tag survives later typing in the editable brand box, so comparing the box text
			// with the selected node's text catches a brand that was typed over.
			return tb_Brand.Tag != null && tc_Brands.SelectedNode != null && tc_Brands.SelectedNode.Text == tb_Brand.Text;
		}

		private void Post_Firmware()
		{
			if (tb_Brand.Text != null && tb_Brand.Text != "" &&
				tb_FileName.Text != null && tb_FileName.Text != "" &&
				tb_Path.Text != null && tb_Path.Text != "" && 
				tb_Date.Text != null && tb_Date.Text != "")
			{
				bool visible = true;
				// The brand named g_Software is posted with visible set to false; every other
				// brand is posted as visible.
				if (tb_Brand.Text == "g_Software")
				{
					visible = false;
				}

				// BrandPicked is tested first, so Tag.ToString() is reached only with a non-null
				// Tag; the FTP dialog opens only after the post succeeds.
				if (BrandPicked() &&
					ConfigData.PostFile_Firmware(tb_FileName.Text,tb_Brand.Tag.ToString(),tb_Date.Text,tb_Brand.Text,visible))
				{
					CFTP_Tansfer FTP = new CFTP_Tansfer();
					FTP.Filename = tb_FileName.Text;
					FTP.LocalPath = tb_Path.Text + @"\";
					FTP.RemotePath = ConfigData.RemoteFirmwareLibraryLocation + tb_Brand.Text + "/" + tb_Category.Text + "/";
					FTP.ShowDialog();
				}
			}
		}

		private void Post_IR()
		{
			if (tb_Category.Text != null && tb_Category.Text != "" &&
				tb_Brand.Text != null && tb_Brand.Text != "" &&
				tb_FileName.Text != null && tb_FileName.Text != "" &&
				tb_Path.Text != null && tb_Path.Text != "" && 
				tb_Date.Text != null && tb_Date.Text != "")
			{
				// IR posts the brand and category names rather than their Tags; the file joins the
				// local library as brand\category\filename only after the post succeeds.
				if (ConfigData.PostFile2_IR(tb_FileName.Text,tb_Brand.Text,tb_Category.Text,tb_Date.Text,1,"0",tb_Path.Text))
				{
					ConfigData.IRLibrary.AddNewfile2(tb_Brand.Text + @"\" + tb_Category.Text + @"\" + tb_FileName.Text);
				}
			}
		}

		private void Post_Serial()
		{
			if (tb_Category.Text != null && tb_Category.Text != "" &&
				tb_Brand.Text != null && tb_Brand.Text != "" &&
				tb_FileName.Text != null && tb_FileName.Text != "" &&
				tb_Path.Text != null && tb_Path.Text != "" && 
				tb_Date.Text != null && tb_Date.Text != "")
			{
				// Unlike IR, serial sends the brand and category Tags, hence the BrandPicked guard
				// before Tag.ToString().
				if (BrandPicked() &&
					ConfigData.PostFile2_Serial(tb_FileName.Text,tb_Brand.Tag.ToString(),tb_Category.Tag.ToString(),tb_Date.Text,1,"0",tb_Path.Text))
				{ 
					ConfigData.SerialLibrary.AddNewfile2(tb_Brand.Text + @"\" + tb_Category.Text + @"\" + tb_FileName.Text);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose call, while the base form always
			// releases its own resources.
			if( disposing )
			{
				if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUploadResources_IR));
            this.tc_Brands = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.titleBar2 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tc_Categories = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_Brand = new System.Windows.Forms.TextBox();
            this.tb_Category = new System.Windows.Forms.TextBox();
            this.bt_GetFile = new System.Windows.Forms.Button();
            this.tb_Path = new System.Windows.Forms.TextBox();
            this.tb_Date = new System.Windows.Forms.TextBox();
            this.tb_FileName = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.bt_Post = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tc_Brands
            // 
            this.tc_Brands.FocusNode = null;
            this.tc_Brands.HotBackColor = System.Drawing.Color.Empty;
            this.tc_Brands.HotForeColor = System.Drawing.Color.Empty;
            this.tc_Brands.Location = new System.Drawing.Point(11, 46);
            this.tc_Brands.Name = "tc_Brands";
            this.tc_Brands.SelectedNode = null;
            this.tc_Brands.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tc_Brands.Size = new System.Drawing.Size(182, 421);
            this.tc_Brands.TabIndex = 0;
            this.tc_Brands.Text = "treeControl1";
            this.tc_Brands.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.tc_Brands_AfterSelect);
            // 
            // titleBar1
            // 
            this.titleBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.titleBar1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.titleBar1.Location = new System.Drawing.Point(11, 23);
            this.titleBar1.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(182, 23);
            this.titleBar1.TabIndex = 58;
            this.titleBar1.Text = "Brands";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // titleBar2
            // 
            this.titleBar2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.titleBar2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.titleBar2.Location = new System.Drawing.Point(229, 23);
            this.titleBar2.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new System.Drawing.Size(182, 23);
            this.titleBar2.TabIndex = 60;
            this.titleBar2.Text = "Categories";
            this.titleBar2.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tc_Categories
            // 
            this.tc_Categories.FocusNode = null;
            this.tc_Categories.HotBackColor = System.Drawing.Color.Empty;
            this.tc_Categories.HotForeColor = System.Drawing.Color.Empty;
            this.tc_Categories.Location = new System.Drawing.Point(229, 46);
            this.tc_Categories.Name = "tc_Categories";
            this.tc_Categories.SelectedNode = null;
            this.tc_Categories.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tc_Categories.Size = new System.Drawing.Size(182, 421);
            this.tc_Categories.TabIndex = 59;
            this.tc_Categories.Text = "treeControl2";
            this.tc_Categories.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.tc_Categories_AfterSelect);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(455, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 61;
            this.label1.Text = "Brand";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(455, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 62;
            this.label2.Text = "Category";
            // 
            // tb_Brand
            // 
            this.tb_Brand.Location = new System.Drawing.Point(537, 48);
            this.tb_Brand.Name = "tb_Brand";
            this.tb_Brand.Size = new System.Drawing.Size(100, 20);
            this.tb_Brand.TabIndex = 63;
            // 
            // tb_Category
            // 
            this.tb_Category.BackColor = System.Drawing.SystemColors.Window;
            this.tb_Category.Location = new System.Drawing.Point(537, 76);
            this.tb_Category.Name = "tb_Category";
            this.tb_Category.ReadOnly = true;
            this.tb_Category.Size = new System.Drawing.Size(100, 20);
            this.tb_Category.TabIndex = 64;
            // 
            // bt_GetFile
            // 
            this.bt_GetFile.Location = new System.Drawing.Point(537, 225);
            this.bt_GetFile.Name = "bt_GetFile";
            this.bt_GetFile.Size = new System.Drawing.Size(75, 23);
            this.bt_GetFile.TabIndex = 65;
            this.bt_GetFile.Text = "Get File";
            this.bt_GetFile.UseVisualStyleBackColor = true;
            this.bt_GetFile.Click += new System.EventHandler(this.bt_GetFile_Click);
            // 
            // tb_Path
            // 
            this.tb_Path.BackColor = System.Drawing.SystemColors.Window;
            this.tb_Path.Location = new System.Drawing.Point(537, 173);
            this.tb_Path.Name = "tb_Path";
            this.tb_Path.ReadOnly = true;
            this.tb_Path.Size = new System.Drawing.Size(313, 20);
            this.tb_Path.TabIndex = 68;
            // 
            // tb_Date
            // 
            this.tb_Date.BackColor = System.Drawing.SystemColors.Window;
            this.tb_Date.Location = new System.Drawing.Point(537, 199);
            this.tb_Date.Name = "tb_Date";
            this.tb_Date.ReadOnly = true;
            this.tb_Date.Size = new System.Drawing.Size(161, 20);
            this.tb_Date.TabIndex = 67;
            // 
            // tb_FileName
            // 
            this.tb_FileName.BackColor = System.Drawing.SystemColors.Window;
            this.tb_FileName.Location = new System.Drawing.Point(537, 147);
            this.tb_FileName.Name = "tb_FileName";
            this.tb_FileName.ReadOnly = true;
            this.tb_FileName.Size = new System.Drawing.Size(161, 20);
            this.tb_FileName.TabIndex = 66;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(455, 172);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(58, 13);
            this.label13.TabIndex = 71;
            this.label13.Text = "Local Path";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(455, 199);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(30, 13);
            this.label12.TabIndex = 70;
            this.label12.Text = "Date";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(455, 147);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 13);
            this.label6.TabIndex = 69;
            this.label6.Text = "Filename";
            // 
            // bt_Post
            // 
            this.bt_Post.Location = new System.Drawing.Point(537, 301);
            this.bt_Post.Name = "bt_Post";
            this.bt_Post.Size = new System.Drawing.Size(75, 23);
            this.bt_Post.TabIndex = 72;
            this.bt_Post.Text = "Post";
            this.bt_Post.UseVisualStyleBackColor = true;
            this.bt_Post.Click += new System.EventHandler(this.bt_Post_Click);
            // 
            // CUploadResources_IR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(933, 529);
            this.Controls.Add(this.bt_Post);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tb_Path);
            this.Controls.Add(this.tb_Date);
            this.Controls.Add(this.tb_FileName);
            this.Controls.Add(this.bt_GetFile);
            this.Controls.Add(this.tb_Category);
            this.Controls.Add(this.tb_Brand);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.titleBar2);
            this.Controls.Add(this.tc_Categories);
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.tc_Brands);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CUploadResources_IR";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upload IR Files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
	}
}
