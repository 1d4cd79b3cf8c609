namespace gTools
{
    partial class TLanguage_Download
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TLanguage_Download));
            this.label1 = new System.Windows.Forms.Label();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tc_Tree = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.titleBar2 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.StatusImages = new System.Windows.Forms.ImageList(this.components);
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 438);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(742, 24);
            this.label1.TabIndex = 67;
            this.label1.Text = "Transferring from www.download-server.example : ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(433, 436);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(176, 17);
            this.radioButton3.TabIndex = 66;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "Download all specified PDF files";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.Visible = false;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(397, 502);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(126, 23);
            this.button2.TabIndex = 65;
            this.button2.Text = "Done";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(248, 502);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(119, 23);
            this.button1.TabIndex = 64;
            this.button1.Text = "Start Download";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(146, 465);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(478, 23);
            this.progressBar1.TabIndex = 63;
            // 
            // tc_Tree
            // 
            this.tc_Tree.AutoEdit = false;
            this.tc_Tree.FocusNode = null;
            this.tc_Tree.HotBackColor = System.Drawing.Color.Empty;
            this.tc_Tree.HotForeColor = System.Drawing.Color.Empty;
            this.tc_Tree.Location = new System.Drawing.Point(146, 48);
            this.tc_Tree.Name = "tc_Tree";
            this.tc_Tree.SelectedNode = null;
            this.tc_Tree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tc_Tree.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.Single;
            this.tc_Tree.Size = new System.Drawing.Size(478, 343);
            this.tc_Tree.TabIndex = 68;
            this.tc_Tree.Text = "treeControl1";
            // 
            // titleBar2
            // 
            this.titleBar2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar2.Location = new System.Drawing.Point(146, 25);
            this.titleBar2.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new System.Drawing.Size(478, 23);
            this.titleBar2.TabIndex = 69;
            this.titleBar2.Text = "Language Files";
            this.titleBar2.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // StatusImages
            // 
            this.StatusImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StatusImages.ImageStream")));
            this.StatusImages.TransparentColor = System.Drawing.Color.Transparent;
            this.StatusImages.Images.SetKeyName(0, "UpToDate.bmp");
            this.StatusImages.Images.SetKeyName(1, "Missing.bmp");
            this.StatusImages.Images.SetKeyName(2, "Obsolete.bmp");
            this.StatusImages.Images.SetKeyName(3, "OutOfDate.bmp");
            this.StatusImages.Images.SetKeyName(4, "Unknown.bmp");
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(620, 502);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 70;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // TLanguage_Download
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(771, 568);
            this.ControlBox = false;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.tc_Tree);
            this.Controls.Add(this.titleBar2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TLanguage_Download";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private Crownwood.DotNetMagic.Controls.TreeControl tc_Tree;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar2;
        private System.Windows.Forms.ImageList StatusImages;
        private System.Windows.Forms.Button button3;
    }
}
