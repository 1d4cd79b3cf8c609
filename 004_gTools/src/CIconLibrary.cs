/*
 * Keeps an icon library as a folder tree of files, built on the base library type and tied to the
 * tree control of a CListTree. On construction it sets the accepted image extensions, the names
 * and the local folder, then loads the library description from XML; a load result of 1 empties
 * the tree and reports a corrupted database. Several lookups turn the node selected in the tree
 * control into a relative path, then either map it to a folder on disk or find it in the in-memory
 * folder tree. DownloadLibrary fills icon and folder tables from resources, rebuilds the tree from
 * them, writes it back out as IconLibrary.xml, and then clears the tables.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using HLUtilities;
using Crownwood.DotNetMagic.Controls;

namespace gTools
{
    public class CIconLibrary:CBaseLibrary
    {
        /// <summary>
        /// Tree control taken from the CListTree given to the constructor; every path lookup reads
        /// its selected node.
        /// </summary>
        TreeControl tc_Tree;

        public CIconLibrary(CConfigData c, CListTree t)
        {
            DisType = DisplayType.Icon;
            tc_Tree = t.tc_Tree;
            ConfigData = c;
            // SetupType reads ConfigData.LocalIconFolder, so ConfigData has to be assigned first;
            // Load then runs with the type settings already in place.
            SetupType();
            Load();
        }

        void SetupType()
        {
            ValidFileExtensions.Add(".png");
            ValidFileExtensions.Add(".bmp");
            ValidFileExtensions.Add(".jpg");
            ValidFileExtensions.Add(".gif");

            TopNodeName = "Icon Library";
            LocalFolder = ConfigData.LocalIconFolder;
            XML_FileName = "IconLibrary.xml";
        }

        //Load IconLibrary.xml file contents 
        public void Load()
        {
            string msg;
            // Only a result of 1 is handled as a corrupt library: the folder tree is emptied and
            // the user is told to update; any other result returns with the tree as loaded.
            int r = LoadLibraryXML("IconLibrary/Folder");
            if(r != 1)
                return;
            
            Folder.Files.Clear();
            Folder.Folders.Clear();

            msg = "Local Icon Database is corrupted.\r";
            msg += "Please update from web site before contiuning.\r\r";

            msg += "To update local IR Database:\r";
            msg += "                1 - Main menu -> Update Icon Files\r";
            msg += "                2 - Follow directions on the screen\r\r";
            MessageBox.Show(msg,"Error Detected",MessageBoxButtons.OK,MessageBoxIcon.Error);
        }

        public string GetIconFolder(string filename)
        {
            string fullPath = null;

            if (tc_Tree.SelectedNode != null)
            {
                fullPath = "";
                Node n;
                n = tc_Tree.SelectedNode;
                // Walks up from the selected node, putting each name in front with a trailing
                // backslash, and stops before the top node: selected B under A under the top node
                // gives A\B\. If the top node itself is selected, its own text is taken.
                do
                {
                    fullPath = n.Text + "\\" + fullPath;
                    n = n.Parent;
                }
                while (n != null && n.Parent != null);
                // Drops the channel tag and the backslash after it, so the tag followed by A\
                // becomes A\.
                if (fullPath.StartsWith(ChannelTagName)) 
                    fullPath = fullPath.Substring(ChannelTagName.Length+1);
                fullPath = ConfigData.LocalIconFolder + fullPath;
            }
            // Returns null when nothing is selected or the built path is not an existing
            // directory.
            if (fullPath != null && Directory.Exists(fullPath))
                return fullPath;
            return null;
        }

        /// <summary>
        /// Builds the same path as GetIconFolder but keeps any channel tag and skips the existence
        /// check, so it returns a path even for a missing directory and returns null only when
        /// nothing is selected.
        /// </summary>
        public string GetIconFolderActual(string filename)
        {
            string fullPath = null;

            if (tc_Tree.SelectedNode != null)
            {
                fullPath = "";
                Node n;
                n = tc_Tree.SelectedNode;
                do
                {
                    fullPath = n.Text + "\\" + fullPath;
                    n = n.Parent;
                }
                while (n != null && n.Parent != null);
                fullPath = ConfigData.LocalIconFolder + fullPath;
            }
            return fullPath;
        }

        /// <summary>
        /// True only when the selected node's relative path matches a chain of folders in the
        /// in-memory tree; the disk is not touched.
        /// </summary>
        public bool IsFolderManaged(string filename)
        {
            string fullPath = null;
            CFolder f = null;

            if (tc_Tree.SelectedNode != null)
            {
                fullPath = "";
                Node n;
                n = tc_Tree.SelectedNode;
                do
                {
                    fullPath = n.Text + "\\" + fullPath;
                    n = n.Parent;
                }
                while (n != null && n.Parent != null);
                f = GetCurrentFolder(Folder, fullPath);
            }

            if (f != null)
                return true;
            return false;
        }

        /// <summary>
        /// Same path walk and tree lookup as IsFolderManaged, with no channel tag stripped.
        /// </summary>
        public bool IsFolderManagedinChannel(string filename)
        {
            string fullPath = null;
            CFolder f = null;

            if (tc_Tree.SelectedNode != null)
            {
                fullPath = "";
                Node n;
                n = tc_Tree.SelectedNode;
                do
                {
                    fullPath = n.Text + "\\" + fullPath;
                    n = n.Parent;
                }
                while (n != null && n.Parent != null);
                f = GetCurrentFolder(Folder, fullPath);
            }

            if (f != null)
                return true;
            return false;
        }
        /// <summary>
        /// Resolves a backslash-terminated relative path one level per call. Splitting A\B\ gives
        /// A, B and a trailing empty entry, so a length above 2 means more levels remain: the rest
        /// is rebuilt as B\ and searched under the matching folder. Returns null when any level has
        /// no child of that name.
        /// </summary>
        private CFolder GetCurrentFolder(CFolder parentFolder, string fullPath)
        {
            CFolder f = null;

            string[] foldernames = fullPath.Split('\\');
            if (foldernames.Length > 0)
            {
                foreach (CFolder folder in parentFolder.Folders)
                {
                    if (folder.Name == foldernames[0])
                    {
                        if (foldernames.Length > 2)
                        {
                            string newfullpath = "";
                            for (int i = 1; i < foldernames.Length-1; i++)
                            {
                                newfullpath += foldernames[i] + "\\";
                            }
                            f = GetCurrentFolder(folder, newfullpath);
                        }
                        else
                            f = folder;
                        break;
                    }
                }
            }
            return f;
        }

        #region Download Section
        /// <summary>
        /// The tables must be filled while resources are open and before processing; they are
        /// cleared afterwards, so they hold data only during a download.
        /// </summary>
        public void DownloadLibrary()
        {
            ConfigData.Resources_Open();
            Get_IconTable();
            Get_IconFolderTable();
            ConfigData.Resources_Close();
            DownloadLibrary_Process();
            IconTable.Clear();
            IconFolderTable.Clear();
        }

        void DownloadLibrary_Process()
        {
            // Rebuilding starts from an empty root so folders from an earlier load are not kept.
            Folder.Folders.Clear();
            Folder.Files.Clear();

            foreach (folderEntries f in IconFolderTable)
            {
                CFolder folder = new CFolder();
                folder.Name = f.Name;
                folder.ID = f.ID;
                // GetParentFolder searches only folders added so far, so a folder entry has to
                // come after its parent in IconFolderTable or carry the root's ID.
                GetParentFolder(f.ParentID, Folder).Folders.Add(folder);

                GetFiles(folder);
            }

            XmlDocument xmlDoc = new XmlDocument();
            XmlElement elem;
            XmlElement subElem;
            XmlNode rootNode;

            // Written layout: an IconLibrary root with a utf-8 declaration, a Version element,
            // then nested Folder and File elements; Load reads the IconLibrary/Folder elements
            // back.
            elem = xmlDoc.CreateElement("IconLibrary");
            rootNode = xmlDoc.AppendChild(elem);

            XmlDeclaration xmldecl;
            xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
            xmldecl.Encoding = "utf-8";
            xmlDoc.InsertBefore(xmldecl, rootNode);

            string version = ConfigData.GetLibraryVersion(LibraryType.Icon);

            subElem = xmlDoc.CreateElement("Version");
            subElem.SetAttribute("Name", version);
            rootNode.AppendChild(subElem);

            DownloadLibrary_Process(xmlDoc, rootNode, Folder);

            // Saved in the local icon folder, the same folder that GetIconFolder puts in front of
            // tree paths.
            xmlDoc.Save(ConfigData.LocalIconFolder + "\\IconLibrary.xml");
        }

        void DownloadLibrary_Process(XmlDocument xmlDoc, XmlNode parentNode, CFolder parentFolder)
        {
            // Each level writes its files before its subfolders, recursing depth first.
            foreach (CFile f in parentFolder.Files)
            {
                XmlElement subElem;
                subElem = xmlDoc.CreateElement("File");
                subElem.SetAttribute("Name", f.Name);
                subElem.SetAttribute("Time", f.Time);
                subElem.SetAttribute("ID", f.ID.ToString());
                subElem.SetAttribute("SubmittedBy", f.SubmittedBy.ToString());
                parentNode.AppendChild(subElem);
            }

            foreach (CFolder folder in parentFolder.Folders)
            {
                XmlElement subElem;
                subElem = xmlDoc.CreateElement("Folder");
                subElem.SetAttribute("Name", folder.Name);
                subElem.SetAttribute("ID", folder.ID.ToString());
                parentNode.AppendChild(subElem);
                DownloadLibrary_Process(xmlDoc, subElem, folder);
            }
        }

        /// <summary>
        /// Depth-first search by ID, checking the given folder before its children; returns null
        /// when no folder in the branch has the ID.
        /// </summary>
        CFolder GetParentFolder(int parentID, CFolder parentFolder)
        {
            if (parentID == parentFolder.ID)
                return parentFolder;

            foreach (CFolder f in parentFolder.Folders)
            {
                CFolder folder = GetParentFolder(parentID, f);
                if (folder != null)
                    return folder;
            }
            return null;
        }

        /// <summary>
        /// Scans the whole IconTable for each folder, matching on the Brand value; the root folder
        /// never gets this call, so only files under a table folder are attached.
        /// </summary>
        void GetFiles(CFolder folder)
        {
            // get all files.
            foreach (fileEntries m in IconTable)
            {
                if (m.Brand == folder.ID)
                {
                    CFile file = new CFile();
                    file.Name = m.Name;
                    file.Time = m.Date;
                    file.ID = m.ID;
                    file.SubmittedBy = m.SubmittedBy;
                    folder.Files.Add(file);
                }
            }
        }
        #endregion
    }
}
