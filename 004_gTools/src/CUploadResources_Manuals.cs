/*
 * Builds a fixed-size Windows Forms dialog for maintaining a manual library and posting new manual
 * files to it. Every handler reads the shared ConfigData given to the constructor. Load hides the
 * tab strip, so the startup index alone decides which of the four pages is shown. On the New
 * Manual page, choosing a company fills the category tree, and choosing a category fills the
 * product tree. Get Manual fills the file fields, and Post runs an upload dialog and then an FTP
 * transfer before reloading the library.
 */
namespace gTools
{
    using Crownwood.DotNetMagic.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
    using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

    public class CUploadResources_Manuals : Form
    {
        /// <summary>
        /// Shared with every child dialog and both embedded user controls; each handler
        /// dereferences it without a null check.
        /// </summary>
        private CConfigData ConfigData;
        private IContainer components;
        /// <summary>
        /// Applied in Load. Because the tabs are hidden, it fixes the visible page: 0 Maintenance,
        /// 1 New Manual, 2 Edit Manual, 3 Delete Manual, following the AddRange order.
        /// </summary>
        private int StartupIndex;
        private Panel panel3;
        private TreeControl tc_ProductTree;
        private ComboBox cb_Companies;
        private Label label1;
        private RichTextBox tb_Instructions;
        private Panel pl_Manual;
        private Label label13;
        private TextBox tb_Path;
        private Button bt_GetManual;
        private Label label12;
        private TextBox tb_Date;
        private Label label11;
        private Button bt_NewProduct;
        private TextBox tb_Version;
        private Button bt_EditCategory;
        private Label label10;
        private Label label3;
        private Label label2;
        private TextBox tb_Product;
        private TextBox tb_ProductCategory;
        private TextBox tb_Company;
        private ComboBox cb_DocCategory;
        /// <summary>
        /// Despite its prefix this is a read-only TextBox preset to "PDF", not a combo box.
        /// </summary>
        private TextBox cb_DocType;
        private Button bt_Add;
        private Label label4;
        private Label label5;
        private Label label6;
        private TextBox tb_FileName;
        private Label label7;
        private TextBox tb_DocName;
        private Label label8;
        private Label label15;
        private Label label14;
        private TreeControl tc_ProductCategories;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage4;
        private CUploadResources_Manuals_Delete cUploadResources_Manuals_Delete1;
        private Label label9;
        private Button button1;
        private Label label16;
        private Label label17;
        private TabPage tabPage3;
        private CUploadResources_Manuals_Edit uc_UploadResources_Manuals_Edit;

