namespace gTools
{
	partial class CHIR_ImportCompress
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CHIR_ImportCompress));
			this.tb_ActivePath = new System.Windows.Forms.TextBox();
			this.bt_Done = new System.Windows.Forms.Button();
			this.bt_Import = new System.Windows.Forms.Button();
			this.tc_ZippedTree = new Crownwood.DotNetMagic.Controls.TreeControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.titleBar4 = new Crownwood.DotNetMagic.Controls.TitleBar();
			this.StatusImages = new System.Windows.Forms.ImageList(this.components);
			this.cm_NodeCorrection = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ts_BenameBrand = new System.Windows.Forms.ToolStripMenuItem();
			this.ts_RenameCategory = new System.Windows.Forms.ToolStripMenuItem();
			this.ts_RenameFile = new System.Windows.Forms.ToolStripMenuItem();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.cm_NodeCorrection.SuspendLayout();
			this.SuspendLayout();
			// 
			// tb_ActivePath
			// 
			this.tb_ActivePath.Location = new System.Drawing.Point(424, 3);
			this.tb_ActivePath.Name = "tb_ActivePath";
			this.tb_ActivePath.Size = new System.Drawing.Size(345, 20);
			this.tb_ActivePath.TabIndex = 0;
			this.tb_ActivePath.Visible = false;
			// 
			// bt_Done
			// 
			this.bt_Done.Location = new System.Drawing.Point(329, 24);
			this.bt_Done.Name = "bt_Done";
			this.bt_Done.Size = new System.Drawing.Size(132, 32);
			this.bt_Done.TabIndex = 14;
			this.bt_Done.Text = "Done";
			this.bt_Done.UseVisualStyleBackColor = true;
			this.bt_Done.Click += new System.EventHandler(this.bt_Done_Click);
			// 
			// bt_Import
			// 
			this.bt_Import.Location = new System.Drawing.Point(224, 193);
			this.bt_Import.Name = "bt_Import";
			this.bt_Import.Size = new System.Drawing.Size(132, 32);
			this.bt_Import.TabIndex = 13;
			this.bt_Import.Text = "Import";
			this.bt_Import.UseVisualStyleBackColor = true;
			this.bt_Import.Click += new System.EventHandler(this.bt_Import_Click);
			// 
			// tc_ZippedTree
			// 
			this.tc_ZippedTree.AutoEdit = false;
			this.tc_ZippedTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tc_ZippedTree.FocusNode = null;
			this.tc_ZippedTree.HotBackColor = System.Drawing.Color.Empty;
			this.tc_ZippedTree.HotForeColor = System.Drawing.Color.Empty;
			this.tc_ZippedTree.Location = new System.Drawing.Point(0, 23);
			this.tc_ZippedTree.Name = "tc_ZippedTree";
			this.tc_ZippedTree.SelectedNode = null;
			this.tc_ZippedTree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
			this.tc_ZippedTree.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.Alone;
			this.tc_ZippedTree.Size = new System.Drawing.Size(200, 437);
			this.tc_ZippedTree.TabIndex = 16;
			this.tc_ZippedTree.Text = "treeControl1";
			this.tc_ZippedTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tc_ZippedTree_MouseDown);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.bt_Done);
			this.panel1.Controls.Add(this.tb_ActivePath);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 460);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(790, 68);
			this.panel1.TabIndex = 17;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tc_ZippedTree);
			this.panel2.Controls.Add(this.titleBar4);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(200, 460);
			this.panel2.TabIndex = 18;
			// 
			// titleBar4
			// 
			this.titleBar4.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.titleBar4.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleBar4.Location = new System.Drawing.Point(0, 0);
			this.titleBar4.MouseOverColor = System.Drawing.Color.Empty;
			this.titleBar4.Name = "titleBar4";
			this.titleBar4.Size = new System.Drawing.Size(200, 23);
			this.titleBar4.TabIndex = 27;
			this.titleBar4.Text = "Files in Import File";
			this.titleBar4.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// StatusImages
			// 
			this.StatusImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StatusImages.ImageStream")));
			this.StatusImages.TransparentColor = System.Drawing.Color.Transparent;
			this.StatusImages.Images.SetKeyName(0, "UpToDate.bmp");
			this.StatusImages.Images.SetKeyName(1, "Missing.bmp");
			this.StatusImages.Images.SetKeyName(2, "Dealer.bmp");
			this.StatusImages.Images.SetKeyName(3, "OutOfDate.bmp");
			this.StatusImages.Images.SetKeyName(4, "Unknown.bmp");
			this.StatusImages.Images.SetKeyName(5, "Dealer_Missing.bmp");
			this.StatusImages.Images.SetKeyName(6, "Dealer_OutOfDate.bmp");
			this.StatusImages.Images.SetKeyName(7, "Dealer_UpToDate.bmp");
			// 
			// cm_NodeCorrection
			// 
			this.cm_NodeCorrection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ts_BenameBrand,
            this.ts_RenameCategory,
            this.ts_RenameFile});
			this.cm_NodeCorrection.Name = "cm_NodeCorrection";
			this.cm_NodeCorrection.Size = new System.Drawing.Size(169, 70);
			// 
			// ts_BenameBrand
			// 
			this.ts_BenameBrand.Name = "ts_BenameBrand";
			this.ts_BenameBrand.Size = new System.Drawing.Size(168, 22);
			this.ts_BenameBrand.Text = "Rename Brand";
			this.ts_BenameBrand.Click += new System.EventHandler(this.ts_BenameBrand_Click);
			// 
			// ts_RenameCategory
			// 
			this.ts_RenameCategory.Name = "ts_RenameCategory";
			this.ts_RenameCategory.Size = new System.Drawing.Size(168, 22);
			this.ts_RenameCategory.Text = "Rename Category";
			this.ts_RenameCategory.Click += new System.EventHandler(this.ts_RenameCategory_Click);
			// 
			// ts_RenameFile
			// 
			this.ts_RenameFile.Name = "ts_RenameFile";
			this.ts_RenameFile.Size = new System.Drawing.Size(168, 22);
			this.ts_RenameFile.Text = "Rename File";
			this.ts_RenameFile.Click += new System.EventHandler(this.ts_RenameFile_Click);
			// 
			// listBox1
			// 
			this.listBox1.FormattingEnabled = true;
			this.listBox1.Location = new System.Drawing.Point(362, 32);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(428, 329);
			this.listBox1.TabIndex = 20;
			// 
			// CHIR_ImportCompress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(790, 528);
			this.Controls.Add(this.bt_Import);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.listBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CHIR_ImportCompress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Compressed Files";
			this.Load += new System.EventHandler(this.CHIR_ImportCompress_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.cm_NodeCorrection.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TextBox tb_ActivePath;
		private System.Windows.Forms.Button bt_Done;
		private System.Windows.Forms.Button bt_Import;
		private Crownwood.DotNetMagic.Controls.TreeControl tc_ZippedTree;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private Crownwood.DotNetMagic.Controls.TitleBar titleBar4;
		private System.Windows.Forms.ImageList StatusImages;
		private System.Windows.Forms.ContextMenuStrip cm_NodeCorrection;
		private System.Windows.Forms.ToolStripMenuItem ts_RenameCategory;
		private System.Windows.Forms.ToolStripMenuItem ts_RenameFile;
		private System.Windows.Forms.ToolStripMenuItem ts_BenameBrand;
        private System.Windows.Forms.ListBox listBox1;
	}
}
