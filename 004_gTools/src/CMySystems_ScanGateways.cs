/*
 * A Windows form that runs a gateway scan through an embedded TGatewayFinder and handles each
 * gateway it finds according to a mode chosen by the constructor. Mode 0 (string constructor)
 * hides the form and waits for one named gateway, keeping its address and port. Mode 1 (grid
 * constructors) writes matching users' addresses into a supplied DataGridView. Mode 2
 * (parameterless) stays hidden and re-raises finds and updates through its own events. Load wires
 * the finder's events and starts the scan, and the timer together with the ScanningServices flag
 * decides when the form really closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroTix;
using System.Net;

namespace gTools
{

    public class CMySystems_ScanGateways : Form
    {
        #region Designer

        private IContainer components = null;

        private TGatewayFinder uc_GatewayFinder;

        private Timer timer1;

        private ListBox lb_Status;

        private Button button1;

        private DataGridView dataGridView1;

        private CHLServiceGrid uc_HLServiceGrid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CMySystems_ScanGateways));
            this.timer1 = new Timer(this.components);
            this.lb_Status = new ListBox();
            this.uc_GatewayFinder = new TGatewayFinder();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 30000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // lb_Status
            // 
            this.lb_Status.FormattingEnabled = true;
            this.lb_Status.Location = new Point(141, 29);
            this.lb_Status.Name = "lb_Status";
            this.lb_Status.Size = new Size(274, 225);
            this.lb_Status.TabIndex = 1;
            // 
            // uc_GatewayFinder
            // 
            this.uc_GatewayFinder.BackColor = Color.Maroon;
            this.uc_GatewayFinder.Location = new Point(33, 283);
            this.uc_GatewayFinder.Name = "uc_GatewayFinder";
            this.uc_GatewayFinder.Size = new Size(63, 23);
            this.uc_GatewayFinder.TabIndex = 0;
            this.uc_GatewayFinder.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new Point(241, 283);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Exit";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // CMySystems_ScanGateways
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(556, 318);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lb_Status);
            this.Controls.Add(this.uc_GatewayFinder);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMySystems_ScanGateways";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Scanning MySystems";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.CMySystems_ScanGateways_FormClosing);
            this.Load += new EventHandler(this.CMySystems_ScanGateways_Load);
            this.ResumeLayout(false);
        }

        #endregion Designer

        #region Events and Delegates

        public event DetectedGateway_Delegate DetectedGateway_Event;

        public event DetectedGateway_Delegate UpdateGateway_Event;

        public event Gateway_Dropped_Delegate GatewayDrop_Event;

        #endregion Events and Delegates

        #region Private and Public Members

        private delegate void DisplayMessage_Callback(string message);

        /// <summary>
        /// Set to 0, 1 or 2 by the constructor, and to -1 by DoneScanningServers so that later
        /// finds and updates match no case in either switch.
        /// </summary>
        private int ScanningType = 0;

        /// <summary>
        /// While true, FormClosing cancels any close, so the form only goes away through a timer
        /// tick after this turns false.
        /// </summary>
        private bool ScanningServices = true;

        private string TargetGateway = "";

        public bool GatewayFound = false;

        private string TargetGatewayIP = "";

        private int TargetGatewayPort;

        private bool DisplayDialog = true;

        private bool ScanningLocalSystems = false;

        /// <summary>
        /// Counts down once per timer tick. Starting at 2 with a 30000 ms interval,
        /// ScanningServices turns false on the fourth tick and the form closes on the fifth, about
        /// 150 s after start. Mode 0 starts at 1, which closes on the fourth tick.
        /// </summary>
        private int timeLoopCounter = 2;

        public string Address
        {
            get
            {
                return TargetGatewayIP;
            }
        }

        /// <summary>
        /// Reads "0" until IsTargetGateway has matched a gateway.
        /// </summary>
        public string Port
        {
            get
            {
                return TargetGatewayPort.ToString();
            }
        }

        #endregion Private and Public Members

        #region Startup And Constructors

        /// <summary>
        /// The form is marked invisible here, and Load later shrinks it and sets it transparent so
        /// it stays hidden while the scan runs.
        /// </summary>
        public CMySystems_ScanGateways(string targetGateway)
        {
            ScanningType = 0;
            TargetGateway = targetGateway;
            InitializeComponent();
            DisplayDialog = false;
            timeLoopCounter = 1;
            Visible = DisplayDialog;
        }

        /// <summary>
        /// ClearLocalIP can run before InitializeComponent because it only touches the passed-in
        /// grid.
        /// </summary>
        public CMySystems_ScanGateways(DataGridView grid, CHLServiceGrid uc)
        {
            ScanningType = 1;
            uc_HLServiceGrid = uc;
            dataGridView1 = grid;
            ClearLocalIP();
            InitializeComponent();
            DisplayDialog = true;
            ScanningServices = true;
            ScanningLocalSystems = false;
            uc_HLServiceGrid.Get_Refresh(1);
        }

        /// <summary>
        /// Differs from the two-argument constructor only in passing 0 rather than 1 to
        /// Get_Refresh.
        /// </summary>
        public CMySystems_ScanGateways(DataGridView grid, CHLServiceGrid uc, bool mode)
        {
            ScanningType = 1;
            uc_HLServiceGrid = uc;
            dataGridView1 = grid;
            ClearLocalIP();
            InitializeComponent();
            DisplayDialog = true;
            ScanningServices = true;
            ScanningLocalSystems = false;
            uc_HLServiceGrid.Get_Refresh(0);
        }



        public CMySystems_ScanGateways()
        {
            ScanningType = 2;
            InitializeComponent();
            DisplayDialog = false;
            Visible = DisplayDialog;
        }

        /// <summary>
        /// The finder's handlers are attached before StartScan so that no gateway found early is
        /// missed. In hidden modes the 1x1 size and zero opacity keep the form unseen even though
        /// it is shown.
        /// </summary>
        private void CMySystems_ScanGateways_Load(object sender, EventArgs e)
        {
            Visible = DisplayDialog;
            if (DisplayDialog)
            {
                uc_GatewayFinder.SetDisplayMode(3);
            }
            else
            {
                uc_GatewayFinder.SetDisplayMode(2);
                Width = 1;
                Height = 1;
                Opacity = 0;
            }
            uc_GatewayFinder.GatewayFound_Event += new Gateway_Delegate(tGatewayFinder1_GatewaySelected_Event);
            uc_GatewayFinder.GatewayUpdate_Event += new Gateway_Delegate(uc_GatewayFinder_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayDrop_Event += new Gateway_Dropped_Delegate(uc_GatewayFinder_GatewayDrop_Event);

            StartScan();
        }

        void uc_GatewayFinder_GatewayDrop_Event(string user)
        {
            if (GatewayDrop_Event != null)
                GatewayDrop_Event(user);
        }

        /// <summary>
        /// Only mode 2 passes updates on; modes 0 and 1 ignore them.
        /// </summary>
        void uc_GatewayFinder_GatewayUpdate_Event(TGateway gateway)
        {
            switch (ScanningType)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    UpdateGateway(gateway);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// StopScan runs even when the close is cancelled. Dropping the interval to 1 s makes the
        /// countdown in timer1_Tick reach Close much sooner.
        /// </summary>
        private void CMySystems_ScanGateways_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopScan();
            if (ScanningServices)
            {
                e.Cancel = true;
                timer1.Interval = 1000;
            }
        }

        #endregion Startup And Constructors

        #region Scanning Events

        private void StartScan()
        {
            if (ScanningType == 0)
            {
                DisplayMessage("Scanning local network for g! Controllers");
            }
            uc_GatewayFinder.StartScan(false, true);
        }

        private void StopScan()
        {
            uc_GatewayFinder.StopScan();
        }

        #endregion Scanning Events

        #region Scanned Events

        /// <summary>
        /// Mode 3 is handled like mode 1. Any other value, such as the -1 set by
        /// DoneScanningServers, ignores the find.
        /// </summary>
        private void tGatewayFinder1_GatewaySelected_Event(TGateway gateway)
        {
            switch (ScanningType)
            {
                case 0:
                    IsTargetGateway(gateway);
                    break;
                case 1:
                    UpdateGrid(gateway);
                    break;
                case 2:
                    ReportGateway(gateway);
                    break;
                case 3:
                    UpdateGrid(gateway);
                    break;
            }
        }

        #endregion Scanned Events

        #region Components

        /// <summary>
        /// Mode 2 never closes itself from here. Close() does not end this method, so the counter
        /// still decrements after it is called.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (ScanningType == 2)
                return;
            if (!ScanningServices)
            {
                Close();
            }
            if (timeLoopCounter < 0)
                ScanningServices = false;
            timeLoopCounter--;
            ScanningLocalSystems = false;
        }

        /// <summary>
        /// Blanks every IntAddr cell so that only gateways seen in this scan end up with an
        /// address.
        /// </summary>
        private void ClearLocalIP()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                row.Cells["IntAddr"].Value = "";
            }
        }

        /// <summary>
        /// Compares the name cell to the gateway's user by exact string equality. Every matching
        /// row is updated, e.g. "address:port", and marked Dirty.
        /// </summary>
        private void UpdateGrid(TGateway gateway)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if ((string)row.Cells["nameDataGridViewTextBoxColumn"].Value == gateway.User)
                {
                    row.Cells["IntAddr"].Value = gateway.IPAddressPadded + ":" + gateway.Port.ToString();
                    row.Cells["Dirty"].Value = true;
                }
            }
        }

        /// <summary>
        /// On a match, clearing ScanningServices and setting a 10 ms interval makes the very next
        /// tick call Close. Because the flag is already false, FormClosing then lets the close go
        /// through.
        /// </summary>
        private void IsTargetGateway(TGateway gateway)
        {
            if (gateway.User == TargetGateway)
            {
                TargetGatewayIP = gateway.IPAddress;
                TargetGatewayPort = gateway.Port;
                GatewayFound = true;
                ScanningServices = false;
                timer1.Interval = 10;
                timer1.Enabled = true;
            }
        }

        private void ReportGateway(TGateway gateway)
        {
            if (DetectedGateway_Event != null)
                DetectedGateway_Event(gateway);
        }

        private void UpdateGateway(TGateway gateway)
        {
            if (UpdateGateway_Event != null)
                UpdateGateway_Event(gateway);
        }

        #endregion Components

        #region Controls

        /// <summary>
        /// Setting ScanningServices false first keeps FormClosing from cancelling the Close that
        /// follows.
        /// </summary>
        public void DoneScanningServers()
        {
            ScanningServices = false;
            ScanningType = -1;
            if (!ScanningLocalSystems)
                Close();       
        }

        /// <summary>
        /// Calls from other threads re-enter through Invoke on the UI thread. A message containing
        /// "pass" re-enables the timer, and any exception is swallowed.
        /// </summary>
        public void DisplayMessage(string message)
        {
            try
            {
                if (lb_Status.InvokeRequired)
                {
                    DisplayMessage_Callback d = new DisplayMessage_Callback(DisplayMessage);
                    Invoke(d, new object[] { message });
                }
                else
                {
                    if (message.Contains("pass"))
                        timer1.Enabled = true;
                    lb_Status.Items.Add(message);
                    lb_Status.Refresh();
                    this.Refresh();

                }
            }
            catch
            {
                //don't action
            }
        }

        #endregion Controls

        #region GUI Controls

        private void button1_Click(object sender, EventArgs e)
        {
            Terminate();
        }

        /// <summary>
        /// Stops the finder and flags the service grid but does not close the form. The form still
        /// closes through the timer path.
        /// </summary>
        public void Terminate()
        {
            uc_GatewayFinder.StopScan();
            if (uc_HLServiceGrid != null)
                uc_HLServiceGrid.TerminateRequest = true;
        }

        #endregion GUI Controls
    }
}