        /// <summary>
        /// The fields are set before InitializeComponent, but nothing reads them until the Load
        /// event.
        /// </summary>
        public CUploadResources_Manuals(CConfigData c, int i)
        {
            this.ConfigData = c;
            this.StartupIndex = i;
            this.InitializeComponent();
        }
        private void bt_Add_Click(object sender, EventArgs e)
        {
            // Nothing is posted if the library already holds this filename; the user only sees the
            // error box.
            if (!this.ConfigData.ManualLibrary.IsFilenameUsed(this.tb_FileName.Text))
            {
                CUploadManuals manuals = new CUploadManuals(this.ConfigData);
                manuals.Product = this.tb_Product.Text;
                // FileType takes the File Type combo's text, while DocType takes the read-only
                // DocType box.
                manuals.FileType = this.cb_DocCategory.Text;
                manuals.DocType = this.cb_DocType.Text;
                manuals.Filename = this.tb_FileName.Text;
                manuals.FileTitle = this.tb_DocName.Text;
                manuals.FileVersion = this.tb_Version.Text;
                manuals.FileDate = this.tb_Date.Text;
                manuals.FilePath = this.tb_Path.Text;
                // Cancelling the upload dialog returns before any transfer or reload happens.
                if (manuals.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The transfer uses the filename and path returned by the upload dialog rather
                // than the text boxes. A backslash is appended to the local folder, and the remote
                // folder is always "Catalog/".
                CFTP_Tansfer ctansfer = new CFTP_Tansfer();
                ctansfer.Filename = manuals.Filename;
                ctansfer.LocalPath = manuals.FilePath + @"\";
                ctansfer.RemotePath = "Catalog/";
                ctansfer.ShowDialog();
                // After the transfer dialog closes, the library is reloaded. LoadCompanies then
                // clears the product tree and reselects the first company.
                this.ConfigData.ManualLibrary.Load();
                this.LoadCompanies();
            }
            else
            {
                MessageBox.Show("filename already used. Please rename file", "Filename error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void bt_EditCategory_Click(object sender, EventArgs e)
        {
            CProduct_Category_Assignment category = new CProduct_Category_Assignment(this.ConfigData);
            category.ShowDialog();
        }

        private void bt_GetManual_Click(object sender, EventArgs e)
        {
            CUploadManuals_GetFile file = new CUploadManuals_GetFile();
            file.Filename = this.tb_FileName.Text;
            file.FileTitle = this.tb_DocName.Text;
            file.FileVersion = this.tb_Version.Text;
            file.FileDate = this.tb_Date.Text;
            file.FilePath = this.tb_Path.Text;
            // The text boxes change only when the dialog returns OK and its filename is unused;
            // otherwise they keep their earlier values.
            if (file.ShowDialog() == DialogResult.OK)
            {
                if (!this.ConfigData.ManualLibrary.IsFilenameUsed(file.Filename))
                {
                    this.tb_FileName.Text = file.Filename;
                    this.tb_DocName.Text = file.FileTitle;
                    this.tb_Version.Text = file.FileVersion;
                    this.tb_Date.Text = file.FileDate;
                    this.tb_Path.Text = file.FilePath;
                }
                else
                {
                    MessageBox.Show("filename already used. Please rename file", "Filename error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void bt_NewProduct_Click(object sender, EventArgs e)
        {
            CProduct_New new2 = new CProduct_New(this.ConfigData);
            new2.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the four tab pages with their contents and wires the handlers for the company
        /// combo, both trees, the buttons, the tab control and Load. The designer's SelectedIndex
        /// of 2 is later replaced in Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(CUploadResources_Manuals));
            this.panel3 = new Panel();
            this.label15 = new Label();
            this.label14 = new Label();
            this.tc_ProductCategories = new TreeControl();
            this.tc_ProductTree = new TreeControl();
            this.label8 = new Label();
            this.cb_Companies = new ComboBox();
            this.label1 = new Label();
            this.bt_NewProduct = new Button();
            this.bt_EditCategory = new Button();
            this.tb_Instructions = new RichTextBox();
            this.pl_Manual = new Panel();
            this.label17 = new Label();
            this.label13 = new Label();
            this.tb_Path = new TextBox();
            this.bt_GetManual = new Button();
            this.label12 = new Label();
            this.tb_Date = new TextBox();
            this.label11 = new Label();
            this.tb_Version = new TextBox();
            this.label10 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.tb_Product = new TextBox();
            this.tb_ProductCategory = new TextBox();
            this.tb_Company = new TextBox();
            this.cb_DocCategory = new ComboBox();
            this.cb_DocType = new TextBox();
            this.label9 = new Label();
            this.bt_Add = new Button();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.tb_FileName = new TextBox();
            this.label7 = new Label();
            this.tb_DocName = new TextBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.label16 = new Label();
            this.button1 = new Button();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.uc_UploadResources_Manuals_Edit = new CUploadResources_Manuals_Edit();
            this.tabPage4 = new TabPage();
            this.cUploadResources_Manuals_Delete1 = new CUploadResources_Manuals_Delete();
            this.panel3.SuspendLayout();
            this.pl_Manual.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            base.SuspendLayout();
            this.panel3.BackColor = Color.WhiteSmoke;
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.tc_ProductCategories);
            this.panel3.Controls.Add(this.tc_ProductTree);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.cb_Companies);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Location = new Point(4, 0x18);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(580, 0x27a);
            this.panel3.TabIndex = 0x13;
            this.label15.AutoSize = true;
            this.label15.ForeColor = Color.DarkRed;
            this.label15.Location = new Point(0x114, 0x3b);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0x31, 15);
            this.label15.TabIndex = 0x19;
            this.label15.Text = "Product";
            this.label14.AutoSize = true;
            this.label14.ForeColor = Color.DarkRed;
            this.label14.Location = new Point(11, 0x39);
            this.label14.Name = "label14";
            this.label14.Size = new Size(100, 15);
            this.label14.TabIndex = 0x18;
            this.label14.Text = "Product Category";
            this.tc_ProductCategories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.tc_ProductCategories.AutoEdit = false;
            this.tc_ProductCategories.FocusNode = null;
            this.tc_ProductCategories.HotBackColor = Color.Empty;
            this.tc_ProductCategories.HotForeColor = Color.Empty;
            this.tc_ProductCategories.Location = new Point(11, 0x4d);
            this.tc_ProductCategories.Name = "tc_ProductCategories";
            this.tc_ProductCategories.SelectedNode = null;
            this.tc_ProductCategories.SelectedNoFocusBackColor = SystemColors.Control;
            this.tc_ProductCategories.Size = new Size(0x106, 0x21d);
            this.tc_ProductCategories.TabIndex = 0x17;
            this.tc_ProductCategories.Text = "treeControl1";
            this.tc_ProductCategories.AfterSelect += new NodeEventHandler(this.tc_ProductCategories_AfterSelect);
            this.tc_ProductTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.tc_ProductTree.AutoEdit = false;
            this.tc_ProductTree.FocusNode = null;
            this.tc_ProductTree.HotBackColor = Color.Empty;
            this.tc_ProductTree.HotForeColor = Color.Empty;
            this.tc_ProductTree.Location = new Point(0x117, 0x4d);
            this.tc_ProductTree.Name = "tc_ProductTree";
            this.tc_ProductTree.SelectedNode = null;
            this.tc_ProductTree.SelectedNoFocusBackColor = SystemColors.Control;
            this.tc_ProductTree.Size = new Size(0x128, 0x21d);
            this.tc_ProductTree.TabIndex = 0x16;
            this.tc_ProductTree.Text = "treeControl1";
            this.tc_ProductTree.AfterSelect += new NodeEventHandler(this.tc_ProductTree_AfterSelect);
            this.label8.Anchor = AnchorStyles.Top;
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Tahoma", 16f, FontStyle.Bold, GraphicsUnit.World);
            this.label8.Location = new Point(0xe5, 5);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x79, 0x13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Tree Location";
            this.cb_Companies.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_Companies.FormattingEnabled = true;
            this.cb_Companies.Location = new Point(90, 0x21);
            this.cb_Companies.Name = "cb_Companies";
            this.cb_Companies.Size = new Size(0xf4, 0x17);
            this.cb_Companies.TabIndex = 0;
            this.cb_Companies.SelectedIndexChanged += new EventHandler(this.cb_Companies_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.DarkRed;
            this.label1.Location = new Point(11, 0x24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x3b, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "Company";
            this.bt_NewProduct.Location = new Point(0x3f, 0x70);
            this.bt_NewProduct.Name = "bt_NewProduct";
            this.bt_NewProduct.Size = new Size(0x119, 0x17);
            this.bt_NewProduct.TabIndex = 0x15;
            this.bt_NewProduct.Text = "Create New Products";
            this.bt_NewProduct.UseVisualStyleBackColor = true;
            this.bt_NewProduct.Click += new EventHandler(this.bt_NewProduct_Click);
            this.bt_EditCategory.Location = new Point(0x3f, 0x2f);
            this.bt_EditCategory.Name = "bt_EditCategory";
            this.bt_EditCategory.Size = new Size(0x119, 0x17);
            this.bt_EditCategory.TabIndex = 20;
            this.bt_EditCategory.Text = "Edit existing Product/Category";
            this.bt_EditCategory.UseVisualStyleBackColor = true;
            this.bt_EditCategory.Click += new EventHandler(this.bt_EditCategory_Click);
            this.tb_Instructions.Location = new Point(0x256, 0x1b);
            this.tb_Instructions.Name = "tb_Instructions";
            this.tb_Instructions.ReadOnly = true;
            this.tb_Instructions.Size = new Size(0x19c, 0xc9);
            this.tb_Instructions.TabIndex = 0x16;
            this.tb_Instructions.Text = "";
            this.pl_Manual.BackColor = Color.WhiteSmoke;
            this.pl_Manual.BorderStyle = BorderStyle.FixedSingle;
            this.pl_Manual.Controls.Add(this.label17);
            this.pl_Manual.Controls.Add(this.label13);
            this.pl_Manual.Controls.Add(this.tb_Path);
            this.pl_Manual.Controls.Add(this.bt_GetManual);
            this.pl_Manual.Controls.Add(this.label12);
            this.pl_Manual.Controls.Add(this.tb_Date);
            this.pl_Manual.Controls.Add(this.label11);
            this.pl_Manual.Controls.Add(this.tb_Version);
            this.pl_Manual.Controls.Add(this.label10);
            this.pl_Manual.Controls.Add(this.label3);
            this.pl_Manual.Controls.Add(this.label2);
            this.pl_Manual.Controls.Add(this.tb_Product);
            this.pl_Manual.Controls.Add(this.tb_ProductCategory);
            this.pl_Manual.Controls.Add(this.tb_Company);
            this.pl_Manual.Controls.Add(this.cb_DocCategory);
            this.pl_Manual.Controls.Add(this.cb_DocType);
            this.pl_Manual.Controls.Add(this.label9);
            this.pl_Manual.Controls.Add(this.bt_Add);
            this.pl_Manual.Controls.Add(this.label4);
            this.pl_Manual.Controls.Add(this.label5);
            this.pl_Manual.Controls.Add(this.label6);
            this.pl_Manual.Controls.Add(this.tb_FileName);
            this.pl_Manual.Controls.Add(this.label7);
            this.pl_Manual.Controls.Add(this.tb_DocName);
            this.pl_Manual.Location = new Point(0x256, 0xf2);
            this.pl_Manual.Name = "pl_Manual";
            this.pl_Manual.Size = new Size(0x19c, 0x1a0);
            this.pl_Manual.TabIndex = 0x15;
            this.label17.Anchor = AnchorStyles.Top;
            this.label17.AutoSize = true;
            this.label17.Font = new Font("Tahoma", 16f, FontStyle.Bold, GraphicsUnit.World);
            this.label17.Location = new Point(0x91, 8);
            this.label17.Name = "label17";
            this.label17.Size = new Size(0x79, 0x13);
            this.label17.TabIndex = 0x26;
            this.label17.Text = "Tree Location";
            this.label13.AutoSize = true;
            this.label13.Location = new Point(9, 0xec);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x3e, 15);
            this.label13.TabIndex = 0x25;
            this.label13.Text = "Local Path";
            this.tb_Path.BackColor = SystemColors.Window;
            this.tb_Path.Location = new Point(0x57, 0xe9);
            this.tb_Path.Name = "tb_Path";
            this.tb_Path.ReadOnly = true;
            this.tb_Path.Size = new Size(0x139, 0x17);
            this.tb_Path.TabIndex = 0x24;
            this.bt_GetManual.Location = new Point(0x8e, 0x179);
            this.bt_GetManual.Name = "bt_GetManual";
            this.bt_GetManual.Size = new Size(0x4b, 0x17);
            this.bt_GetManual.TabIndex = 0x23;
            this.bt_GetManual.Text = "Get Manual";
            this.bt_GetManual.UseVisualStyleBackColor = true;
            this.bt_GetManual.Click += new EventHandler(this.bt_GetManual_Click);
            this.label12.AutoSize = true;
            this.label12.Location = new Point(9, 0x10f);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x1f, 15);
            this.label12.TabIndex = 0x22;
            this.label12.Text = "Date";
            this.tb_Date.BackColor = SystemColors.Window;
            this.tb_Date.Location = new Point(0x57, 0x103);
            this.tb_Date.Name = "tb_Date";
            this.tb_Date.ReadOnly = true;
            this.tb_Date.Size = new Size(0xa1, 0x17);
            this.tb_Date.TabIndex = 0x21;
            this.label11.AutoSize = true;
            this.label11.Location = new Point(9, 0x150);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x2e, 15);
            this.label11.TabIndex = 0x20;
            this.label11.Text = "Version";
            this.tb_Version.BackColor = SystemColors.Window;
            this.tb_Version.Location = new Point(0x57, 0x14c);
            this.tb_Version.Name = "tb_Version";
            this.tb_Version.Size = new Size(0xa1, 0x17);
            this.tb_Version.TabIndex = 0x1f;
            this.label10.AutoSize = true;
            this.label10.ForeColor = Color.DarkRed;
            this.label10.Location = new Point(9, 0x58);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x31, 15);
            this.label10.TabIndex = 30;
            this.label10.Text = "Product";
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.DarkRed;
            this.label3.Location = new Point(9, 0x3e);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 15);
            this.label3.TabIndex = 0x1d;
            this.label3.Text = "Product Category";
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.DarkRed;
            this.label2.Location = new Point(9, 0x24);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x3b, 15);
            this.label2.TabIndex = 0x1c;
            this.label2.Text = "Company";
            this.tb_Product.BackColor = SystemColors.Window;
            this.tb_Product.Location = new Point(0x76, 0x55);
            this.tb_Product.Name = "tb_Product";
            this.tb_Product.ReadOnly = true;
            this.tb_Product.Size = new Size(0x11a, 0x17);
            this.tb_Product.TabIndex = 0x1b;
            this.tb_Product.Text = "PDF";
            this.tb_ProductCategory.BackColor = SystemColors.Window;
            this.tb_ProductCategory.Location = new Point(0x76, 0x3b);
            this.tb_ProductCategory.Name = "tb_ProductCategory";
            this.tb_ProductCategory.ReadOnly = true;
            this.tb_ProductCategory.Size = new Size(0x11a, 0x17);
            this.tb_ProductCategory.TabIndex = 0x1a;
            this.tb_ProductCategory.Text = "PDF";
            this.tb_Company.BackColor = SystemColors.Window;
            this.tb_Company.Location = new Point(0x76, 0x21);
            this.tb_Company.Name = "tb_Company";
            this.tb_Company.ReadOnly = true;
            this.tb_Company.Size = new Size(0x11a, 0x17);
            this.tb_Company.TabIndex = 0x19;
            this.tb_Company.Text = "FABRIKAM";
            this.cb_DocCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_DocCategory.FormattingEnabled = true;
            this.cb_DocCategory.Location = new Point(0x57, 180);
            this.cb_DocCategory.Name = "cb_DocCategory";
            this.cb_DocCategory.Size = new Size(0x139, 0x17);
            this.cb_DocCategory.TabIndex = 0x18;
            this.cb_DocType.BackColor = SystemColors.Window;
            this.cb_DocType.Location = new Point(0x57, 0x9a);
            this.cb_DocType.Name = "cb_DocType";
            this.cb_DocType.ReadOnly = true;
            this.cb_DocType.Size = new Size(0x139, 0x17);
            this.cb_DocType.TabIndex = 0x15;
            this.cb_DocType.Text = "PDF";
            this.label9.Anchor = AnchorStyles.Top;
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Tahoma", 16f, FontStyle.Bold, GraphicsUnit.World);
            this.label9.Location = new Point(0xab, 0x7e);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x44, 0x13);
            this.label9.TabIndex = 0x11;
            this.label9.Text = "Manual";
            this.bt_Add.Location = new Point(0xef, 0x179);
            this.bt_Add.Name = "bt_Add";
            this.bt_Add.Size = new Size(0x4b, 0x17);
            this.bt_Add.TabIndex = 0x11;
            this.bt_Add.Text = "Post";
            this.bt_Add.UseVisualStyleBackColor = true;
            this.bt_Add.Click += new EventHandler(this.bt_Add_Click);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(9, 0x9e);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x36, 15);
            this.label4.TabIndex = 11;
            this.label4.Text = "DocType";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(9, 0xb8);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x36, 15);
            this.label5.TabIndex = 13;
            this.label5.Text = "File Type";
            this.label6.AutoSize = true;
            this.label6.Location = new Point(9, 0xd3);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x37, 15);
            this.label6.TabIndex = 15;
            this.label6.Text = "Filename";
            this.tb_FileName.BackColor = SystemColors.Window;
            this.tb_FileName.Location = new Point(0x57, 0xcf);
            this.tb_FileName.Name = "tb_FileName";
            this.tb_FileName.ReadOnly = true;
            this.tb_FileName.Size = new Size(0x139, 0x17);
            this.tb_FileName.TabIndex = 5;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(9, 0x135);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x3f, 15);
            this.label7.TabIndex = 0x10;
            this.label7.Text = "Doc Name";
            this.tb_DocName.BackColor = SystemColors.Window;
            this.tb_DocName.Location = new Point(0x57, 0x132);
            this.tb_DocName.Name = "tb_DocName";
            this.tb_DocName.Size = new Size(0x139, 0x17);
            this.tb_DocName.TabIndex = 4;
            this.tabControl1.Appearance = VisualAppearance.MultiDocument;
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.OfficeDockSides = false;
            this.tabControl1.SelectedIndex = 2;
            this.tabControl1.ShowDropSelect = false;
            this.tabControl1.Size = new Size(990, 0x2b3);
            this.tabControl1.TabIndex = 0x17;
            this.tabControl1.TabPages.AddRange(new TabPage[] { this.tabPage1, this.tabPage2, this.tabPage3, this.tabPage4 });
            this.tabControl1.TextTips = true;
            this.tabControl1.SelectionChanged += new SelectTabHandler(this.tabControl1_SelectionChanged);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.bt_NewProduct);
            this.tabPage1.Controls.Add(this.bt_EditCategory);
            this.tabPage1.InactiveBackColor = Color.Empty;
            this.tabPage1.InactiveTextBackColor = Color.Empty;
            this.tabPage1.InactiveTextColor = Color.Empty;
            this.tabPage1.Location = new Point(1, 0x18);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.SelectBackColor = Color.Empty;
            this.tabPage1.Selected = false;
            this.tabPage1.SelectTextBackColor = Color.Empty;
            this.tabPage1.SelectTextColor = Color.Empty;
            this.tabPage1.Size = new Size(0x3dc, 0x29a);
            this.tabPage1.TabIndex = 4;
            this.tabPage1.Title = "Maintenance";
            this.tabPage1.ToolTip = "Page";
            this.label16.AutoSize = true;
            this.label16.Location = new Point(0x62, 0xdd);
            this.label16.Name = "label16";
            this.label16.Size = new Size(0xd9, 15);
            this.label16.TabIndex = 0x17;
            this.label16.Text = "Loadinhg Doc Tables. Please stand by ...";
            this.label16.Visible = false;
            this.button1.Location = new Point(0x3f, 180);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x119, 0x17);
            this.button1.TabIndex = 0x16;
            this.button1.Text = "Edit Existing Manual Entries";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.tabPage2.Controls.Add(this.panel3);
            this.tabPage2.Controls.Add(this.tb_Instructions);
            this.tabPage2.Controls.Add(this.pl_Manual);
            this.tabPage2.InactiveBackColor = Color.Empty;
            this.tabPage2.InactiveTextBackColor = Color.Empty;
            this.tabPage2.InactiveTextColor = Color.Empty;
            this.tabPage2.Location = new Point(1, 0x18);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.SelectBackColor = Color.Empty;
            this.tabPage2.Selected = false;
            this.tabPage2.SelectTextBackColor = Color.Empty;
            this.tabPage2.SelectTextColor = Color.Empty;
            this.tabPage2.Size = new Size(0x3dc, 0x29a);
            this.tabPage2.TabIndex = 5;
            this.tabPage2.Title = "New Manual";
            this.tabPage2.ToolTip = "Page";
            this.tabPage3.Controls.Add(this.uc_UploadResources_Manuals_Edit);
            this.tabPage3.InactiveBackColor = Color.Empty;
            this.tabPage3.InactiveTextBackColor = Color.Empty;
            this.tabPage3.InactiveTextColor = Color.Empty;
            this.tabPage3.Location = new Point(1, 0x18);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.SelectBackColor = Color.Empty;
            this.tabPage3.SelectTextBackColor = Color.Empty;
            this.tabPage3.SelectTextColor = Color.Empty;
            this.tabPage3.Size = new Size(0x3dc, 0x29a);
            this.tabPage3.TabIndex = 8;
            this.tabPage3.Title = "Edit Manual";
            this.tabPage3.ToolTip = "Page";
            this.uc_UploadResources_Manuals_Edit.Dock = DockStyle.Fill;
            this.uc_UploadResources_Manuals_Edit.Location = new Point(0, 0);
            this.uc_UploadResources_Manuals_Edit.Name = "uc_UploadResources_Manuals_Edit";
            this.uc_UploadResources_Manuals_Edit.Size = new Size(0x3dc, 0x29a);
            this.uc_UploadResources_Manuals_Edit.TabIndex = 0;
            this.tabPage4.Controls.Add(this.cUploadResources_Manuals_Delete1);
            this.tabPage4.InactiveBackColor = Color.Empty;
            this.tabPage4.InactiveTextBackColor = Color.Empty;
            this.tabPage4.InactiveTextColor = Color.Empty;
            this.tabPage4.Location = new Point(1, 0x18);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.SelectBackColor = Color.Empty;
            this.tabPage4.Selected = false;
            this.tabPage4.SelectTextBackColor = Color.Empty;
            this.tabPage4.SelectTextColor = Color.Empty;
            this.tabPage4.Size = new Size(0x3dc, 0x29a);
            this.tabPage4.TabIndex = 7;
            this.tabPage4.Title = "Delete Manual";
            this.tabPage4.ToolTip = "Page";
            this.cUploadResources_Manuals_Delete1.Dock = DockStyle.Fill;
            this.cUploadResources_Manuals_Delete1.Location = new Point(0, 0);
            this.cUploadResources_Manuals_Delete1.Name = "cUploadResources_Manuals_Delete1";
            this.cUploadResources_Manuals_Delete1.Size = new Size(0x3dc, 0x29a);
            this.cUploadResources_Manuals_Delete1.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(990, 0x2b3);
            base.Controls.Add(this.tabControl1);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "CUploadResources_Manuals";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Upload Manual Files";
            base.Load += new EventHandler(this.CUploadResources_Manuals_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pl_Manual.ResumeLayout(false);
            this.pl_Manual.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Left empty, so switching pages triggers no extra loading.
        /// </summary>
        private void tabControl1_SelectionChanged(TabControl sender, TabPage oldPage, TabPage newPage)
        {
        }

        /// <summary>
        /// The selected category's Tag must hold a boxed int id, because the cast throws for any
        /// other type. Nodes without a Tag are ignored.
        /// </summary>
        private void tc_ProductCategories_AfterSelect(TreeControl tc, NodeEventArgs e)
        {
            if ((this.tc_ProductCategories.SelectedNode != null) && (this.tc_ProductCategories.SelectedNode.Tag != null))
            {
                // Rebuilds the product tree for this category id; the id is also kept on
                // tb_ProductCategory.Tag.
                this.ConfigData.ManualLibrary.GetProduct(this.tc_ProductTree, (int) this.tc_ProductCategories.SelectedNode.Tag);
                this.tb_ProductCategory.Text = this.tc_ProductCategories.SelectedNode.Text;
                this.tb_ProductCategory.Tag = this.tc_ProductCategories.SelectedNode.Tag;
            }
        }

        /// <summary>
        /// Accepts null arguments, since it reads only the tree's own selection;
        /// cb_Companies_SelectedIndexChanged calls it this way.
        /// </summary>
        private void tc_ProductTree_AfterSelect(TreeControl tc, NodeEventArgs e)
        {
            if ((this.tc_ProductTree.SelectedNode != null) && (this.tc_ProductTree.SelectedNode.Tag != null))
            {
                // Cuts the name just before the space ahead of "(". For "Widget (3)", IndexOf
                // gives 7 and index becomes 6, so the name is "Widget". With a Tag of 42 the box
                // reads "Widget <42>".
                int index = this.tc_ProductTree.SelectedNode.Text.IndexOf("(") - 1;
                // With no "(", IndexOf is -1 and index is -2; with "(" at position 0, index is -1.
                // Both cases keep the whole node text.
                if (index < 0)
                {
                    index = this.tc_ProductTree.SelectedNode.Text.Length;
                }
                string str = this.tc_ProductTree.SelectedNode.Text.Substring(0, index);
                this.tb_Product.Text = str + " <" + this.tc_ProductTree.SelectedNode.Tag.ToString() + ">";
                this.tb_Product.Tag = this.tc_ProductTree.SelectedNode.Tag;
            }
        }


        /// <summary>
        /// The "please stand by" label is shown and repainted first so it appears before the modal
        /// dialog blocks the UI thread. It is hidden again after the dialog closes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.label16.Visible = true;
            this.label16.Refresh();
            base.Refresh();
            CProduct_Manual_Assignment assignment = new CProduct_Manual_Assignment(this.ConfigData);
            assignment.ShowDialog();
            this.label16.Visible = false;
        }

        /// <summary>
        /// The config pointer is handed to the edit and delete controls before any data loads. The
        /// startup page is selected last.
        /// </summary>
        private void CUploadResources_Manuals_Load(object sender, EventArgs e)
        {
            this.tabControl1.HideTabsMode = HideTabsModes.HideAlways;
            this.cUploadResources_Manuals_Delete1.SetupPointer(this.ConfigData);
            this.uc_UploadResources_Manuals_Edit.SetupPointer(this.ConfigData);
            this.LoadCompanies();
            this.LoadInstructions();
            this.tabControl1.SelectedIndex = this.StartupIndex;
        }

        /// <summary>
        /// Only the category tree is cleared here. The product tree keeps its nodes, and the
        /// trailing call copies whatever product is still selected into tb_Product.
        /// </summary>
        private void cb_Companies_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.tc_ProductCategories.Nodes.Clear();
            this.ConfigData.ManualLibrary.GetProductCategory(this.tc_ProductCategories, this.cb_Companies.Text);
            this.tc_ProductTree_AfterSelect(null, null);
        }

        /// <summary>
        /// Clears the company items, text and product tree before reloading, so earlier entries
        /// never mix with new ones.
        /// </summary>
        private void LoadCompanies()
        {
            this.cb_Companies.Items.Clear();
            this.tc_ProductTree.Nodes.Clear();
            this.cb_Companies.Text = "";
            this.ConfigData.ManualLibrary.Maintenance_LoadCompanies(this.cb_Companies);
            List<CDocCategory> list = new List<CDocCategory>();
            // Fills the File Type combo from the config's supported document types and selects the
            // first when any exist.
            this.ConfigData.GetSupprtedDocTypes(list);
            this.cb_DocCategory.Items.Clear();
            foreach (CDocCategory category in list)
            {
                this.cb_DocCategory.Items.Add(category);
            }
            if (this.cb_DocCategory.Items.Count > 0)
            {
                this.cb_DocCategory.SelectedIndex = 0;
            }
            // Moving the selection to index 0 raises SelectedIndexChanged, which fills the
            // category tree. With no companies the event does not fire and the category tree is
            // left as it was.
            if (this.cb_Companies.Items.Count > 0)
            {
                this.cb_Companies.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds the read-only instructions as one string whose lines are separated by "\r",
        /// matching the five steps on the New Manual page.
        /// </summary>
        private void LoadInstructions()
        {
            this.tb_Instructions.Text = "";
            this.tb_Instructions.Text = "Instructions\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "   Step 1:\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "      Select Tree Location\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "   Step 2:\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "      Set the File Type\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "   Step 3:\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "      Get the PDF file\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "   Step 4:\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "      Enter Doc Name and Version\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "   Step 5:\r";
            this.tb_Instructions.Text = this.tb_Instructions.Text + "      Do the post\r";
        }
    }
}
