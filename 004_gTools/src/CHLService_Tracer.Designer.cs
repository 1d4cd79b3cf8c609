namespace gTools
{
    partial class CHLService_Tracer
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CHLService_Tracer));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tb_IPAddress = new System.Windows.Forms.TextBox();
            this.uc_GatewayConnection = new SyroTix.CGateway_Connection();
            this.tb_SelectedSystem = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.bt_Clrear = new System.Windows.Forms.Button();
            this.bt_Connect = new System.Windows.Forms.Button();
            this._tc_Tree = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pn_ProducerChanged = new System.Windows.Forms.Panel();
            this.bt_RevertProducers = new System.Windows.Forms.Button();
            this.bt_SetProducers = new System.Windows.Forms.Button();
            this.rt_Lines = new System.Windows.Forms.RichTextBox();
            this.titleBar2 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pn_ProducerChanged.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tb_IPAddress);
            this.panel1.Controls.Add(this.uc_GatewayConnection);
            this.panel1.Controls.Add(this.tb_SelectedSystem);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.bt_Clrear);
            this.panel1.Controls.Add(this.bt_Connect);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 447);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(938, 98);
            this.panel1.TabIndex = 31;
            // 
            // tb_IPAddress
            // 
            this.tb_IPAddress.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.tb_IPAddress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(199)))), ((int)(((byte)(198)))));
            this.tb_IPAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_IPAddress.Location = new System.Drawing.Point(519, 45);
            this.tb_IPAddress.Name = "tb_IPAddress";
            this.tb_IPAddress.ReadOnly = true;
            this.tb_IPAddress.Size = new System.Drawing.Size(170, 13);
            this.tb_IPAddress.TabIndex = 48;
            // 
            // uc_GatewayConnection
            // 
            this.uc_GatewayConnection.BackColor = System.Drawing.Color.Red;
            this.uc_GatewayConnection.Location = new System.Drawing.Point(46, 20);
            this.uc_GatewayConnection.Name = "uc_GatewayConnection";
            this.uc_GatewayConnection.Size = new System.Drawing.Size(82, 41);
            this.uc_GatewayConnection.TabIndex = 46;
            this.uc_GatewayConnection.Visible = false;
            // 
            // tb_SelectedSystem
            // 
            this.tb_SelectedSystem.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.tb_SelectedSystem.Location = new System.Drawing.Point(519, 19);
            this.tb_SelectedSystem.Name = "tb_SelectedSystem";
            this.tb_SelectedSystem.Size = new System.Drawing.Size(170, 20);
            this.tb_SelectedSystem.TabIndex = 45;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(441, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 44;
            this.label3.Text = "System Name";
            // 
            // bt_Clrear
            // 
            this.bt_Clrear.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_Clrear.Location = new System.Drawing.Point(715, 12);
            this.bt_Clrear.Name = "bt_Clrear";
            this.bt_Clrear.Size = new System.Drawing.Size(132, 32);
            this.bt_Clrear.TabIndex = 31;
            this.bt_Clrear.Text = "Clear List";
            this.bt_Clrear.UseVisualStyleBackColor = true;
            this.bt_Clrear.Click += new System.EventHandler(this.bt_Clrear_Click);
            // 
            // bt_Connect
            // 
            this.bt_Connect.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bt_Connect.Location = new System.Drawing.Point(715, 54);
            this.bt_Connect.Name = "bt_Connect";
            this.bt_Connect.Size = new System.Drawing.Size(132, 32);
            this.bt_Connect.TabIndex = 21;
            this.bt_Connect.Text = "Connect";
            this.bt_Connect.UseVisualStyleBackColor = true;
            this.bt_Connect.Click += new System.EventHandler(this.bt_Connect_Click);
            // 
            // _tc_Tree
            // 
            this._tc_Tree.AutoEdit = false;
            this._tc_Tree.CanUserExpandCollapse = false;
            this._tc_Tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tc_Tree.FocusNode = null;
            this._tc_Tree.HotBackColor = System.Drawing.Color.Empty;
            this._tc_Tree.HotForeColor = System.Drawing.Color.Empty;
            this._tc_Tree.Location = new System.Drawing.Point(0, 23);
            this._tc_Tree.Name = "_tc_Tree";
            this._tc_Tree.SelectedNode = null;
            this._tc_Tree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this._tc_Tree.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.Single;
            this._tc_Tree.Size = new System.Drawing.Size(196, 384);
            this._tc_Tree.TabIndex = 32;
            this._tc_Tree.Text = "treeControl1";
            this._tc_Tree.AfterCheck += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this._tc_Tree_AfterCheck);
            // 
            // titleBar1
            // 
            this.titleBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(196, 23);
            this.titleBar1.TabIndex = 58;
            this.titleBar1.Text = "Trace Producing Classes";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this._tc_Tree);
            this.panel2.Controls.Add(this.pn_ProducerChanged);
            this.panel2.Controls.Add(this.titleBar1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 447);
            this.panel2.TabIndex = 59;
            // 
            // pn_ProducerChanged
            // 
            this.pn_ProducerChanged.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(145)))), ((int)(((byte)(235)))));
            this.pn_ProducerChanged.Controls.Add(this.bt_RevertProducers);
            this.pn_ProducerChanged.Controls.Add(this.bt_SetProducers);
            this.pn_ProducerChanged.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pn_ProducerChanged.Location = new System.Drawing.Point(0, 407);
            this.pn_ProducerChanged.Name = "pn_ProducerChanged";
            this.pn_ProducerChanged.Size = new System.Drawing.Size(196, 36);
            this.pn_ProducerChanged.TabIndex = 59;
            this.pn_ProducerChanged.Visible = false;
            // 
            // bt_RevertProducers
            // 
            this.bt_RevertProducers.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.bt_RevertProducers.BackColor = System.Drawing.SystemColors.Control;
            this.bt_RevertProducers.Location = new System.Drawing.Point(106, 7);
            this.bt_RevertProducers.Name = "bt_RevertProducers";
            this.bt_RevertProducers.Size = new System.Drawing.Size(83, 23);
            this.bt_RevertProducers.TabIndex = 2;
            this.bt_RevertProducers.Text = "Revert";
            this.bt_RevertProducers.UseVisualStyleBackColor = true;
            this.bt_RevertProducers.Click += new System.EventHandler(this.bt_RevertProducers_Click);
            // 
            // bt_SetProducers
            // 
            this.bt_SetProducers.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.bt_SetProducers.BackColor = System.Drawing.SystemColors.Control;
            this.bt_SetProducers.Location = new System.Drawing.Point(7, 7);
            this.bt_SetProducers.Name = "bt_SetProducers";
            this.bt_SetProducers.Size = new System.Drawing.Size(83, 23);
            this.bt_SetProducers.TabIndex = 0;
            this.bt_SetProducers.Text = "Set";
            this.bt_SetProducers.UseVisualStyleBackColor = true;
            this.bt_SetProducers.Click += new System.EventHandler(this.bt_SetProducers_Click);
            // 
            // rt_Lines
            // 
            this.rt_Lines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rt_Lines.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rt_Lines.Location = new System.Drawing.Point(200, 23);
            this.rt_Lines.Name = "rt_Lines";
            this.rt_Lines.Size = new System.Drawing.Size(738, 424);
            this.rt_Lines.TabIndex = 60;
            this.rt_Lines.Text = "";
            // 
            // titleBar2
            // 
            this.titleBar2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar2.Location = new System.Drawing.Point(200, 0);
            this.titleBar2.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new System.Drawing.Size(738, 23);
            this.titleBar2.TabIndex = 61;
            this.titleBar2.Text = "Traces";
            this.titleBar2.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // CHLService_Tracer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(199)))), ((int)(((byte)(198)))));
            this.ClientSize = new System.Drawing.Size(938, 545);
            this.Controls.Add(this.rt_Lines);
            this.Controls.Add(this.titleBar2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CHLService_Tracer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CHLService_Tracer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CHLService_Tracer_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pn_ProducerChanged.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button bt_Clrear;
        private System.Windows.Forms.Button bt_Connect;
        private System.Windows.Forms.TextBox tb_SelectedSystem;
        private Crownwood.DotNetMagic.Controls.TreeControl _tc_Tree;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RichTextBox rt_Lines;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar2;
        private SyroTix.CGateway_Connection uc_GatewayConnection;
        private System.Windows.Forms.TextBox tb_IPAddress;
        private System.Windows.Forms.Panel pn_ProducerChanged;
        private System.Windows.Forms.Button bt_RevertProducers;
        private System.Windows.Forms.Button bt_SetProducers;
    }
}
