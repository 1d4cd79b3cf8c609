/*
 * Main window of the application. On load it registers the user when a network host can be
 * reached, then builds the shared CConfigData and passes it to the navigator, the list tree and a
 * CDisplayHandler that draws into the working panel. It then checks library status, either right
 * away or through a completion event. The navigator's SetFile_Event switches the active display
 * and resizes the splitter to match the list tree's visibility. A WMI watcher started in the
 * constructor closes the form on suspend or resume, and closing tears down the displays and the
 * manual library.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Management;
using System.Net.Sockets;
using System.Drawing;

using SyroTix;
using HLUserRegistration;
using ElanSystem;
using ElanHomeSystems.Utilities;
using HLUtilities;

namespace gTools
{
    public class Form1 : Form
    {

        /// <summary>
        /// Stays -1 unless a network connection was found on load and registration ran; the value
        /// is copied into ConfigData.UserID either way.
        /// </summary>
        private int UserID = -1;
        private CDisplayHandler DisplayHandler;
        private CUniversalCommands UniversalCommands = new CUniversalCommands();
        private CConfigData ConfigData;

        private ICommunicator communicatorCurrent;
        /// <summary>
        /// Created at the start of Form1_Load, so it is still null while the constructor runs; it
        /// guards the assignment of communicatorCurrent.
        /// </summary>
        private object lockCommunicator; 
        private ManagementEventWatcher managementEventWatcher;
        /// <summary>
        /// Labels for power events, keyed by the string form of the event value; values not listed
        /// are printed as their raw text.
        /// </summary>
        private readonly Dictionary<string, string> powerValues = 
            new Dictionary<string, string> { { "4","Entering Suspend" },
                                             { "7","Resume from Suspend" },
                                             { "10","Power Status Change" },  
                                             { "11","OEM Event" },
                                             { "18","Resume Automatic" } };

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pn_WorkingArea;
        private CListTree uc_ListTree;
        private CMainNavigator uc_MainNavigation;
        private System.Windows.Forms.ImageList StatusImages;
        private System.Windows.Forms.Splitter sp_MainSplitter;

        /// <summary>
        /// Designer setup and the power watcher share one try, so a failure in either is only
        /// logged and construction itself never throws.
        /// </summary>
        public Form1()
        {
            try
            {
                InitializeComponent();
                InitPowerEvents();
            }
            catch
            {
                Logger.Log("Initialization error");
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            TSplash.ShowSplash(200, 1);
            lockCommunicator = new object();
            bool Error = false;
            string ErrorMessage = "";

            // Registration is attempted only when the reachability probe succeeds; otherwise
            // UserID keeps -1.
            if (NetworkConnectionExists())
            {
                UserRegistration registration = new UserRegistration(null, null);

                lock (lockCommunicator)
                {
                    communicatorCurrent = registration;
                }

                try
                {
                    if (registration.RegistrationNeeded())
                    {
                        registration.RegisterUser();
                    }
                }
                catch (Exception ex)
                {
                    Error = true;
                    ErrorMessage = ex.Message;
                }

                // Cancel and the ID read run whether or not registration threw, and the error
                // dialog comes only after the registration object has been cancelled.
                registration.Cancel();
                UserID = registration.ID;
                
                if (Error)
                {
                    ErrorForm errorForm = new ErrorForm(ErrorMessage);
                    errorForm.ShowDialog();
                }
            }
            // ConfigData must exist before the navigator, list tree and DisplayHandler receive it;
            // the list tree is passed to its constructor and is also given the ConfigData below.
            ConfigData = new CConfigData(uc_ListTree);
            TSplash.SetCheck();
            ConfigData.UserID = UserID;
            uc_MainNavigation.ConfigData = ConfigData;
            ConfigData.uc_MainNavigation = uc_MainNavigation;
            this.Text = "Brightway Automation g!Tools ( ";
            this.Text += "Version - " + Application.ProductVersion + " ) - Press F1 for Help";                                 //Get the application Version
            Logger.Log("g!Tools Started here...");  
            DisplayHandler = new CDisplayHandler(pn_WorkingArea, UniversalCommands, ConfigData, StatusImages, uc_ListTree, uc_MainNavigation);
            uc_ListTree.ConfigData = ConfigData;
            uc_ListTree.StatusImages = StatusImages;
            // SetFile_Handler dereferences DisplayHandler, so the subscription comes only after
            // DisplayHandler is built.
            uc_MainNavigation.SetFile_Event += new SelectedDisplay(SetFile_Handler);
            DisplayHandler.KillApplication_Event += new KillApplication_Delegate(KillApplication_Handler);
            ConfigData.ManualLibrary.SortMode = LibrarySortingType.ModelName;
            uc_MainNavigation.StartupDisplay();

            // One branch starts a check whose result arrives through
            // LibraryVersion_ResultsUpdateComplete_Event, which then sets the status, fades the
            // splash and loads settings. The other branch does those same three steps here with
            // the result of CheckLibraryStatus2. The subscription is made before
            // CheckLibraryStatus so that a completion raised during that call is not missed.
            if (TSplash.GetCheck())
            {
                ConfigData.NIC_Detection();
                DisplayHandler.RefreshMySystems();
                ConfigData.LibraryVersion_ResultsUpdateComplete_Event += new LibraryVersion_ResultsUpdateComplete_Delegate(LibraryVersion_ResultsUpdateComplete_Event);
                ConfigData.CheckLibraryStatus();
            }
            else
            {
                bool Result = ConfigData.CheckLibraryStatus2();
                // Any library reporting missing files forces a false status even when the check
                // passed; IconLibrary is not part of this test.
                if (ConfigData.ManualLibrary.AnyMissingFiles() || ConfigData.FirmwareLibrary.AnyMissingFiles() || ConfigData.LanguageLibrary.AnyMissingFiles() || ConfigData.IRLibrary.AnyMissingFiles() || ConfigData.SerialLibrary.AnyMissingFiles() || ConfigData.HelpLibrary.AnyMissingFiles())
                {
                    Result = false;
                }
                uc_MainNavigation.SetupdateStatus(Result);
                TSplash.Fadeout();
                DisplayHandler.GetSettings();
            }
            uc_ListTree.SetBitmaps();
        }

        /// <summary>
        /// The WMI watcher is stopped first so no power event queues another Close during teardown;
        /// the active display is then cleared before all displays are destroyed.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopPowerEvents();
            DisplayHandler.SetActiveDisplay(DisplayType.None);
            DisplayHandler.DistroyAll();
            ConfigData.ManualLibrary.CloseLibrary();
        }

        /// <summary>
        /// Runs on the navigator's SetFile_Event. After the display switch, a visible list tree
        /// gets a 7-pixel, enabled, pale yellow splitter; otherwise the splitter shrinks to a
        /// disabled 1-pixel line in the control colour.
        /// </summary>
        private void SetFile_Handler(DisplayType displayType)
        {
            DisplayHandler.SetActiveDisplay(displayType);

            if (uc_ListTree.Visible)
            {
                sp_MainSplitter.Width = 7;
                sp_MainSplitter.Enabled = true;
                sp_MainSplitter.BackColor = Color.FromArgb(255, 255, 192);
            }
            else
            {
                sp_MainSplitter.Width = 1;
                sp_MainSplitter.Enabled = false;
                sp_MainSplitter.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Raised by DisplayHandler; closing the form goes through Form1_FormClosing, so the normal
        /// cleanup still runs.
        /// </summary>
        private void KillApplication_Handler()
        {
            this.Close();
        }

        /// <summary>
        /// Keeps the navigator at least 123 pixels wide, its designer width; for example, a resize
        /// to 100 is pushed back to 123.
        /// </summary>
        private void uc_MainNavigation_Resize(object sender, EventArgs e)
        {
            if (uc_MainNavigation.Width < 123)
            {
                uc_MainNavigation.Width = 123;
            }
        }

        /// <summary>
        /// Keeps the list tree at least 250 pixels wide, its designer width.
        /// </summary>
        private void uc_ListTree_Resize(object sender, EventArgs e)
        {
            if (uc_ListTree.Width < 250)
            {
                uc_ListTree.Width = 250;
            }
        }

        /// <summary>
        /// Completion callback for CheckLibraryStatus. Result starts true and turns false when the
        /// application version check fails, when any library is out of date (which also starts
        /// downloading the library XML files), or when any library has missing files. Exceptions
        /// from the version queries are swallowed, which leaves Result as it was set so far.
        /// </summary>
        private void LibraryVersion_ResultsUpdateComplete_Event()
        {
            bool Result = true;

            try
            {
                if (!ConfigData.GetLibraryVersionResult(LibraryType.Application))
                {
                    Result = false;
                }
                else
                {
                    int OutDateCount = ConfigData.GetNumberOfOutDateLibraries();
                    if (OutDateCount > 0)         //Any library not UpToDate?
                    {
                        Result = false;
                        ConfigData.DownloadLibraryXMLFiles();
                    }
                }
            }
            catch
            {
            }

            // IconLibrary is created on demand because the missing-files test below dereferences
            // it.
            if (ConfigData.IconLibrary == null)
            {
                ConfigData.InitializeLibrary(DisplayType.Icon);
            }
            if (ConfigData.ManualLibrary.AnyMissingFiles() || ConfigData.FirmwareLibrary.AnyMissingFiles() || ConfigData.LanguageLibrary.AnyMissingFiles() || ConfigData.IRLibrary.AnyMissingFiles() || ConfigData.SerialLibrary.AnyMissingFiles() || ConfigData.IconLibrary.AnyMissingFiles() || ConfigData.HelpLibrary.AnyMissingFiles())
            {
                Result = false;
            }
            uc_MainNavigation.SetupdateStatus(Result);
            // Removing a newly built delegate works because delegates compare by target and
            // method, so a later CheckLibraryStatus call does not run this handler unless it is
            // subscribed again.
            ConfigData.LibraryVersion_ResultsUpdateComplete_Event -= new LibraryVersion_ResultsUpdateComplete_Delegate(LibraryVersion_ResultsUpdateComplete_Event);
            TSplash.Fadeout();
            DisplayHandler.GetSettings();
        }

        /// <summary>
        /// Opens the help file at DisplayHandler.HelpPage, then queues MoveHelpWindow with
        /// BeginInvoke so it runs after ShowHelp returns, placing the help window at 0,0 with a
        /// size of 800 by 600.
        /// </summary>
        private void Form1_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Logger.Log("Help1 = " + DisplayHandler.HelpPage);
            Help.ShowHelp(this, ConfigData.LocalHelpFolder + @"Files\g!Tools.chm", DisplayHandler.HelpPage);
            MethodInvoker bw=() =>
                                Utils.MoveHelpWindow(new Rectangle(0, 0, 800, 600));
            BeginInvoke(bw);
        }

        /// <summary>
        /// Mono raises HelpRequested for F1 on the focused control only, never on its form, so F1
        /// is taken here (Windows then sends no WM_HELP either).
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Other keys, or F1 with no focused control, go through normal processing; returning
            // true marks F1 as handled.
            if ((keyData != Keys.F1) || (ActiveControl == null))
                return base.ProcessCmdKey(ref msg, keyData);
            Form1_HelpRequested(this, new HelpEventArgs(MousePosition));
            return true;
        }

        /// <summary>
        /// Reachability probe that opens and closes a TCP connection to a public web host on port
        /// 80; any exception, such as a DNS failure or a refused connection, gives false. It runs
        /// synchronously, so Form1_Load waits for the connection attempt.
        /// </summary>
        public bool NetworkConnectionExists()
        {
            try
            {
                System.Net.Sockets.TcpClient clnt = new System.Net.Sockets.TcpClient("www.google.com", 80);      // use this to test connection
                clnt.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deactivate can fire before Form1_Load has built DisplayHandler, hence the null check.
        /// </summary>
        private void Form1_Deactivate(object sender, EventArgs e)
        {
            if (DisplayHandler != null)
            {
                DisplayHandler.SafetySave();
            }
        }

        #region Power Events
        /// <summary>
        /// Watches Win32_PowerManagementEvent in root\CIMV2; EventArrived is raised on a WMI
        /// thread, not on the UI thread.
        /// </summary>
        public void InitPowerEvents()
        {
            var q = new WqlEventQuery();
            var scope = new ManagementScope(@"root\CIMV2");
            q.EventClassName = "Win32_PowerManagementEvent";
            managementEventWatcher = new ManagementEventWatcher(scope, q);
            managementEventWatcher.EventArrived += PowerEventArrive;
            managementEventWatcher.Start();
        }
        private void PowerEventArrive(object sender, EventArrivedEventArgs e)
        {
            string strVal;
            // Every non-null property value of the event is tested. Close is marshalled to the UI
            // thread with BeginInvoke because this handler runs on a WMI thread, and on the
            // entering-suspend value the watcher is stopped first.
            foreach (var prop in e.NewEvent.Properties)
            {
                if (prop != null && prop.Value != null)
                {
                    if (prop.Value.ToString() == "4")      //Entering suspend
                    {
                        StopPowerEvents();
                        BeginInvoke(new MethodInvoker(Close));
                    }
                    if (prop.Value.ToString() == "7")     //Resume from suspend
                    {
                        BeginInvoke(new MethodInvoker(Close));
                    }
                    // For example, the value "10" prints "PowerEvent:Power Status Change", while
                    // an unlisted value such as "5" prints the raw text.
                    strVal = powerValues.ContainsKey(prop.Value.ToString())
                    ? powerValues[prop.Value.ToString()]
                    : prop.Value.ToString();
                    Console.WriteLine("PowerEvent:" + strVal);
                }
            }
        }
        /// <summary>
        /// The null check covers a constructor failure before the watcher was assigned; this is
        /// called both on entering suspend and when the form closes.
        /// </summary>
        private void StopPowerEvents()
        {
            if (managementEventWatcher != null)
            {
                managementEventWatcher.Stop();
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Besides layout, this wires Load, FormClosing, Deactivate, HelpRequested and both resize
        /// handlers. The working area is added first, so docking places the navigator leftmost,
        /// then the list tree, the splitter, and the filled working area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.pn_WorkingArea = new System.Windows.Forms.Panel();
            this.StatusImages = new System.Windows.Forms.ImageList(this.components);
            this.sp_MainSplitter = new System.Windows.Forms.Splitter();
            this.uc_ListTree = new CListTree();
            this.uc_MainNavigation = new CMainNavigator();
            this.SuspendLayout();
            // 
            // pn_WorkingArea
            // 
            this.pn_WorkingArea.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pn_WorkingArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pn_WorkingArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pn_WorkingArea.Location = new System.Drawing.Point(384, 0);
            this.pn_WorkingArea.Margin = new System.Windows.Forms.Padding(0);
            this.pn_WorkingArea.Name = "pn_WorkingArea";
            this.pn_WorkingArea.Size = new System.Drawing.Size(700, 662);
            this.pn_WorkingArea.TabIndex = 10;
            // 
            // StatusImages
            // 
            this.StatusImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StatusImages.ImageStream")));
            this.StatusImages.TransparentColor = System.Drawing.Color.Transparent;
            this.StatusImages.Images.SetKeyName(0, "UpToDate.bmp");
            this.StatusImages.Images.SetKeyName(1, "Missing.bmp");
            this.StatusImages.Images.SetKeyName(2, "Dealer.bmp");
            this.StatusImages.Images.SetKeyName(3, "OutOfDate.bmp");
            this.StatusImages.Images.SetKeyName(4, "Unknown.bmp");
            this.StatusImages.Images.SetKeyName(5, "Dealer_Missing.bmp");
            this.StatusImages.Images.SetKeyName(6, "Dealer_OutOfDate.bmp");
            this.StatusImages.Images.SetKeyName(7, "Dealer_UpToDate.bmp");
            // 
            // sp_MainSplitter
            // 
            this.sp_MainSplitter.BackColor = System.Drawing.SystemColors.Control;
            this.sp_MainSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sp_MainSplitter.Location = new System.Drawing.Point(373, 0);
            this.sp_MainSplitter.Name = "sp_MainSplitter";
            this.sp_MainSplitter.Size = new System.Drawing.Size(11, 662);
            this.sp_MainSplitter.TabIndex = 13;
            this.sp_MainSplitter.TabStop = false;
            // 
            // uc_ListTree
            // 
            this.uc_ListTree.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.uc_ListTree.ConfigData = null;
            this.uc_ListTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.uc_ListTree.Location = new System.Drawing.Point(123, 0);
            this.uc_ListTree.Margin = new System.Windows.Forms.Padding(0);
            this.uc_ListTree.Name = "uc_ListTree";
            this.uc_ListTree.Size = new System.Drawing.Size(250, 662);
            this.uc_ListTree.StatusImages = null;
            this.uc_ListTree.TabIndex = 11;
            this.uc_ListTree.Resize += new System.EventHandler(this.uc_ListTree_Resize);
            // 
            // uc_MainNavigation
            // 
            this.uc_MainNavigation.BackColor = System.Drawing.Color.FromArgb(200, 199, 198);
            this.uc_MainNavigation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.uc_MainNavigation.ConfigData = null;
            this.uc_MainNavigation.Dock = System.Windows.Forms.DockStyle.Left;
            this.uc_MainNavigation.Location = new System.Drawing.Point(0, 0);
            this.uc_MainNavigation.Margin = new System.Windows.Forms.Padding(0);
            this.uc_MainNavigation.MaximumSize = new System.Drawing.Size(123, 4);
            this.uc_MainNavigation.MinimumSize = new System.Drawing.Size(123, 754);
            this.uc_MainNavigation.Name = "uc_MainNavigation";
            this.uc_MainNavigation.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.uc_MainNavigation.Size = new System.Drawing.Size(123, 754);
            this.uc_MainNavigation.TabIndex = 12;
            this.uc_MainNavigation.Resize += new System.EventHandler(this.uc_MainNavigation_Resize);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(200, 199, 198);
            this.ClientSize = new System.Drawing.Size(1084, 662);
            this.Controls.Add(this.pn_WorkingArea);
            this.Controls.Add(this.sp_MainSplitter);
            this.Controls.Add(this.uc_ListTree);
            this.Controls.Add(this.uc_MainNavigation);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1100, 700);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form1_HelpRequested);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
