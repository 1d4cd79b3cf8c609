/*
 * Keeps a local XML index of .chm help files and loads it into the base library's folder tree. The
 * constructor sets the extension, folder and index file name, then calls Load, which reads the
 * "HelpLibrary/Folder" nodes and, on a return of 1, empties the tree and shows an error.
 * DownloadLibrary opens the shared resources, calls Get_HelpTable, then writes a new index from
 * HelpTable before closing the resources and calling Load again.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace gTools
{
    public class CHelpLibrary : CBaseLibrary
    {
        /// <summary>
        /// SetupType runs before Load so the folder, file name and extension are already set when
        /// the index is read.
        /// </summary>
        public CHelpLibrary(CConfigData c)
        {
            DisType = DisplayType.Help;
            ConfigData = c;
            SetupType();
            this.Load();
        }

        private void SetupType()
        {
            this.ValidFileExtensions.Add(".chm");
            this.TopNodeName = "Help File Library";
            this.LocalFolder = ConfigData.LocalHelpFolder;
            this.XML_FileName = "HelpLibrary.xml";
        }

        public void Load()
        {
            string message;
            int ret;

            // Any return other than 1 keeps whatever was loaded; only 1 empties the root folder
            // and shows the message.
            ret = this.LoadLibraryXML("HelpLibrary/Folder");
            if (ret != 1) return;

            this.Folder.Files.Clear();
            this.Folder.Folders.Clear();
            message = "Local Help File Database is corrupted.\r";
            message += "Please update from web site before contiuning.\r\r";
            message += "To update local IR Database:\r";
            message += "                1 - Main menu -> Update Help File Files\r";
            message += "                2 - Follow directions on the screen\r\r";
            MessageBox.Show(message, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void DownloadLibrary()
        {
            // Tables are cleared before the fetch so no earlier rows get into the new index.
            ClearTables();
            try
            {
                ConfigData.Resources_Open();
                Get_HelpTable();
                DownloadLibrary_Process();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to download the Help Library.\r\r" + ex.Message, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // This cleanup runs whether or not the download failed; Load then rereads whatever
            // index file is on disk.
            ClearTables();
            ConfigData.Resources_Close();
            this.Load();
        }

        /// <summary>
        /// Writes a declaration, then a HelpLibrary root holding a Version element and one Folder
        /// named "Files".
        /// </summary>
        private void DownloadLibrary_Process()
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement rootNode = xmlDoc.CreateElement("HelpLibrary");
            XmlNode rootEntry = xmlDoc.AppendChild(rootNode);

            //create xml declartion for utf-8 characters
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
            xmldecl.Encoding = "utf-8";
            // Inserting before the root makes the declaration the first node of the saved file.
            xmlDoc.InsertBefore(xmldecl, rootEntry);

            // Get Help Files Library version
            string version = ConfigData.GetLibraryVersion(LibraryType.Help);
            XmlElement vnode = xmlDoc.CreateElement("Version");
            vnode.SetAttribute("Name", version);
            rootEntry.AppendChild(vnode);

            // Create the main xmlElements
            DownloadLibrary_Process(xmlDoc, rootEntry);

            // Overwrites the same file that Load reads, since LocalHelpFolder and
            // "HelpLibrary.xml" match the values set in SetupType.
            xmlDoc.Save(ConfigData.LocalHelpFolder + "\\HelpLibrary.xml");
        }

        private void DownloadLibrary_Process(XmlDocument xmlDoc, XmlNode rootEntry)
        {
            // Files are listed by Name, so rows "b.chm" and "a.chm" become File elements in the
            // order a.chm, b.chm. Each ID is stored as text.
            var allDocuments = from allDoc in HelpTable orderby allDoc.Name select new { file_Name = allDoc.Name, file_Date = allDoc.Date, file_ID = allDoc.ID, };
            XmlElement filesNode = xmlDoc.CreateElement("Folder");
            XmlElement fileNode;
            filesNode.SetAttribute("Name", "Files");
            rootEntry.AppendChild(filesNode);
            foreach (var allDoc in allDocuments)
            {
                fileNode = xmlDoc.CreateElement("File");
                fileNode.SetAttribute("Name", allDoc.file_Name);
                fileNode.SetAttribute("Time", allDoc.file_Date);
                fileNode.SetAttribute("ID", allDoc.file_ID.ToString());
                filesNode.AppendChild(fileNode);
            }
        }
    }
}
