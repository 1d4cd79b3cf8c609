/*
 * Shows a dialog that uploads one local file to a server through the embedded TFTP_Transfer
 * control and tracks the upload's progress. The upload starts from the Transfer button, or from
 * the Load handler when the form is built with autoStart true. In that case the button is hidden
 * and Return stays disabled until the upload finishes. The click handler sets the control's
 * server, credentials and remote location from the static Location, starts Upload with Filename,
 * LocalPath and RemotePath, and then subscribes to the progress and completion events. Progress
 * strings move the bar on the UI thread. Completion stores the result in Transferred, fills the
 * bar, enables Return and unsubscribes both handlers.
 */
using SyroTix;
using System;
using System.Windows.Forms;

namespace gTools
{
    //====================================================

    public partial class CFTP_Tansfer : Form
    {
        /// <summary>
        /// Both constructors set this and the two paths below to defaults; a caller can replace all
        /// three before the upload starts.
        /// </summary>
        public string Filename;
        public string LocalPath;
        public string RemotePath;
        // The upload server and folder, "//host[:port]/folder/"; CConfigData sets it from the
        // FTP_Location setting.
        public static string Location = "//files.example/supportdocs/";
        // The outcome of the last upload, set when it completes.
        public bool Transferred;
        /// <summary>
        /// Only the autoStart constructor sets this; when it is true, the Load handler starts the
        /// upload as soon as the form loads.
        /// </summary>
        private bool AutoStart;
        //====================================================

        #region Control delegates
        private delegate void UpdateProgressCallback(string status);
        #endregion

        /// <summary>
        /// Normal method for startup.
        /// </summary>
        public CFTP_Tansfer()
        {
            InitializeComponent();

            Filename = "DT22_Code_01_01_01_08.bin";
            LocalPath = @"C:\ProgramData\Example Vendor\gToolsLibrary\Firmware\\DT22\";
            RemotePath = "Test/DT22/";
        }
        //====================================================

        /// <summary>
        /// Use this method to start the transfer automatically.
        /// </summary>
        /// <param name="autoStart"></param>
        public CFTP_Tansfer(bool autoStart)
        {
            AutoStart = autoStart;
            InitializeComponent();

            Filename = "DT22_Code_01_01_01_08.bin";
            LocalPath = @"C:\ProgramData\Example Vendor\gToolsLibrary\Firmware\\DT22\";
            RemotePath = "Test/DT22/";

            //Make the manual button invisible.
            button1.Visible = false;
            // Return is enabled again only by the completion handler.
            bt_Exit.Enabled = false;
        }
        //====================================================
        /// <summary>
        /// This routine starts the sending of the file via FTP.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Takes the host, and any port, between the leading "//" and the next slash: for
            // "//files.example/supportdocs/" the next slash is at index 15, so Substring(2, 13)
            // gives "files.example". Without a slash after the host the length is negative and
            // Substring throws.
            tftP_Transfer1.FTP_ServerIP = Location.Substring(2, Location.IndexOf('/', 2) - 2);
            tftP_Transfer1.FTP_UserID = "FTP_USER_PLACEHOLDER";
            tftP_Transfer1.FTP_Password = "FTP_PASSWORD_PLACEHOLDER";
            tftP_Transfer1.RemoteLocation = Location;

            tftP_Transfer1.Upload(Filename, LocalPath, RemotePath, tftP_Transfer1.RemoteLocation, "let give this a try");

            //Setup FTP callbacks.
            tftP_Transfer1.UploadCompleteEvent += new UploadCompleteDelegate(tftP_Transfer1_UploadCompleteEvent);

            tftP_Transfer1.UploadProgressEvent += new UploadProgressDelegate(tftP_Transfer1_UploadProgressEvent);

            // A minimum of 1 differs from 0, so the first progress update always passes the range
            // check and resets the bar to 0..Max.
            progressBar1.Minimum = 1;
        }
        //====================================================

        void tftP_Transfer1_UploadProgressEvent(string status)
        {
            #region Control
            try
            {
                // Progress can arrive off the UI thread; Invoke re-runs this handler on the form's
                // thread with the same status and blocks the caller until it has run.
                if (progressBar1.InvokeRequired)
                {
                    UpdateProgressCallback d = new UpdateProgressCallback(tftP_Transfer1_UploadProgressEvent);
                    Invoke(d, new object[] { status });
                }
                else
                {
                    // The status is "done/total", for example "512/2048", which gives Value 512
                    // and Max 2048.
                    string[] Sarray = status.Split('/');

                    int Value = Convert.ToInt32( Sarray[0] );
                    int Max   = Convert.ToInt32( Sarray[1] );

                    // The range is set only when it changes, so later updates that share a total
                    // only move Value.
                    if ((progressBar1.Maximum != Max) || (progressBar1.Minimum != 0)) 
                    { 
                        progressBar1.Maximum = Max; 
                        progressBar1.Minimum = 0; 
                    }

                    // A status that does not parse, or a Value outside the range, throws here, and
                    // the empty catch drops that update.
                    progressBar1.Value = Value;
                }
            }
            catch
            { }
            #endregion
        }
        //====================================================

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog; the caller then reads
            // Transferred.
            DialogResult = DialogResult.OK;
        }
        //====================================================

        void tftP_Transfer1_UploadCompleteEvent(bool results)
        {
            //Enable the manual button for closing.
            bt_Exit.Enabled = true;
            Transferred = results;


            // The bar is filled whether the upload succeeded or failed.
            progressBar1.Value = progressBar1.Maximum;

            #region Release Events
            // Removing a new delegate works because delegates compare equal by target and method;
            // a later click subscribes afresh.
            tftP_Transfer1.UploadCompleteEvent -= new UploadCompleteDelegate(tftP_Transfer1_UploadCompleteEvent);
            tftP_Transfer1.UploadProgressEvent -= new UploadProgressDelegate(tftP_Transfer1_UploadProgressEvent);
            #endregion
        }
        //====================================================
        #region Form Events
        private void CFTP_Tansfer_Load(object sender, EventArgs e)
        {
            if (AutoStart)
            {
                // The handler reads neither sender nor e, so nulls are fine.
                button1_Click(null, null);
            }
        }
        #endregion

    }
}
