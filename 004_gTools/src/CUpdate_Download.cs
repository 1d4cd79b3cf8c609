/*
 * Downloads the checked children of a library tree node, one file at a time, into a local folder
 * chosen by the node's DisplayType. Loading the form calls StartTransfer, which removes old status
 * prefixes and asks GetNextFile for the first checked entry. Seven fixed index file names go to
 * the matching library's DownloadLibrary call; any other entry is fetched asynchronously with
 * WebClient. Each finished download raises Completed, which labels the node, sets file times and
 * pulls the next checked entry, closing the form when none remain. GetNextFile unchecks each entry
 * it takes, so the check marks serve as the work queue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace gTools
{
    public class CUpdate_Download : Form
    {
        /// <summary>
        /// Local relative path of the current entry, taken from the node text; DownLocation is put
        /// in front of it to get the target file.
        /// </summary>
        private string TransferFilename;
        /// <summary>
        /// URL form of TransferFilename, with forward slashes and path encoding, added to
        /// URL_Server to build the request address.
        /// </summary>
        private string TransferFilenameWeb;
        private WebClient m_WebClient = new WebClient();
        /// <summary>
        /// Read in Completed: when true, the node's text and style are restored instead of being
        /// marked complete or failed, and the flag is reset.
        /// </summary>
        private bool TransferCancelRequest = false;
        /// <summary>
        /// Filled in by DisplayFiles from the library type. It is joined by plain concatenation, so
        /// it needs its own trailing separator, as does DownLocation.
        /// </summary>
        private string URL_Server = "";
        private string DownLocation = "";
        /// <summary>
        /// Node of the entry being transferred; GetNextFile sets it to null once no checked entry
        /// is left.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.Node SelectedNode = null;
        private CConfigData ConfigData;
        private Crownwood.DotNetMagic.Controls.Node LibraryNode;
        private bool AutoMode;
        /// <summary>
        /// Date text copied from the entry's Tag; when not empty, Completed parses it as an en-US
        /// date and stamps it on the saved file.
        /// </summary>
        private string TransferFilenameTime = "";
        /// <summary>
        /// Set by a failed connectivity check, a failed index download or the Cancel button;
        /// callers read it through TrasferCancelled.
        /// </summary>
        private bool _TrasferCancelled = false;
        private bool PingSite = false;

        private IContainer components;
        private Button bt_Uncheck;
        private Label label1;
        private RadioButton radioButton3;
        private Crownwood.DotNetMagic.Controls.TreeControl tc_FileTree;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar2;
        private ProgressBar progressBar1;
        private ImageList StatusImages;

        public bool TrasferCancelled
        {
            get { return (_TrasferCancelled); }
        }

        /// <summary>
        /// The ping runs before InitializeComponent, so a slow check delays building the window by
        /// up to the 4000 ms ping timeout. InitializeComponent must come before DisplayFiles,
        /// because it creates the tree that DisplayFiles fills. In auto mode the window shrinks to
        /// 1x1, so the transfer runs mostly unseen.
        /// </summary>
        public CUpdate_Download(CConfigData c, Crownwood.DotNetMagic.Controls.Node l, bool a, bool pingSite)
        {
            try
            {
                PingSite = pingSite;

                if (PingSite==true)
                {
                    _TrasferCancelled = PingCheck();
                }
                else
                {
                    _TrasferCancelled = false;
                }

                LibraryNode = l;
                ConfigData = c;
                InitializeComponent();

                DisplayFiles();

                AutoMode = a;
                if (AutoMode==true)
                {
                    Height = 1;
                    Width = 1;
                    Text = "Donwloading Libraries";
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Transfers start only after the form has loaded, so the async callbacks update controls
        /// that already exist.
        /// </summary>
        private void CDownloadLibrary_Load(object sender, EventArgs e)
        {
          try
          {
              StartTransfer();
          }
          catch
          { }
        }

        /// <summary>
        /// Copies only the top-level children of LibraryNode, skipping any whose text matches a
        /// node already copied. Each Tag is stored as a string so that GetNextFile can read it back
        /// as a timestamp.
        /// </summary>
        private void DisplayFiles()
        {
            try
            {
                tc_FileTree.Nodes.Clear();

                foreach (Crownwood.DotNetMagic.Controls.Node node in LibraryNode.Nodes)
                {
                    if (AlreadyInTree(node)==false)
                    {
                        Crownwood.DotNetMagic.Controls.Node node2 = new Crownwood.DotNetMagic.Controls.Node(node.Text);
                        node2.Tag = node.Tag.ToString();
                        node2.Checked = node.Checked;
                        tc_FileTree.Nodes.Add(node2);
                    }
                }

                // Tag values not listed here leave URL_Server and DownLocation empty.
                switch ((DisplayType)LibraryNode.Tag)
                {
                    case DisplayType.Serial: URL_Server = ConfigData.URL_Serial_Lib_Server; DownLocation = ConfigData.LocalSerialFolder; break;
                    case DisplayType.IR: URL_Server = ConfigData.URL_IR_Lib_Server; DownLocation = ConfigData.LocalIRFolder; break;
                    // The manuals folder gets a backslash appended here; the other folders are
                    // used exactly as configured.
                    case DisplayType.Manuals: URL_Server = ConfigData.URL_Catalog_Lib_Server; DownLocation = ConfigData.LocalCatalogPath + "\\"; break;
                    case DisplayType.Icon: URL_Server = ConfigData.URL_Icon_Lib_Server; DownLocation = ConfigData.LocalIconFolder; break;
                    case DisplayType.Firmware: URL_Server = ConfigData.URL_Firmware_Lib_Server; DownLocation = ConfigData.LocalFirmwareFolder; break;
                    case DisplayType.Help: URL_Server = ConfigData.URL_Help_Lib_Server; DownLocation = ConfigData.LocalHelpFolder; break;
                    case DisplayType.Language: URL_Server = ConfigData.URL_Language_Lib_Server; DownLocation = ConfigData.LocalLanguageFolder; break;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Example: "Sub Dir\a b.pdf" becomes "Sub Dir/a b.pdf", then "Sub%20Dir/a%20b.pdf" after
        /// UrlPathEncode. The progress bar is reset for the new file.
        /// </summary>
        public void SetFilename(string filename)
        {
            try
            {
                TransferFilename = filename;
                TransferFilenameWeb = filename.Replace('\\', '/');
                TransferFilenameWeb = System.Web.HttpUtility.UrlPathEncode(TransferFilenameWeb);

                label1.Text = "Transferring " + URL_Server + TransferFilenameWeb;
                progressBar1.Value = 0;
            }
            catch
            { }
        }

        /// <summary>
        /// The ProgressBar throws for values outside its range (0 to 100 by default), and the catch
        /// drops such values.
        /// </summary>
        public void SetProgress(int pos)
        {
            try
            {
                progressBar1.Value = pos;
            }
            catch
            { }
        }

        /// <summary>
        /// The text is cleaned first, so the file name taken from a node does not carry the status
        /// label from an earlier run. The prefixes "(Complete)" and "(Failed)" are 10 and 8
        /// characters long.
        /// </summary>
        private void StartTransfer()
        {
            try
            {
                foreach (Crownwood.DotNetMagic.Controls.Node node in tc_FileTree.Nodes)
                {
                    while (node.Text.StartsWith("(Complete)")==true)
                    {
                        node.Text = node.Text.Remove(0, 10);
                        node.Text = node.Text.Trim();
                    }

                    while (node.Text.StartsWith("(Failed)") == true)
                    {
                        node.Text = node.Text.Remove(0, 8);
                        node.Text = node.Text.Trim();
                    }
                }

                string filename = GetNextFile();

                // Index files download synchronously through their library object. Outside auto
                // mode the method then calls itself to move to the next checked entry; this ends
                // because GetNextFile unchecks every entry it returns. In auto mode the form
                // closes after the first index file.
                if (filename != null)
                {
                    if (filename == "Catalog.xml")
                    {
                        try
                        {
                            ConfigData.ManualLibrary.DownloadLibrary();
                        }
                        catch
                        { _TrasferCancelled = true; }

                        if (AutoMode == true)
                            Close();
                        else
                            StartTransfer();
                    }
                    else if (filename == "IRLibrary.xml")
                    {
                        try
                        {
                            ConfigData.IRLibrary.DownloadLibrary();
                        }
                        catch
                        { _TrasferCancelled = true; }

                        if (AutoMode == true)
                            Close();
                        else
                            StartTransfer();
                    }
                    else if (filename == "FirmwareLibrary.xml")
                    {
                        try
                        {
                            ConfigData.FirmwareLibrary.DownloadLibrary();
                        }
                        catch
                        { _TrasferCancelled = true; }

                        if (AutoMode == true)
                            Close();
                        else
                            StartTransfer();
                    }
                    else if (filename == "LanguageLibrary.xml")
                    {
                        try
                        {
                            ConfigData.LanguageLibrary.DownloadLibrary();
                        }
                        catch
                        { _TrasferCancelled = true; }

                        if (AutoMode == true)
                            Close();
                        else
                            StartTransfer();
                    }
                    else if (filename == "SerialLibrary.xml")
                    {
                        try
                        {
                            ConfigData.SerialLibrary.DownloadLibrary();
                        }
                        catch
                        { _TrasferCancelled = true; }

                        if (AutoMode == true)
                            Close();
                        else
                            StartTransfer();
                    }
                    else if (filename == "HelpLibrary.xml")
                    {
                        try
                        {
                            ConfigData.HelpLibrary.DownloadLibrary();
                        }
                        catch
                        { _TrasferCancelled = true; }

                        if (AutoMode == true)
                            Close();
                        else
                            StartTransfer();
                    }
                    else if (filename == "IconLibrary.xml")
                    {
                        try
                        {
                            ConfigData.IconLibrary.DownloadLibrary();
                        }
                        catch
                        { _TrasferCancelled = true; }

                        if (AutoMode == true)
                            Close();
                        else
                            StartTransfer();
                    }
                    else
                    {
                        if (SelectedNode != null)
                        {
                            SelectedNode.Text = "(Transferring) " + TransferFilename;
                            SelectedNode.ForeColor = Color.Red;
                            SelectedNode.NodeFont = new Font("Tahoma", (float)11, FontStyle.Bold, GraphicsUnit.World);
                        }

                        try
                        {
                            // The handlers are attached here, just before the first async
                            // download; later files are started from Completed.
                            m_WebClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
                            m_WebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);

                            // Creates the subfolders before the download, because
                            // DownloadFileAsync needs the target directory to exist.
                            CreateFolder(TransferFilename);

                            m_WebClient.DownloadFileAsync(new System.Uri(URL_Server + TransferFilenameWeb), DownLocation + TransferFilename);
                        }
                        catch
                        {
                        }
                    }
                }
                else if (AutoMode)
                    Close();
            }
            catch
            { }
        }

        /// <summary>
        /// The download chain continues from here. Each call finishes the current node and then
        /// starts the next checked entry, if there is one.
        /// </summary>
        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // Once cancelled, Close is called on the first completion; otherwise the form closes
            // when no checked entry is left.
            if (TrasferCancelled == true)
                Close();

            if (SelectedNode != null)
            {
                if (TransferCancelRequest==false)
                {
                    string filename = DownLocation + TransferFilename;

                    while (TransferFilename.StartsWith("(Complete)") == true)
                    {
                        TransferFilename = TransferFilename.Remove(0, 10);
                        filename = DownLocation + TransferFilename;
                    }

                    while (TransferFilename.StartsWith("(Failed))") == true)
                    {
                        TransferFilename = TransferFilename.Remove(0, 8);
                        filename = DownLocation + TransferFilename;
                    }

                    FileInfo info = new FileInfo(filename);

                    // A transfer counts as failed if WebClient reports an error, or if the target
                    // file is missing or empty.
                    if (e.Error != null || info.Exists == false || info.Length < 1)
                    {
                        SelectedNode.Text = "(Failed) " + TransferFilename;
                    }
                    else
                    {
                        SelectedNode.Text = "(Complete) " + TransferFilename;
                        SelectedNode.ForeColor = Color.Black;
                        SelectedNode.NodeFont = new Font("Tahoma", (float)11, FontStyle.Regular, GraphicsUnit.World);
                        // Image 0 is the "UpToDate" entry of StatusImages.
                        SelectedNode.Image = StatusImages.Images[0];

                        if (TransferFilenameTime.Length > 0)
                        {
                            CultureInfo enUS = new CultureInfo("en-US");
                            DateTime dateTime = Convert.ToDateTime(TransferFilenameTime, enUS);
                            try
                            {
                                File.SetCreationTime(filename, dateTime);
                                File.SetLastWriteTime(filename, dateTime);
                                File.SetLastAccessTime(filename, dateTime);
                            }
                            catch
                            { }
                        }
                    }
                }
                else
                {
                    TransferCancelRequest = false;
                    SelectedNode.Text = TransferFilename;
                    SelectedNode.ForeColor = Color.Black;
                    SelectedNode.NodeFont = new Font("Tahoma", (float)11, FontStyle.Regular, GraphicsUnit.World);
                }
            }

             // GetNextFile has already replaced TransferFilename and SelectedNode with the next
             // entry, so the lines below refer to the new file.
             string filename2 = GetNextFile();

             if (filename2 != null)
             {
                    SelectedNode.Text = "(Transferring) " + TransferFilename;
                    SelectedNode.ForeColor = Color.Red;
                    SelectedNode.NodeFont = new Font("Tahoma", (float)11, FontStyle.Bold, GraphicsUnit.World);

                    CreateFolder(TransferFilename);

                    try
                    {
                        m_WebClient.DownloadFileAsync(new System.Uri(URL_Server + TransferFilenameWeb), DownLocation + TransferFilename);
                     }
                    catch
                    {
                    }
             }
             else
             {
                Close();
             }
        }

        /// <summary>
        /// Returns the text of the first checked node, unchecking it first. Entries that fail the
        /// relative-path test are relabelled "(Failed)" and skipped. The return is null when no
        /// checked entry is left, and also when an exception occurs.
        /// </summary>
        private string GetNextFile()
        {
            try
            {
                foreach (Crownwood.DotNetMagic.Controls.Node node in tc_FileTree.Nodes)
                {
                    if (node.Checked == true)
                    {
                        node.Checked = false;

                        if (IsRelativeFilePath(node.Text) == false)
                        {
                            node.Text = "(Failed) " + node.Text;
                            continue;
                        }

                        SelectedNode = node;
                        SetFilename(node.Text);

                        // Only a string Tag is taken as a timestamp; any other Tag clears the
                        // previous value.
                        if (node.Tag != null && node.Tag.GetType() == typeof(string))
                            TransferFilenameTime = (string)node.Tag;
                        else
                            TransferFilenameTime = "";

                        // Selecting the node highlights the entry being worked on in the tree.
                        SelectedNode.Select();
                        return (node.Text);
                    }
                }
                SelectedNode = null;
            }
            catch
            { }
            return (null);
        }

        /// <summary>
        /// Rejects null, empty or rooted paths, and any segment made only of two or more dots.
        /// Example: "docs\..\x" is rejected, but "docs\.\x" passes, because a single dot is under
        /// the length limit. An exception during the check also counts as rejection.
        /// </summary>
        private static bool IsRelativeFilePath(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path))
                    return (false);

                foreach (string part in path.Split('\\', '/'))
                {
                    string trimmed = part.Trim();
                    if (trimmed.Length > 1 && trimmed.Trim('.').Trim().Length == 0)
                        return (false);
                }
                return (true);
            }
            catch
            {
                return (false);
            }
        }

        /// <summary>
        /// Builds each parent folder under DownLocation, splitting only on backslashes and leaving
        /// out the last part as the file name. Example: "Sub\Dir\f.pdf" creates DownLocation+"Sub",
        /// then DownLocation+"Sub\Dir". A path with no backslash creates nothing.
        /// </summary>
        private void CreateFolder(string path)
        {
            try
            {
                string currLocation = DownLocation;
                string[] path2 = path.Split('\\');


                for (int i = 0; i < path2.Length - 1; i++)
                {
                    string newFolder = path2[i];
                    currLocation = currLocation + newFolder;
                    Directory.CreateDirectory(currLocation);
                    currLocation = currLocation + "\\";
                }
            }
            catch
            {
            }
        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                SetProgress(e.ProgressPercentage);
            }
            catch
            { }
        }

        /// <summary>
        /// Wired to the "Cancel Transfer" button.
        /// </summary>
        private void bt_Uncheck_Click(object sender, EventArgs e)
        {
            foreach (Crownwood.DotNetMagic.Controls.Node node in tc_FileTree.Nodes)
            {
                    node.Checked = false;
            }
            // Unchecking every node means the next lookup finds nothing, so the form closes after
            // the running file finishes, or now when none is running.
            _TrasferCancelled = true;
            // A running download is allowed to finish; its Completed call then closes the form.
            if (!m_WebClient.IsBusy)
                Close();
        }

        /// <summary>
        /// Returns true only when Send throws, for example when the host cannot be reached or
        /// resolved. A reply with a timeout status still counts as success, because the reply is
        /// not inspected.
        /// </summary>
        private bool PingCheck()
        {
            try
            {
                string hostname = "www.Yahoo.com";
                Ping pingSender = new Ping();

                string data = "Ping test";
                byte[] buffer = Encoding.ASCII.GetBytes(data);
                int timeout = 4000;

                try
                {
                    pingSender.Send(hostname, timeout, buffer);
                }
                catch
                {
                    return (true);
                }
                return (false);
            }
            catch
            {
            }

            return (false);
        }

        /// <summary>
        /// Uses case-sensitive text equality and looks only at top-level nodes of the tree.
        /// </summary>
        private bool AlreadyInTree(Crownwood.DotNetMagic.Controls.Node node)
        {
            foreach (Crownwood.DotNetMagic.Controls.Node node2 in tc_FileTree.Nodes)
            {
                if (node.Text == node2.Text)
                    return (true);
            }
            return (false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the window. It loads the status images from the form's resources, where index 0
        /// is the completed icon used by Completed, and it hooks the Load and Cancel handlers that
        /// drive the transfer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CUpdate_Download));
            this.bt_Uncheck = new Button();
            this.label1 = new Label();
            this.radioButton3 = new RadioButton();
            this.tc_FileTree = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.titleBar2 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.progressBar1 = new ProgressBar();
            this.StatusImages = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // bt_Uncheck
            // 
            this.bt_Uncheck.Location = new Point(348, 587);
            this.bt_Uncheck.Name = "bt_Uncheck";
            this.bt_Uncheck.Size = new Size(133, 23);
            this.bt_Uncheck.TabIndex = 74;
            this.bt_Uncheck.Text = "Cancel Transfer";
            this.bt_Uncheck.UseVisualStyleBackColor = true;
            this.bt_Uncheck.Click += new EventHandler(this.bt_Uncheck_Click);
            // 
            // label1
            // 
            this.label1.Location = new Point(43, 500);
            this.label1.Name = "label1";
            this.label1.Size = new Size(742, 24);
            this.label1.TabIndex = 73;
            this.label1.Text = "Transferring from www.library-downloads.example : ";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new Point(462, 498);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new Size(176, 17);
            this.radioButton3.TabIndex = 72;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "Download all specified PDF files";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.Visible = false;
            // 
            // tc_FileTree
            // 
            this.tc_FileTree.AutoEdit = false;
            this.tc_FileTree.FocusNode = null;
            this.tc_FileTree.HotBackColor = Color.Empty;
            this.tc_FileTree.HotForeColor = Color.Empty;
            this.tc_FileTree.Location = new Point(162, 86);
            this.tc_FileTree.Name = "tc_FileTree";
            this.tc_FileTree.SelectedNode = null;
            this.tc_FileTree.SelectedNoFocusBackColor = SystemColors.Control;
            this.tc_FileTree.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.Single;
            this.tc_FileTree.Size = new Size(478, 343);
            this.tc_FileTree.TabIndex = 67;
            this.tc_FileTree.Text = "treeControl1";
            // 
            // titleBar2
            // 
            this.titleBar2.BackColor = Color.FromArgb(64, 64, 64);
            this.titleBar2.Location = new Point(162, 63);
            this.titleBar2.MouseOverColor = Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new Size(478, 23);
            this.titleBar2.TabIndex = 68;
            this.titleBar2.Text = "Files to download";
            this.titleBar2.TextAlignment = StringAlignment.Center;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(162, 527);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(478, 23);
            this.progressBar1.TabIndex = 65;
            // 
            // StatusImages
            // 
            this.StatusImages.ImageStream = ((ImageListStreamer)(resources.GetObject("StatusImages.ImageStream")));
            this.StatusImages.TransparentColor = Color.Transparent;
            this.StatusImages.Images.SetKeyName(0, "UpToDate.bmp");
            this.StatusImages.Images.SetKeyName(1, "Missing.bmp");
            this.StatusImages.Images.SetKeyName(2, "Obsolete.bmp");
            this.StatusImages.Images.SetKeyName(3, "OutOfDate.bmp");
            this.StatusImages.Images.SetKeyName(4, "Unknown.bmp");
            // 
            // CUpdate_Download
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(829, 650);
            this.ControlBox = false;
            this.Controls.Add(this.bt_Uncheck);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.tc_FileTree);
            this.Controls.Add(this.titleBar2);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CUpdate_Download";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Download Library";
            this.Load += new EventHandler(this.CDownloadLibrary_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
