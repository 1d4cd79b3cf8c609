/*
 * Lists the hosts on one local IPv4 subnet in a grid bound to dt_Controllers and marks which of
 * them are g! controllers. StartScanning runs a modal CNetwork_Scan dialog while uc_GatewayFinder
 * runs. Scan events only collect entries in lists, but finder events write grid rows straight away
 * through GatewayFound. When the dialog closes, the lists are merged into the table, keyed by
 * padded IP address, and the counters are refreshed. Static mutexes and a lock guard the table and
 * the lists that are shared between the event threads and the UI thread. Selecting a row that has
 * a system name enables the Configure IP button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net;
using System.Management;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Runtime.InteropServices;
using SyroTix;

namespace gTools
{
    public partial class CNetwork_Display : UserControl
    {
           //Mutex
		static Mutex mut = new Mutex();
        /// <summary>
        /// MutexDisplay guards dt_Controllers and NetworkNameControllers. mut, on the line above,
        /// is held for the whole of StartScanning. Both are static, so every instance of this
        /// control shares them. A Mutex can be re-entered by the thread that owns it, which lets
        /// GatewayUpdate call GatewayFound while already holding MutexDisplay.
        /// </summary>
        static Mutex MutexDisplay = new Mutex();
        static Mutex MutexFound = new Mutex();
        /// <summary>
        /// Serialises uc_GatewayFinder update events so that only one gateway at a time has its MAC
        /// rewritten and its row added.
        /// </summary>
        static private object thisLock = new Object();
        //Lists
        List<TGateway> FoundControllers = new List<TGateway>();
        /// <summary>
        /// Controllers gets one placeholder gateway per address reported by the scan. It is cleared
        /// at each scan and is also passed to CNetwork_ConfigureIP.
        /// </summary>
        List<TGateway> Controllers = new List<TGateway>();
        List<TGateway> UpdateControllers = new List<TGateway>();
        List<TGateway> NetworkNameControllers = new List<TGateway>();
        List<String> Addresses = new List<string>();

        AutoResetEvent waiter = new AutoResetEvent(false);

        /// <summary>
        /// Declares the Windows IP Helper SendARP call, which resolves an IPv4 address given as an
        /// int into a MAC address. The MAC is written into pMacAddr and its length into PhyAddrLen.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        private static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref uint PhyAddrLen);

        /// <summary>
        /// The subnet label must be set before the control loads, because StartScanning derives the
        /// scan range from lb_Subnet.Text.
        /// </summary>
        public CNetwork_Display(CConfigData c)
        {
            ConfigData = c;
            InitializeComponent();

            //Get the local IP address so that we can set a subnet mask
            GetIPAddess();
        }
        CConfigData ConfigData;

        /// <summary>
        /// TotalControllerFound counts rows that have a real system name; TotalNodesFound counts
        /// every address reported by the scan or the gateway updates.
        /// </summary>
        int TotalControllerFound = 0;
        int TotalNodesFound = 0;

        /// <summary>
        /// True while StartScanning runs, so that selection changes caused by clearing and
        /// refilling the table do not reach ServiceStatus.
        /// </summary>
        bool Scanning = false;

        /// <summary>
        /// Runs a full modal scan during Load, then arms timer2 so that the first row is selected
        /// only after the grid has bound its data.
        /// </summary>
        private void CNetwork_Display_Load(object sender, EventArgs e)
        {
            //Start Scanning when this control is loaded
            StartScanning();
            StopScanning();
            try
            {
                timer2.Enabled = true;
            }
            catch { }
          
        }

        private delegate void SetInitialRow_Callback();
        /// <summary>
        /// Runs on the UI thread, re-invoking itself there if needed. It throws when the grid has
        /// no rows, which timer2_Tick relies on to try again.
        /// </summary>
        private void SetInitialRow()
        {
            if (dataGridView1.InvokeRequired)
            {
                SetInitialRow_Callback d = new SetInitialRow_Callback(SetInitialRow);
                this.Invoke(d);
                return;
            }

            //Sort the list so the g!Systems are top (descending) 
            ListSortDirection direction = ListSortDirection.Descending;
		    // In a descending sort on User, names beginning with a letter or digit come before the
		    // "-" placeholder given to plain hosts, so g! systems rise to the top.
		    DataGridViewColumn column = dataGridView1.Columns["User"];
		    dataGridView1.Sort(column, direction);

            dataGridView1.Rows[0].Selected = true;
            dataGridView1.FirstDisplayedScrollingRowIndex = 0;
        }

        private void GetIPAddess()
        {
            string strHostName = System.Net.Dns.GetHostName();
            IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);

            IPAddress[] addr = ipEntry.AddressList;
            List<string> list = new List<string>();

            foreach (IPAddress ip in addr)
            {
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    string[] separator = ip.ToString().Split('.');
                    list.Add(separator[0] + "." + separator[1] + "." + separator[2] + "." + separator[3]);

                    lb_Subnet.Text = separator[0] + "." + separator[1] + "." + separator[2] + ".XXX";
                }
            }

            // With more than one IPv4 address, the user picks one and the label takes
            // form.SelectedNIC in place of the value derived above.
            if (list.Count > 1)
            {
                //More than one NIC card
                CNetwork_MultipleNIC form = new CNetwork_MultipleNIC(list);
                form.ShowDialog();
                lb_Subnet.Text = form.SelectedNIC;
            }

        }


        private delegate void UpdateCount_Handler_Callback();
        /// <summary>
        /// Marshals to the UI thread when needed and copies both counters into the labels.
        /// </summary>
        private void UpdateCount_Handler()
        {
            try
            {
                if (lb_TotalSystems.InvokeRequired)
                {
                    UpdateCount_Handler_Callback d = new UpdateCount_Handler_Callback(UpdateCount_Handler);
                    this.Invoke(d);
                }
                else
                {
                    // By position, lb_TotalItems sits beside the "Total g! Systems :" caption and
                    // lb_TotalSystems beside "Total Items :", so each counter shows under the
                    // caption that matches it.
                    lb_TotalItems.Text = TotalControllerFound.ToString();
                    lb_TotalSystems.Text = TotalNodesFound.ToString();
                }
            }
            catch { };
        }

        #region GatewayHandler
        /// <summary>
        /// Enables or disables Configure IP for the selected row. With no selected row the button
        /// keeps its current state.
        /// </summary>
        private void ServiceStatus()
        {
            if (bt_ConfigureIP.InvokeRequired)
            {
                UpdateCount_Handler_Callback d = new UpdateCount_Handler_Callback(ServiceStatus);
                this.Invoke(d);
                return;
            }

                if (dataGridView1.SelectedRows.Count > 0)
                {

                    DataGridViewRow row = dataGridView1.SelectedRows[0];

                    string user = null;
                    // A blank cell holds DBNull, whose cast throws; user then stays null and the
                    // button is disabled.
                    try { user = (string)row.Cells["User"].Value; }
                    catch { }

                    // Requires more than one character, so both "" and the "-" placeholder count
                    // as non-g! hosts.
                    if (user != null && user.Length > 1)
                    {
                        //it is a G! System
                        bt_ConfigureIP.Enabled = true;
                    }
                    else
                    {
                        bt_ConfigureIP.Enabled = false;
                    }

                }
        }

        /// <summary>
        /// Appends a gateway to FoundControllers under MutexFound; StartScanning later replays that
        /// list through GatewayUpdate.
        /// </summary>
        private void GatewayUpdate_Handler(TGateway gateway)
        {
            MutexFound.WaitOne();
            FoundControllers.Add(gateway);
            MutexFound.ReleaseMutex();
        }

        /// <summary>
        /// Data Table = all the IP addresses in the ARP database = incluing g! and non g! devices
        /// Find the g! Devices = GatewayFound
        /// Find the mac addresses if available and assign it to every ip address = GatewayUpdate
        /// 
        /// </summary>
        private void IPFound_Handler(String ipAddress, String mac)
        {
            // Every reported address becomes a placeholder with User and Description set to "-".
            // Rows are only created from these after the dialog closes.
            try
            {
                TGateway gateway = new TGateway("none");
                gateway.IPAddress = ipAddress;
                gateway.User = "-";
                gateway.Description = "-";
                gateway.Mac = mac;

                Controllers.Add(gateway);
                TotalNodesFound++;

            }
            catch { }
        }


        /// <summary>
        /// Records the first name reported for each IP address; later reports for the same address
        /// are ignored.
        /// </summary>
        private void NetworkName_Handler(String ipAddress, String name)
        {

            MutexDisplay.WaitOne();
            bool update = false;
            foreach (TGateway c in NetworkNameControllers)
            {
                if (c.IPAddress == ipAddress)
                {
                    update = true;
                    break;
                }
            }

            if (!update)
            {
                TGateway gateway = new TGateway();
                gateway.IPAddress = ipAddress;
                gateway.NetworkNodeName = name;
                NetworkNameControllers.Add(gateway);

            }

            MutexDisplay.ReleaseMutex(); 
        }


        /// <summary>
        /// g! Device found 
        /// Add it to the grid
        /// </summary>
        /// <param name="gateway"></param>
        void GatewayFound(TGateway gateway)
        {
            // Fills a row for the gateway without overwriting data already present. The row is
            // found by padded IP address or created blank by GetRow.
            MutexDisplay.WaitOne();

            if (!gateway.IPAddress.Contains("0.0.0.0") )
            {
                DataRow row = GetRow(gateway.IPAddressPadded);

                try
                {
                    string user = "";
                    string ipAddress = "";
                    string type = "";
                    string mac = "";

                    // Each read is wrapped separately because a newly created row holds DBNull,
                    // which cannot be cast to string; the local then stays "".
                    try { user = (string)row["User"]; }
                    catch { }
                    try { ipAddress = (string)row["IPAddress"]; }
                    catch { }
                    try { type = (string)row["SystemType"]; }
                    catch { }
                    try { mac = (string)row["Mac"]; }
                    catch { }

                    // A field is written only when empty, except that User also replaces "-". For
                    // example, a host first added with User "-" takes the real name later, while a
                    // named row is never reset to "-".
                    if (user.Length < 1 || user == "-") {  row["User"] = gateway.User;  }
                    if (ipAddress.Length < 1)  { row["IPAddress"] = gateway.IPAddressPadded; }
                    if (type.Length < 1) { row["SystemType"] = gateway.GetGatewayType; }
                    if (mac.Length < 1) { row["Mac"] = gateway.Mac; }                   
                }
                catch
                {

                }
            }
            MutexDisplay.ReleaseMutex();
        }

        /// <summary>
        /// Update the information of a g! Device already found
        /// Updates the:
        /// MAC Address
        /// PassThrough
        /// User (System Name)
        /// 
        /// </summary>
        /// <param name="gateway"></param>
        void GatewayUpdate(TGateway gateway)
        {
            // Copies MAC, PassThrough and system name from the gateway into its existing row, or
            // adds the address as a new plain host.
            MutexDisplay.WaitOne();
            bool found = false;
            //Controller already exsits in the data set?
            foreach (DataRow item in ds_Controllers.Tables[0].Rows)
            {
                if ((string)item["IPAddress"] == gateway.IPAddressPadded)
                {
                    if ((string)item["Mac"] != gateway.Mac)
                        item["Mac"] = gateway.Mac;

                    item["PassThrough"] = gateway.PassThrough;

                    // The lower-case "user" still reaches the User column because DataTable column
                    // lookup by name falls back to a case-insensitive match.
                    if ((string)item["user"] != gateway.User)
                    {
                        item["user"] = gateway.User;
                        // Selecting the first row raises SelectionChanged, which refreshes the
                        // Configure IP button unless a scan is running.
                        dataGridView1.Rows[0].Selected = true;
                    }

                    found = true;
                    break;
                }
            }

            // No row has this address, so it is added exactly as IPFound_Handler would add it, and
            // it is counted as a node.
            if (!found)
            {
                //Add the controller to the grid          
                TGateway item = new TGateway("none");
                item.IPAddress = gateway.IPAddress;
                item.User = "-";
                item.Description = "-";
                item.Mac = gateway.Mac;

                Controllers.Add(item);
                GatewayFound(item);
                TotalNodesFound++;

            }
            MutexDisplay.ReleaseMutex();
        }

        /// <summary>
        /// Writes the gateway's NetworkNodeName into the row with the same padded IP address; rows
        /// with no match are left untouched.
        /// </summary>
        void GatewayUpdateIP(TGateway gateway)
        {
            MutexDisplay.WaitOne();

            //Controller already exsits in the data set?
            foreach (DataRow item in ds_Controllers.Tables[0].Rows)
            {
                if ((string)item["IPAddress"] == gateway.IPAddressPadded)
                {
                    //If the name is an IP address - don't copy it as will re-search for the NetBios name
                    string[] s = gateway.NetworkNodeName.Split('.');

                    double i;
                    if (s.Length == 4 && double.TryParse(s[0], out i) && double.TryParse(s[1], out i) && double.TryParse(s[2], out i) && double.TryParse(s[3], out i))
                    {
                        item["NetworkNodeName"] = "-";
                        break;
                    }

                    item["NetworkNodeName"] = gateway.NetworkNodeName;
                    break;
                }
            }

            MutexDisplay.ReleaseMutex();
        }

        /// <summary>
        /// Same matching and IP-shaped-name rule as GatewayUpdateIP, applied to the entries
        /// gathered by NetworkName_Handler.
        /// </summary>
        void GatewayUpdateNetworkName(TGateway gateway)
        {
            MutexDisplay.WaitOne();

            //Controller already exsits in the data set?
            foreach (DataRow item in ds_Controllers.Tables[0].Rows)
            {
                if ((string)item["IPAddress"] == gateway.IPAddressPadded)
                {
                    //If the name is an IP address - don't copy it as will re-search for the NetBios name
                    string[] s = gateway.NetworkNodeName.Split('.');

                    double i;
                    if (s.Length == 4 && double.TryParse(s[0], out i) && double.TryParse(s[1], out i) && double.TryParse(s[2], out i) && double.TryParse(s[3], out i))
                    {
                        item["NetworkNodeName"] = "-";
                        break;
                    }

                    item["NetworkNodeName"] = gateway.NetworkNodeName;
                    break;
                }
            }

            MutexDisplay.ReleaseMutex();
        }



        /// <summary>
        /// Recounts from the table rather than from the lists, counting rows whose User is neither
        /// empty, DBNull nor "-".
        /// </summary>
        void GetTotalControllerFound()
        {
            TotalControllerFound = 0;
            foreach (DataRow item in ds_Controllers.Tables[0].Rows)
            {
                string name = "";
                try { name = (string)item["User"]; }
                catch { }

                if (name.Length > 0 && name != "-")
                {
                    TotalControllerFound++;
                }

            }

        }
        #endregion

        public void StopScanning()
        {
            uc_GatewayFinder.StopScan();
        }


        /// <summary>
        /// Must run on the UI thread, since it shows a modal dialog and touches the grid. Every
        /// exception is swallowed, but mut is still released and Scanning reset afterwards.
        /// </summary>
        public void StartScanning()
        {
            try
            {
                Scanning = true;
                TotalControllerFound = 0;
                TotalNodesFound = 0;

                // The lists and the table are cleared under mut, so each scan starts empty.
                mut.WaitOne();
                Controllers.Clear();
                UpdateControllers.Clear();
                FoundControllers.Clear();
                NetworkNameControllers.Clear();

                ds_Controllers.Tables[0].Clear();


                string f = lb_Subnet.Text.Replace(".XXX", ".0");
                int timeout = Convert.ToInt32(tb_Timeout.Text);
                CNetwork_Scan scanForm = new CNetwork_Scan(ConfigData, f, tb_IP_End.Text, uc_GatewayFinder, timeout);
                scanForm.IPFound_Event += IPFound_Handler;
                scanForm.NetworkName_Event += NetworkName_Handler;

         
                uc_GatewayFinder.StartScan();

                // Blocks until the scan dialog closes. Meanwhile IPFound_Handler and
                // NetworkName_Handler fill the lists, and uc_GatewayFinder updates add rows
                // directly.
                scanForm.ShowDialog();

                StopScanning();

                // Runs before the lists are merged, so only rows named by uc_GatewayFinder during
                // the dialog are counted; merged placeholders carry "-" and would not count
                // anyway.
                GetTotalControllerFound();

                scanForm.IPFound_Event -= IPFound_Handler;
                scanForm.NetworkName_Event -= NetworkName_Handler;

                uc_GatewayFinder.StopScan();

                //Add them to the list
                foreach (TGateway item in Controllers)
                {
                    // The merge order matters: rows are created first, so the updates that follow
                    // can find them by IP address.
                    GatewayFound(item);

                }

                //Update the information
                foreach (TGateway item in FoundControllers)
                {
                    GatewayUpdate(item);
                }

                foreach (TGateway item in UpdateControllers)
                {
                    GatewayUpdateIP(item);

                }


                foreach (TGateway item in NetworkNameControllers)
                {
                    GatewayUpdateNetworkName(item);

                }

                //Update the UI
                UpdateCount_Handler();
            }
            catch { }
            // Released even after a swallowed exception. ServiceStatus then runs with Scanning
            // false, so the button reflects the current selection.
            mut.ReleaseMutex();
            Scanning = false;
            ServiceStatus();
        }

        /// <summary>
        /// Linear search by exact string. If several rows match, the last one is returned. With no
        /// match, an empty row with all fields DBNull is appended and returned.
        /// </summary>
        private DataRow GetRow(string ipAddress)
        {
            DataRow row = null;

            foreach (DataRow item in ds_Controllers.Tables[0].Rows)
            {
                if (ipAddress == (string)item["IPAddress"])
                {
                    row = item;                   
                }
            }

            //We didn't find a row - create a new one with no data
            if (row == null)
            {
                row = ds_Controllers.Tables[0].NewRow();
                ds_Controllers.Tables[0].Rows.Add(row);
            }
            return row;

        }

        /// <summary>
        /// Configure IP works only on a row whose system name is not "-". Scanning is stopped
        /// before the configuration dialog opens.
        /// </summary>
        private void bt_ConfigureIP_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                string user = (string)dataGridView1.SelectedRows[0].Cells["user"].Value;

                if (user != "-")
                {
                    StopScanning();

                    TGateway gateway = new TGateway(dataGridView1.SelectedRows[0]);
                    // The dialog receives the selected gateway, every scanned placeholder and the
                    // subnet label text.
                    CNetwork_ConfigureIP form = new CNetwork_ConfigureIP(gateway, Controllers, this.lb_Subnet.Text);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        MessageBox.Show("The server is rebooting and may take several minutes.", "Server Reboot", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("g! Tools can only modify the IP settings of g! Controllers.", "warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }


        private static event NetworkName_Delegate NetworkName_Event;

        /// <summary>
        /// Resolves the host name for the address passed as the thread parameter and raises
        /// NetworkName_Event with the address and that name; failed lookups are swallowed.
        /// </summary>
        private static void ThreadMethod(Object parameter)
        {
            string startaddr = (string)parameter;

            try
            {
                IPHostEntry entry = Dns.GetHostEntry(startaddr);
                NetworkName_Event(startaddr, entry.HostName);
            }
            catch { }

        }


        /// <summary>
        /// Runs a full modal rescan, then selects and scrolls to the first row. An empty grid
        /// throws here and is ignored; unlike SetInitialRow, no sort is applied.
        /// </summary>
        private void bt_Rescan_Click(object sender, EventArgs e)
        {
            StartScanning();
            StopScanning();

            // Set the inital row selection
            try
            {
                dataGridView1.Rows[0].Selected = true;
                dataGridView1.FirstDisplayedScrollingRowIndex = 0;
            }
            catch { }


        }









        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Ignored during a scan, when the table is being cleared and refilled.
            if (!Scanning)
            {
                ServiceStatus();
            }
        }

        private void bt_ScanDevices_Click(object sender, EventArgs e)
        {
            CNetwork_ScanDevices1 form = new CNetwork_ScanDevices1();
            form.ShowDialog();
        }



        /// <summary>
        /// Wait 500 ms before setting the datagrid to the inital selected row. 
        /// We must wait until the datagrid has finished loading before we can set the initial row.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {
                // timer2 stays enabled if SetInitialRow throws, for example before any row exists,
                // so it retries every 500 ms until it succeeds.
                SetInitialRow();
                timer2.Enabled = false;
            }
            catch { }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reverses the byte order of the gateway's MAC, then adds or fills its row straight away
        /// under thisLock.
        /// </summary>
        private void uc_GatewayFinder_GatewayUpdate_Event(global::SyroTix.TGateway gateway)
        {
            lock (thisLock)
            {
                // http://en.wikipedia.org/wiki/MAC_address
                if (gateway.Mac.Length > 10)
                {
                    // MACs of 10 characters or fewer are left as they are. A longer MAC has its
                    // colon-separated groups reversed, so "01:23:45:67:89:AB" becomes
                    // "AB:89:67:45:23:01"; a long value with no colons stays unchanged.
                    string[] sep = gateway.Mac.Split(':');
                    bool first = true;
                    // The first pass resets Mac to "" before appending the last group; every later
                    // pass adds ":" and then the next group, walking backwards.
                    for (int i = sep.Length - 1; i > -1; i--)
                    {
                        if (!first)
                            gateway.Mac = gateway.Mac + ":";
                        else
                            gateway.Mac = "";

                        first = false;
                        gateway.Mac = gateway.Mac + sep[i];
                    }
                }
                GatewayFound(gateway);
            }
        }

        private void uc_GatewayFinder_GatewayFound_Event(global::SyroTix.TGateway gateway)
        {
        }
       





    }
}
