/*
 * A user control that hosts the shared service grid held by the config data, pairs it with a
 * gateway finder, and starts external tools for the system named in the combo box. The constructor
 * wires grid and finder events. Gateway found, update and drop events are forwarded into the grid
 * so its rows follow live gateways. Launch buttons pause the finder scan around each grid launch
 * call and hand over the finder's existing gateways. Events that may arrive on other threads are
 * sent back to the UI thread with Invoke before controls are touched. Closing or HideDispplay
 * stops both scans.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Diagnostics;
using SyroTix;

namespace gTools
{
    public partial class CHLService_Display : UserControl
    {
        public CHLService_Display(CConfigData c)
        {
            ConfigData = c;
            InitializeComponent();

            // The grid instance belongs to ConfigData, not to this control; it is added to panel2
            // here and removed again in Closing.
            uc_HLServiceGrid = ConfigData.uc_HLServiceGrid2;
            uc_HLServiceGrid.EnableSafetySave = false;

            panel2.Controls.Add(ConfigData.uc_HLServiceGrid2);

            // The grid is set to show the user's own systems in descending scan order before the
            // events are hooked and the gateway scan starts.
            uc_HLServiceGrid.DisplayMode = CHLServiceGrid.DisplayModeDefines.DISPLAY_MODE_MYSYSYEMS;
            uc_HLServiceGrid.ScanDirectionMode = CHLServiceGrid.ScanDirectionModeDefines.SCAN_DIRECTION_DESCENDING;
            uc_HLServiceGrid.ConfigData = ConfigData;
            uc_HLServiceGrid.SystemPasswordChanged_Event += uc_HLServiceGrid_SystemPasswordChanged_Event;
            uc_HLServiceGrid.SerivceStatusResoults_Event += uc_SerivceStatusResoults_Event;

            // Found and update events share one handler, and both push the gateway into the grid
            // through SetIPAddress2.
            uc_GatewayFinder.GatewayFound_Event += uc_GatewayUpdate_Event;
            uc_GatewayFinder.GatewayUpdate_Event += uc_GatewayUpdate_Event;
            uc_GatewayFinder.GatewayDrop_Event += uc_GatewayDropped_Event;
            uc_GatewayFinder.StartScan();
            uc_HLServiceGrid.SearchTextEnable_Event += new SearchTextEnable_Delegate(uc_SearchTextEnable_Event);
            // Search controls start disabled, showing the hint text, until the grid raises
            // SearchTextEnable_Event with true.
            UpdateSearchTextControls(false);
        }

        void uc_SearchTextEnable_Event(bool status)
        {
            UpdateSearchTextControls(status);
        }

        public void Closing()
        {
            // Both scans are stopped first. Then every handler added in the constructor is
            // removed, so the shared grid and the finder no longer call back into this control.
            uc_HLServiceGrid.StopScan();
            uc_GatewayFinder.StopScan();
            uc_HLServiceGrid.SystemPasswordChanged_Event -= uc_HLServiceGrid_SystemPasswordChanged_Event;
            uc_HLServiceGrid.SerivceStatusResoults_Event -= uc_SerivceStatusResoults_Event;
            uc_GatewayFinder.GatewayFound_Event -= uc_GatewayUpdate_Event;
            uc_GatewayFinder.GatewayUpdate_Event -= uc_GatewayUpdate_Event;
            uc_GatewayFinder.GatewayDrop_Event -= uc_GatewayDropped_Event;
            panel2.Controls.Remove(ConfigData.uc_HLServiceGrid2);
            // The tracer window gets CanClose set before Close, the same order used in
            // TracerDlg_KillApplication_Event.
            if (TracerDlg != null)
            {
                TracerDlg.CanClose = true;
                TracerDlg.Close();
            }
        }

        void uc_HLServiceGrid_SystemPasswordChanged_Event(string password)
        {
            // The password value itself is not used; the grid's current user name is copied into
            // the system combo box.
            SetSystem();
        }
        void uc_SerivceStatusResoults_Event(ServiceStatus status)
        {
            ServiceStatus_Handler(status);
        }


        private void bt_Refresh_Click(object sender, EventArgs e)
        {
            // Refresh stops the gateway scan, clears the grid and reloads the user's systems from
            // ConfigData; this method does not restart the scan.
            uc_GatewayFinder.StopScan();
            uc_HLServiceGrid.ClearGrid2();
            uc_HLServiceGrid.RefreshMySystems(ConfigData,0);
        }

        private void bt_Viewer_Click(object sender, EventArgs e)
        {


            // Only one viewer instance is allowed; if ConfigData reports it already running,
            // nothing is launched.
            if (ConfigData.AlreadyRunning("CRYSTALPAD"))
            {

                MessageBox.Show("Viewer is already running.", "Launch Error"
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            uc_GatewayFinder.PuaseScan();
            int conn = 0;
            // The connection mode is 2 when "Wide" (radioButton2, checked by default) is selected
            // and 0 for "Traditional". The local network flag comes from a hidden checkbox that
            // starts checked.
            if (radioButton2.Checked)
            {
                conn = 2;
            }
            else 
            {
                conn = 0;
            }
            uc_HLServiceGrid.LaunchEXE(cb_SelectedSystem.Text, tb_Password.Text, ExeType.TYPE_VIEWER, conn, cbCheckLocalNetwork.Checked, uc_GatewayFinder.ExistingGateways);
            uc_GatewayFinder.UnpuaseScan();
            
        }

        private void bt_Configurator_Click(object sender, EventArgs e)
        {

            uc_GatewayFinder.PuaseScan();
            // The configurator always passes mode 0 and a local network check of true, whatever
            // the radio buttons and checkbox say.
            uc_HLServiceGrid.LaunchEXE(cb_SelectedSystem.Text, tb_Password.Text, ExeType.TYPE_CONFIG,0,true, uc_GatewayFinder.ExistingGateways);
            uc_GatewayFinder.UnpuaseScan();
        }

        private void bt_KeyManager_Click(object sender, EventArgs e)
        {
            uc_GatewayFinder.PuaseScan();
            // This LaunchEXE overload takes no exe type or connection mode.
            uc_HLServiceGrid.LaunchEXE(cb_SelectedSystem.Text, tb_Password.Text, uc_GatewayFinder.ExistingGateways);
            uc_GatewayFinder.UnpuaseScan();
        }

        private void bt_KeyManager_Click3(object sender, EventArgs e)
        {
            // Only the password is passed to the grid's KeyManager, and the gateway scan is not
            // paused.
            uc_HLServiceGrid.KeyManager(tb_Password.Text);
        }

        private void uc_GatewayUpdate_Event(SyroTix.TGateway gateway)
        {


            uc_HLServiceGrid.SetIPAddress2(gateway);

        }

        private void uc_GatewayDropped_Event(string user)
        {

            // A drop event carries only the user name, which is handed to the grid's
            // DroppedGateway.
            uc_HLServiceGrid.DroppedGateway(user);

        }

        #region Display Handlers


        public void HideDispplay()
        {
            // Hiding stops both scans but keeps all event handlers attached and leaves the grid in
            // panel2.
            uc_HLServiceGrid.StopScan();
            uc_GatewayFinder.StopScan();
            this.Visible = false;
            uc_HLServiceGrid.EnableSafetySave = false;
        }

        public void UnhideDispplay()
        {
            uc_HLServiceGrid.DisplayMode = CHLServiceGrid.DisplayModeDefines.DISPLAY_MODE_MYSYSYEMS;
            // A control has one parent in WinForms, so adding the shared grid here moves it out of
            // whatever container held it.
            panel2.Controls.Add(ConfigData.uc_HLServiceGrid2);
            uc_GatewayFinder.StartScan();
            this.Visible = true;
        }

        private delegate void ServiceStatus_Callback(ServiceStatus status);
        void ServiceStatus_Handler(ServiceStatus status)
        {
            try
            {
                // Status events may come from a worker thread, so the method calls itself again
                // through Invoke on the UI thread. Any exception is swallowed here.
                if (this.tb_ServiceStatus.InvokeRequired)
                {
                    ServiceStatus_Callback d = new ServiceStatus_Callback(ServiceStatus_Handler);
                    this.Invoke(d, new object[] { status });
                }
                else
                {
                    // The three listed statuses show a message in the grid. Any other status
                    // updates the total label from the grid's Count; for example, a Count of 12
                    // shows "Total Systems = 12".
                    switch (status)
                    {
                        case ServiceStatus.DiscoveryStart:
                            uc_HLServiceGrid.DisplayMessage("Getting Discovery");
                            break;
                        case ServiceStatus.DirectStart:
                            uc_HLServiceGrid.DisplayMessage("Getting Direct");
                            break;
                        case ServiceStatus.SetConnectStatus2:
                            uc_HLServiceGrid.DisplayMessage("Processing Controllers Phase 1");
                            break;
                        default:
                            label1.Text = "Total Systems = " + uc_HLServiceGrid.Count.ToString();
                            break;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Handles setting the UX for search text controls.  if status is true then ux is enabled
        /// if false it is disabled for the system search feature.  When disabled the current text
        /// is kept and replaced by a hint message; when enabled the kept text is restored.
        /// </summary>
        /// <param name="status"></param>

        private delegate void UpdateSearchTextControls_Callback(bool status);
        private void UpdateSearchTextControls(bool status)
        {
            try
            {
                if (this.tb_SearchText.InvokeRequired)
                {
                    UpdateSearchTextControls_Callback d = new UpdateSearchTextControls_Callback(UpdateSearchTextControls);
                    this.Invoke(d, new object[] { status });
                }
                else
                {
                    const string SEARCH_UNAVAIL_MESSAGE = "Sort by System Name to enable search ...";
                    if(status)
                    {
                        tb_SearchText.Text = LastSearchText;
                    }
                    else
                    {
                        // The hint is checked before saving so that a repeated disable does not
                        // overwrite the kept text with the hint. For example, with "abc" typed,
                        // disable keeps "abc" and shows the hint, a second disable changes
                        // nothing, and enable restores "abc".
                        if(tb_SearchText.Text != SEARCH_UNAVAIL_MESSAGE)
                        {
                            LastSearchText = tb_SearchText.Text;
                            tb_SearchText.Text = SEARCH_UNAVAIL_MESSAGE;
                        }
                    }
                    
                    bt_SearchText.Enabled = status;
                    tb_SearchText.Enabled = status;

                }
            }
            catch { }
        }
        private void bt_HLDisp_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddress = "";
                CUserSystem us = uc_HLServiceGrid.GetSelectedGateway();
                if (us != null)
                {
                    if (us.ExtAddr.Length > 7)
                    {
                        int i = us.ExtAddr.IndexOf(':');
                        if (i > -1)
                        {
                            ipAddress = " /IP:" + us.ExtAddr.Substring(0, i);
                        }
                    }
                }    
                LaunchExecutable("HLRDISP.exe", ipAddress);
            }
            catch
            {
            }
        }

        private void bt_HLTrace_Click(object sender, EventArgs e)
        {
            try
            {

                string cmdLine = "";
                                     //make sure somone typed something in
                if (cb_SelectedSystem.Text.Length > 0)
                {
                    cmdLine = "/IP:" + cb_SelectedSystem.Text;
                }

                LaunchExecutable("HLTRACE.exe", cmdLine);

            }
            catch { }
        }
        #endregion

        private void bt_RemoteDesktop_Click(object sender, EventArgs e)
        {
            try
            {
                CUserSystem us = uc_HLServiceGrid.GetSelectedGateway();
                if (us != null)
                {
                    int i = us.ExtAddr.IndexOf(':');
                    string IpAddress = us.ExtAddr.Substring(0, i) + ":5001";
                    
                    string commandLine = "/V: \"" + IpAddress + "\"";
                    string executable = "C:\\WINDOWS\\SYSTEM32\\MSTSC.EXE";
                    ProcessStartInfo StartInfo = new ProcessStartInfo();
                    StartInfo.FileName = executable;
                    StartInfo.Arguments = commandLine;
                    Process newProcess = Process.Start(StartInfo);
                    newProcess.WaitForInputIdle();

                }

            }
            catch { }
        }
        private void LaunchExecutable(string filename, string commandLine)
        {
            // No separator is added between the folder and "Exe\\", so LocalgToolsFolder must end
            // with a backslash. The started process is not waited on.
            string applicationAndParams = ConfigData.LocalgToolsFolder + "Exe\\" + filename;
            ProcessStartInfo psInfo = new ProcessStartInfo() { FileName =  applicationAndParams,Arguments = commandLine };
            Process.Start(psInfo);
        }
        private void button1_Click(object sender, EventArgs e)
        {
            string searchText = tb_SearchText.Text;
            // This handler is wired to bt_SearchText and does the same as pressing Return in the
            // search box.
            uc_HLServiceGrid.SearchText(tb_SearchText.Text);
        }

        private void cb_SelectedSystem_DropDown(object sender, EventArgs e)
        {
            // The finder refills the combo box with its existing list each time the list is
            // opened.
            uc_GatewayFinder.GetExistingList(cb_SelectedSystem);
        }
        private void SetSystem()
        {
            SetSystem(uc_HLServiceGrid.GetCurrentUserName());
        }
        private delegate void SetSystem_Callback(string user);
        private void SetSystem(string user)
        {
            // Called from grid events, possibly off the UI thread, so the update is marshalled
            // through Invoke.
            if (cb_SelectedSystem.InvokeRequired)
            {
                SetSystem_Callback d = new SetSystem_Callback(SetSystem);
                this.Invoke(d, new object[] { user });
            }
            else
            {
                cb_SelectedSystem.Text = user;
            }
        }

        /// <summary>
        /// Opens the trace window for the named system, or brings the open one to it. The window
        /// connects by name through discovery; the system's local or external "address:port" is
        /// the fallback address.
        /// </summary>
        private void bt_RemoteTrace_Click(object sender, EventArgs e)
        {
            string user = cb_SelectedSystem.Text;
            CUserSystem us = uc_HLServiceGrid.GetSelectedGateway();
            string ip = "";
            // An address is taken only when the selected row's User matches the combo text.
            // IPAddress is used when it is longer than 5 characters, otherwise ExtAddr is used;
            // with no match the address stays empty.
            if (us != null && us.User == user)
                ip = us.IPAddress.Length > 5 ? us.IPAddress : us.ExtAddr;
            // Only one tracer window is kept, and later clicks retarget it through PopToTop.
            if (TracerDlg == null)
            {
                TracerDlg = new CHLService_Tracer(user, ip);
                TracerDlg.KillApplication_Event += TracerDlg_KillApplication_Event;
                TracerDlg.Show();
            }
            else
                TracerDlg.PopToTop(user, ip);
        }

        private void TracerDlg_KillApplication_Event()
        {
            if (TracerDlg != null)
            {
                TracerDlg.CanClose = true;
                TracerDlg.Close();
                TracerDlg.Dispose();
                // Clearing the field makes the next Remote Trace click create a new window.
                TracerDlg = null;
            }
        }





        private void tb_SearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                string searchText = tb_SearchText.Text;
                uc_HLServiceGrid.SearchText(tb_SearchText.Text);
                // SuppressKeyPress keeps the Return key from being passed on to the text box.
                e.SuppressKeyPress = true;
            }

        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            uc_GatewayFinder.PuaseScan();
            // The hidden test button runs TestConnection with the same fixed settings the
            // configurator uses.
            uc_HLServiceGrid.TestConnection(cb_SelectedSystem.Text, tb_Password.Text, ExeType.TYPE_CONFIG, 0, true, uc_GatewayFinder.ExistingGateways);
            uc_GatewayFinder.UnpuaseScan();

        }

        private void bt_RelayStatus_Click(object sender, EventArgs e)
        {

            // The relay status dialog opens modally only when ConfigData reports a network
            // connection; otherwise the click does nothing.
            if (ConfigData.NetworkConnectionExists())
            {

                CRelayStatus d = new CRelayStatus();
                d.ShowDialog();
            }
        }

        private void tb_Password_Enter(object sender, EventArgs e)
        {
            // Selecting all on entry makes typing replace the stored password rather than append
            // to it.
            tb_Password.SelectAll();
        }

    }
}
