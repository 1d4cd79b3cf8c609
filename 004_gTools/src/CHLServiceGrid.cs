using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HLUtilities;
using SyroTix;

namespace gTools
{
    /// <summary>
    /// The systems grid shared by My Systems (ConfigData.uc_HLServiceGrid) and HL Service
    /// (uc_HLServiceGrid2), one row per CUserSystem (kept in the row's Tag). My Systems lists the
    /// stored systems, LocalgToolsFolder\MySystems\*_MS.XML, HL Service the gateways the discovery
    /// server knows. A refresh finds each system through the discovery server (the Serversoft
    /// server of Serversoft.dat), then tries it directly and, failing that, through the relay; the
    /// LAN scan marks the systems on the local network. Launches go through CHLService_LaunchExe
    /// and the grid's CGateway_Connection.
    /// </summary>
    public class CHLServiceGrid : UserControl
    {
        public static class DisplayModeDefines
        {
            public const int DISPLAY_MODE_MYSYSYEMS = 0;
        }

        public static class ScanDirectionModeDefines
        {
            public const int SCAN_DIRECTION_DESCENDING = 1;
        }

        public event SystemPasswordChanged_Delegate SystemPasswordChanged_Event;
        public event SerivceStatusResoults_Delegate SerivceStatusResoults_Event;
        public event NotesEdit_Delegate NotesEdit_Event;
        public event RemoveSystem_Delegate RemoveSystem_Event;
        public event SearchTextEnable_Delegate SearchTextEnable_Event;

        public CConfigData ConfigData { get; set; }
        public int DisplayMode { get; set; }
        public int ScanDirectionMode { get; set; }
        public bool EnableSafetySave { get; set; } = true;
        public bool TerminateRequest { get; set; }

        private List<CUserSystem> Systems = new List<CUserSystem>();
        private DataGridView dataGridView1;
        private Label lb_Message;
        private CGateway_Connection Connection = new CGateway_Connection();

        public CHLServiceGrid()
        {
            dataGridView1 = new DataGridView();
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.ReadOnly = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.MultiSelect = false;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            AddColumn("nameDataGridViewTextBoxColumn", "System Name");
            AddColumn("Description", "Description");
            AddColumn("IntAddr", "Local Address");
            AddColumn("extAddrDataGridViewTextBoxColumn", "External Address");
            AddColumn("Connection", "Connection");
            AddColumn("Version", "Version");
            AddColumn("Subscription", "Subscription");
            AddColumn("LastPost", "Last Post");
            AddColumn("Mac", "MAC");
            dataGridView1.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Dirty", Visible = false });
            dataGridView1.SelectionChanged += new EventHandler(dataGridView1_SelectionChanged);
            dataGridView1.Sorted += new EventHandler(dataGridView1_Sorted);

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Notes...", null, delegate { if (NotesEdit_Event != null) NotesEdit_Event(); });
            menu.Items.Add("Remove system", null, delegate { if (RemoveSystem_Event != null) RemoveSystem_Event(); });
            dataGridView1.ContextMenuStrip = menu;

            lb_Message = new Label();
            lb_Message.Dock = DockStyle.Bottom;
            lb_Message.Height = 20;

            Controls.Add(dataGridView1);
            Controls.Add(lb_Message);
            Dock = DockStyle.Fill;
            Connection.GatewayInfo_Event += new GatewayInfo_Delegate(Connection_GatewayInfo);
        }

        private void AddColumn(string name, string header)
        {
            dataGridView1.Columns.Add(new DataGridViewTextBoxColumn() { Name = name, HeaderText = header });
        }

        #region Systems

        public int Count { get { return Systems.Count; } }

        public int NumberOfSystems()
        {
            return Systems.Count;
        }

