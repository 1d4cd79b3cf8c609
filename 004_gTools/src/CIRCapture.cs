/*
 * Drives an IR capture panel: StartCature runs a background worker that searches the serial port
 * for the learner, shows each stage through SetState, and then asks the port to capture.
 * SetPointers must run first, because the worker and the transfer handler both read ConfigData,
 * and the handler is hooked to the port's DataTransferComplete event there. When a transfer
 * completes, any captured segments become a compressed command handed out through
 * IRCapture_Pending_Event. An empty result instead switches the panel to Timeout and closes the
 * port. TermationRequest, set by Close, makes later transfer completions do nothing, and
 * RunWorkerCompleted raises IRCapture_Terminated_Event once per run.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SyroTix;

namespace gTools
{
    public class CIRCapture : UserControl
    {
        #region IRCapture Defintions
        /// <summary>
        /// Raised with the compressed command each time a transfer finishes with at least one
        /// segment and no Close has been requested.
        /// </summary>
        public event IRCapture_Pending_Delegate IRCapture_Pending_Event;

        /// <summary>
        /// Raised once per worker run after DoWork returns, whether the learner was found or not.
        /// </summary>
        public event IRCapture_Terminated_Delegate IRCapture_Terminated_Event;

        #endregion

        #region Global Variables

        /// <summary>
        /// Frame counter for tm_Remote_Tick; it counts 0 to 5 and then wraps back to 0.
        /// </summary>
        private int PictureLoopCount;
        private IRCaptureState CaptureState;

        private CConfigData ConfigData;
        /// <summary>
        /// Set by Close and cleared by the worker just before Capture_IRL2; while it is set,
        /// Capture_DataTransferComplete ignores every result.
        /// </summary>
        private bool TermationRequest;
        /// <summary>
        /// Set at the start of each worker run so that RunWorkerCompleted raises the terminated
        /// event only once for that run.
        /// </summary>
        private bool NextCommand;

        #endregion

        #region Global Defintions

        /// <summary>
        /// Lets SetState re-enter itself on the UI thread through Invoke when it is called from the
        /// worker.
        /// </summary>
        private delegate void SetState_Callback(IRCaptureState captureState);

        #endregion

        #region Constructor

        public CIRCapture()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Set the pointers for the class usage
        /// </summary>
        /// <param name="configData"></param>
        public void SetPointers(CConfigData configData)
        {
            ConfigData = configData;

            // Each call adds another subscription, so calling this twice makes the handler run
            // twice per transfer.
            ConfigData.ComPort.DataTransferComplete += new CHLSerialPort.DataProgress(Capture_DataTransferComplete);
        }

        /// <summary>
        /// Start the findling\captureing thread
        /// </summary>
        public void StartCature()
        {
            // RunWorkerAsync throws if the worker is still busy, so a second start has to wait for
            // RunWorkerCompleted.
            bw_CaptureWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Set the capturestate / picture viewed
        /// </summary>
        /// <param name="captureState">IRCaptureState value for new state</param>
        public void SetState(IRCaptureState captureState)
        {
            // Any exception from the update, including one from Invoke, is swallowed and the
            // caller carries on.
            try
            {
                // The worker thread calls this, so the update is marshalled to the thread that
                // owns label3 before any control is touched.
                if (label3.InvokeRequired)
                {
                    SetState_Callback d = new SetState_Callback(SetState);
                    Invoke(d, new object[] { captureState });
                }
                else
                {
                    CaptureState = captureState;

                    switch(CaptureState)
                    {
                        case IRCaptureState.Searching:
                            label3.Text = "Searching for IRL2.";
                            pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR2_Searching;
                            pb_Remote.Visible = true;
                            tm_Remote.Enabled = false;
                            break;
                        case IRCaptureState.Capture:
                            label3.Text = "Ready to capture IR code.\n";
                            label3.Text += "Point remote at IRL2 sensor.\n";
                            label3.Text += "Press and hold the button to capture IR code.";
                            pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR2;
                            pb_Remote.Visible = true;
                            // Only the Capture state runs the animation timer; the other listed
                            // states stop it so a tick cannot overwrite their picture.
                            tm_Remote.Enabled = true;
                            break;
                        case IRCaptureState.NotFound:
                            label3.Text = "IRL2 not found on any comport.\nPlease check connection.";
                            pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR2_Not_Found;
                            pb_Remote.Visible = true;
                            tm_Remote.Enabled = false;
                            break;
                        case IRCaptureState.Timeout:
                            label3.Text = "IRL2 has timed out.\nPlease exit and re-enter this IR capture screen.";
                            pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR2_Not_Found;
                            pb_Remote.Visible = true;
                            tm_Remote.Enabled = false;
                            break;
                    }
                }
            }
            catch
            {
                //nothing
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Animates the  picture throug differetn states
        /// </summary>
        private void tm_Remote_Tick(object sender, EventArgs e)
        {
            // Each 200 ms tick shows the next frame: counts 0 to 4 show HR21 to HR25, count 5
            // falls to default, shows HR2 and sets -1, and the increment below then restarts at 0,
            // giving a six-frame loop of 1.2 s.
            switch (PictureLoopCount)
            {
                case 0:
                    pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR21;
                    break;
                case 1:
                    pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR22;
                    break;
                case 2:
                    pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR23;
                    break;
                case 3:
                    pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR24;
                    break;
                case 4:
                    pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR25;
                    break;
                default:
                    pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR2;
                    PictureLoopCount = -1;
                    break;
            }

            PictureLoopCount++;
        }

        /// <summary>
        /// Workerthread that finds a learned and then waits for a capture.
        /// </summary>
        private void bw_CaptureWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            NextCommand = true;

            SetState(IRCaptureState.Searching);

            // A null result means no port answered, so the panel shows NotFound and the run ends
            // without capturing; RunWorkerCompleted still fires.
            if (ConfigData.ComPort.FindLearner_IR2() == null)
            {
                SetState(IRCaptureState.NotFound);
                return;
            }

            SetState(IRCaptureState.Capture);

            // Cleared only here, after the learner is found, so a Close from an earlier run stops
            // suppressing results just before the new capture starts.
            TermationRequest = false;
            ConfigData.ComPort.Capture_IRL2();
        }

        /// <summary>
        /// Worker thread has returned\exited
        /// </summary>
        private void bw_CaptureWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The null check keeps the handler from throwing when nobody has subscribed;
            // NextCommand stays true in that case.
            if (NextCommand && IRCapture_Terminated_Event != null)
            {
                NextCommand = false;
                IRCapture_Terminated_Event();
            }
        }

        /// <summary>
        /// Capture has been performed.
        /// </summary>
        private void Capture_DataTransferComplete()
        {
            // A transfer with segments is turned into a command, and one with none is treated as a
            // timeout; both branches are skipped once Close has set TermationRequest.
            if (!TermationRequest && ConfigData.ComPort.Segments.Count > 0)
            {
                TIRCommand_Captured irCommand = new TIRCommand_Captured();

                // The command is filled from the port's segments and then compressed before any
                // subscriber sees it.
                irCommand.ExtractIRCommand(ConfigData.ComPort.Segments);
                irCommand.CompressCommand();

                if (IRCapture_Pending_Event != null)
                    IRCapture_Pending_Event(irCommand);
            }
            else
                if (!TermationRequest && ConfigData.ComPort.Segments.Count < 1)
                {
                    SetState(IRCaptureState.Timeout);
                    // Closing the port ends the session, and the Timeout text tells the user to
                    // re-enter the screen to start again.
                    ConfigData.ComPort.Close();
                }
        }

        /// <summary>
        /// Close the comport where IRL2 connected
        /// </summary>
        public void Close()
        {
            // Set before closing so that any transfer completion that follows is ignored instead
            // of raising Pending or showing Timeout.
            TermationRequest = true;

            ConfigData.ComPort.Close();
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pb_Remote;
        /// <summary>
        /// Animation timer, enabled only by SetState(Capture); its 200 ms interval is set in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer tm_Remote;
        private System.ComponentModel.BackgroundWorker bw_CaptureWorker;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns the timer, so disposing it also stops the animation.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label3 = new System.Windows.Forms.Label();
            this.tm_Remote = new System.Windows.Forms.Timer(this.components);
            this.pb_Remote = new System.Windows.Forms.PictureBox();
            this.bw_CaptureWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Remote)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(35, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(311, 42);
            this.label3.TabIndex = 13;
            this.label3.Text = "Ready to capture IR command.Point remote to IRL2 and press the button.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tm_Remote
            // 
            this.tm_Remote.Interval = 200;
            this.tm_Remote.Tick += new System.EventHandler(this.tm_Remote_Tick);
            // 
            // pb_Remote
            // 
            this.pb_Remote.BackgroundImage = global::gTools.Properties.Resources.HR2_Not_Found;
            this.pb_Remote.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pb_Remote.Location = new System.Drawing.Point(153, 4);
            this.pb_Remote.Name = "pb_Remote";
            this.pb_Remote.Size = new System.Drawing.Size(75, 77);
            this.pb_Remote.TabIndex = 12;
            this.pb_Remote.TabStop = false;
            // 
            // bw_CaptureWorker
            // 
            this.bw_CaptureWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_CaptureWorker_DoWork);
            this.bw_CaptureWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_CaptureWorker_RunWorkerCompleted);
            // 
            // CIRCapture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pb_Remote);
            this.Name = "CIRCapture";
            this.Size = new System.Drawing.Size(380, 130);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Remote)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
