namespace gTools
{
    partial class CNetwork_ScanDevices1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CNetwork_ScanDevices1));
            this.bt_Exit = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.DescriptionCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IntAddrCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MacCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VersionCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iPAddressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.macDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.versionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ds_Controllers = new System.Data.DataSet();
            this.dt_Controllers = new System.Data.DataTable();
            this.dc_IPAddresss = new System.Data.DataColumn();
            this.dc_User = new System.Data.DataColumn();
            this.dc_Mac = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.tm_Drop = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Controllers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_Controllers)).BeginInit();
            this.SuspendLayout();
            // 
            // bt_Exit
            // 
            this.bt_Exit.Location = new System.Drawing.Point(316, 338);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(75, 23);
            this.bt_Exit.TabIndex = 0;
            this.bt_Exit.Text = "Exit";
            this.bt_Exit.UseVisualStyleBackColor = true;
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DescriptionCol,
            this.IntAddrCol,
            this.MacCol,
            this.VersionCol,
            this.iPAddressDataGridViewTextBoxColumn,
            this.userDataGridViewTextBoxColumn,
            this.macDataGridViewTextBoxColumn,
            this.versionDataGridViewTextBoxColumn});
            this.dataGridView1.DataMember = "Controllers";
            this.dataGridView1.DataSource = this.ds_Controllers;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(707, 308);
            this.dataGridView1.TabIndex = 3;
            // 
            // DescriptionCol
            // 
            this.DescriptionCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DescriptionCol.DataPropertyName = "User";
            this.DescriptionCol.HeaderText = "System Description";
            this.DescriptionCol.Name = "DescriptionCol";
            this.DescriptionCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // IntAddrCol
            // 
            this.IntAddrCol.DataPropertyName = "IPAddress";
            this.IntAddrCol.HeaderText = "Local Address : Port";
            this.IntAddrCol.Name = "IntAddrCol";
            this.IntAddrCol.ReadOnly = true;
            this.IntAddrCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.IntAddrCol.Width = 150;
            // 
            // MacCol
            // 
            this.MacCol.DataPropertyName = "Mac";
            this.MacCol.HeaderText = "Mac";
            this.MacCol.Name = "MacCol";
            this.MacCol.Width = 150;
            // 
            // VersionCol
            // 
            this.VersionCol.DataPropertyName = "Version";
            this.VersionCol.HeaderText = "Version";
            this.VersionCol.Name = "VersionCol";
            this.VersionCol.Width = 150;
            // 
            // iPAddressDataGridViewTextBoxColumn
            // 
            this.iPAddressDataGridViewTextBoxColumn.DataPropertyName = "IPAddress";
            this.iPAddressDataGridViewTextBoxColumn.HeaderText = "IPAddress";
            this.iPAddressDataGridViewTextBoxColumn.Name = "iPAddressDataGridViewTextBoxColumn";
            this.iPAddressDataGridViewTextBoxColumn.Visible = false;
            // 
            // userDataGridViewTextBoxColumn
            // 
            this.userDataGridViewTextBoxColumn.DataPropertyName = "User";
            this.userDataGridViewTextBoxColumn.HeaderText = "User";
            this.userDataGridViewTextBoxColumn.Name = "userDataGridViewTextBoxColumn";
            this.userDataGridViewTextBoxColumn.Visible = false;
            // 
            // macDataGridViewTextBoxColumn
            // 
            this.macDataGridViewTextBoxColumn.DataPropertyName = "Mac";
            this.macDataGridViewTextBoxColumn.HeaderText = "Mac";
            this.macDataGridViewTextBoxColumn.Name = "macDataGridViewTextBoxColumn";
            this.macDataGridViewTextBoxColumn.Visible = false;
            // 
            // versionDataGridViewTextBoxColumn
            // 
            this.versionDataGridViewTextBoxColumn.DataPropertyName = "Version";
            this.versionDataGridViewTextBoxColumn.HeaderText = "Version";
            this.versionDataGridViewTextBoxColumn.Name = "versionDataGridViewTextBoxColumn";
            this.versionDataGridViewTextBoxColumn.Visible = false;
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
            // dc_Mac
            // 
            this.dc_Mac.ColumnName = "Mac";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Version";
            // 
            // tm_Drop
            // 
            this.tm_Drop.Interval = 500;
            this.tm_Drop.Tick += new System.EventHandler(this.tm_Drop_Tick);
            // 
            // CNetwork_ScanDevices1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 373);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CNetwork_ScanDevices1";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scan for g! devices";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CNetwork_ScanDevices1_FormClosing);
            this.Load += new System.EventHandler(this.CNetwork_ScanDevices1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Controllers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dt_Controllers)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Data.DataSet ds_Controllers;
        private System.Data.DataTable dt_Controllers;
        private System.Data.DataColumn dc_IPAddresss;
        private System.Data.DataColumn dc_User;
        private System.Data.DataColumn dc_Mac;
        private System.Data.DataColumn dataColumn1;
        private System.Windows.Forms.Timer tm_Drop;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescriptionCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn IntAddrCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn MacCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn VersionCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn iPAddressDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn userDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn macDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn versionDataGridViewTextBoxColumn;
    }
}
