using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Controls;
using Devart.Data.MySql;
using SyroTix;
using ElanSystem;

namespace gTools
{
    /// <summary>
    /// The shared configuration: local library folders (created at start), server locations (each
    /// can be overridden by a "Key=Value" line in LocalgToolsFolder + "gTools.ini"), the libraries,
    /// the shared controls, and the database connections inherited from CDatabase.
    /// </summary>
    public class CConfigData : CDatabase
    {
        public event LibraryVersion_ResultsUpdateComplete_Delegate LibraryVersion_ResultsUpdateComplete_Event;

        public CListTree tc_Tree;
        public CMainNavigator uc_MainNavigation;
        public int UserID = -1;

        public CManualLibrary ManualLibrary;
        public CIRLibrary IRLibrary;
        public CSerialLibrary SerialLibrary;
        public CFirmwareLibrary FirmwareLibrary;
        public CLanguageLibrary LanguageLibrary;
        public CHelpLibrary HelpLibrary;
        public CIconLibrary IconLibrary;

        public CHelper Helper;
        public CHLSerialPort ComPort;
        public CHLServiceGrid uc_HLServiceGrid;
        public CHLServiceGrid uc_HLServiceGrid2;

        // Every folder ends with '\' except LocalCatalogPath.
        public string LocalRootFolder;
        public string LocalgToolsFolder;
        public string LocalIRFolder;
        public string LocalSerialFolder;
        public string LocalLanguageFolder;
        public string LocalFirmwareFolder;
        public string LocalIconFolder;
        public string LocalHelpFolder;
        public string LocalCatalogPath;
        public string LocalTempTransferFolder;
        public string LocalDataTransferFolder;

        public string URL_IR_Lib_Server;
        public string URL_Serial_Lib_Server;
        public string URL_Catalog_Lib_Server;
        public string URL_Icon_Lib_Server;
        public string URL_Firmware_Lib_Server;
        public string URL_Help_Lib_Server;
        public string URL_Language_Lib_Server;
        public string RemoteFirmwareLibraryLocation;
        public string URL_RSS;

        private List<LibraryVersion> Versions = new List<LibraryVersion>();

        public CConfigData(CListTree listTree)
        {
            tc_Tree = listTree;

            LocalRootFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Brivelor Home Systems\gToolsLibrary\";
            LocalgToolsFolder = LocalRootFolder + @"gTools\";
            LocalIRFolder = LocalRootFolder + @"IRLibrary\";
            LocalSerialFolder = LocalRootFolder + @"SerialLibrary\";
            LocalLanguageFolder = LocalRootFolder + @"Language_Library\";
            LocalFirmwareFolder = LocalRootFolder + @"Firmware\";
            LocalIconFolder = LocalRootFolder + @"IconLibrary\";
            LocalHelpFolder = LocalRootFolder + @"HelpLibrary\";
            LocalCatalogPath = LocalRootFolder + "Catalog";
            LocalTempTransferFolder = LocalRootFolder + @"Temp\";
            LocalDataTransferFolder = LocalRootFolder + @"DataTransfer\";
            foreach (string folder in new string[] { LocalgToolsFolder + @"MySystems\", LocalIRFolder, LocalSerialFolder,
                LocalLanguageFolder + @"Data\", LocalFirmwareFolder, LocalIconFolder, LocalHelpFolder, LocalCatalogPath,
                LocalTempTransferFolder, LocalDataTransferFolder })
            {
                Directory.CreateDirectory(folder);
            }

            string server = "http://www.library-downloads.example/";
            URL_IR_Lib_Server = Setting("URL_IR_Lib_Server", server + "IRLibrary/");
            URL_Serial_Lib_Server = Setting("URL_Serial_Lib_Server", server + "SerialLibrary/");
            URL_Catalog_Lib_Server = Setting("URL_Catalog_Lib_Server", server + "Catalog/");
            URL_Icon_Lib_Server = Setting("URL_Icon_Lib_Server", server + "IconLibrary/");
            URL_Firmware_Lib_Server = Setting("URL_Firmware_Lib_Server", server + "Firmware/");
            URL_Help_Lib_Server = Setting("URL_Help_Lib_Server", server + "HelpLibrary/");
            URL_Language_Lib_Server = Setting("URL_Language_Lib_Server", "http://www.download-server.example/Language_Library/");
            RemoteFirmwareLibraryLocation = Setting("RemoteFirmwareLibraryLocation", "Firmware/");
            URL_RSS = Setting("URL_RSS", server + "rss/news.xml");
            // "FTP_Location=//host[:port]/folder/" points the uploads (a placeholder host) elsewhere.
            CFTP_Tansfer.Location = Setting("FTP_Location", CFTP_Tansfer.Location);
            // "RelayServer=host[:port]" points the relay (a placeholder host) elsewhere.
            string[] relay = Setting("RelayServer", CHLServer.RelayServer).Split(':');
            CHLServer.RelayServer = relay[0];
            if (relay.Length > 1) CHLServer.RelayPort = int.Parse(relay[1]);

            ManualLibrary = new CManualLibrary(this);
            IRLibrary = new CIRLibrary(this);
            SerialLibrary = new CSerialLibrary(this);
            FirmwareLibrary = new CFirmwareLibrary(this);
            LanguageLibrary = new CLanguageLibrary(this);
            HelpLibrary = new CHelpLibrary(this);

            Helper = new CHelper(LocalgToolsFolder);
            ComPort = new CHLSerialPort();
            uc_HLServiceGrid = new CHLServiceGrid();
            uc_HLServiceGrid.ConfigData = this;
            uc_HLServiceGrid2 = new CHLServiceGrid();
            uc_HLServiceGrid2.ConfigData = this;
        }

