/*
 * Lists detected gateways in a grid and keeps the rows current while a CMySystems_ScanGateways
 * scanner reports on them. On load the form creates the scanner, subscribes to its detected,
 * update and drop events, and shows it. A detected gateway adds a row to the "Controllers" table
 * bound to the grid, and an update fills in version, MAC or address on the first row with the same
 * User. Drops are queued under a mutex and applied by the 500 ms timer, which sets the row's
 * address to "-" and turns its text red. Closing the form tells the scanner to stop scanning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.Threading;

using SyroTix;



namespace gTools
{
    public partial class CNetwork_ScanDevices1 : Form
    {
        /// <summary>
        /// Lets DisplayMessage call itself again through Invoke on the grid's thread.
        /// </summary>
        delegate void DisplayMessage_Callback(TGateway gateway);

         /// <summary>
         /// User names reported as dropped and waiting for tm_Drop_Tick; only touched while
         /// DropLock is held.
         /// </summary>
         List<string> DroppedSystems = new List<string>();
         private Mutex DropLock = new Mutex();

        private List<TGateway> DisplayMessageList = new List<TGateway>();
        private List<TGateway> UpdateMessageList = new List<TGateway>();
        private CMySystems_ScanGateways ScanGateways;

        public CNetwork_ScanDevices1()
        {
            InitializeComponent();
        }

        private void CNetwork_ScanDevices1_Load(object sender, EventArgs e)
        {
            ScanGateways = new CMySystems_ScanGateways();
            ScanGateways.DetectedGateway_Event += new gTools.DetectedGateway_Delegate(DetectedGateway_Event);
            ScanGateways.UpdateGateway_Event += new DetectedGateway_Delegate(UpdateGateway_Event);
            ScanGateways.GatewayDrop_Event += new Gateway_Dropped_Delegate(ScanGateways_GatewayDrop_Event);
           
            ScanGateways.Show();          
        }

        private void UpdateGateway_Event(TGateway gateway)
        {
            // A MAC longer than 10 characters has its colon-separated groups put in reverse order
            // on the gateway object itself, e.g. "01:02:03:04:05:06" becomes "06:05:04:03:02:01";
            // shorter values are kept as they are.
            if (gateway.Mac.Length > 10)
            {
                string[] s = gateway.Mac.Split(':');
                bool first = true;
                for (int i = s.Length - 1; i > -1; i--)
                {
                    if (!first)
                        gateway.Mac += ":";
                    else
                        gateway.Mac = "";
                    first = false;
                    gateway.Mac += s[i];
                }
            }
            UpdateMessage(gateway);            
        }
        private void DetectedGateway_Event(TGateway gateway)
        {
            // Same in-place MAC reversal as in UpdateGateway_Event, done before the row is added.
            if (gateway.Mac.Length > 10)
            {
                string[] s = gateway.Mac.Split(':');
                bool first = true;
                for (int i = s.Length - 1; i > -1; i--)
                {
                    if (!first)
                        gateway.Mac += ":";
                    else
                        gateway.Mac = "";
                    first = false;
                    gateway.Mac += s[i];
                }
            }
           
            DisplayMessage(gateway);
        }

        private void CNetwork_ScanDevices1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the one caused by the Exit button.
            ScanGateways.DoneScanningServers();
        }

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, setting DialogResult closes it, which raises
            // FormClosing.
            this.DialogResult = DialogResult.OK;
        }      

        private void DisplayMessage(TGateway gateway)
        {
            // Addresses starting with "0.0.0" are never listed.
            if (gateway.IPAddress.StartsWith("0.0.0"))
                return;

            try
            {
                // Invoke runs DisplayMessage again on the grid's thread, where it takes the else
                // branch.
                if (dataGridView1.InvokeRequired)
                {
                    DisplayMessage_Callback dm = new DisplayMessage_Callback(DisplayMessage);
                    Invoke(dm, new object[] { gateway });
                }
                else
                {
                        DataRow dr = ds_Controllers.Tables[0].NewRow();

                        // The address column holds the padded address, a colon and the port, e.g.
                        // port 80 gives an address followed by ":80".
                        dr["IPAddress"] = gateway.IPAddressPadded + ":" + gateway.Port.ToString();
                        dr["User"] = gateway.User;
                        dr["Mac"] = gateway.Mac;
                        dr["Version"] = gateway.GatewayVersion;

                        ds_Controllers.Tables[0].Rows.Add(dr);
                }
            }
            catch
            {
            }

        }

        private void UpdateMessage(TGateway gateway)
        {
            if (gateway.IPAddress.StartsWith("0.0.0"))
                return;
            try
            {
                // Only the first row whose User matches is changed. Version is overwritten when
                // non-empty, MAC is filled only if the row's MAC is empty, and the address is
                // restored only on a row marked "-" by tm_Drop_Tick, which also turns the row
                // black again.
                foreach (DataRow dr in ds_Controllers.Tables[0].Rows)
                {
                    string u = (string)dr["User"];
                    string v = (string)dr["Version"];
                    if (u == gateway.User)
                    {
                        if (gateway.GatewayVersion != "") {
                            dr["Version"] = gateway.GatewayVersion.ToString();
                            }
                        if ((gateway.Mac != "") && ((string)dr["Mac"] == ""))
                        {
                            dr["Mac"] = gateway.Mac.ToString();
                        }
                        if ((gateway.IPAddressPadded != "") && ((string)dr["IPAddress"] == "-"))
                        {
                            dr["IPAddress"] = gateway.IPAddressPadded;
                            Highlight(u, true);
                        }
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        void ScanGateways_GatewayDrop_Event(string user)
        {

            // The mutex keeps the queue and the timer switch consistent between drop events and
            // the timer tick.
            DropLock.WaitOne();
            DroppedSystems.Add(user);
            // Row changes are left to the Windows Forms timer, whose Tick runs on the UI thread.
            tm_Drop.Enabled = true;
            DropLock.ReleaseMutex();
        }


        private void tm_Drop_Tick(object sender, EventArgs e)
        {
            DropLock.WaitOne();
            // Disabled first so the tick runs once per batch; the next drop enables it again.
            tm_Drop.Enabled = false;
            while (DroppedSystems.Count > 0)
            {
                string user = DroppedSystems[0];
                DroppedSystems.RemoveAt(0);
                
                // Every matching row gets "-" as its address, but Highlight recolours only the
                // first matching grid row.
                foreach (DataRow dr in ds_Controllers.Tables[0].Rows)
                {
                    try
                    {
                        if ((string)dr["User"] == user)
                        {
                            dr["IPAddress"] = "-";
                            Highlight(user, false);
                        }
                    }
                    catch 
                    { 
                    }

                }
            }
            DropLock.ReleaseMutex();
        }

        /// <summary>
        /// Finds the first grid row whose DescriptionCol (bound to User) equals user and sets black
        /// text when active, red otherwise; the address column keeps its colour.
        /// </summary>
        private void Highlight(string user, bool active)
        {
            Color c;
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if ((string)r.Cells["DescriptionCol"].Value == user)
                {
                    c = Color.Black;
                    if (!active)
                        c = Color.Red;
                    r.Cells["DescriptionCol"].Style.ForeColor = c;
                    r.Cells["MacCol"].Style.ForeColor = c;
                    r.Cells["VersionCol"].Style.ForeColor = c;
                    r.Cells["macDataGridViewTextBoxColumn"].Style.ForeColor = c;
                    r.Cells["versionDataGridViewTextBoxColumn"].Style.ForeColor = c;
                    break;
                }
            }
        }        
    }
}
