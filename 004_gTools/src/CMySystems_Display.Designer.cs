namespace gTools
{
	public partial class CMySystems_Display
	{
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button bt_Refresh;
        private System.Data.DataSet ds_Controllers;
        private System.Data.DataTable dt_Controllers;
        private System.Data.DataColumn dc_IPAddresss;
        private System.Data.DataColumn dc_User;
        private System.Data.DataColumn dc_Description;
        private System.Data.DataColumn dc_Password;
        private System.Data.DataColumn dc_Mac;
        private System.Data.DataColumn dataColumn1;
        private CHLServiceGrid uc_HLServiceGrid;
        private System.Windows.Forms.Button bt_Viewer;
        private System.Windows.Forms.Button bt_Configurator;
        private System.Windows.Forms.Button bt_KeyManager;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_Password;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private SyroTix.TGatewayFinder uc_GatewayFinder;
        private System.Windows.Forms.ComboBox cb_SelectedSystem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbCheckLocalNetwork;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button bt_Import;
        private System.Windows.Forms.Button bt_Export;
        private System.Windows.Forms.Button button2;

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.bt_Viewer = new System.Windows.Forms.Button();
            this.bt_Configurator = new System.Windows.Forms.Button();
            this.bt_KeyManager = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_Password = new System.Windows.Forms.TextBox();
            this.bt_Refresh = new System.Windows.Forms.Button();
            this.ds_Controllers = new System.Data.DataSet();
            this.dt_Controllers = new System.Data.DataTable();
            this.dc_IPAddresss = new System.Data.DataColumn();
            this.dc_User = new System.Data.DataColumn();
            this.dc_Description = new System.Data.DataColumn();
            this.dc_Password = new System.Data.DataColumn();
            this.dc_Mac = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cbCheckLocalNetwork = new System.Windows.Forms.CheckBox();
            this.uc_GatewayFinder = new SyroTix.TGatewayFinder();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.bt_Import = new System.Windows.Forms.Button();
            this.bt_Export = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_SelectedSystem = new System.Windows.Forms.ComboBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Controllers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_Controllers)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt_Viewer
            // 
            this.bt_Viewer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_Viewer.Location = new System.Drawing.Point(715, 6);
            this.bt_Viewer.Name = "bt_Viewer";
            this.bt_Viewer.Size = new System.Drawing.Size(132, 32);
            this.bt_Viewer.TabIndex = 3;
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
            this.bt_Configurator.TabIndex = 4;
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
            this.bt_KeyManager.TabIndex = 5;
            this.bt_KeyManager.Text = "Key Manager";
            this.bt_KeyManager.UseVisualStyleBackColor = true;
            this.bt_KeyManager.Click += new System.EventHandler(this.bt_KeyManager_Click);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(442, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "Password";
            // 
            // tb_Password
            // 
            this.tb_Password.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.tb_Password.Location = new System.Drawing.Point(503, 72);
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.Size = new System.Drawing.Size(172, 20);
            this.tb_Password.TabIndex = 2;
            this.tb_Password.UseSystemPasswordChar = true;
            this.tb_Password.Enter += new System.EventHandler(this.tb_Password_Enter);
            // 
            // bt_Refresh
            // 
            this.bt_Refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bt_Refresh.Location = new System.Drawing.Point(108, 93);
            this.bt_Refresh.Name = "bt_Refresh";
            this.bt_Refresh.Size = new System.Drawing.Size(132, 32);
            this.bt_Refresh.TabIndex = 6;
            this.bt_Refresh.Text = "Refresh";
            this.bt_Refresh.UseVisualStyleBackColor = true;
            this.bt_Refresh.Click += new System.EventHandler(this.bt_Refresh_Click);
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
            this.dc_Description,
            this.dc_Password,
            this.dc_Mac,
            this.dataColumn1});
            this.dt_Controllers.TableName = "Controllers";
            // 
            // dc_IPAddresss
            // 
            this.dc_IPAddresss.ColumnName = "IPAddress";
            // 
            // dc_User
            // 
            this.dc_User.ColumnName = "User";
            // 
            // dc_Description
            // 
            this.dc_Description.ColumnName = "Description";
            // 
            // dc_Password
            // 
            this.dc_Password.ColumnName = "Password";
            // 
            // dc_Mac
            // 
            this.dc_Mac.ColumnName = "Mac";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "SystemType";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(954, 378);
            this.panel2.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panel4.Controls.Add(this.cbCheckLocalNetwork);
            this.panel4.Controls.Add(this.uc_GatewayFinder);
            this.panel4.Location = new System.Drawing.Point(3, 325);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(140, 53);
            this.panel4.TabIndex = 35;
            this.panel4.Visible = false;
            // 
            // cbCheckLocalNetwork
            // 
            this.cbCheckLocalNetwork.AutoSize = true;
            this.cbCheckLocalNetwork.Checked = true;
            this.cbCheckLocalNetwork.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCheckLocalNetwork.Location = new System.Drawing.Point(13, 34);
            this.cbCheckLocalNetwork.Name = "cbCheckLocalNetwork";
            this.cbCheckLocalNetwork.Size = new System.Drawing.Size(129, 17);
            this.cbCheckLocalNetwork.TabIndex = 39;
            this.cbCheckLocalNetwork.TabStop = false;
            this.cbCheckLocalNetwork.Text = "Check Local Network";
            this.cbCheckLocalNetwork.UseVisualStyleBackColor = true;
            this.cbCheckLocalNetwork.Visible = false;
            // 
            // uc_GatewayFinder
            // 
            this.uc_GatewayFinder.BackColor = System.Drawing.Color.Red;
            this.uc_GatewayFinder.Location = new System.Drawing.Point(71, 11);
            this.uc_GatewayFinder.Name = "uc_GatewayFinder";
            this.uc_GatewayFinder.Size = new System.Drawing.Size(21, 15);
            this.uc_GatewayFinder.TabIndex = 4;
            this.uc_GatewayFinder.TabStop = false;
            this.uc_GatewayFinder.Visible = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(246, 107);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 33;
            this.label1.Text = "Total Systems = 0";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button2);
            this.panel3.Controls.Add(this.bt_Import);
            this.panel3.Controls.Add(this.bt_Export);
            this.panel3.Controls.Add(this.button1);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.cb_SelectedSystem);
            this.panel3.Controls.Add(this.bt_Refresh);
            this.panel3.Controls.Add(this.bt_Viewer);
            this.panel3.Controls.Add(this.bt_Configurator);
            this.panel3.Controls.Add(this.bt_KeyManager);
            this.panel3.Controls.Add(this.radioButton2);
            this.panel3.Controls.Add(this.radioButton1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.tb_Password);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 378);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(954, 135);
            this.panel3.TabIndex = 34;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(16, 93);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 32);
            this.button2.TabIndex = 54;
            this.button2.Text = "Options";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // bt_Import
            // 
            this.bt_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bt_Import.Location = new System.Drawing.Point(108, 51);
            this.bt_Import.Name = "bt_Import";
            this.bt_Import.Size = new System.Drawing.Size(132, 32);
            this.bt_Import.TabIndex = 53;
            this.bt_Import.Text = "Import";
            this.bt_Import.UseVisualStyleBackColor = true;
            this.bt_Import.Visible = false;
            this.bt_Import.Click += new System.EventHandler(this.bt_Import_Click);
            // 
            // bt_Export
            // 
            this.bt_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bt_Export.Location = new System.Drawing.Point(108, 6);
            this.bt_Export.Name = "bt_Export";
            this.bt_Export.Size = new System.Drawing.Size(132, 32);
            this.bt_Export.TabIndex = 52;
            this.bt_Export.Text = "Export";
            this.bt_Export.UseVisualStyleBackColor = true;
            this.bt_Export.Visible = false;
            this.bt_Export.Click += new System.EventHandler(this.bt_Export_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(876, 102);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 51;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(423, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 42;
            this.label3.Text = "System Name";
            // 
            // cb_SelectedSystem
            // 
            this.cb_SelectedSystem.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cb_SelectedSystem.FormattingEnabled = true;
            this.cb_SelectedSystem.Location = new System.Drawing.Point(501, 40);
            this.cb_SelectedSystem.Name = "cb_SelectedSystem";
            this.cb_SelectedSystem.Size = new System.Drawing.Size(172, 21);
            this.cb_SelectedSystem.Sorted = true;
            this.cb_SelectedSystem.TabIndex = 1;
            this.cb_SelectedSystem.DropDown += new System.EventHandler(this.cb_SelectedSystem_DropDown);
            // 
            // radioButton2
            // 
            this.radioButton2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(853, 8);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(50, 17);
            this.radioButton2.TabIndex = 33;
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
            this.radioButton1.TabIndex = 32;
            this.radioButton1.Text = "Traditional";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // CMySystems_Display
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Name = "CMySystems_Display";
            this.Size = new System.Drawing.Size(954, 513);
            this.Load += new System.EventHandler(this.CMySystems_Display_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ds_Controllers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_Controllers)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
	}
}