        public int SerialTermaintorIndex
        {
            get { return Properties.Settings.Default.SerialTermaintorIndex; }
            set
            {
                Properties.Settings.Default.SerialTermaintorIndex = value;
                Properties.Settings.Default.Save();
            }
        }

        public void InitializeLibrary(DisplayType type)
        {
            if (type == DisplayType.Icon && IconLibrary == null)
            {
                IconLibrary = new CIconLibrary(this, tc_Tree);
            }
        }

        #region Library versions
        /// <summary>
        /// The version to stamp in a regenerated catalog: the server's, as the last status check
        /// read it from library_versions, or else the local catalog's ("" when there is none). For
        /// LibraryType.Application it is the program's own version.
        /// </summary>
        public string GetLibraryVersion(LibraryType type)
        {
            if (type == LibraryType.Application) return Application.ProductVersion;
            LibraryVersion version = Versions.Find(v => v.Type == type);
            return (version != null && version.Version != null) ? version.Version : GetLocalLibraryVersion(type);
        }

        /// <summary>
        /// The version stamped in the local catalog XML, or null when there is no readable catalog.
        /// </summary>
        public string GetLocalLibraryVersion(LibraryType type)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(CatalogFile(type));
                XmlElement version = doc.DocumentElement["Version"];
                return (version != null) ? version.GetAttribute("Name") : "";
            }
            catch
            {
                return null;
            }
        }

        private string CatalogFile(LibraryType type)
        {
            switch (type)
            {
                case LibraryType.Catalog: return LocalCatalogPath + @"\Catalog.xml";
                case LibraryType.IR: return LocalIRFolder + "IRLibrary.xml";
                case LibraryType.Serial: return LocalSerialFolder + "SerialLibrary.xml";
                case LibraryType.Icon: return LocalIconFolder + "IconLibrary.xml";
                case LibraryType.Firmware: return LocalFirmwareFolder + "FirmwareLibrary.xml";
                case LibraryType.Language: return LocalLanguageFolder + "LanguageLibrary.xml";
                case LibraryType.Help: return LocalHelpFolder + "HelpLibrary.xml";
            }
            return null;
        }

        public bool GetLibraryVersionResult(LibraryType type)
        {
            LibraryVersion version = Versions.Find(v => v.Type == type);
            return (version == null) || version.UpToDate;
        }

        /// <summary>
        /// The libraries (the application aside) whose local catalog differs from the server's.
        /// </summary>
        public int GetNumberOfOutDateLibraries()
        {
            return Versions.FindAll(v => !v.UpToDate && v.Type != LibraryType.Application).Count;
        }

        /// <summary>
        /// Runs CheckLibraryStatus2 on a worker thread, then raises
        /// LibraryVersion_ResultsUpdateComplete_Event on the calling (UI) thread.
        /// </summary>
        public void CheckLibraryStatus()
        {
            SynchronizationContext ui = SynchronizationContext.Current ?? new SynchronizationContext();
            ThreadPool.QueueUserWorkItem(delegate
            {
                CheckLibraryStatus2();
                ui.Post(delegate { LibraryVersion_ResultsUpdateComplete_Event?.Invoke(); }, null);
            });
        }

        /// <summary>
        /// Compares each local catalog's version with the server's row in library_versions (and
        /// the program's version with the "Application" row). A library counts as out of date when
        /// the server answers and its catalog is missing or carries another version; when the
        /// server cannot be reached every library counts as up to date. True when none is out of
        /// date.
        /// </summary>
        public bool CheckLibraryStatus2()
        {
            Dictionary<string, string> server = null;
            try
            {
                // A connection of its own, as this may run on a worker thread.
                using (MySqlConnection connection = new MySqlConnection())
                {
                    connection.ConnectionString = dl_Resources.ConnectionString;
                    connection.Open();
                    MySqlCommand command = connection.CreateCommand();
                    command.CommandText = "select Library, Version from library_versions";
                    Dictionary<string, string> rows = new Dictionary<string, string>();
                    using (MySqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read()) rows[(string)dr.GetValue("Library")] = (string)dr.GetValue("Version");
                    }
                    server = rows;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Library versions not read: " + ex.Message);
            }

            List<LibraryVersion> versions = new List<LibraryVersion>();
            foreach (LibraryType type in Enum.GetValues(typeof(LibraryType)))
            {
                if (type == LibraryType.Unknown) continue;
                LibraryVersion version = new LibraryVersion();
                version.Name = type.ToString();
                version.Type = type;
                if (server != null)
                {
                    server.TryGetValue(version.Name, out version.Version);
                    version.UpToDate = IsCurrent(version, (type == LibraryType.Application) ? Application.ProductVersion : GetLocalLibraryVersion(type));
                }
                versions.Add(version);
            }
            Versions = versions;
            return GetNumberOfOutDateLibraries() == 0 && GetLibraryVersionResult(LibraryType.Application);
        }

        private static bool IsCurrent(LibraryVersion server, string local)
        {
            return (local != null) && (server.Version == null || server.Version == local);
        }

        /// <summary>
        /// Regenerates the catalog XML of each out-of-date library from the database, reloads its
        /// file statuses and redraws the library tree.
        /// </summary>
        public void DownloadLibraryXMLFiles()
        {
            foreach (LibraryVersion version in Versions)
            {
                if (version.UpToDate || version.Type == LibraryType.Application) continue;
                try
                {
                    switch (version.Type)
                    {
                        case LibraryType.Catalog: ManualLibrary.DownloadLibrary(); break;
                        case LibraryType.IR: IRLibrary.DownloadLibrary(); break;
                        case LibraryType.Serial: SerialLibrary.DownloadLibrary(); break;
                        case LibraryType.Firmware: FirmwareLibrary.DownloadLibrary(); break;
                        case LibraryType.Language: LanguageLibrary.DownloadLibrary(); break;
                        case LibraryType.Help: HelpLibrary.DownloadLibrary(); break;
                        case LibraryType.Icon:
                            InitializeLibrary(DisplayType.Icon);
                            IconLibrary.DownloadLibrary();
                            IconLibrary.Load();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("Catalog " + version.Name + " not rebuilt: " + ex.Message);
                }
                version.UpToDate = IsCurrent(version, GetLocalLibraryVersion(version.Type));
            }
            if (tc_Tree != null) tc_Tree.SetBitmaps();
        }
        #endregion

        #region Server posts (library maintenance)
        /// <summary>
        /// A dealer's submission (submissions row id) is fetched from the upload server's
        /// Submissions/id/ folder into the local Submissions folder, where it is reviewed; the
        /// local path is returned.
        /// </summary>
        public string GetSubmittedFile(int id, string filename)
        {
            string local = LocalTempTransferFolder + @"Submissions\" + filename;
            MakeSureFoldersExist(local);
            using (WebClient client = new WebClient())
            {
                // The upload server's user, as CFTP_Tansfer sends it.
                client.Credentials = new NetworkCredential("FTP_USER_PLACEHOLDER", "FTP_PASSWORD_PLACEHOLDER");
                client.DownloadFile("ftp:" + CFTP_Tansfer.Location + "Submissions/" + id + "/" + filename, local);
            }
            return local;
        }

        /// <summary>
        /// Posts the reviewed submission (as GetSubmittedFile left it) as a new file of the IR
        /// library under brand company and category (as PostFile2_IR), then marks it posted ("P").
        /// </summary>
        public bool PostFile_IR(string filename, string company, string category, string date, int id, string submittedBy)
        {
            return PostSubmitted(LibraryType.IR, filename, company, category, date, id, submittedBy);
        }

        public bool PostFile_Serial(string filename, string company, string category, string date, int id, string submittedBy)
        {
            return PostSubmitted(LibraryType.Serial, filename, company, category, date, id, submittedBy);
        }

        private bool PostSubmitted(LibraryType type, string filename, string company, string category, string date, int id, string submittedBy)
        {
            return Post(delegate
            {
                if (!PostNew(type, filename, company, category, date, 1, submittedBy, LocalTempTransferFolder + "Submissions")) return false;
                Sql("update submissions set Status = 'P' where ID = @0", id);
                return true;
            });
        }

        /// <summary>
        /// Sets the status of the submissions row ("R" rejects it); an error is shown.
        /// </summary>
        public void SetSubmitStatus(string id, string status)
        {
            try
            {
                Resources_Open();
                Sql("update submissions set Status = @0 where ID = @1", status, int.Parse(id));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Status not set", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Resources_Close();
            }
        }

        /// <summary>
        /// A new IR file (brand and category by name; a new name gets the next ID): it goes up by
        /// FTP to IRLibrary/brand/category/, gets its ir_table row and becomes the local library's
        /// copy, and the library's version is raised. False when the upload or the database fails.
        /// </summary>
        public bool PostFile2_IR(string filename, string brand, string category, string date, int rating, string submittedBy, string localPath)
        {
            return Post(delegate { return PostNew(LibraryType.IR, filename, brand, category, date, rating, submittedBy, localPath); });
        }

        /// <summary>
        /// As PostFile2_IR for serial_table, with the brand and category given by ID.
        /// </summary>
        public bool PostFile2_Serial(string filename, string brandID, string categoryID, string date, int rating, string submittedBy, string localPath)
        {
            return Post(delegate
            {
                Resources_Open();
                string brand = (string)Sql("select NAME as v from brand_table where IDD = @0", int.Parse(brandID));
                string category = (string)Sql("select Name as v from category_table where ID = @0", int.Parse(categoryID));
                return PostNew(LibraryType.Serial, filename, brand, category, date, rating, submittedBy, localPath);
            });
        }

        private bool PostNew(LibraryType type, string filename, string brand, string category, string date, int rating, string submittedBy, string localPath)
        {
            Stage(localPath + "\\" + filename, filename);
            if (!Upload(filename, type + "Library/" + brand + "/" + category + "/")) return false;
            if (!IsConnected) Resources_Open();
            Sql("insert into " + type.ToString().ToLower() + "_table (Name, Filename, Brand, Category, SubmittedBy, Rating, Date) values (@0, @0, @1, @2, @3, @4, @5)",
                filename, NameID("brand_table", "IDD", "NAME", brand), NameID("category_table", "ID", "Name", category), int.Parse(submittedBy), rating, UsDate(date));
            PostFile_UpdateLibraryTable(type);
            Keep(filename, type, brand, category, date);
            return true;
        }

        /// <summary>
        /// A new firmware_table row for the model; the caller then sends the file by FTP.
        /// </summary>
        public bool PostFile_Firmware(string filename, string modelID, string date, string modelName, bool visible)
        {
            return Post(delegate
            {
                Resources_Open();
                Sql("insert into firmware_table (Name, Filename, Model, Date, ModelType, Visible) values (@0, @0, @1, @2, @3, @4)",
                    filename, int.Parse(modelID), UsDate(date), modelName, visible ? 1 : 0);
                PostFile_UpdateLibraryTable(LibraryType.Firmware);
                return true;
            });
        }

        /// <summary>
        /// Replaces the library file at treePath ("IR Library\brand\category\file") with localFile:
        /// it goes up by FTP under the library's name, the row gets the new date and the file
        /// becomes the local library's copy; the library's version is raised.
        /// </summary>
        public bool PostFile2_IR_Update(string localFile, string treePath, string date, string submittedBy)
        {
            return Post(delegate { return PostUpdate(LibraryType.IR, localFile, treePath, date, submittedBy); });
        }

        /// <summary>
        /// As PostFile2_IR_Update; only the file name comes, so the file is the one of that name in
        /// the node's folder of the local library.
        /// </summary>
        public bool PostFile2_Serial_Update(string filename, string treePath, string date, string submittedBy)
        {
            return Post(delegate { return PostUpdate(LibraryType.Serial, filename, treePath, date, submittedBy); });
        }

        private bool PostUpdate(LibraryType type, string localFile, string treePath, string date, string submittedBy)
        {
            string[] path = treePath.Split('\\');
            string table = type.ToString().ToLower() + "_table";
            Resources_Open();
            object id = Sql("select IDD as v from " + table + " where Name = @0 and Brand = (select IDD from brand_table where NAME = @1) and " +
                "Category = (select ID from category_table where Name = @2)", path[3], path[1], path[2]);
            if (id == null) throw new Exception("The server library has no " + treePath + ".");
            if (type == LibraryType.Serial) localFile = LocalSerialFolder + path[1] + "\\" + path[2] + "\\" + localFile;
            Stage(localFile, path[3]);
            if (!Upload(path[3], type + "Library/" + path[1] + "/" + path[2] + "/")) return false;
            Sql("update " + table + " set Date = @0, SubmittedBy = @1 where IDD = @2", UsDate(date), int.Parse(submittedBy), id);
            PostFile_UpdateLibraryTable(type);
            Keep(path[3], type, path[1], path[2], date);
            return true;
        }

        /// <summary>
        /// A new manual for a product (the ID): a copy of the file goes into the local catalog folder
        /// with the manual's date as its time, and its docdata row (format, type, file name, title,
        /// revision, date) is added; the catalog's version is raised. The caller sends the file by FTP.
        /// </summary>
        public bool PostFile_Manual(int product, string format, string type, string filename, string folder, string title, string rev, string date)
        {
            return PostCatalog(delegate
            {
                DateTime time = Convert.ToDateTime(UsDate(date), new CultureInfo("en-US"));
                File.Copy(folder + "\\" + filename, LocalCatalogPath + "\\" + filename, true);
                File.SetLastWriteTime(LocalCatalogPath + "\\" + filename, time);
                Sql("insert into docdata (relprod1, subdate, format, filetype, link2file, filename, rev) values (@0, @1, @2, @3, @4, @5, @6)",
                    product, UsDate(date), format, type, filename, title, rev);
            });
        }

        /// <summary>
        /// A change of the manual catalog's tables (g_categories, proddata, docdata) as a post: change
        /// runs its statements through Sql, then the catalog's version is raised.
        /// </summary>
        public bool PostCatalog(Action change)
        {
            return Post(delegate
            {
                Resources_Open();
                change();
                PostFile_UpdateLibraryTable(LibraryType.Catalog);
                return true;
            });
        }

        /// <summary>
        /// Runs a post; an error is shown and gives false. The resources connection is closed after.
        /// A post raised the server's version, so the out-of-date local catalogs are then rebuilt:
        /// a posted file gets its row's ID and date here too.
        /// </summary>
        private bool Post(Func<bool> post)
        {
            try
            {
                if (!post()) return false;
            }
            catch (Exception ex)
            {
                Logger.Log("Post failed: " + ex.Message);
                MessageBox.Show(ex.Message, "Post failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Resources_Close();
            }
            CheckLibraryStatus2();
            DownloadLibraryXMLFiles();
            return true;
        }

        /// <summary>
        /// Runs SQL with values as @0, @1 ...: a select gives its column "v" of the first row (or
        /// null), anything else the number of rows it changed.
        /// </summary>
        public object Sql(string sql, params object[] values)
        {
            MySqlCommand command = Resources_CreateCommand(sql);
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@" + i, values[i]);
            if (!sql.StartsWith("select")) return command.ExecuteNonQuery();
            using (MySqlDataReader dr = command.ExecuteReader())
            {
                return dr.Read() ? dr.GetValue("v") : null;
            }
        }

        /// <summary>
        /// The ID of the named brand or category row; a new name is added with the next ID.
        /// </summary>
        private int NameID(string table, string id, string name, string value)
        {
            object row = Sql("select " + id + " as v from " + table + " where " + name + " = @0", value);
            if (row != null) return (int)row;
            Sql("insert into " + table + " (" + id + ", " + name + ") select coalesce(max(" + id + "), 0) + 1, @0 from " + table, value);
            return NameID(table, id, name, value);
        }

        // The catalogs read dates in en-US form; the dialogs give a file's time in the machine's.
        private static string UsDate(string date)
        {
            DateTime time;
            return DateTime.TryParse(date, out time) ? time.ToString(new CultureInfo("en-US")) : date;
        }

        // Copies file as name into the temp transfer folder, with the file's time.
        private void Stage(string file, string name)
        {
            File.Copy(file, LocalTempTransferFolder + name, true);
            File.SetLastWriteTime(LocalTempTransferFolder + name, File.GetLastWriteTime(file));
        }

        /// <summary>
        /// Sends the staged file by FTP to remotePath under FTP_Location through the transfer dialog,
        /// which starts at once and is closed with Return. True when the file arrived.
        /// </summary>
        private bool Upload(string name, string remotePath)
        {
            using (CFTP_Tansfer ftp = new CFTP_Tansfer(true))
            {
                ftp.Filename = name;
                ftp.LocalPath = LocalTempTransferFolder;
                ftp.RemotePath = remotePath;
                ftp.ShowDialog();
                return ftp.Transferred;
            }
        }

        // Moves a staged file into the local library at brand\category\, with its row's date as its time.
        private void Keep(string name, LibraryType type, string brand, string category, string date)
        {
            string target = ((type == LibraryType.IR) ? LocalIRFolder : LocalSerialFolder) + brand + "\\" + category + "\\" + name;
            MakeSureFoldersExist(target);
            File.Copy(LocalTempTransferFolder + name, target, true);
            File.SetLastWriteTime(target, Convert.ToDateTime(UsDate(date), new CultureInfo("en-US")));
            File.Delete(LocalTempTransferFolder + name);
        }

        /// <summary>
        /// Raises the server's version of a library (the last number of "a.b.c.n"; a library without
        /// a row starts at "1.0.0.1"), so clients rebuild its catalog. It uses dl_Resources, open
        /// or not.
        /// </summary>
        public void PostFile_UpdateLibraryTable(LibraryType type)
        {
            bool open = !IsConnected;
            try
            {
                if (open) Resources_Open();
                MySqlCommand command = Resources_CreateCommand("select Version from library_versions where Library = @library");
                command.Parameters.AddWithValue("@library", type.ToString());
                string version = "1.0.0.0";
                using (MySqlDataReader dr = command.ExecuteReader())
                {
                    if (dr.Read()) version = (string)dr.GetValue("Version");
                }
                int dot = version.LastIndexOf('.');
                int change;
                int.TryParse(version.Substring(dot + 1), out change);
                command = Resources_CreateCommand("replace into library_versions (Library, Version) values (@library, @version)");
                command.Parameters.AddWithValue("@library", type.ToString());
                command.Parameters.AddWithValue("@version", version.Substring(0, dot + 1) + (change + 1));
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Log("Library version not raised: " + ex.Message);
            }
            finally
            {
                if (open) Resources_Close();
            }
        }
        #endregion

        public void NIC_Detection()
        {
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus != OperationalStatus.Up) continue;
                    foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
                    {
                        if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            Logger.Log("NIC: " + nic.Name + " " + address.Address);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// True when a network adapter other than loopback is up (no traffic is sent).
        /// </summary>
        public bool NetworkConnectionExists()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback) return true;
            }
            return false;
        }

        public bool AlreadyRunning(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 0;
        }

        public void MakeSureFoldersExist(string filePath)
        {
            int index = filePath.LastIndexOfAny(new char[] { '\\', '/' });
            if (index > 0) Directory.CreateDirectory(filePath.Substring(0, index));
        }

        public void ClearTempTransferFolder(string folder)
        {
            try
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
            catch { }
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Drops library (managed) file nodes: those whose Image.Tag holds a status other than 2 (user file).
        /// </summary>
        public void RemoveManagedNodes(Node parent)
        {
            for (int i = parent.Nodes.Count - 1; i >= 0; i--)
            {
                Node node = parent.Nodes[i];
                if (node.Image != null && node.Image.Tag is int && (int)node.Image.Tag != 2)
                {
                    parent.Nodes.Remove(node);
                }
                else
                {
                    RemoveManagedNodes(node);
                }
            }
        }

        /// <summary>
        /// Drops folder nodes (Tag null) left without children. parent itself stays.
        /// </summary>
        public void RemoveEmptyNodes(Node parent)
        {
            for (int i = parent.Nodes.Count - 1; i >= 0; i--)
            {
                Node node = parent.Nodes[i];
                if (node.Tag != null) continue;
                RemoveEmptyNodes(node);
                if (node.Nodes.Count == 0) parent.Nodes.Remove(node);
            }
        }

        public List<string> GetBrands(DisplayType type)
        {
            switch (type)
            {
                case DisplayType.IR: return IRLibrary.GetBrands();
                case DisplayType.Serial: return SerialLibrary.GetBrands();
            }
            return null;
        }

        /// <summary>
        /// The document types of the local manual catalog.
        /// </summary>
        public void GetSupprtedDocTypes(List<CDocCategory> list)
        {
            ComboBox types = new ComboBox();
            ManualLibrary.GetManualCategoryTypes(types);
            foreach (object type in types.Items)
            {
                CDocCategory category = new CDocCategory();
                category.ID = list.Count;
                category.DocType = type.ToString();
                list.Add(category);
            }
            types.Dispose();
        }

        /// <summary>
        /// Asks for the file to import and its place in the library, then hands both to the panel.
        /// </summary>
        public void SetFileImport(string activePath, CDisplayHandler handler, DisplayType type)
        {
            FileCommand command;
            string filter;
            switch (type)
            {
                case DisplayType.IR: command = FileCommand.ImportIR; filter = "IR Files (*.hir;*.eir;*.irf)|*.hir;*.eir;*.irf"; break;
                case DisplayType.Serial: command = FileCommand.ImportSerial; filter = "Serial Files (*.hsr;*.sc4_ser)|*.hsr;*.sc4_ser"; break;
                case DisplayType.Language: command = FileCommand.ImportLanguage; filter = "Language Files (*.xml)|*.xml"; break;
                default: return;
            }
            OpenFileDialog open = new OpenFileDialog();
            open.InitialDirectory = LocalDataTransferFolder;
            // Mono matches the patterns case-sensitively: the upper-case ones (as Export writes) are added.
            open.Filter = filter + ";" + filter.Substring(filter.IndexOf('|') + 1).ToUpper();
            if (open.ShowDialog() != DialogResult.OK) return;

            CHIR_NewFileName name = new CHIR_NewFileName(this, activePath, open.FileName, type, false, true);
            if (name.ShowDialog() != DialogResult.OK) return;
            string toFile = (type == DisplayType.Language) ? LocalLanguageFolder + @"Data\" + name.FilenameLanguage : name.Filename;
            handler.SetFileCommand(open.FileName, toFile, type, command, false);
        }

        public void SetFileRename(string activePath, CDisplayHandler handler, DisplayType type)
        {
            if (activePath == null) return;
            CHIR_RenameFilename dialog = new CHIR_RenameFilename(this, activePath, type);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                handler.SetFileCommand(dialog.FromFilename, dialog.ToFilename, type, FileCommand.Rename, false);
            }
        }
    }
}
