/*
 * Keeps a local serial library as an XML catalogue and fills brand and category trees from the
 * same resource tables. DownloadLibrary opens the resources and fills the serial, brand, category
 * and customer tables. It nests serial rows as brand folders, category sub-folders and files in
 * SerialLibrary.xml under the local serial folder, then clears the tables, closes the resources
 * and calls Load to read the new file back. GetResources clears both trees and the brand and
 * category tables, refills the tables from the resources and adds one name-sorted node per brand
 * and per category.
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
    public class CSerialLibrary : CBaseLibrary
    {
        //========================================================
        //  Constructors
        //========================================================
        public CSerialLibrary(CConfigData c)
        {
            DisType		  = DisplayType.Serial;
            ConfigData    = c;
			// SetupType reads ConfigData.LocalSerialFolder, so ConfigData must be set first;
			// EnableUserFiles and GetID are set before Load so they are already in place when it
			// runs.
			SetupType();
			EnableUserFiles = true;
            GetID = true;
            Load();
        }

		private void SetupType()
		{
			this.ValidFileExtensions.Add(".sc4_ser");
			this.ValidFileExtensions.Add(".hsr");

			this.TopNodeName = "Serial Library";
			this.LocalFolder = ConfigData.LocalSerialFolder;
			this.XML_FileName  = "SerialLibrary.xml";
		}

        public void Load()
        {
            // The path matches the SerialLibrary root and Folder children written by
            // DownloadLibrary_Process. Any return but 1 ends here, and a return of 1 empties the
            // folder tree and shows the corruption message.
            int Ret = LoadLibraryXML("SerialLibrary/Folder");
            if (Ret != 1) return;                                           // All previous errors handled inside

            //-----  locally defined
            this.Folder.Files.Clear();
            this.Folder.Folders.Clear();

			string Msg  = "Local Serial Database is corrupted.\r";
				   Msg += "Please update from web site before contiuning.\r\r";
				   Msg += "To update local IR Database:\r";
				   Msg += "                1 - Main menu -> Update Serial Files\r";
				   Msg += "                2 - Follow directions on the screen\r\r";
			MessageBox.Show(Msg, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


		public void DownloadLibrary()
		{
			// Any exception from the queries or from writing the file is reported in a message
			// box. Either way, the tables are then cleared, the resources closed and Load rereads
			// the file on disk.
			this.ClearTables();

			try
			{
				XmlDocument xmlDoc		= new XmlDocument();
				XmlElement  xmlEntry	= xmlDoc.CreateElement("IRLibrary");
				XmlNode		rootEntry	= xmlDoc.AppendChild(xmlEntry);

				XmlDeclaration xmldecl;
				xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
				xmldecl.Encoding = "utf-8";
				xmlDoc.InsertBefore(xmldecl, rootEntry);

				// The table loads must finish before DownloadLibrary_Process runs, since it reads
				// SerialTable, BrandTable and CategoryTable.
				ConfigData.Resources_Open();

				Get_SerialTable();
				Get_BrandTable();
				Get_CategoryTable();
				Get_CustomerTable();

				this.DownloadLibrary_Process();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to download the Serial Library.\r\r" + ex.Message, "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			ClearTables();
			ConfigData.Resources_Close();
			Load();
		}

		private void DownloadLibrary_Process()
		{		
			XmlDocument xmlDoc		= new XmlDocument();
			XmlElement  xmlEntry	= xmlDoc.CreateElement("SerialLibrary");
			XmlNode		rootEntry	= xmlDoc.AppendChild(xmlEntry);

			XmlDeclaration xmldecl;
			 // The declaration is placed before the root so the file opens with an XML header
			 // naming utf-8. A Version element carrying the configured serial library version
			 // follows it.
			 xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
			 xmldecl.Encoding = "utf-8";
			 xmlDoc.InsertBefore(xmldecl, rootEntry);

			string Version = ConfigData.GetLibraryVersion(LibraryType.Serial);

			 XmlElement xmlVersion	= xmlDoc.CreateElement("Version");
			 xmlVersion.SetAttribute("Name", Version);
			 rootEntry.AppendChild(xmlVersion);

            this.DownloadLibrary_Process(xmlDoc, rootEntry);

			// Save the document 
			xmlDoc.Save(ConfigData.LocalSerialFolder + "\\SerialLibrary.xml");
		}
		
		
		private void DownloadLibrary_Process(XmlDocument xmlDoc, XmlNode rootEntry)
		{
			// Two inner joins can drop rows. A brand ID missing from BrandTable drops that whole
			// brand group, and a category ID missing from CategoryTable drops that category's
			// files. Brands sort by ID, while categories and files sort by name. For example, rows
			// (brand 3, category 7, "b") and (3, 7, "a") give one brand folder holding one
			// category folder with files "a" then "b".
			var groupBrand = SerialTable
				.GroupBy(allDoc => allDoc.Brand)
				.Join(BrandTable, g => g.Key, brand => brand.ID, (g, brand) => new {g, brand})
				.OrderBy(a => a.g.Key)

				.Select(a => new {
					Name	 = a.brand.Name, 
					ID		 = a.brand.ID,

					subGroupCat = 
					from doc2 in a.g
					group doc2 by doc2.Category
					into studentGroup2
					join category in CategoryTable on studentGroup2.Key equals category.ID
					orderby category.Name
					select new {
						Name = category.Name,
						ID   = category.ID,

						subGroupFile  = 
						from doc3 in studentGroup2
						orderby doc3.Name
						select new {
							Name			  = doc3.Name,
							Date			  = doc3.Date,
							ID				  = doc3.ID,
							SubmittedBy		  = doc3.SubmittedBy,
						}
					}
				});


			XmlElement Entry;
			XmlElement Element;
			XmlElement Child;

			foreach (var docNode in groupBrand)
			{
				//-----  The Folder to hold the group
				Element = xmlDoc.CreateElement("Folder");
				Element.SetAttribute("Name", docNode.Name);
				rootEntry.AppendChild(Element);
			
				foreach (var doc2 in docNode.subGroupCat)
				{
					//-----  Sub Folder to hold the category
					Entry = xmlDoc.CreateElement("Folder");
					Entry.SetAttribute("Name", doc2.Name);
					Element.AppendChild(Entry);

					foreach (var doc3 in doc2.subGroupFile)
					{
						Child = xmlDoc.CreateElement("File");
						Child.SetAttribute("Name", doc3.Name);
						Child.SetAttribute("Time", doc3.Date);
						Child.SetAttribute("ID", doc3.ID.ToString());
						// SubmittedBy is written through ToString, so it is stored as attribute
						// text whatever its type.
						Child.SetAttribute("SubmittedBy", doc3.SubmittedBy.ToString());
						Entry.AppendChild(Child);
					}
				}
			}
		}

		
		public void GetResources(TreeControl tc_Brands, TreeControl tc_Categories)
		{
			// Both trees and the two lookup tables are emptied first, so repeated calls replace
			// nodes rather than append them. Exceptions inside the try are swallowed, leaving any
			// nodes added before the failure.
			tc_Brands.Nodes.Clear ();
			tc_Categories.Nodes.Clear ();

			BrandTable.Clear ();
			CategoryTable.Clear ();

			try
			{
				ConfigData.Resources_Open();

				Get_SerialTable();
				Get_BrandTable();
				Get_CategoryTable();
				
				this.GetResources_Process(tc_Brands, tc_Categories);	
			}
			catch {}
			
			// The lookup tables are cleared before the resources are closed, the same order
			// DownloadLibrary uses.
			BrandTable.Clear();
			CategoryTable.Clear();
			
			ConfigData.Resources_Close();
		}

		private void GetResources_Process(TreeControl tc_Brands, TreeControl tc_Categories)
		{
			var doc = BrandTable
				.OrderBy(allBrands => allBrands.Name)
				.Select(allBrands => new {Name = allBrands.Name, ID = allBrands.ID});

			var doc4 = CategoryTable
				.OrderBy(allCategories => allCategories.Name)
				.Select(allCategories => new {Name = allCategories.Name, ID = allCategories.ID});

			Node tn;

			foreach (var docNode in doc)
			{
				// Each Tag holds the row ID, a brand ID in the first tree and a category ID in the
				// second, so a selected node maps back to its table row.
				tn = new Node(docNode.Name);
				tn.Tag = docNode.ID;
			
				tc_Brands.Nodes.Add(tn);
			}

			foreach (var docNode in doc4)
			{
				tn = new Node(docNode.Name);
				tn.Tag = docNode.ID;
			
				tc_Categories.Nodes.Add(tn);
			}
		}
	}
}
