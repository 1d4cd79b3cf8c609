using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace gTools
{
    //=========================================================
    /// <summary>
    /// Partial class, Mostly created with the visula 'form' creator.
    /// </summary>
    public partial class CSubmitFiles_Edit_Files : Form
    {
        //====================================================
        /// <summary>
        /// Used to clean up memory.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Visual Designer support routine
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSubmitFiles_Edit_Files));
            this.pn_Library_WorkingArea = new System.Windows.Forms.Panel();
            this.bt_Post = new System.Windows.Forms.Button();
            this.bt_Reject = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.cb_SubmitOverride = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // pn_Library_WorkingArea
            // 
            this.pn_Library_WorkingArea.BackColor = System.Drawing.Color.Gray;
            this.pn_Library_WorkingArea.Dock = System.Windows.Forms.DockStyle.Left;
            this.pn_Library_WorkingArea.Location = new System.Drawing.Point(0, 0);
            this.pn_Library_WorkingArea.Name = "pn_Library_WorkingArea";
            this.pn_Library_WorkingArea.Size = new System.Drawing.Size(668, 710);
            this.pn_Library_WorkingArea.TabIndex = 1;
            // 
            // bt_Post
            // 
            this.bt_Post.Location = new System.Drawing.Point(707, 140);
            this.bt_Post.Name = "bt_Post";
            this.bt_Post.Size = new System.Drawing.Size(177, 45);
            this.bt_Post.TabIndex = 2;
            this.bt_Post.Text = "Post on distribution site";
            this.bt_Post.UseVisualStyleBackColor = true;
            this.bt_Post.Click += new System.EventHandler(this.bt_Post_Click);
            // 
            // bt_Reject
            // 
            this.bt_Reject.Location = new System.Drawing.Point(707, 250);
            this.bt_Reject.Name = "bt_Reject";
            this.bt_Reject.Size = new System.Drawing.Size(177, 45);
            this.bt_Reject.TabIndex = 3;
            this.bt_Reject.Text = "Reject";
            this.bt_Reject.UseVisualStyleBackColor = true;
            this.bt_Reject.Click += new System.EventHandler(this.bt_Reject_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.Location = new System.Drawing.Point(707, 321);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(177, 45);
            this.bt_Cancel.TabIndex = 4;
            this.bt_Cancel.Text = "Canel";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // cb_SubmitOverride
            // 
            this.cb_SubmitOverride.AutoSize = true;
            this.cb_SubmitOverride.Location = new System.Drawing.Point(696, 191);
            this.cb_SubmitOverride.Name = "cb_SubmitOverride";
            this.cb_SubmitOverride.Size = new System.Drawing.Size(222, 17);
            this.cb_SubmitOverride.TabIndex = 5;
            this.cb_SubmitOverride.Text = "Override submitted by ID (make by Example Vendor)";
            this.cb_SubmitOverride.UseVisualStyleBackColor = true;
            // 
            // CSubmitFiles_Edit_Files
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(975, 710);
            this.Controls.Add(this.cb_SubmitOverride);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_Reject);
            this.Controls.Add(this.bt_Post);
            this.Controls.Add(this.pn_Library_WorkingArea);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSubmitFiles_Edit_Files";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit HIR files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region User Controls
        private IContainer components;

        private System.Windows.Forms.Panel pn_Library_WorkingArea;
        private System.Windows.Forms.Button bt_Post;
        private System.Windows.Forms.Button bt_Reject;
        private System.Windows.Forms.Button bt_Cancel;
        private System.Windows.Forms.CheckBox cb_SubmitOverride;
        #endregion
    }
}
