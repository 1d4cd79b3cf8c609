using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    public class CHIR_NewFileName : System.Windows.Forms.Form
    {

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CHIR_NewFileName));
            this.titleBar6 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.titleBar5 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.titleBar4 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.tb_RemoteName = new System.Windows.Forms.TextBox();
            this.cb_Categories = new System.Windows.Forms.ComboBox();
            this.cb_Brands = new System.Windows.Forms.ComboBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.cb_Templates = new System.Windows.Forms.ComboBox();
            this._tc_Tree = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.titleBar2 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.StatusImages = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // titleBar6
            // 
            this.titleBar6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar6.Location = new System.Drawing.Point(569, 76);
            this.titleBar6.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar6.Name = "titleBar6";
            this.titleBar6.Size = new System.Drawing.Size(165, 23);
            this.titleBar6.TabIndex = 28;
            this.titleBar6.Text = "Filename";
            this.titleBar6.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // titleBar5
            // 
            this.titleBar5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar5.Location = new System.Drawing.Point(227, 76);
            this.titleBar5.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar5.Name = "titleBar5";
            this.titleBar5.Size = new System.Drawing.Size(165, 23);
            this.titleBar5.TabIndex = 27;
            this.titleBar5.Text = "Category";
            this.titleBar5.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // titleBar4
            // 
            this.titleBar4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar4.Location = new System.Drawing.Point(56, 76);
            this.titleBar4.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar4.Name = "titleBar4";
            this.titleBar4.Size = new System.Drawing.Size(165, 23);
            this.titleBar4.TabIndex = 26;
            this.titleBar4.Text = "Brand";
            this.titleBar4.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tb_RemoteName
            // 
            this.tb_RemoteName.Location = new System.Drawing.Point(569, 100);
            this.tb_RemoteName.Name = "tb_RemoteName";
            this.tb_RemoteName.Size = new System.Drawing.Size(165, 20);
            this.tb_RemoteName.TabIndex = 25;
            // 
            // cb_Categories
            // 
            this.cb_Categories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Categories.FormattingEnabled = true;
            this.cb_Categories.Location = new System.Drawing.Point(227, 100);
            this.cb_Categories.Name = "cb_Categories";
            this.cb_Categories.Size = new System.Drawing.Size(165, 21);
            this.cb_Categories.TabIndex = 24;
            this.cb_Categories.TextChanged += new System.EventHandler(this.PathChanged);
            // 
            // cb_Brands
            // 
            this.cb_Brands.FormattingEnabled = true;
            this.cb_Brands.Location = new System.Drawing.Point(56, 100);
            this.cb_Brands.Name = "cb_Brands";
            this.cb_Brands.Size = new System.Drawing.Size(165, 21);
            this.cb_Brands.TabIndex = 23;
            this.cb_Brands.TextChanged += new System.EventHandler(this.PathChanged);
            this.cb_Brands.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cb_Brands_KeyPress);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(398, 484);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(132, 32);
            this.button2.TabIndex = 22;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(260, 484);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(132, 32);
            this.button1.TabIndex = 21;
            this.button1.Text = "Create";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // titleBar1
            // 
            this.titleBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar1.Location = new System.Drawing.Point(398, 76);
            this.titleBar1.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.Size = new System.Drawing.Size(165, 23);
            this.titleBar1.TabIndex = 30;
            this.titleBar1.Text = "Templates";
            this.titleBar1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cb_Templates
            // 
            this.cb_Templates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Templates.FormattingEnabled = true;
            this.cb_Templates.Items.AddRange(new object[] {
            "< None >"});
            this.cb_Templates.Location = new System.Drawing.Point(398, 100);
            this.cb_Templates.Name = "cb_Templates";
            this.cb_Templates.Size = new System.Drawing.Size(165, 21);
            this.cb_Templates.TabIndex = 29;
            // 
            // _tc_Tree
            // 
            this._tc_Tree.AutoEdit = false;
            this._tc_Tree.CanUserExpandCollapse = false;
            this._tc_Tree.FocusNode = null;
            this._tc_Tree.HotBackColor = System.Drawing.Color.Empty;
            this._tc_Tree.HotForeColor = System.Drawing.Color.Empty;
            this._tc_Tree.Location = new System.Drawing.Point(569, 153);
            this._tc_Tree.Name = "_tc_Tree";
            this._tc_Tree.SelectedNode = null;
            this._tc_Tree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this._tc_Tree.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.Multiple;
            this._tc_Tree.Size = new System.Drawing.Size(165, 300);
            this._tc_Tree.TabIndex = 31;
            this._tc_Tree.Text = "treeControl1";
            // 
            // titleBar2
            // 
            this.titleBar2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.titleBar2.Location = new System.Drawing.Point(569, 129);
            this.titleBar2.MouseOverColor = System.Drawing.Color.Empty;
            this.titleBar2.Name = "titleBar2";
            this.titleBar2.Size = new System.Drawing.Size(165, 23);
            this.titleBar2.TabIndex = 32;
            this.titleBar2.Text = "Existing Files";
            this.titleBar2.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // StatusImages
            // 
            this.StatusImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StatusImages.ImageStream")));
            this.StatusImages.TransparentColor = System.Drawing.Color.Transparent;
            this.StatusImages.Images.SetKeyName(0, "UpToDate.bmp");
            this.StatusImages.Images.SetKeyName(1, "Missing.bmp");
            this.StatusImages.Images.SetKeyName(2, "Dealer.bmp");
            this.StatusImages.Images.SetKeyName(3, "OutOfDate.bmp");
            this.StatusImages.Images.SetKeyName(4, "Unknown.bmp");
            this.StatusImages.Images.SetKeyName(5, "Dealer_Missing.bmp");
            this.StatusImages.Images.SetKeyName(6, "Dealer_OutOfDate.bmp");
            this.StatusImages.Images.SetKeyName(7, "Dealer_UpToDate.bmp");
            // 
            // CHIR_NewFileName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(790, 528);
            this.Controls.Add(this.titleBar2);
            this.Controls.Add(this._tc_Tree);
            this.Controls.Add(this.titleBar1);
            this.Controls.Add(this.cb_Templates);
            this.Controls.Add(this.titleBar6);
            this.Controls.Add(this.titleBar5);
            this.Controls.Add(this.titleBar4);
            this.Controls.Add(this.tb_RemoteName);
            this.Controls.Add(this.cb_Categories);
            this.Controls.Add(this.cb_Brands);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CHIR_NewFileName";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New IR File";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CHIR_NewFileName_FormClosing);
            this.Load += new System.EventHandler(this.HIR_NewFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public string Filename
        {
            get
            {
                return _Filename;
            }
        }

        public string FilenameLanguage
        {
            get
            {
                return tb_RemoteName.Text;
            }
        }

        public string Template
        {
            get
            {
                return cb_Templates.Text;
            }
        }

        public string Brand
        {
            get
            {
                return cb_Brands.Text;
            }
        }

        public string Category
        {
            get
            {
                return cb_Categories.Text;
            }
        }

        public string Filename2
        {
            get
            {
                return tb_RemoteName.Text;
            }
        }
    

        private System.ComponentModel.IContainer components;
        private global::Crownwood.DotNetMagic.Controls.TitleBar titleBar6;
        private global::Crownwood.DotNetMagic.Controls.TitleBar titleBar5;
        private global::Crownwood.DotNetMagic.Controls.TitleBar titleBar4;
        private System.Windows.Forms.TextBox tb_RemoteName;
        private System.Windows.Forms.ComboBox cb_Categories;
        private System.Windows.Forms.ComboBox cb_Brands;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private global::Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
        private System.Windows.Forms.ComboBox cb_Templates;
        private global::Crownwood.DotNetMagic.Controls.TreeControl _tc_Tree;
        private global::Crownwood.DotNetMagic.Controls.TitleBar titleBar2;
        private System.Windows.Forms.ImageList StatusImages;

        private string ActivePath = "";
        private string Extension = ".HIR";
        private string LibraryFolder = "";
        private string _Filename = "";
        private bool ShowTemplate = true;
        private bool EditEnable = true;

        private CConfigData ConfigData = null;

        private DisplayType type;

        private bool CheckFilename = false;

        public CHIR_NewFileName(CConfigData c, string a, DisplayType t)
        {
            ShowTemplate = true;
            ConfigData = c;
            ActivePath = a;
            type = t;
            InitializeComponent();
            LoadType0();
        }


        public CHIR_NewFileName(CConfigData c, string a, DisplayType t, bool showTemplate)
        {
            ShowTemplate = showTemplate;
            ConfigData = c;
            ActivePath = a;
            type = t;
            InitializeComponent();
            LoadType0();
        }

        public CHIR_NewFileName(CConfigData c, string a, string tstr, DisplayType t, bool showTemplate, bool editEnable)
        {
            ShowTemplate = showTemplate;
            ConfigData = c;
            ActivePath = a;
            type = t;
            EditEnable = editEnable;
            InitializeComponent();
            LoadType1(tstr);

            PathChanged(null, null);
        }


        private void HIR_NewFile_Load(object sender, EventArgs e)
        {
            this.Text = "Location and filename";
            if (type == DisplayType.Language)
            {
                titleBar4.Visible = false;
                titleBar5.Visible = false;
                cb_Brands.Visible = false;
                cb_Categories.Visible = false;
                titleBar1.Visible = false;
                cb_Templates.Visible = false;
                tb_RemoteName.Left = (this.Width / 2 - tb_RemoteName.Width / 2);
                titleBar6.Left = tb_RemoteName.Left;
                LoadFilenameLanguage();
            }
            else
            {
                LoadTemplates();
                LoadBrands();
                LoadCategories();
                LoadFilename();
            }


            if (!ShowTemplate)
            {
                titleBar1.Visible = false;
                cb_Templates.Visible = false;

                int nw = this.Width / 2;
                int spacer = (cb_Categories.Left - cb_Brands.Left);
                titleBar4.Left = nw - spacer - (spacer / 2);
                cb_Brands.Left = titleBar4.Left;
                titleBar5.Left = nw - (spacer / 2);
                cb_Categories.Left = titleBar5.Left;
                titleBar6.Left = nw + (spacer / 2);
                tb_RemoteName.Left = titleBar6.Left;
            }

            titleBar2.Left = tb_RemoteName.Left;
            _tc_Tree.Left = tb_RemoteName.Left;

            if (type == DisplayType.Language)
            {
                DisplayExistingFiles();
            }

            if (!EditEnable)
            {

                cb_Categories.Enabled = false;
                cb_Brands.Enabled = false;
                PathChanged(null, null);
            }

        }

        private void CHIR_NewFileName_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (CheckFilename)
            {
                CheckFilename = false;
                this._Filename = LibraryFolder + cb_Brands.Text + "\\" + cb_Categories.Text + "\\" + tb_RemoteName.Text;
                if (System.IO.File.Exists(_Filename))
                {
                    string msg = "Filename already exist.\n\n";
                    msg += "Please enter a unique fnilename...";
                    MessageBox.Show(msg, "Filename Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tb_RemoteName.Focus();
                    e.Cancel = true;
                }
            }
        }

        private void LoadType0()
        {
            if (type == DisplayType.Language)
            {
                Extension = ".XML";

            }
            else
            {
                try
                {
                    Extension = ActivePath.Substring(ActivePath.LastIndexOf('.'));
                    Extension = Extension.ToUpper();
                    if (Extension == ".IRF")
                    {
                        Extension = ".HIR";
                    }
                    if (Extension == ".SC4_SER")
                    {
                        Extension = ".HSR";
                    }
                }
                catch
                {
                    CHIR_NewFileName_Extension ext = new CHIR_NewFileName_Extension(type);
                    ext.ShowDialog();
                    Extension = ext.Extension;
                }
            }
            switch (type)
            {
                case  DisplayType.IR:
                    LibraryFolder = ConfigData.LocalIRFolder;
                    break;
                case DisplayType.Serial:
                    LibraryFolder = ConfigData.LocalSerialFolder;
                    break;
                case DisplayType.Language:
                    LibraryFolder = ConfigData.LocalLanguageFolder;
                    break;
            }
        }

        private void LoadType1(string tstr)
        {
            try
            {
                Extension = tstr.Substring(tstr.LastIndexOf('.')).ToUpper();
            }
            catch
            {
                CHIR_NewFileName_Extension ext = new CHIR_NewFileName_Extension(type);
                ext.ShowDialog();
                Extension = ext.Extension;
            }

            if (Extension == ".EIR" || Extension == ".HIR" || Extension == ".IRF")
            {
                LibraryFolder = ConfigData.LocalIRFolder;
                type = DisplayType.IR;
                if (Extension == ".IRF")
                {
                    Extension = ".HIR";
                }
            }
            else if (Extension == ".HSR" || Extension == ".SC4_SER")
            {
                LibraryFolder = ConfigData.LocalSerialFolder;
                type = DisplayType.Serial;
                Extension = ".HSR";
            }
            else if (Extension == ".XML")
            {
                LibraryFolder = ConfigData.LocalLanguageFolder;
                type = DisplayType.Language;
            }
        }

        private void LoadBrands()
        {
            List<string> brands = ConfigData.GetBrands(type);
            cb_Brands.Items.Add("<Type Brand Name>");

            if (brands != null)
            {
                foreach (string br in brands)
                {
                    cb_Brands.Items.Add(br);
                }
                if (cb_Brands.Items.Count > 0)
                {
                    cb_Brands.SelectedIndex = 0;
                }
            }

            if (ActivePath != null)
			{
                string[] cp = ActivePath.Split('\\');	// brand, category, file
				if (cp.Length > 1)
				{
					cb_Brands.Text = cp[1];
				}
			}
        }

        private void LoadCategories()
        {
            string defaultCategoriesPath = ConfigData.LocalgToolsFolder + "Categories.dat";

            if (File.Exists(defaultCategoriesPath))
            {
                Stream rs = File.OpenRead(defaultCategoriesPath);
                StreamReader sr = new StreamReader(rs);
                while (!sr.EndOfStream)
                {
                    string cat = sr.ReadLine().Trim();

                    if (cat != null && cat.Length > 1)
                    {
                        cb_Categories.Items.Add(cat);
                    }
                }
                sr.Close();
                rs.Close();
                if (cb_Categories.Items.Count > 1)
                {
                    cb_Categories.SelectedIndex = 1;
                }
            }
            if (ActivePath != null)
			{
                string[] cp = ActivePath.Split('\\');	// brand, category, file
				if (cp.Length > 2)
				{
					try
					{
						cb_Categories.Text = cp[2];
					}
					catch
					{
						if (cb_Categories.Items.Count > 1)
						{
							cb_Categories.SelectedIndex = 1;
						}
					}
				}
			}
        }

        private void LoadFilename()
        {
            string _folder = LibraryFolder + cb_Brands.Text + "\\" + cb_Categories.Text + "\\";

            string name = "NewFile";
            if (ActivePath != null)
			{
                string[] cp = ActivePath.Split('\\');	// brand, category, file

                if (cp.Length > 3)
                {
                    try
                    {
                        name = cp[3].Substring(0, cp[3].IndexOf('.'));
                    }
                    catch { }
                }
			}

            tb_RemoteName.Text = name + Extension;
            string path = _folder + name + Extension;

            int count = 0;


            while (System.IO.File.Exists(path))
            {
                count++;

                if (name.EndsWith(")"))
                {
                    int index1 = name.LastIndexOf('(');
                    int index2 = name.LastIndexOf(')');
                    if (index1 > -1 && index1 < index2)
                    {
                        string number = name.Substring(index1 + 1, index2 - index1 - 1).Trim();
                        bool isNumber = true;
                        try
                        {
                            int num = int.Parse(number);
                        }
                        catch
                        {
                            isNumber = false;
                        }
                        if (isNumber)
                        {
                            name = name.Substring(0, index1).Trim();
                        }
                    }

                }


                path = _folder + name + " (" + count.ToString() + ")" + Extension;
                tb_RemoteName.Text = name + " (" + count.ToString() + ")" + Extension;


            }

        }

        private void LoadFilenameLanguage()
        {
            string name = "NewFile";
            if (ActivePath != null)
			{
                string[] cp = ActivePath.Split('\\');

                if (cp.Length > 2)
                {
                    try
                    {
                        name = cp[2].Substring(0, cp[2].IndexOf('.'));
                    }
                    catch { }
                }
			}

   
            tb_RemoteName.Text = name + Extension;
            string unique = UniqueFilename(name);

            tb_RemoteName.Text = unique;


        }

        private void LoadTemplates()
        {
            cb_Templates.SelectedIndex = 0;

            string dPath = "";
            switch (type)
            {

                case DisplayType.IR:
                    dPath = ConfigData.LocalIRFolder + @"BRIVELOR\_Templates\";
                    cb_Templates.Items.AddRange(CIRDevice.TemplateNames);
                    break;
                case DisplayType.Serial:
                    dPath = ConfigData.LocalSerialFolder + @"BRIVELOR\_Templates\";
                    break;
                default:
                    return;
            }

            if (Directory.Exists(dPath))
            {
                string[] templates = Directory.GetFiles(dPath);
                foreach (string t in templates)
                {
                    string[] nd = t.Split('\\');
                    string sn = nd[nd.Length - 1].Substring(0, nd[nd.Length - 1].Length - 4);

                    if (!cb_Templates.Items.Contains(sn))
                    {
                        cb_Templates.Items.Add(sn);
                    }
                }
            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (cb_Brands.Text.Contains("<Type Brand Name>"))
            {
                MessageBox.Show("Please enter or select a brand name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cb_Brands.Focus();
                return;
            }

            if (IfExist())
            {
                string msg = "Filename already exist in selected path.\r";
                msg += "Please select a different path or change the filename.";
                MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb_RemoteName.Focus();
                return;
            }

            string upper = tb_RemoteName.Text.ToUpper();
            if (!upper.EndsWith(this.Extension))
            {
                int i = upper.LastIndexOf('.');
                if (i > -1)
                {
                    tb_RemoteName.Text = tb_RemoteName.Text.Substring(0, i) + this.Extension;
                }
                else
                {
                    tb_RemoteName.Text = tb_RemoteName.Text + this.Extension;
                }
            }

            CheckFilename = true; // Just for the form close event
            this.DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            CheckFilename = false;
            this.DialogResult = DialogResult.Cancel;
        }

        private void cb_Brands_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (cb_Brands.Text.Contains("<Type Brand Name>"))
            {
                string type = "<Type Brand Name>";
                cb_Brands.Text = cb_Brands.Text.Remove(0, type.Length);

            }
        }

        private string UniqueFilename(string name)
        {
            string _folder = LibraryFolder + "Data\\";
            string path = _folder + name + this.Extension;
            int count = 0;


            while (System.IO.File.Exists(path))
            {
                count++;

                if (name.EndsWith(")"))
                {
                    int index1 = name.LastIndexOf('(');
                    int index2 = name.LastIndexOf(')');
                    if (index1 > -1 && index1 < index2)
                    {
                        string number = name.Substring(index1 + 1, index2 - index1 - 1).Trim();
                        bool isNumber = true;
                        try
                        {
                            int num = int.Parse(number);
                        }
                        catch
                        {
                            isNumber = false;
                        }
                        if (isNumber)
                        {
                            name = name.Substring(0, index1).Trim();
                        }
                    }

                }


                path = _folder + name + " (" + count.ToString() + ")" + Extension;
                name = name + " (" + count.ToString() + ")";


            }
            name = name + Extension;

            return name;
        }

        private void PathChanged(object sender, EventArgs e)
        {
            CFolder cFolder = null;
            CFolder cFile = null;
            if (type != DisplayType.Language && cb_Brands.Text != "<Type Brand Name>")
            {
                switch (type)
                {
                    case DisplayType.IR:
                        cFolder = ConfigData.IRLibrary.GetFolder(null, cb_Brands.Text, false);
                        break;
                    case DisplayType.Serial:
                     cFolder = ConfigData.SerialLibrary.GetFolder(null, cb_Brands.Text, false);
                        break;
                }
                if (cFolder != null)
                {
                    switch (type)
                    {
                        case DisplayType.IR:
                            cFile = ConfigData.IRLibrary.GetFolder(cFolder, cb_Categories.Text, false);
                            break;
                        case DisplayType.Serial:
                            cFile = ConfigData.SerialLibrary.GetFolder(cFolder, cb_Categories.Text, false);
                            break;
                    }
                }
            }

            DisplayExistingFiles(cFile);
        }

        private void DisplayExistingFiles()
        {
            CFolder f = ConfigData.LanguageLibrary.GetFolder(null, "Data", false);
            DisplayExistingFiles(f);
        }

        private void DisplayExistingFiles(CFolder category)
        {
            _tc_Tree.Nodes.Clear();
            if (category != null)
            {
                foreach (CFile file in category.Files)
                {
                    Crownwood.DotNetMagic.Controls.Node n = new Crownwood.DotNetMagic.Controls.Node(file.Name);
                    n.Image = StatusImages.Images[file.Image];
                    _tc_Tree.Nodes.Add(n);
                }
            }
        }

        private bool IfExist()
        {
            foreach(Crownwood.DotNetMagic.Controls.Node n in this._tc_Tree.Nodes)
            {
                if (n.Text == this.tb_RemoteName.Text)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
