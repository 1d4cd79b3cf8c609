/*
 * A hidden dialog that starts an external tool on a background thread. It then, for the
 * configurator type, asks a gateway connection control for system information. The constructor
 * stores the connection data and builds the controls, then subscribes to the server's download
 * events. Loading the form starts ExecuteWorker, which builds a command line from the gateway's
 * address, user and password and starts the program from the tools folder. Status lines from the
 * launch and from download events go into a list box. Writes from other threads are marshalled
 * back through Invoke.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using SyroTix;
using Microsoft.Win32.SafeHandles;

namespace gTools
{
	public class CHLService_LaunchExe : System.Windows.Forms.Form
	{
		ExeType FileType = ExeType.TYPE_CONFIG;
		string Password = "";
		string FileName = "";
		bool ExecuteAppl = true;
		const string MIN_VERSION = "4.0.488.0";
		const string PREF_VERSION = "4.0.623.0";
		const string MIN_VERSION_CONFIG = "4.0.590.0";
		const string MIN_VERSION_DUPHAND = "4.0.1059.0";

        [DllImport("kernel32.dll")] 
		static extern bool CreateProcess(string lpApplicationName, string lpCommandLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes,bool bInheritHandles, uint dwCreationFlags, IntPtr lpEnvironment, string lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation);

        [DllImport("kernel32.dll", EntryPoint="CreateNamedPipe", SetLastError=true)]
        public static extern SafeFileHandle CreateNamedPipe(string pipeName,uint dwOpenMode,uint dwPipeMode,uint nMaxInstances,uint nOutBufferSize,uint nInBufferSize,uint nDefaultTimeOut,IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", EntryPoint="ConnectNamedPipe", SetLastError=true)]
        public static extern int ConnectNamedPipe(SafeFileHandle hNamedPipe, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError=true)]
		static extern int DisconnectNamedPipe(int hNamedPipe);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern Boolean SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, Int32 X, Int32 Y, Int32 W, Int32 H, UInt32 uFlags);

		[DllImport("User32.dll", ExactSpelling=true, CharSet=CharSet.Auto)] 
        static extern bool MoveWindow(IntPtr hWnd, int x, int y, int cx, int cy, bool repaint);

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CHLService_LaunchExe));
			this.button1 = new System.Windows.Forms.Button();
			this.lb_Status = new System.Windows.Forms.ListBox();
			this.ExecuteWorker = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(212, 275);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(132, 32);
			this.button1.TabIndex = 0;
			this.button1.Text = "Exit";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// lb_Status
			// 
			this.lb_Status.FormattingEnabled = true;
			this.lb_Status.Location = new System.Drawing.Point(141, 29);
			this.lb_Status.Name = "lb_Status";
			this.lb_Status.Size = new System.Drawing.Size(274, 225);
			this.lb_Status.TabIndex = 1;
			// 
			// ExecuteWorker
			// 
			this.ExecuteWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ExecuteWorker_DoWork);
			// 
			// CHLService_LaunchExe
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(199)))), ((int)(((byte)(198)))));
			this.ClientSize = new System.Drawing.Size(556, 318);
			this.Controls.Add(this.lb_Status);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CHLService_LaunchExe";
			this.Opacity = 0D;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Connecting to g!Controller";
			this.Load += new System.EventHandler(this.CHLService_LaunchExe_Load);
			this.ResumeLayout(false);

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public string FoundLocal {
			get {
				return _FoundLocal ? Gateway.IPAddress : null;
			}
		}

		public string FoundSystemDescription {
			get {
				return _FoundSystemDecription ? Gateway.Description : null;
			}
		}

		public string FoundSystemVersion {
			get {
				return _FoundSystemVersion ? Gateway.Version : null;
			}
		}

		/// <summary>
		/// Sets the fields before InitializeComponent, so the switch below sees the requested type.
		/// The download handler is attached only after the list box exists.
		/// </summary>
		public CHLService_LaunchExe(CConfigData configData, CHLServer server, string password, CUserSystem gateway, ExeType type, int screenFormat, 
								bool checkLocalNetwork, CGateway_Connection uc, bool exe) 
		{
			ExecuteAppl = exe;
			uc_GetDescription = uc;
			CheckLocalNetwork = checkLocalNetwork;
			// Reading Handle creates the native window here. DisplayMessage relies on Invoke,
			// which needs that window when it is called from the worker thread.
			winHandle = this.Handle;
			ScreenFormat = screenFormat;
			Server = server;
			Password = password;
			Gateway = gateway;
			FileType = type;
			this.ConfigData = configData;
			
			// ExeType values other than these two leave FileName empty.
			switch (FileType) {
				case ExeType.TYPE_CONFIG:
					FileName = "HLCONFIG.EXE";
					this.Text = "Launching Configurator";
					break;
				case ExeType.TYPE_VIEWER:
					FileName = "CRYSTALPAD.EXE";
					this.Text = "Launching Panel";
					break;
			}

			InitializeComponent();

			Server.DownloadStatus += new DownloadStatus_Delegate(DownloadStatus_Hanlder);
		}

		/// <summary>
		/// Same steps as the constructor above, except ExecuteAppl is never assigned here, so it
		/// keeps its initializer value of true and the program is always launched.
		/// </summary>
		public CHLService_LaunchExe(CConfigData configData, CHLServer server, string password, CUserSystem gateway, ExeType type, int screenFormat, 
								bool checkLocalNetwork, CGateway_Connection uc) {
			uc_GetDescription = uc;
			CheckLocalNetwork = checkLocalNetwork;
			winHandle = this.Handle;
			ScreenFormat = screenFormat;
			Server = server;
			Password = password;
			Gateway = gateway;
			FileType = type;
			this.ConfigData = configData;

			switch (FileType) {
				case ExeType.TYPE_CONFIG:
					FileName = "HLCONFIG.EXE";
					this.Text = "Launching Configurator";
					break;
				case ExeType.TYPE_VIEWER:
					FileName = "CRYSTALPAD.EXE";
					this.Text = "Launching Panel";
					break;
			}

			InitializeComponent();

			Server.DownloadStatus += new DownloadStatus_Delegate(DownloadStatus_Hanlder);
		}
		
		/// <summary>
		/// The form stays fully transparent while the worker runs, so the user sees only the
		/// launched program.
		/// </summary>
		private void CHLService_LaunchExe_Load(object sender, System.EventArgs e) {
			this.Opacity = 0;
			ExecuteWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Pass and fail each add a new line to the list. A pending status overwrites the last line
		/// through DisplayMessage1, so progress updates do not pile up.
		/// </summary>
		private void DownloadStatus_Hanlder(FileStatus status, string message) {
                    if (status == FileStatus.DOWNLOAD_SUCCESS) {
                        DisplayMessage("   --> download pass");
                    }
                    else if (status == FileStatus.DOWNLOAD_FAIL) {
                        DisplayMessage("   --> download fail");
                    }
                    else if (status == FileStatus.DOWNLOAD_PENDING) {
                        DisplayMessage1(message);
                    }
	    }

	    /// <summary>
	    /// Stops a gateway scan that IsOnCheckLocalNetwork may have open, then closes this dialog
	    /// as cancelled.
	    /// </summary>
	    private void button1_Click(object sender, System.EventArgs e) {
            if (ScanningDialog != null) {
                ScanningDialog.Terminate();
            }
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on a worker thread, so every UI update below must go through DisplayMessage's
        /// Invoke. An IPAddress longer than five characters is taken as a usable local address and
        /// is passed with true. Otherwise ExtAddr is used with false, as it also is whenever
        /// ExecuteAppl is false.
        /// </summary>
        private void ExecuteWorker_DoWork(object sender, DoWorkEventArgs e) {
            LaunchExecutable();
            if (FileType == ExeType.TYPE_CONFIG) {
                if (ExecuteAppl) {
                    if (Gateway.IPAddress.Length > 5) {
                        uc_GetDescription.GetSystemInfo(Gateway.User, Gateway.IPAddress, Password, true);
                    }
                    else {
                        uc_GetDescription.GetSystemInfo(Gateway.User, Gateway.ExtAddr, Password, false);
                    }
                }
                else {
                    uc_GetDescription.GetSystemInfo(Gateway.User, Gateway.ExtAddr, Password, false);
                }
            }
        }

		private void LaunchExecutable() {
			if (ExecuteAppl) {
				string Folder = "";
                DisplayMessage("Launching executable");

                string arguments = "";

                // This window-size switch is kept for any ScreenFormat other than 0 or 2; for
                // example, 1 yields "/WNDDX:800 /WNDDY:480".
                string sizeArgument = "/WNDDX:800 /WNDDY:480";
                switch (ScreenFormat) {
                    case 0:
                        sizeArgument = "/SIZE:800X600";
                        break;
                    case 2:
                        sizeArgument = "/SIZE:800X480";
                        break;
                }
                if (Gateway.IPAddress.Length > 5) {
                    try {
                        string address = Gateway.IPAddress.Substring(0, Gateway.IPAddress.IndexOf(':')).Trim();
                        string port = Gateway.IPAddress.Substring(Gateway.IPAddress.IndexOf(':') + 1).Trim();
                        // In this form /USER receives the whole IPAddress string, port included.
                        arguments = string.Format("/SILENT {2:s} /USER:{0:s} /PASS:{1:s}", Gateway.IPAddress, Password, sizeArgument);
                    }
                    catch {
                        arguments = string.Format("/SILENT {2:s} /R /USER:{0:s} /PASS:{1:s}", Gateway.User, Password, sizeArgument);
                    }    
                }
                else {
                    arguments = string.Format("/SILENT {2:s} /R /USER:{0:s} /PASS:{1:s}", Gateway.User, Password, sizeArgument);
                }
                if (FileType == ExeType.TYPE_CONFIG) {
                    arguments = arguments + " /TYPE:1";
                }
                else {
                    arguments = arguments + " /TYPE:0"; 
                }
                // The folder is joined by plain concatenation, so LocalgToolsFolder must end with
                // a path separator.
                string strPath = ConfigData.LocalgToolsFolder + "Exe\\g!ConnectPro.exe"; 

                // Only CreateProcess receives the string with the leading space. The Process.Start
                // fallback is given arguments without it.
                string cmdLine = " " + arguments;
                STARTUPINFO si = new STARTUPINFO();
                PROCESS_INFORMATION pi = new PROCESS_INFORMATION();
                bool ret = false;
                try {
                    ret = CreateProcess(strPath, cmdLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref si, out pi);
                }
                catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException) {
                    // No kernel32 CreateProcess here (Mono on Linux): the same command line through Process.
                    try {
                        ret = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(strPath, arguments) { UseShellExecute = false }) != null;
                    }
                    catch (Exception start) {
                        DisplayMessage("   --> " + start.Message);
                    }
                }
			}
            // Ends the dialog on every path, including when ExecuteAppl is false and nothing was
            // started. The worker then goes on to the GetSystemInfo call in ExecuteWorker_DoWork.
            this.DialogResult = DialogResult.Cancel;
		}

        /// <summary>
        /// When called off the UI thread, it re-invokes itself on that thread. Any exception, for
        /// example from a form that is already closed, is swallowed, so a status line can be lost
        /// silently.
        /// </summary>
        private void DisplayMessage(string message) {
            try {
                if (lb_Status.InvokeRequired) {
                    DisplayMessage_Callback callback = new DisplayMessage_Callback(DisplayMessage);
                    this.Invoke(callback, new object[] { message });
                }
                else {
                    lb_Status.Items.Add(message);
                    lb_Status.Refresh();
                    this.Refresh();
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Replaces the last list entry only when there are at least two entries. With zero or one
        /// entry the message is dropped.
        /// </summary>
        private void DisplayMessage1(string message) {
            try {
                if (lb_Status.InvokeRequired) {
                    DisplayMessage_Callback callback = new DisplayMessage_Callback(DisplayMessage1);
                    this.Invoke(callback, new object[] { message });
                }
                else {
                    int lastIndex = lb_Status.Items.Count - 1;
                    if (lastIndex > 0) {
                        lb_Status.Items[lastIndex] = message;
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Shows the gateway scan modally. While it is open, ScanningDialog is kept in a field so
        /// the Exit button can terminate it. On success, the found address and port are written
        /// back as "address:port" and _FoundLocal is set, so FoundLocal returns that address. The
        /// dialog is disposed and cleared on both paths.
        /// </summary>
        private bool IsOnCheckLocalNetwork(string name) {
            ScanningDialog = new CMySystems_ScanGateways(name);
            ScanningDialog.ShowDialog();
            if (ScanningDialog.GatewayFound) {
                Gateway.IPAddress = ScanningDialog.Address + ":" + ScanningDialog.Port;
                _FoundLocal = true;
                ScanningDialog.Dispose();
                ScanningDialog = null;
                return true;
            }
            ScanningDialog.Dispose();
            ScanningDialog = null;
            return false;
        }
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ListBox lb_Status;
		private System.ComponentModel.BackgroundWorker ExecuteWorker;
		private CGateway_Connection uc_GetDescription;

		private delegate void DisplayMessage_Callback(string message);
		private System.ComponentModel.IContainer components;
		private CMySystems_ScanGateways ScanningDialog;

        /// <summary>
        /// Holds the handle read in the constructor.
        /// </summary>
        private IntPtr winHandle = new IntPtr();

        private CConfigData ConfigData;
        private CHLServer Server;
        private CUserSystem Gateway;
        private int ScreenFormat;
		
		/// <summary>
		/// Each flag gates the matching Found property; while a flag is false, that property
		/// returns null.
		/// </summary>
		bool _FoundLocal = false;
		bool _FoundSystemDecription = false;
		bool _FoundSystemVersion = false;
		bool CheckLocalNetwork = false;
	}
}