        /// <summary>
        /// Re-reads every stored system file; records without a user name are skipped.
        /// </summary>
        public void ParseUserSystems()
        {
            ClearGrid2();
            if (ConfigData == null)
                return;
            string folder = ConfigData.LocalgToolsFolder + "MySystems\\";
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder))
            {
                CUserSystem us = new CUserSystem(file);
                if (file.EndsWith("_MS.XML", StringComparison.OrdinalIgnoreCase) && us.Load() && us.IsValid())
                    AddSystem(us);
            }
            dataGridView1.Sort(dataGridView1.Columns["nameDataGridViewTextBoxColumn"], System.ComponentModel.ListSortDirection.Ascending);
        }

        private DataGridViewRow AddSystem(CUserSystem us)
        {
            Systems.Add(us);
            // The Tag is set first: adding the first row selects it, which reports its system.
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(dataGridView1);
            row.Tag = us;
            dataGridView1.Rows.Add(row);
            row.Cells["Dirty"].Value = false;
            ShowSystem(row);
            return row;
        }

        /// <summary>
        /// Every column but the local address (the LAN scan's) and the subscription shows the row's
        /// CUserSystem.
        /// </summary>
        private void ShowSystem(DataGridViewRow row)
        {
            CUserSystem us = (CUserSystem)row.Tag;
            row.Cells["nameDataGridViewTextBoxColumn"].Value = us.User;
            row.Cells["Description"].Value = us.Description;
            row.Cells["extAddrDataGridViewTextBoxColumn"].Value = us.ExtAddr;
            row.Cells["Connection"].Value = us.ConnectionType;
            row.Cells["Version"].Value = us.Version;
            row.Cells["LastPost"].Value = us.LastPost;
            row.Cells["Mac"].Value = us.Mac;
        }

        public void ClearGrid2()
        {
            Systems.Clear();
            dataGridView1.Rows.Clear();
        }

        /// <summary>
        /// Mode 1 saves and re-reads the stored systems and asks the discovery server for each by
        /// name (18003: its external address and whether its port is open and its relay on); mode
        /// 0 lists every gateway the server knows (18009, a record set). Then each system is tried
        /// directly at its external address, and one not reached whose relay is on through the
        /// relay; Connection becomes Direct, Relay or None. The stages are raised through
        /// SerivceStatusResoults_Event, ending with NotActive. Runs on the calling thread; StopScan
        /// ends it after the system in hand.
        /// </summary>
        public void RefreshMySystems(CConfigData c, int mode)
        {
            ConfigData = c;
            TerminateRequest = false;
            Status(ServiceStatus.DiscoveryStart);
            // What the grid learnt about a stored system is saved before the files are re-read.
            if (mode == 1)
            {
                SafetySave();
                ParseUserSystems();
            }
            else
                ClearGrid2();
            CHLServer server = new CHLServer();
            ServerDataRetriever d = new ServerDataRetriever();
            bool discovery = d.Valid && server.Connect(d.IP, d.Port);
            if (discovery && mode == 0)
                discovery = GetDiscoveryList(server);
            else if (discovery)
                foreach (CUserSystem us in Systems)
                    if (!TerminateRequest)
                        Discover(server, us);
            server.Disconnect();
            Status(discovery ? ServiceStatus.DiscoveryPass : ServiceStatus.DiscoveryFail);
            if (mode == 0)
                Status(ServiceStatus.SetConnectStatus2);

            Status(ServiceStatus.DirectStart);
            foreach (CUserSystem us in Systems)
                if (!TerminateRequest)
                    us.ConnectionType = Reach(us, false) ? "Direct" : "";
            int direct = Systems.FindAll(s => s.ConnectionType == "Direct").Count;
            Status(direct > 0 ? ServiceStatus.DirectPass : ServiceStatus.DirectFail);
            Status(ServiceStatus.Relay1Start);
            foreach (CUserSystem us in Systems)
                if (!TerminateRequest && us.ConnectionType == "")
                    us.ConnectionType = us.RelayState && Reach(us, true) ? "Relay" : "None";
            int relay = Systems.FindAll(s => s.ConnectionType == "Relay").Count;
            Status(relay > 0 ? ServiceStatus.Relay1Pass : ServiceStatus.Relay1Fail);

            foreach (DataGridViewRow row in dataGridView1.Rows)
                ShowSystem(row);
            SetTimeColors();
            Status(ServiceStatus.NotActive);
            DisplayMessage((discovery ? "" : "The discovery server did not answer. ") + Systems.Count + " systems: " + direct + " direct, "
                + relay + " through the relay, " + Systems.FindAll(s => s.ConnectionType == "None").Count + " not reached.");
        }

        private void Status(ServiceStatus status)
        {
            if (SerivceStatusResoults_Event != null)
                SerivceStatusResoults_Event(status);
        }

        /// <summary>
        /// The reply to 18003 is status (0: unknown), version, address, port, port status, relay
        /// status and an int, as CGateway_Connection reads it.
        /// </summary>
        private void Discover(CHLServer server, CUserSystem us)
        {
            CHLMSG m = new CHLMSG(0, HLConstants.HLM_SERVICE_GDISCOVERY_GETGATEWAYDATA_Q);
            m.PutString(us.User);
            m.PutString(us.User);
            if (server.GatewayConnection.SendReceive(m.MSG(), HLConstants.HLM_SERVICE_GDISCOVERY_GETGATEWAYDATA_A) < 1)
                return;
            CHLMSG a = server.GatewayConnection.Messages[0];
            byte status = 0, version = 0, portStatus = 0, relayStatus = 0;
            string address = "";
            short port = 0;
            if (!a.GetBYTE(ref status) || status == 0 || !a.GetBYTE(ref version) || !a.GetString(ref address) || !a.GetShort(ref port)
                || !a.GetBYTE(ref portStatus) || !a.GetBYTE(ref relayStatus))
                return;
            us.ExtAddr = address + ":" + (ushort)port;
            us.PortState = portStatus == 1;
            us.RelayState = relayStatus == 1;
        }

        /// <summary>
        /// One row per gateway of the discovery server's record set; these are not stored.
        /// </summary>
        private bool GetDiscoveryList(CHLServer server)
        {
            CHLMSG m = new CHLMSG(0, HLConstants.HLM_SERVICE_GDISCOVERY_GETGATEWAYRECORDSET_Q);
            if (server.GatewayConnection.SendReceive(m.MSG(), HLConstants.HLM_SERVICE_GDISCOVERY_GETGATEWAYRECORDSET_A) < 1)
                return false;
            CHLSevrice_GatewayDefList list = new CHLSevrice_GatewayDefList();
            list.Parse(server.GatewayConnection.Messages[0]);
            foreach (CHLSevrice_GatewayDef g in list)
            {
                CUserSystem us = new CUserSystem("");
                us.User = g.NameCol;
                us.Mac = g.MacCol;
                us.ExtAddr = g.ExtAddrCol + ":" + g.ExtPortCol;
                us.Version = g.VersionCol;
                us.PortState = g.PortOpenFlagCol;
                us.RelayState = g.RelayOnFlagCol;
                us.LastPost = g.LastPostDateTimeCol;
                AddSystem(us).Cells["Subscription"].Value = g.DiscoverySubscriptionExpirationCol + (g.ActiveFlagCol ? "" : " (expired)");
            }
            dataGridView1.Sort(dataGridView1.Columns["nameDataGridViewTextBoxColumn"], System.ComponentModel.ListSortDirection.Ascending);
            return true;
        }

        /// <summary>
        /// Whether a connection to the system's external address, or through the relay, opens.
        /// </summary>
        private bool Reach(CUserSystem us, bool relay)
        {
            int i = us.ExtAddr.IndexOf(':');
            if (i < 1)
                return false;
            CHLServer server = new CHLServer();
            try
            {
                return relay ? server.ConnectRelay(us.User, us.ExtPort) : server.Connect(us.ExtAddr.Substring(0, i), us.ExtPort);
            }
            finally
            {
                server.Disconnect();
            }
        }

        public void Get_Refresh(int mode)
        {
            RefreshMySystems(ConfigData, mode);
        }

        public void StopScan()
        {
            TerminateRequest = true;
        }

        /// <summary>
        /// CUserSystem.Save writes a file only when its stored fields changed.
        /// </summary>
        public void SafetySave()
        {
            if (!EnableSafetySave)
                return;
            foreach (CUserSystem us in Systems)
            {
                try { us.Save(); }
                catch { }
            }
        }

        public void RemoveSystem_Handler()
        {
            CUserSystem us = GetSelectedGateway();
            if (us == null)
                return;
            if (MessageBox.Show("Remove system \"" + us.User + "\" from My Systems?", "Remove System", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try { File.Delete(us.Filename); }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Remove System", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            ParseUserSystems();
        }

        public void NotesEdit_Handler()
        {
            CUserSystem us = GetSelectedGateway();
            if (us == null)
                return;
            using (CMySystems_Editor editor = new CMySystems_Editor(ConfigData, us))
            {
                editor.ShowDialog();
            }
        }

        #endregion

        #region Selection and search

        public string GetCurrentUserName()
        {
            CUserSystem us = GetSelectedGateway();
            return us != null ? us.User : "";
        }

        public CUserSystem GetSelectedGateway()
        {
            return dataGridView1.CurrentRow != null ? dataGridView1.CurrentRow.Tag as CUserSystem : null;
        }

        public bool SetSelectedGateway(string user)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if ((string)row.Cells["nameDataGridViewTextBoxColumn"].Value == user)
                {
                    SelectRow(row);
                    return true;
                }
            }
            return false;
        }

        public void SetSelectedGateway()
        {
            if (dataGridView1.Rows.Count > 0)
                SelectRow(dataGridView1.Rows[0]);
        }

        private void SelectRow(DataGridViewRow row)
        {
            dataGridView1.CurrentCell = row.Cells["nameDataGridViewTextBoxColumn"];
            row.Selected = true;
        }

        /// <summary>
        /// Selects the first system whose name contains the text, ignoring case.
        /// </summary>
        public void SearchText(string text)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                string name = (string)row.Cells["nameDataGridViewTextBoxColumn"].Value;
                if (name != null && name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    SelectRow(row);
                    return;
                }
            }
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            CUserSystem us = GetSelectedGateway();
            if (us != null && SystemPasswordChanged_Event != null)
                SystemPasswordChanged_Event(us.Password);
        }

        private void dataGridView1_Sorted(object sender, EventArgs e)
        {
            if (SearchTextEnable_Event != null)
                SearchTextEnable_Event(dataGridView1.SortedColumn == dataGridView1.Columns["nameDataGridViewTextBoxColumn"]);
        }

        #endregion

        #region LAN scan results

        /// <summary>
        /// A system the LAN scan found gets its local "address:port"; may be called off the UI
        /// thread.
        /// </summary>
        public void SetIPAddress2(TGateway gateway)
        {
            SetLocalAddress(gateway.User, gateway.IPAddressPadded + ":" + gateway.Port.ToString());
        }

        public void DroppedGateway(string user)
        {
            SetLocalAddress(user, "");
        }

        private void SetLocalAddress(string user, string address)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, string>(SetLocalAddress), user, address);
                return;
            }
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if ((string)row.Cells["nameDataGridViewTextBoxColumn"].Value == user)
                {
                    row.Cells["IntAddr"].Value = address;
                    row.Cells["Dirty"].Value = true;
                    ((CUserSystem)row.Tag).IPAddress = address;
                }
            }
            SetTimeColors();
        }

        /// <summary>
        /// Systems seen on the local network or reached directly are shown in green, those reached
        /// through the relay in blue, those not reached in red.
        /// </summary>
        public void SetTimeColors()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                bool local = ((row.Cells["IntAddr"].Value as string) ?? "") != "";
                string connection = ((CUserSystem)row.Tag).ConnectionType;
                row.DefaultCellStyle.ForeColor = local || connection == "Direct" ? Color.DarkGreen
                    : connection == "Relay" ? Color.DarkBlue : connection == "None" ? Color.DarkRed : SystemColors.ControlText;
            }
        }

        #endregion

        #region Status

        public bool EnableUpdates
        {
            get { return dataGridView1.Enabled; }
            set { dataGridView1.Enabled = value; }
        }

        public void DisplayMessage(string message)
        {
            lb_Message.Text = message;
            lb_Message.Refresh();
        }

        #endregion

        #region Launch

        public void LaunchEXE(string user, string password, ExeType type, int screenFormat, bool checkLocal, CExistingGateways gateways)
        {
            Launch(FindSystem(user), password, type, screenFormat, checkLocal, gateways, true);
        }

        /// <summary>
        /// The Key Manager: the login and the system's description and version, as for the
        /// Configurator, without starting a program.
        /// </summary>
        public void LaunchEXE(CUserSystem us, string password, CExistingGateways gateways)
        {
            Launch(us, password, ExeType.TYPE_CONFIG, 0, false, gateways, false);
        }

        public void LaunchEXE(string user, string password, CExistingGateways gateways)
        {
            LaunchEXE(FindSystem(user), password, gateways);
        }

        public void KeyManager(string password)
        {
            LaunchEXE(GetCurrentUserName(), password, null);
        }

        /// <summary>
        /// The row's system, or a new record (not stored) for a name that is not in the grid.
        /// </summary>
        private CUserSystem FindSystem(string user)
        {
            CUserSystem us = Systems.Find(s => s.User == user);
            if (us == null)
            {
                us = new CUserSystem("");
                us.User = user;
            }
            return us;
        }

        /// <summary>
        /// A system the LAN scan sees is reached at its local address, any other by name. An
        /// empty password means the stored one. The configurator's launch also reads the system's
        /// description and version (Connection_GatewayInfo).
        /// </summary>
        private void Launch(CUserSystem us, string password, ExeType type, int screenFormat, bool checkLocal, CExistingGateways gateways, bool exe)
        {
            if (us.User.Trim() == "")
                return;
            TGateway local = gateways != null ? gateways.Get(us.User) : null;
            us.IPAddress = local != null && local.Online ? local.IPAddress + ":" + local.Port : "";
            using (CHLService_LaunchExe launch = new CHLService_LaunchExe(ConfigData, new CHLServer(), password != "" ? password : us.Password,
                us, type, screenFormat, checkLocal, Connection, exe))
            {
                launch.ShowDialog();
            }
        }

        private void Connection_GatewayInfo(string user, string description, string version)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new GatewayInfo_Delegate(Connection_GatewayInfo), user, description, version);
                return;
            }
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                CUserSystem us = (CUserSystem)row.Tag;
                if (us.User == user)
                {
                    us.Description = description;
                    us.Version = version;
                    ShowSystem(row);
                }
            }
            DisplayMessage(user + ": " + description + ", version " + version);
        }

        /// <summary>
        /// The connection test of CGateway_Connection: at the local address when the LAN scan sees
        /// the system (and checkLocal), else through discovery.
        /// </summary>
        public void TestConnection(string user, string password, ExeType type, int screenFormat, bool checkLocal, CExistingGateways gateways)
        {
            TGateway local = checkLocal && gateways != null ? gateways.Get(user) : null;
            bool ok = false;
            try
            {
                ok = Connection.TestConnection(user, local != null ? local.IPAddress + ":" + local.Port : FindSystem(user).ExtAddr, password, local != null);
            }
            catch
            {
            }
            DisplayMessage("Connection test for " + user + (ok ? " passed." : " failed."));
        }

        #endregion
    }
}
