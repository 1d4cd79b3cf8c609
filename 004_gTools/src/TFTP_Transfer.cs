/*
 * Uploads one local file to an FTP server on a background thread and logs each step as a line in a
 * tree list. The public Upload overloads set the remote base, copy their arguments into fields and
 * start TransferWorker. Its DoWork runs the private Upload, which creates any missing remote
 * folders and then streams the file in chunks, raising UploadProgressEvent as it goes. When the
 * worker finishes, the completion handler logs pass or fail and raises UploadCompleteEvent.
 * DisplayStatus moves log lines onto the control's thread, so both threads can call it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Security.Cryptography;
using System.IO;
using System.Net;

namespace gTools
{
    public class TFTP_Transfer : UserControl
    {
        //-------------------------------------------
        // Controls
        //-------------------------------------------
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker TransferWorker;
        private Crownwood.DotNetMagic.Controls.TreeControl tc_Results;

        //-------------------------------------------
        // Form Variables
        //-------------------------------------------
        public string FTP_ServerIP;
        public string FTP_UserID;
        public string FTP_Password;
        /// <summary>
        /// Remote base beginning with "//" and the server name; "ftp:" is put in front of it to
        /// form the upload URI, so it must end with "/".
        /// </summary>
        public string RemoteLocation;

        /// <summary>
        /// Arguments of the current upload, kept in fields because DoWork takes no parameters; the
        /// worker thread reads them, so a new upload must not start before the previous one
        /// completes.
        /// </summary>
        private string Filename;
        private string PathFrom;
        private string PathTo;
        private bool TransferResult;

        //-------------------------------------------
        // Events
        //-------------------------------------------
        public event UploadCompleteDelegate UploadCompleteEvent;
        public event UploadProgressDelegate UploadProgressEvent;

        private delegate void DisplayStatusCallback(string line);

        //-------------------------------------------
        // CONSTRUCTOR
        //-------------------------------------------
        public TFTP_Transfer()
        {
            InitializeComponent();

            FTP_ServerIP = "ftp.example";
            FTP_UserID = "transfer_user";
            FTP_Password = "<FTP_PASSWORD>";

            RemoteLocation = "//ftp.example/Test/";
        }

        //-------------------------------------------
        // METHODS
        //-------------------------------------------
        public void InitializeTransfer()
        {
            tc_Results.Nodes.Clear();
            DisplayStatus("Initialize transfer");
        }

        public bool Upload( string filename, string pathFrom, string pathTo, string remoteTo, string message)
        {
            // This remote base stays in place for later calls to Upload1; the three-argument
            // overload resets it to the default.
            RemoteLocation = remoteTo;

            DisplayStatus("--------------- Start Transfer - " + message);

            return Upload1(filename, pathFrom, pathTo);
        }

        public bool Upload(string filename, string pathFrom, string pathTo)
        {
            RemoteLocation = "//ftp.example/Test/";

            DisplayStatus("--------------- Start Transfer ---------------");

            return Upload1(filename, pathFrom, pathTo);
        }

        /// <summary>
        /// PathFrom is joined straight to the file name and PathTo to RemoteLocation, so both must
        /// end with a separator.
        /// </summary>
        public bool Upload1(string filename, string pathFrom, string pathTo)
        {
            Filename = filename;
            PathFrom = pathFrom;
            PathTo = pathTo;

            DisplayStatus("   Transfer      - " + filename);
            DisplayStatus("      From - " + PathFrom);
            DisplayStatus("      To - " + RemoteLocation + PathTo);

            // RunWorkerAsync returns at once, so the value returned is TransferResult as it stands
            // at that moment; this transfer's own outcome arrives through UploadCompleteEvent.
            // Calling it while the worker is still busy throws InvalidOperationException.
            TransferWorker.RunWorkerAsync();

            return TransferResult;
        }
        
        /// <summary>
        /// Runs on the worker thread. Returns false when the local file is missing or when any step
        /// in the try block throws, and true once every byte has been written.
        /// </summary>
        private bool Upload()
        {
            FileInfo info = new FileInfo(PathFrom + Filename);

            if (!File.Exists(PathFrom + Filename))
            {
                return false;
            }

            string uri = "ftp:" + RemoteLocation + PathTo + Filename;

            Upload_CheckPath(uri);

            FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(new Uri(uri));
           
            ftp.Credentials = new NetworkCredential(FTP_UserID, FTP_Password);
            ftp.KeepAlive = false;
            ftp.Method = WebRequestMethods.Ftp.UploadFile;
            ftp.UseBinary = true;

            // Notify FTP of the expected size
            ftp.ContentLength = info.Length;

            // Create byte array to store the chunks read from the file
            const int BufferSize = 2048;
            byte[] Content = new byte[BufferSize];

            int ContentLen;

            // Open file to read
            FileStream FileStream = info.OpenRead();

            try
            {
                // Count the bytes sent for the progress report
                int TotalBytesTransferred = 0;

                // Open request to send
                Stream Stream = ftp.GetRequestStream();

                // Read from file and write to Stream (by BufferSize)
                ContentLen = FileStream.Read(Content, 0, BufferSize);
                while (ContentLen != 0)
                {
                    Stream.Write(Content, 0, ContentLen);
                    TotalBytesTransferred += ContentLen;

                    // The next chunk is read before reporting, so each report follows a write; a
                    // 5000-byte file gives "2048/5000", "4096/5000", then "5000/5000".
                    ContentLen = FileStream.Read(Content, 0, BufferSize);

                    // Raised on the worker thread, so handlers that touch controls must marshal to
                    // the UI thread themselves.
                    if (UploadProgressEvent != null)
                    {
                        UploadProgressEvent(TotalBytesTransferred.ToString() + "/" + info.Length.ToString());
                    }
                }

                //// Close streams
                Stream.Close();
                FileStream.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        private void Upload_CheckPath(string path)
        {
            int n = FTP_ServerIP.Length + 7;

            string path2 = path.Substring(n);

            string[] words = path2.Split('/');

            string pathnow = "ftp://" + FTP_ServerIP + "/";

            // do not check the last cell; it is the filename
            for (int i = 0; i < words.Length-1; i++)
            {
                pathnow = pathnow + words[i] + "/";

                Upload_CheckPath1(pathnow);
            }
        }

        /// <summary>
        /// Probes a folder by listing it; the empty using block only disposes the response. A reply
        /// of ActionNotTakenFileUnavailable is taken to mean the folder is missing, and the folder
        /// is then created.
        /// </summary>
        private bool Upload_CheckPath1(string path)
        {
            //Create FTP request
            try
            {
                FtpWebRequest request = (FtpWebRequest)FtpWebRequest.Create(new Uri(path));
                request.Method = WebRequestMethods.Ftp.ListDirectory;

                //set the login details
                request.Credentials = new NetworkCredential(FTP_UserID, FTP_Password);

                //extra settings
                request.KeepAlive = false;
                request.UseBinary = true;

                //Getting the Response Object
                using (FtpWebResponse Response = (FtpWebResponse)request.GetResponse()) { }

                return true;

            }
            catch (WebException e)
            {
                if (e.Response != null)
                {
                    FtpWebResponse response = (FtpWebResponse)e.Response;
                    if (response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    {
                        //Does not exist

                        WebRequest request = WebRequest.Create(path);
                        // An exception from this request leaves the method and, because Upload
                        // calls the path check outside its try, ends DoWork with an error.
                        request.Method = WebRequestMethods.Ftp.MakeDirectory;
                        request.Credentials = new NetworkCredential(FTP_UserID, FTP_Password);

                        using (var resp = (FtpWebResponse)request.GetResponse())
                        {
                            return true;
                        }
                    }
                }

            }

            return false;
        }

        //-------------------------------------------
        // EVENT HANDLERS - Transfer Worker
        //-------------------------------------------
        private void TransferWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            TransferResult = Upload();
        }

        private void TransferWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void TransferWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When DoWork threw, TransferResult was never assigned by this run, so it is forced to
            // false here.
            if (e.Error != null)
                TransferResult = false;

            if (TransferResult)
                DisplayStatus("End transfer - pass");
            else
                DisplayStatus("End transfer - fail");

            if (UploadCompleteEvent != null)
            {
                UploadCompleteEvent(TransferResult);
            }
        }

        //-------------------------------------------
        // METHODS
        //-------------------------------------------
        private void DisplayStatus(string line)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.tc_Results.InvokeRequired)
            {
                DisplayStatusCallback d = new DisplayStatusCallback(DisplayStatus);
                this.Invoke(d, new object[] { line });
            }
            else
            {
                Crownwood.DotNetMagic.Controls.Node node = new Crownwood.DotNetMagic.Controls.Node(line);

                tc_Results.Nodes.Add(node);
            }
        }

        //-------------------------------------------
        // DESIGNER
        //-------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TransferWorker = new System.ComponentModel.BackgroundWorker();
            this.tc_Results = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.SuspendLayout();
            // 
            // TransferWorker
            // 
            this.TransferWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.TransferWorker_DoWork);
            this.TransferWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.TransferWorker_RunWorkerCompleted);
            this.TransferWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.TransferWorker_ProgressChanged);
            // 
            // tc_Results
            // 
            this.tc_Results.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc_Results.FocusNode = null;
            this.tc_Results.HotBackColor = System.Drawing.Color.Empty;
            this.tc_Results.HotForeColor = System.Drawing.Color.Empty;
            this.tc_Results.Location = new System.Drawing.Point(0, 0);
            this.tc_Results.Name = "tc_Results";
            this.tc_Results.SelectedNode = null;
            this.tc_Results.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tc_Results.Size = new System.Drawing.Size(503, 304);
            this.tc_Results.TabIndex = 0;
            this.tc_Results.Text = "treeControl1";
            // 
            // TFTP_Transfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.tc_Results);
            this.Name = "TFTP_Transfer";
            this.Size = new System.Drawing.Size(503, 304);
            this.ResumeLayout(false);
        }
    }
}
