namespace gTools
{
    /// <summary>
    /// the interface
    /// </summary>
    partial class CKeyManager_Display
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
			this.buttonDeactivateKeys = new System.Windows.Forms.Button();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblSystemMessage = new System.Windows.Forms.Label();
			this.buttonInstallKeys = new System.Windows.Forms.Button();
			this.buttonActivateKeys = new System.Windows.Forms.Button();
			this.textBoxTheSystem = new System.Windows.Forms.TextBox();
			this.lblTheSystem = new System.Windows.Forms.Label();
			this.tabctrlKeyManager = new System.Windows.Forms.TabControl();
			this.tabPageAll = new System.Windows.Forms.TabPage();
			this.dataGridViewKeysAll = new System.Windows.Forms.DataGridView();
			this.colKeyDataAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colProductKeyAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLicenseTypeAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colStatusAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colActivatedAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colInstalledAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCommentAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabPageNew = new System.Windows.Forms.TabPage();
			this.dataGridViewKeysNew = new System.Windows.Forms.DataGridView();
			this.colKeyDataNew = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLicenseTypeNew = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCommentNew = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabPageAct = new System.Windows.Forms.TabPage();
			this.dataGridViewKeysAct = new System.Windows.Forms.DataGridView();
			this.colKeyDataAct = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colProductKeyAct = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLicenseTypeAct = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDateActivatedAct = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCommentAct = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabPageIns = new System.Windows.Forms.TabPage();
			this.dataGridViewKeysIns = new System.Windows.Forms.DataGridView();
			this.colKeyDataIns = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colProductKeyIns = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLicenseTypeIns = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDateInstalledIns = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCommentIns = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabctrlKeyManager.SuspendLayout();
			this.tabPageAll.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeysAll)).BeginInit();
			this.tabPageNew.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeysNew)).BeginInit();
			this.tabPageAct.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeysAct)).BeginInit();
			this.tabPageIns.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeysIns)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonDeactivateKeys
			// 
			this.buttonDeactivateKeys.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.buttonDeactivateKeys.Enabled = false;
			this.buttonDeactivateKeys.Location = new System.Drawing.Point(480, 526);
			this.buttonDeactivateKeys.Name = "buttonDeactivateKeys";
			this.buttonDeactivateKeys.Size = new System.Drawing.Size(95, 40);
			this.buttonDeactivateKeys.TabIndex = 40;
			this.buttonDeactivateKeys.Text = "Deactivate Activated";
			this.buttonDeactivateKeys.UseVisualStyleBackColor = true;
			this.buttonDeactivateKeys.Visible = false;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.textBoxDescription.BackColor = System.Drawing.SystemColors.ControlLight;
			this.textBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxDescription.Cursor = System.Windows.Forms.Cursors.Default;
			this.textBoxDescription.Location = new System.Drawing.Point(106, 61);
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ReadOnly = true;
			this.textBoxDescription.Size = new System.Drawing.Size(339, 13);
			this.textBoxDescription.TabIndex = 39;
			this.textBoxDescription.TabStop = false;
			this.textBoxDescription.Text = "...";
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(25, 61);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(63, 13);
			this.lblDescription.TabIndex = 38;
			this.lblDescription.Text = "Description:";
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.lblStatus.AutoSize = true;
			this.lblStatus.Location = new System.Drawing.Point(25, 492);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(40, 13);
			this.lblStatus.TabIndex = 37;
			this.lblStatus.Text = "Status:";
			// 
			// lblSystemMessage
			// 
			this.lblSystemMessage.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.lblSystemMessage.AutoSize = true;
			this.lblSystemMessage.Location = new System.Drawing.Point(65, 492);
			this.lblSystemMessage.Name = "lblSystemMessage";
			this.lblSystemMessage.Size = new System.Drawing.Size(38, 13);
			this.lblSystemMessage.TabIndex = 36;
			this.lblSystemMessage.Text = "Ready";
			// 
			// buttonInstallKeys
			// 
			this.buttonInstallKeys.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.buttonInstallKeys.Enabled = false;
			this.buttonInstallKeys.Location = new System.Drawing.Point(480, 513);
			this.buttonInstallKeys.Name = "buttonInstallKeys";
			this.buttonInstallKeys.Size = new System.Drawing.Size(95, 40);
			this.buttonInstallKeys.TabIndex = 35;
			this.buttonInstallKeys.Text = "Install Activated";
			this.buttonInstallKeys.UseVisualStyleBackColor = true;
			// 
			// buttonActivateKeys
			// 
			this.buttonActivateKeys.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.buttonActivateKeys.Enabled = false;
			this.buttonActivateKeys.Location = new System.Drawing.Point(322, 513);
			this.buttonActivateKeys.Name = "buttonActivateKeys";
			this.buttonActivateKeys.Size = new System.Drawing.Size(95, 40);
			this.buttonActivateKeys.TabIndex = 34;
			this.buttonActivateKeys.Text = "Activate New";
			this.buttonActivateKeys.UseVisualStyleBackColor = true;
			// 
			// textBoxTheSystem
			// 
			this.textBoxTheSystem.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.textBoxTheSystem.BackColor = System.Drawing.SystemColors.ControlLight;
			this.textBoxTheSystem.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxTheSystem.Cursor = System.Windows.Forms.Cursors.Default;
			this.textBoxTheSystem.Location = new System.Drawing.Point(106, 34);
			this.textBoxTheSystem.Name = "textBoxTheSystem";
			this.textBoxTheSystem.ReadOnly = true;
			this.textBoxTheSystem.Size = new System.Drawing.Size(339, 13);
			this.textBoxTheSystem.TabIndex = 33;
			this.textBoxTheSystem.TabStop = false;
			this.textBoxTheSystem.Text = "...";
			// 
			// lblTheSystem
			// 
			this.lblTheSystem.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.lblTheSystem.AutoSize = true;
			this.lblTheSystem.Location = new System.Drawing.Point(25, 34);
			this.lblTheSystem.Name = "lblTheSystem";
			this.lblTheSystem.Size = new System.Drawing.Size(75, 13);
			this.lblTheSystem.TabIndex = 32;
			this.lblTheSystem.Text = "System Name:";
			// 
			// tabctrlKeyManager
			// 
			this.tabctrlKeyManager.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.tabctrlKeyManager.Controls.Add(this.tabPageAll);
			this.tabctrlKeyManager.Controls.Add(this.tabPageNew);
			this.tabctrlKeyManager.Controls.Add(this.tabPageAct);
			this.tabctrlKeyManager.Controls.Add(this.tabPageIns);
			this.tabctrlKeyManager.Location = new System.Drawing.Point(27, 89);
			this.tabctrlKeyManager.Name = "tabctrlKeyManager";
			this.tabctrlKeyManager.SelectedIndex = 0;
			this.tabctrlKeyManager.Size = new System.Drawing.Size(685, 391);
			this.tabctrlKeyManager.TabIndex = 31;
			this.tabctrlKeyManager.TabStop = false;
			// 
			// tabPageAll
			// 
			this.tabPageAll.Controls.Add(this.dataGridViewKeysAll);
			this.tabPageAll.Location = new System.Drawing.Point(4, 22);
			this.tabPageAll.Name = "tabPageAll";
			this.tabPageAll.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageAll.Size = new System.Drawing.Size(677, 365);
			this.tabPageAll.TabIndex = 0;
			this.tabPageAll.Text = "All";
			this.tabPageAll.UseVisualStyleBackColor = true;
			// 
			// dataGridViewKeysAll
			// 
			this.dataGridViewKeysAll.AllowUserToAddRows = false;
			this.dataGridViewKeysAll.AllowUserToDeleteRows = false;
			this.dataGridViewKeysAll.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewKeysAll.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewKeysAll.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewKeysAll.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewKeysAll.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKeyDataAll,
            this.colProductKeyAll,
            this.colLicenseTypeAll,
            this.colStatusAll,
            this.colActivatedAll,
            this.colInstalledAll,
            this.colCommentAll});
			this.dataGridViewKeysAll.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dataGridViewKeysAll.Location = new System.Drawing.Point(0, 0);
			this.dataGridViewKeysAll.MultiSelect = false;
			this.dataGridViewKeysAll.Name = "dataGridViewKeysAll";
			this.dataGridViewKeysAll.ReadOnly = true;
			this.dataGridViewKeysAll.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewKeysAll.Size = new System.Drawing.Size(674, 365);
			this.dataGridViewKeysAll.TabIndex = 0;
			// 
			// colKeyDataAll
			// 
			this.colKeyDataAll.FillWeight = 1F;
			this.colKeyDataAll.HeaderText = "KeyData";
			this.colKeyDataAll.Name = "colKeyDataAll";
			this.colKeyDataAll.ReadOnly = true;
			this.colKeyDataAll.Visible = false;
			// 
			// colProductKeyAll
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colProductKeyAll.DefaultCellStyle = dataGridViewCellStyle2;
			this.colProductKeyAll.FillWeight = 20F;
			this.colProductKeyAll.HeaderText = "Product Key";
			this.colProductKeyAll.Name = "colProductKeyAll";
			this.colProductKeyAll.ReadOnly = true;
			// 
			// colLicenseTypeAll
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colLicenseTypeAll.DefaultCellStyle = dataGridViewCellStyle3;
			this.colLicenseTypeAll.FillWeight = 10F;
			this.colLicenseTypeAll.HeaderText = "Licence Type";
			this.colLicenseTypeAll.Name = "colLicenseTypeAll";
			this.colLicenseTypeAll.ReadOnly = true;
			// 
			// colStatusAll
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colStatusAll.DefaultCellStyle = dataGridViewCellStyle4;
			this.colStatusAll.FillWeight = 10F;
			this.colStatusAll.HeaderText = "Status";
			this.colStatusAll.Name = "colStatusAll";
			this.colStatusAll.ReadOnly = true;
			// 
			// colActivatedAll
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colActivatedAll.DefaultCellStyle = dataGridViewCellStyle5;
			this.colActivatedAll.FillWeight = 10F;
			this.colActivatedAll.HeaderText = "Date Activated";
			this.colActivatedAll.Name = "colActivatedAll";
			this.colActivatedAll.ReadOnly = true;
			// 
			// colInstalledAll
			// 
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colInstalledAll.DefaultCellStyle = dataGridViewCellStyle6;
			this.colInstalledAll.FillWeight = 10F;
			this.colInstalledAll.HeaderText = "Date Installed";
			this.colInstalledAll.Name = "colInstalledAll";
			this.colInstalledAll.ReadOnly = true;
			// 
			// colCommentAll
			// 
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Red;
			dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.colCommentAll.DefaultCellStyle = dataGridViewCellStyle7;
			this.colCommentAll.FillWeight = 40F;
			this.colCommentAll.HeaderText = "Comment";
			this.colCommentAll.Name = "colCommentAll";
			this.colCommentAll.ReadOnly = true;
			// 
			// tabPageNew
			// 
			this.tabPageNew.Controls.Add(this.dataGridViewKeysNew);
			this.tabPageNew.Location = new System.Drawing.Point(4, 22);
			this.tabPageNew.Name = "tabPageNew";
			this.tabPageNew.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageNew.Size = new System.Drawing.Size(836, 365);
			this.tabPageNew.TabIndex = 1;
			this.tabPageNew.Text = "New";
			this.tabPageNew.UseVisualStyleBackColor = true;
			// 
			// dataGridViewKeysNew
			// 
			this.dataGridViewKeysNew.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewKeysNew.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewKeysNew.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
			this.dataGridViewKeysNew.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewKeysNew.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKeyDataNew,
            this.colLicenseTypeNew,
            this.colCommentNew});
			this.dataGridViewKeysNew.Location = new System.Drawing.Point(0, 0);
			this.dataGridViewKeysNew.MultiSelect = false;
			this.dataGridViewKeysNew.Name = "dataGridViewKeysNew";
			this.dataGridViewKeysNew.Size = new System.Drawing.Size(836, 365);
			this.dataGridViewKeysNew.TabIndex = 0;
			// 
			// colKeyDataNew
			// 
			this.colKeyDataNew.HeaderText = "KeyData";
			this.colKeyDataNew.Name = "colKeyDataNew";
			this.colKeyDataNew.Visible = false;
			// 
			// colLicenseTypeNew
			// 
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colLicenseTypeNew.DefaultCellStyle = dataGridViewCellStyle9;
			this.colLicenseTypeNew.HeaderText = "License Type";
			this.colLicenseTypeNew.Name = "colLicenseTypeNew";
			this.colLicenseTypeNew.ReadOnly = true;
			// 
			// colCommentNew
			// 
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle10.ForeColor = System.Drawing.Color.Red;
			dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.colCommentNew.DefaultCellStyle = dataGridViewCellStyle10;
			this.colCommentNew.HeaderText = "Comment";
			this.colCommentNew.Name = "colCommentNew";
			this.colCommentNew.ReadOnly = true;
			// 
			// tabPageAct
			// 
			this.tabPageAct.Controls.Add(this.dataGridViewKeysAct);
			this.tabPageAct.Location = new System.Drawing.Point(4, 22);
			this.tabPageAct.Name = "tabPageAct";
			this.tabPageAct.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageAct.Size = new System.Drawing.Size(836, 365);
			this.tabPageAct.TabIndex = 2;
			this.tabPageAct.Text = "Activated";
			this.tabPageAct.UseVisualStyleBackColor = true;
			// 
			// dataGridViewKeysAct
			// 
			this.dataGridViewKeysAct.AllowUserToAddRows = false;
			this.dataGridViewKeysAct.AllowUserToDeleteRows = false;
			this.dataGridViewKeysAct.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewKeysAct.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewKeysAct.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
			this.dataGridViewKeysAct.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewKeysAct.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKeyDataAct,
            this.colProductKeyAct,
            this.colLicenseTypeAct,
            this.colDateActivatedAct,
            this.colCommentAct});
			this.dataGridViewKeysAct.Location = new System.Drawing.Point(0, 0);
			this.dataGridViewKeysAct.MultiSelect = false;
			this.dataGridViewKeysAct.Name = "dataGridViewKeysAct";
			this.dataGridViewKeysAct.Size = new System.Drawing.Size(836, 365);
			this.dataGridViewKeysAct.TabIndex = 0;
			// 
			// colKeyDataAct
			// 
			this.colKeyDataAct.HeaderText = "KeyData";
			this.colKeyDataAct.Name = "colKeyDataAct";
			this.colKeyDataAct.Visible = false;
			// 
			// colProductKeyAct
			// 
			dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colProductKeyAct.DefaultCellStyle = dataGridViewCellStyle12;
			this.colProductKeyAct.HeaderText = "Product Key";
			this.colProductKeyAct.Name = "colProductKeyAct";
			this.colProductKeyAct.ReadOnly = true;
			// 
			// colLicenseTypeAct
			// 
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colLicenseTypeAct.DefaultCellStyle = dataGridViewCellStyle13;
			this.colLicenseTypeAct.HeaderText = "License Type";
			this.colLicenseTypeAct.Name = "colLicenseTypeAct";
			this.colLicenseTypeAct.ReadOnly = true;
			// 
			// colDateActivatedAct
			// 
			dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colDateActivatedAct.DefaultCellStyle = dataGridViewCellStyle14;
			this.colDateActivatedAct.HeaderText = "Date Activated";
			this.colDateActivatedAct.Name = "colDateActivatedAct";
			this.colDateActivatedAct.ReadOnly = true;
			// 
			// colCommentAct
			// 
			dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle15.ForeColor = System.Drawing.Color.Red;
			dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.colCommentAct.DefaultCellStyle = dataGridViewCellStyle15;
			this.colCommentAct.HeaderText = "Comment";
			this.colCommentAct.Name = "colCommentAct";
			this.colCommentAct.ReadOnly = true;
			// 
			// tabPageIns
			// 
			this.tabPageIns.Controls.Add(this.dataGridViewKeysIns);
			this.tabPageIns.Location = new System.Drawing.Point(4, 22);
			this.tabPageIns.Name = "tabPageIns";
			this.tabPageIns.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageIns.Size = new System.Drawing.Size(836, 365);
			this.tabPageIns.TabIndex = 3;
			this.tabPageIns.Text = "Installed";
			this.tabPageIns.UseVisualStyleBackColor = true;
			// 
			// dataGridViewKeysIns
			// 
			this.dataGridViewKeysIns.AllowUserToAddRows = false;
			this.dataGridViewKeysIns.AllowUserToDeleteRows = false;
			this.dataGridViewKeysIns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewKeysIns.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewKeysIns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle16;
			this.dataGridViewKeysIns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewKeysIns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKeyDataIns,
            this.colProductKeyIns,
            this.colLicenseTypeIns,
            this.colDateInstalledIns,
            this.colCommentIns});
			this.dataGridViewKeysIns.Location = new System.Drawing.Point(0, 0);
			this.dataGridViewKeysIns.Name = "dataGridViewKeysIns";
			this.dataGridViewKeysIns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewKeysIns.Size = new System.Drawing.Size(836, 365);
			this.dataGridViewKeysIns.TabIndex = 0;
			// 
			// colKeyDataIns
			// 
			this.colKeyDataIns.HeaderText = "KeyData";
			this.colKeyDataIns.Name = "colKeyDataIns";
			this.colKeyDataIns.Visible = false;
			// 
			// colProductKeyIns
			// 
			dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colProductKeyIns.DefaultCellStyle = dataGridViewCellStyle17;
			this.colProductKeyIns.HeaderText = "Product Key";
			this.colProductKeyIns.Name = "colProductKeyIns";
			this.colProductKeyIns.ReadOnly = true;
			// 
			// colLicenseTypeIns
			// 
			dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colLicenseTypeIns.DefaultCellStyle = dataGridViewCellStyle18;
			this.colLicenseTypeIns.HeaderText = "LicenseType";
			this.colLicenseTypeIns.Name = "colLicenseTypeIns";
			this.colLicenseTypeIns.ReadOnly = true;
			// 
			// colDateInstalledIns
			// 
			dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colDateInstalledIns.DefaultCellStyle = dataGridViewCellStyle19;
			this.colDateInstalledIns.HeaderText = "Date Installed";
			this.colDateInstalledIns.Name = "colDateInstalledIns";
			this.colDateInstalledIns.ReadOnly = true;
			// 
			// colCommentIns
			// 
			dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle20.ForeColor = System.Drawing.Color.Red;
			dataGridViewCellStyle20.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.colCommentIns.DefaultCellStyle = dataGridViewCellStyle20;
			this.colCommentIns.HeaderText = "Comment";
			this.colCommentIns.Name = "colCommentIns";
			this.colCommentIns.ReadOnly = true;
			// 
			// CKeyManager_Display
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonDeactivateKeys);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblSystemMessage);
			this.Controls.Add(this.buttonInstallKeys);
			this.Controls.Add(this.buttonActivateKeys);
			this.Controls.Add(this.textBoxTheSystem);
			this.Controls.Add(this.lblTheSystem);
			this.Controls.Add(this.tabctrlKeyManager);
			this.Name = "CKeyManager_Display";
			this.Size = new System.Drawing.Size(740, 578);
			this.tabctrlKeyManager.ResumeLayout(false);
			this.tabPageAll.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeysAll)).EndInit();
			this.tabPageNew.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeysNew)).EndInit();
			this.tabPageAct.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeysAct)).EndInit();
			this.tabPageIns.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeysIns)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.Button buttonDeactivateKeys;
		private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblSystemMessage;
		private System.Windows.Forms.Button buttonInstallKeys;
        private System.Windows.Forms.Button buttonActivateKeys;
		private System.Windows.Forms.TextBox textBoxTheSystem;
        private System.Windows.Forms.Label lblTheSystem;
        private System.Windows.Forms.TabControl tabctrlKeyManager;
        private System.Windows.Forms.TabPage tabPageAll;
        private System.Windows.Forms.DataGridView dataGridViewKeysAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKeyDataAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProductKeyAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLicenseTypeAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatusAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colActivatedAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInstalledAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCommentAll;
        private System.Windows.Forms.TabPage tabPageNew;
        private System.Windows.Forms.DataGridView dataGridViewKeysNew;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKeyDataNew;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLicenseTypeNew;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCommentNew;
        private System.Windows.Forms.TabPage tabPageAct;
        private System.Windows.Forms.DataGridView dataGridViewKeysAct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKeyDataAct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProductKeyAct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLicenseTypeAct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateActivatedAct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCommentAct;
        private System.Windows.Forms.TabPage tabPageIns;
        private System.Windows.Forms.DataGridView dataGridViewKeysIns;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKeyDataIns;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProductKeyIns;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLicenseTypeIns;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateInstalledIns;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCommentIns;
    }
}
