/*
 * Keeps an in-memory copy of a file library folder. It reads a catalog XML of nested Folder and
 * File elements into a CFolder/CFile tree and marks each file's status by comparing its catalog
 * time with the file on disk. It can also add files that are on disk but absent from the catalog.
 * DisplayLibrary renders that tree into a TreeControl with status icons, and for IR and Serial
 * libraries it prompts to relocate files that sit above the brand\category level. Other methods
 * load lookup tables from MySQL, edit the tree and the disk in step with ConfigData.tc_Tree, and
 * export or import single files. LoadLibraryXML must run before display or edits, because it
 * rebuilds Folder and the missing and out-of-date lists that the rest reads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using ElanSystem;
using gTools.Properties;
using Devart.Data.MySql;

namespace gTools
{
    /// <summary>
    /// Callers set LocalFolder, XML_FileName, ValidFileExtensions, ConfigData and DisType before
    /// loading. LocalFolder is used as a raw prefix when building paths, so it needs its trailing
    /// backslash. ConfigData must be set before any display, table or edit call, because those
    /// calls reach through it.
    /// </summary>
    public class CBaseLibrary
    {
        /// <summary>
        /// When true, LoadLibraryXML_Files parses each File element's ID and SubmittedBy
        /// attributes. The separate getID argument of DisplayLibrary decides whether tree nodes
        /// carry that ID or the CFile itself.
        /// </summary>
        public bool GetID = false;
        /// <summary>
        /// Holds the highest ID seen by the last table loader, or the highest plus one after
        /// Get_FirmwareTable. GetNextFileID pre-increments it, so after Get_IRTable reads IDs 4 and
        /// 9 the next call returns 10.
        /// </summary>
        public int NextFileID = 0;
        /// <summary>
        /// Parallel with AddFiles: entry i of each list is the source and target of one relocation
        /// chosen in the dialog. The moves are applied only after the first tree pass is built.
        /// </summary>
        private List<String> RemoveFiles = new List<string>();
        private List<String> AddFiles = new List<string>();
        /// <summary>
        /// Gates the relocation dialog in DisplayLibrary_File. It is turned off before the rebuild
        /// pass so that files already handled do not prompt again.
        /// </summary>
        private bool RelocationEabled = true;
        /// <summary>
        /// Makes LoadLibraryXML also scan LocalFolder on disk for files that the catalog does not
        /// list.
        /// </summary>
        public bool EnableUserFiles = false;
        /// <summary>
        /// Status image list captured by DisplayLibrary; each CFile.Image value is used as an index
        /// into it.
        /// </summary>
        private ImageList il_Status = null;
        public CConfigData ConfigData = null;
        public String XML_FileName = null;
        public String LocalFolder = null;
        public String TopNodeName = null;
        public string ChannelTagName = "Channels";
        public string MediaTagName = "Media";
        public List<fileEntries> BrandTable = new List<fileEntries>();
        public List<fileEntries> CategoryTable = new List<fileEntries>();
        public List<fileEntries> IRTable = new List<fileEntries>();
        public List<fileEntries> FirmwareTable = new List<fileEntries>();
        public List<fileEntries> LanguageTable = new List<fileEntries>();
        public List<fileEntries> HelpTable = new List<fileEntries>();
        public List<fileEntries> SerialTable = new List<fileEntries>();
        public List<fileEntries> IconTable = new List<fileEntries>();
        public List<folderEntries> IconFolderTable = new List<folderEntries>();
        /// <summary>
        /// Root of the folder tree. Its Path is LocalFolder and its children are the catalog's
        /// top-level folders, which the edit methods treat as brands.
        /// </summary>
        public CFolder Folder = new CFolder();
        /// <summary>
        /// Compared by IsValidExtension against a lower-cased path, so entries must be lower case
        /// to ever match.
        /// </summary>
        public List<String> ValidFileExtensions = new List<string>();
        public List<CFile> MissingFiles = new List<CFile>();
        public List<CFile> OutOfDateFiles = new List<CFile>();
        /// <summary>
        /// Selects the library kind, which changes the tree layout, relocation prompts, delete
        /// paths, and export and import behaviour.
        /// </summary>
        public DisplayType DisType = DisplayType.None;
        /// <summary>
        /// XPath used by the last LoadLibraryXML(tag) call. The parameterless overload reuses it,
        /// and so does the reload in ImportCompressedCommand.
        /// </summary>
        private String Tag = "";

        public CBaseLibrary()
        {
        }

        /// <summary>
        /// Empties only the two status lists; the folder tree stays as loaded.
        /// </summary>
        public void ResetFileStatus()
        {
            this.MissingFiles.Clear();
            this.OutOfDateFiles.Clear();
        }

        /// <summary>
        /// Clears the database-backed tables except IconTable and IconFolderTable, which their own
        /// loaders clear.
        /// </summary>
        public void ClearTables()
        {
            this.BrandTable.Clear();
            this.CategoryTable.Clear();
            this.IRTable.Clear();
            this.FirmwareTable.Clear();
            this.LanguageTable.Clear();
            this.HelpTable.Clear();
            this.SerialTable.Clear();
        }

        public int LoadLibraryXML()
        {
            return this.LoadLibraryXML(Tag);
        }

        /// <summary>
        /// Rebuilds Folder from the catalog and returns 0 on success, 1 when reading or selecting
        /// throws, and 2 when the catalog file is absent. Status lists and the folder tree are
        /// cleared first. On 2 they stay empty; on 1 they hold whatever was read before the
        /// exception.
        /// </summary>
        public int LoadLibraryXML(string tag)
        {
            this.Tag = tag;
            this.MissingFiles.Clear();
            this.OutOfDateFiles.Clear();
            // Plain concatenation: with LocalFolder C:\Lib\IR\ and XML_FileName Library.xml, this
            // reads C:\Lib\IR\Library.xml.
            string fileName = this.LocalFolder + this.XML_FileName;
            this.Folder.Path = this.LocalFolder;
            this.Folder.Files.Clear();
            this.Folder.Folders.Clear();
            FileInfo fi = new FileInfo(fileName);
            if (File.Exists(fileName))
            {
                try
                {
                    XPathDocument doc = new XPathDocument(fileName);
                    XPathNavigator nav = doc.CreateNavigator();
                    // The tag selects the top-level Folder elements; each element it selects
                    // becomes a child of Folder.
                    XPathExpression expr = nav.Compile(tag);
                    XPathNodeIterator NodeIter0 = nav.Select(expr);
                    this.LoadLibraryXML_Folders(NodeIter0, this.Folder);
                    // User files are merged only after the catalog tree exists, because
                    // LoadUserFiles calls GetFileDate on that tree to tell catalog files from new
                    // ones.
                    if (this.EnableUserFiles == true)
                    {
                        this.LoadUserFiles(this.LocalFolder);
                    }
                    return 0;
                }
                catch
                { 
                    return 1;
                }

            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// Depth-first: for each element, its files are read before its nested Folder elements are
        /// recursed into, so a folder's Files list is complete before its subfolders are built.
        /// </summary>
        private void LoadLibraryXML_Folders(XPathNodeIterator NodeIter0, CFolder parentFolder)
        {
            while (NodeIter0.MoveNext())
            {
                String nodeName = NodeIter0.Current.GetAttribute("Name", NodeIter0.Current.NamespaceURI);
                // Case-insensitive skip of elements named like the catalog file itself or .svn;
                // the contents of a skipped element are skipped too.
                if (((String.Compare(nodeName, this.XML_FileName, true) != 0) &&
                    (String.Compare(nodeName, ".svn", true) != 0)))
                {
                    CFolder newFolder = new CFolder();
                    newFolder.Name = nodeName;
                    // Folder paths always end with a backslash, so a file path is formed by
                    // appending the file name.
                    newFolder.Path = parentFolder.Path + nodeName + "\\";
                    parentFolder.Folders.Add(newFolder);
                    this.LoadLibraryXML_Files(NodeIter0, newFolder);
                    // The nested Folder query runs on a copy of the current position, leaving the
                    // iterator that the while loop advances where it is.
                    XPathNavigator nav = NodeIter0.Current.Clone();
                    XPathExpression expr = nav.Compile("Folder");
                    XPathNodeIterator NodeIter1 = nav.Select(expr);
                    this.LoadLibraryXML_Folders(NodeIter1, newFolder);
                }
            }
        }

        /// <summary>
        /// Reads each File child of the current element into a CFile, sets its status and adds it
        /// to parentFolder.
        /// </summary>
        private void LoadLibraryXML_Files(XPathNodeIterator NodeIter0, CFolder parentFolder)
        {
            XPathNavigator nav = NodeIter0.Current.Clone();
            XPathExpression expr = nav.Compile("File");
            XPathNodeIterator NodeIter1 = nav.Select(expr);
            while (NodeIter1.MoveNext())
            {
                CFile file = new CFile();
                file.Name = NodeIter1.Current.GetAttribute("Name", NodeIter1.Current.NamespaceURI);
                file.Time = NodeIter1.Current.GetAttribute("Time", NodeIter1.Current.NamespaceURI);
                // A missing attribute reads as an empty string, which Convert.ToInt32 rejects, so
                // ID and SubmittedBy fall back to 0.
                if (this.GetID == true)
                {
                    try
                    {
                        file.ID = Convert.ToInt32(NodeIter1.Current.GetAttribute("ID", NodeIter1.Current.NamespaceURI));
                    }
                    catch
                    {
                        file.ID = 0;
                    }
                    try
                    {
                        file.SubmittedBy = Convert.ToInt32(NodeIter1.Current.GetAttribute("SubmittedBy", NodeIter1.Current.NamespaceURI));
                    }
                    catch
                    {
                        file.SubmittedBy = 0;
                    }
                }
                else
                {
                    // Without GetID, SubmittedBy keeps its CFile default, and the status step
                    // below uses that value.
                    file.ID = 0;
                }
                // Status is set before the empty-file check below. An existing zero-length file
                // can therefore still be placed in OutOfDateFiles even though it is left out of
                // the tree.
                this.Determine_FileStatus(file, parentFolder.Path + file.Name, file.SubmittedBy);
                var fi = new FileInfo(parentFolder.Path + file.Name);
                // Zero-length files that exist on disk are dropped from the folder. Files absent
                // from disk are kept so they can be shown as missing.
                if (fi.Exists && fi.Length == 0)
                    continue;
                parentFolder.Files.Add(file);
            }
        }

        /// <summary>
        /// Sets file.Image from the status. Missing gives 1, or 5 when submittedBy is non-zero. Out
        /// of date gives 3 or 6, and current gives 0 or 7. An extension not listed in
        /// ValidFileExtensions gives 4 and leaves Path unset.
        /// </summary>
        private void Determine_FileStatus(CFile file, string filename, int submittedBy)
        {
            if (this.IsValidExtension(filename) == true)
            {
                // Path becomes relative to LocalFolder: C:\Lib\IR\Sony\TV\a.hir gives
                // Sony\TV\a.hir, the form that DisplayMissingFiles shows.
                file.Path = filename.Substring(this.LocalFolder.Length);
                FileInfo fi = new FileInfo(filename);
                if (fi.Exists == false)
                {
                    if (submittedBy == 0)
                    {
                        file.Image = 1;
                    }
                    else
                    {
                        file.Image = 5;
                    }
                    this.MissingFiles.Add(file);
                }
                else
                {
                    // Catalog times are parsed with US formatting whatever the machine's culture
                    // is.
                    CultureInfo culture = new CultureInfo("en-US");
                    Int64 diff = 0;
                    try
                    {
                        DateTime time = Convert.ToDateTime(file.Time, culture);
                        // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. A
                        // catalog time of 10:00:00 against a write time of 10:00:07 gives -7.
                        diff = (time.Ticks - fi.LastWriteTime.Ticks) / 10000000;
                    }
                    catch
                    {
                    }
                    // Up to five seconds either way counts as current. If the catalog time cannot
                    // be parsed, diff stays 0 and the file is treated as current.
                    if ((diff < -5) || (diff > 5))
                    {
                        ElanSystem.Logger.Log("Outof date " + fi.Name + " - " + fi.LastWriteTime);
                        if (submittedBy == 0)
                        {
                            file.Image = 3;
                        }
                        else
                        {
                            file.Image = 6;
                        }
                        this.OutOfDateFiles.Add(file);
                    }
                    else
                    {
                        if (submittedBy == 0)
                        {
                            file.Image = 0;
                        }
                        else
                        {
                            file.Image = 7;
                        }
                    }
                }
            }
            else
            {
                file.Image = 4;
            }
        }

        /// <summary>
        /// Shortcut that sets node Tags to CFile objects and shows user files.
        /// </summary>
        public void DisplayLibrary(Crownwood.DotNetMagic.Controls.TreeControl tc_Tree, System.Windows.Forms.ImageList i, bool sort)
        {
            this.DisplayLibrary(tc_Tree, i, sort, false, true);
        }

        /// <summary>
        /// Builds the tree in up to two passes. The first pass may open a relocation dialog for
        /// each misplaced IR or Serial file. The chosen moves are then applied through ConfigData's
        /// library, and the tree is rebuilt with relocation disabled.
        /// </summary>
        public void DisplayLibrary(Crownwood.DotNetMagic.Controls.TreeControl tc_Tree, System.Windows.Forms.ImageList status, bool sort, bool getID, bool displayUserFiles)
        {
            // The relocation lists and flag are reset so each call starts with fresh prompts.
            this.RemoveFiles.Clear();
            this.AddFiles.Clear();
            this.RelocationEabled = true;
            this.il_Status = status;
            tc_Tree.Nodes.Clear();
            Node rootNode = new Node(this.TopNodeName);
            // Icon libraries get two branches. The channel branch is built from the whole tree,
            // which DisplayLibrary_Folder filters; the media branch shows only the media folder's
            // subtree.
            if (this.DisType == DisplayType.Icon)
            {
                Node channelNode = new Node(ChannelTagName);
                rootNode.Nodes.Add(channelNode);
                this.DisplayLibrary_Folder(this.Folder, channelNode, getID, 0, displayUserFiles);
                Node mediaNode = new Node(MediaTagName);
                rootNode.Nodes.Add(mediaNode);
                // GetFolder creates an empty media folder in the tree when none was loaded.
                CFolder mediaFolder = this.GetFolder(this.Folder, MediaTagName);
                this.DisplayLibrary_Folder(mediaFolder, mediaNode, getID, 0, displayUserFiles);
            }
            else
            {
                this.DisplayLibrary_Folder(this.Folder, rootNode, getID, 0, displayUserFiles);
            }
            // Sorting regroups the first two levels so that categories become the top level (see
            // SortList).
            if (sort == true)
            {
                tc_Tree.Nodes.Add(this.SortList(rootNode, this.TopNodeName));
            }
            else
            {
                tc_Tree.Nodes.Add(rootNode);
            }
            if (this.RemoveFiles.Count > 0)
            {
                // Turned off before the moves and the rebuild, so the second pass neither prompts
                // again nor appends to the lists being read here.
                this.RelocationEabled = false;
                // Pairs are applied by shared index, so RemoveFiles and AddFiles must always grow
                // together, as DisplayLibrary_File does.
                for (int i = 0; i < this.RemoveFiles.Count; i++)
                {
                    string removeFile = this.RemoveFiles[i];
                    string addFile = this.AddFiles[i];
                    if (this.DisType == DisplayType.IR)
                    {
                        this.ConfigData.IRLibrary.MoveFile(removeFile, addFile);
                    }
                    if (this.DisType == DisplayType.Serial)
                    {
                        this.ConfigData.SerialLibrary.MoveFile(removeFile, addFile);
                    }
                }
                // The rebuild always uses the flat layout without the Icon channel/media split;
                // relocation is only entered for IR and Serial libraries.
                tc_Tree.Nodes.Clear();
                rootNode = new Node(this.TopNodeName);
                this.DisplayLibrary_Folder(this.Folder, rootNode, getID, 0, displayUserFiles);
                if (sort == true)
                {
                    tc_Tree.Nodes.Add(this.SortList(rootNode, this.TopNodeName));
                }
                else
                {
                    tc_Tree.Nodes.Add(rootNode);
                }
            }
            // Expands the single root node so that its first level is visible.
            tc_Tree.Nodes[0].Expand();
        }

        /// <summary>
        /// level counts depth. The root folder's files are at level 1, a brand's files at 2 and a
        /// category's at 3, which is what the relocation check in DisplayLibrary_File tests.
        /// </summary>
        private void DisplayLibrary_Folder(CFolder parentFolder, Node node, bool getID, int level, bool displayUserFiles)
        {
            level++;
            // The icon library is initialized on demand because the folder filter below reads its
            // media and channel tag names, even when another library kind is shown.
            if (this.ConfigData.IconLibrary == null)
            {
                this.ConfigData.InitializeLibrary(DisplayType.Icon);
            }
            // Files are added before subfolders, so folder nodes are later sorted in among the
            // file nodes already present.
            this.DisplayLibrary_File(parentFolder, node, getID, level, displayUserFiles);
            foreach (CFolder folder in parentFolder.Folders)
            {
                // Skips _Templates, the media folder and every child of a folder named as the
                // channel tag, so in Icon mode the channel branch does not repeat the media
                // subtree.
                if ((folder.Name != "_Templates") && (folder.Name != this.ConfigData.IconLibrary.MediaTagName) && (parentFolder.Name != this.ConfigData.IconLibrary.ChannelTagName))
                {
                    Node newNode = new Node(folder.Name);
                    this.DisplayLibrary_Folder_AddSorted(node.Nodes, newNode);
                    this.DisplayLibrary_Folder(folder, newNode, getID, level, displayUserFiles);
                }
            }
        }

        /// <summary>
        /// Adds a node per file, except the catalog file itself and, unless displayUserFiles is
        /// set, files with Image 2. Any exception silently stops the rest of this folder's files.
        /// </summary>
        private void DisplayLibrary_File(CFolder parentFolder, Node parentNode, bool getID, int level, bool displayUserFiles)
        {
            try
            {
                foreach (CFile file in parentFolder.Files)
                {
                    if (file.Name != this.XML_FileName)
                    {
                        if ((this.DisType == DisplayType.IR) || (this.DisType == DisplayType.Serial))
                        {
                            // In IR and Serial libraries, a file at level 1 or 2 is not shown; the
                            // relocation dialog is opened for it instead. That is a file directly
                            // in the root or in a brand folder rather than in a category.
                            if ((level < 3) && (this.RelocationEabled))
                            {
                                String tagLine = "";
                                // Builds the file's tree path including the root text: a file in
                                // brand node Sony under root IR gives IR\Sony\a.hir.
                                for (Node rNode = parentNode; rNode != null; rNode = rNode.Parent)
                                {
                                    tagLine = rNode.Text + "\\" + tagLine;
                                }
                                tagLine = tagLine + file.Name;
                                CFileLocationCorrection fileLocation = new CFileLocationCorrection(this.ConfigData, tagLine, this.DisType);
                                fileLocation.ShowDialog();
                                if (fileLocation.Moved == true)
                                {
                                    this.RemoveFiles.Add(fileLocation.RemoveFile);
                                    this.AddFiles.Add(fileLocation.AddFile);
                                }
                                // The file is skipped whether or not it was moved; moved files
                                // reappear in the rebuild pass.
                                continue;
                            }
                        }

                        if ((displayUserFiles) || (file.Image != 2))
                        {
                            Node node = new Node(file.Name);
                            parentNode.Nodes.Add(node);
                            // Without getID, the node carries the CFile, and file.FullPath is set
                            // to the path without the root, such as Sony\TV\a.hir. With getID,
                            // only the integer ID is stored and FullPath is left unchanged.
                            if (!getID)
                            {
                                String fullPath = "";
                                // The root's text is left out because the loop only adds nodes
                                // that themselves have a parent.
                                for (Node nNode = node.Parent; nNode != null; nNode = nNode.Parent)
                                {
                                    if (nNode.Parent != null)
                                    {
                                        fullPath = nNode.Text + "\\" + fullPath;
                                    }
                                }
                                fullPath = fullPath + file.Name;
                                file.FullPath = fullPath;
                                // Every branch, including the default, stores the file itself.
                                switch (this.DisType)
                                {
                                    case DisplayType.IR:
                                        node.Tag = file;
                                        break;
                                    case DisplayType.Language:
                                        node.Tag = file;
                                        break;
                                    case DisplayType.Serial:
                                        node.Tag = file;
                                        break;
                                    default:
                                        node.Tag = file;
                                        break;
                                }
                            }
                            else
                            {
                                node.Tag = file.ID;
                            }
                            // Negative image values fall back to index 4.
                            if (file.Image > -1)
                            {
                                node.Image = this.il_Status.Images[file.Image];
                            }
                            else
                            {
                                node.Image = this.il_Status.Images[4];
                            }
                            // The image index is kept on the Image's Tag so it can be read back
                            // from the node.
                            node.Image.Tag = file.Image;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Inserts before the first child whose text compares greater, using the culture-aware
        /// String.CompareTo; equal texts go after the existing ones. The result is ordered only if
        /// the children already present are in order.
        /// </summary>
        private void DisplayLibrary_Folder_AddSorted(NodeCollection parentNodes, Node newNode)
        {
            int newIndex = 0;
            foreach (Node node in parentNodes)
            {
                if (newNode.Text.CompareTo(node.Text) < 0)
                {
                    parentNodes.Insert(newIndex, newNode);
                    return;
                }
                newIndex++;
            }
            parentNodes.Add(newNode);
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void LoadUserFiles(string parentFolder)
        {
            // Directory.GetFiles lists only this folder's files; the recursion below covers
            // subfolders.
            String[] files = Directory.GetFiles(parentFolder);
            foreach (string tag in files)
            {
                String[] tags = tag.Split('\\');
                // Mono joins found paths with '/': written back in the catalog's form.
                String filename = this.LocalFolder + tag.Substring(this.LocalFolder.Length).TrimStart('/', '\\').Replace('/', '\\');
                // GetFileDate returns null when the catalog has no file at this path.
                if ((this.IsValidExtension(filename) == true) &&
                    (this.GetFileDate(filename) == null))
                {
                    FileInfo fi = new FileInfo(filename);
                    if ((fi.Exists) && (fi.Length == 0))
                        continue;
                    this.LoadUserFiles_Add(filename);
                }
            }
            // Subfolders are visited after the files, including folders the catalog lacks;
            // LoadUserFiles_GetFolder creates their CFolder entries.
            String[] folders = Directory.GetDirectories(parentFolder);
            foreach (string folderTag in folders)
            {
                this.LoadUserFiles(folderTag);
            }
        }

        /// <summary>
        /// Expects a path that starts with LocalFolder. The relative part decides the folder, and
        /// the last segment becomes the name.
        /// </summary>
        private void LoadUserFiles_Add(string fileName)
        {
            fileName = fileName.Substring(this.LocalFolder.Length);
            CFolder folder = this.LoadUserFiles_GetFolder(fileName);
            String[] tags = fileName.Split('\\');
            CFile file = new CFile();
            file.Name = tags[tags.Length - 1];
            // Image 2 marks a file found on disk but not in the catalog. Display, FileExists and
            // export each treat such files differently.
            file.Image = 2;
            folder.Files.Add(file);
        }

        /// <summary>
        /// Walks the segments before the file name, matching folder names case-insensitively. Any
        /// missing folder is created with a Path of LocalFolder plus the segments so far. For
        /// Sony\TV\a.hir this returns the TV folder under Sony.
        /// </summary>
        private CFolder LoadUserFiles_GetFolder(String tag)
        {
            String[] tags = tag.Split('\\');
            CFolder ParentFolder = this.Folder;
            for (int index = 0; index < (tags.Length - 1); index++)
            {
                Boolean Found = false;
                foreach (CFolder Folder in ParentFolder.Folders)
                {
                    if (String.Compare(Folder.Name, tags[index], true) == 0)
                    {
                        ParentFolder = Folder;
                        Found = true;
                        break;
                    }
                }
                if (!Found)
                {
                    CFolder newFolder = new CFolder();
                    newFolder.Name = tags[index];
                    newFolder.Path = this.LocalFolder;
                    for (int index1 = 0; index1 < (index + 1); index1++)
                    {
                        newFolder.Path = newFolder.Path + tags[index1] + "\\";
                    }
                    ParentFolder.Folders.Add(newFolder);
                    ParentFolder = newFolder;
                }
            }
            return ParentFolder;
        }

        /// <summary>
        /// Only the path is lower-cased, and the string overload of EndsWith compares
        /// culture-sensitively.
        /// </summary>
        private Boolean IsValidExtension(string tag)
        {
            tag = tag.ToLower();
            foreach (String extension in this.ValidFileExtensions)
            {
                if (tag.EndsWith(extension))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the catalog Time of the file at a backslash path, or null when the folder
        /// reached has no file of that name; matching ignores case. A segment that matches no child
        /// folder leaves the walk where it is. Leading parts of a full path, such as those of
        /// LocalFolder, are therefore passed over.
        /// </summary>
        public String GetFileDate(string tag)
        {
            String[] tags = tag.Split('\\');
            CFolder folder = this.Folder;
            for (int index = 0; index < (tags.Length - 1); index++)
            {
                foreach (CFolder lFolder in folder.Folders)
                {
                    if (String.Compare(lFolder.Name, tags[index], true) == 0)
                    {
                        folder = lFolder;
                        break;
                    }
                }
            }
            foreach (CFile file in folder.Files)
            {
                if (String.Compare(file.Name, tags[tags.Length - 1], true) == 0)
                {
                    return file.Time;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the last load found any file missing or out of date.
        /// </summary>
        public Boolean AnyMissingFiles()
        {
            if ((this.MissingFiles.Count > 0) || (this.OutOfDateFiles.Count > 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds one checked node per missing and out-of-date file, with the relative Path as text
        /// and the catalog time as Tag. The node is hidden when there are no entries; otherwise the
        /// count is appended, so a node Files with three entries becomes "Files  ( 3 )".
        /// </summary>
        public void DisplayMissingFiles(Node node)
        {
            foreach (CFile missingFile in this.MissingFiles)
            {
                Node fileNode = new Node(missingFile.Path);
                fileNode.Tag = missingFile.Time;
                fileNode.CheckStates = NodeCheckStates.TwoStates;
                fileNode.Checked = true;
                node.Nodes.Add(fileNode);
            }
            foreach (CFile missingFile in this.OutOfDateFiles)
            {
                Node fileNode = new Node(missingFile.Path);
                fileNode.Tag = missingFile.Time;
                fileNode.CheckStates = NodeCheckStates.TwoStates;
                fileNode.Checked = true;
                node.Nodes.Add(fileNode);
            }
            if (node.Nodes.Count < 1)
            {
                node.Visible = false;
            }
            else
            {
                node.Text = node.Text + "  ( " + node.Nodes.Count.ToString() + " )";
            }
        }

        /// <summary>
        /// Case-sensitive lookup of brand\category\file that ignores user files (Image 2). It
        /// returns false as soon as the first matching brand or category lacks a match, without
        /// checking later folders of the same name.
        /// </summary>
        public Boolean FileExists(string brand, string category, string filename)
        {
            foreach (CFolder lFolder in this.Folder.Folders)
            {
                if (lFolder.Name == brand)
                {
                    foreach (CFolder fFolder in lFolder.Folders)
                    {
                        if (fFolder.Name == category)
                        {
                            foreach (CFile lFile in fFolder.Files)
                            {
                                if ((lFile.Name == filename) &&
                                    (lFile.Image != 2))
                                {
                                    return true;
                                }
                            }
                            return false;
                        }
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks only at files directly inside the brand folder and, unlike the three-part
        /// overload, also counts user files.
        /// </summary>
        public Boolean FileExists(string brand, string filename)
        {
            foreach (CFolder lFolder in this.Folder.Folders)
            {
                if (lFolder.Name == brand)
                {
                    foreach (CFile lFile in lFolder.Files)
                    {
                        if (lFile.Name == filename)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Pre-increments, so the first call after a table load returns one past the value the
        /// loader left.
        /// </summary>
        public int GetNextFileID()
        {
            this.NextFileID++;
            return this.NextFileID;
        }

        /// <summary>
        /// Builds a new tree that swaps the first two levels: root&gt;Sony&gt;TV&gt;files becomes
        /// root&gt;TV&gt;Sony&gt;files, with TV shared by every brand that has it. The original
        /// child nodes are added under the new nodes. Children of the root that have no children of
        /// their own produce nothing.
        /// </summary>
        private Node SortList(Node rootNode, string TopNodeName)
        {
            Node sortedNode = new Node(TopNodeName);
            foreach (Node rNode in rootNode.Nodes)
            {
                foreach (Node currentNode in rNode.Nodes)
                {
                    Node parentSortNode = null;
                    // Linear lookup by exact text, so each category appears once however many
                    // brands contain it.
                    foreach (Node currentsNode in sortedNode.Nodes)
                    {
                        if (currentsNode.Text == currentNode.Text)
                        {
                            parentSortNode = currentsNode;
                            break;
                        }
                    }
                    if (parentSortNode == null)
                    {
                        parentSortNode = new Node(currentNode.Text);
                        sortedNode.Nodes.Add(parentSortNode);
                    }
                    Node newNode = new Node(rNode.Text);
                    parentSortNode.Nodes.Add(newNode);
                    foreach (Node childNode in currentNode.Nodes)
                    {
                        newNode.Nodes.Add(childNode);
                    }
                }
            }
            return sortedNode;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_IRTable()
        {
            this.NextFileID = 0;
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from ir_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("IDD");
                        newFile.Name = (String)dr.GetValue("Name");
                        newFile.Filename = (String)dr.GetValue("Filename");
                        newFile.Brand = (Int32)dr.GetValue("Brand");
                        newFile.Category = (Int32)dr.GetValue("Category");
                        newFile.SubmittedBy = (Int32)dr.GetValue("SubmittedBy");
                        newFile.Rating = (Int32)dr.GetValue("Rating");
                        newFile.Date = (String)dr.GetValue("Date");
                        this.IRTable.Add(newFile);
                        if (this.NextFileID < newFile.ID)
                        {
                            this.NextFileID = newFile.ID;
                        }
                    }
                    catch { }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_SerialTable()
        {
            this.NextFileID = 0;
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from serial_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("IDD");
                        newFile.Name = (String)dr.GetValue("Name");
                        newFile.Filename = (String)dr.GetValue("Filename");
                        newFile.Brand = (Int32)dr.GetValue("Brand");
                        newFile.Category = (Int32)dr.GetValue("Category");
                        newFile.SubmittedBy = (Int32)dr.GetValue("SubmittedBy");
                        newFile.Rating = (Int32)dr.GetValue("Rating");
                        newFile.Date = (String)dr.GetValue("Date");
                        this.SerialTable.Add(newFile);
                        if (this.NextFileID < newFile.ID)
                        {
                            this.NextFileID = newFile.ID;
                        }
                    }
                    catch { }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_BrandTable()
        {
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from brand_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("IDD");
                        newFile.Name = (String)dr.GetValue("NAME");
                        this.BrandTable.Add(newFile);
                    }
                    catch { }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_CategoryTable()
        {
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from category_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("ID");
                        newFile.Name = (String)dr.GetValue("Name");
                        this.CategoryTable.Add(newFile);
                    }
                    catch { }
                }
            }
        }

        public void Get_CustomerTable()
        {
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_ModelTable()
        {
            this.BrandTable.Clear();
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from model_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("IDD");
                        newFile.Name = (String)dr.GetValue("NAME");
                        this.BrandTable.Add(newFile);
                    }
                    catch { }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_FirmwareTable()
        {
            this.NextFileID = 0;
            this.FirmwareTable.Clear();
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from firmware_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("ID");
                        newFile.Name = (String)dr.GetValue("Name");
                        newFile.Filename = (String)dr.GetValue("Filename");
                        newFile.Brand = (Int32)dr.GetValue("Model");
                        newFile.Date = (String)dr.GetValue("Date");
                        newFile.ModelType = (String)dr.GetValue("ModelType");
                        this.FirmwareTable.Add(newFile);
                        if (this.NextFileID <= newFile.ID)
                        {
                            this.NextFileID = newFile.ID + 1;
                        }
                    }
                    catch { }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_LanguageTable()
        {
            this.LanguageTable.Clear();
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from language_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("ID");
                        newFile.Name = (String)dr.GetValue("Name");
                        newFile.Filename = (String)dr.GetValue("Filename");
                        newFile.Date = (String)dr.GetValue("Date");
                        newFile.SubmittedBy = (Int32)dr.GetValue("SubmittedBy");
                        this.LanguageTable.Add(newFile);
                    }
                    catch { }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_HelpTable()
        {
            this.HelpTable.Clear();
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from help_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("ID");
                        newFile.Name = (String)dr.GetValue("Name");
                        newFile.Filename = (String)dr.GetValue("Filename");
                        newFile.Date = (String)dr.GetValue("Date");
                        this.HelpTable.Add(newFile);
                    }
                    catch { }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_IconTable()
        {
            this.IconTable.Clear();
            this.NextFileID = 0;
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from icon_table");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    fileEntries newFile = new fileEntries();
                    try
                    {
                        newFile.ID = (Int32)dr.GetValue("ID");
                        newFile.Name = (String)dr.GetValue("Name");
                        newFile.Filename = (String)dr.GetValue("Filename");
                        newFile.Brand = (Int32)dr.GetValue("Country");
                        newFile.Category = (Int32)dr.GetValue("State");
                        newFile.SubmittedBy = (Int32)dr.GetValue("SubmittedBy");
                        newFile.Rating = (Int32)dr.GetValue("Rating");
                        newFile.Date = (String)dr.GetValue("Date");
                        this.IconTable.Add(newFile);
                        if (this.NextFileID < newFile.ID)
                        {
                            this.NextFileID = newFile.ID;
                        }
                    }
                    catch { }
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void Get_IconFolderTable()
        {
            this.IconFolderTable.Clear();
            this.NextFileID = 0;
            MySqlCommand cmd = this.ConfigData.Resources_CreateCommand("select * from icon_folders");
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    folderEntries newFolder = new folderEntries();
                    try
                    {
                        newFolder.ID = (Int32)dr.GetValue("ID");
                        newFolder.ParentID = (Int32)dr.GetValue("ParentID");
                        newFolder.Name = (String)dr.GetValue("Name");
                        this.IconFolderTable.Add(newFolder);
                        if (this.NextFileID < newFolder.ID)
                        {
                            this.NextFileID = newFolder.ID;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// One more than the largest ID, or 0 for an empty table: IDs 3 and 7 give 8.
        /// </summary>
        public int GetNextBrandID()
        {
            Int32 id = 0;
            foreach (fileEntries brandName in this.BrandTable)
            {
                if (id <= brandName.ID)
                {
                    id = brandName.ID + 1;
                }
            }
            return id;
        }

        /// <summary>
        /// Same rule applied to CategoryTable.
        /// </summary>
        public int GetNextCategoryID()
        {
            Int32 id = 0;
            foreach (fileEntries categoryName in this.CategoryTable)
            {
                if (id <= categoryName.ID)
                {
                    id = categoryName.ID + 1;
                }
            }
            return id;
        }

        /// <summary>
        /// Names of the root's child folders, including folders created for user files.
        /// </summary>
        public List<string> GetBrands()
        {
            List<String> brands = new List<string>();
            foreach (CFolder brand in this.Folder.Folders)
            {
                brands.Add(brand.Name);
            }
            return brands;
        }

        /// <summary>
        /// Confirms with the user, then removes the entry from the visible tree and the folder
        /// model, and for IR, Serial and Language libraries from the disk. _filename must have at
        /// least three backslash segments ending in brand\category\file.
        /// </summary>
        public void DeleteFile(string _filename)
        {
            this.DeleteFile(_filename, false);
        }

        public void DeleteFile(string _filename, bool overrideSort)
        {
            String message = "About to delete file.\r\r";
            message = message + "Are you sure you want to delete file?";
            if (MessageBox.Show(message, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                String[] tokens = _filename.Split('\\');
                String brand = tokens[tokens.Length - 3];
                String category = tokens[tokens.Length - 2];
                String filename = tokens[tokens.Length - 1];
                // RemoveNode reports whether the brand\category\file order matched a node in the
                // tree.
                bool delete = this.ConfigData.tc_Tree.RemoveNode(brand, category, filename);
                if (delete == false)
                {
                    // On a miss, the path is taken as coming from the category-first view. The two
                    // names are swapped for the model and disk steps unless overrideSort is set.
                    if (overrideSort == false)
                    {
                        String newCategory = brand;
                        brand = category;
                        category = newCategory;
                    }
                }

                // GetFolder creates folders that do not exist. A wrong name therefore yields an
                // empty new folder, which the cleanup below removes again.
                CFolder brandFolder = this.GetFolder(this.Folder, brand);
                CFolder categoryFolder = this.GetFolder(brandFolder, category);
                for (int fIndex = 0; fIndex < categoryFolder.Files.Count; fIndex++)
                {
                    CFile lFile = categoryFolder.Files[fIndex];
                    if (lFile.Name == filename)
                    {
                        categoryFolder.Files.RemoveAt(fIndex);
                        break;
                    }
                }
                // if the item is the last file in the category remove the category folder also
                if (categoryFolder.Files.Count < 1)
                {
                    for (int fIndex = 0; fIndex < brandFolder.Folders.Count; fIndex++)
                    {
                        CFolder cFolder = brandFolder.Folders[fIndex];
                        if (cFolder.Name == category)
                        {
                            brandFolder.Folders.RemoveAt(fIndex);
                            break;
                        }
                    }
                }
                // if the item is the last category in the brand remove the brand folder also
                if (brandFolder.Folders.Count < 1)
                {
                    for (int fIndex = 0; fIndex < this.Folder.Folders.Count; fIndex++)
                    {
                        CFolder bFolder = this.Folder.Folders[fIndex];
                        if (bFolder.Name == brand)
                        {
                            this.Folder.Folders.RemoveAt(fIndex);
                            break;
                        }
                    }
                }
                // Only the three kinds below delete from disk; any other kind returns after the
                // model has already changed.
                String filePath = "";
                switch (this.DisType)
                {
                    case DisplayType.IR:
                        filePath = this.ConfigData.LocalIRFolder + brand + "\\" + category + "\\" + filename;
                        break;

                    case DisplayType.Serial:
                        filePath = this.ConfigData.LocalSerialFolder + brand + "\\" + category + "\\" + filename;
                        break;

                    case DisplayType.Language:
                        filePath = this.ConfigData.LocalLanguageFolder + brand + "\\" + category + "\\" + filename;
                        break;

                    default:
                        return;
                }
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }

        /// <summary>
        /// Language libraries are two levels deep: folder\file. After confirmation, the disk file
        /// is looked for in the Data folder of LocalLanguageFolder whatever the folder segment is;
        /// it is then removed from the model and the tree. Non-Language types return before
        /// anything changes.
        /// </summary>
        public void DeleteFileLanguage(string _filename)
        {
            String message = "About to delete file.\r\r";
            message = message + "Are you sure you want to delete file?";

            if (MessageBox.Show(message, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
            String[] tokens = _filename.Split('\\');
            String brand = tokens[tokens.Length - 2];
            String filename = tokens[tokens.Length - 1];
            String filePath = "";
            switch (this.DisType)
            {
                case DisplayType.Language:
                    filePath = this.ConfigData.LocalLanguageFolder + "Data\\" + filename;
                    break;

                default:
                    return;
            }
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            // The folder is created if absent, so the removal loop below simply finds nothing.
            CFolder brandFolder = this.GetFolder(this.Folder, brand);
            for (int fIndex = 0; fIndex < brandFolder.Files.Count; fIndex++)
            {
                CFile lFile = brandFolder.Files[fIndex];
                if (lFile.Name == filename)
                {
                    brandFolder.Files.RemoveAt(fIndex);
                    break;
                }
            }
            this.ConfigData.tc_Tree.RemoveNodeLanguage(brand, filename);
            }
        }

        /// <summary>
        /// When the file exists on disk, finds or creates its brand\category\file entry, marking a
        /// new one as a user file, and shows it in ConfigData.tc_Tree. Returns null in every case.
        /// </summary>
        public CFile AddNewfile(string filename)
        {
            if (File.Exists(filename))
            {
                String[] tokens = filename.Split('\\');
                String brand = tokens[tokens.Length - 3];
                String category = tokens[tokens.Length - 2];
                String file = tokens[tokens.Length - 1];
                CFolder brandFolder = this.GetFolder(this.Folder, brand);
                CFolder categoryFolder = this.GetFolder(brandFolder, category);
                CFile newFile = this.GetFile(categoryFolder, file);
                this.ConfigData.tc_Tree.DisplayNewNode(newFile);
            }
            return null;
        }

        /// <summary>
        /// Like AddNewfile but without the disk check, and the entry is set to Image 0 so it
        /// displays as current.
        /// </summary>
        public CFile AddNewfile2(string filename)
        {
            String[] tokens = filename.Split('\\');
            String brand = tokens[tokens.Length - 3];
            String category = tokens[tokens.Length - 2];
            String file = tokens[tokens.Length - 1];
            CFolder brandFolder = this.GetFolder(this.Folder, brand);
            CFolder categoryFolder = this.GetFolder(brandFolder, category);
            CFile newFile = this.GetFile(categoryFolder, file);
            newFile.Image = 0;
            this.ConfigData.tc_Tree.DisplayNewNode(newFile);
            return null;
        }

        /// <summary>
        /// Maps the on-disk Language_Library folder name to the spelling used in the tree. The
        /// entry is then filed under the second-to-last segment only, since language libraries have
        /// a single folder level.
        /// </summary>
        public CFile AddNewfileLanguage(string filename)
        {
            if (File.Exists(filename))
            {
                filename = filename.Replace(@"\Language_Library\", @"\Language Library\");
                String[] tokens = filename.Split('\\');
                String brand = tokens[tokens.Length - 3];
                String category = tokens[tokens.Length - 2];
                String file = tokens[tokens.Length - 1];
                CFolder brandFolder = this.GetFolder(this.Folder, category);
                CFile newFile = this.GetFile(brandFolder, file);
                this.ConfigData.tc_Tree.DisplayNewNodeLibrary(newFile);
            }
            return null;
        }

        private CFolder GetFolder(CFolder parentFoldder, string name)
        {
            return this.GetFolder(parentFoldder, name, true);
        }

        /// <summary>
        /// Exact, case-sensitive match among direct children; a null parent means the root. With
        /// createFolder, a missing folder is added with Path parent.Path + name + backslash;
        /// otherwise null is returned.
        /// </summary>
        public CFolder GetFolder(CFolder parentFoldder, string name, bool createFolder)
        {
            if (parentFoldder == null)
            {
                parentFoldder = this.Folder;
            }
            foreach (CFolder folder in parentFoldder.Folders)
            {
                if (folder.Name == name)
                {
                    return folder;
                }
            }
            if (createFolder == true)
            {
                CFolder newFolder = new CFolder();
                newFolder.Name = name;
                newFolder.Path = parentFoldder.Path + name + "\\";
                parentFoldder.Folders.Add(newFolder);
                return newFolder;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the existing entry of that exact name, or adds a new one marked as a user file
        /// (Image 2).
        /// </summary>
        private CFile GetFile(CFolder parentFoldder, string fileName)
        {
            foreach (CFile file in parentFoldder.Files)
            {
                if (file.Name == fileName)
                {
                    return file;
                }
            }
            CFile newFile = new CFile();
            newFile.Name = fileName;
            // Path is set here from the folder's path, whereas catalog entries get a Path relative
            // to LocalFolder in Determine_FileStatus.
            newFile.Path = parentFoldder.Path + fileName;
            newFile.Image = 2;
            parentFoldder.Files.Add(newFile);
            return newFile;
        }

        /// <summary>
        /// GetFile adds the entry when it is absent, so the search always finds a match and the
        /// removal always happens. The returned CFile is the removed entry either way, and
        /// afterwards the folder has no entry of that name.
        /// </summary>
        private CFile RemoveFile(CFolder parentFoldder, string fileName)
        {
            int index = 0;
            CFile file = this.GetFile(parentFoldder, fileName);
            foreach (CFile lfile in parentFoldder.Files)
            {
                if (lfile.Name == fileName)
                {
                    break;
                }
                index++;
            }
            if (index < parentFoldder.Files.Count)
            {
                parentFoldder.Files.RemoveAt(index);
            }
            return file;
        }

        /// <summary>
        /// Searches BrandTable, which Get_ModelTable fills with models, by exact name; returns -1
        /// when absent.
        /// </summary>
        public int GetModel(string modelType)
        {
            foreach (fileEntries brand in this.BrandTable)
            {
                if (brand.Name == modelType)
                {
                    return brand.ID;
                }
            }
            return -1;
        }

        /// <summary>
        /// Selects the node whose Tag is the given CFile instance. Calls from another thread are
        /// re-dispatched onto the tree's thread through Invoke with the same arguments.
        /// </summary>
        public void ReselectNode(CFile lastSelectedFile, TreeControl tree)
        {
            if (tree.InvokeRequired)
            {
                ReselectNode_Callback fcb = new ReselectNode_Callback(ReselectNode);
                tree.Invoke(fcb, new Object[] { lastSelectedFile, tree });
            }
            else
            {
                foreach (Node rootNode in tree.Nodes)
                {
                    this.ReselectNode(lastSelectedFile, rootNode);
                }
            }
        }

        private delegate void ReselectNode_Callback(CFile lastSelectedFile, TreeControl tree);

        /// <summary>
        /// Compares by reference, so only the same CFile object from the current load matches. A
        /// matched node's children are not searched, but its siblings still are.
        /// </summary>
        private void ReselectNode(CFile lastSelectedFile, Node parentNode)
        {
            foreach (Node nextNode in parentNode.Nodes)
            {
                if ((lastSelectedFile != null) &&
                    (lastSelectedFile == (CFile)nextNode.Tag))
                {
                    try
                    {
                        nextNode.Select();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    this.ReselectNode(lastSelectedFile, nextNode);
                }
            }
        }

        /// <summary>
        /// A fromFilename of two segments is brand\file and is removed from that brand folder; any
        /// other length looks the name up in the root. toFilename needs at least three segments
        /// ending in brand\category\file, and that entry is found or created as a user file. Only
        /// the model changes, not the disk.
        /// </summary>
        public void MoveFile(string fromFilename, string toFilename)
        {
            String[] fromTags = fromFilename.Split('\\');
            CFolder parentFolder = this.Folder; 
            if (fromTags.Length == 2)
            {
                parentFolder = this.GetFolder(parentFolder, fromTags[0]);
            }
            this.RemoveFile(parentFolder, fromTags[fromTags.Length - 1]);
            String[] toTags = toFilename.Split('\\');
            String brand = toTags[toTags.Length - 3];
            String category = toTags[toTags.Length - 2];
            String filename = toTags[toTags.Length - 1];
            CFolder brandFolder = this.GetFolder(this.Folder, brand);
            CFolder categoryFolder = this.GetFolder(brandFolder, category);
            this.GetFile(categoryFolder, filename);
        }

        /// <summary>
        /// Moves the file on disk first, then renames the model entry under the target
        /// brand\category, creating it if absent, and then the tree node. toFilename needs at least
        /// three segments.
        /// </summary>
        public void RenameFile(string fromFilename, string toFilename)
        {
            String[] fromTags = fromFilename.Split('\\');
            String[] toTags = toFilename.Split('\\');
            File.Move(fromFilename, toFilename);
            File.Delete(fromFilename);
            string brand = toTags[toTags.Length - 3];
            string category = toTags[toTags.Length - 2];
            string fromfilename = fromTags[fromTags.Length - 1];
            string tofilename = toTags[toTags.Length - 1];
            CFolder brandFolder = this.GetFolder(this.Folder, brand);
            CFolder categoryFolder = this.GetFolder(brandFolder, category);
            CFile newFile = this.GetFile(categoryFolder, fromfilename);
            newFile.Name = tofilename;
            this.ConfigData.tc_Tree.RenameNode(fromfilename, tofilename);
        }

        /// <summary>
        /// Language variant of RenameFile: the folder is the target's second-to-last segment, one
        /// level only.
        /// </summary>
        public void RenameFileLanguage(string fromFilename, string toFilename)
        {
            String[] fromTags = fromFilename.Split('\\');
            String[] toTags = toFilename.Split('\\');
            File.Move(fromFilename, toFilename);
            File.Delete(fromFilename);
            string category = toTags[toTags.Length - 2];
            string fromfilename = fromTags[fromTags.Length - 1];
            string tofilename = toTags[toTags.Length - 1];
            CFolder brandFolder = this.GetFolder(this.Folder, category);
            CFile newFile = this.GetFile(brandFolder, fromfilename);
            newFile.Name = tofilename;
            this.ConfigData.tc_Tree.RenameNode(fromfilename, tofilename);
        }

        /// <summary>
        /// activePath must have exactly four parts: root node, brand, category and file, with
        /// category before brand in sort mode. The root part is ignored. Any exception is swallowed.
        /// </summary>
        public void ExportCommand(string activePath, bool sortMode, DisplayType type)
        {
            // The temporary transfer folder is cleared before the selection is checked, even when
            // the export goes on to fail.
            try
            {
                this.ConfigData.ClearTempTransferFolder(this.ConfigData.LocalTempTransferFolder);
                String[] tokens = activePath.Split('\\');
                // The category-first view shows root\Category\Brand\file: brand and category swap back.
                if (sortMode && (tokens.Length == 4))
                {
                    // Example: IR\TV\Sony\a.hir becomes IR\Sony\TV\a.hir.
                    tokens = new String[] { tokens[0], tokens[2], tokens[1], tokens[3] };
                }
                CFolder brand = null;
                CFolder category = null;
                CFile filer = null;
                switch (tokens.Length)
                {
                    case 4:
                        // These lookups do not create folders, so a stale path shows a numbered
                        // error instead of altering the tree.
                        brand = this.GetFolder(this.Folder, tokens[1], false);
                        if (brand == null)
                        {
                            MessageBox.Show("Selection Error 2", "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            break;
                        }
                        category = this.GetFolder(brand, tokens[2], false);
                        if (category == null)
                        {
                            MessageBox.Show("Selection Error 3", "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            break;
                        }
                        foreach (CFile lFile in category.Files)
                        {
                            if (lFile.Name == tokens[3])
                            {
                                filer = lFile;
                                break;
                            }
                        }
                        if (filer == null)
                        {
                            MessageBox.Show("Selection Error 4", "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            break;
                        }
                        // Only user files (Image 2) are actually exported; for other files nothing
                        // happens and no message is shown.
                        this.ExportCommand_File(filer, category.Path);
                        break;

                    default:
                        MessageBox.Show("Please select a file to export", "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks every brand and its categories, skipping _Templates, and offers each user file for
        /// export in turn.
        /// </summary>
        private void ExportCommand_Library()
        {
            foreach (CFolder brand in this.Folder.Folders)
            {
                this.ExportCommand_Brand(brand);
            }
        }

        private void ExportCommand_Brand(CFolder brand)
        {
            foreach (CFolder category in brand.Folders)
            {
                if (category.Name != "_Templates")
                {
                    this.ExportCommand_Category(category);
                }
            }
        }

        private void ExportCommand_Category(CFolder category)
        {
            foreach (CFile file in category.Files)
            {
                this.ExportCommand_File(file, category.Path);
            }
        }

        /// <summary>
        /// category.Path ends with a backslash, so the last token is empty. For C:\Lib\IR\Sony\TV\,
        /// the library IR, brand Sony and category TV sit at offsets -4, -3 and -2, and the
        /// transfer folder becomes LocalTempTransferFolder + IR\Sony\TV\.
        /// </summary>
        private void ExportCommand_File(CFile file, string path)
        {
            if (file.Image == 2)
            {
                String[] tokens = path.Split('\\');
                String gTransferFolder = this.ConfigData.LocalTempTransferFolder +
                    tokens[tokens.Length - 4] + "\\" +
                    tokens[tokens.Length - 3] + "\\" +
                    tokens[tokens.Length - 2] + "\\";
                System.IO.Directory.CreateDirectory(gTransferFolder);
                String frwFileName = gTransferFolder + file.Name;
                String tagFilename = "";
                String ext = "HIR";
                // The source path is rebuilt from the library's local folder with the same brand
                // and category. The extension sets the save dialog's default extension and filter.
                switch (this.DisType)
                {
                    case DisplayType.IR:
                        tagFilename = this.ConfigData.LocalIRFolder +
                            tokens[tokens.Length - 3] + "\\" +
                            tokens[tokens.Length - 2] + "\\" + file.Name;
                        ext = "HIR";
                        break;

                    case DisplayType.Serial:
                        tagFilename = this.ConfigData.LocalSerialFolder +
                            tokens[tokens.Length - 3] + "\\" +
                            tokens[tokens.Length - 2] + "\\" + file.Name;
                        ext = "HSR";
                        break;

                    case DisplayType.Language:
                        tagFilename = this.ConfigData.LocalLanguageFolder +
                            tokens[tokens.Length - 3] + "\\" +
                            tokens[tokens.Length - 2] + "\\" + file.Name;
                        ext = "XML";
                        break;
                }
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = this.ConfigData.LocalDataTransferFolder;
                dialog.DefaultExt = ext;
                dialog.AddExtension = true;
                dialog.Filter = "Transfer Files (*." + ext + ")|*." + ext;
                // Copies the source to the chosen name, overwriting any existing file; cancelling
                // the dialog copies nothing.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    File.Copy(tagFilename, dialog.FileName, true);
                }
            }
        }

        /// <summary>
        /// Picks the destination library name from DisType; any other type shows an error and
        /// returns.
        /// </summary>
        public void ImportCompressedCommand(string activePath, bool sortMode)
        {
            string destination = null;
            switch (this.DisType)
            {
                case DisplayType.IR:
                    destination = "IRLibrary";
                    break;

                case DisplayType.Serial:
                    destination = "SerialLibrary";
                    break;

                case DisplayType.Language:
                    destination = "Language_Library";
                    break;

                default:
                    MessageBox.Show("Selection Error 200", "Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
            }

            // In the category-first view, the two levels after the root are swapped back:
            // IR\TV\Sony gives IRLibrary\Sony\TV\. A path of one or two segments points at the
            // library itself.
            if (sortMode)
            {
                string[] tokens = activePath.Split('\\');
                if (tokens.Length > 2)
                {
                    activePath = destination + "\\" + tokens[2] + "\\" + tokens[1] + "\\";
                }
                else
                {
                    activePath = destination;
                }
            }

            CHIR_ImportCompress dlg = new CHIR_ImportCompress(this.ConfigData, activePath, this.DisType);
            dlg.ShowDialog();
            // The catalog is reloaded with the last XPath tag only when the dialog reports created
            // files; the tree itself is not redrawn here.
            if (dlg.FileCreated > 0)
            {
                this.LoadLibraryXML();
            }
        }
    }
}
