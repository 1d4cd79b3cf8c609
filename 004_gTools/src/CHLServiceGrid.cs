using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SyroTix;

namespace gTools
{
    /// <summary>
    /// The systems grid shared by My Systems (ConfigData.uc_HLServiceGrid) and HL Service
    /// (uc_HLServiceGrid2). It lists the stored systems, LocalgToolsFolder\MySystems\*_MS.XML, one
    /// row per CUserSystem (kept in the row's Tag), and marks the ones the LAN scan reports. The
    /// discovery/relay refresh, the launches and the connection test are not wired yet: they say
    /// so and do nothing.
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
                {
                    Systems.Add(us);
                    int i = dataGridView1.Rows.Add(us.User, us.Description, "", us.ExtAddr, us.Mac, false);
                    dataGridView1.Rows[i].Tag = us;
                }
            }
            dataGridView1.Sort(dataGridView1.Columns["nameDataGridViewTextBoxColumn"], System.ComponentModel.ListSortDirection.Ascending);
        }

        public void ClearGrid2()
        {
            Systems.Clear();
            dataGridView1.Rows.Clear();
        }

        /// <summary>
        /// Only the stored systems are re-read (mode 1); the discovery, direct and relay stages are
        /// not wired yet, so the status goes straight back to NotActive.
        /// </summary>
        public void RefreshMySystems(CConfigData c, int mode)
        {
            ConfigData = c;
            TerminateRequest = false;
            if (mode == 1)
                ParseUserSystems();
            DisplayMessage("Refresh through the discovery service is not available in this version.");
            if (SerivceStatusResoults_Event != null)
                SerivceStatusResoults_Event(ServiceStatus.NotActive);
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
                }
            }
            SetTimeColors();
        }

        /// <summary>
        /// Systems seen on the local network are shown in green.
        /// </summary>
        public void SetTimeColors()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                bool local = ((row.Cells["IntAddr"].Value as string) ?? "") != "";
                row.DefaultCellStyle.ForeColor = local ? Color.DarkGreen : SystemColors.ControlText;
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

        #region Launch (not wired yet)

        public void LaunchEXE(string user, string password, ExeType type, int screenFormat, bool checkLocal, CExistingGateways gateways)
        {
            NotAvailable(type == ExeType.TYPE_VIEWER ? "Starting the Viewer" : "Starting the Configurator", user);
        }

        public void LaunchEXE(CUserSystem us, string password, CExistingGateways gateways)
        {
            NotAvailable("Starting the Key Manager", us.User);
        }

        public void LaunchEXE(string user, string password, CExistingGateways gateways)
        {
            NotAvailable("Starting the Key Manager", user);
        }

        public void KeyManager(string password)
        {
            NotAvailable("Starting the Key Manager", GetCurrentUserName());
        }

        public void TestConnection(string user, string password, ExeType type, int screenFormat, bool checkLocal, CExistingGateways gateways)
        {
            NotAvailable("The connection test", user);
        }

        private void NotAvailable(string what, string user)
        {
            MessageBox.Show(what + " for \"" + user + "\" is not available in this version of g!Tools.", "g!Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
    }
}
