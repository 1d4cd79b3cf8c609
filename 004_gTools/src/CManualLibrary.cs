/*
 * Keeps an in-memory catalog of product categories, products and documents, read from Catalog.xml
 * under the configured local catalog path. It presents that catalog in tree, combo box, list box
 * and DataSet controls. Load clears every list and parses categories, products and documents in
 * that order, then links each document to a document-type ID and to its product's category. While
 * documents are read, each file is checked on disk and recorded as missing or out of date, which
 * also picks its status image index. DownloadLibrary rebuilds Catalog.xml from three MySQL tables
 * and calls Load again, and per-document-type show/hide flags are read from DisplayStatus.cfg at
 * load and written back by CloseLibrary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.XPath;
using System.Data;
using System.Globalization;
using BrivelorSystem;
using HLUtilities;
using System.Xml;

using Crownwood.DotNetMagic.Commands;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.ControlHelpers;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Forms;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Resources;
using Devart.Data.MySql;

namespace gTools
{
    /// <summary>
    /// Owns five lists that Load refills together. Display methods read them without changing them,
    /// except that SetDocFilters and SortByModel set each document's Filtered flag.
    /// </summary>
    public class CManualLibrary
    {
        /// <summary>
        /// Chooses the tree layout built by DisplayLibrary: 2 groups by category, model and
        /// document type, and 1 lists models with the g! models first. Any other value leaves the
        /// tree empty.
        /// </summary>
        public int SortMode;
        /// <summary>
        /// One past the highest product ID, or 0 when no product has an ID of 0 or more. For IDs 3,
        /// 7, 5 the loop moves tempID to 4, then 8, and 5 leaves it at 8. The value is recomputed
        /// on each read and nothing is reserved, so two reads with no product added between them
        /// return the same ID.
        /// </summary>
        public int NextProductID 
        { 
            get   { 
                int tempID = 0;

                foreach (CProduct product in Products) { 
                    if (product.ID >= tempID) {
                        tempID = product.ID + 1;
                    }
                }
                return tempID; 
            }
        }
        
        /// <summary>
        /// Filled by LoadCatalogXML_Image while documents load; each entry holds the catalog
        /// filename and its Date text. Load empties both lists, so they describe only the latest
        /// load.
        /// </summary>
        public List<CFile> MissingFiles = new List<CFile>();
        /// <summary>
        /// Files found on disk whose write time differs from the catalog Date by more than two
        /// seconds. Path holds the full local path here, unlike MissingFiles, where it is the
        /// catalog filename.
        /// </summary>
        public List<CFile> OutOfDateFiles = new List<CFile>();
        
        /// <summary>
        /// Tree whose checked nodes decide which document types IsFiltered lets through.
        /// DisplayLibrary sets it; until then it is null, and no document type is hidden.
        /// </summary>
        private TreeControl tc_ManualFilter;
        /// <summary>
        /// Compare list for IsValidExtension, filled in the constructor.
        /// </summary>
        private List<string> ValidFileExtensions = new List<string>();

        private List<CProdCategory>    ProdCategorys    = new List<CProdCategory>();
        /// <summary>
        /// Products must hold its entries before LoadCatalogXML_ProcessDocuments runs, since each
        /// document's ProdCategory is copied from its product.
        /// </summary>
        private List<CProduct>         Products         = new List<CProduct>();
        /// <summary>
        /// Built only by LoadCatalogXML_ProcessDocuments, with one entry per distinct DocType. Each
        /// ID equals the list position at the time the entry was added.
        /// </summary>
        private List<CDocCategory>     DocCategorys     = new List<CDocCategory>();
        private List<CDocument>        Documents        = new List<CDocument>();
        /// <summary>
        /// Show/hide flag per document type, read from DisplayStatus.cfg. It pre-checks the filter
        /// nodes and is written back by SaveDisplayStatus.
        /// </summary>
        private List<CDisplayStatus>   DocTypeDisplayStatus   = new List<CDisplayStatus>();

        private CConfigData ConfigData;
        /// <summary>
        /// Status image list indexed by each document's Image value (0, 1, 3 or 4 from
        /// LoadCatalogXML_Image); set by DisplayLibrary.
        /// </summary>
        private ImageList il_Status;



        /// <summary>
        /// ConfigData must be assigned before Load, because loading reads LocalCatalogPath from it.
        /// Exceptions from reading DisplayStatus.cfg are not caught on this path and leave the
        /// constructor.
        /// </summary>
        public CManualLibrary(CConfigData c)
        {
            ValidFileExtensions.Add("PDF");
            ValidFileExtensions.Add("pdf");

            ConfigData = c;
            Load();
        }

        /// <summary>
        /// Writes the current display flags to DisplayStatus.cfg, replacing its contents.
        /// </summary>
        public void CloseLibrary()
        {
            SaveDisplayStatus();
        }

        /// <summary>
        /// Resets every list before reading, so a reload, as after DownloadLibrary, does not
        /// duplicate entries, and DocCategorys IDs restart at 0.
        /// </summary>
        public void Load()
        {
            MissingFiles.Clear();
            OutOfDateFiles.Clear();

            ProdCategorys.Clear();
            Products.Clear();
            DocCategorys.Clear();
            Documents.Clear();

            // When Catalog.xml is absent this returns with all catalog lists empty.
            LoadLibraryXML();
            OpenDisplayStatus();
        }
              

        /// <summary>
        /// Stores the filter tree and image list for IsFiltered and GetCategories, then rebuilds
        /// tc_Tree in the layout picked by SortMode.
        /// </summary>
        public void DisplayLibrary(TreeControl tc_Tree, ImageList i, bool filter, TreeControl mf)
        {
            tc_ManualFilter = mf;
            il_Status = i;
            tc_Tree.Nodes.Clear();

            // Both sort methods also clear the tree themselves.
            if (SortMode == 2) { SortByProductType(tc_Tree); return; }
            if (SortMode == 1) { SortByModel(tc_Tree); return; }
        }


        /// <summary>
        /// Fills the combo box with each distinct DocType once, in sorted order, and selects the
        /// first. With no documents the box stays empty and nothing is selected. Documents stored
        /// once per related product still add their type only once.
        /// </summary>
        public void GetManualCategoryTypes(System.Windows.Forms.ComboBox combobox)
        {
            // Sort by DocType (manual category), create combo box list
            combobox.Items.Clear();

            var docCategoryGroups = from allDoc in Documents
                                    orderby allDoc.DocType
                                    group allDoc by allDoc.DocType into g
                                    select g;


            foreach (var g in docCategoryGroups)
            {
                combobox.Items.Add(g.Key.ToString());
            }

            if (combobox.Items.Count > 0) { combobox.SelectedIndex = 0; }
        }

        /// <summary>
        /// Builds the filter tree that IsFiltered later reads: one checkbox node per DocType. Each
        /// node is pre-checked from the saved display flags, and a type with no saved flag starts
        /// checked.
        /// </summary>
        public void GetManualCategoryTypes(TreeControl tc_DocTypes)
        {
            // Sort by DocType (manual category), create node list

            var docCategoryGroups = from allDoc in Documents
                                    orderby allDoc.DocType
                                    group allDoc by allDoc.DocType into g
                                    select g;


            foreach (var g in docCategoryGroups)
            {
                string text = g.Key.ToString();
                // External Link entries get no filter node. IsFiltered shows a document whose type
                // has no node, unless its FileType is not PDF.
                if (text == "External Link") { continue; }

                #region Check for dups
                // Check for dups first: a type already in the tree is skipped, so a second call
                // adds only the new types.
                bool dup = false;
                foreach (Node node in tc_DocTypes.Nodes) {
                    if (node.Text == text) { dup = true; }
                }
                if (dup) { continue; }
                #endregion

                Node n = new Node(text);
                n.Tag = "";
                n.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                n.CheckStates = NodeCheckStates.TwoStateCheck;
                n.Checked = GetDocTypeDisplay(n.Text);

                tc_DocTypes.Nodes.Add(n);
            }
        }

        public CDocument GetFileData(CFile manual)
        {
            return null;
        }

        /// <summary>
        /// Returns the first document whose Filename matches exactly, case included. Entries
        /// repeated per related product share a filename, so only the first of them is returned.
        /// </summary>
        public CDocument GetDocument(string filename)
        {
            foreach (CDocument doc in Documents)
            {
                if (doc.Filename == filename) { return doc; }
            }
            return null;
        }

        /// <summary>
        /// One more than the highest document ID, or 1 when the list is empty or every ID is below
        /// 0. IDs 4 and 2 give 5.
        /// </summary>
        public int GetLNextDocID()
        {
            int id = 0;
            foreach(CDocument doc in Documents)
            {
                if (doc.ID >= id) {id = doc.ID;}
            }

            return id + 1;
        }

        public void LoadLibraryXML2()
        {
        }   



        #region Build Library lists

        /// <summary>
        /// Parses Catalog.xml in three passes over the same navigator: categories, then products,
        /// then documents. Any exception, such as malformed XML or an unparsable document Date,
        /// stops the remaining passes but keeps what was already added. Linking still runs on that
        /// partial data.
        /// </summary>
        private void LoadLibraryXML()
        {
            #region Check user catalog file
            string filename = ConfigData.LocalCatalogPath + "\\Catalog.xml";
            if (!File.Exists(filename)) { return; }
            #endregion

            try
            {
                XPathDocument doc;
                XPathNavigator nav;
                XPathNodeIterator NodeIter;
                XPathExpression expr;

                // The true argument lets the reader pick the encoding from a byte order mark.
                using (StreamReader fileReader = new StreamReader(filename, true))
                {
                    doc = new XPathDocument(fileReader);
                    nav = doc.CreateNavigator();

                    // Each section is a container element holding row elements of the same name,
                    // as DownloadLibrary writes them. This finds the container, and the helper
                    // selects the rows inside it.
                    expr = nav.Compile("Catalog/Categories");
                    NodeIter = nav.Select(expr);
                    while (NodeIter.MoveNext())
                    {
                        LoadCatalogXML_Categories(NodeIter);
                    }

                    expr = nav.Compile("Catalog/Products");
                    NodeIter = nav.Select(expr);
                    while (NodeIter.MoveNext())
                    {
                        LoadCatalogXML_Products(NodeIter);
                    }
                    expr = nav.Compile("Catalog/Documents");
                    NodeIter = nav.Select(expr);
                    while (NodeIter.MoveNext())
                    {
                        LoadCatalogXML_Document(NodeIter);
                    }
                }
            }
            catch { }

            // Runs after all three passes because it looks up each document's product in Products.
            LoadCatalogXML_ProcessDocuments();
        }
        
        /// <summary>
        /// Adds a category only when it has a nonzero ID and non-empty company and category names;
        /// others are dropped silently.
        /// </summary>
        private void LoadCatalogXML_Categories(XPathNodeIterator NodeIter0)
        {
            XPathNavigator nav0 = NodeIter0.Current.Clone();
            XPathExpression expr = nav0.Compile("Categories");
            XPathNodeIterator NodeIter = nav0.Select(expr);

            while (NodeIter.MoveNext())
            {
                string categoryName = "";
                string companyName = "";
                int id;

                // The ID text is parsed as a number and cast to int, so "12" gives 12 and
                // fractions are truncated toward zero. A missing attribute reads as an empty
                // string, fails to parse and becomes 0, which rejects the row.
                try { id = (int)Convert.ToDouble(NodeIter.Current.GetAttribute("ID", NodeIter.Current.NamespaceURI)); }
                catch { id = 0; }

                // Company Name
                companyName = NodeIter.Current.GetAttribute("CompanyName", NodeIter.Current.NamespaceURI);

                // Category Name
                categoryName = NodeIter.Current.GetAttribute("CategoryName", NodeIter.Current.NamespaceURI);

                // Error Check
                if (id != 0 && companyName.Length > 0 && categoryName.Length > 0)
                {
                    CProdCategory productCategory = new CProdCategory();
                    productCategory.ID = id;
                    productCategory.CompanyName = companyName;
                    productCategory.CategoryName = categoryName;
                    ProdCategorys.Add(productCategory);
                }
            }
        }

        /// <summary>
        /// Keeps a product only when ID and CategoryID are nonzero and both ProdutType and
        /// ProdutName are non-empty. The attribute names must match the ones
        /// DownloadLibrary_Products writes.
        /// </summary>
        private void LoadCatalogXML_Products(XPathNodeIterator NodeIter0)
        {
            XPathNavigator nav0 = NodeIter0.Current.Clone();
            XPathExpression expr = nav0.Compile("Products");
            XPathNodeIterator NodeIter = nav0.Select(expr);

            while (NodeIter.MoveNext())
            {
                int id;
                int categoryID;
                string productType;
                string productName;

                try { id = (int)Convert.ToDouble(NodeIter.Current.GetAttribute("ID", NodeIter.Current.NamespaceURI)); }
                catch { id = 0; }

                // CategoryID is not checked against ProdCategorys here, so a product is kept even
                // when no such category was loaded.
                try { categoryID = (int)Convert.ToDouble(NodeIter.Current.GetAttribute("CategoryID", NodeIter.Current.NamespaceURI)); }
                catch { categoryID = 0; }

                // Model Number or Name
                productType = NodeIter.Current.GetAttribute("ProdutType", NodeIter.Current.NamespaceURI);
                
                // Product Name
                productName = NodeIter.Current.GetAttribute("ProdutName", NodeIter.Current.NamespaceURI);
                
                // Error Check
                if (id != 0 && categoryID != 0 && productType.Length > 0 && productName.Length > 0)
                {
                    CProduct product = new CProduct();
                    product.ID = id;
                    product.CategoryID = categoryID;
                    product.ProdutType = productType;
                    product.ProdutName = productName;
                    Products.Add(product);
                }
            }
        }
        
        /// <summary>
        /// Reads every Documents row and keeps one only with a nonzero ID and non-empty Filename,
        /// Name and relatedProds; ProductID may be 0. Building each entry checks its file on disk,
        /// which adds to MissingFiles or OutOfDateFiles before the entry itself is added.
        /// </summary>
        private void LoadCatalogXML_Document(XPathNodeIterator NodeIter0)
        {
            XPathNavigator nav0 = NodeIter0.Current.Clone();
            XPathExpression expr = nav0.Compile("Documents");
            XPathNodeIterator NodeIter = nav0.Select(expr);

            while (NodeIter.MoveNext())
            {
                int id;
                int prodID;
                string date;
                int size;
                string type;
                
                string docType;
                string filename;
                string name;
                string relatedProds;
                string sRev = "0";

                #region Getting attributes
                // When rev is absent, GetAttribute returns an empty string rather than throwing,
                // so Rev can be empty. The "0" applies only if the call throws.
                try {
                    sRev = NodeIter.Current.GetAttribute("rev", NodeIter.Current.NamespaceURI);
                }
                catch { sRev = "0"; }

                try  {
                    id = (int)Convert.ToDouble (NodeIter.Current.GetAttribute("ID", NodeIter.Current.NamespaceURI));
                }
                catch { id = 0;   }

                try {
                    prodID = (int)Convert.ToDouble(NodeIter.Current.GetAttribute("ProductID", NodeIter.Current.NamespaceURI));
                }
                catch { prodID = 0;    }

                // Date stays as text; it is parsed only in LoadCatalogXML_Image, using US
                // formatting.
                date = NodeIter.Current.GetAttribute("Date", NodeIter.Current.NamespaceURI);

                // DownloadLibrary writes Size as the fixed text 100.
                try {
                    size = (int)Convert.ToDouble(NodeIter.Current.GetAttribute("Size", NodeIter.Current.NamespaceURI));
                }
                catch { size = 0;  }

                type = NodeIter.Current.GetAttribute("FileType", NodeIter.Current.NamespaceURI);
                docType = NodeIter.Current.GetAttribute("DocType", NodeIter.Current.NamespaceURI);
                filename = NodeIter.Current.GetAttribute("Filename", NodeIter.Current.NamespaceURI);
                name = NodeIter.Current.GetAttribute("Name", NodeIter.Current.NamespaceURI);
                relatedProds = NodeIter.Current.GetAttribute("relatedProds", NodeIter.Current.NamespaceURI);
                #endregion

                // Error Check
                if (id != 0 && filename.Length > 0 && name.Length > 0 && relatedProds.Length > 0)
                {
                    CDocument doc = new CDocument();
                    doc.ID = id;
                    doc.ProductID = prodID;
                    doc.Date = date;
                    doc.Size = size;

                    doc.FileType = type;
                    doc.DocType = docType;
                    doc.Filename = filename;
                    doc.Name = name;
                    // Image is the status image index: 0 when the file is current, 1 when missing,
                    // 3 on a timestamp mismatch, 4 when the path is rejected.
                    doc.Image = LoadCatalogXML_Image(filename, date);
                    doc.Rev = sRev;
                    Documents.Add(doc);
                }
            }
        }

        /// <summary>
        /// Links every document after loading. DocCategory gets a DocType index, and ProdCategory
        /// gets the category of its product, or -1 when the ProductID matches no product.
        /// </summary>
        private void LoadCatalogXML_ProcessDocuments()
        {
            foreach (CDocument doc in Documents) {
                doc.DocCategory = LoadCatalogXML_ProcessDocuments(doc);
                doc.ProdCategory = LoadCatalogXML_ProcessDocuments(doc.ProductID);
            }
        }

        /// <summary>
        /// Returns the ID of the DocCategory with the same DocType, adding one when none exists.
        /// New IDs equal the list count before adding, so types seen in the order Manual, Sheet,
        /// Manual get 0, 1, 0. The comparison is exact, so types differing only in case get
        /// separate IDs.
        /// </summary>
        private int LoadCatalogXML_ProcessDocuments(CDocument document)
        {
            foreach (CDocCategory docCategory in DocCategorys) {
                if (docCategory.DocType == document.DocType) { return docCategory.ID; }
            }
            
            // New item so add
            CDocCategory newDocCategory = new CDocCategory();
            newDocCategory.DocType = document.DocType;
            newDocCategory.ID = DocCategorys.Count;
            DocCategorys.Add(newDocCategory);
            return newDocCategory.ID;
        }

        /// <summary>
        /// Returns the CategoryID of the first product with the ID; later duplicates are ignored.
        /// </summary>
        private int LoadCatalogXML_ProcessDocuments(int productID)
        {
            foreach (CProduct product in Products) {
                if (product.ID == productID) { return product.CategoryID;  }
            }

            return -1;
        }

        /// <summary>
        /// Checks the local copy of a catalog file and returns its status image index, recording
        /// missing and out-of-date files along the way. The local path is LocalCatalogPath joined
        /// to the catalog filename with a backslash.
        /// </summary>
        private int LoadCatalogXML_Image(string filename, string date)
        {
            string file = ConfigData.LocalCatalogPath + "\\" + filename;
            FileInfo fInfo;

            // FileInfo rejects some path texts, such as ones with invalid characters. Those return
            // 4 and are recorded in neither list.
            try { fInfo = new FileInfo(file); }
            catch { return 4; }

            #region File does not exist
            // A missing file returns 1 before any date parsing, so a bad Date on a missing file
            // raises no error.
            if (!fInfo.Exists) // File missing on local machine
            {
                CFile fileMissing = new CFile();
                fileMissing.Name = filename;
                fileMissing.Path = filename;
                fileMissing.Time = date;
                MissingFiles.Add(fileMissing);
                return 1;
            }   
            #endregion

            #region Time Persission Checks
            CultureInfo enUs = new CultureInfo("en-US");

            // Parsed as en-US regardless of the machine's culture, the same way
            // DownloadLibrary_Documents parses subdate. An unparsable Date throws out of this
            // method and ends LoadLibraryXML's passes.
            DateTime databaseFileTime = Convert.ToDateTime(date, enUs);
            // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds, truncated toward
            // zero. A catalog time of 10:00:05 against a file written at 10:00:02 gives 3 and
            // counts as out of date; 10:00:03 gives 2 and passes. Both times are compared without
            // any time zone conversion.
            long databaseSortTime = (databaseFileTime.Ticks - fInfo.LastWriteTime.Ticks)/10000000;
            if ( databaseSortTime < -2 || databaseSortTime > 2)   // 2 is default setting, can adjust for shared time, CET makes a difference
            {
                CFile outOfDateFile = new CFile();
                outOfDateFile.Name = filename;
                outOfDateFile.Path = file;
                outOfDateFile.Time = date;
                OutOfDateFiles.Add(outOfDateFile);
                return 3;
            }
            #endregion

            return 0;
        }


        /// <summary>
        /// Places one document under company, category, model (ProdutType), document type and name
        /// nodes. At each level a node with matching text is reused, and the rest are created. The
        /// document's product and that product's category must both be loaded, since neither lookup
        /// result is checked for null before use.
        /// </summary>
        private void DisplayLibrary_Sort0(TreeControl tc_Tree, CDocument document)
        {
            #region Gets all information for document
            CProduct product = GetProduct(document.ProductID);
            CProdCategory category = GetCategory(product.CategoryID);
            #endregion

            #region Variable Declartions
            Node comNode = null;
            Node catNode = null;
            Node proNode = null;
            Node docNode = null;
            Node fileNode = null;
            #endregion

            #region At the corporation Product Category
            foreach (Node node in tc_Tree.Nodes)
            {
                if (node.Text == category.CompanyName)
                {
                    comNode = node;
                    break;
                }
            }

            // Company nodes are appended unsorted and expanded. Lower levels go through AddNode,
            // which keeps siblings in text order.
            if (comNode == null)
            {
                comNode = new Node(category.CompanyName);
                comNode.Tag = "";
                comNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                comNode.Expand();
                tc_Tree.Nodes.Add(comNode);
            }
            #endregion

            #region At the category level
            foreach (Node node in comNode.Nodes)
            {
                if (node.Text == category.CategoryName)
                {
                    catNode = node;
                    break;
                }
            }

            if (catNode == null)
            {
                catNode = new Node(category.CategoryName);
                catNode.Tag = "";
                catNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(comNode, catNode);
            }
            #endregion

            #region At the product level
            string modelName = product.ProdutType;

            // Find product
            foreach (Node node in catNode.Nodes)
            {
                if (node.Text == modelName)
                {
                    proNode = node;
                    break;
                }
            }

            // Create product
            if (proNode == null)
            {
                proNode = new Node(modelName);
                proNode.Tag = "";
                proNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(catNode, proNode);
            }
            #endregion

            #region At the doc category level
            foreach (Node node in proNode.Nodes)
            {
                if (node.Text == document.DocType)
                {
                    docNode = node;
                    break;
                }
            }

            if (docNode == null)
            {
                docNode = new Node(document.DocType);
                docNode.Tag = "";
                docNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(proNode, docNode);
            }
            #endregion

            #region At the doc category level
            foreach (Node node in docNode.Nodes)
            {
                if (node.Text == document.Name)
                {
                    fileNode = node;
                    break;
                }
            }

            // A name already present under the same type node is not added again, so only the
            // first document with that name appears. The leaf's Tag holds the Filename, and its
            // image comes from il_Status, which DisplayLibrary must have set.
            if (fileNode == null)
            {
                fileNode = new Node(document.Name);
                fileNode.Tag = document.Filename;
                fileNode.Image = il_Status.Images[document.Image];
                AddNode(docNode, fileNode);
            }
            #endregion
        }

        /// <summary>
        /// Same placement with the model at the root, then document type, then name.
        /// </summary>
        private void DisplayLibrary_Sort1(TreeControl tc_Tree, CDocument document)
        {
            #region Gets all information for document
            CProduct product = GetProduct(document.ProductID);
            CProdCategory category = GetCategory(product.CategoryID);
            #endregion

            #region Variable Declartions
            Node comNode = null;
            Node docNode = null;
            Node fileNode = null;
            #endregion

            string modelName = product.ProdutType;

            // Find product
            foreach (Node node in tc_Tree.Nodes)
            {
                if (node.Text == modelName)
                {
                    docNode = node;
                    break;
                }
            }

            // Create product
            if (docNode == null)
            {
                docNode = new Node(modelName);
                docNode.Tag = "";
                docNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(tc_Tree.Nodes, docNode);
            }


            #region At the doc category level
            foreach (Node node in docNode.Nodes)
            {
                if (node.Text == document.DocType)
                {
                    comNode = node;
                    break;
                }
            }

            if (comNode == null)
            {
                comNode = new Node(document.DocType);
                comNode.Tag = "";
                comNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(docNode, comNode);
            }
            #endregion


            #region At the doc category level
            foreach (Node node in comNode.Nodes)
            {
                if (node.Text == document.Name)
                {
                    fileNode = node;
                    break;
                }
            }

            if (fileNode == null)
            {
                fileNode = new Node(document.Name);
                fileNode.Tag = document.Filename;
                fileNode.Image = il_Status.Images[document.Image];
                AddNode(comNode, fileNode);
            }
            #endregion
        }
        
        /// <summary>
        /// Same placement with the document type at the root, then model, then name.
        /// </summary>
        private void DisplayLibrary_Sort2(TreeControl tc_Tree, CDocument document)
        {
            #region Gets all information for document
            CProduct product = GetProduct(document.ProductID);
            CProdCategory category = GetCategory(product.CategoryID);
            #endregion

            #region Variable Declartions
            Node prodCatNode = null;
            Node modelNode = null;
            Node fileNode = null;
            #endregion

            #region At the doc category level
            foreach (Node node in tc_Tree.Nodes)
            {
                if (node.Text == document.DocType)
                {
                    prodCatNode = node;
                    break;
                }
            }

            if (prodCatNode == null)
            {
                prodCatNode = new Node(document.DocType);
                prodCatNode.Tag = "";
                prodCatNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(tc_Tree.Nodes, prodCatNode);
            }
            #endregion

            string modelName = product.ProdutType;

            // Find product
            foreach (Node node in prodCatNode.Nodes)
            {
                if (node.Text == modelName)
                {
                    modelNode = node;
                    break;
                }
            }

            // Create product
            if (modelNode == null)
            {
                modelNode = new Node(modelName);
                modelNode.Tag = "";
                modelNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(prodCatNode.Nodes, modelNode);
            }

            #region At the doc category level
            foreach (Node node in modelNode.Nodes)
            {
                if (node.Text == document.Name)
                {
                    fileNode = node;
                    break;
                }
            }

            if (fileNode == null)
            {
                fileNode = new Node(document.Name);
                fileNode.Tag = document.Filename;
                fileNode.Image = il_Status.Images[document.Image];
                AddNode(modelNode, fileNode);
            }
            #endregion
        }

        /// <summary>
        /// Same placement with the category at the root, then model, document type and name.
        /// </summary>
        private void DisplayLibrary_Sort3(TreeControl tc_Tree, CDocument document)
        {
            #region Gets all information for document
            CProduct product = GetProduct(document.ProductID);
            CProdCategory category = GetCategory(product.CategoryID);
            #endregion

            #region Variable Declartions
            Node catNode = null;
            Node modelNode = null;
            Node docNode = null;
            Node fileNode = null;
            #endregion

            #region At the category level
            foreach (Node node in tc_Tree.Nodes)
            {
                if (node.Text == category.CategoryName)
                {
                    catNode = node;
                    break;
                }
            }

            if (catNode == null)
            {
                catNode = new Node(category.CategoryName);
                catNode.Tag = "";
                catNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(tc_Tree.Nodes, catNode);
            }
            #endregion

            #region At the product level
            string modelName = product.ProdutType;

            // Find product
            foreach (Node node in catNode.Nodes)
            {
                if (node.Text == modelName)
                {
                    modelNode = node;
                    break;
                }
            }

            // Create product
            if (modelNode == null)
            {
                modelNode = new Node(modelName);
                modelNode.Tag = "";
                modelNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(catNode, modelNode);
            }
            #endregion

            #region At the doc category level
            foreach (Node node in modelNode.Nodes)
            {
                if (node.Text == document.DocType)
                {
                    docNode = node;
                    break;
                }
            }

            if (docNode == null)
            {
                docNode = new Node(document.DocType);
                docNode.Tag = "";
                docNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                AddNode(modelNode, docNode);
            }
            #endregion

            #region At the doc category level
            foreach (Node node in docNode.Nodes)
            {
                if (node.Text == document.Name)
                {
                    fileNode = node;
                    break;
                }
            }

            if (fileNode == null)
            {
                fileNode = new Node(document.Name);
                fileNode.Tag = document.Filename;
                fileNode.Image = il_Status.Images[document.Image];
                AddNode(docNode, fileNode);
            }
            #endregion
        }
        
        /// <summary>
        /// First product with the ID, or null. Callers that dereference the result rely on the ID
        /// being loaded.
        /// </summary>
        private CProduct GetProduct(int productID)
        {
            foreach (CProduct product in Products)
            {
                if (product.ID == productID) { return product; }
            }
            return null;
        }

        /// <summary>
        /// First category with the ID, or null.
        /// </summary>
        private CProdCategory GetCategory(int categoryID)
        {
            foreach (CProdCategory category in ProdCategorys)
            {
                if (category.ID == categoryID) { return category; }
            }
            return null;
        }

        /// <summary>
        /// Writes one line per display flag in the form +Name  :True, which OpenDisplayStatus
        /// splits at the first colon. FileMode.Create truncates any existing file. The folder must
        /// already exist, or the FileStream constructor throws.
        /// </summary>
        private void SaveDisplayStatus()
        {
            string filename = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Brivelor Home Systems\\gToolsLibrary\\gTools\\DisplayStatus.cfg";
            FileStream fileHandle = new FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            StreamWriter configFile = new StreamWriter(fileHandle);

            configFile.BaseStream.Seek(0x00000000, SeekOrigin.Begin);
            foreach (CDisplayStatus status in DocTypeDisplayStatus)
            {
                configFile.WriteLine("+{0}  :{1}", status.Name, status.Status.ToString());
            }
            configFile.Flush();
            fileHandle.Close();
        }

        /// <summary>
        /// Reads lines starting with + back into DocTypeDisplayStatus and ignores other lines. For
        /// +Manual  :True the colon is at index 9, so the value is True and the name is the eight
        /// characters after the +, trimmed to Manual. A value Convert.ToBoolean cannot read throws,
        /// and the exception is caught neither here nor in Load.
        /// </summary>
        private void OpenDisplayStatus()
        {
            // Cleared first, so a reload replaces flags rather than merging them. A missing file
            // leaves the list empty, and every type then shows as checked.
            DocTypeDisplayStatus.Clear();

            string filename = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Brivelor Home Systems\\gToolsLibrary\\gTools\\DisplayStatus.cfg";
            if (!System.IO.File.Exists(filename))
            {
                return;
            }

            System.IO.FileStream fileHandle = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.StreamReader configFile = new System.IO.StreamReader(fileHandle, Encoding.Default);

            configFile.BaseStream.Seek(0, SeekOrigin.Begin);
            while (true)
            {
                string configLine = configFile.ReadLine();
                if (configLine == null) { break;  }

                if (configLine.StartsWith("+"))
                {
                    bool value = Convert.ToBoolean(configLine.Substring(configLine.IndexOf(":") + 1));
                    string name = configLine.Substring(1, configLine.IndexOf(":") - 1).Trim();
                    SetDocTypeDisplay(name, value);
                }
            }

            fileHandle.Close();
        }

        /// <summary>
        /// Updates the flag for a matching name or appends a new one, so a name repeated in the
        /// file keeps its last value.
        /// </summary>
        private void SetDocTypeDisplay(string company, bool status)
        {
            foreach (CDisplayStatus dst in DocTypeDisplayStatus)
            {
                if (dst.Name == company)
                {
                    dst.Status = status;
                    return;
                }
            }

            CDisplayStatus newDST = new CDisplayStatus(company);
            newDST.Status = status;
            DocTypeDisplayStatus.Add(newDST);
        }

        /// <summary>
        /// Types with no saved flag default to shown.
        /// </summary>
        private bool GetDocTypeDisplay(string category)
        {
            foreach(CDisplayStatus cat in DocTypeDisplayStatus)
            {
                if (cat.Name == category) { return cat.Status; }
            }
            return true;
        }

        private void AddNode(Node tc_BaseNode, Node tc_NewNode)
        {
            AddNode(tc_BaseNode.Nodes, tc_NewNode);
        }

        /// <summary>
        /// Inserts the node before the first sibling whose text compares equal or greater, so
        /// siblings stay in String.Compare order when all of them were added this way. With
        /// siblings Alpha and Delta, Beta compares above Alpha and below Delta, so it goes in at
        /// position 1. With no siblings, or none greater, the node is appended. An equal text is
        /// placed ahead of the existing node, not merged.
        /// </summary>
        private void AddNode(NodeCollection baseNodes, Node tc_NewNode)
        {
            int pos = -1;
            bool inserted = false;
            foreach (Node baseNode in baseNodes)
            {
                pos++;
                // String.Compare is culture-sensitive and returns a negative, zero or positive
                // number, so < 1 means less than or equal. The loop breaks right after Insert,
                // before enumeration continues over the changed collection.
                if (String.Compare(tc_NewNode.Text, baseNode.Text) < 1)
                {
                    baseNodes.Insert(pos, tc_NewNode);
                    inserted = true;
                    break;
                }
            }

            if (pos >= 0 && inserted) { return; }
            baseNodes.Add(tc_NewNode);
        }


        /// <summary>
        /// Lower-cases the input before the list scan, so PDF, pdf and Pdf all match the lower-case
        /// entry.
        /// </summary>
        private bool IsValidExtension(string updateFileType)
        {
            string testExt = updateFileType.ToLower();
            foreach (string ext in ValidFileExtensions)
            {
                if (testExt == ext) { return true; }
            }
            return false;
        }


        #endregion

        #region Filters
        /// <summary>
        /// Recomputes Filtered for every document from the current filter tree; true means hidden.
        /// </summary>
        private void SetDocFilters()
        {
            foreach (CDocument doc in Documents) { doc.Filtered = IsFiltered(doc, true); }
        }

        /// <summary>
        /// Hides any document whose FileType is not exactly PDF, case included. Otherwise, with a
        /// filter tree set, a document shows when its type's node is checked and is hidden when
        /// unchecked. A document shows when its type has no node or when no filter tree is set.
        /// </summary>
        private bool IsFiltered(CDocument doc, bool filter)
        {
            if (doc.FileType != "PDF") { return true; }
            if (tc_ManualFilter == null) { return false; }

            if (filter)
            {
                foreach (Node node in tc_ManualFilter.Nodes)
                {
                    if (node.Text == doc.DocType)
                    {
                        // Checked means show, so we do not filter
                        if (node.Checked) { return false; }
                        else { return true; }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when any file is missing or out of date.
        /// </summary>
        public bool AnyMissingFiles()
        {
            if (MissingFiles.Count > 0 || OutOfDateFiles.Count > 0) { return true; }
            return false;
        }
        
        /// <summary>
        /// Adds a checked child for each missing file, then each out-of-date file, skipping names
        /// already among the node's children. A file in both lists, or added by an earlier call,
        /// therefore appears once. Each child's Tag ends up as the catalog Date text.
        /// </summary>
        public void DisplayMissingFiles(Node node)
        {
            foreach (CFile file in MissingFiles)
            {
                if (AlreadyInTree(node, file.Name)) { continue; }

                Node newNode = new Node(file.Name);
                newNode.Tag = file.Time;
                newNode.CheckStates = NodeCheckStates.TwoStateCheck;
                newNode.Checked = true;
                node.Nodes.Add(newNode);
            }
            foreach (CFile file in OutOfDateFiles)
            {
                if (AlreadyInTree(node, file.Name)) { continue; }

                Node newNode = new Node(file.Name);
                newNode.Tag = file;
                newNode.Tag = file.Time;
                newNode.CheckStates = NodeCheckStates.TwoStateCheck;
                newNode.Checked = true;
                node.Nodes.Add(newNode);
            }
            
            // With no children the node is hidden. Otherwise the child count is appended to its
            // current text, so a node reading X becomes X  ( 3 ) for three children.
            if (node.Nodes.Count < 1)
            {
                node.Visible = false;
            }
            else
            {                
                node.Text += "  ( " + node.Nodes.Count + " )";
            }
        }
        #endregion //Filters

        #region Maintenance Support

        /// <summary>
        /// Appends each company name not already in the box. The box is not cleared, so existing
        /// items stay and a company shared by several categories is added once.
        /// </summary>
        public void Maintenance_LoadCompanies(ComboBox box)
        {
            bool present;
            foreach (CProdCategory CProdCategory in ProdCategorys)
            {
                present = false;
                foreach (string comp in box.Items) { if (CProdCategory.CompanyName == comp) { present = true; } }
                if (!present)
                {
                    box.Items.Add(CProdCategory.CompanyName);
                }
            }
        }

        /// <summary>
        /// Appends the category names of the selected company that are not already present. With
        /// header set, each item is prefixed by the category ID, so ID 5 named Amps becomes
        /// &lt;5&gt;   Amps. The duplicate check compares the prefixed text, so the same name under
        /// two IDs gives two items.
        /// </summary>
        public void Maintenance_LoadCategories(ComboBox box, string selectedCompany, bool header)
        {
            bool present;
            string str;
            foreach (CProdCategory CProdCategory in ProdCategorys)
            {
                str = "";
                if (header) { str = "<" + CProdCategory.ID.ToString() + ">" + "   "; }

                if (CProdCategory.CompanyName == selectedCompany)
                {
                    present = false;
                    foreach (string comp in box.Items) { if (str + CProdCategory.CategoryName == comp) { present = true; } }
                    if (!present)
                    {
                        box.Items.Add(str + CProdCategory.CategoryName);
                    }
                }
            }
        }

        /// <summary>
        /// Adds each document once, by name, as "<ID>   Name   <DocType>".
        /// </summary>
        public void Maintenance_LoadDocuments(ListBox box)
        {
            // Documents are stored once per related product under the same ID, so grouping by ID
            // and keeping the first entry collapses those copies. The box is not cleared
            // beforehand.
            foreach (CDocument doc in Documents.GroupBy(d => d.ID).Select(g => g.First()).OrderBy(d => d.Name))
            {
                box.Items.Add("<" + doc.ID.ToString() + ">" + "   " + doc.Name + "   <" + doc.DocType + ">");
            }
        }

        /// <summary>
        /// Appends each product of category id as &lt;ID&gt;   ProdutType   &lt;ProdutName&gt;,
        /// skipping text already in the box. Product 12 of type X100 named Mixer reads &lt;12&gt;
        /// X100   &lt;Mixer&gt;.
        /// </summary>
        public void Maintenance_LoadProducts(ComboBox box, int id)
        {
            bool present;
            foreach (CProduct product in Products)
            {
                if (id == product.CategoryID)
                {
                    present = false;
                    foreach (string comp in box.Items) { if ("<" + product.ID.ToString() + ">" + "   " + product.ProdutType + "   <" + product.ProdutName + ">" == comp) { present = true; } }
                    if (!present)
                    {
                        box.Items.Add("<" + product.ID.ToString() + ">" + "   " + product.ProdutType + "   <" + product.ProdutName + ">");
                    }
                }
            }
        }

        /// <summary>
        /// Same text and duplicate check as the combo box overload, applied to the tree's root
        /// nodes; the tree is not cleared.
        /// </summary>
        public void Maintenance_LoadProducts(TreeControl tree, int id)
        {
            bool present;
            foreach (CProduct product in Products)
            {
                if (id == product.CategoryID)
                {
                    present = false;
                    foreach (Node node in tree.Nodes) { if("<" + product.ID.ToString() + ">" + "   " + product.ProdutType + "   <" + product.ProdutName + ">" == node.Text) { present = true; } }
                    if (!present)
                    {
                        Node nd = new Node("<" + product.ID.ToString() + ">" + "   " + product.ProdutType + "   <" + product.ProdutName + ">");
                        tree.Nodes.Add(nd);
                    }
                }
            }
        }
        #endregion

        #region Sorting Libraries different ways   

        /// <summary>
        /// Adds one root node per DocType, in the order the types first appear in Documents, and
        /// fills each with document leaves from the inner query.
        /// </summary>
        private void SortByCategoryType(TreeControl tc_Tree)
        {
            // Establish component groups
            var docTypeGroups = from allDoc in Documents
                                    group allDoc by allDoc.DocType into g
                                    select new {
                                        key = g.Key,
                                        subGroupDoc = from doc in Documents
                                            orderby doc.Name
                                            select new {doc.Name, doc.Filename, doc.Image} }; 
              
            // Create lists/library
            foreach (var type in docTypeGroups)
            {
                Node typeNode = new Node(type.key.ToString());
                tc_Tree.Nodes.Add(typeNode);

                foreach (var doc in type.subGroupDoc)
                {
                    Node libNode = new Node(doc.Name);
                    libNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                    libNode.Tag = doc.Filename;
                    libNode.Image = il_Status.Images[doc.Image];
                    typeNode.Nodes.Add(libNode);
                }
            }
        }

        /// <summary>
        /// Lists one root node per product that has at least one document, ordered by ProdutType,
        /// with its documents underneath. Filters are cleared first, so every document with a .pdf
        /// Filename shows whatever the filter tree says.
        /// </summary>
        private void SortByModel(TreeControl tc_Tree)
        {
            tc_Tree.Nodes.Clear();
            foreach (CDocument doc in Documents) { doc.Filtered = false; }

            // Grouping by ProductID and then joining to Products drops documents whose product is
            // not loaded and gives one row per product.
            var productGroups = from doc in ((from allDoc in Documents 
                                              group allDoc by allDoc.ProductID into g
                                              select g).Join(Products, g => g.Key, product => product.ID, 
                                              (g, product) => new {g, product}))
                                              orderby doc.product.ProdutType
                                              select new {doc.product.ProdutType, doc.product.ID, doc.product.CategoryID};

            // Insert all products into sorted categories...serially
            int index = 0;

            // Products whose ProdutType starts with g! are inserted at a running index, so they
            // collect at the top in sorted order while the rest are appended below. For sorted
            // types A1, g!B, g!C, Z9 the tree ends as g!B, g!C, A1, Z9.
            foreach (var product in productGroups) 
            {
                Node prodNode = new Node(product.ProdutType);
                prodNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);

                if (product.ProdutType.StartsWith("g!")) {
                    if (index < tc_Tree.Nodes.Count) {
                        tc_Tree.Nodes.Insert(index, prodNode);
                    } else {
                        tc_Tree.Nodes.Add(prodNode);
                    }
                    index++;
                } else {
                    tc_Tree.Nodes.Add(prodNode); 
                }
                // The product's CategoryID matches the ProdCategory its documents copied at load,
                // so GetCategories finds them.
                GetCategories(prodNode, product.CategoryID, product.ID);
            }
        }

        /// <summary>
        /// Category, then model, then document type. Only documents left unfiltered by
        /// SetDocFilters are grouped, and GetCategories then adds only those unfiltered documents
        /// for that product and category.
        /// </summary>
        private void SortByProductType(TreeControl tc_Tree)
        {
            tc_Tree.Nodes.Clear();
            // Filters must be set before the query, which reads each document's Filtered flag.
            SetDocFilters();

            // The join drops documents whose ProdCategory matches no loaded category, including
            // the -1 given when a product is missing. Within a category, documents are grouped by
            // ProductID and joined to Products, so each model appears once, sorted by ProdutType.
            var productCategoryGroups = from doc in ((from allDoc in Documents
                                        where allDoc.Filtered == false
                                        group allDoc by allDoc.ProdCategory into g
                                        select g).Join(ProdCategorys, g => g.Key, prodCategory => prodCategory.ID,
                                        (g, prodCategory) => new{g, prodCategory}))
                                        orderby doc.prodCategory.CategoryName ascending
                                        select
                                         new
                                         {
                                             CategoryName = doc.prodCategory.CategoryName,
                                             prodCategoryID = doc.prodCategory.ID,
                                             SubGroups =
                                             from prod in ((from gProdType in doc.g
                                                            group gProdType by gProdType.ProductID into g2
                                                            select g2).Join(Products, g2 => g2.Key, product => product.ID,
                                                            (g2, product) => new { g2, product }))
                                             orderby prod.product.ProdutType
                                             select new
                                             {
                                                 ProdutType = prod.product.ProdutType,
                                                 productID = prod.product.ID
                                             }
                                         };



            // Insert all products into sorted categories...serially
            foreach (var category in productCategoryGroups)
            {
                Node catNode = new Node(category.CategoryName);
                catNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                tc_Tree.Nodes.Add(catNode);

                foreach (var product in category.SubGroups)
                {
                    Node prodNode = new Node(product.ProdutType);
                    prodNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                    catNode.Nodes.Add(prodNode);
                    GetCategories(prodNode, category.prodCategoryID, product.productID);
                }
            }
        }

        /// <summary>
        /// Same grouping limited to one company's categories. Each model node shows its ID, as X100
        /// &lt;12&gt;, and carries the ID in Tag. If DisplayLibrary has not run, no filter tree is
        /// set, so every PDF document shows and leaves get no image.
        /// </summary>
        public void SortByProductType(TreeControl tc_Tree, string companyName)
        {
            tc_Tree.Nodes.Clear();
            SetDocFilters();

            var productCategoryGroups = from doc in ((from allDoc in Documents
                                                      where allDoc.Filtered == false
                                                      group allDoc by allDoc.ProdCategory into g
                                                      select g).Join(ProdCategorys, g => g.Key, prodCategory => prodCategory.ID,
                                                      (g, prodCategory) => new { g, prodCategory }))
                                        where doc.prodCategory.CompanyName == companyName
                                        orderby doc.prodCategory.CategoryName ascending
                                        select
                                         new
                                         {
                                             CategoryName = doc.prodCategory.CategoryName,
                                             prodCategoryID = doc.prodCategory.ID,
                                             SubGroups =
                                             from prod in ((from gProdType in doc.g
                                                            group gProdType by gProdType.ProductID into g2
                                                            select g2).Join(Products, g2 => g2.Key, product => product.ID,
                                                            (g2, product) => new { g2, product }))
                                             orderby prod.product.ProdutType
                                             select new
                                             {
                                                 ProdutType = prod.product.ProdutType,
                                                 productID = prod.product.ID
                                             }
                                         };



            // Insert all products into sorted categories...serially
            foreach (var category in productCategoryGroups)
            {
                Node catNode = new Node(category.CategoryName);
                catNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                tc_Tree.Nodes.Add(catNode);

                foreach (var product in category.SubGroups)
                {
                    Node prodNode = new Node(product.ProdutType + "  <" + product.productID.ToString() + ">");
                    prodNode.Tag = product.productID;
                    prodNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                    catNode.Nodes.Add(prodNode);
                    GetCategories(prodNode, category.prodCategoryID, product.productID);
                }
            }
        }

        /// <summary>
        /// Adds document leaves under the model node for one product and category. Only documents
        /// whose Filename ends in .pdf, in any case, and that are not filtered are included.
        /// Products with no such documents add nothing.
        /// </summary>
        private void GetCategories(Node node, int productCat, int product)
        {
            #region Sort Documents
            // Groups are ordered by DocType. Each group's inner query repeats the full filter for
            // the product, so the check below keeps only documents of that group's type.
            var docCategoryGroups = from allDoc in Documents
                                    where allDoc.ProductID == product && allDoc.ProdCategory == productCat && allDoc.Filename.ToLower().EndsWith(".pdf") && allDoc.Filtered == false
                                    orderby allDoc.DocType
                                    group allDoc by allDoc.DocType into g
                                    select new
                                    {
                                        key = g.Key,
                                        subGroupDoc = from doc in Documents
                                                      where doc.ProductID == product && doc.ProdCategory == productCat && doc.Filename.ToLower().EndsWith(".pdf") && doc.Filtered == false
                                                      select new { doc.Name, doc.Filename, doc.Image, doc.DocType, doc }
                                    };

            foreach (var type in docCategoryGroups)
            {
                #region Make a node
                Node docNode = new Node(type.key);
                docNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                #endregion

                #region Sort Current Doc inside Category
                foreach (var doc in type.subGroupDoc)
                {
                    if (doc.DocType != type.key) { continue; }
                    Node libNode = new Node(doc.Name);
                    // Tag holds the CDocument itself, which ReselectNode compares by reference.
                    libNode.Tag = doc.doc;
                    libNode.NodeFont = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
                    // il_Status is null until DisplayLibrary runs; in that case the leaf gets no
                    // image.
                    if (il_Status != null) {
                        libNode.Image = il_Status.Images[doc.Image];
                    }
                    // AddNode inserts each leaf in text order among the node's existing children.
                    AddNode(node, libNode);
                }
                #endregion
            }
            #endregion
        }

        #endregion

        #region Library Interface
        // Basic outline for the tables that need to be updated:
        //      g_categories <> CConfigData (category_date key), CManualLibrary (build only)
        //      docdata  <> CConfigData (docs_date key), CManualLibrary, CUpdate
        //      proddata <> CConfigData (prod_date key), CManualLibrary (build only)

        // First Table: g_Categories (Stores companies and sub-categories: To create database objects
        public void DownloadLibrary()
        {
            // Rebuilds Catalog.xml from the database and then reloads. On a failure the old file
            // stays and the error is shown.
            try
            {
                // Builds the whole document in memory: an XML declaration for utf-8, the Catalog
                // root, a Version element holding the configured catalog version, then one
                // container per table.
                XmlDocument xmlDoc = new XmlDocument();

                XmlElement root = xmlDoc.CreateElement("Catalog");
                XmlNode rootEntry = xmlDoc.AppendChild(root);

                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmldecl.Encoding = "utf-8";
                // The declaration is inserted before the root so it comes first in the saved file.
                xmlDoc.InsertBefore(xmldecl, rootEntry);

                string version = ConfigData.GetLibraryVersion(LibraryType.Catalog);
                XmlElement versionEntry = xmlDoc.CreateElement("Version");
                versionEntry.SetAttribute("Name", version);
                rootEntry.AppendChild(versionEntry);

                // The connection is opened once and shared by the three readers, which run one
                // after another; each reader is disposed before the next command executes. The
                // sections are written in the order LoadLibraryXML reads them.
                ConfigData.dl_Connection.Open();
                DownloadLibrary_Categories(xmlDoc, rootEntry);
                DownloadLibrary_Products(xmlDoc, rootEntry);
                DownloadLibrary_Documents(xmlDoc, rootEntry);
                xmlDoc.Save(ConfigData.LocalCatalogPath + "\\" + "Catalog.xml");

                // Rebuilds every list, including the missing and out-of-date file lists, and
                // rereads the display flags.
                this.Load();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to download the Manual Library.\r\r" + ex.Message, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Placed outside the try, so it runs after both success and failure.
            ConfigData.dl_Connection.Close();
        }
        /// <summary>
        /// Writes a Categories container with one Categories element per g_categories row, mapping
        /// catid, brand and category to ID, CompanyName and CategoryName. A row that fails is
        /// skipped on its own. An InnerText of a space gives each element a text child, so it is
        /// written with start and end tags.
        /// </summary>
        private void DownloadLibrary_Categories(XmlDocument xmlDoc, XmlNode rootEntry)
        {
            XmlElement node = xmlDoc.CreateElement("Categories");
            XmlNode rootCategories = rootEntry.AppendChild(node);

            #region Create a new command with a SQL statement
            MySqlCommand dl_Command = ConfigData.dl_Connection.CreateCommand();
            dl_Command.CommandText = "select * from g_categories";
            #endregion

            XmlElement xmlCategory;
            using (MySqlDataReader dataReader = dl_Command.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    try
                    {
                        xmlCategory = xmlDoc.CreateElement("Categories");
                        xmlCategory.SetAttribute("ID", dataReader.GetValue("catid").ToString());
                        xmlCategory.SetAttribute("CompanyName", dataReader.GetValue("brand").ToString());
                        xmlCategory.SetAttribute("CategoryName", dataReader.GetValue("category").ToString());
                        xmlCategory.InnerText = " ";
                        rootCategories.AppendChild(xmlCategory);
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Same pattern for proddata: prodid, model and product become ID, ProdutType and
        /// ProdutName. The CategoryID column name comes from ConfigData.Category_Ptr.
        /// </summary>
        private void DownloadLibrary_Products(XmlDocument xmlDoc, XmlNode rootEntry)
        {
            XmlElement xmlProdduct;
            XmlElement rootProducts = xmlDoc.CreateElement("Products");
            rootEntry.AppendChild(rootProducts);

            #region Create a new command with a SQL statement
            MySqlCommand dl_Command = ConfigData.dl_Connection.CreateCommand();
            dl_Command.CommandText = "select * from proddata";
            #endregion

            using (MySqlDataReader dataReader = dl_Command.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    try
                    {
                        xmlProdduct = xmlDoc.CreateElement("Products");
                        xmlProdduct.SetAttribute("ID", dataReader.GetValue("prodid").ToString());
                        xmlProdduct.SetAttribute("CategoryID", dataReader.GetValue(ConfigData.Category_Ptr).ToString());
                        xmlProdduct.SetAttribute("ProdutType", dataReader.GetValue("model").ToString());
                        xmlProdduct.SetAttribute("ProdutName", dataReader.GetValue("product").ToString());
                        xmlProdduct.InnerText = " ";
                        rootProducts.AppendChild(xmlProdduct);
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Writes docdata rows as one Documents element per related product rather than one per
        /// row.
        /// </summary>
        private void DownloadLibrary_Documents(XmlDocument xmlDoc, XmlNode rootEntry)
        {
            XmlElement xmlDocument;
            XmlElement rootDocuments = xmlDoc.CreateElement("Documents");
            rootEntry.AppendChild(rootDocuments);

            #region Create a new command with a SQL statement
            MySqlCommand dl_Command = ConfigData.dl_Connection.CreateCommand();
            dl_Command.CommandText = "select * from docdata";
            #endregion

            using (MySqlDataReader dataReader = dl_Command.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    try
                    {
                        // Columns relprod1 to relprod10 are read in turn. Each positive value
                        // makes a separate element sharing the row's docid, with that single
                        // product as both ProductID and relatedProds. A row with relprod1 = 5,
                        // relprod2 = 9 and zeros elsewhere gives two elements. The cast needs a
                        // boxed Int32; a database null or another type throws, and the catch drops
                        // that row's remaining products.
                        for (int i = 1; i < 11; i++)
                        {
                            string relprodname = "relprod" + i.ToString();
                            int ProductID = (int)dataReader.GetValue(relprodname);
                            if (ProductID > 0)
                            {
                                // The parsed value is not written, but a subdate that en-US
                                // formatting cannot read throws here, which skips the rest of the
                                // row. The raw subdate text goes into Date.
                                DateTime date = Convert.ToDateTime(dataReader.GetValue("subdate").ToString(), new CultureInfo("en-US"));

                                xmlDocument = xmlDoc.CreateElement("Documents");
                                xmlDocument.SetAttribute("ID", dataReader.GetValue("docid").ToString());
                                xmlDocument.SetAttribute("ProductID", ProductID.ToString());
                                xmlDocument.SetAttribute("Date", dataReader.GetValue("subdate").ToString());
                                xmlDocument.SetAttribute("Size", "100");
                                xmlDocument.SetAttribute("FileType", dataReader.GetValue("format").ToString());
                                // DocType comes from the filetype column and FileType from format,
                                // while Filename comes from link2file and Name from filename.
                                // IsFiltered shows only FileType PDF.
                                xmlDocument.SetAttribute("DocType", dataReader.GetValue("filetype").ToString());
                                xmlDocument.SetAttribute("Filename", dataReader.GetValue("link2file").ToString());
                                xmlDocument.SetAttribute("Name", dataReader.GetValue("filename").ToString());
                                xmlDocument.SetAttribute("relatedProds", ProductID.ToString());
                                string tempRevision = dataReader.GetValue("rev").ToString();
                                // An empty rev column is stored as "0".
                                if (tempRevision == null || tempRevision.Length < 1) { tempRevision = "0"; }
                                xmlDocument.SetAttribute("rev", tempRevision);
                                xmlDocument.InnerText = " ";
                                rootDocuments.AppendChild(xmlDocument);
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        // Download - Order is important for sorting
        public void GetProductCategory(TreeControl tc_Tree, string scompanyName)
        {
            // Lists the categories of one company, sorted by CategoryName, with each node's Tag
            // holding the category ID. The company name must match exactly.
            tc_Tree.Nodes.Clear();

            var productCategoryGroups = from allProductCategory in ProdCategorys
                                        orderby allProductCategory.CategoryName
                                        select new { CompanyName = allProductCategory.CompanyName, CategoryName = allProductCategory.CategoryName, ID = allProductCategory.ID };

            foreach (var productCategory in productCategoryGroups)
            {
                if (scompanyName == productCategory.CompanyName)
                {
                    Node node = new Node(productCategory.CategoryName);
                    node.Tag = productCategory.ID;
                    tc_Tree.Nodes.Add(node);
                }
            }
        }
        /// <summary>
        /// Lists one category's products, sorted by ProdutType, as ProdutType (ProdutName), with
        /// Tag holding the product ID.
        /// </summary>
        public void GetProduct(TreeControl tc_Tree, int productCategory)
        {
            tc_Tree.Nodes.Clear();

            var productGroups = from allProduct in Products
                                where allProduct.CategoryID == productCategory
                                orderby allProduct.ProdutType
                                select new { ProdutType = allProduct.ProdutType, ProdutName = allProduct.ProdutName, ID = allProduct.ID };

            foreach (var product in productGroups)
            {
                Node node = new Node(product.ProdutType + " (" + product.ProdutName + ")");
                node.Tag = product.ID;
                tc_Tree.Nodes.Add(node);
            }
        }
        /// <summary>
        /// Same listing for all products, regardless of category.
        /// </summary>
        public void GetProduct(TreeControl tc_Tree)
        {
            tc_Tree.Nodes.Clear();

            var productGroups = from allProduct in Products
                                orderby allProduct.ProdutType
                                select new { ProdutType = allProduct.ProdutType, ProdutName = allProduct.ProdutName, ID = allProduct.ID };

            foreach (var product in productGroups)
            {
                Node node = new Node(product.ProdutType + " (" + product.ProdutName + ")");
                node.Tag = product.ID;
                tc_Tree.Nodes.Add(node);
            }
        }
        /// <summary>
        /// Replaces the rows of the DataSet's first table, which must already have ID, CategoryID,
        /// ProductType, ProductName and Dirty columns. With nullEntry, a placeholder row with ID 0
        /// and "_" texts comes first. Every row starts with Dirty false.
        /// </summary>
        public void GetProduct(DataSet ds_Products, bool nullEntry)
        {
            var productGroups = from allProduct in Products
                                orderby allProduct.ProdutType
                                select new { CategoryID = allProduct.CategoryID, ProdutType = allProduct.ProdutType, ProdutName = allProduct.ProdutName, ID = allProduct.ID };

            ds_Products.Tables[0].Rows.Clear();
            if (nullEntry)
            {
                DataRow salesOrderDetailRow = ds_Products.Tables[0].NewRow();
                salesOrderDetailRow["ID"] = 0;
                salesOrderDetailRow["CategoryID"] = 0;
                salesOrderDetailRow["ProductType"] = "_";
                salesOrderDetailRow["ProductName"] = "_";
                salesOrderDetailRow["Dirty"] = false;
                ds_Products.Tables[0].Rows.Add(salesOrderDetailRow);
            }

            foreach (var product in productGroups)
            {
                DataRow salesOrderDetailRow = ds_Products.Tables[0].NewRow();
                salesOrderDetailRow["ID"] = product.ID;
                salesOrderDetailRow["CategoryID"] = product.CategoryID;
                salesOrderDetailRow["ProductType"] = product.ProdutType;
                salesOrderDetailRow["ProductName"] = product.ProdutName;
                salesOrderDetailRow["Dirty"] = false;
                ds_Products.Tables[0].Rows.Add(salesOrderDetailRow);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the stored Filename values.
        /// </summary>
        public bool IsFilenameUsed(string filename)
        {
            foreach (CDocument doc in Documents)
            {
                if (doc.Filename == filename) { return true; }
            }
            return false;
        }

        /// <summary>
        /// First category name with the ID, or null when there is none. First throws on an empty
        /// result, and the catch turns that into null.
        /// </summary>
        public string GetCategoryName(int id)
        {
            var prodCategorys = from allProductCategory in ProdCategorys
                                where allProductCategory.ID == id
                                orderby allProductCategory.CategoryName
                                select new { CompanyName = allProductCategory.CompanyName, CategoryName = allProductCategory.CategoryName, ID = allProductCategory.ID };
            try
            {
                return prodCategorys.First().CategoryName;
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Returns the product's ProdutType, not its ProdutName, or "_" when no product has the ID,
        /// the same text as the placeholder row of GetProduct.
        /// </summary>
        public string GetProductName(int id)
        {
            var products = from allProduct in Products
                           where allProduct.ID == id
                           select new { ProdutName = allProduct.ProdutName, ProdutType = allProduct.ProdutType, ID = allProduct.ID };
            try
            {
                return products.First().ProdutType;
            }
            catch { }

            return "_";
        }

        /// <summary>
        /// Reverse lookup by exact ProdutType. Returns 0 when none matches, an ID no loaded product
        /// has, since LoadCatalogXML_Products drops ID 0.
        /// </summary>
        public int GetProductID(string name)
        {
            var products = from allProduct in Products
                           where allProduct.ProdutType == name
                           select new { ID = allProduct.ID };
            try
            {
                return products.First().ID;
            }
            catch { }

            return 0;
        }

        /// <summary>
        /// Finds a document by display Name and ProductID, or returns -1 when none matches. Each
        /// related product has its own entry, so the pair picks one entry.
        /// </summary>
        public int GetManualID(int prodID, string filetype, string filename)
        {
            var ids = from allDocument in Documents 
                      where allDocument.Name == filename && allDocument.ProductID == prodID
                      select new { ID = allDocument.ID };
            
            try
            {
                return ids.First().ID;
            }
            catch { }

            return -1;
        }
        
        /// <summary>
        /// Filename of the first entry with the ID, or an empty string. Entries sharing an ID that
        /// DownloadLibrary wrote come from one docdata row and hold the same Filename.
        /// </summary>
        public string GetManualFilelink(int docID)
        {
            var file = from allDocument in Documents
                       where allDocument.ID == docID
                       select new { Filelink = allDocument.Filename };

            try
            {
                return file.First().Filelink;
            }
            catch { }

            return "";
        }

        /// <summary>
        /// Rev of the first entry with the ID, or "0" when none.
        /// </summary>
        public string GetManualRev(int docID)
        {
            var file = from allDocument in Documents
                       where allDocument.ID == docID
                       select new { Rev = allDocument.Rev };

            try
            {
                return file.First().Rev;
            }
            catch { }

            return "0";
        }

        /// <summary>
        /// Collects the ProductID of every entry with the ID, as strings, in list order. A document
        /// downloaded with products 5 and 9 gives 5 and 9, and an unknown ID gives an empty list.
        /// </summary>
        public List<string> GetManualUsedAtList(int docID)
        {
            var products = from allDocument in Documents
                           where allDocument.ID == docID
                           select new { ProductID = allDocument.ProductID };

            List<string> productIDs = new List<string>();
            foreach (var product in products) { productIDs.Add(product.ProductID.ToString()); }
            return productIDs;
        }

        /// <summary>
        /// First entry with the ID, or null; the loop returns on its first pass.
        /// </summary>
        public CDocument GetManual(int docID)
        {
            var foundDocs = from allDocument in Documents
                           where allDocument.ID == docID
                           select new { allDocument = allDocument };

            foreach (var product in foundDocs)
            {
                return product.allDocument;
            }
            return null;
        }

        /// <summary>
        /// Marshals itself onto the tree's UI thread through Invoke when called from another
        /// thread. On that thread it selects the first root node, then searches below every root
        /// for a node whose Tag is the given CDocument and selects it. With no match or a null
        /// document the first root stays selected. Any exception is swallowed.
        /// </summary>
        public void ReselectNode(CDocument lastSectedDocument, TreeControl tree)
        {
            try
            {
                if (tree.InvokeRequired)
                {
                    ReselectNode_Callback tfm_cb = new ReselectNode_Callback(this.ReselectNode);
                    tree.Invoke(tfm_cb, new object[] { lastSectedDocument, tree });
                }
                else
                {
                    if (tree.Nodes.Count > 0) { tree.Nodes[0].Select(); }

                    foreach (Node node in tree.Nodes)
                    {
                        ReselectNode(lastSectedDocument, node);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Compares by reference with the leaf Tags set in GetCategories. A matching node is
        /// selected and its children are not searched, while non-matching nodes are searched
        /// recursively. The node passed in is not itself compared.
        /// </summary>
        private void ReselectNode(CDocument lastSectedDocument, Node parentNode)
        {
            foreach (Node node in parentNode.Nodes)
            {
                if (lastSectedDocument != null && lastSectedDocument == node.Tag as CDocument)
                {
                    node.Select();
                }
                else
                {
                    ReselectNode(lastSectedDocument, node);
                }
            }
        }
        /// <summary>
        /// Signature matches the public ReselectNode, so Invoke can pass the same two arguments
        /// back to it.
        /// </summary>
        private delegate void ReselectNode_Callback(CDocument lastSectedDocument, TreeControl tree);

        /// <summary>
        /// Checks only direct children, by exact text.
        /// </summary>
        private bool AlreadyInTree(Node node, string filename)
        {
            foreach (Node testNode in node.Nodes)
            {
                if (filename == testNode.Text) { return true; }
            }
            return false;
        }
        #endregion
        
    }
}
