/*
 * Keeps a local firmware library as an XML catalogue and fills a brand tree from the same resource
 * tables. DownloadLibrary opens the resources and fills the tables. It groups firmware rows by
 * brand into FirmwareLibrary.xml under the local firmware folder, then clears the tables, closes
 * the resources and calls Load to read the new file back. GetResources follows the same open,
 * fill, clear, close order but adds one name-sorted node per brand to a tree control. FileStatus
 * looks up a "brand/version" path in the loaded folder tree and returns the matching file's image
 * index, or 2 when nothing matches.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Devart.Data.MySql;
using ICSharpCode.SharpZipLib.Zip;
using HLUtilities;


namespace gTools
{
    public class CFirmwareLibrary : CBaseLibrary
    {
        //========================================================
        //  Constructors
        //========================================================
        public CFirmwareLibrary(CConfigData c)
        {
            DisType		  = DisplayType.Firmware;
            ConfigData    = c;
        	// SetupType reads ConfigData.LocalFirmwareFolder, so ConfigData must be assigned
        	// before this call.
        	SetupType();
			GetID = true;
			Load();
        }

		private void SetupType()
        {
			this.ValidFileExtensions.Add(".hex");
			this.ValidFileExtensions.Add(".bin");
			this.ValidFileExtensions.Add(".exe");

			this.TopNodeName = "Firmware Library";
            this.LocalFolder = ConfigData.LocalFirmwareFolder;
            this.XML_FileName  = "FirmwareLibrary.xml";
        }
        
        public void Load()
        {
            // The path given here matches the FirmwareLibrary root and Folder children written by
            // DownloadLibrary_Process. Any return other than 1 ends here; a return of 1 empties
            // the folder tree and tells the user the local database is corrupted.
            int Ret = LoadLibraryXML("FirmwareLibrary/Folder");
            if (Ret != 1) return;                                           // All previous errors handled inside

            //-----  locally defined
            this.Folder.Files.Clear();
            this.Folder.Folders.Clear();

			string Msg  = "Local Firmware Database is corrupted.\r";
				   Msg += "Please update from web site before contiuning.\r\r";
				   Msg += "To update local IR Database:\r";
				   Msg += "                1 - Main menu -> Update Firmware Files\r";
				   Msg += "                2 - Follow directions on the screen\r\r";
			MessageBox.Show(Msg, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


		public void DownloadLibrary()
		{
			// Tables are cleared before and after the download so no rows from an earlier query
			// are mixed in. A failure anywhere in the try is reported, and afterwards the
			// resources are still closed and Load still rereads whatever file is on disk.
			this.ClearTables();

			try
			{
				ConfigData.Resources_Open();

				Get_ModelTable();
				Get_FirmwareTable();
			
				this.DownloadLibrary_Process();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to download the Firmware Library.\r\r" + ex.Message, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			ClearTables();
			ConfigData.Resources_Close();
			Load();
		}

		private void DownloadLibrary_Process()
		{		
			XmlDocument xmlDoc		= new XmlDocument();
			XmlElement  xmlEntry	= xmlDoc.CreateElement("FirmwareLibrary");
			XmlNode		rootEntry	= xmlDoc.AppendChild(xmlEntry);

			XmlDeclaration xmldecl;
			 // The declaration is inserted in front of the root element so the saved file starts
			 // with an XML header naming utf-8.
			 xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
			 xmldecl.Encoding = "utf-8";
			 xmlDoc.InsertBefore(xmldecl, rootEntry);

			string Version = ConfigData.GetLibraryVersion(LibraryType.Firmware);

			 XmlElement xmlVersion	= xmlDoc.CreateElement("Version");
			 xmlVersion.SetAttribute("Name", Version);
			 rootEntry.AppendChild(xmlVersion);
			
            this.DownloadLibrary_Process(xmlDoc, rootEntry);

            // Save the document
			xmlDoc.Save(ConfigData.LocalFirmwareFolder + "\\FirmwareLibrary.xml");
		}

		private void DownloadLibrary_Process(XmlDocument xmlDoc, XmlNode rootEntry)
		{		
			// Rows are grouped by brand ID and inner-joined to BrandTable, so a group whose brand
			// ID has no row there is dropped. Folders are ordered by brand ID, not by name, and
			// files keep the table's order.
			var groupBrand = FirmwareTable
				.GroupBy(allDoc => allDoc.Brand)
				.Join(BrandTable, g => g.Key, brand => brand.ID, (g, brand) => new {g, brand})
				.OrderBy(a => a.g.Key)

				.Select(a => new {
					Name = a.brand.Name, 
					ID   = a.brand.ID, 
					
					subGroupCat = 
					from doc2 in a.g
					select new {
						Name = doc2.Name,
						Date = doc2.Date,
						ID = doc2.ID,
					}
				});


			XmlElement Element;
			XmlElement Entry;	

			foreach (var docNode in groupBrand)
			{
				// One Folder per brand holds a File per firmware row with its name, date and ID,
				// the shape that Load reads back.
				Element = xmlDoc.CreateElement("Folder");
				Element.SetAttribute("Name", docNode.Name);
				rootEntry.AppendChild(Element);
			
				foreach (var doc2 in docNode.subGroupCat)
				{
					Entry = xmlDoc.CreateElement("File");
					Entry.SetAttribute("Name", doc2.Name);
					Entry.SetAttribute("Time", doc2.Date);
					Entry.SetAttribute("ID", doc2.ID.ToString());
					Element.AppendChild(Entry);
				}
			}
		}



		
		public void GetResources(TreeControl tc_Brands)
		{
			// Any exception is swallowed, so the tree keeps whatever nodes were added before the
			// failure; the tree itself is not cleared first, so repeated calls append.
			this.ClearTables();

			try
			{
				ConfigData.Resources_Open();
				Get_ModelTable();
				Get_FirmwareTable();
				this.GetResources_Process(tc_Brands);

			}
			catch {}

			ClearTables();
			ConfigData.Resources_Close();
		}

		private void GetResources_Process(TreeControl tc_Brands)
		{
			var doc = BrandTable
				.OrderBy(allBrands => allBrands.Name)
				.Select(allBrands => new {Name = allBrands.Name, ID = allBrands.ID});

			Node tn;

			foreach (var docNode in doc)
			{
				// Each node's Tag holds the brand ID so a selected node can be mapped back to its
				// row.
				tn = new Node(docNode.Name);
				tn.Tag = docNode.ID;
			
				tc_Brands.Nodes.Add(tn);
			}
		}


		public int FileStatus(string path)
		{
			// 2 is the value returned when no folder and file match the path.
			int ret = 2;
			// Once a folder name matches Entry[0], Entry[1] is read, so the path must contain a
			// '/'.
			string[] Entry = path.Split('/');
			string Substr;
			int Image;

			foreach (CFolder F in this.Folder.Folders)
			{
				if (F.Name == Entry[0])
				{
					foreach(CFile E in F.Files)
					{
						// The version is the text after the second '_' and before the next '.',
						// with '_' turned into '.': "ab_cd_1_2_3.hex" gives "cd_1_2_3.hex", then
						// "1_2_3.hex", then "1_2_3", then "1.2.3". A name without '_' keeps its
						// full text at each of the first two steps, because IndexOf returns -1 and
						// adding 1 makes the start 0.
						Substr = E.Name.Substring(E.Name.IndexOf('_') + 1);
						Substr = Substr.Substring(Substr.IndexOf('_') + 1);
						Substr = Substr.Substring(0, Substr.IndexOf('.'));
						Substr = Substr.Replace('_', '.');
		
						if (Substr == Entry[1])
						{
							// The first matching file wins; its stored image index is returned as
							// the status.
							Image = E.Image;
							return Image;
						}
					}
				}
			}
			
			return ret;
		}
	}
}
