using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using CheckState = Crownwood.DotNetMagic.Controls.CheckState;

namespace gTools
{
    /// <summary>
    /// A customized form used to export or import collected files, to
    /// and from other gTools copies.
    /// </summary>
    public class CImportExport : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private TreeControl tc_Tree;
        private TitleBar titleBar1;
        private ImageList StatusImages;
        private Button bt_Action;
        private Button bt_Cancel;
        private ListBox lb_ProcessedFiles;
        private ContextMenuStrip cm_NodeCorrection;
        private ToolStripMenuItem ts_BenameBrand;
        private ToolStripMenuItem ts_RenameCategory;
        private ToolStripMenuItem ts_RenameFile;
        private TitleBar titleBar2;
        private ToolStripMenuItem ts_RenameLanguageFile;

        private CConfigData ConfigData;
        private int Direction;
        private bool ChangingStatesEnable;

        private int FileCreated;
        private string ToFilename;
        private DisplayType _Type = DisplayType.None;
        private string Path = "";

        private List<string> Categories = new List<string>();
        private string FromFilename = "";

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="c">configuration data</param>
        /// <param name="t">Library display type</param>
        /// <param name="p">selection from tree</param>
        /// <param name="d">direction of action (0-export, 1-import)</param>
        public CImportExport(CConfigData c, DisplayType t, string p, int d)
        {
            // Init Path for use by Category checking
            Path = p;

            // Store away configuration set by user
            ConfigData = c;

            // Store gItem Display type to be show
            _Type = t;

            // Store direction of exchange
            Direction = d;

            // Build layyout
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form layout
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CImportExport));
            this.panel1 = new Panel();
            this.tc_Tree = new TreeControl();
            this.titleBar1 = new TitleBar();
            this.StatusImages = new ImageList(this.components);
            this.bt_Action = new Button();
            this.bt_Cancel = new Button();
            this.lb_ProcessedFiles = new ListBox();
            this.cm_NodeCorrection = new ContextMenuStrip(this.components);
            this.ts_BenameBrand = new ToolStripMenuItem();
            this.ts_RenameCategory = new ToolStripMenuItem();
            this.ts_RenameFile = new ToolStripMenuItem();
            this.ts_RenameLanguageFile = new ToolStripMenuItem();
            this.titleBar2 = new TitleBar();
            this.panel1.SuspendLayout();
            this.cm_NodeCorrection.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tc_Tree);
            this.panel1.Controls.Add(this.titleBar1);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(319, 523);
            this.panel1.TabIndex = 62;
            // 
            // tc_Tree
            // 
            this.tc_Tree.Dock = DockStyle.Fill;
            this.tc_Tree.FocusNode = null;
            this.tc_Tree.HotBackColor = Color.Empty;
            this.tc_Tree.HotForeColor = Color.Empty;
            this.tc_Tree.Location = new Point(0, 23);
            this.tc_Tree.Name = "tc_Tree";
            this.tc_Tree.SelectedNode = null;
            this.tc_Tree.SelectedNoFocusBackColor = SystemColors.Control;
            this.tc_Tree.SelectMode = SelectMode.Single;
            this.tc_Tree.Size = new Size(319, 500);
            this.tc_Tree.TabIndex = 59;
            this.tc_Tree.Text = "treeControl1";
            this.tc_Tree.MouseDown += new MouseEventHandler(this.tc_Tree_MouseDown);
            // 
            // titleBar1
            // 
            this.titleBar1.BackColor = Color.FromArgb(64, 64, 64);
            this.titleBar1.Dock = DockStyle.Top;
            this.titleBar1.Location = new Point(0, 0);
            this.titleBar1.MouseOverColor = Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new Size(319, 23);
            this.titleBar1.TabIndex = 60;
            this.titleBar1.Text = "Brands";
            this.titleBar1.TextAlignment = StringAlignment.Center;
            // 
            // StatusImages
            // 
            this.StatusImages.ImageStream = (ImageListStreamer)resources.GetObject("StatusImages.ImageStream");
            this.StatusImages.TransparentColor = Color.Transparent;
            this.StatusImages.Images.SetKeyName(0, "UpToDate.bmp");
            this.StatusImages.Images.SetKeyName(1, "Missing.bmp");
            this.StatusImages.Images.SetKeyName(2, "Dealer.bmp");
            this.StatusImages.Images.SetKeyName(3, "OutOfDate.bmp");
            this.StatusImages.Images.SetKeyName(4, "Unknown.bmp");
            this.StatusImages.Images.SetKeyName(5, "Dealer_Missing.bmp");
            this.StatusImages.Images.SetKeyName(6, "Dealer_OutOfDate.bmp");
            this.StatusImages.Images.SetKeyName(7, "Dealer_UpToDate.bmp");
            // 
            // bt_Action
            // 
            this.bt_Action.Location = new Point(534, 479);
            this.bt_Action.Name = "bt_Action";
            this.bt_Action.Size = new Size(132, 32);
            this.bt_Action.TabIndex = 63;
            this.bt_Action.Text = "Action";
            this.bt_Action.UseVisualStyleBackColor = true;
            this.bt_Action.Click += new EventHandler(this.bt_Action_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.Location = new Point(672, 479);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new Size(132, 32);
            this.bt_Cancel.TabIndex = 64;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new EventHandler(this.bt_Cancel_Click);
            // 
            // lb_ProcessedFiles
            // 
            this.lb_ProcessedFiles.FormattingEnabled = true;
            this.lb_ProcessedFiles.Location = new Point(345, 22);
            this.lb_ProcessedFiles.Name = "lb_ProcessedFiles";
            this.lb_ProcessedFiles.Size = new Size(570, 433);
            this.lb_ProcessedFiles.TabIndex = 65;
            this.lb_ProcessedFiles.Visible = false;
            // 
            // cm_NodeCorrection
            // 
            this.cm_NodeCorrection.Items.AddRange(new ToolStripItem[] {
                this.ts_BenameBrand,
                this.ts_RenameCategory,
                this.ts_RenameFile,
                this.ts_RenameLanguageFile});
            this.cm_NodeCorrection.Name = "cm_NodeCorrection";
            this.cm_NodeCorrection.Size = new Size(194, 92);
            // 
            // ts_BenameBrand
            // 
            this.ts_BenameBrand.Name = "ts_BenameBrand";
            this.ts_BenameBrand.Size = new Size(193, 22);
            this.ts_BenameBrand.Text = "Rename Brand";
            this.ts_BenameBrand.Click += new EventHandler(this.ts_BenameBrand_Click);
            // 
            // ts_RenameCategory
            // 
            this.ts_RenameCategory.Name = "ts_RenameCategory";
            this.ts_RenameCategory.Size = new Size(193, 22);
            this.ts_RenameCategory.Text = "Rename Category";
            this.ts_RenameCategory.Click += new EventHandler(this.ts_RenameCategory_Click);
            // 
            // ts_RenameFile
            // 
            this.ts_RenameFile.Name = "ts_RenameFile";
            this.ts_RenameFile.Size = new Size(193, 22);
            this.ts_RenameFile.Text = "Rename File";
            this.ts_RenameFile.Click += new EventHandler(this.ts_RenameFile_Click);
            // 
            // ts_RenameLanguageFile
            // 
            this.ts_RenameLanguageFile.Name = "ts_RenameLanguageFile";
            this.ts_RenameLanguageFile.Size = new Size(193, 22);
            this.ts_RenameLanguageFile.Text = "Rename Language File";
            this.ts_RenameLanguageFile.Click += new EventHandler(this.ts_RenameLanguageFile_Click);
            // 
            // titleBar2
            // 
            this.titleBar2.BackColor = Color.FromArgb(64, 64, 64);
            this.titleBar2.Location = new Point(345, 0);
            this.titleBar2.MouseOverColor = Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new Size(570, 23);
            this.titleBar2.TabIndex = 67;
            this.titleBar2.Text = "Files Processed";
            this.titleBar2.TextAlignment = StringAlignment.Center;
            this.titleBar2.Visible = false;
            // 
            // CImportExport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(200, 199, 198);
            this.ClientSize = new Size(927, 523);
            this.Controls.Add(this.titleBar2);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.lb_ProcessedFiles);
            this.Controls.Add(this.bt_Action);
            this.Controls.Add(this.panel1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "CImportExport";
            this.Opacity = 0.5;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import/Export";
            this.Load += new EventHandler(this.CImportExport_Load);
            this.panel1.ResumeLayout(false);
            this.cm_NodeCorrection.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        //******************************************************************
        // Boilerplate control technology(^_~)
        //******************************************************************
        #region Cancel_Bottom
        /// <summary>
        /// cancel exchange
        /// </summary>
        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            // Set return flag to cancel
            DialogResult = DialogResult.Cancel;
        }
        #endregion Cancel_Bottom

        //******************************************************************
        // Setup display dependingon export ot import
        //******************************************************************
        #region CImportExport_Load
        /// <summary>
        /// Set up for exchange
        /// </summary>
        private void CImportExport_Load(object sender, EventArgs e)
        {
            // Check direction of exchange
            if (Direction == 0)
            {
                // export
                Setup_Export();
                // Any Direction other than 0 or 1 falls through to the Cancel below.
                return;
            }
            else if (Direction == 1)
            {
                // import
                Setup_Import();
                return;
            }

            // Set return flag to cancel
            DialogResult = DialogResult.Cancel;
        }
        #endregion CImportExport_Load
        #region Setup_Import

        //******************************************************************
        // Setup incoming data based on dir list from incoming
        // zip file
        //******************************************************************

        /// <summary>
        /// Imports files from the gTools folder
        /// </summary>
        private void Setup_Import()
        {
            // Get filename from Incoming folder
            CHIR_ImportFileLocation j = new CHIR_ImportFileLocation(ConfigData, _Type);
            if (j.ShowDialog() == DialogResult.OK)
            {
                FromFilename = j.Filename;
                // Setup_Import_Single returns true when the chosen file was handled, or turned
                // down, as a single IR, Serial or language file. Only false continues with the zip
                // handling below.
                if (Setup_Import_Single(j.TpyeString) == false)
                {
                    // Load categories to check on validity
                    LoadCategories();

                    // Default form to selceting file
                    this.Opacity = 1.0;
                    bt_Action.Text = "Import";

                    string folder = null;

                    // Switch based on type
                    switch (_Type)
                    {
                        case DisplayType.IR:
                            // Set up IR Import
                            SetupIR_Import();
                            folder = "IRLibrary";
                            break;

                        case DisplayType.Serial:
                            // Set up Serail Import
                            SetupSerial_Import();
                            folder = "SerialLibrary";
                            break;

                        case DisplayType.Language:
                            // Set up Language Inport
                            SetupLanguage_Import();
                            folder = "Language_Library";
                            break;

                        case DisplayType.MySystemOverview:
                            // Set up MySystems Overview Import
                            SetupLanguage_Import();
                            folder = "MySystems";
                            break;

                        default:

                            // Set return flag to cancel
                            DialogResult = DialogResult.Cancel;
                            return;
                    }
                    // Clear work folder
                    ConfigData.ClearTempTransferFolder(ConfigData.LocalTempTransferFolder);

                    // Clear current tree
                    tc_Tree.Nodes.Clear();

                    // The guard is off while the tree is built, because AddNodes sets CheckState
                    // on each new node after attaching the handler. Otherwise each assignment
                    // would cascade through the partly built tree.
                    ChangingStatesEnable = false;

                    // Expand Files to local temp space
                    CZipUtil.UnZipFiles(FromFilename, ConfigData.LocalTempTransferFolder, "", false);

                    // Get folder
                    string location = ConfigData.LocalTempTransferFolder + folder;
                    // The zip must unpack into a top folder named after the library type, the same
                    // text the export root node carries. A zip made for another type fails here,
                    // and the tree stays empty.
                    if (Directory.Exists(location) == false)
                    {
                        MessageBox.Show("folder structure error", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Setup Root Node
                    Node baseNode = new Node(folder);
                    // The root text is the folder name, so each file's FullPath starts with it and
                    // maps straight onto the path below LocalRootFolder.
                    baseNode.CheckStates = NodeCheckStates.TwoStateCheck;
                    baseNode.CheckStateChanged += CheckStateChanged;
                    tc_Tree.Nodes.Add(baseNode);

                    // Populate from folder structure, then flag bad categories and existing files
                    AddNodes(baseNode, location, 0);
                    CheckNodes();

                    // Expand Tree
                    baseNode.Expand();

                    ChangingStatesEnable = true;
                }
            }
            else
            {
                // Set return flag to cancel
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Populate node with sub folders
        /// </summary>
        /// <param name="baseNode">Starting node to build</param>
        /// <param name="baseFolder">Folder to build from</param>
        /// <param name="level">Depth of the folder</param>
        private void AddNodes(Node baseNode, string baseFolder, int level)
        {
            // MySystems zips hold their files directly under the MySystems folder, with no brand
            // or category levels.
            if (_Type == DisplayType.MySystemOverview)
            {
                AddFiles(baseNode, baseFolder);
                return;
            }
            // Get sub folders
            string[] dirs = Directory.GetDirectories(baseFolder);
            foreach (string dir in dirs)
            {
                // The search starts one character before the end, so a trailing backslash is not
                // taken as the separator. Adding 1 skips the separator itself, and a name with no
                // backslash gives -1 + 1 = 0, which is the whole string. For example,
                // "...\IRLibrary\Sony" yields "Sony". Mono joins the found names with '/', so
                // either separator counts.
                int last = dir.LastIndexOfAny(new char[] { '\\', '/' }, dir.Length - 2) + 1;
                string name = dir.Substring(last);
                Node newNode = new Node(name);
                newNode.CheckStates = NodeCheckStates.TwoStateCheck;
                newNode.CheckStateChanged += CheckStateChanged;
                newNode.CheckState = CheckState.Checked;
                baseNode.Nodes.Add(newNode);
                // Language zips have a single folder level, and each folder holds the language
                // files directly.
                if (_Type == DisplayType.Language)
                {
                    AddFiles(newNode, dir);
                }
                else
                {
                    // Level 0 folders are brands and level 1 folders are categories, so IR and
                    // Serial trees are always root, brand, category, file. Inside a category only
                    // files are listed; subfolders there are not shown.
                    if (level < 1)
                    {
                        AddNodes(newNode, dir, level + 1);
                    }
                    else
                    {
                        AddFiles(newNode, dir);
                    }
                }
            }
        }
        /// <summary>
        /// Repopulate node with files
        /// </summary>
        /// <param name="baseNode">Starting node to build</param>
        /// <param name="baseFolder">Folder to build from</param>
        private void AddFiles(Node baseNode, string baseFolder)
        {
            // Get files
            string[] files = Directory.GetFiles(baseFolder);
            foreach (string file in files)
            {
                // This is the same name extraction as for folders. The node text is only the file
                // name, while the Tag keeps the full path of the unzipped file for the later copy.
                int last = file.LastIndexOfAny(new char[] { '\\', '/' }, file.Length - 2) + 1;
                string name = file.Substring(last);
                Node newNode = new Node(name);
                newNode.CheckStates = NodeCheckStates.TwoStateCheck;
                newNode.CheckStateChanged += CheckStateChanged;
                newNode.CheckState = CheckState.Checked;
                newNode.Tag = file;
                baseNode.Nodes.Add(newNode);
            }
        }
        /// <summary>
        /// Check all node for failed category names or filenames
        /// After checking nodes, reset all node checks
        /// </summary>
        private void CheckNodes()
        {
            // Reset all check marks
            UnCheckNodes(tc_Tree.Nodes[0]);

            // Language
            if (_Type == DisplayType.Language)
            {
                CheckNodesLanguage();
                return;
            }

            // Normal
            CheckNodesNormal();
        }

        /// <summary>
        /// Tree levels here are root, language folder, file. Language files are only tested for an
        /// existing target, not against categories.
        /// </summary>
        private void CheckNodesLanguage()
        {
            foreach (Node fileNode in tc_Tree.Nodes[0].Nodes)
            {
                foreach (Node langNode in fileNode.Nodes)
                {
                    // Does the file already exist locally
                    if (IsNewFile(langNode.FullPath))
                    {
                        // Set image for existing file
                        langNode.Image = StatusImages.Images[5];

                        // Set to red to flag
                        fileNode.ForeColor = Color.Red;
                        langNode.ForeColor = Color.Red;

                        // Show branches of tree
                        fileNode.Expand();
                        langNode.Expand();

                        // Uncheck all invalid entries
                        langNode.Checked = false;
                        langNode.Image.Tag = "fail";
                    }
                    else
                    {
                        // Set image for valid file
                        langNode.Image = StatusImages.Images[2];
                        langNode.Image.Tag = "ok";
                    }
                }
            }
        }

        /// <summary>
        /// Tree levels here are root, brand, category, file. A category must match a Categories.dat
        /// entry exactly, including case, because IsValidCategory compares with ==.
        /// </summary>
        private void CheckNodesNormal()
        {
            // Check user data agenst installedd data and categories.dat
            foreach (Node brandNode in tc_Tree.Nodes[0].Nodes)
            {
                foreach (Node catNode in brandNode.Nodes)
                {
                    // Does the category name match one in categories.dat
                    if (IsValidCategory(catNode.Text) == false)
                    {
                        // Set image for invalid category name
                        catNode.Image = StatusImages.Images[1];

                        // Set brand to red to flag
                        catNode.ForeColor = Color.Red;
                        brandNode.ForeColor = Color.Red;

                        // Show branches of tree
                        brandNode.Expand();

                        // Uncheck all invalid entries
                        catNode.Checked = false;
                    }

                    foreach (Node fileNode in catNode.Nodes)
                    {
                        // Does the file already exist locally
                        if (IsNewFile(fileNode.FullPath))
                        {
                            // Set image for existing file
                            fileNode.Image = StatusImages.Images[5];

                            // Set brand to red to flag
                            brandNode.ForeColor = Color.Red;
                            catNode.ForeColor = Color.Red;
                            fileNode.ForeColor = Color.Red;

                            // Show branches of tree
                            brandNode.Expand();
                            catNode.Expand();
                            fileNode.Expand();

                            // Uncheck all invalid entries
                            fileNode.Checked = false;
                            fileNode.Image.Tag = "fail";
                        }
                        else
                        {
                            // Set image for valid file
                            fileNode.Image = StatusImages.Images[2];
                            fileNode.Image.Tag = "ok";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unchecks all nodes to out of the box state
        /// </summary>
        /// <param name="basenNode">top node for all checking</param>
        private void UnCheckNodes(Node basenNode)
        {
            // Set items
            basenNode.ForeColor = Color.Black;
            basenNode.Image = null;
            // Every node is rechecked and its colour and image cleared, so CheckNodes starts from
            // a clean state. The checks that follow uncheck only the entries that fail.
            basenNode.Checked = true;

            // child nodes
            foreach (Node subNode in basenNode.Nodes)
            {
                UnCheckNodes(subNode);
            }
        }
        /// <summary>
        /// Checks to see if name is a vaild category based on categories.dat
        /// </summary>
        /// <param name="name">name to be checked</param>
        /// <returns>true=valid, false=name invalid</returns>
        private bool IsValidCategory(string name)
        {
            // Search categories list
            foreach (string c in Categories)
            {
                // Look for match
                if (name == c)
                {
                    // return good
                    return true;
                }
            }

            // return not found
            return false;
        }
        /// <summary>
        /// Returns true when the target already exists under LocalRootFolder, and callers treat
        /// true as a conflict. The path is the node FullPath, whose root text is the library folder
        /// name, so renaming a brand, category or file in the tree changes which file is tested.
        /// </summary>
        private bool IsNewFile(string path)
        {
            string fileName = ConfigData.LocalRootFolder + path;

            if (File.Exists(fileName))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Loads categories from Categories.dat
        /// </summary>
        private void LoadCategories()
        {
            // Clear old data
            Categories.Clear();

            // Open Categories.dat
            string fileName = ConfigData.LocalgToolsFolder + "Categories.dat";
            if (File.Exists(fileName))
            {
                Stream f = File.OpenRead(fileName);
                StreamReader sr = new StreamReader(f);

                while (sr.EndOfStream == false)
                {
                    // Get category
                    string b = sr.ReadLine().Trim();
                    // Lines are trimmed and kept only when longer than one character, so blank and
                    // single-character lines never become categories. Without Categories.dat the
                    // list stays empty and every category fails IsValidCategory.
                    if (b != null && b.Length > 1)
                    {
                        Categories.Add(b);
                    }
                }

                // Close open Categories
                sr.Close();
                f.Close();
            }
        }
        /// <summary>
        /// Sets up the form to exchange IR data
        /// </summary>
        private void SetupIR_Import()
        {
            titleBar1.Text = "IR Library (zipped user files)";
        }
        /// <summary>
        /// Sets up the form to exchange Serial data
        /// </summary>
        private void SetupSerial_Import()
        {
            titleBar1.Text = "Serial Library (zipped user files)";
        }
        /// <summary>
        /// Sets up the form to exchange Language data
        /// </summary>
        private void SetupLanguage_Import()
        {
            titleBar1.Text = "Language Library (zipped user files)";
        }

        //******************************************************************
        // Import a single (not zipped) file
        //******************************************************************

        /// <summary>
        /// Imports a single file; returns false when the file has to be
        /// processed as a zip file
        /// </summary>
        private bool Setup_Import_Single(string tpyeString)
        {
            // Setup comparer
            CultureInfo myCIintl = new CultureInfo("en-US");

            //----------------------------
            // Lanuage xml file
            //----------------------------
            if (_Type == DisplayType.Language)
            {
                // Process Language file
                string oFileName = FromFilename;
                // Keeps the text from the last separator on, separator included. For example,
                // "C:\In\de.xml" gives LocalLanguageFolder + "Data\de.xml"; a file chosen in
                // Mono's file dialog has only '/'.
                string nFileName = ConfigData.LocalLanguageFolder + "Data" + oFileName.Substring(oFileName.LastIndexOfAny(new char[] { '\\', '/' }));

                // Not an xml file: a zip file to process
                if (FromFilename.EndsWith(".XML", true, myCIintl) == false)
                {
                    return false;
                }

                // See if it is a language file
                if (ConfigData.LanguageLibrary.LanguageFile_Valid(oFileName) == false)
                {
                    // Not a file to process
                    DialogResult = DialogResult.OK;
                    return true;
                }

                // Add file
                ToFilename = nFileName;
                // LanguageFile_Exist returns false only when the target exists and the user
                // declines. It may replace ToFilename with a new name, which is read back below.
                if (LanguageFile_Exist(oFileName, nFileName) == false)
                {
                    // Not a file to process
                    DialogResult = DialogResult.OK;
                    return true;
                }

                // File name could be chaged by user
                nFileName = ToFilename;

                // Make sure folders exist
                ConfigData.MakeSureFoldersExist(nFileName);

                // Copy file
                File.Copy(oFileName, nFileName, true);

                // File processed
                DialogResult = DialogResult.OK;
                return true;
            }

            //----------------------------
            // IR file
            //----------------------------
            if (FromFilename.EndsWith(".EIR", true, myCIintl) ||
                FromFilename.EndsWith(".HIR", true, myCIintl) ||
                FromFilename.EndsWith(".IRF", true, myCIintl))
            {
                // load categories
                CHIR_NewFileName x = new CHIR_NewFileName(ConfigData, Path, tpyeString, _Type, false, true);

                // Get new file name
                if (x.ShowDialog() == DialogResult.OK)
                {
                    string oFileName = FromFilename;
                    string nFileName = x.Filename;

                    // Make sure category folder exists exist
                    ConfigData.MakeSureFoldersExist(nFileName);

                    // Process file(s)
                    CIRDevice i = new CIRDevice();

                    // Read file
                    i.Read(oFileName, true);

                    // Write file
                    i.Write(nFileName);
                }

                // Single file processed
                DialogResult = DialogResult.OK;
                return true;
            }

            //----------------------------
            // Serial file
            //----------------------------
            if (FromFilename.EndsWith(".HSR", true, myCIintl) ||
                FromFilename.EndsWith(".SC4_Ser", true, myCIintl)  )
            {
                // load categories
                CHIR_NewFileName x = new CHIR_NewFileName(ConfigData, Path, tpyeString, _Type, false, true);

                // Get new file name
                if (x.ShowDialog() == DialogResult.OK)
                {
                    string oFileName = FromFilename;
                    string nFileName = x.Filename;

                    // Make sure category folder exists exist
                    ConfigData.MakeSureFoldersExist(nFileName);

                    // Process file(s)
                    CSerialDevice i = new CSerialDevice();

                    // Check and read file
                    i.Read(oFileName, true);

                    // Write file
                    i.Write(nFileName);
                }

                // Single file processed
                DialogResult = DialogResult.OK;
                return true;
            }

            // Zip file to process: the dialog stays open for it
            return false;
        }
        #endregion Setup_Import

        #region Setup_Export

        //******************************************************************
        // Setup outgoing data from the local library
        //******************************************************************

        /// <summary>
        /// Sets up the form for export
        /// </summary>
        private void Setup_Export()
        {
            // Default form to selceting file
            this.Opacity = 1.0;
            bt_Action.Text = "Export";

            // Switch based on type
            switch (_Type)
            {
                case DisplayType.IR:
                    // Set up IR Export
                    SetupIR_Export();
                    break;

                case DisplayType.Serial:
                    // Set up Serial Export
                    SetupSerial_Export();
                    break;

                case DisplayType.Language:
                    // Set up Language Export
                    SetupLanguage_Export();
                    break;

                case DisplayType.MySystemOverview:
                    // Set up mySystem Overview Export
                    SetupMySystems_Export();
                    break;

                default:

                    // Set return flag to cancel
                    DialogResult = DialogResult.Cancel;
                    return;
            }

            // The guard stays off while nodes are cleaned up and handlers attached, so that
            // changes made here do not cascade.
            ChangingStatesEnable = false;

            // Clean Tree of deleted entries and requested freeform, 
            // and push check states down
            ConfigData.RemoveManagedNodes(tc_Tree.Nodes[0]);
            ConfigData.RemoveEmptyNodes(tc_Tree.Nodes[0]);

            // Set up to show the selections through checkboxes
            ShowCheckbox(tc_Tree.Nodes[0]);
            SetPath();

            ChangingStatesEnable = true;
        }

        /// <summary>
        /// Sets up the form to exchange IR data
        /// </summary>
        private void SetupIR_Export()
        {
            titleBar1.Text = "IR Library (user files)";
            ConfigData.IRLibrary.DisplayLibrary(tc_Tree, StatusImages, false, true, true);
            // The root text becomes the top folder of the zip, and Setup_Import looks for a folder
            // with exactly this name.
            tc_Tree.Nodes[0].Text = "IRLibrary";
        }
        /// <summary>
        /// Sets up the form to exchange Serial data
        /// </summary>
        private void SetupSerial_Export()
        {
            titleBar1.Text = "Serial Library (user files)";
            ConfigData.SerialLibrary.DisplayLibrary(tc_Tree, StatusImages, false, true, true);
            tc_Tree.Nodes[0].Text = "SerialLibrary";
        }
        /// <summary>
        /// Sets up the form to exchange Language data
        /// </summary>
        private void SetupLanguage_Export()
        {
            titleBar1.Text = "Lanuage Library (user files)";
            ConfigData.LanguageLibrary.DisplayLibrary(tc_Tree, StatusImages, false, true, true);
            tc_Tree.Nodes[0].Text = "Language_Library";
        }
        /// <summary>
        /// Sets up the form to exchange My Systems data
        /// </summary>
        private void SetupMySystems_Export()
        {
            titleBar1.Text = "My Systems Library (user files)";
            tc_Tree.Nodes.Clear();

            // Setup comparer
            CultureInfo myCIintl = new CultureInfo("en-US");

            // Get folder location
            string folder = ConfigData.LocalgToolsFolder + "MySystems\\";

            // Create Node
            string[] filelist = Directory.GetFiles(folder);
            Node baseNode = new Node("MySystems Library");
            tc_Tree.Nodes.Add(baseNode);

            CUserSystem us;
            Node n;
            // enumerate for each file
            foreach (string p in filelist)
            {
                // test for extentions
                if (p.EndsWith("_MS.XML", true, myCIintl) == true)
                {
                    // is true, add to tree
                    us = new CUserSystem(p);
                    // Files that fail to load are left out of the tree.
                    if (us.Load() == true)
                    {
                        n = new Node(us.User);
                        n.CheckStates = NodeCheckStates.TwoStateCheck;
                        n.Checked = true;
                        // The Tag keeps the full file path. GetSelectedFilesnames exports
                        // MySystems entries by this path, not by the node text, which is the user
                        // taken from the file.
                        n.Tag = p;
                        baseNode.Nodes.Add(n);
                    }
                }
            }
        }

        /// <summary>
        /// Set checkbox based on type
        /// </summary>
        /// <param name="parentNode">current node we are working on</param>
        private void ShowCheckbox(Node parentNode)
        {
            // Set item
            parentNode.CheckStates = NodeCheckStates.TwoStateCheck;
            // Handlers are attached here to nodes built by DisplayLibrary and
            // SetupMySystems_Export, which are created without one.
            parentNode.CheckStateChanged += CheckStateChanged;

            // Look for sub nodes
            foreach (Node subNode in parentNode.Nodes)
            {
                // Set up node
                ShowCheckbox(subNode);
            }
        }
        /// <summary>
        /// Set the path
        /// </summary>
        private void SetPath()
        {
            // Sets the path the user is currently editing
            tc_Tree.Nodes[0].Select();
            // The root is selected and checked first. Each step below searches the children of the
            // current SelectedNode, so a match must move the selection one level down before the
            // next step runs.
            tc_Tree.Nodes[0].Checked = true;

            // Make sure path exist
            if (Path != null)
            {
                // See if its three parts

                string[] items = Path.Split('\\');

                // Step brands
                if (items.Length > 1)
                {
                    // items[0] is the library root, and items[1], items[2] and items[3] are brand,
                    // category and file.
                    foreach (Node n1 in tc_Tree.SelectedNode.Nodes)
                    {
                        if (n1.Text == items[1])
                        {
                            // Mark as level in path
                            n1.Select();
                            n1.Checked = true;
                        }
                    }
                }

                // Step categories
                if (items.Length > 2)
                {
                    foreach (Node n2 in tc_Tree.SelectedNode.Nodes)
                    {
                        if (n2.Text == items[2])
                        {
                            // Mark as level in path
                            n2.Select();
                            n2.Checked = true;
                        }
                    }
                }

                // Step files
                if (items.Length > 3)
                {
                    foreach (Node n3 in tc_Tree.SelectedNode.Nodes)
                    {
                        if (n3.Text == items[3])
                        {
                            // Mark as level in path
                            n3.Select();
                            n3.Checked = true;
                        }
                    }
                }
            }
        }

        #endregion Setup_Export
        #region Action_Button

        //******************************************************************
        // Main Action button
        //******************************************************************

        /// <summary>
        /// User has clicked action button
        /// </summary>
        private void bt_Action_Click(object sender, EventArgs e)
        {
            // Test for exit
            if ((bt_Action.Tag != null) && ((string)bt_Action.Tag == "exit"))
            {
                // Set return flag to ok
                DialogResult = DialogResult.OK;
                // After SetupForExit the button reads "Done" and carries the "exit" tag. The
                // second click therefore closes the dialog with OK instead of running the transfer
                // again.
                return;
            }

            // Test for action direction
            if (Direction == 0)
            {
                // Export
                ExportFiles();
            }

            // Test for action direction
            if (Direction == 1)
            {
                // Import
                ImportFiles();
            }
        }

        #region Export_Files

        //******************************************************************
        // Export Files
        //******************************************************************

        /// <summary>
        /// Copies the selected files to the temp folder and zips them
        /// </summary>
        private void ExportFiles()
        {
            // Empty the temp data directory
            ConfigData.ClearTempTransferFolder(ConfigData.LocalTempTransferFolder);

            // Get all files under the starting node
            List<string> fileNames = new List<string>();

            // Get checked path
            GetSelectedFilesnames(tc_Tree.Nodes[0], fileNames);

            // Setup display list
            lb_ProcessedFiles.Items.Clear();

            // Process files
            foreach (string path in fileNames)
            {
                // Write path processed
                lb_ProcessedFiles.Items.Add(path);

                // Copy files
                ExportFiles_Copy(path);
            }

            // Set up command lind
            string fromFolder = ConfigData.LocalTempTransferFolder;

            // Check to see tempt folder exists
            if (Directory.Exists(fromFolder))
            {
                string ext = "";
                // Each library type gets its own transfer extension, used both as the default
                // extension and as the only save filter.
                switch (_Type)
                {
                    case DisplayType.IR:
                        ext = "zip_IR";
                        break;

                    case DisplayType.Serial:
                        ext = "zip_Serial";
                        break;

                    case DisplayType.Language:
                        ext = "zip_Language";
                        break;

                    case DisplayType.MySystemOverview:
                        ext = "zip_System";
                        break;
                }

                //----------------------------
                // Open save file
                //----------------------------
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.InitialDirectory = ConfigData.LocalDataTransferFolder;
                saveFileDialog1.DefaultExt = ext;
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.Filter = "Transfer Files (*." + ext + ")|*." + ext;

                // Test for user canceling
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Zip the folder
                    CZipUtil.ZipFiles(fromFolder, saveFileDialog1.FileName, "");
                }
            }

            // disable rest of form and change to exit
            SetupForExit();
        }
        /// <summary>
        /// Copy selected files to temp folder for transfer to desired location
        /// </summary>
        /// <param name="path"></param>
        private void ExportFiles_Copy(string path)
        {
            // Get folders from the path
            string[] parts = path.Split('\\');

            // Calculate new file name to avoid conflict where files have the same name
            string folderName;

            // IR will have an extra folder to remove
            if (_Type == DisplayType.MySystemOverview)
            {
                // MySystems paths come from the node Tag, which is a full file path, so only the
                // file name is kept. Every file lands in one MySystems folder, the name
                // Setup_Import expects for this type.
                folderName = ConfigData.LocalTempTransferFolder + "\\MySystems\\";
            }
            else if (_Type == DisplayType.Language)
            {
                // Language tree paths are root\language folder\file, which gives a two-level
                // folder in the transfer area.
                folderName = ConfigData.LocalTempTransferFolder + parts[parts.Length - 3] + "\\" +
                                parts[parts.Length - 2] + "\\";
            }
            else
            {
                // IR and Serial tree paths are root\brand\category\file, and the last four parts
                // rebuild that layout in the transfer folder. For example,
                // "IRLibrary\Sony\TV\Remote.HIR" goes to "IRLibrary\Sony\TV\". The root text
                // becomes the top folder of the zip, and Setup_Import looks for that folder.
                folderName = ConfigData.LocalTempTransferFolder + parts[parts.Length - 4] + "\\" +
                                parts[parts.Length - 3] + "\\" + parts[parts.Length - 2] + "\\";
            }

            // Make sure we can put file in temp folder
            Directory.CreateDirectory(folderName);

            // Build temp new file name
            string nFileName = folderName + parts[parts.Length - 1];

            // Formulate original file name
            string oFileName = "";
            // There is no default case, so an unlisted type would leave oFileName empty.
            // Setup_Export cancels such types before this point.
            switch (_Type)
            {
                case DisplayType.IR:
                    // The source path drops the tree root and is rebuilt under the local IR folder
                    // from brand, category and file.
                    oFileName = ConfigData.LocalIRFolder + parts[parts.Length - 3] + "\\" +
                                    parts[parts.Length - 2] + "\\" + parts[parts.Length - 1];

                    break;

                case DisplayType.Serial:
                    oFileName = ConfigData.LocalSerialFolder + parts[parts.Length - 3] + "\\" +
                                    parts[parts.Length - 2] + "\\" + parts[parts.Length - 1];

                    break;

                case DisplayType.Language:
                    // The source path drops the tree root and is rebuilt from the language folder
                    // and file name.
                    oFileName = ConfigData.LocalLanguageFolder + parts[parts.Length - 2] + "\\" +
                                    parts[parts.Length - 1];
                    break;

                case DisplayType.MySystemOverview:
                    // For MySystems, parts[Length - 2] is the folder that holds the file, taken
                    // from the full path stored in the Tag.
                    oFileName = ConfigData.LocalgToolsFolder + parts[parts.Length - 2] + "\\" + parts[parts.Length - 1];
                    break;

            }

            // Copy file
            File.Copy(oFileName, nFileName, true);
        }
        /// <summary>
        /// get to checked paths
        /// </summary>
        /// <param name="parentNode">node to check</param>
        /// <param name="filenames">list od fleenames to transfer</param>
        private void GetSelectedFilesnames(Node parentNode, List<string> filenames)
        {
            // if we have a file list and are check, grab it
            if (parentNode.Checked == true && parentNode.Tag != null)
            {
                // MySystems nodes carry the full file path in their Tag. Other types collect the
                // tree FullPath, which ExportFiles_Copy splits back into its parts. Only checked
                // nodes with a Tag are taken, and recursion continues under unchecked nodes, so
                // checked children are still found.
                if (_Type == DisplayType.MySystemOverview)
                {
                    // We will use the file tag for the "system"
                    filenames.Add((string)parentNode.Tag);
                }
                else
                {
                    // Use the node for the "system" - faster, no save of paths, but retrieved when needed
                    filenames.Add(parentNode.FullPath);
                }
            }

            // Process subnode
            foreach (Node subNode in parentNode.Nodes)
            {
                GetSelectedFilesnames(subNode, filenames);
            }
        }

        #endregion Export_Files
        #region CheckStateChanged

        //******************************************************************
        // Check state changes
        //******************************************************************

        /// <summary>
        /// Handles node selecions
        /// </summary>
        private void CheckStateChanged(object sender, EventArgs e)
        {
            // Test for recursion
            if (ChangingStatesEnable == false)
            {
                return;
            }
            // Setting Checked on other nodes below raises this handler again. Clearing the flag
            // first makes those nested calls return at once, so only the node the user changed
            // drives the cascade.
            ChangingStatesEnable = false;

            // Handle node checkbox selection
            Node modifiedNode = (Node)sender;
            switch (modifiedNode.CheckState)
            {
                case CheckState.Checked:

                    // Check all child nodes
                    CheckStateChanged_Down(modifiedNode, true);

                    break;

                case CheckState.Unchecked:

                    // Uncheck all child nodes
                    CheckStateChanged_Down(modifiedNode, false);

                    break;

                // A mixed state is never kept. It is turned into unchecked, together with all
                // children.
                case CheckState.Mixed:

                    // set default to be unselected
                    modifiedNode.CheckState = CheckState.Unchecked;

                    // Uncheck all child nodes
                    CheckStateChanged_Down(modifiedNode, false);
                    break;
            }

            // Check all paren nodes up to topmost
            if (modifiedNode.Checked == true)
            {
                // Checking a node also checks every ancestor, so a checked file always has a
                // checked category, which ImportFilesNormal requires. Unchecking a node never
                // changes its ancestors.
                for (Node n = modifiedNode.Parent; n != null; n = n.Parent)
                {
                    n.Checked = true;
                }
            }

            ChangingStatesEnable = true;
        }

        /// <summary>
        /// Set all node checks to match parent node after user inputs
        /// </summary>
        /// <param name="newNode">node user has checked</param>
        /// <param name="state">new state to assign to child nodes</param>
        private void CheckStateChanged_Down(Node newNode, bool state)
        {
            foreach (Node subNode in newNode.Nodes)
            {
                subNode.Checked = state;
                CheckStateChanged_Down(subNode, state);
            }
        }

        #endregion CheckStateChanged
        #region Rename_BCCBrand

        //******************************************************************
        // Rename of brand
        //******************************************************************

        /// <summary>
        /// Right mouse button to change displayed text to show corrections
        /// </summary>
        private void tc_Tree_MouseDown(object sender, MouseEventArgs e)
        {
            // see if we have a state to show
            bool showBox = false;

            // Need a node to operate on
            if (tc_Tree.SelectedNode != null &&tc_Tree.SelectedNode.Parent != null)
            {
                // need right button as current input state
                if (e.Button == MouseButtons.Right)
                {
                    if (_Type == DisplayType.Language)
                    {
                        // A language rename is offered only for nodes directly under a node named
                        // "Data".
                        if (tc_Tree.SelectedNode.Parent != null && tc_Tree.SelectedNode.Parent.Text == "Data")
                        {
                            ts_RenameLanguageFile.Visible = true;
                            ts_BenameBrand.Visible = false;
                            ts_RenameCategory.Visible = false;
                            ts_RenameFile.Visible = false;

                            // can rename
                            showBox = true;
                        }
                    }
                    else
                    {
                        // show edit options

                        // See if we are on the root
                        if (tc_Tree.SelectedNode.Parent.Parent == null)
                        {
                            // A node whose parent is the root is a brand. Each further Parent step
                            // moves one level down, to category and then file, matching the root,
                            // brand, category, file layout. The root itself is excluded by the
                            // outer Parent test.
                            ts_RenameLanguageFile.Visible = false;
                            ts_BenameBrand.Visible = true;
                            ts_RenameFile.Visible = false;
                            ts_RenameCategory.Visible = false;

                            // can rename
                            showBox = true;
                        }
                        else
                        {
                            // See if we are on the root
                            if (tc_Tree.SelectedNode.Parent.Parent.Parent == null)
                            {
                                ts_RenameLanguageFile.Visible = false;
                                ts_BenameBrand.Visible = false;
                                ts_RenameCategory.Visible = true;
                                ts_RenameFile.Visible = false;

                                // can rename
                                showBox = true;
                            }
                            else
                            {
                                // See if we are on the root
                                if (tc_Tree.SelectedNode.Parent.Parent.Parent.Parent == null)
                                {
                                    ts_RenameLanguageFile.Visible = false;
                                    ts_BenameBrand.Visible = false;
                                    ts_RenameCategory.Visible = false;
                                    ts_RenameFile.Visible = true;

                                    // can rename
                                    showBox = true;
                                }
                            }
                        }
                    }

                    // See if we have enabled anything
                    if (showBox == true)
                    {
                        // Show editor 
                        cm_NodeCorrection.Show(this, new Point(e.X, e.Y));
                    }
                }
            }
        }
        /// <summary>
        /// Rename of brand
        /// </summary>
        private void ts_BenameBrand_Click(object sender, EventArgs e)
        {
            // See if we need file renamed
            CHIR_RenameFilename x = new CHIR_RenameFilename(ConfigData,
                                                tc_Tree.SelectedNode.Text,
                                                DisplayType.Brands);
            // CheckNodes re-runs every check, so renaming one node refreshes the flags across the
            // whole tree.
            if (x.ShowDialog() == DialogResult.OK)
            {
                // Update new name and check errors
                tc_Tree.SelectedNode.Text = x.Filename;

                // Chack all nodes for brands and category validity
                CheckNodes();
            }
        }
        #endregion Rename_BCCBrand
        #region Rename_Category

        //******************************************************************
        // Rename of category
        //****************************************************************** 

        /// <summary>
        /// Rename of category
        /// </summary>
        private void ts_RenameCategory_Click(object sender, EventArgs e)
        {
            // See if we need file renamed
            CHIR_RenameFilename x = new CHIR_RenameFilename(ConfigData,
                                                tc_Tree.SelectedNode.Text,
                                                DisplayType.Categories);
            if (x.ShowDialog() == DialogResult.OK)
            {
                tc_Tree.SelectedNode.Text = x.Filename;
                // Chack all nodes for brands and category validity
                CheckNodes();
            }
        }
        #endregion Rename_Category
        #region Rename_Files

        //******************************************************************
        // Rename of file
        //******************************************************************

        /// <summary>
        /// Rename of file
        /// </summary>
        private void ts_RenameFile_Click(object sender, EventArgs e)
        {
            CHIR_NewFileName x = new CHIR_NewFileName(ConfigData, 
                                                        tc_Tree.SelectedNode.FullPath, 
                                                        tc_Tree.SelectedNode.Text, 
                                                        _Type, false, false);
            // The node takes Filename2 from the dialog, and CheckNodes then re-tests the new
            // FullPath.
            if (x.ShowDialog() == DialogResult.OK)
            {
                // Change alias name if new file name changed
                tc_Tree.SelectedNode.Text = x.Filename2;

                // Chack all nodes for brands and category validity
                CheckNodes();
            }
        }
        #endregion Rename_Files
        #region Rename_Language

        //******************************************************************
        // Rename of file
        //******************************************************************

        /// <summary>
        /// Rename of Language file
        /// </summary>
        private void ts_RenameLanguageFile_Click(object sender, EventArgs e)
        {
            CHIR_RenameFilename x = new CHIR_RenameFilename(ConfigData,
                                                tc_Tree.SelectedNode.FullPath,
                                                _Type);
            if (x.ShowDialog() == DialogResult.OK)
            {
                // Check for wrong format:
                string filename = x.Filename;
                CultureInfo myCIintl = new CultureInfo("en-US");
                if (filename.EndsWith(".XML", true, myCIintl) == false)
                {
                    // ".XML" is appended when the name lacks it in any case, so "de" becomes
                    // "de.XML" while "de.xml" stays as typed.
                    filename += ".XML";
                }

                // Set new name
                tc_Tree.SelectedNode.Text = filename;

                // Chack all nodes for brands and category validity
                CheckNodes();
            }
        }

        #endregion Rename_Language
        #region Import_Files

        //******************************************************************
        // Import Files
        //******************************************************************
        private void ImportFiles()
        {
            // Adjust for type
            if (_Type == DisplayType.MySystemOverview)
            {
                ImportFilesMySystem();
                return;
            }
            // Languages
            if (_Type == DisplayType.Language)
            {
                ImportFilesLanguage();
                return;
            }

            // Proccess files create from backup
            ImportFilesNormal();
        }
        /// <summary>
        /// Import My Systems files
        /// </summary>
        private void ImportFilesMySystem()
        {
            // FileCreated counts only the files written during this import.
            FileCreated = 0;
            lb_ProcessedFiles.Items.Clear();

            // process shelf nodes
            foreach (Node n0 in tc_Tree.Nodes[0].Nodes)
            {
                // see if we import
                if (n0.Checked == true)
                {
                    // The Tag holds the unzipped file path set in AddFiles.
                    string oFileName = (string)n0.Tag;
                    // MySystems files go to LocalRootFolder + "gTools\" + tree path, and the root
                    // node text "MySystems" supplies the folder name.
                    string nFileName = ConfigData.LocalRootFolder + "gTools\\" + n0.FullPath;

                    // Add to list
                    lb_ProcessedFiles.Items.Add("<-(zipped)- " + oFileName);
                    lb_ProcessedFiles.Items.Add(" -(added)-> " + nFileName);
                    lb_ProcessedFiles.Items.Add("");

                    // Make sure folders exist
                    ConfigData.MakeSureFoldersExist(nFileName);

                    // Copy file
                    File.Copy(oFileName, nFileName, true);

                    // Count ones we created
                    FileCreated++;
                }
            }

            // Finished - config loader
            SetupForExit();
        }
        /// <summary>
        /// Import language files
        /// </summary>
        private void ImportFilesLanguage()
        {
            FileCreated = 0;
            lb_ProcessedFiles.Items.Clear();

            // Language order has categories first
            // process shelf nodes
            foreach (Node n0 in tc_Tree.Nodes[0].Nodes)
            {
                // Process remaining nodes based on checking from user
                foreach (Node n2 in n0.Nodes)
                {
                    // Import only validated nodes
                    if (((string)n2.Image.Tag == "ok") && (n2.Checked == true))
                    {
                        // The same rule applies as for IR and Serial: only "ok" and checked files
                        // get here, and the Tag holds the unzipped source path.
                        string oFileName = (string)n2.Tag;
                        string nFileName = ConfigData.LocalRootFolder +
                            n2.FullPath;

                        // Add to list
                        lb_ProcessedFiles.Items.Add("<-(zipped)- " + oFileName);
                        lb_ProcessedFiles.Items.Add(" -(added)-> " + nFileName);
                        lb_ProcessedFiles.Items.Add("");

                        // Make sure folders exist
                        ConfigData.MakeSureFoldersExist(nFileName);

                        // Copy file
                        File.Copy(oFileName, nFileName, true);

                        // Count ones we created
                        FileCreated++;
                    }
                }
            }

            // Finished - config loader
            SetupForExit();
        }
        /// <summary>
        /// Process unzipped zip file and imports only the files with valid category names
        /// </summary>
        private void ImportFilesNormal()
        {
            FileCreated = 0;
            lb_ProcessedFiles.Items.Clear();

            // Import files
            // Process remaining nodes based on checking from user
            foreach (Node n0 in tc_Tree.Nodes[0].Nodes)
            {
                // A category not found in Categories.dat is skipped whatever its check state. A
                // checked category is required before its files are looked at.
                foreach (Node n1 in n0.Nodes)
                {
                    // See if this a valid category
                    if (IsValidCategory(n1.Text) == true)
                    {
                        // See if we import category
                        if (n1.Checked == true)
                        {
                            // Setup comparer
                            CultureInfo myCIintl = new CultureInfo("en-US");

                            // Process remaining nodes based on checking from user
                            foreach (Node n2 in n1.Nodes)
                            {
                                // Import only validated nodes
                                if (((string)n2.Image.Tag == "ok") && (n2.Checked == true))
                                {
                                    string oFileName = (string)n2.Tag;
                                    // The target is LocalRootFolder plus the tree path, the same
                                    // composition IsNewFile tests, so a renamed node moves the
                                    // imported file. Only files whose image tag CheckNodes set to
                                    // "ok" and that are still checked reach this point. Files
                                    // flagged as already existing carry "fail".
                                    string nFileName = ConfigData.LocalRootFolder + n2.FullPath;

                                    // Add to list
                                    lb_ProcessedFiles.Items.Add("<-(zipped)- " + oFileName);
                                    lb_ProcessedFiles.Items.Add(" -(added)-> " + nFileName);
                                    lb_ProcessedFiles.Items.Add("");

                                    // Make sure folders exist
                                    ConfigData.MakeSureFoldersExist(nFileName);

                                    // Check for IRF file we will need to translate IRF -> HIR
                                    if (oFileName.EndsWith(".IRF", true, myCIintl))
                                    {
                                        // Process file(s)
                                        CIRDevice i = new CIRDevice();

                                        // Read file
                                        i.Read(oFileName, true);
                                        // The four-character ".IRF" extension is replaced with
                                        // ".HIR", so "TV.IRF" becomes "TV.HIR". The IRF file is
                                        // converted through CIRDevice rather than copied, so the
                                        // written name must carry the new extension.
                                        nFileName = nFileName.Substring(0, nFileName.Length - 4) + ".HIR";
                                        // Write file
                                        i.Write(nFileName);
                                    }
                                    else if (oFileName.EndsWith(".SC4_Ser", true, myCIintl))
                                    {
                                        // Process file(s)
                                        CSerialDevice i = new CSerialDevice();

                                        // Read file and check if not RS232
                                        i.Read(oFileName, true);
                                        // ".SC4_Ser" is eight characters long, so "Amp.SC4_Ser"
                                        // becomes "Amp.HSR". This relies on the EndsWith test
                                        // above having matched exactly that extension, in any
                                        // case.
                                        nFileName = nFileName.Substring(0, nFileName.Length - 8) + ".HSR";
                                        // Write file
                                        i.Write(nFileName);
                                    }
                                    else
                                    {
                                        // Copy normal file
                                        File.Copy(oFileName, nFileName, true);
                                    }

                                    // Count ones we created
                                    FileCreated++;
                                }
                            }
                        }
                    }
                }
            }

            // Finished - config loader
            SetupForExit();
        }
        /// <summary>
        /// Shows files created and starts to switch to exit state
        /// </summary>
        private void SetupForExit()
        {
            // Hide all main form items
            panel1.Visible = false;
            bt_Cancel.Visible = false;

            // Change to exit
            bt_Action.Text = "Done";
            // The tag switches bt_Action_Click to closing the dialog on the next click.
            bt_Action.Tag = "exit";

            // Center remaining items
            int c = this.Width / 2;
            // Items are centred on half the form width. With a width of 940, c is 470 and the
            // 570-pixel list starts at 470 - 285 = 185.
            lb_ProcessedFiles.Left = c - (lb_ProcessedFiles.Width / 2);
            bt_Action.Left = c - (bt_Action.Width / 2);
            titleBar2.Left = lb_ProcessedFiles.Left;

            // Show conformation box
            lb_ProcessedFiles.Visible = true;
            titleBar2.Visible = true;
        }
        #endregion Import_Files
        #region LanguageFile_Exist
        //******************************************************************
        // Check for an existing language file
        //******************************************************************
        private bool LanguageFile_Exist(string fromFilename, string toFilename)
        {
            // See on this file already exist
            if (File.Exists(toFilename) == true)
            {
                // The user is asked only when the target already exists. OK stores the chosen name
                // in ToFilename, and any other answer stops the copy.
                CFileAlreadyExist f = new CFileAlreadyExist(fromFilename, toFilename);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    ToFilename = f.Filename;
                }
                else
                {
                    // Not a file to process
                    return false;
                }
            }

            // Need to process file
            return true;
        }
        #endregion LanguageFile_Exist
        #endregion Action_Button

    }
}
