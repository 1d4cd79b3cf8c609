namespace gTools
{
    partial class CUploadResources_IR_Delete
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUploadResources_IR_Delete));
            this.bt_Delete = new System.Windows.Forms.Button();
            this.tc_Tree = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.StatusImages = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // bt_Delete
            // 
            this.bt_Delete.Location = new System.Drawing.Point(238, 293);
            this.bt_Delete.Name = "bt_Delete";
            this.bt_Delete.Size = new System.Drawing.Size(132, 32);
            this.bt_Delete.TabIndex = 0;
            this.bt_Delete.Text = "Delete";
            this.bt_Delete.UseVisualStyleBackColor = true;
            this.bt_Delete.Click += new System.EventHandler(this.button1_Click);
            // 
            // tc_Tree
            // 
            this.tc_Tree.FocusNode = null;
            this.tc_Tree.HotBackColor = System.Drawing.Color.Empty;
            this.tc_Tree.HotForeColor = System.Drawing.Color.Empty;
            this.tc_Tree.Location = new System.Drawing.Point(157, 12);
            this.tc_Tree.Name = "tc_Tree";
            this.tc_Tree.SelectedNode = null;
            this.tc_Tree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tc_Tree.Size = new System.Drawing.Size(293, 267);
            this.tc_Tree.TabIndex = 1;
            this.tc_Tree.Text = "treeControl1";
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
            // CUploadResources_IR_Delete
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 337);
            this.Controls.Add(this.tc_Tree);
            this.Controls.Add(this.bt_Delete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CUploadResources_IR_Delete";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CUploadResources_IR";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bt_Delete;
        private Crownwood.DotNetMagic.Controls.TreeControl tc_Tree;
        private System.Windows.Forms.ImageList StatusImages;
    }
}
