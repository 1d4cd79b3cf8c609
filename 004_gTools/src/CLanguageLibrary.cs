/*
 * Keeps the local language library index, a base-library subclass whose index file
 * LanguageLibrary.xml is loaded at construction and rebuilt on request. DownloadLibrary opens the
 * config resources and fills the language table. It then writes a fresh index holding a version
 * element and one Data folder of files sorted by name, and reloads it through Load. Load reads the
 * "LanguageLibrary/Folder" nodes, which are the Folder elements the writer produces.
 * LanguageFile_Valid separately checks that a single language file has the expected XML shape.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;     
using System.Xml.XPath;
using SyroTix;

namespace gTools
{
    public class CLanguageLibrary : CBaseLibrary
    {
        public CLanguageLibrary(CConfigData c) : base()
        {
            // ConfigData must be assigned before SetupType, which reads its LocalLanguageFolder,
            // and SetupType runs before Load so folder and file name are set first.
            DisType = DisplayType.Language;
            ConfigData = c;
            SetupType();
            this.EnableUserFiles = true;
            this.GetID = true;
            Load();
        }
        private void SetupType()
        {
            ValidFileExtensions.Add(".xml");

            TopNodeName = "Language Library";
            LocalFolder = ConfigData.LocalLanguageFolder;
            XML_FileName = "LanguageLibrary.xml";
        }


        public void Load()
        {
            // Only a result of 1 is treated as a failure here; any other value leaves the loaded
            // folder tree as it is.
            if (LoadLibraryXML("LanguageLibrary/Folder") != 1)
                return;

            //Something is wrong with the Language library.
            Folder.Files.Clear();
            Folder.Folders.Clear();

            string vMsg = "Local Language Database is corrupted.\r";
            vMsg += "Please update from web site before contiuning.\r\r";
            vMsg += "To update local IR Database:\r";
            vMsg += "                1 - Main menu -> Update Language Files\r";
            vMsg += "                2 - Follow directions on the screen\r\r";
            MessageBox.Show(vMsg, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        public void DownloadLibrary()
        {
            // Tables are cleared before the download and again afterwards, and resources are
            // closed whether or not it failed, because those calls sit outside the try.
            ClearTables();

            try
            {
                ConfigData.Resources_Open();
                Get_LanguageTable();
                DownloadLibrary_Process();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to download the Language Library.\r\r" + ex.Message, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            ClearTables();
            ConfigData.Resources_Close();

            // Reloads from the file just written; if the download threw before saving, the earlier
            // file is read again.
            Load();
        }

        void DownloadLibrary_Process()
        {
            // Builds a document shaped as LanguageLibrary, then Version with a Name attribute,
            // then a Folder named Data holding File elements, and saves it under the same file
            // name SetupType gives Load.
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement rootElement = xmlDoc.CreateElement("LanguageLibrary");
            XmlNode rootEntry = xmlDoc.AppendChild(rootElement);

            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
            xmldecl.Encoding = "utf-8";
            xmlDoc.InsertBefore(xmldecl, rootEntry);

            //Insert Version
            string vVersion = ConfigData.GetLibraryVersion(LibraryType.Language);
            XmlElement versionElement = xmlDoc.CreateElement("Version");
            versionElement.SetAttribute("Name", vVersion);
            rootEntry.AppendChild(versionElement);

            DownloadLibrary_Process(xmlDoc, rootEntry);

            xmlDoc.Save(ConfigData.LocalLanguageFolder + "\\LanguageLibrary.xml");
        }
        void DownloadLibrary_Process(XmlDocument xmlDoc, XmlNode rootEntry)
        {
            // Rows are sorted by Name so File elements appear alphabetically; an empty table still
            // yields an empty Data folder.
            var allDocs = from allDoc in LanguageTable
                          orderby allDoc.Name
                          select new {
                              file_Name = allDoc.Name,
                              file_Date = allDoc.Date,
                              file_ID = allDoc.ID,
                              file_SubmittedBy = allDoc.SubmittedBy
                          };


            XmlElement dataFolderElement = xmlDoc.CreateElement("Folder");
            dataFolderElement.SetAttribute("Name", "Data");
            rootEntry.AppendChild(dataFolderElement);

            foreach (var file in allDocs)
            {
                XmlElement fileElement = xmlDoc.CreateElement("File");
                fileElement.SetAttribute("Name", file.file_Name);
                fileElement.SetAttribute("Time", file.file_Date);
                fileElement.SetAttribute("ID", file.file_ID.ToString());
                fileElement.SetAttribute("SubmittedBy", file.file_SubmittedBy.ToString());
                dataFolderElement.AppendChild(fileElement);
            }
        }


        /// <summary>
        /// Verify the language xml file is in correct format.
        /// </summary>
        public bool LanguageFile_Valid(string filename)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are ignored and no resolver is set, so reading the file fetches no external
            // resources.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;

            XPathDocument doc;
            // A missing file or text that is not well-formed XML throws here rather than returning
            // false.
            using (XmlReader reader = XmlReader.Create(filename, settings))
                doc = new XPathDocument(reader);
            XPathNavigator navigator = doc.CreateNavigator();

            // True as soon as one language element sits directly under a NewDataSet root; nothing
            // else in the file is checked.
            XPathNodeIterator vIterator = navigator.Select("/NewDataSet/language");

            //is there a language section
            if (vIterator.MoveNext())
                return true;

            //language section not found.
            return false;
        }
    }
}
