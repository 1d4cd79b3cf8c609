/*
 * Hosts a shared service grid taken from the configuration data, plus a gateway finder whose
 * found, update and drop events feed gateway details into that grid. Load attaches the grid,
 * parses the user's systems and starts scanning; later actions that change the grid (refresh,
 * import, remove, notes edit) stop or pause the scan first and restart it afterwards. The launch
 * buttons pass the combo box text, the password box text and the finder's known gateways to the
 * grid. Status and password callbacks may arrive off the UI thread, so they are re-invoked on it.
 * Closing and HideDispplay unsubscribe and stop scanning, and the selected system name is kept
 * between sessions in a one-line settings file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ElanCommunicationSystem;
using ElanSystem;
using SyroTix;
using ICSharpCode.SharpZipLib.Zip;

namespace gTools
{
	public partial class CMySystems_Display : System.Windows.Forms.UserControl
	{
        #region Declarations

        /// <summary>
        /// Set by the constructor. It supplies the grid instance and the local folder that holds
        /// the settings file.
        /// </summary>
        CConfigData ConfigData;
        /// <summary>
        /// Delegate types that let SetSystem and UpdateSystemTotals call themselves again on the UI
        /// thread through Invoke.
        /// </summary>
        private delegate void SetSystem_Callback(string user);
        private delegate void UpdateSystemTotals_Callback();

        /// <summary>
        /// Native entry point. Both strings are marshalled as ANSI null-terminated strings using
        /// the cdecl convention, and the result is a raw pointer that the caller must marshal
        /// itself.
        /// </summary>
        [DllImport("HomeLogic_C.dll", EntryPoint = "Encrypter", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr Encrypter(	[MarshalAs(UnmanagedType.LPStr)]string pcPassword,
			[MarshalAs(UnmanagedType.LPStr)]string pcChallenge);

        /// <summary>
        /// Same native library and convention, taking an integer index and returning a raw pointer.
        /// </summary>
        [DllImport("HomeLogic_C.dll", EntryPoint = "EncrypterValue", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr EncrypterValue(	int index);

        /// <summary>
        /// Native call taking user, IP and password as ANSI strings plus an integer type, with no
        /// return value.
        /// </summary>
        [DllImport("HomeLogic_C.dll", EntryPoint = "Launcher", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Launcher(	[MarshalAs(UnmanagedType.LPStr)]string pcUser,
			[MarshalAs(UnmanagedType.LPStr)]string pcIP,
			[MarshalAs(UnmanagedType.LPStr)]string pcPassword, int iType);

        #endregion


		/// <summary>
		/// The finder events are subscribed once here, with found and update both routed to the
		/// same handler. HideDispplay removes them and UnhideDispplay adds them again, so these
		/// pairs must stay balanced or handlers will fire twice.
		/// </summary>
		public CMySystems_Display(CConfigData c)
		{
            ConfigData = c;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            uc_GatewayFinder.GatewayFound_Event     += new Gateway_Delegate(uc_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayUpdate_Event    += new Gateway_Delegate(uc_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayDrop_Event      += new Gateway_Dropped_Delegate(uc_GatewayDropped_Event);
		}

        /// <summary>
        /// The grid is not built by the designer; it is taken from ConfigData here and added to
        /// panel2. Scanning starts only at the end, after the grid is assigned and parsed, because
        /// the finder handlers write into the grid.
        /// </summary>
        private void CMySystems_Display_Load(object sender, EventArgs e)
        {
            uc_HLServiceGrid = ConfigData.uc_HLServiceGrid;

            panel2.Controls.Add(uc_HLServiceGrid);
            // UnhideDispplay sets DisplayMode back to 1, so both paths leave the grid in the same
            // mode.
            uc_HLServiceGrid.DisplayMode = 1;
            uc_HLServiceGrid.ConfigData = ConfigData;
            uc_HLServiceGrid.ScanDirectionMode = 1;


            uc_HLServiceGrid.SystemPasswordChanged_Event    += new SystemPasswordChanged_Delegate(uc_HLServiceGrid_SystemPasswordChanged_Event);
            uc_HLServiceGrid.SerivceStatusResoults_Event    += new SerivceStatusResoults_Delegate(ServiceStatus_Handler);
            uc_HLServiceGrid.NotesEdit_Event                += new NotesEdit_Delegate(NotesEdit_Handler);
            uc_HLServiceGrid.RemoveSystem_Event             += new RemoveSystem_Delegate(RemoveSystem_Handler);

            // The grid is filled before the total is shown, so the label reflects the parsed
            // count.
            uc_HLServiceGrid.ParseUserSystems();
            label1.Text = "Total Systems = " + uc_HLServiceGrid.Count.ToString();

            uc_GatewayFinder.StartScan();

        }

        /// <summary>
        /// Stops the scan so finder events cannot update rows while one is being removed, then
        /// restarts it and refreshes the total through the thread-checked helper.
        /// </summary>
        private void RemoveSystem_Handler()
        {
            uc_GatewayFinder.StopScan();
            uc_HLServiceGrid.RemoveSystem_Handler();
            uc_GatewayFinder.StartScan();
            UpdateSystemTotals();
        }

        /// <summary>
        /// Uses the same stop, change and restart pattern as RemoveSystem_Handler, without a total
        /// update.
        /// </summary>
        private void NotesEdit_Handler()
        {
            uc_GatewayFinder.StopScan();
            uc_HLServiceGrid.NotesEdit_Handler();
            uc_GatewayFinder.StartScan();
        }

		/// <summary>
		/// Scanning stops first so no gateway event arrives during teardown. Because the grid
		/// belongs to ConfigData, it is removed from panel2 rather than left as a child, which
		/// keeps it from being disposed along with this control. The selected system is saved last.
		/// </summary>
		public void Closing()
		{
            uc_GatewayFinder.StopScan();

            uc_HLServiceGrid.SystemPasswordChanged_Event    -= new SystemPasswordChanged_Delegate(uc_HLServiceGrid_SystemPasswordChanged_Event);
            uc_HLServiceGrid.SerivceStatusResoults_Event    -= new SerivceStatusResoults_Delegate(ServiceStatus_Handler);

            uc_GatewayFinder.GatewayFound_Event             -= new Gateway_Delegate(uc_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayUpdate_Event            -= new Gateway_Delegate(uc_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayDrop_Event              -= new Gateway_Dropped_Delegate(uc_GatewayDropped_Event);

            uc_HLServiceGrid.SafetySave();

            panel2.Controls.Remove(ConfigData.uc_HLServiceGrid);
            // CloseRunning matches on a substring of the process name, so any process whose name
            // contains one of these strings is killed.
            CloseRunning("CRYSTALPAD");
            CloseRunning("HLCONFIG");
            CloseRunning("HLRDISP");
            CloseRunning("HLTRACE");

            SaveSettings();
		}

        /// <summary>
        /// Ignores the new password; SetSystem reads the current user from the grid and shows it in
        /// the combo box.
        /// </summary>
        private void uc_HLServiceGrid_SystemPasswordChanged_Event(string password)
        {
            SetSystem();
        }

		/// <summary>
		/// Does nothing when the grid holds no systems. The current user name is captured before
		/// the refresh and selected again afterwards. If that user is no longer found, the
		/// parameterless overload picks a selection instead.
		/// </summary>
		private void bt_Refresh_Click(object sender, System.EventArgs e)
		{
            if (uc_HLServiceGrid.NumberOfSystems() > 0)
            {
                uc_GatewayFinder.StopScan();
                string user = uc_HLServiceGrid.GetCurrentUserName();

                uc_HLServiceGrid.RefreshMySystems(ConfigData, 1);
                if (uc_HLServiceGrid.SetSelectedGateway(user) == false)
                {
                    uc_HLServiceGrid.SetSelectedGateway();
                }
                // NotActive falls to the default branch, which re-enables both panels and updates
                // the total.
                ServiceStatus_Handler(ServiceStatus.NotActive);
                uc_GatewayFinder.StartScan();
            }
		}


        /// <summary>
        /// Can be called from a grid event on another thread. In that case it re-invokes itself
        /// synchronously on the UI thread. The four start statuses disable updates, and any other
        /// status re-enables them and refreshes the count. Both panels follow EnableUpdates, so
        /// refresh and launch are unavailable while a scan phase runs. Any exception is discarded,
        /// which leaves the panels as they were.
        /// </summary>
        private void ServiceStatus_Handler(ServiceStatus status)
        {
            try
            {
                if (panel4.InvokeRequired)
                {
                    var d = new SerivceStatusResoults_Delegate(ServiceStatus_Handler);
                    this.Invoke(d, new object[] { status });
                }
                else
                {
                    switch (status)
                    {
                        case ServiceStatus.DiscoveryStart:
                            uc_HLServiceGrid.EnableUpdates = false;
                            uc_HLServiceGrid.DisplayMessage("Getting Discovery");
                            break;

                        case ServiceStatus.DirectStart:
                            uc_HLServiceGrid.EnableUpdates = false;
                            uc_HLServiceGrid.DisplayMessage("Getting Direct");
                            break;

                        case ServiceStatus.Relay1Start:
                            uc_HLServiceGrid.EnableUpdates = false;
                            break;

                        case ServiceStatus.Relay2StartNoClear:
                            uc_HLServiceGrid.EnableUpdates = false;
                            break;

                        default:
                            uc_HLServiceGrid.EnableUpdates = true;
                            label1.Text = "Total Systems = " + uc_HLServiceGrid.Count.ToString();
                            break;

                    }
                    panel4.Enabled = uc_HLServiceGrid.EnableUpdates;
                    panel3.Enabled = uc_HLServiceGrid.EnableUpdates;
                }
            }
			catch
			{
			}
        }

		/// <summary>
		/// Replaces each character that Path reports as invalid with an underscore. For example, on
		/// Windows "Site:1" becomes "Site_1".
		/// </summary>
		private string ReplaceInvalidFileNameChars( string fileName )
		{
            foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(invalidFileNameChar, '_');
            }
			return fileName;
		}

		/// <summary>
		/// Refuses to start a second viewer instance. The scan is paused rather than stopped during
		/// the launch. The scale is 2 when the Wide option is checked and 0 otherwise.
		/// </summary>
		void bt_Viewer_Click(object sender, EventArgs e)
		{
            if (ConfigData.AlreadyRunning("CRYSTALPAD"))
            {
                MessageBox.Show("Viewer is already running.", "Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            uc_GatewayFinder.PuaseScan();
            int scale = 0;
            if (radioButton2.Checked)
                scale = 2;
            uc_HLServiceGrid.LaunchEXE(cb_SelectedSystem.Text, tb_Password.Text, ExeType.TYPE_VIEWER, scale, cbCheckLocalNetwork.Checked, uc_GatewayFinder.ExistingGateways);
            uc_GatewayFinder.UnpuaseScan();
		}
        
		/// <summary>
		/// Unlike the viewer, there is no already-running check here, and the scale is always 0.
		/// </summary>
		void bt_Configurator_Click(object sender, EventArgs e)
		{
            uc_GatewayFinder.PuaseScan();
            uc_HLServiceGrid.LaunchEXE(cb_SelectedSystem.Text, tb_Password.Text, ExeType.TYPE_CONFIG, 0, cbCheckLocalNetwork.Checked, uc_GatewayFinder.ExistingGateways);
            uc_GatewayFinder.UnpuaseScan();
		}

		/// <summary>
		/// Tries to select the gateway by the typed name. If a system object is found it is
		/// launched directly; otherwise the name-based overload is used.
		/// </summary>
		void bt_KeyManager_Click(object sender, EventArgs e)
		{
            uc_GatewayFinder.PuaseScan();
            uc_HLServiceGrid.SetSelectedGateway(cb_SelectedSystem.Text);
            CUserSystem us = uc_HLServiceGrid.GetSelectedGateway();
            if (us != null)
                uc_HLServiceGrid.LaunchEXE(us, tb_Password.Text, uc_GatewayFinder.ExistingGateways);
            else
                uc_HLServiceGrid.LaunchEXE(cb_SelectedSystem.Text, tb_Password.Text, uc_GatewayFinder.ExistingGateways);
            uc_GatewayFinder.UnpuaseScan();
		}


		/// <summary>
		/// Takes a snapshot of all processes, then consumes the list from the front. An exception
		/// for one process, such as one that already exited or cannot be accessed, is ignored, and
		/// each kill waits up to 1000 ms. String.Contains is case-sensitive.
		/// </summary>
		private bool CloseRunning(string name)
		{

            List<Process> p = new List<Process>();

            foreach (Process pTemp in Process.GetProcesses())
            {
                p.Add(pTemp);
            }


            while (p.Count > 0)
            {
                Process pTemp = p[0];
                p.RemoveAt(0);

                try
                {
                    if (pTemp.ProcessName.Contains(name))
                    {
                        pTemp.Kill();
                        pTemp.WaitForExit(1000);
                    }
                }
                catch
                {
                }
            }

			return false;

		}


        /// <summary>
        /// Reuses the click handler with null sender and arguments, which the handler never reads.
        /// </summary>
        public void RefreshMySystems()
        {
            bt_Refresh_Click(null, null);
        }

        /// <summary>
        /// Both found and update events arrive here and pass the gateway to the grid.
        /// </summary>
        void uc_GatewayUpdate_Event(TGateway gateway)
        {
            uc_HLServiceGrid.SetIPAddress2(gateway);
        }
        void uc_GatewayDropped_Event(string user)
        {
            uc_HLServiceGrid.DroppedGateway(user);
        }

        /// <summary>
        /// Removes the same handlers as Closing but neither saves nor detaches the grid. It must be
        /// paired with UnhideDispplay, which adds them back.
        /// </summary>
        public void HideDispplay()
        {
            uc_GatewayFinder.StopScan();
            uc_HLServiceGrid.SystemPasswordChanged_Event    -= new SystemPasswordChanged_Delegate(uc_HLServiceGrid_SystemPasswordChanged_Event);
            uc_HLServiceGrid.SerivceStatusResoults_Event    -= new SerivceStatusResoults_Delegate(ServiceStatus_Handler);
            uc_GatewayFinder.GatewayFound_Event             -= new Gateway_Delegate(uc_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayUpdate_Event            -= new Gateway_Delegate(uc_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayDrop_Event              -= new Gateway_Dropped_Delegate(uc_GatewayDropped_Event);

            this.Visible = false;
        }

        public void UnhideDispplay()
        {
            uc_HLServiceGrid.DisplayMode = 1;
            uc_HLServiceGrid.SystemPasswordChanged_Event    += new SystemPasswordChanged_Delegate(uc_HLServiceGrid_SystemPasswordChanged_Event);
            uc_HLServiceGrid.SerivceStatusResoults_Event    += new SerivceStatusResoults_Delegate(ServiceStatus_Handler);

            uc_GatewayFinder.GatewayFound_Event             += new Gateway_Delegate(uc_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayUpdate_Event            += new Gateway_Delegate(uc_GatewayUpdate_Event);
            uc_GatewayFinder.GatewayDrop_Event              += new Gateway_Dropped_Delegate(uc_GatewayDropped_Event);
            // Time colours are set before scanning resumes.
            uc_HLServiceGrid.SetTimeColors();
            uc_GatewayFinder.StartScan();
            this.Visible = true;
        }


        /// <summary>
        /// Each time the list opens, the total is refreshed and the finder fills the combo box with
        /// its known gateways.
        /// </summary>
        private void cb_SelectedSystem_DropDown(object sender, EventArgs e)
        {
            label1.Text = "Total Systems = " + uc_HLServiceGrid.Count.ToString();
            uc_GatewayFinder.GetExistingList(cb_SelectedSystem);
        }


        #region Setting

        private void SetSystem()
        {
            SetSystem(uc_HLServiceGrid.GetCurrentUserName());
        }

        /// <summary>
        /// Re-invokes on the UI thread when needed, then shows the user and refreshes the total.
        /// </summary>
        private void SetSystem(string user)
        {
            if (cb_SelectedSystem.InvokeRequired)
            {
                var d = new SetSystem_Callback(SetSystem);
                this.Invoke(d, new object[] { user });
            }
            else
            {
                cb_SelectedSystem.Text = user;
                label1.Text = "Total Systems = " + uc_HLServiceGrid.Count.ToString();
            }
        }
        /// <summary>
        /// Thread check uses the combo box; any control on this UI thread would give the same
        /// answer.
        /// </summary>
        private void UpdateSystemTotals()
        {
            if (cb_SelectedSystem.InvokeRequired)
            {
                var d = new UpdateSystemTotals_Callback(UpdateSystemTotals);
                this.Invoke(d, new object[] { });
            }
            else
            {
                label1.Text = "Total Systems = " + uc_HLServiceGrid.Count.ToString();
            }
        }

        /// <summary>
        /// Save selected system to settings file
        /// </summary>
        private void SaveSettings()
        {
            // The file name is appended directly, so LocalgToolsFolder must already end with a
            // path separator.
            string current = ConfigData.LocalgToolsFolder + "MySystemSettings.cfg";
            // FileMode.Create truncates any existing file. The single line written is "User  :"
            // followed by the name; GetSettings splits at the first colon, so the spacing is not
            // significant.
            FileStream fs = new FileStream(current, FileMode.Create, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs);
            writer.BaseStream.Seek(0, SeekOrigin.Begin);

            writer.WriteLine("User  :{0}", cb_SelectedSystem.Text);

            writer.Flush();
            fs.Close();
        }



        /// <summary>
        /// Read selected system from settings file
        /// </summary>
        public void GetSettings()
        {
            // user stays empty if no matching line exists; when several lines match, the last one
            // wins.
            string user = "";

            string current = ConfigData.LocalgToolsFolder + "MySystemSettings.cfg";
            if (File.Exists(current) == false)
                return;
            
            FileStream fs = new FileStream(current, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fs, System.Text.Encoding.Default);
            reader.BaseStream.Seek(0, SeekOrigin.Begin);


            string ss = "";
            while ((ss = reader.ReadLine()) != null)
            {
                if (ss.StartsWith("User"))
                {
                    int index = ss.IndexOf(':');
                    if (index > -1)
                    {
                        // Everything after the first colon is kept, so a name that itself contains
                        // colons survives. For example, "User  :A:B" yields "A:B".
                        user = ss.Substring(index + 1);

                    }
                }
            }

            fs.Close();
            // An empty name means nothing was stored, so the current selection is left unchanged.
            if (user != "")
            {
                uc_HLServiceGrid.SetSelectedGateway(user);
                SetSystem(user);
            }
        }
        #endregion

        /// <summary>
        /// Tests a connection as the config type with scale 0, always passing true for the local
        /// network check instead of the checkbox value.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            uc_GatewayFinder.PuaseScan();
            uc_HLServiceGrid.TestConnection(cb_SelectedSystem.Text, tb_Password.Text, ExeType.TYPE_CONFIG, 0, true, uc_GatewayFinder.ExistingGateways);
            uc_GatewayFinder.UnpuaseScan();
        }

        /// <summary>
        /// The dialog's last argument is 0 here and 1 in bt_Import_Click; nothing is reloaded after
        /// this dialog.
        /// </summary>
        private void bt_Export_Click(object sender, EventArgs e)
        {
            CImportExport importExportForm = new CImportExport(ConfigData, DisplayType.MySystemOverview, "", 0);
            importExportForm.ShowDialog();
        }

        /// <summary>
        /// Only an OK result reloads the systems. The reload runs with the scan stopped, and
        /// NotActive then re-enables the panels and updates the total.
        /// </summary>
        private void bt_Import_Click(object sender, EventArgs e)
        {
            CImportExport importExportForm = new CImportExport(ConfigData, DisplayType.MySystemOverview, "", 1);
            if (importExportForm.ShowDialog() == DialogResult.OK)
            {
                uc_GatewayFinder.StopScan();
                uc_HLServiceGrid.ParseUserSystems();
                ServiceStatus_Handler(ServiceStatus.NotActive);
                uc_GatewayFinder.StartScan();
            }
        }

        /// <summary>
        /// ActionRequested 0 repeats the export flow and 1 repeats the import flow, including its
        /// reload; any other value does nothing.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            CMySystems_Options options = new CMySystems_Options();
            options.ShowDialog();

            switch (options.ActionRequested)
            {
                case 0:
                    CImportExport importExportForm1 = new CImportExport(ConfigData, DisplayType.MySystemOverview, "", 0);
                    importExportForm1.ShowDialog();

                    break;

                case 1:
                    CImportExport importExportForm2 = new CImportExport(ConfigData, DisplayType.MySystemOverview, "", 1);
                    if (importExportForm2.ShowDialog() == DialogResult.OK)
                    {
                        uc_GatewayFinder.StopScan();
                        uc_HLServiceGrid.ParseUserSystems();
                        ServiceStatus_Handler(ServiceStatus.NotActive);
                        uc_GatewayFinder.StartScan();
                    }
                    break;
            }
            
        }

        /// <summary>
        /// Selecting all on entry means that typing replaces the stored password rather than
        /// appending to it.
        /// </summary>
        private void tb_Password_Enter(object sender, EventArgs e)
        {
            tb_Password.SelectAll();
        }

	}
}
