namespace gTools
{
    partial class HSR_Display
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
            this.components = new System.ComponentModel.Container();
            this.tc_Commands = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_ASCII_Command = new System.Windows.Forms.TextBox();
            this.titleBar3 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bt_AddCommand = new System.Windows.Forms.Button();
            this.bt_RenameCommand = new System.Windows.Forms.Button();
            this.bt_DeleteCommand = new System.Windows.Forms.Button();
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pn_Settings = new System.Windows.Forms.Panel();
            this.cb_ComPorts = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cb_StopBits = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cb_Parity = new System.Windows.Forms.ComboBox();
            this.cb_BaudRate = new System.Windows.Forms.ComboBox();
            this.cb_Bits = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cb_Terminator = new System.Windows.Forms.ComboBox();
            this.titleBar2 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.bt_TransferIR = new System.Windows.Forms.Button();
            this.sp_TestSerialPort = new System.IO.Ports.SerialPort(this.components);
            this.cb_UniversalCommands = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_Hex_Command = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.bt_EditEnable = new System.Windows.Forms.Button();
            this.lb_SpecialCharPrompt = new System.Windows.Forms.Label();
            this.titleBar4 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tb_Commands = new System.Windows.Forms.RichTextBox();
            this.bt_StartStop = new System.Windows.Forms.Button();
            this.bt_Clear = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_InTerminator = new System.Windows.Forms.ComboBox();
            this.tm_IncomingTimeout = new System.Windows.Forms.Timer(this.components);
            this.cm_Files = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.specialCharactersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.titleBar5 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pn_Settings.SuspendLayout();
            this.panel4.SuspendLayout();
            this.cm_Files.SuspendLayout();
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
            this.tc_Commands.Text = "treeControl1";
            this.tc_Commands.BeforeSelect += new Crownwood.DotNetMagic.Controls.CancelNodeEventHandler(this.tc_Commands_BeforeSelect);
            this.tc_Commands.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.tc_Commands_AfterSelect);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(230, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 55;
            this.label1.Text = "ASCII";
            // 
            // tb_ASCII_Command
            // 
            this.tb_ASCII_Command.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tb_ASCII_Command.BackColor = System.Drawing.Color.White;
            this.tb_ASCII_Command.Enabled = false;
            this.tb_ASCII_Command.Location = new System.Drawing.Point(287, 26);
            this.tb_ASCII_Command.Name = "tb_ASCII_Command";
            this.tb_ASCII_Command.ShortcutsEnabled = false;
            this.tb_ASCII_Command.Size = new System.Drawing.Size(352, 20);
            this.tb_ASCII_Command.TabIndex = 52;
            this.tb_ASCII_Command.TabStop = false;
            this.tb_ASCII_Command.TextChanged += new System.EventHandler(this.tb_ASCII_Command_TextChanged);
            this.tb_ASCII_Command.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_ASCCI_Command_KeyDown);
            this.tb_ASCII_Command.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tb_ASCII_Command_KeyUp);
            this.tb_ASCII_Command.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tb_ASCCI_Command_MouseDown);
            this.tb_ASCII_Command.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tb_ASCII_Command_MouseUp);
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
            this.titleBar3.Text = "Selected Serial Code:";
            this.titleBar3.TextAlignment = System.Drawing.StringAlignment.Center;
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
            this.titleBar1.TabIndex = 21;
            this.titleBar1.Text = "Serial Codes";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel3
            // 
            this.panel3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel3.Controls.Add(this.pn_Settings);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.cb_Terminator);
            this.panel3.Controls.Add(this.titleBar2);
            this.panel3.Controls.Add(this.bt_TransferIR);
            this.panel3.Location = new System.Drawing.Point(227, 143);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(455, 228);
            this.panel3.TabIndex = 63;
            // 
            // pn_Settings
            // 
            this.pn_Settings.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pn_Settings.Controls.Add(this.cb_ComPorts);
            this.pn_Settings.Controls.Add(this.label8);
            this.pn_Settings.Controls.Add(this.label5);
            this.pn_Settings.Controls.Add(this.label6);
            this.pn_Settings.Controls.Add(this.label7);
            this.pn_Settings.Controls.Add(this.cb_StopBits);
            this.pn_Settings.Controls.Add(this.label9);
            this.pn_Settings.Controls.Add(this.cb_Parity);
            this.pn_Settings.Controls.Add(this.cb_BaudRate);
            this.pn_Settings.Controls.Add(this.cb_Bits);
            this.pn_Settings.Location = new System.Drawing.Point(66, 29);
            this.pn_Settings.Name = "pn_Settings";
            this.pn_Settings.Size = new System.Drawing.Size(330, 131);
            this.pn_Settings.TabIndex = 78;
            // 
            // cb_ComPorts
            // 
            this.cb_ComPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ComPorts.FormattingEnabled = true;
            this.cb_ComPorts.Location = new System.Drawing.Point(122, 11);
            this.cb_ComPorts.Name = "cb_ComPorts";
            this.cb_ComPorts.Size = new System.Drawing.Size(152, 21);
            this.cb_ComPorts.TabIndex = 67;
            this.cb_ComPorts.DropDown += new System.EventHandler(this.cb_ComPorts_DropDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(44, 38);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 13);
            this.label8.TabIndex = 60;
            this.label8.Text = "Baud Rate";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(44, 61);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 13);
            this.label5.TabIndex = 62;
            this.label5.Text = "Bits";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(44, 84);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 13);
            this.label6.TabIndex = 64;
            this.label6.Text = "Stop Bits";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(44, 107);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 13);
            this.label7.TabIndex = 66;
            this.label7.Text = "Parity";
            // 
            // cb_StopBits
            // 
            this.cb_StopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_StopBits.FormattingEnabled = true;
            this.cb_StopBits.Items.AddRange(new object[] {
            "None",
            "1 Stop Bit",
            "1.5 Stop Bit",
            "2 Stop Bit"});
            this.cb_StopBits.Location = new System.Drawing.Point(122, 80);
            this.cb_StopBits.Name = "cb_StopBits";
            this.cb_StopBits.Size = new System.Drawing.Size(152, 21);
            this.cb_StopBits.TabIndex = 73;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(44, 15);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 68;
            this.label9.Text = "COM Port";
            // 
            // cb_Parity
            // 
            this.cb_Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Parity.FormattingEnabled = true;
            this.cb_Parity.Items.AddRange(new object[] {
            "Even Parity",
            "No Parity",
            "Odd Parity"});
            this.cb_Parity.Location = new System.Drawing.Point(122, 103);
            this.cb_Parity.Name = "cb_Parity";
            this.cb_Parity.Size = new System.Drawing.Size(152, 21);
            this.cb_Parity.TabIndex = 72;
            // 
            // cb_BaudRate
            // 
            this.cb_BaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_BaudRate.FormattingEnabled = true;
            this.cb_BaudRate.Items.AddRange(new object[] {
            "110",
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "14400",
            "19200",
            "38400",
            "56000",
            "57600",
            "115200"});
            this.cb_BaudRate.Location = new System.Drawing.Point(122, 34);
            this.cb_BaudRate.Name = "cb_BaudRate";
            this.cb_BaudRate.Size = new System.Drawing.Size(152, 21);
            this.cb_BaudRate.TabIndex = 70;
            // 
            // cb_Bits
            // 
            this.cb_Bits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Bits.FormattingEnabled = true;
            this.cb_Bits.Items.AddRange(new object[] {
            "7",
            "8"});
            this.cb_Bits.Location = new System.Drawing.Point(122, 57);
            this.cb_Bits.Name = "cb_Bits";
            this.cb_Bits.Size = new System.Drawing.Size(152, 21);
            this.cb_Bits.TabIndex = 71;
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(351, 156);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(93, 41);
            this.label11.TabIndex = 77;
            this.label11.Text = "Added by g!Controller";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(109, 170);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 13);
            this.label4.TabIndex = 76;
            this.label4.Text = "Terminator (Tx)";
            // 
            // cb_Terminator
            // 
            this.cb_Terminator.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cb_Terminator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Terminator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_Terminator.FormattingEnabled = true;
            this.cb_Terminator.Items.AddRange(new object[] {
            "None",
            "Carriage Return",
            "Linefeed",
            "Carriage Return + Linefeed"});
            this.cb_Terminator.Location = new System.Drawing.Point(187, 166);
            this.cb_Terminator.Name = "cb_Terminator";
            this.cb_Terminator.Size = new System.Drawing.Size(152, 21);
            this.cb_Terminator.TabIndex = 75;
            this.cb_Terminator.SelectedIndexChanged += new System.EventHandler(this.cb_Terminator_SelectedIndexChanged);
            // 
            // titleBar2
            // 
            this.titleBar2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleBar2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.titleBar2.Location = new System.Drawing.Point(0, 0);
            this.titleBar2.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new System.Drawing.Size(455, 23);
            this.titleBar2.TabIndex = 74;
            this.titleBar2.Text = "Test COM port settings (this PC)";
            this.titleBar2.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // bt_TransferIR
            // 
            this.bt_TransferIR.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.bt_TransferIR.Location = new System.Drawing.Point(124, 200);
            this.bt_TransferIR.Name = "bt_TransferIR";
            this.bt_TransferIR.Size = new System.Drawing.Size(215, 23);
            this.bt_TransferIR.TabIndex = 69;
            this.bt_TransferIR.Text = "Transmit Serial";
            this.bt_TransferIR.UseVisualStyleBackColor = true;
            this.bt_TransferIR.Click += new System.EventHandler(this.bt_TransferIR_Click);
            // 
            // sp_TestSerialPort
            // 
            this.sp_TestSerialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.sp_TestSerialPort_DataReceived);
            // 
            // cb_UniversalCommands
            // 
            this.cb_UniversalCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_UniversalCommands.FormattingEnabled = true;
            this.cb_UniversalCommands.Items.AddRange(new object[] {
            "No",
            "Yes"});
            this.cb_UniversalCommands.Location = new System.Drawing.Point(340, 108);
            this.cb_UniversalCommands.Name = "cb_UniversalCommands";
            this.cb_UniversalCommands.Size = new System.Drawing.Size(142, 21);
            this.cb_UniversalCommands.TabIndex = 65;
            this.cb_UniversalCommands.SelectedIndexChanged += new System.EventHandler(this.cb_UniversalCommands1_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(229, 111);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 13);
            this.label10.TabIndex = 64;
            this.label10.Text = "Universal Function";
            // 
            // tb_Hex_Command
            // 
            this.tb_Hex_Command.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tb_Hex_Command.BackColor = System.Drawing.Color.White;
            this.tb_Hex_Command.Location = new System.Drawing.Point(287, 49);
            this.tb_Hex_Command.Name = "tb_Hex_Command";
            this.tb_Hex_Command.ReadOnly = true;
            this.tb_Hex_Command.ShortcutsEnabled = false;
            this.tb_Hex_Command.Size = new System.Drawing.Size(352, 20);
            this.tb_Hex_Command.TabIndex = 54;
            this.tb_Hex_Command.TabStop = false;
            this.tb_Hex_Command.TextChanged += new System.EventHandler(this.tb_Hex_Command_TextChanged);
            this.tb_Hex_Command.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_Hex_Command_KeyDown);
            this.tb_Hex_Command.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tb_Hex_Command_KeyUp);
            this.tb_Hex_Command.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tb_Hex_Command_MouseDown);
            this.tb_Hex_Command.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tb_Hex_Command_MouseUp);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(230, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 13);
            this.label3.TabIndex = 57;
            this.label3.Text = "Hex";
            // 
            // bt_EditEnable
            // 
            this.bt_EditEnable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bt_EditEnable.Location = new System.Drawing.Point(636, 25);
            this.bt_EditEnable.Name = "bt_EditEnable";
            this.bt_EditEnable.Size = new System.Drawing.Size(46, 22);
            this.bt_EditEnable.TabIndex = 66;
            this.bt_EditEnable.Text = "Edit";
            this.bt_EditEnable.UseVisualStyleBackColor = true;
            this.bt_EditEnable.Click += new System.EventHandler(this.bt_EditEnable_Click);
            // 
            // lb_SpecialCharPrompt
            // 
            this.lb_SpecialCharPrompt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lb_SpecialCharPrompt.Location = new System.Drawing.Point(307, 72);
            this.lb_SpecialCharPrompt.Name = "lb_SpecialCharPrompt";
            this.lb_SpecialCharPrompt.Size = new System.Drawing.Size(359, 41);
            this.lb_SpecialCharPrompt.TabIndex = 67;
            this.lb_SpecialCharPrompt.Text = "Press the mouse\'s right button to add special characters.";
            this.lb_SpecialCharPrompt.Visible = false;
            // 
            // titleBar4
            // 
            this.titleBar4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.titleBar4.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.titleBar4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleBar4.Location = new System.Drawing.Point(515, 0);
            this.titleBar4.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar4.Name = "titleBar4";
            this.titleBar4.Size = new System.Drawing.Size(125, 23);
            this.titleBar4.TabIndex = 68;
            this.titleBar4.Text = "Selected Serial Code";
            // 
            // tb_Commands
            // 
            this.tb_Commands.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tb_Commands.Location = new System.Drawing.Point(227, 405);
            this.tb_Commands.Name = "tb_Commands";
            this.tb_Commands.ReadOnly = true;
            this.tb_Commands.Size = new System.Drawing.Size(458, 242);
            this.tb_Commands.TabIndex = 69;
            this.tb_Commands.Text = "";
            // 
            // bt_StartStop
            // 
            this.bt_StartStop.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.bt_StartStop.Location = new System.Drawing.Point(16, 8);
            this.bt_StartStop.Name = "bt_StartStop";
            this.bt_StartStop.Size = new System.Drawing.Size(75, 23);
            this.bt_StartStop.TabIndex = 70;
            this.bt_StartStop.Text = "Start/Stop";
            this.bt_StartStop.UseVisualStyleBackColor = true;
            this.bt_StartStop.Click += new System.EventHandler(this.bt_StartStop_Click);
            // 
            // bt_Clear
            // 
            this.bt_Clear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.bt_Clear.Location = new System.Drawing.Point(101, 8);
            this.bt_Clear.Name = "bt_Clear";
            this.bt_Clear.Size = new System.Drawing.Size(75, 23);
            this.bt_Clear.TabIndex = 71;
            this.bt_Clear.Text = "Clear";
            this.bt_Clear.UseVisualStyleBackColor = true;
            this.bt_Clear.Click += new System.EventHandler(this.bt_Clear_Click);
            // 
            // panel4
            // 
            this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panel4.Controls.Add(this.bt_StartStop);
            this.panel4.Controls.Add(this.bt_Clear);
            this.panel4.Location = new System.Drawing.Point(341, 653);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(192, 39);
            this.panel4.TabIndex = 72;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(517, 667);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 78;
            this.label2.Text = "Terminator (Rx)";
            // 
            // cb_InTerminator
            // 
            this.cb_InTerminator.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cb_InTerminator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_InTerminator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_InTerminator.FormattingEnabled = true;
            this.cb_InTerminator.Items.AddRange(new object[] {
            "None",
            "<0xD>",
            "<0xA>",
            "<0xD><0xA>"});
            this.cb_InTerminator.Location = new System.Drawing.Point(602, 663);
            this.cb_InTerminator.Name = "cb_InTerminator";
            this.cb_InTerminator.Size = new System.Drawing.Size(85, 21);
            this.cb_InTerminator.TabIndex = 77;
            // 
            // tm_IncomingTimeout
            // 
            this.tm_IncomingTimeout.Interval = 500;
            this.tm_IncomingTimeout.Tick += new System.EventHandler(this.tm_IncomingTimeout_Tick);
            // 
            // cm_Files
            // 
            this.cm_Files.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator1,
            this.specialCharactersToolStripMenuItem});
            this.cm_Files.Name = "cm_File";
            this.cm_Files.Size = new System.Drawing.Size(171, 76);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // specialCharactersToolStripMenuItem
            // 
            this.specialCharactersToolStripMenuItem.Name = "specialCharactersToolStripMenuItem";
            this.specialCharactersToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.specialCharactersToolStripMenuItem.Text = "Special Characters";
            this.specialCharactersToolStripMenuItem.Click += new System.EventHandler(this.specialCharactersToolStripMenuItem_Click);
            // 
            // titleBar5
            // 
            this.titleBar5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleBar5.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.titleBar5.Location = new System.Drawing.Point(227, 385);
            this.titleBar5.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar5.Name = "titleBar5";
            this.titleBar5.Size = new System.Drawing.Size(458, 23);
            this.titleBar5.TabIndex = 79;
            this.titleBar5.Text = "Commands between PC and target device";
            this.titleBar5.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // HSR_Display
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.titleBar5);
            this.Controls.Add(this.titleBar4);
            this.Controls.Add(this.cb_UniversalCommands);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cb_InTerminator);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.tb_Commands);
            this.Controls.Add(this.lb_SpecialCharPrompt);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_Hex_Command);
            this.Controls.Add(this.titleBar3);
            this.Controls.Add(this.bt_EditEnable);
            this.Controls.Add(this.tb_ASCII_Command);
            this.Name = "HSR_Display";
            this.Size = new System.Drawing.Size(703, 700);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pn_Settings.ResumeLayout(false);
            this.pn_Settings.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.cm_Files.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Crownwood.DotNetMagic.Controls.TreeControl tc_Commands;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_ASCII_Command;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button bt_AddCommand;
        private System.Windows.Forms.Button bt_RenameCommand;
        private System.Windows.Forms.Button bt_DeleteCommand;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cb_ComPorts;
        private System.Windows.Forms.Button bt_TransferIR;
        private System.Windows.Forms.ComboBox cb_StopBits;
        private System.Windows.Forms.ComboBox cb_Parity;
        private System.Windows.Forms.ComboBox cb_Bits;
        private System.Windows.Forms.ComboBox cb_BaudRate;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar2;
        private System.IO.Ports.SerialPort sp_TestSerialPort;
        private System.Windows.Forms.ComboBox cb_UniversalCommands;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tb_Hex_Command;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button bt_EditEnable;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cb_Terminator;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lb_SpecialCharPrompt;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar4;
        private System.Windows.Forms.RichTextBox tb_Commands;
        private System.Windows.Forms.Button bt_StartStop;
        private System.Windows.Forms.Button bt_Clear;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel pn_Settings;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cb_InTerminator;
        private System.Windows.Forms.Timer tm_IncomingTimeout;
        private System.Windows.Forms.ContextMenuStrip cm_Files;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem specialCharactersToolStripMenuItem;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar5;
    }
}
