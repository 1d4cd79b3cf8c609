/*
 * Lets the user pick one compressed library archive, unpacks it into a temporary folder, and shows
 * its contents as a tree of root, brand, category and file nodes in which each file can be checked
 * for import. Load picks the base folder for the display type and reads the allowed categories,
 * then Getfiles unpacks the archive and builds the tree through AddNodes and AddFiles. CheckNodes
 * marks unknown categories and files that already exist under the local root as red and unchecked,
 * and it runs again after every rename from the context menu. Import walks the tree again and
 * copies or converts only the files that are still checked and marked "ok". FileCreated counts the
 * files written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Common;
using System.Globalization;
using CheckState = Crownwood.DotNetMagic.Controls.CheckState;

namespace gTools
{
	public partial class CHIR_ImportCompress : Form
	{
		CConfigData ConfigData;
		/// <summary>
		/// Chooses the base folder name, the archive extension and the import folder layout.
		/// </summary>
		DisplayType type;

		string ActivePath = "";
		string BaseFolder;
		/// <summary>
		/// Re-entrancy guard: setting child check states raises their own events, and while this is
		/// false those events do nothing.
		/// </summary>
		bool ChangingStatesEnable = true;
		List<string> Categories = new List<string>();
		/// <summary>
		/// Incremented once per imported file, including across repeated Import clicks, so the
		/// caller can read the total after the dialog closes.
		/// </summary>
		public int FileCreated;

		public CHIR_ImportCompress(CConfigData c, string a, DisplayType t)
		{
			ConfigData = c;
			// Keeps only the first three backslash-separated segments, so "C:\Data\gTools\X\Y"
			// becomes "C:\Data\gTools\"; a path with fewer segments is kept whole with a backslash
			// added.
			string[] aa = a.Split('\\');
			if (aa.Length >= 3)
				ActivePath = aa[0] + "\\" + aa[1] + "\\" + aa[2] + "\\";
            else
                ActivePath = a + "\\";
            type = t;

			InitializeComponent();
		}

        private void CHIR_ImportCompress_Load(object sender, EventArgs e)
        {
            tb_ActivePath.Text = ActivePath;
            BaseFolder = null;
			switch(type)
			{
				case DisplayType.IR:		BaseFolder = "IRLibrary"; break;
				case DisplayType.Serial:	BaseFolder = "SerialLibrary"; break;
				case DisplayType.Language:	BaseFolder = "Language_Library"; break;
			}
			LoadCategories();
            // Setting DialogResult while the dialog is shown modally closes it, so cancelling the
            // file picker or opening a badly structured archive ends the dialog at once.
            if (!Getfiles())
            {
                this.DialogResult = DialogResult.OK;
            }
        }
		
		bool Getfiles()
		{			
			string ext = "";
			switch(type)
			{
				case DisplayType.IR:		ext = "zip_IR"; break;
				case DisplayType.Serial:	ext = "zip_Serial"; break;
				case DisplayType.Language:	ext = "zip_Language"; break;
			}
			OpenFileDialog OpenManufacturerFile = new OpenFileDialog();			
			OpenManufacturerFile.InitialDirectory = ConfigData.LocalDataTransferFolder;	// Sets the current directory.
			OpenManufacturerFile.DefaultExt = ext;											// Sets the type of the file extension.
			OpenManufacturerFile.AddExtension = true;									// A file extension is added if none is specified.
			OpenManufacturerFile.Multiselect = false;									// Only one file can be selected.
			OpenManufacturerFile.Filter = "Project Template (*."+ext+")|*."+ext;		// Sets a filter for extension types.
			if (OpenManufacturerFile.ShowDialog() == DialogResult.OK)			// get back a file from the user.
			{
				// The temporary folder is emptied first so files from an earlier archive cannot
				// show up in the new tree.
				ConfigData.ClearTempTransferFolder(ConfigData.LocalTempTransferFolder);
				tc_ZippedTree.Nodes.Clear();
				CZipUtil.UnZipFiles(OpenManufacturerFile.FileName, ConfigData.LocalTempTransferFolder, "", false);

				// The archive must contain the base folder at its top level, for example
				// "IRLibrary", or the import stops here.
				string path = ConfigData.LocalTempTransferFolder + BaseFolder;
				if (!Directory.Exists(path))
				{
					MessageBox.Show("folder structure error", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
								
				Node master = new Node(BaseFolder);
				tc_ZippedTree.Nodes.Add(master);
				// Level 0 adds brand folders, level 1 adds category folders, and the files below
				// each category become the leaves.
				AddNodes(master, path, 0);
				CheckNodes();

				tc_ZippedTree.Nodes[0].Expand();
				return true;
			}
			return false;
		}

		void AddNodes(Node baseNode, string baseFolder, int level)
		{
			string[] Folders = Directory.GetDirectories(baseFolder);
			foreach (string folder in Folders)
			{
				// Takes the last path segment as the node text; starting the search one character
				// early skips a trailing backslash, so "...\IRLibrary\Sony" gives "Sony". Mono joins
				// the found names with '/', so either separator counts.
				int last = folder.LastIndexOfAny(new char[] { '\\', '/' }, folder.Length - 2) + 1;
				string name = folder.Substring(last);
				Node NewNode = new Node(name);
				NewNode.CheckStates = NodeCheckStates.TwoStateCheck;
				NewNode.CheckStateChanged += node_CheckStateChanged;
				// The handler is attached before the state is set, so the event fires at once; the
				// new node has no children yet, so nothing else changes.
				NewNode.CheckState = CheckState.Checked;
				baseNode.Nodes.Add(NewNode);

				if (level < 1)
					AddNodes(NewNode, folder, level + 1);
				else
				{
					AddFiles(NewNode, folder);
				}
			}
		}

		void AddFiles(Node baseNode, string baseFolder)
		{
			string[] Files = Directory.GetFiles(baseFolder);
			foreach (string file in Files)
			{
				int last = file.LastIndexOfAny(new char[] { '\\', '/' }, file.Length - 2) + 1;
				string name = file.Substring(last);
				Node NewNode = new Node(name);
				NewNode.CheckStates = NodeCheckStates.TwoStateCheck;
				NewNode.CheckStateChanged += node_CheckStateChanged;
				NewNode.CheckState = CheckState.Checked;
				// The Tag keeps the unpacked file's full path, which Import uses as the copy
				// source, while the node text alone can be renamed.
				NewNode.Tag = file;
				baseNode.Nodes.Add(NewNode);
			}
		}
		
		private void node_CheckStateChanged(object sender, EventArgs e)
		{
			if (ChangingStatesEnable)
			{
				ChangingStatesEnable = false;
				Node newNode = (Node)sender;
				switch (newNode.CheckState)
				{
					case CheckState.Checked:
						node_CheckStateChanged(newNode, true);
						break;
					case CheckState.Unchecked:
						node_CheckStateChanged(newNode, false);
						break;
					// A mixed state is forced to unchecked, so nodes only ever act as checked or
					// unchecked.
					case CheckState.Mixed:
						newNode.CheckState = CheckState.Unchecked;
						node_CheckStateChanged(newNode, false);
						break;
				}
				ChangingStatesEnable = true;
			}
		}

		/// <summary>
		/// Sets every descendant to the given state, depth first, so checking or unchecking a brand
		/// covers all of its categories and files.
		/// </summary>
		void node_CheckStateChanged(Node newNode, bool state)
		{
			foreach (Node node in newNode.Nodes)
			{
				node.Checked = state;
				node_CheckStateChanged(node, state);
			}
		}

		void LoadCategories()
		{
			Categories.Clear();
			string path = ConfigData.LocalgToolsFolder + "Categories.dat";
			if (File.Exists(path))
			{
				using (Stream filestream = File.OpenRead(path))
				using (StreamReader textreader = new StreamReader(filestream))
				{
					while (!textreader.EndOfStream)
					{
						// Blank lines and one-character lines are skipped; matching is exact and
						// case-sensitive, and duplicate lines do no harm.
						string s = textreader.ReadLine().Trim();
						if (s != null && s.Length > 1)
							Categories.Add(s);
					}//End of the file
				}
			}
		}

		private void tc_ZippedTree_MouseDown(object sender, MouseEventArgs e)
		{
			if (tc_ZippedTree.SelectedNode != null &&
				tc_ZippedTree.SelectedNode.Parent != null &&
				e.Button == MouseButtons.Right)
			{
				// The node's depth is worked out by counting parents: one parent means a brand,
				// two a category, three a file. The root has no parent and gets no menu.
				if      (tc_ZippedTree.SelectedNode.Parent.Parent == null)
				{
					ts_BenameBrand.Visible = true;
					ts_RenameFile.Visible = false;
					ts_RenameCategory.Visible = false;
				}
				else if (tc_ZippedTree.SelectedNode.Parent.Parent.Parent == null)
				{
					ts_BenameBrand.Visible = false;
					ts_RenameCategory.Visible = true;
					ts_RenameFile.Visible = false;
				}
				else if (tc_ZippedTree.SelectedNode.Parent.Parent.Parent.Parent == null)
				{
					ts_BenameBrand.Visible = false;
					ts_RenameCategory.Visible = false;
					ts_RenameFile.Visible = true;
				}
				cm_NodeCorrection.Show(this, new Point(e.X, e.Y));
			}
		}

		private void ts_BenameBrand_Click(object sender, EventArgs e)
		{
			CHIR_RenameFilename rn = new CHIR_RenameFilename(ConfigData, tc_ZippedTree.SelectedNode.Text, DisplayType.Brands);
			if (rn.ShowDialog() == DialogResult.OK)
			{
				// Only the node text changes; because the destination is built from FullPath, the
				// file will be imported under the new name. CheckNodes then checks the node again.
				tc_ZippedTree.SelectedNode.Text = rn.Filename;
				CheckNodes();
			}
		}
		
		private void ts_RenameCategory_Click(object sender, EventArgs e)
		{
			CHIR_RenameFilename rn = new CHIR_RenameFilename(ConfigData, tc_ZippedTree.SelectedNode.Text, DisplayType.Categories);
			if (rn.ShowDialog() == DialogResult.OK)
			{
				tc_ZippedTree.SelectedNode.Text = rn.Filename;
				CheckNodes();
			}
		}

		private void ts_RenameFile_Click(object sender, EventArgs e)
		{
			CHIR_NewFileName rn = new CHIR_NewFileName(ConfigData, tc_ZippedTree.SelectedNode.FullPath, tc_ZippedTree.SelectedNode.Text, type, false, false);
			if (rn.ShowDialog() == DialogResult.OK)
			{
				tc_ZippedTree.SelectedNode.Text = rn.Filename2;
				CheckNodes();
			}
		}

		void CheckNodes()
		{
			// Everything is reset to black, with no image, and checked before the checks run, so a
			// name fixed by a rename no longer counts as failed.
			UnCheckNodes(tc_ZippedTree.Nodes[0]);
			foreach (Node brand in tc_ZippedTree.Nodes[0].Nodes)
			{
				foreach (Node category in brand.Nodes)
				{
					if (!IsValidCategory(category.Text))
					{
						category.Image = StatusImages.Images[1];
						category.ForeColor = Color.Red;
						brand.ForeColor = Color.Red;
						brand.Expand();
						// Unchecking the category also unchecks all of its files through the
						// check-state handler.
						category.Checked = false;
					}
					foreach (Node file in category.Nodes)
					{
						// IsNewFile returns true when a file already exists at the destination, so
						// existing files are flagged, unchecked and tagged "fail"; Import skips
						// them even if the user checks them again.
						if (IsNewFile(file.FullPath))
						{
							file.Image = StatusImages.Images[5];
							brand.ForeColor = Color.Red;
							category.ForeColor = Color.Red;
							file.ForeColor = Color.Red;
							brand.Expand();
							category.Expand();
							file.Expand();
							file.Checked = false;
							file.Image.Tag = "fail";
						}
						else
						{
							file.Image = StatusImages.Images[2];
							// The "ok" or "fail" tag on the assigned image is the flag that Import
							// reads.
							file.Image.Tag = "ok";
						}
					}
				}
			}
		}

		void UnCheckNodes(Node basenNode)
		{
			basenNode.ForeColor = Color.Black;
			basenNode.Image = null;
			basenNode.Checked = true;
			foreach (Node no in basenNode.Nodes)
				UnCheckNodes(no);
		}
		
		bool IsValidCategory(string name)
		{
			foreach (string category in Categories)
				if (name == category)
					return true;
			return false;
		}

		bool IsNewFile(string path)
		{
			string filename = ConfigData.LocalRootFolder + path;
			if (File.Exists(filename))
				return true;
			return false;
		}

		private void bt_Import_Click(object sender, EventArgs e)
		{
		    listBox1.Items.Clear();
			foreach (Node brand in tc_ZippedTree.Nodes[0].Nodes)
			{
				foreach (Node category in brand.Nodes)
				{
					// The category is checked again here because the user can re-check an unknown
					// category after CheckNodes has marked it.
					if (IsValidCategory(category.Text) && category.Checked)
					{
						// A fixed culture makes the case-insensitive suffix test behave the same
						// on any system locale, so ".irf" matches ".IRF".
						CultureInfo cu = new CultureInfo("en-US");
						foreach (Node file in category.Nodes)
						{
							if ((string)file.Image.Tag == "ok" && file.Checked)
							{
								string src = (string)file.Tag;
								string dst = ConfigData.LocalRootFolder + file.FullPath;
								listBox1.Items.Add("<- " + src);
								listBox1.Items.Add("-> " + dst);
								listBox1.Items.Add("");
								CreateFolder(dst);


								if (src.EndsWith(".IRF", true, cu))
								{
									CIRDevice Dev = new CIRDevice();
									Dev.Read(src, true);
									// Removes the four-character ".IRF" suffix, so
									// "...\TV\RC5.irf" is written as "...\TV\RC5.HIR"; the
									// ".SC4_Ser" branch below removes eight characters in the same
									// way.
									dst = dst.Substring(0, dst.Length - 4) + ".HIR";
									Dev.Write(dst);
								}
								else if (src.EndsWith(".SC4_Ser", true, cu))
								{
									CSerialDevice Dev = new CSerialDevice();
									Dev.Read(src, true);
									dst = dst.Substring(0, dst.Length - 8) + ".HSR";
									Dev.Write(dst);
								}
								else
									File.Copy(src, dst, true);

								FileCreated++;
							}
						}
					}
				}
			}
		}

		void CreateFolder(string path)
		{
			string folder = "";
			string[] strs = path.Split('\\');
			// The last segment is the file name, so only the folders are created; for
			// "C:\Root\Lib\TV\a.IRF" the calls are "C:", "C:\Root", "C:\Root\Lib" and
			// "C:\Root\Lib\TV". Creating a folder that already exists does nothing.
			for (int ii = 0; ii < strs.Length - 1; ii++)
			{
				string str = strs[ii];
				folder += str;
				Directory.CreateDirectory(folder);
				folder += "\\";
			}
		}

		private void bt_Done_Click(object sender, EventArgs e)
		{
            this.DialogResult = DialogResult.OK;
		}
	}
}
