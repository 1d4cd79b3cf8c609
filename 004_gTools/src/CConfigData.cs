using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Controls;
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

        private Dictionary<string, string> IniSettings = new Dictionary<string, string>();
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

            LoadSettings();
            string server = "http://www.library-downloads.example/";
            URL_IR_Lib_Server = Setting("URL_IR_Lib_Server", server + "IRLibrary/");
            URL_Serial_Lib_Server = Setting("URL_Serial_Lib_Server", server + "SerialLibrary/");
            URL_Catalog_Lib_Server = Setting("URL_Catalog_Lib_Server", server + "Catalog/");
            URL_Icon_Lib_Server = Setting("URL_Icon_Lib_Server", server + "IconLibrary/");
            URL_Firmware_Lib_Server = Setting("URL_Firmware_Lib_Server", server + "Firmware/");
            URL_Help_Lib_Server = Setting("URL_Help_Lib_Server", server + "HelpLibrary/");
            URL_Language_Lib_Server = Setting("URL_Language_Lib_Server", "http://www.download-server.example/Language_Library/");
            RemoteFirmwareLibraryLocation = Setting("RemoteFirmwareLibraryLocation", "Firmware/");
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

        private void LoadSettings()
        {
            string file = LocalgToolsFolder + "gTools.ini";
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int index = line.IndexOf('=');
                if (index > 0) IniSettings[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
            }
        }

        private string Setting(string key, string defaultValue)
        {
            string value;
            return IniSettings.TryGetValue(key, out value) ? value : defaultValue;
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
        /// The version stamped in the local catalog XML ("" when there is none); the application's
        /// own version for LibraryType.Application.
        /// </summary>
        public string GetLibraryVersion(LibraryType type)
        {
            if (type == LibraryType.Application) return Application.ProductVersion;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(CatalogFile(type));
                XmlElement version = doc.DocumentElement["Version"];
                if (version != null) return version.GetAttribute("Name");
            }
            catch { }
            return "";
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
            foreach (LibraryVersion version in Versions)
            {
                if (version.Type == type) return version.UpToDate;
            }
            return true;
        }

        public int GetNumberOfOutDateLibraries()
        {
            return Versions.FindAll(v => !v.UpToDate).Count;
        }

        /// <summary>
        /// Runs the check and raises LibraryVersion_ResultsUpdateComplete_Event on the calling thread.
        /// </summary>
        public void CheckLibraryStatus()
        {
            CheckLibraryStatus2();
            LibraryVersion_ResultsUpdateComplete_Event?.Invoke();
        }

        /// <summary>
        /// Records the local version of every library. No server version is consulted yet, so each
        /// counts as up to date. True when none is out of date.
        /// </summary>
        public bool CheckLibraryStatus2()
        {
            Versions.Clear();
            foreach (LibraryType type in Enum.GetValues(typeof(LibraryType)))
            {
                if (type == LibraryType.Unknown) continue;
                LibraryVersion version = new LibraryVersion();
                version.Name = type.ToString();
                version.Type = type;
                version.Version = GetLibraryVersion(type);
                Versions.Add(version);
            }
            return GetNumberOfOutDateLibraries() == 0;
        }

        /// <summary>
        /// Regenerates the catalog XML of each out-of-date library from the database.
        /// </summary>
        public void DownloadLibraryXMLFiles()
        {
            foreach (LibraryVersion version in Versions)
            {
                if (version.UpToDate) continue;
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
                        break;
                }
            }
        }
        #endregion

        #region Server posts (library maintenance)
        public bool PostFile_IR(string filename, string company, string category, string date, int id, string submittedBy) { return false; }

        public bool PostFile_Serial(string filename, string company, string category, string date, int id, string submittedBy) { return false; }

        public void SetSubmitStatus(string id, string status) { }

        public bool PostFile2_IR(string filename, string brand, string category, string date, int rating, string submittedBy, string localPath) { return false; }

        public bool PostFile2_Serial(string filename, string brandID, string categoryID, string date, int rating, string submittedBy, string localPath) { return false; }

        public bool PostFile_Firmware(string filename, string modelID, string date, string modelName, bool visible) { return false; }

        public bool PostFile2_IR_Update(string localFile, string treePath, string date, string submittedBy) { return false; }

        public bool PostFile2_Serial_Update(string filename, string treePath, string date, string submittedBy) { return false; }

        public void PostFile_UpdateLibraryTable(LibraryType type) { }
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
            open.Filter = filter;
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
