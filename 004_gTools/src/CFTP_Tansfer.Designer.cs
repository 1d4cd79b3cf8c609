using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace gTools
{
    //=========================================================
    /// <summary>
    /// Partial class, but mostly created with the visula 'form' creator.
    /// </summary>
    public partial class CFTP_Tansfer : Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFTP_Tansfer));
            this.button1 = new System.Windows.Forms.Button();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tftP_Transfer1 = new gTools.TFTP_Transfer();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(189, 347);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Transfer";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // bt_Exit
            // 
            this.bt_Exit.Location = new System.Drawing.Point(302, 347);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(75, 23);
            this.bt_Exit.TabIndex = 2;
            this.bt_Exit.Text = "Return";
            this.bt_Exit.UseVisualStyleBackColor = true;
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(31, 312);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(503, 20);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 3;
            // 
            // tftP_Transfer1
            // 
            this.tftP_Transfer1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tftP_Transfer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tftP_Transfer1.Location = new System.Drawing.Point(31, 28);
            this.tftP_Transfer1.Name = "tftP_Transfer1";
            this.tftP_Transfer1.Size = new System.Drawing.Size(503, 278);
            this.tftP_Transfer1.TabIndex = 0;
            // 
            // CFTP_Tansfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(566, 391);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tftP_Transfer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFTP_Tansfer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CFTP_Tansfer";
            this.Load += new System.EventHandler(this.CFTP_Tansfer_Load);
            this.ResumeLayout(false);

        }

        #endregion


        //================================================
        //Local variable declarations.
        private IContainer components;

        private TFTP_Transfer tftP_Transfer1;
        private Button button1;
        private Button bt_Exit;
        private ProgressBar progressBar1;
    }
}
