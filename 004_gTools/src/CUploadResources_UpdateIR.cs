/*
 * Lets the user attach a local file to a node of the IR or serial library tree and post it. The
 * DisplayType passed to the constructor decides which library fills the tree on Load, which file
 * filter Get File uses, and which post call Post makes. Get File refuses a file whose name already
 * exists in the working directory; otherwise it fills the read-only name, path and date boxes.
 * Post then requires those boxes, a selected node and a non-dealer status image before it calls
 * ConfigData.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using System.IO;

namespace gTools
{
    public class CUploadResources_UpdateIR : Form
    {
        private System.ComponentModel.IContainer components;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
        private Crownwood.DotNetMagic.Controls.TreeControl tc_Tree;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Index 2 here is Dealer.bmp, and bt_Post_Click skips any node whose image Tag is 2.
        /// </summary>
        private System.Windows.Forms.ImageList StatusImages;
        private System.Windows.Forms.Button bt_Post;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tb_Path;
        private System.Windows.Forms.TextBox tb_Date;
        private System.Windows.Forms.TextBox tb_FileName;
        private System.Windows.Forms.Button bt_GetFile;

        private CConfigData ConfigData;
        /// <summary>
        /// Chooses the library, the file filter and the post target; Firmware only changes the file
        /// filter, because Load and Post handle IR and Serial alone.
        /// </summary>
        private DisplayType DisType;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUploadResources_UpdateIR));
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tc_Tree = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.StatusImages = new System.Windows.Forms.ImageList(this.components);
            this.bt_Post = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_Path = new System.Windows.Forms.TextBox();
            this.tb_Date = new System.Windows.Forms.TextBox();
            this.tb_FileName = new System.Windows.Forms.TextBox();
            this.bt_GetFile = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleBar1
            // 
            this.titleBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(200, 23);
            this.titleBar1.TabIndex = 60;
            this.titleBar1.Text = "Brands";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tc_Tree
            // 
            this.tc_Tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc_Tree.FocusNode = null;
            this.tc_Tree.HotBackColor = System.Drawing.Color.Empty;
            this.tc_Tree.HotForeColor = System.Drawing.Color.Empty;
            this.tc_Tree.Location = new System.Drawing.Point(0, 23);
            this.tc_Tree.Name = "tc_Tree";
            this.tc_Tree.SelectedNode = null;
            this.tc_Tree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tc_Tree.Size = new System.Drawing.Size(200, 506);
            this.tc_Tree.TabIndex = 59;
            this.tc_Tree.Text = "treeControl1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tc_Tree);
            this.panel1.Controls.Add(this.titleBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 529);
            this.panel1.TabIndex = 61;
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
            // bt_Post
            // 
            this.bt_Post.Location = new System.Drawing.Point(509, 339);
            this.bt_Post.Name = "bt_Post";
            this.bt_Post.Size = new System.Drawing.Size(75, 23);
            this.bt_Post.TabIndex = 84;
            this.bt_Post.Text = "Post";
            this.bt_Post.UseVisualStyleBackColor = true;
            this.bt_Post.Click += new System.EventHandler(this.bt_Post_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(427, 210);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(58, 13);
            this.label13.TabIndex = 83;
            this.label13.Text = "Local Path";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(427, 237);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(30, 13);
            this.label12.TabIndex = 82;
            this.label12.Text = "Date";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(427, 185);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 13);
            this.label6.TabIndex = 81;
            this.label6.Text = "Filename";
            // 
            // tb_Path
            // 
            this.tb_Path.BackColor = System.Drawing.SystemColors.Window;
            this.tb_Path.Location = new System.Drawing.Point(509, 211);
            this.tb_Path.Name = "tb_Path";
            this.tb_Path.ReadOnly = true;
            this.tb_Path.Size = new System.Drawing.Size(313, 20);
            this.tb_Path.TabIndex = 80;
            // 
            // tb_Date
            // 
            this.tb_Date.BackColor = System.Drawing.SystemColors.Window;
            this.tb_Date.Location = new System.Drawing.Point(509, 237);
            this.tb_Date.Name = "tb_Date";
            this.tb_Date.ReadOnly = true;
            this.tb_Date.Size = new System.Drawing.Size(161, 20);
            this.tb_Date.TabIndex = 79;
            // 
            // tb_FileName
            // 
            this.tb_FileName.BackColor = System.Drawing.SystemColors.Window;
            this.tb_FileName.Location = new System.Drawing.Point(509, 185);
            this.tb_FileName.Name = "tb_FileName";
            this.tb_FileName.ReadOnly = true;
            this.tb_FileName.Size = new System.Drawing.Size(161, 20);
            this.tb_FileName.TabIndex = 78;
            // 
            // bt_GetFile
            // 
            this.bt_GetFile.Location = new System.Drawing.Point(509, 263);
            this.bt_GetFile.Name = "bt_GetFile";
            this.bt_GetFile.Size = new System.Drawing.Size(75, 23);
            this.bt_GetFile.TabIndex = 77;
            this.bt_GetFile.Text = "Get File";
            this.bt_GetFile.UseVisualStyleBackColor = true;
            this.bt_GetFile.Click += new System.EventHandler(this.bt_GetFile_Click);
            // 
            // CUploadResources_UpdateIR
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
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CUploadResources_UpdateIR";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CUploadResources_UpdateIR";
            this.Load += new System.EventHandler(this.CUploadResources_UpdateIR_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public CUploadResources_UpdateIR(CConfigData c, DisplayType t)
        {
            // The fields are stored before InitializeComponent so they are ready when the Load
            // handler it wires up runs.
            DisType = t;
            ConfigData = c;

            InitializeComponent();
        }

        private void CUploadResources_UpdateIR_Load(object sender, EventArgs e)
        {
            switch (DisType)
            {
                case DisplayType.IR:
                    SetupIR();
                    break;
                case DisplayType.Serial:
                    SetupSerail();
                    break;
            }

            // This runs for every display type and needs the tree to have a root node at index 0.
            ConfigData.RemoveEmptyNodes(tc_Tree.Nodes[0]);
        }

        private void SetupIR()
        {
            titleBar1.Text = "IR Library";
            ConfigData.IRLibrary.DisplayLibrary(tc_Tree, StatusImages, false, true, false);
        }

        private void SetupSerail()
        {
            titleBar1.Text = "Serial Library";
            ConfigData.SerialLibrary.DisplayLibrary(tc_Tree, StatusImages, false, true, false);
        }


        private void bt_GetFile_Click(object sender, EventArgs e)
        {
            // The dialog can change the process working directory, so it is restored before the
            // File.Exists check below, which resolves the bare file name against it.
            string cwd = Directory.GetCurrentDirectory();
            string path = SelectFile();
            Directory.SetCurrentDirectory(cwd);

            // Null or empty means the dialog was cancelled or the display type has no file filter.
            if (path == null || path == "")
                return;

            FileInfo FTemp = new FileInfo(path);

            // Only the file name is checked, against the working directory: choosing
            // D:\codes\tv.HIR is refused when tv.HIR already sits there, whatever folder it was
            // picked from.
            if (!File.Exists(FTemp.Name))
            {
                // A chosen path that does not exist leaves the previous text box values in place.
                if (FTemp.Exists)
                {
                    tb_FileName.Text = FTemp.Name;
                    tb_Path.Text = FTemp.DirectoryName;
                    tb_Date.Text = FTemp.LastWriteTime.ToString();
                }
            }
            else
            {
                MessageBox.Show("Filename already used. Please rename file", "Filename error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                tb_FileName.Text = "";
                tb_Path.Text = "";
                tb_Date.Text = "";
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
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "HIR files (*.HIR)|*.HIR|IRF files (*.IRF)|*.IRF";
            openFileDialog.Title = "Select a file";

            // Cancelling or closing the dialog returns null, which bt_GetFile_Click treats as no
            // selection.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return null;

            return openFileDialog.FileName;
        }

        private string SelectFile_Serial()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "HSR files (*.HsR)|*.HSR|SC4 Serial files (*.SC4_SER)|*.SC4_SER";
            openFileDialog.Title = "Select a file";

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return null;

            return openFileDialog.FileName;
        }

        private string SelectFile_Firmware()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "Bin Files (*.BIN)|*.BIN|HEX files (*.HEX)|*.HEX";
            openFileDialog.Title = "Select a file";

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return null;

            return openFileDialog.FileName;
        }

        private void bt_Post_Click(object sender, EventArgs e)
        {
            // A date of five characters or fewer, such as the empty box before any file is chosen,
            // stops the post.
            if (tb_Date.Text.Length <= 5)
                return;

            if (tc_Tree.SelectedNode == null)
                return;

            if (tc_Tree.SelectedNode.Image == null)
                return;

            if (tc_Tree.SelectedNode.Image.Tag == null)
                return;

            // Tag must hold a boxed int for this cast; a value of 2 marks a dealer node, which
            // cannot receive a post.
            if ((int)tc_Tree.SelectedNode.Image.Tag == 2)
                return; //Dealer node

            // Any other display type falls through and posts nothing.
            switch (DisType)
            {
                case DisplayType.IR:
                    {
                        Post_IR();
                        break;
                    }
                case DisplayType.Serial:
                    {
                        Post_Serial();
                        break;
                    }
            }
        }

        private void Post_IR()
        {
            // The IR post gets the full local path rebuilt from the path and name boxes, the
            // node's FullPath as the target, and the file's date.
            ConfigData.PostFile2_IR_Update(tb_Path.Text + "\\" + tb_FileName.Text, tc_Tree.SelectedNode.FullPath, tb_Date.Text, "0");
        }

        private void Post_Serial()
        {
            // The serial post gets only the bare file name, not the folder held in tb_Path.
            ConfigData.PostFile2_Serial_Update(tb_FileName.Text, tc_Tree.SelectedNode.FullPath, tb_Date.Text, "0");
        }
    }
}
