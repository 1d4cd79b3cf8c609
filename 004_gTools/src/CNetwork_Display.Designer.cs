namespace gTools
{
    partial class CNetwork_Display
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
            this.tb_IP_End = new System.Windows.Forms.TextBox();
            this.bt_ConfigureIP = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.IPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.User = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NetworkNodeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.systemTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PassThrough = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ds_Controllers = new System.Data.DataSet();
            this.dt_Controllers = new System.Data.DataTable();
            this.dc_IPAddresss = new System.Data.DataColumn();
            this.dc_User = new System.Data.DataColumn();
            this.dc_SystemType = new System.Data.DataColumn();
            this.dc_Mac = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.lb_Subnet = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_TotalItems = new System.Windows.Forms.Label();
            this.lb_TotalSystems = new System.Windows.Forms.Label();
            this.bt_Rescan = new System.Windows.Forms.Button();
            this.bt_ScanDevices = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.uc_GatewayFinder = new SyroTix.TGatewayFinder();
            this.tb_Timeout = new System.Windows.Forms.TextBox();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Controllers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_Controllers)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb_IP_End
            // 
            this.tb_IP_End.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tb_IP_End.Location = new System.Drawing.Point(6, 39);
            this.tb_IP_End.Name = "tb_IP_End";
            this.tb_IP_End.ReadOnly = true;
            this.tb_IP_End.Size = new System.Drawing.Size(42, 20);
            this.tb_IP_End.TabIndex = 23;
            this.tb_IP_End.TabStop = false;
            this.tb_IP_End.Text = "254";
            this.tb_IP_End.Visible = false;
            // 
            // bt_ConfigureIP
            // 
            this.bt_ConfigureIP.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_ConfigureIP.Location = new System.Drawing.Point(715, 9);
            this.bt_ConfigureIP.Name = "bt_ConfigureIP";
            this.bt_ConfigureIP.Size = new System.Drawing.Size(132, 32);
            this.bt_ConfigureIP.TabIndex = 1;
            this.bt_ConfigureIP.Text = "Configure IP";
            this.bt_ConfigureIP.UseVisualStyleBackColor = true;
            this.bt_ConfigureIP.Click += new System.EventHandler(this.bt_ConfigureIP_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.CausesValidation = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IPAddress,
            this.User,
            this.NetworkNodeName,
            this.systemTypeDataGridViewTextBoxColumn,
            this.PassThrough});
            this.dataGridView1.DataMember = "dt_Controllers";
            this.dataGridView1.DataSource = this.ds_Controllers;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new System.Drawing.Size(954, 378);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // IPAddress
            // 
            this.IPAddress.DataPropertyName = "IPAddress";
            this.IPAddress.HeaderText = "IPAddress";
            this.IPAddress.Name = "IPAddress";
            // 
            // User
            // 
            this.User.DataPropertyName = "User";
            this.User.HeaderText = "System Name";
            this.User.Name = "User";
            this.User.Width = 150;
            // 
            // NetworkNodeName
            // 
            this.NetworkNodeName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.NetworkNodeName.DataPropertyName = "NetworkNodeName";
            this.NetworkNodeName.HeaderText = "Network Name";
            this.NetworkNodeName.Name = "NetworkNodeName";
            // 
            // systemTypeDataGridViewTextBoxColumn
            // 
            this.systemTypeDataGridViewTextBoxColumn.DataPropertyName = "Mac";
            this.systemTypeDataGridViewTextBoxColumn.HeaderText = "MAC Address";
            this.systemTypeDataGridViewTextBoxColumn.MinimumWidth = 150;
            this.systemTypeDataGridViewTextBoxColumn.Name = "Mac";
            this.systemTypeDataGridViewTextBoxColumn.Width = 150;
            // 
            // PassThrough
            // 
            this.PassThrough.DataPropertyName = "PassThrough";
            this.PassThrough.HeaderText = "PassThrough";
            this.PassThrough.Name = "PassThrough";
            this.PassThrough.Visible = false;
            // 
            // ds_Controllers
            // 
            this.ds_Controllers.DataSetName = "NewDataSet";
            this.ds_Controllers.Tables.AddRange(new System.Data.DataTable[] {
            this.dt_Controllers});
            // 
            // dt_Controllers
            // 
            this.dt_Controllers.Columns.AddRange(new System.Data.DataColumn[] {
            this.dc_IPAddresss,
            this.dc_User,
            this.dc_SystemType,
            this.dc_Mac,
            this.dataColumn1,
            this.dataColumn2});
            this.dt_Controllers.TableName = "dt_Controllers";
            // 
            // dc_IPAddresss
            // 
            this.dc_IPAddresss.ColumnName = "IPAddress";
            // 
            // dc_User
            // 
            this.dc_User.ColumnName = "User";
            // 
            // dc_SystemType
            // 
            this.dc_SystemType.ColumnName = "SystemType";
            // 
            // dc_Mac
            // 
            this.dc_Mac.ColumnName = "Mac";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "NetworkNodeName";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "PassThrough";
            this.dataColumn2.DataType = typeof(bool);
            // 
            // lb_Subnet
            // 
            this.lb_Subnet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_Subnet.AutoSize = true;
            this.lb_Subnet.Location = new System.Drawing.Point(202, 70);
            this.lb_Subnet.Name = "lb_Subnet";
            this.lb_Subnet.Size = new System.Drawing.Size(64, 13);
            this.lb_Subnet.TabIndex = 39;
            this.lb_Subnet.Text = "10.10.10.10";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(101, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 40;
            this.label2.Text = "Total Items :";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(105, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "LAN Subnet: ";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(101, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 43;
            this.label3.Text = "Total g! Systems :";
            // 
            // lb_TotalItems
            // 
            this.lb_TotalItems.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_TotalItems.AutoSize = true;
            this.lb_TotalItems.Location = new System.Drawing.Point(198, 49);
            this.lb_TotalItems.Name = "lb_TotalItems";
            this.lb_TotalItems.Size = new System.Drawing.Size(13, 13);
            this.lb_TotalItems.TabIndex = 44;
            this.lb_TotalItems.Text = "0";
            // 
            // lb_TotalSystems
            // 
            this.lb_TotalSystems.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_TotalSystems.AutoSize = true;
            this.lb_TotalSystems.Location = new System.Drawing.Point(198, 26);
            this.lb_TotalSystems.Name = "lb_TotalSystems";
            this.lb_TotalSystems.Size = new System.Drawing.Size(13, 13);
            this.lb_TotalSystems.TabIndex = 45;
            this.lb_TotalSystems.Text = "0";
            // 
            // bt_Rescan
            // 
            this.bt_Rescan.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.bt_Rescan.Location = new System.Drawing.Point(108, 93);
            this.bt_Rescan.Name = "bt_Rescan";
            this.bt_Rescan.Size = new System.Drawing.Size(132, 32);
            this.bt_Rescan.TabIndex = 46;
            this.bt_Rescan.Text = "Refresh";
            this.bt_Rescan.UseVisualStyleBackColor = true;
            this.bt_Rescan.Click += new System.EventHandler(this.bt_Rescan_Click);
            // 
            // bt_ScanDevices
            // 
            this.bt_ScanDevices.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_ScanDevices.Location = new System.Drawing.Point(715, 51);
            this.bt_ScanDevices.Name = "bt_ScanDevices";
            this.bt_ScanDevices.Size = new System.Drawing.Size(132, 32);
            this.bt_ScanDevices.TabIndex = 47;
            this.bt_ScanDevices.Text = "Scan for g! Devices";
            this.bt_ScanDevices.UseVisualStyleBackColor = true;
            this.bt_ScanDevices.Click += new System.EventHandler(this.bt_ScanDevices_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.bt_ScanDevices);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.bt_Rescan);
            this.panel1.Controls.Add(this.lb_Subnet);
            this.panel1.Controls.Add(this.lb_TotalSystems);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.bt_ConfigureIP);
            this.panel1.Controls.Add(this.lb_TotalItems);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 378);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(954, 135);
            this.panel1.TabIndex = 48;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tb_Timeout);
            this.panel2.Controls.Add(this.uc_GatewayFinder);
            this.panel2.Controls.Add(this.tb_IP_End);
            this.panel2.Location = new System.Drawing.Point(397, 35);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(119, 72);
            this.panel2.TabIndex = 49;
            this.panel2.Visible = false;
            // 
            // uc_GatewayFinder
            // 
            this.uc_GatewayFinder.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.uc_GatewayFinder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.uc_GatewayFinder.Location = new System.Drawing.Point(33, 15);
            this.uc_GatewayFinder.Name = "uc_GatewayFinder";
            this.uc_GatewayFinder.Size = new System.Drawing.Size(54, 18);
            this.uc_GatewayFinder.TabIndex = 38;
            this.uc_GatewayFinder.GatewayFound_Event += new SyroTix.Gateway_Delegate(this.uc_GatewayFinder_GatewayFound_Event);
            this.uc_GatewayFinder.GatewayUpdate_Event += new SyroTix.Gateway_Delegate(this.uc_GatewayFinder_GatewayUpdate_Event);
            // 
            // tb_Timeout
            // 
            this.tb_Timeout.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tb_Timeout.Location = new System.Drawing.Point(54, 39);
            this.tb_Timeout.Name = "tb_Timeout";
            this.tb_Timeout.Size = new System.Drawing.Size(58, 20);
            this.tb_Timeout.TabIndex = 49;
            this.tb_Timeout.Text = "21";
            this.tb_Timeout.Visible = false;
            // 
            // timer2
            // 
            this.timer2.Interval = 500;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // CNetwork_Display
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Name = "CNetwork_Display";
            this.Size = new System.Drawing.Size(954, 513);
            this.Load += new System.EventHandler(this.CNetwork_Display_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Controllers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_Controllers)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox tb_IP_End;
        private System.Windows.Forms.Button bt_ConfigureIP;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Data.DataSet ds_Controllers;
        private System.Data.DataTable dt_Controllers;
        private System.Data.DataColumn dc_IPAddresss;
        private System.Data.DataColumn dc_User;
        private System.Data.DataColumn dc_SystemType;
        private SyroTix.TGatewayFinder uc_GatewayFinder;
        private System.Data.DataColumn dc_Mac;
        private System.Data.DataColumn dataColumn1;
        private System.Windows.Forms.Label lb_Subnet;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_TotalItems;
        private System.Windows.Forms.Label lb_TotalSystems;
        private System.Windows.Forms.Button bt_Rescan;
        private System.Windows.Forms.Button bt_ScanDevices;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Data.DataColumn dataColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn User;
        private System.Windows.Forms.DataGridViewTextBoxColumn NetworkNodeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn systemTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn PassThrough;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.TextBox tb_Timeout;
    }
}
