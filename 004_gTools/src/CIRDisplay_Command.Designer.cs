namespace gTools
{
    partial class CIRDisplay_Command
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pl_DisplayWindow = new System.Windows.Forms.Panel();
            this.lb_TotalTime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_EditCCF = new System.Windows.Forms.Button();
            this.bt_Test = new System.Windows.Forms.Button();
            this.bt_PreambleLeft = new System.Windows.Forms.Button();
            this.bt_PreambleRight = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.pl_DisplayWindow.SuspendLayout();
            this.SuspendLayout();
            // 
            // pl_DisplayWindow
            // 
            this.pl_DisplayWindow.BackColor = System.Drawing.Color.White;
            this.pl_DisplayWindow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pl_DisplayWindow.Controls.Add(this.label2);
            this.pl_DisplayWindow.Controls.Add(this.lb_TotalTime);
            this.pl_DisplayWindow.Controls.Add(this.label1);
            this.pl_DisplayWindow.Dock = System.Windows.Forms.DockStyle.Top;
            this.pl_DisplayWindow.Location = new System.Drawing.Point(0, 0);
            this.pl_DisplayWindow.Name = "pl_DisplayWindow";
            this.pl_DisplayWindow.Size = new System.Drawing.Size(441, 73);
            this.pl_DisplayWindow.TabIndex = 0;
            this.pl_DisplayWindow.Paint += new System.Windows.Forms.PaintEventHandler(this.pl_DisplayWindow_Paint);
            this.pl_DisplayWindow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pl_DisplayWindow_MouseDown);
            this.pl_DisplayWindow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pl_DisplayWindow_MouseMove);
            this.pl_DisplayWindow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pl_DisplayWindow_MouseUp);
            // 
            // lb_TotalTime
            // 
            this.lb_TotalTime.BackColor = System.Drawing.Color.White;
            this.lb_TotalTime.Location = new System.Drawing.Point(62, 0);
            this.lb_TotalTime.Name = "lb_TotalTime";
            this.lb_TotalTime.Size = new System.Drawing.Size(90, 23);
            this.lb_TotalTime.TabIndex = 2;
            this.lb_TotalTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Total Time";
            // 
            // bt_EditCCF
            // 
            this.bt_EditCCF.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.bt_EditCCF.Location = new System.Drawing.Point(7, 88);
            this.bt_EditCCF.Name = "bt_EditCCF";
            this.bt_EditCCF.Size = new System.Drawing.Size(85, 23);
            this.bt_EditCCF.TabIndex = 7;
            this.bt_EditCCF.Text = "CCF Code";
            this.bt_EditCCF.UseVisualStyleBackColor = true;
            this.bt_EditCCF.Click += new System.EventHandler(this.bt_EditCCF_Click);
            // 
            // bt_Test
            // 
            this.bt_Test.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.bt_Test.Location = new System.Drawing.Point(348, 88);
            this.bt_Test.Name = "bt_Test";
            this.bt_Test.Size = new System.Drawing.Size(85, 23);
            this.bt_Test.TabIndex = 9;
            this.bt_Test.Text = "Transmit IR";
            this.bt_Test.UseVisualStyleBackColor = true;
            this.bt_Test.Click += new System.EventHandler(this.bt_Test_Click);
            this.bt_Test.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_Test_MouseDown);
            this.bt_Test.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bt_Test_MouseUp);
            // 
            // bt_PreambleLeft
            // 
            this.bt_PreambleLeft.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.bt_PreambleLeft.Location = new System.Drawing.Point(135, 88);
            this.bt_PreambleLeft.Name = "bt_PreambleLeft";
            this.bt_PreambleLeft.Size = new System.Drawing.Size(85, 23);
            this.bt_PreambleLeft.TabIndex = 10;
            this.bt_PreambleLeft.Text = "<< Preamble";
            this.bt_PreambleLeft.UseVisualStyleBackColor = true;
            this.bt_PreambleLeft.Click += new System.EventHandler(this.bt_PreambleLeft_Click);
            // 
            // bt_PreambleRight
            // 
            this.bt_PreambleRight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.bt_PreambleRight.Location = new System.Drawing.Point(221, 88);
            this.bt_PreambleRight.Name = "bt_PreambleRight";
            this.bt_PreambleRight.Size = new System.Drawing.Size(85, 23);
            this.bt_PreambleRight.TabIndex = 11;
            this.bt_PreambleRight.Text = "Preamble >>";
            this.bt_PreambleRight.UseVisualStyleBackColor = true;
            this.bt_PreambleRight.Click += new System.EventHandler(this.bt_PreambleRight_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(192, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Total Time";
            this.label2.Visible = false;
            // 
            // CIRDisplay_Command
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.bt_PreambleRight);
            this.Controls.Add(this.bt_PreambleLeft);
            this.Controls.Add(this.bt_Test);
            this.Controls.Add(this.bt_EditCCF);
            this.Controls.Add(this.pl_DisplayWindow);
            this.Name = "CIRDisplay_Command";
            this.Size = new System.Drawing.Size(441, 120);
            this.Resize += new System.EventHandler(this.CIRDisplay_Command_Resize);
            this.pl_DisplayWindow.ResumeLayout(false);
            this.pl_DisplayWindow.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pl_DisplayWindow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lb_TotalTime;
        private System.Windows.Forms.Button bt_EditCCF;
        private System.Windows.Forms.Button bt_Test;
        private System.Windows.Forms.Button bt_PreambleLeft;
        private System.Windows.Forms.Button bt_PreambleRight;
        private System.Windows.Forms.Label label2;

    }
}
