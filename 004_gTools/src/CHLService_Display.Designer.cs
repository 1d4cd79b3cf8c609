namespace gTools
{
    partial class CHLService_Display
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
            this.label1 = new System.Windows.Forms.Label();
            this.bt_Viewer = new System.Windows.Forms.Button();
            this.bt_Configurator = new System.Windows.Forms.Button();
            this.bt_KeyManager = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_Password = new System.Windows.Forms.TextBox();
            this.bt_Refresh = new System.Windows.Forms.Button();
            this.tb_ServiceStatus = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bt_RelayStatus = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.bt_RemoteDesktop = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cbCheckLocalNetwork = new System.Windows.Forms.CheckBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_SelectedSystem = new System.Windows.Forms.ComboBox();
            this.bt_SearchText = new System.Windows.Forms.Button();
            this.tb_SearchText = new System.Windows.Forms.TextBox();
            this.bt_HLTrace = new System.Windows.Forms.Button();
            this.bt_HLDisp = new System.Windows.Forms.Button();
            this.bt_RemoteTrace = new System.Windows.Forms.Button();
            this.uc_GatewayFinder = new SyroTix.TGatewayFinder();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Total Systems = 0";
            // 
            // bt_Viewer
            // 
            this.bt_Viewer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_Viewer.Location = new System.Drawing.Point(715, 9);
            this.bt_Viewer.Name = "bt_Viewer";
            this.bt_Viewer.Size = new System.Drawing.Size(132, 32);
            this.bt_Viewer.TabIndex = 2;
            this.bt_Viewer.Text = "Viewer";
            this.bt_Viewer.UseVisualStyleBackColor = true;
            this.bt_Viewer.Click += new System.EventHandler(this.bt_Viewer_Click);
            // 
            // bt_Configurator
            // 
            this.bt_Configurator.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_Configurator.Location = new System.Drawing.Point(715, 51);
            this.bt_Configurator.Name = "bt_Configurator";
            this.bt_Configurator.Size = new System.Drawing.Size(132, 32);
            this.bt_Configurator.TabIndex = 3;
            this.bt_Configurator.Text = "Configurator";
            this.bt_Configurator.UseVisualStyleBackColor = true;
            this.bt_Configurator.Click += new System.EventHandler(this.bt_Configurator_Click);
            // 
            // bt_KeyManager
            // 
            this.bt_KeyManager.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_KeyManager.Location = new System.Drawing.Point(715, 93);
            this.bt_KeyManager.Name = "bt_KeyManager";
            this.bt_KeyManager.Size = new System.Drawing.Size(132, 32);
            this.bt_KeyManager.TabIndex = 4;
            this.bt_KeyManager.Text = "Key Manager";
            this.bt_KeyManager.UseVisualStyleBackColor = true;
            this.bt_KeyManager.Click += new System.EventHandler(this.bt_KeyManager_Click);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(442, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "Password";
            // 
            // tb_Password
            // 
            this.tb_Password.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.tb_Password.Location = new System.Drawing.Point(503, 72);
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.Size = new System.Drawing.Size(172, 20);
            this.tb_Password.TabIndex = 1;
            this.tb_Password.UseSystemPasswordChar = true;
            this.tb_Password.Enter += new System.EventHandler(this.tb_Password_Enter);
            // 
            // bt_Refresh
            // 
            this.bt_Refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bt_Refresh.Location = new System.Drawing.Point(108, 93);
            this.bt_Refresh.Name = "bt_Refresh";
            this.bt_Refresh.Size = new System.Drawing.Size(132, 32);
            this.bt_Refresh.TabIndex = 9;
            this.bt_Refresh.Text = "Refresh";
            this.bt_Refresh.UseVisualStyleBackColor = true;
            this.bt_Refresh.Click += new System.EventHandler(this.bt_Refresh_Click);
            // 
            // tb_ServiceStatus
            // 
            this.tb_ServiceStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tb_ServiceStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_ServiceStatus.ForeColor = System.Drawing.Color.DarkRed;
            this.tb_ServiceStatus.Location = new System.Drawing.Point(385, 242);
            this.tb_ServiceStatus.Name = "tb_ServiceStatus";
            this.tb_ServiceStatus.Size = new System.Drawing.Size(359, 33);
            this.tb_ServiceStatus.TabIndex = 27;
            this.tb_ServiceStatus.Text = "label3";
            this.tb_ServiceStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tb_ServiceStatus.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tb_ServiceStatus);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(954, 378);
            this.panel2.TabIndex = 28;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bt_RelayStatus);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.bt_RemoteDesktop);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.cbCheckLocalNetwork);
            this.panel1.Controls.Add(this.radioButton2);
            this.panel1.Controls.Add(this.radioButton1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.cb_SelectedSystem);
            this.panel1.Controls.Add(this.bt_SearchText);
            this.panel1.Controls.Add(this.tb_SearchText);
            this.panel1.Controls.Add(this.bt_HLTrace);
            this.panel1.Controls.Add(this.bt_HLDisp);
            this.panel1.Controls.Add(this.bt_RemoteTrace);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.uc_GatewayFinder);
            this.panel1.Controls.Add(this.bt_Refresh);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.bt_Viewer);
            this.panel1.Controls.Add(this.tb_Password);
            this.panel1.Controls.Add(this.bt_Configurator);
            this.panel1.Controls.Add(this.bt_KeyManager);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 378);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(954, 135);
            this.panel1.TabIndex = 30;
            // 
            // bt_RelayStatus
            // 
            this.bt_RelayStatus.Location = new System.Drawing.Point(108, 51);
            this.bt_RelayStatus.Name = "bt_RelayStatus";
            this.bt_RelayStatus.Size = new System.Drawing.Size(132, 32);
            this.bt_RelayStatus.TabIndex = 8;
            this.bt_RelayStatus.Text = "Relay Status";
            this.bt_RelayStatus.UseVisualStyleBackColor = true;
            this.bt_RelayStatus.Click += new System.EventHandler(this.bt_RelayStatus_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(876, 109);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 50;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // bt_RemoteDesktop
            // 
            this.bt_RemoteDesktop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_RemoteDesktop.Location = new System.Drawing.Point(280, 93);
            this.bt_RemoteDesktop.Name = "bt_RemoteDesktop";
            this.bt_RemoteDesktop.Size = new System.Drawing.Size(132, 32);
            this.bt_RemoteDesktop.TabIndex = 7;
            this.bt_RemoteDesktop.Text = "Remote Desktop";
            this.bt_RemoteDesktop.UseVisualStyleBackColor = true;
            this.bt_RemoteDesktop.Click += new System.EventHandler(this.bt_RemoteDesktop_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(109, 13);
            this.label4.TabIndex = 48;
            this.label4.Text = "System Name Search";
            // 
            // cbCheckLocalNetwork
            // 
            this.cbCheckLocalNetwork.AutoSize = true;
            this.cbCheckLocalNetwork.Checked = true;
            this.cbCheckLocalNetwork.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCheckLocalNetwork.Location = new System.Drawing.Point(6, 95);
            this.cbCheckLocalNetwork.Name = "cbCheckLocalNetwork";
            this.cbCheckLocalNetwork.Size = new System.Drawing.Size(129, 17);
            this.cbCheckLocalNetwork.TabIndex = 47;
            this.cbCheckLocalNetwork.TabStop = false;
            this.cbCheckLocalNetwork.Text = "Check Local Network";
            this.cbCheckLocalNetwork.UseVisualStyleBackColor = true;
            this.cbCheckLocalNetwork.Visible = false;
            // 
            // radioButton2
            // 
            this.radioButton2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(853, 8);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(50, 17);
            this.radioButton2.TabIndex = 12;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Wide";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(853, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(74, 17);
            this.radioButton1.TabIndex = 13;
            this.radioButton1.Text = "Traditional";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(423, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 44;
            this.label3.Text = "System Name";
            // 
            // cb_SelectedSystem
            // 
            this.cb_SelectedSystem.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cb_SelectedSystem.FormattingEnabled = true;
            this.cb_SelectedSystem.Location = new System.Drawing.Point(503, 39);
            this.cb_SelectedSystem.Name = "cb_SelectedSystem";
            this.cb_SelectedSystem.Size = new System.Drawing.Size(172, 21);
            this.cb_SelectedSystem.TabIndex = 0;
            this.cb_SelectedSystem.DropDown += new System.EventHandler(this.cb_SelectedSystem_DropDown);
            // 
            // bt_SearchText
            // 
            this.bt_SearchText.BackgroundImage = global::gTools.Properties.Resources.HR2_Searching;
            this.bt_SearchText.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_SearchText.Enabled = false;
            this.bt_SearchText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_SearchText.Location = new System.Drawing.Point(211, 3);
            this.bt_SearchText.Name = "bt_SearchText";
            this.bt_SearchText.Size = new System.Drawing.Size(29, 23);
            this.bt_SearchText.TabIndex = 11;
            this.bt_SearchText.UseVisualStyleBackColor = true;
            this.bt_SearchText.Click += new System.EventHandler(this.button1_Click);
            // 
            // tb_SearchText
            // 
            this.tb_SearchText.Enabled = false;
            this.tb_SearchText.Location = new System.Drawing.Point(4, 4);
            this.tb_SearchText.Name = "tb_SearchText";
            this.tb_SearchText.Size = new System.Drawing.Size(208, 20);
            this.tb_SearchText.TabIndex = 10;
            this.tb_SearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_SearchText_KeyDown);
            // 
            // bt_HLTrace
            // 
            this.bt_HLTrace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_HLTrace.Location = new System.Drawing.Point(280, 9);
            this.bt_HLTrace.Name = "bt_HLTrace";
            this.bt_HLTrace.Size = new System.Drawing.Size(132, 32);
            this.bt_HLTrace.TabIndex = 5;
            this.bt_HLTrace.Text = "HL Trace";
            this.bt_HLTrace.UseVisualStyleBackColor = true;
            this.bt_HLTrace.Click += new System.EventHandler(this.bt_HLTrace_Click);
            // 
            // bt_HLDisp
            // 
            this.bt_HLDisp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_HLDisp.Location = new System.Drawing.Point(280, 51);
            this.bt_HLDisp.Name = "bt_HLDisp";
            this.bt_HLDisp.Size = new System.Drawing.Size(132, 32);
            this.bt_HLDisp.TabIndex = 6;
            this.bt_HLDisp.Text = "HLRDisp";
            this.bt_HLDisp.UseVisualStyleBackColor = true;
            this.bt_HLDisp.Click += new System.EventHandler(this.bt_HLDisp_Click);
            // 
            // bt_RemoteTrace
            // 
            this.bt_RemoteTrace.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_RemoteTrace.Location = new System.Drawing.Point(503, 100);
            this.bt_RemoteTrace.Name = "bt_RemoteTrace";
            this.bt_RemoteTrace.Size = new System.Drawing.Size(172, 25);
            this.bt_RemoteTrace.TabIndex = 51;
            this.bt_RemoteTrace.Text = "Remote Trace";
            this.bt_RemoteTrace.UseVisualStyleBackColor = true;
            this.bt_RemoteTrace.Click += new System.EventHandler(this.bt_RemoteTrace_Click);
            // 
            // uc_GatewayFinder
            // 
            this.uc_GatewayFinder.BackColor = System.Drawing.Color.Red;
            this.uc_GatewayFinder.Location = new System.Drawing.Point(23, 110);
            this.uc_GatewayFinder.Name = "uc_GatewayFinder";
            this.uc_GatewayFinder.Size = new System.Drawing.Size(21, 15);
            this.uc_GatewayFinder.TabIndex = 29;
            this.uc_GatewayFinder.TabStop = false;
            this.uc_GatewayFinder.Visible = false;
            // 
            // CHLService_Display
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "CHLService_Display";
            this.Size = new System.Drawing.Size(954, 513);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private gTools.CHLServiceGrid uc_HLServiceGrid;
        private gTools.CConfigData ConfigData;
        private CHLSevrice_GatewayDefList Gateways = new CHLSevrice_GatewayDefList();
        private CHLService_Tracer TracerDlg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_Viewer;
        private System.Windows.Forms.Button bt_Configurator;
        private System.Windows.Forms.Button bt_KeyManager;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_Password;
        private System.Windows.Forms.Button bt_Refresh;
        private System.Windows.Forms.Label tb_ServiceStatus;
        private System.Windows.Forms.Panel panel2;
        private SyroTix.TGatewayFinder uc_GatewayFinder;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bt_HLTrace;
        private System.Windows.Forms.Button bt_HLDisp;
        private System.Windows.Forms.Button bt_RemoteTrace;
        private System.Windows.Forms.Button bt_SearchText;
        private System.Windows.Forms.TextBox tb_SearchText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cb_SelectedSystem;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.CheckBox cbCheckLocalNetwork;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bt_RemoteDesktop;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button bt_RelayStatus;

        private string LastSearchText = "";
    }
}
