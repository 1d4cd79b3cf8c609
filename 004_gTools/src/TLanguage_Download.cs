/*
 * Downloads the language catalog and language files from a server and merges them into the local
 * language folder. The constructor fetches the catalog at once and reloads the library, then lists
 * the catalog, missing files and out-of-date files as checked tree nodes. Start begins a chain:
 * GetNextFile takes the first checked node and SetFilename fills the transfer fields, a download
 * writes to a "_" sibling of the local file, and Completed stamps that file and starts the next
 * one. When no checked node is left, every "_" file is merged over its original, keeping "u" words
 * the user confirms and every "k" word, and file times are set from the catalog's times. The
 * transfer fields and SelectedNode are shared state written by GetNextFile and SetFilename and
 * read by Completed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using Crownwood.DotNetMagic.Controls;
using gTools.Properties;

namespace gTools
{
    public partial class TLanguage_Download : Form
    {
        /// <summary>
        /// Catalog folder tree replaced by the constructor; GetFileDate walks it to find a file's
        /// catalog time.
        /// </summary>
        private CFolder Folder = new CFolder();

        // -- Local
        LibraryType TransferMode = LibraryType.Unknown;

        private CConfigData ConfigData;

        // -- Download
        private WebClient m_WebClient = new WebClient();
        /// <summary>
        /// Local path relative to DownLocation, with the "_" suffix added by SetFilename, for
        /// example "Data\Lang_rus.xml_".
        /// </summary>
        private string TransferFilename = "";
        /// <summary>
        /// Server path with forward slashes and no "_" suffix, appended to URL_Server.
        /// </summary>
        private string TransferFilenameWeb = "";
        /// <summary>
        /// Catalog time string taken from the node's Tag; empty means the downloaded file gets no
        /// time stamp.
        /// </summary>
        private string TransferFilenameTime = "";

        /// <summary>
        /// Decides whether button2 closes the window or cancels the running download.
        /// </summary>
        private bool Transferring;
        /// <summary>
        /// Set before CancelAsync so Completed can tell a user cancel from a finished download;
        /// Completed clears it again.
        /// </summary>
        private bool TransferCancelRequest;

        /// <summary>
        /// UpdateLanguage points this at the catalog file itself; DisplayLanguage then resets it to
        /// the bare server base.
        /// </summary>
        private string URL_Server = "";                             // URL of download server
        private string DownLocation = "";						    // local download location 
        /// <summary>
        /// Node whose file is being transferred; null once GetNextFile finds no checked node.
        /// </summary>
        private Node SelectedNode;

        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        public TLanguage_Download(CConfigData c, LibraryType t, CFolder f)
        {
            Folder = f;

            // --

            TransferMode = t;
            ConfigData = c;

            // Must run before DisplayLanguage, which fills tc_Tree and reads StatusImages.
            InitializeComponent();

            // Runs first so the library's missing and out-of-date lists, read by DisplayLanguage,
            // come from the fresh catalog.
            UpdateLanguage();

            DisplayLanguage();
        }

        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        private void button2_Click(object sender, EventArgs e)
        {
            // close window
            if (!Transferring)
            {
                // Setting DialogResult closes a modal form.
                DialogResult = DialogResult.OK;
                return;
            }
            // Stop Loading
            TransferCancelRequest = true;
            // Completed still runs after this, sees TransferCancelRequest and stops the chain.
            m_WebClient.CancelAsync();
        }

        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Fetches the server's catalog next to the local one (LanguageLibrary.xml_), puts it in
        /// place and reads the library again, so the lists below are the server's. When the server
        /// cannot be reached, the local catalog is read again as it is.
        /// </summary>
        public void UpdateLanguage()
        {
            // Full file URL here; DisplayLanguage later cuts it back to the base.
            URL_Server =  ConfigData.URL_Language_Lib_Server + "LanguageLibrary.xml"; ;
            DownLocation = ConfigData.LocalLanguageFolder + "LanguageLibrary.xml_"; 
            try
            {
                // Synchronous, so the constructor waits for it; any failure is swallowed and the
                // local catalog is used as it is.
                m_WebClient.DownloadFile(new Uri(URL_Server), DownLocation);
            }
            catch
            {

            }
            // Puts the fetched "_" catalog in place before the library reads it.
            ProcessLanguageXML();
            ConfigData.LanguageLibrary.Load();
        }

        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        public void DisplayLanguage()
        {
            // Base URL and folder for the per-file transfers; SetFilename supplies the rest of
            // each path.
            URL_Server = ConfigData.URL_Language_Lib_Server;
            tc_Tree.Nodes.Clear();

            DownLocation = ConfigData.LocalLanguageFolder;

            // The catalog node goes first, so a Start fetches it before any language file; its Tag
            // stays null, so it gets no time stamp.
            Node myRootNode = new Node("LanguageLibrary.xml");
            myRootNode.CheckStates = NodeCheckStates.OnlyCheckbox;
            myRootNode.Checked = true;
            tc_Tree.Nodes.Add(myRootNode);

            // Image indices follow StatusImages' keys: 0 up to date, 1 missing, 3 out of date.
            myRootNode.Image = StatusImages.Images[1];

            // Display Missing Files

            foreach (CFile file in ConfigData.LanguageLibrary.MissingFiles)
            {
                String fullName = file.Name;
                myRootNode = new Node(fullName);
                // The catalog time as a string; GetNextFile reads it back only when the Tag is a
                // string.
                myRootNode.Tag = file.Time;


                myRootNode.CheckStates = NodeCheckStates.OnlyCheckbox;
                myRootNode.Checked = true;
                tc_Tree.Nodes.Add(myRootNode);

                myRootNode.Image = StatusImages.Images[1];
            }

            // Display File with Mismatch Date/Time

            foreach (CFile file in ConfigData.LanguageLibrary.OutOfDateFiles)
            {
                String fullName = file.Name;

                myRootNode = new Node(fullName);
                myRootNode.Tag = file.Time;

                myRootNode.CheckStates = NodeCheckStates.OnlyCheckbox;
                myRootNode.Checked = true;
                tc_Tree.Nodes.Add(myRootNode);

                // Out-of-date files are queued after the missing ones, since GetNextFile takes
                // nodes in tree order.
                myRootNode.Image = StatusImages.Images[3];
            }
        }


        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        private void button1_Click(object sender, EventArgs e)
        {
            // Picks the first checked node, unchecks it and fills the transfer fields.
            GetNextFile();

            if(SelectedNode != null)
            {
                SelectedNode.Text = "(Transferring) " + TransferFilename;
                SelectedNode.ForeColor = Color.Red;
                SelectedNode.NodeFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.World);
            }

            button2.Text = "Cancel";
            button1.Enabled = false;
            Transferring = true;

            // A file stamped by an earlier run is read-only and would block the download from
            // overwriting it.
            if (File.Exists(DownLocation + TransferFilename))
            {
                FileInfo fi = new FileInfo(DownLocation + TransferFilename);
                if (fi.Exists)
                {
                    fi.IsReadOnly = false;
                }
            }

            // Removing before adding keeps each handler subscribed once, however often Start is
            // pressed; removing an absent handler does nothing.
            m_WebClient.DownloadFileCompleted -= new System.ComponentModel.AsyncCompletedEventHandler(Completed);
            m_WebClient.DownloadProgressChanged -= new System.Net.DownloadProgressChangedEventHandler(ProgressChanged);
            m_WebClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Completed);
            m_WebClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(ProgressChanged);
            // Returns at once; Completed carries the chain on.
            m_WebClient.DownloadFileAsync(new Uri(URL_Server + TransferFilenameWeb), DownLocation + TransferFilename);
        }

        private void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Captured here because the cancel branch below resets TransferCancelRequest, yet the
            // chain must still stop.
            bool cancelled = TransferCancelRequest || e.Cancelled;
            if (SelectedNode != null)
            {
            

                // Set Date/Time
                if (!TransferCancelRequest)
                {
                    string localFilename = DownLocation + TransferFilename;
                    FileInfo fi = new FileInfo(localFilename);

                    // A missing or empty file counts as failed and is removed, so no empty "_"
                    // file is merged later.
                    if ((!fi.Exists) || (fi.Length < 1))
                    {
                        // Failed
                        SelectedNode.Text = "(Failed) " +  TransferFilename;
                        if (File.Exists(localFilename))
                        {
                            File.Delete(localFilename);
                        }
                    }
                    else
                    {

                        SelectedNode.Text = "(Complete) " +  TransferFilename;

                        SelectedNode.ForeColor = Color.Black;
                        SelectedNode.NodeFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
                        SelectedNode.Image = StatusImages.Images[0];

                        // The catalog node carries no time, so only language files are stamped and
                        // made read-only.
                        if(TransferFilenameTime.Length > 0) 
                        {
                            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
                            // Parsed with en-US rules, so the catalog times must use that format
                            // or the conversion throws.
                            DateTime TT = Convert.ToDateTime(TransferFilenameTime,provider);

                            File.SetCreationTime(localFilename, TT);
                            File.SetLastWriteTime(localFilename, TT);
                            File.SetLastAccessTime(localFilename, TT);

                            FileInfo fin = new FileInfo(DownLocation + TransferFilename);
                            if (fin.Exists)
                            {
                                // Read-only is cleared again before any later download to this
                                // path.
                                fin.IsReadOnly = true;
                            }
                        }
                    }
                }
                else
                {
                    // Reset so the next Start is not treated as cancelled.
                    TransferCancelRequest = false;
                    // Removes the partial download so it is not merged.
                    File.Delete(DownLocation + TransferFilename);
                    SelectedNode.Text = TransferFilename;
                    SelectedNode.ForeColor = Color.Black;
                    SelectedNode.NodeFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
                }

            }
            // Load next file

                String next = cancelled ? null : GetNextFile();
                // Null when the run was cancelled or no checked node is left.
                if (next != null)
                {
                    // SelectedNode now refers to the node GetNextFile just picked.
                    SelectedNode.Text = "(Transferring) " + TransferFilename;
                    SelectedNode.ForeColor = Color.Red;
                    SelectedNode.NodeFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);

                    // Creates the Data folder under DownLocation if it is missing, since the
                    // download cannot create it.
                    CreateFolder(TransferFilename);

                    string u = URL_Server + TransferFilenameWeb;

                    try
                    {
                        if (File.Exists(DownLocation + TransferFilename))
                        {
                            FileInfo fi = new FileInfo(DownLocation + TransferFilename);
                            if (fi.Exists)
                            {
                                fi.IsReadOnly = false;
                            }
                        }
                        // Each Completed starts the next download, so checked nodes are fetched
                        // one at a time in tree order.
                        m_WebClient.DownloadFileAsync(new Uri(URL_Server + TransferFilenameWeb), DownLocation + TransferFilename);
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // The downloads take the place of the files they were fetched beside.
                    ProcessLanguageXML();
                    // Merges every "_" file in the Data folder, including any left from earlier
                    // runs.
                    ProcessLanguageFile();
                    // Clears the bar for the next run.
                    SetProgress(0);
                    button2.Text = "Done";
                    button1.Enabled = true;
                    Transferring = false;
                }
        }


        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        private void ProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // Setting ProgressBar.Value outside its range throws; any such error is ignored.
            try
            {
                SetProgress(e.ProgressPercentage);
            }
            catch
            {

            }
        }


        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        private String GetNextFile()
        {
            // Only top-level nodes are scanned, which is all DisplayLanguage adds.
            String nextfile =null;
            foreach (Node node in tc_Tree.Nodes)
            {
                // Unchecking the picked node is what moves the chain on: the next call takes the
                // following checked node.
                if (node.Checked == true)
                {
                    // Turn off checkbox
                    node.Checked = false;

                    SelectedNode = node;

                    SetFilename(node.Text);
                    // Missing and out-of-date nodes hold a time string; the catalog node holds
                    // null and gets "".
                    if ( (node.Tag != null) && (node.Tag.GetType() == typeof(String)) )
                    {
                        TransferFilenameTime = (string)node.Tag;
                    }
                    else
                    {
                        TransferFilenameTime = "";
                    }
                    // Highlights the file being transferred.
                    SelectedNode.Select();

                    nextfile = node.Text;
                    break;
                }
            }

            // Clearing SelectedNode lets Completed skip node updates once nothing is left.
            if (nextfile == null)
            {
                SelectedNode = null;
            }

            return nextfile;
        }


        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// The catalog lies in the language folder, the language files in its Data folder. Each
        /// is fetched beside its local file (name_): ProcessLanguageXML and ProcessLanguageFile
        /// put it in place, keeping the words the user changed.
        /// </summary>
        public void SetFilename(String filename)
        {
            // "Lang_rus.xml" becomes local "Data\Lang_rus.xml_" and web "Data/Lang_rus.xml";
            // "LanguageLibrary.xml" becomes "LanguageLibrary.xml_" and "LanguageLibrary.xml".
            TransferFilename = (filename == "LanguageLibrary.xml") ? filename : @"Data\" + filename;
            TransferFilenameWeb = TransferFilename.Replace('\\', '/');
            TransferFilename += "_";
        }
        public void SetProgress(int pos)
        {
            // Value must lie within the bar's range of 0 to 100, or this throws.
            progressBar1.Value = pos;
        }

        private void CreateFolder(string path)
        {
            // For "Data\Lang_rus.xml_" the parts are "Data" and the file name; only DownLocation +
            // "Data" is created.
            string CD = DownLocation;
            string[] p = path.Split('\\');
            // The last part is the file name, so it is skipped.
            for (int i = 0; i < (p.Length - 1); i++)
            {
                string t = p[i];

                CD += t;
                // Does nothing when the directory already exists.
                Directory.CreateDirectory(CD);

                CD += @"\";
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            string newFilename = @"C:\Documents and Settings\All Users\Application Data\Northwind Automation\gToolsLibrary\LanguageLibrary\Data\Lang_rus.xml_";
            string oldFilename = @"C:\Documents and Settings\All Users\Application Data\Northwind Automation\gToolsLibrary\LanguageLibrary\Data\Lang_rus.xml";

            ProcessLanguageFile(newFilename, oldFilename);
        }
     
        private void ProcessLanguageXML()
        {
            // The "_" catalog is written by UpdateLanguage or by a chained download.
            string newFilename = ConfigData.LocalLanguageFolder + "LanguageLibrary.xml_";
            string oldFilename = ConfigData.LocalLanguageFolder + "LanguageLibrary.xml";

            // Verify files exists
            if (!File.Exists(newFilename))
            {
                // Nothing to do when no new catalog was fetched.
                return;
            }

            try
            {
                XmlDocument newXmlDoc = new XmlDocument();
                XmlTextReader newXmlReader = new XmlTextReader(newFilename);
                // No external resources such as DTDs are resolved while loading.
                newXmlReader.XmlResolver = null;
               newXmlDoc.Load(newXmlReader);
                // The reader holds the "_" file open; closing it lets File.Delete remove it below.
                newXmlReader.Close();

                // Only a catalog that parses as XML replaces the old one; a parse error leaves
                // both files as they were.
                newXmlDoc.Save(oldFilename);
                File.Delete(newFilename);
         
            }
            catch
            {

            }
 }

        // - - - - -    - - - - - - - - - - - - - - - - - - -
        // - - - - -    - - - - - - - - - - - - - - - - - - - -

        private void ProcessLanguageFile()
        {
            // Returns full paths; the Mono comment below rebuilds each from the file name.
            string[] fileEntries = Directory.GetFiles(ConfigData.LocalLanguageFolder + @"Data\");
            foreach (string found in fileEntries)
            {
                // Mono joins found paths with '/': the name goes back on the folder as written here.
                string newFilename = ConfigData.LocalLanguageFolder + @"Data\" + Path.GetFileName(found);
                // Only downloaded "_" files are merged; ordinary language files are left alone.
                if (newFilename.EndsWith(@"_"))
                {
                    // "…\Data\Lang_rus.xml_" maps to "…\Data\Lang_rus.xml".
                    string oldFilename = newFilename.Substring(0, newFilename.Length - 1);

                    ProcessLanguageFile(newFilename, oldFilename);
                    // ok to delete previous file
                    File.Delete(newFilename);
                    // Stamps the merged file with its catalog time, as the merge ends by doing as
                    // well.
                    ProcessLanguageFile_UpdateFileDate(oldFilename);
                    
                    }
            }
        }

        /// <summary>
        /// Merges the new file into the old one: fresh server words, with chosen words from the old
        /// file copied in, then saved under the old name.
        /// </summary>
        private void ProcessLanguageFile(string newFilename, string oldFilename)
        {
            // Verify files exists
            if (!File.Exists(newFilename))
            {
                return;
            }

            XmlDocument newXmlDoc = new XmlDocument();
            XmlTextReader newXmlReader = new XmlTextReader(newFilename);
            newXmlReader.XmlResolver = null;
            newXmlDoc.Load(newXmlReader);
            newXmlReader.Close();


            // The absolute path is evaluated from the document root, not from DocumentElement.
            XmlNodeList newList = newXmlDoc.DocumentElement.SelectNodes(@"/NewDataSet/language/string");


            foreach (XmlNode newNode in newList)
            {
                try
                {
                    // Marks every fetched word "e"; a node with no vendor attribute throws, is
                    // skipped and keeps no vendor.
                    if (newNode.Attributes["vendor"].Value != "e")
                    {
                        newNode.Attributes["vendor"].Value = "e";
                    }
                }
                catch
                {

                }

            }

            // Open previous file

            if (File.Exists(oldFilename))
            {
                XmlTextReader oldXmlReader = new XmlTextReader(oldFilename);
                oldXmlReader.XmlResolver = null;
                // Loads the whole old file in the constructor, so the reader can be closed before
                // the old file is overwritten.
                XPathDocument oldXmlDoc = new XPathDocument(oldXmlReader);
                oldXmlReader.Close();
                XPathNavigator oldXmlNav = oldXmlDoc.CreateNavigator();

                XPathNodeIterator oldIterator = oldXmlNav.Select(@"/NewDataSet/language/string");

                while (oldIterator.MoveNext())
                {
                    try
                    {
                        // GetAttribute returns "" when an attribute is absent, so such entries
                        // match neither vendor test below.
                        string value = oldIterator.Current.GetAttribute("value", oldIterator.Current.NamespaceURI);
                        string id = oldIterator.Current.GetAttribute("id", oldIterator.Current.NamespaceURI);
                        string vendor = oldIterator.Current.GetAttribute("vendor", oldIterator.Current.NamespaceURI);

                        // Words edited by the user ("u") are offered one at a time; answering No
                        // keeps the server's word.
                        if (String.Compare(vendor, "u", true) == 0)
                        {
                            string query = @"User modified word = """ + value + @""" in previous file." + "\r\r";
                            query += @"Do you wish to keep this modified work?";
                            DialogResult result = MessageBox.Show(this, query, @"Word Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                // A kept word becomes "k", so on the next update it is carried
                                // over without asking.
                                ProcessLanguageFile_UpdateWord(newXmlDoc, newList, id, value, vendor);
                            }
                        }

                        // Words already kept are copied over silently.
                        if (String.Compare(vendor, "k", true) == 0)
                        {
                            ProcessLanguageFile_UpdateWord(newXmlDoc, newList, id, value, vendor);
                        }
                    }
                    catch
                    {

                    }
                }
            }


            // Written even when no old file existed, so the "_" file's content always lands under
            // the plain name.
            newXmlDoc.Save(oldFilename);
            ProcessLanguageFile_UpdateFileDate(oldFilename);
        }

        /// <summary>
        /// Scans every new string node, so each kept word costs one pass over the new file.
        /// </summary>
        private void ProcessLanguageFile_UpdateWord(XmlDocument newXmlDoc, XmlNodeList newList,
            string id, string value, string vendor)
        {
            foreach (XmlNode newNode in newList)
            {
                XmlAttributeCollection attrib = newNode.Attributes;
                foreach (XmlAttribute attr in attrib)
                {
                    // Both the attribute name and the id value compare case-insensitively; every
                    // node with a matching id is updated.
                    if (String.Compare("id", attr.Name, true) == 0)
                    {
                        if (String.Compare(id, attr.Value, true) == 0)
                        {
                            // ok update
                            newNode.Attributes["value"].Value = value;
                            // A node with no value or vendor attribute throws here, and the
                            // caller's catch skips the rest of that word.
                            newNode.Attributes["vendor"].Value = "k";
                        }
                    }
                }
            }
        }

        private void ProcessLanguageFile_UpdateFileDate(string filename)
        {
            // For folder "C:\L\" and file "C:\L\Data\Lang_rus.xml" the tag is "Data\Lang_rus.xml".
            String TagName = GetFileDate(filename.Substring(ConfigData.LocalLanguageFolder.Length));

            FileInfo fi = new FileInfo(filename);
            String CurrentDateTime = fi.LastWriteTime.ToString();
            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
            // Needs the catalog time in en-US form; a file the catalog does not list yields null.
            DateTime TT = Convert.ToDateTime(TagName,provider);

            // All three times are set to the catalog time, since saving the merged file changed
            // them.
            File.SetCreationTime(filename, TT);
            File.SetLastWriteTime(filename, TT);
            File.SetLastAccessTime(filename, TT);
        }


        /// <summary>
        /// For "Data\Lang_rus.xml" it looks for folder "Data" under the root, then file
        /// "Lang_rus.xml" there, matching names case-insensitively.
        /// </summary>
        public string GetFileDate(string tag)
        {
            // Root
            string[] m = tag.Split('\\');

            CFolder folder = Folder;
            // Every part except the last is a folder name; an unmatched part leaves the search at
            // the current folder.
            for (int i = 0; i < (m.Length - 1); i++)
            {
                foreach (CFolder f in folder.Folders)
                {
                    if (string.Compare(f.Name, m[i], true) == 0)
                    {
                        folder = f;
                        break;
                    }
                }
            }

            String result;
            // A name with no backslash, such as "LanguageLibrary.xml", is looked up among the
            // root's files.
            foreach (CFile file in folder.Files)
            {
                if (String.Compare(file.Name, m[m.Length - 1], true) == 0)
                    {
                        result = file.Time;
                        return result;
                    }
            }
            // Null when no file matches the last part.
            return null;
        }
    }
}
