namespace gTools
{
    partial class HIR_Display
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
            this.tc_Commands = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bt_AddCommand = new System.Windows.Forms.Button();
            this.bt_RenameCommand = new System.Windows.Forms.Button();
            this.bt_DeleteCommand = new System.Windows.Forms.Button();
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.titleBar3 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.label10 = new System.Windows.Forms.Label();
            this.cb_UniversalCommands = new System.Windows.Forms.ComboBox();
            this.titleBar5 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.uc_WaveForm0 = new gTools.CIRDisplay_Command();
            this.titleBar6 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.uc_WaveForm1 = new gTools.CIRDisplay_Command();
            this.titleBar2 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.label1 = new System.Windows.Forms.Label();
            this.nud_Repeat = new System.Windows.Forms.NumericUpDown();
            this.bt_CopyRepeat = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_Preamble = new System.Windows.Forms.Label();
            this.bt_CopyPreamble = new System.Windows.Forms.Button();
            this.uc_IRCapture = new gTools.CIRCapture();
            this.bt_Capture = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_Repeat)).BeginInit();
            this.SuspendLayout();
            // 
            // tc_Commands
            // 
            this.tc_Commands.AutoEdit = false;
            this.tc_Commands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc_Commands.FocusNode = null;
            this.tc_Commands.HotBackColor = System.Drawing.Color.Empty;
            this.tc_Commands.HotForeColor = System.Drawing.Color.Empty;
            this.tc_Commands.Location = new System.Drawing.Point(0, 23);
            this.tc_Commands.Name = "tc_Commands";
            this.tc_Commands.SelectedBackColor = System.Drawing.Color.DodgerBlue;
            this.tc_Commands.SelectedNode = null;
            this.tc_Commands.SelectedNoFocusBackColor = System.Drawing.Color.DeepSkyBlue;
            this.tc_Commands.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.Single;
            this.tc_Commands.Size = new System.Drawing.Size(198, 624);
            this.tc_Commands.TabIndex = 22;
            this.tc_Commands.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.tc_Commands_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tc_Commands);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.titleBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(198, 700);
            this.panel1.TabIndex = 62;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.bt_AddCommand);
            this.panel2.Controls.Add(this.bt_RenameCommand);
            this.panel2.Controls.Add(this.bt_DeleteCommand);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 647);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(198, 53);
            this.panel2.TabIndex = 25;
            // 
            // bt_AddCommand
            // 
            this.bt_AddCommand.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.bt_AddCommand.Location = new System.Drawing.Point(2, 15);
            this.bt_AddCommand.Name = "bt_AddCommand";
            this.bt_AddCommand.Size = new System.Drawing.Size(62, 23);
            this.bt_AddCommand.TabIndex = 19;
            this.bt_AddCommand.Text = "Add";
            this.bt_AddCommand.UseVisualStyleBackColor = true;
            this.bt_AddCommand.Click += new System.EventHandler(this.bt_AddCommand_Click);
            // 
            // bt_RenameCommand
            // 
            this.bt_RenameCommand.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.bt_RenameCommand.Location = new System.Drawing.Point(68, 15);
            this.bt_RenameCommand.Name = "bt_RenameCommand";
            this.bt_RenameCommand.Size = new System.Drawing.Size(62, 23);
            this.bt_RenameCommand.TabIndex = 23;
            this.bt_RenameCommand.Text = "Rename";
            this.bt_RenameCommand.UseVisualStyleBackColor = true;
            this.bt_RenameCommand.Click += new System.EventHandler(this.bt_RenameCommand_Click);
            // 
            // bt_DeleteCommand
            // 
            this.bt_DeleteCommand.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.bt_DeleteCommand.Location = new System.Drawing.Point(134, 15);
            this.bt_DeleteCommand.Name = "bt_DeleteCommand";
            this.bt_DeleteCommand.Size = new System.Drawing.Size(62, 23);
            this.bt_DeleteCommand.TabIndex = 24;
            this.bt_DeleteCommand.Text = "Delete";
            this.bt_DeleteCommand.UseVisualStyleBackColor = true;
            this.bt_DeleteCommand.Click += new System.EventHandler(this.bt_DeleteCommand_Click);
            // 
            // titleBar1
            // 
            this.titleBar1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(198, 23);
            this.titleBar1.TabIndex = 0;
            this.titleBar1.Text = "IR Codes";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // titleBar3
            // 
            this.titleBar3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleBar3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.titleBar3.Location = new System.Drawing.Point(227, 0);
            this.titleBar3.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar3.Name = "titleBar3";
            this.titleBar3.Size = new System.Drawing.Size(455, 23);
            this.titleBar3.TabIndex = 51;
            this.titleBar3.Text = "Selected IR Code:";
            this.titleBar3.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(229, 35);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 13);
            this.label10.TabIndex = 52;
            this.label10.Text = "Universal Function";
            // 
            // cb_UniversalCommands
            // 
            this.cb_UniversalCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_UniversalCommands.FormattingEnabled = true;
            this.cb_UniversalCommands.Location = new System.Drawing.Point(340, 31);
            this.cb_UniversalCommands.Name = "cb_UniversalCommands";
            this.cb_UniversalCommands.Size = new System.Drawing.Size(200, 21);
            this.cb_UniversalCommands.TabIndex = 53;
            this.cb_UniversalCommands.SelectedIndexChanged += new System.EventHandler(this.cb_UniversalCommands_SelectedIndexChanged);
            // 
            // titleBar5
            // 
            this.titleBar5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleBar5.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.titleBar5.Location = new System.Drawing.Point(227, 62);
            this.titleBar5.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar5.Name = "titleBar5";
            this.titleBar5.Size = new System.Drawing.Size(455, 23);
            this.titleBar5.TabIndex = 54;
            this.titleBar5.Text = "Part A";
            this.titleBar5.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // uc_WaveForm0
            // 
            this.uc_WaveForm0.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.uc_WaveForm0.Location = new System.Drawing.Point(227, 85);
            this.uc_WaveForm0.Name = "uc_WaveForm0";
            this.uc_WaveForm0.PartA = true;
            this.uc_WaveForm0.Size = new System.Drawing.Size(455, 120);
            this.uc_WaveForm0.TabIndex = 55;
            this.uc_WaveForm0.HIR_FileChange_Event += new gTools.HIR_FileChange_Delegate(this.WaveForm_FileChange);
            // 
            // titleBar6
            // 
            this.titleBar6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleBar6.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.titleBar6.Location = new System.Drawing.Point(227, 215);
            this.titleBar6.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar6.Name = "titleBar6";
            this.titleBar6.Size = new System.Drawing.Size(455, 23);
            this.titleBar6.TabIndex = 56;
            this.titleBar6.Text = "Part B (toggle)";
            this.titleBar6.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // uc_WaveForm1
            // 
            this.uc_WaveForm1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.uc_WaveForm1.Location = new System.Drawing.Point(227, 238);
            this.uc_WaveForm1.Name = "uc_WaveForm1";
            this.uc_WaveForm1.PartA = false;
            this.uc_WaveForm1.Size = new System.Drawing.Size(455, 120);
            this.uc_WaveForm1.TabIndex = 57;
            this.uc_WaveForm1.HIR_FileChange_Event += new gTools.HIR_FileChange_Delegate(this.WaveForm_FileChange);
            // 
            // titleBar2
            // 
            this.titleBar2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleBar2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.titleBar2.Location = new System.Drawing.Point(227, 368);
            this.titleBar2.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new System.Drawing.Size(455, 23);
            this.titleBar2.TabIndex = 58;
            this.titleBar2.Text = "Repeat and Preamble";
            this.titleBar2.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(229, 403);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 59;
            this.label1.Text = "Repeat Count";
            // 
            // nud_Repeat
            // 
            this.nud_Repeat.Location = new System.Drawing.Point(340, 400);
            this.nud_Repeat.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nud_Repeat.Name = "nud_Repeat";
            this.nud_Repeat.Size = new System.Drawing.Size(70, 20);
            this.nud_Repeat.TabIndex = 60;
            this.nud_Repeat.ValueChanged += new System.EventHandler(this.nud_Repeat_ValueChanged);
            // 
            // bt_CopyRepeat
            // 
            this.bt_CopyRepeat.Location = new System.Drawing.Point(430, 398);
            this.bt_CopyRepeat.Name = "bt_CopyRepeat";
            this.bt_CopyRepeat.Size = new System.Drawing.Size(180, 23);
            this.bt_CopyRepeat.TabIndex = 61;
            this.bt_CopyRepeat.Text = "Copy Repeat To All Codes";
            this.bt_CopyRepeat.UseVisualStyleBackColor = true;
            this.bt_CopyRepeat.Click += new System.EventHandler(this.bt_CopyRepeat_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(229, 433);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 62;
            this.label2.Text = "Preamble Pairs";
            // 
            // lb_Preamble
            // 
            this.lb_Preamble.AutoSize = true;
            this.lb_Preamble.Location = new System.Drawing.Point(340, 433);
            this.lb_Preamble.Name = "lb_Preamble";
            this.lb_Preamble.Size = new System.Drawing.Size(0, 13);
            this.lb_Preamble.TabIndex = 63;
            // 
            // bt_CopyPreamble
            // 
            this.bt_CopyPreamble.Location = new System.Drawing.Point(430, 428);
            this.bt_CopyPreamble.Name = "bt_CopyPreamble";
            this.bt_CopyPreamble.Size = new System.Drawing.Size(180, 23);
            this.bt_CopyPreamble.TabIndex = 64;
            this.bt_CopyPreamble.Text = "Copy Preamble To All Codes";
            this.bt_CopyPreamble.UseVisualStyleBackColor = true;
            this.bt_CopyPreamble.Click += new System.EventHandler(this.bt_CopyPreamble_Click);
            // 
            // uc_IRCapture
            // 
            this.uc_IRCapture.Location = new System.Drawing.Point(265, 466);
            this.uc_IRCapture.Name = "uc_IRCapture";
            this.uc_IRCapture.Size = new System.Drawing.Size(380, 130);
            this.uc_IRCapture.TabIndex = 65;
            this.uc_IRCapture.Visible = false;
            this.uc_IRCapture.IRCapture_Pending_Event += new gTools.IRCapture_Pending_Delegate(this.IRCapture_Pending);
            this.uc_IRCapture.IRCapture_Terminated_Event += new gTools.IRCapture_Terminated_Delegate(this.IRCapture_Terminated);
            // 
            // bt_Capture
            // 
            this.bt_Capture.Location = new System.Drawing.Point(552, 30);
            this.bt_Capture.Name = "bt_Capture";
            this.bt_Capture.Size = new System.Drawing.Size(130, 23);
            this.bt_Capture.TabIndex = 66;
            this.bt_Capture.Text = "Capture IR Code";
            this.bt_Capture.UseVisualStyleBackColor = true;
            this.bt_Capture.Click += new System.EventHandler(this.bt_Capture_Click);
            // 
            // HIR_Display
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.bt_Capture);
            this.Controls.Add(this.uc_IRCapture);
            this.Controls.Add(this.bt_CopyPreamble);
            this.Controls.Add(this.lb_Preamble);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bt_CopyRepeat);
            this.Controls.Add(this.nud_Repeat);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.titleBar2);
            this.Controls.Add(this.uc_WaveForm1);
            this.Controls.Add(this.titleBar6);
            this.Controls.Add(this.uc_WaveForm0);
            this.Controls.Add(this.titleBar5);
            this.Controls.Add(this.cb_UniversalCommands);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.titleBar3);
            this.Controls.Add(this.panel1);
            this.Name = "HIR_Display";
            this.Size = new System.Drawing.Size(703, 700);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nud_Repeat)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Crownwood.DotNetMagic.Controls.TreeControl tc_Commands;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button bt_AddCommand;
        private System.Windows.Forms.Button bt_RenameCommand;
        private System.Windows.Forms.Button bt_DeleteCommand;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cb_UniversalCommands;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar5;
        private CIRDisplay_Command uc_WaveForm0;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar6;
        private CIRDisplay_Command uc_WaveForm1;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nud_Repeat;
        private System.Windows.Forms.Button bt_CopyRepeat;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lb_Preamble;
        private System.Windows.Forms.Button bt_CopyPreamble;
        private CIRCapture uc_IRCapture;
        private System.Windows.Forms.Button bt_Capture;
    }
}
