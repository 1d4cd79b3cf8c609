/*
 * Builds and reads the local IR library index. The constructor registers the accepted IR file
 * extensions and the local folder, then loads the XML index through the base class.
 * DownloadLibrary opens the config data's resources and fills the IR, brand, category and customer
 * tables. It then rewrites IRLibrary.xml as brand folders holding category folders holding File
 * entries, clears the tables, closes the resources and reloads. GetResources fills two tree
 * controls with brand and category names, sorted by name and tagged with their IDs. The brand and
 * category tables are shared base-class state, so both public routines clear them before and after
 * use.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace gTools
{
    public class CIRLibrary : CBaseLibrary
    {
        public CIRLibrary(CConfigData c)
        {
            DisType = DisplayType.IR;

            ConfigData = c;

            // SetupType reads ConfigData.LocalIRFolder, so ConfigData must be assigned first, and
            // Load depends on the folder and XML file name that SetupType sets.
            SetupType();

            EnableUserFiles = true;
            GetID = true;

            Load();
        }

        private void SetupType()
        {
            ValidFileExtensions.Add(".irf");
            ValidFileExtensions.Add(".ccf");
            ValidFileExtensions.Add(".hir");
            ValidFileExtensions.Add(".eir");

            TopNodeName = "IR Library";
            LocalFolder = ConfigData.LocalIRFolder;
            XML_FileName = "IRLibrary.xml";
        }

        public void Load()
        {
            int Status = LoadLibraryXML("IRLibrary/Folder");
            // Any status other than 1 leaves the loaded folder tree as it is. Status 1 empties the
            // root folder's files and subfolders and shows the corruption message.
            if (Status != 1)
            {
                return;
            }

            Folder.Files.Clear();
            Folder.Folders.Clear();

            string sTemp = "Local IR Database is corrupted.\r";
            sTemp += "Please update from web site before contiuning.\r\r";
            sTemp += "To update local IR Database:\r";
            sTemp += "                1 - Main menu -> Update IR Files\r";
            sTemp += "                2 - Follow directions on the screen\r\r";
            MessageBox.Show(sTemp, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void DownloadLibrary()
        {
            BrandTable.Clear();
            CategoryTable.Clear();
            IRTable.Clear();

            // Any failure while reading the store or writing the file is reported to the user; the
            // reload below then reports a corrupt index if the file is unreadable.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement rootElement = xmlDoc.CreateElement("IRLibrary");
                XmlNode rootEntry = xmlDoc.AppendChild(rootElement);
                //set up a the xml document, according to the encoding and standalone options specified

                XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmlDeclaration.Encoding = "utf-8";

                xmlDoc.InsertBefore(xmlDeclaration, rootEntry); //The <?xml version='1.0' ?> is going to be the first line in the document

                // Resources must be open before the Get_ calls fill the tables. An exception here
                // is caught below, so the tables are still cleared and the resources are still
                // closed afterward.
                ConfigData.Resources_Open();
                Get_IRTable();
                Get_BrandTable();
                Get_CategoryTable();
                Get_CustomerTable();

                // This must follow the Get_ calls, because it builds the index from the IR, brand
                // and category tables they have just filled.
                DownloadLibrary_Process();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to download the IR Library.\r\r" + ex.Message, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The tables are emptied again after the save, so the shared lists do not carry data
            // into later calls.
            BrandTable.Clear();
            CategoryTable.Clear();
            IRTable.Clear();

            ConfigData.Resources_Close();

            // Load reads back the IRLibrary.xml written by DownloadLibrary_Process, because
            // SetupType set the same file name and local IR folder.
            Load();
        }

        /// <summary>
        /// Creates a new document with a utf-8 declaration and an IRLibrary root element. It
        /// records the IR library version in a Version element's Name attribute, lets the overload
        /// add the folder tree, then saves the document over the index file.
        /// </summary>
        private void DownloadLibrary_Process()
        {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                System.Xml.XmlElement rootElement = xmlDoc.CreateElement("IRLibrary");
                System.Xml.XmlNode rootEntry = xmlDoc.AppendChild(rootElement);
                //set up a the xml document, according to the encoding and standalone options specified

                System.Xml.XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmlDeclaration.Encoding = "utf-8";

                xmlDoc.InsertBefore(xmlDeclaration, rootEntry);

                //Set version
                string strVersion = ConfigData.GetLibraryVersion(LibraryType.IR);

                System.Xml.XmlElement VersionElement = xmlDoc.CreateElement("Version");
                VersionElement.SetAttribute("Name", strVersion);
                rootEntry.AppendChild(VersionElement);

                DownloadLibrary_Process(xmlDoc, rootEntry); //Do work

                xmlDoc.Save(ConfigData.LocalIRFolder + "\\IRLibrary.xml");
        }

        private void DownloadLibrary_Process(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode rootEntry)
        {
            // The inner joins drop any group whose key has no matching row. For example, if IR
            // entries carry brand IDs 3 and 7 but BrandTable holds only 3, only brand 3's folder
            // is written. Brand folders are ordered by brand ID, not by name.
            var QueryGroups = from allFile in IRTable
                              group allFile by allFile.Brand into g
                              join b in BrandTable on g.Key equals b.ID
                              orderby g.Key
                              select new
                              {
                                  Name = b.Name,
                                  ID = b.ID,
                                  subGroupCat = from allDoc in g
                                                group allDoc by allDoc.Category into g2
                                                join c in CategoryTable on g2.Key equals c.ID
                                                orderby c.Name
                                                select new
                                                {
                                                    // Category groups inside each brand are joined to
                                                    // CategoryTable in the same way and ordered by
                                                    // category name. Files within a category are ordered
                                                    // by name.
                                                    Name = c.Name,
                                                    ID = c.ID,
                                                    subGroupFile = from allDoc in g2
                                                                   orderby allDoc.Name
                                                                   select new
                                                                   {
                                                                       ID = allDoc.ID,
                                                                       Name = allDoc.Name,
                                                                       Date = allDoc.Date,
                                                                       SubmittedBy = allDoc.SubmittedBy
                                                                   }
                                                }
                              };

            // The output has two levels of Folder elements, brand and then category, each named by
            // its display name, with one File element per IR entry beneath its category.
            foreach (var group in QueryGroups)
            {
                XmlElement groupElement = xmlDoc.CreateElement("Folder");
                groupElement.SetAttribute("Name", group.Name);
                rootEntry.AppendChild(groupElement);

                foreach (var catGroup in group.subGroupCat)
                {
                    XmlElement catElement = xmlDoc.CreateElement("Folder");
                    catElement.SetAttribute("Name", catGroup.Name);
                    groupElement.AppendChild(catElement);

                    foreach (var product in catGroup.subGroupFile)
                    {
                        XmlElement fileElement = xmlDoc.CreateElement("File");
                        fileElement.SetAttribute("Name", product.Name);
                        // Date goes straight into SetAttribute, which takes a string, while ID and
                        // SubmittedBy are converted with ToString.
                        fileElement.SetAttribute("Time", product.Date);
                        fileElement.SetAttribute("ID", product.ID.ToString());
                        fileElement.SetAttribute("SubmittedBy", product.SubmittedBy.ToString());
                        catElement.AppendChild(fileElement);
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from opening the resources, reading the tables or building the nodes is
        /// swallowed. The trees can then stay empty or be partly filled, and the resources are
        /// still closed and the brand and category tables cleared.
        /// </summary>
        public void GetResources(Crownwood.DotNetMagic.Controls.TreeControl tc_Brands, Crownwood.DotNetMagic.Controls.TreeControl tc_Categories)
        {
            tc_Brands.Nodes.Clear();
            tc_Categories.Nodes.Clear();

            BrandTable.Clear();
            CategoryTable.Clear();

            try
            {
                ConfigData.Resources_Open();

                Get_IRTable();
                Get_BrandTable();
                Get_CategoryTable();

                GetResources_Process(tc_Brands, tc_Categories);
            }
            catch
            {
            }

            BrandTable.Clear();
            CategoryTable.Clear();

            ConfigData.Resources_Close();
        }

        /// <summary>
        /// Each node's text is the brand or category name and its Tag holds the matching ID, with
        /// both lists sorted alphabetically by name.
        /// </summary>
        private void GetResources_Process(Crownwood.DotNetMagic.Controls.TreeControl tc_Brands, Crownwood.DotNetMagic.Controls.TreeControl tc_Categories)
        {
            var brandQuery = from allBrands in BrandTable
                            orderby allBrands.Name
                            select new
                            {
                                            Name = allBrands.Name,
                                            ID = allBrands.ID
                            };

            var catQuery = from allCategories in CategoryTable
                             orderby allCategories.Name
                             select new
                             {
                                         Name = allCategories.Name,
                                         ID = allCategories.ID
                             };
            
            foreach (var b in brandQuery)
            {
                Crownwood.DotNetMagic.Controls.Node node = new Crownwood.DotNetMagic.Controls.Node(b.Name);
                node.Tag = b.ID;
                tc_Brands.Nodes.Add(node);
            }

            foreach (var c in catQuery)
            {
                Crownwood.DotNetMagic.Controls.Node node = new Crownwood.DotNetMagic.Controls.Node(c.Name);
                node.Tag = c.ID;
                tc_Categories.Nodes.Add(node);
            }
        }

    }
}
