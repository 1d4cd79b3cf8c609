/*
 * Holds the library tree for the active page, together with its sort controls, the manual category
 * filter and a file context menu. SetActiveDisplay picks the library and decides which controls
 * are shown. DisplayTree redraws the tree through that library. The Silent flag stops the tree's
 * own selection and combo box events from reaching listeners while the tree is rebuilt or selected
 * from code. Library callers keep the tree in step after changes through RemoveNode,
 * DisplayNewNode and RenameNode. Node selection and menu clicks become SetFile_Event and
 * FileCommand_Event calls. Nodes carry a CFile or CDocument in Tag for files, and folder nodes
 * carry neither.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;

namespace gTools
{
    /// <summary>
    /// The left library tree. It shows the library of the active page with its status images and
    /// hides itself for pages without one. Choosing a file raises SetFile_Event with the path
    /// below the library folder (Manuals: the document file name); the context menu of the IR,
    /// Serial and Language trees raises FileCommand_Event with the tree path, root included.
    /// </summary>
    public class CListTree : UserControl
    {
        public event SetFile_Delegate SetFile_Event;
        public event FileCommand_Delegate FileCommand_Event;

        /// <summary>
        /// Only the first root node is treated as the tree; lookups, paths and selection checks all
        /// start from tc_Tree.Nodes[0].
        /// </summary>
        public TreeControl tc_Tree;
        /// <summary>
        /// Category filter for manuals, used only while the manual library sorts by category
        /// (SortMode 2).
        /// </summary>
        private TreeControl tc_Filter;
        private CheckBox cb_Sort;
        private ComboBox cb_ManualSort;
        private ContextMenuStrip cm_Files;
        private ToolStripMenuItem mi_Export;
        private CConfigData m_ConfigData;
        private ImageList m_StatusImages;
        /// <summary>
        /// Decides which library GetLibrary returns and how commands are mapped.
        /// </summary>
        private DisplayType ActiveDisplay = DisplayType.None;
        private bool HasTree = false;
        private bool FileCommands = false;
        /// <summary>
        /// Set while the code itself changes the tree or the combo box. AfterSelect and the sort
        /// combo handler ignore events while it is set.
        /// </summary>
        private bool Silent = false;

        public CListTree()
        {
            tc_Tree = new TreeControl();
            tc_Tree.Dock = DockStyle.Fill;
            tc_Tree.AfterSelect += new NodeEventHandler(tc_Tree_AfterSelect);
            tc_Tree.MouseDown += new MouseEventHandler(tc_Tree_MouseDown);
            tc_Filter = new TreeControl();
            tc_Filter.Dock = DockStyle.Bottom;
            tc_Filter.Height = 130;
            cb_Sort = new CheckBox();
            cb_Sort.Text = "Sort by category";
            cb_Sort.Dock = DockStyle.Top;
            cb_Sort.CheckedChanged += delegate { DisplayTree(); };
            cb_ManualSort = new ComboBox();
            cb_ManualSort.Dock = DockStyle.Top;
            cb_ManualSort.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_ManualSort.Items.AddRange(new object[] { "By model", "By product category" });
            cb_ManualSort.SelectedIndexChanged += new EventHandler(cb_ManualSort_SelectedIndexChanged);
            cm_Files = new ContextMenuStrip();
            AddMenuItem("New File", FileCommand.Create, false);
            AddMenuItem("Copy File", FileCommand.Copy, true);
            AddMenuItem("Rename File", FileCommand.Rename, true);
            AddMenuItem("Delete File", FileCommand.Delete, true);
            cm_Files.Items.Add(new ToolStripSeparator());
            AddMenuItem("Import File", FileCommand.ImportIR, false);
            AddMenuItem("Import Compressed Files", FileCommand.ImportCompressedIR, false);
            mi_Export = AddMenuItem("Export File", FileCommand.ExportIR, true);
            cm_Files.Opening += new System.ComponentModel.CancelEventHandler(cm_Files_Opening);
            this.Controls.AddRange(new Control[] { tc_Tree, tc_Filter, cb_ManualSort, cb_Sort });
        }

        public CConfigData ConfigData
        {
            set { m_ConfigData = value; }
        }

        public ImageList StatusImages
        {
            set { m_StatusImages = value; }
        }

        public void SetActiveDisplay(DisplayType type)
        {
            ActiveDisplay = type;
            // Manuals count as having a tree as soon as configuration data is set; other pages
            // need a library from GetLibrary.
            bool manuals = (type == DisplayType.Manuals) && (m_ConfigData != null);
            // For the Icon page this call also creates the icon library on first use.
            HasTree = manuals || (GetLibrary(type) != null);
            this.Visible = HasTree;
            if (!HasTree)
            {
                return;
            }
            cb_Sort.Visible = (type == DisplayType.IR) || (type == DisplayType.Serial);
            cb_ManualSort.Visible = manuals;
            // The file menu is offered on the IR, Serial and Language pages only.
            FileCommands = cb_Sort.Visible || (type == DisplayType.Language);
            DisplayTree();
        }

        /// <summary>
        /// Draws the active library again, so its status images show the latest check.
        /// </summary>
        public void SetBitmaps()
        {
            if (HasTree)
            {
                DisplayTree();
            }
        }

        /// <summary>
        /// Removes root\a\b\file, or root\b\a\file, and folders left empty. True means the names
        /// came in brand, category order; in the sorted view the caller swaps them.
        /// </summary>
        public bool RemoveNode(string brand, string category, string file)
        {
            // The names are tried in the order given first, then swapped, so the node is found in
            // either tree order.
            Node node = FindPath(brand, category, file);
            if (node == null)
            {
                node = FindPath(category, brand, file);
            }
            // Removes the node, then each folder that this leaves empty, climbing toward the root.
            // It stops under the root, or at the first parent that still has children, so the root
            // itself is never removed.
            for (Node parent; (node != null) && (node.Parent != null); node = parent)
            {
                parent = node.Parent;
                parent.Nodes.Remove(node);
                if ((parent.Parent == null) || (parent.Nodes.Count > 0))
                {
                    break;
                }
            }
            // The result does not depend on which order matched; it is false only while the sorted
            // view is on.
            return !SortMode;
        }

        public void RemoveNodeLanguage(string folder, string file)
        {
            Node node = FindPath(folder, file);
            if (node != null)
            {
                // A node found by FindPath always has a parent, because FindPath with two parts
                // returns nodes below the root.
                node.Parent.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// Shows a file the library has just added, creating its folder nodes, and selects it
        /// without raising SetFile_Event (the page already shows it).
        /// </summary>
        public void DisplayNewNode(CFile file)
        {
            string path = RelativePath(file);
            // Files from another library, and an empty tree, are not shown.
            if ((path == null) || (tc_Tree.Nodes.Count == 0))
            {
                return;
            }
            string[] parts = path.Split('\\');
            // A three part path is brand, category, file. The sorted view shows category first, so
            // A\B\f becomes B\A\f.
            if (SortMode && (parts.Length == 3))
            {
                parts = new string[] { parts[1], parts[0], parts[2] };
            }
            Node parent = tc_Tree.Nodes[0];
            Node node = null;
            foreach (string part in parts)
            {
                // Existing folders are reused. Missing ones are inserted in alphabetical order,
                // and each level is expanded so the new node can be seen.
                node = FindChild(parent, part);
                if (node == null)
                {
                    node = new Node(part);
                    AddSorted(parent.Nodes, node);
                }
                parent.Expand();
                parent = node;
            }
            file.FullPath = path;
            // The last part is the file node; its Tag and FullPath make later selections report
            // this path.
            node.Tag = file;
            SetImage(node, file.Image);
            // Selected silently so that SetFile_Event does not fire. Any exception from Select is
            // swallowed, and Silent is cleared afterwards either way.
            Silent = true;
            try
            {
                node.Select();
            }
            catch
            {
            }
            Silent = false;
        }

        public void DisplayNewNodeLibrary(CFile file)
        {
            DisplayNewNode(file);
        }

        public void RenameNode(string from, string to)
        {
            Node node = SelectedNode();
            // The selected node is used when it is the file with the old name. Otherwise the tree
            // is searched depth first for the first file node with that text.
            if ((node == null) || (node.Text != from) || !(node.Tag is CFile))
            {
                node = (tc_Tree.Nodes.Count > 0) ? FindFile(tc_Tree.Nodes[0], from) : null;
            }
            if (node != null)
            {
                node.Text = to;
                CFile file = (CFile)node.Tag;
                // Only the last part of the path is replaced. Example: A\B\old renamed from "old"
                // to "new" gives A\B\new.
                if ((file.FullPath != null) && file.FullPath.EndsWith(from))
                {
                    file.FullPath = file.FullPath.Substring(0, file.FullPath.Length - from.Length) + to;
                }
            }
        }

        /// <summary>
        /// Sorting by category applies only on the pages where the checkbox is shown, IR and
        /// Serial.
        /// </summary>
        private bool SortMode
        {
            get { return cb_Sort.Visible && cb_Sort.Checked; }
        }

        private CBaseLibrary GetLibrary(DisplayType type)
        {
            if (m_ConfigData == null)
            {
                return null;
            }
            switch (type)
            {
                case DisplayType.IR: return m_ConfigData.IRLibrary;
                case DisplayType.Serial: return m_ConfigData.SerialLibrary;
                case DisplayType.Language: return m_ConfigData.LanguageLibrary;
                case DisplayType.Firmware: return m_ConfigData.FirmwareLibrary;
                case DisplayType.Help: return m_ConfigData.HelpLibrary;
                // The icon library is created here on demand, so showing the Icon page is enough
                // to load it.
                case DisplayType.Icon:
                    if (m_ConfigData.IconLibrary == null)
                    {
                        m_ConfigData.InitializeLibrary(DisplayType.Icon);
                    }
                    return m_ConfigData.IconLibrary;
            }
            return null;
        }

        private void DisplayTree()
        {
            Silent = true;
            try
            {
                if (ActiveDisplay == DisplayType.Manuals)
                {
                    CManualLibrary manuals = m_ConfigData.ManualLibrary;
                    // Manual SortMode 2 maps to combo index 1 and any other value to index 0.
                    // Silent keeps this assignment from writing SortMode back.
                    cb_ManualSort.SelectedIndex = (manuals.SortMode == 2) ? 1 : 0;
                    tc_Filter.Visible = (manuals.SortMode == 2);
                    // Types a catalog update brings are added to the filter; those shown keep their checks.
                    int known = tc_Filter.Nodes.Count;
                    // The filter is only added to and never cleared, so handlers are attached only
                    // to nodes past the old count. Nodes already shown keep their single handler
                    // and their check state.
                    manuals.GetManualCategoryTypes(tc_Filter);
                    for (int i = known; i < tc_Filter.Nodes.Count; i++)
                    {
                        tc_Filter.Nodes[i].CheckStateChanged += delegate { DisplayTree(); };
                    }
                    // Passes the filter so the manual library can apply the checked categories.
                    manuals.DisplayLibrary(tc_Tree, m_StatusImages, true, tc_Filter);
                }
                else
                {
                    tc_Filter.Visible = false;
                    CBaseLibrary library = GetLibrary(ActiveDisplay);
                    if (library != null)
                    {
                        // SortMode decides whether the library draws brand over category or
                        // category over brand.
                        library.DisplayLibrary(tc_Tree, m_StatusImages, SortMode, false, true);
                    }
                }
            }
            finally
            {
                // Cleared in finally, so an exception while drawing does not leave events muted.
                Silent = false;
            }
        }

        private void cb_ManualSort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Silent && (m_ConfigData != null))
            {
                // Combo index 0 stores SortMode 1 and index 1 stores SortMode 2; the tree is then
                // drawn again in the new order.
                m_ConfigData.ManualLibrary.SortMode = cb_ManualSort.SelectedIndex + 1;
                DisplayTree();
            }
        }

        private void tc_Tree_AfterSelect(TreeControl tc, NodeEventArgs e)
        {
            Node node = tc_Tree.SelectedNode;
            if (Silent || (node == null) || (SetFile_Event == null))
            {
                return;
            }
            if (node.Tag is CFile)
            {
                CFile file = (CFile)node.Tag;
                // Sends the file's path below the library, and whether it is a user file (status
                // image 2).
                SetFile_Event(file.FullPath, file.Image == 2);
            }
            else if (node.Tag is CDocument)
            {
                SetFile_Event(((CDocument)node.Tag).Filename, false);
            }
            else if ((ActiveDisplay == DisplayType.Icon) && (node.Parent != null))
            {
                // An icon folder shows its thumbnails.
                SetFile_Event(NodePath(node, false), false);
            }
        }

        /// <summary>
        /// A right click (which selects the node under the mouse) opens the file menu.
        /// </summary>
        private void tc_Tree_MouseDown(object sender, MouseEventArgs e)
        {
            if (FileCommands && (e.Button == MouseButtons.Right))
            {
                cm_Files.Show(tc_Tree, e.Location);
            }
        }

        private ToolStripMenuItem AddMenuItem(string text, FileCommand command, bool fileOnly)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Tag = fileOnly;
            item.Click += delegate { RaiseFileCommand(command); };
            cm_Files.Items.Add(item);
            return item;
        }

        private void cm_Files_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Node node = SelectedNode();
            bool isFile = (node != null) && (node.Tag is CFile);
            foreach (ToolStripItem item in cm_Files.Items)
            {
                // Items whose Tag is not a bool, such as the separator, are always enabled.
                // File-only items are enabled only while a file node is selected.
                item.Enabled = !(item.Tag is bool) || !(bool)item.Tag || isFile;
            }
            // Only user files (status 2) can be exported.
            mi_Export.Enabled = isFile && (((CFile)node.Tag).Image == 2);
        }

        /// <summary>
        /// Import, export and compressed import come in IR, Serial, Language order in FileCommand,
        /// so the IR command plus the page offset gives the page's command.
        /// </summary>
        private void RaiseFileCommand(FileCommand command)
        {
            // These three commands have one value for each page.
            bool perPage = (command == FileCommand.ImportIR) || (command == FileCommand.ExportIR) || (command == FileCommand.ImportCompressedIR);
            if (perPage && (ActiveDisplay != DisplayType.IR))
            {
                // Serial adds 1. Any other page that is not IR, which from this menu means
                // Language, adds 2.
                command += (ActiveDisplay == DisplayType.Serial) ? 1 : 2;
            }
            Node node = SelectedNode();
            if ((node == null) && (tc_Tree.Nodes.Count > 0))
            {
                // With nothing valid selected, the command acts on the root.
                node = tc_Tree.Nodes[0];
            }
            if (FileCommand_Event != null)
            {
                // The path includes the root text, and the current sort mode is passed so the
                // receiver can read the brand and category order.
                FileCommand_Event(command, (node != null) ? NodePath(node, true) : null, SortMode);
            }
            // A compressed import reloads the library: its new files are drawn.
            if (command >= FileCommand.ImportCompressedIR)
            {
                DisplayTree();
            }
        }

        /// <summary>
        /// The path of a file below the active library folder, or null for a file of another
        /// library. Files loaded from the catalog keep a relative Path, added ones a full one.
        /// </summary>
        private string RelativePath(CFile file)
        {
            // A file with an empty Path falls back to its Name.
            string path = String.IsNullOrEmpty(file.Path) ? file.Name : file.Path;
            CBaseLibrary library = GetLibrary(ActiveDisplay);
            if ((library != null) && (library.LocalFolder != null) && path.StartsWith(library.LocalFolder, StringComparison.OrdinalIgnoreCase))
            {
                // Example: folder C:\Lib\IR\ and path C:\Lib\IR\A\B\f give A\B\f. The prefix is
                // matched ignoring case.
                return path.Substring(library.LocalFolder.Length);
            }
            // A path that is rooted but lies outside this library's folder gives null, as does a
            // missing library. Any other relative path is returned unchanged.
            if ((library == null) || path.Contains(":") || path.StartsWith("/") || path.StartsWith("\\"))
            {
                return null;
            }
            return path;
        }

        /// <summary>
        /// The selected node, or null when it is not in the tree shown now (a cleared tree can
        /// still report its old selection).
        /// </summary>
        private Node SelectedNode()
        {
            Node top = tc_Tree.SelectedNode;
            while ((top != null) && (top.Parent != null))
            {
                top = top.Parent;
            }
            // The selection counts only when its topmost ancestor is the current first root.
            return ((top != null) && (tc_Tree.Nodes.Count > 0) && (top == tc_Tree.Nodes[0])) ? tc_Tree.SelectedNode : null;
        }

        private static string NodePath(Node node, bool withRoot)
        {
            string path = node.Text;
            for (Node parent = node.Parent; parent != null; parent = parent.Parent)
            {
                // With withRoot false the top node is skipped. Example: root IR with A and B below
                // it gives A\B, and IR\A\B when withRoot is true.
                if (withRoot || (parent.Parent != null))
                {
                    path = parent.Text + "\\" + path;
                }
            }
            return path;
        }

        private Node FindPath(params string[] parts)
        {
            // Walks one child level per part from the first root and returns null at the first
            // missing part. With no parts it returns the root.
            Node node = (tc_Tree.Nodes.Count > 0) ? tc_Tree.Nodes[0] : null;
            for (int i = 0; (i < parts.Length) && (node != null); i++)
            {
                node = FindChild(node, parts[i]);
            }
            return node;
        }

        private static Node FindChild(Node parent, string text)
        {
            foreach (Node node in parent.Nodes)
            {
                // Exact, case-sensitive match; the first child with the text wins.
                if (node.Text == text)
                {
                    return node;
                }
            }
            return null;
        }

        private static Node FindFile(Node parent, string text)
        {
            foreach (Node node in parent.Nodes)
            {
                // Checks each node before its children, so the first matching file in pre-order is
                // returned. Folders with the same text are searched but never returned.
                Node found = ((node.Text == text) && (node.Tag is CFile)) ? node : FindFile(node, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void AddSorted(NodeCollection nodes, Node newNode)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                // Inserts before the first node that sorts after it under the current culture's
                // comparison, so equal texts go after the existing ones.
                if (newNode.Text.CompareTo(nodes[i].Text) < 0)
                {
                    nodes.Insert(i, newNode);
                    return;
                }
            }
            nodes.Add(newNode);
        }

        private void SetImage(Node node, int image)
        {
            if (image < 0)
            {
                // A negative status uses image 4.
                image = 4;
            }
            // An index past the end of the list leaves the node's image unchanged.
            if ((m_StatusImages != null) && (image < m_StatusImages.Images.Count))
            {
                node.Image = m_StatusImages.Images[image];
                // The image's Tag holds its status index.
                node.Image.Tag = image;
            }
        }
    }
}
