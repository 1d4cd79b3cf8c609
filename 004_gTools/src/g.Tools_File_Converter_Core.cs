/*
 * Holds one controller record and keeps it in an XML file whose root element is Controller. An
 * instance is built from a file name, a grid row or a CHLMSG message. Load fills the fields from
 * the file, and Save and SaveNotes rewrite the whole file through Save2. Save first asks
 * AnyChanges whether three values differ from the file, and it copies the stored Notes back in
 * through LoadNotes so they are kept. The password is written encrypted with EncDec and decrypted
 * again on Load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Xml.XPath;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using MySqlDataProvider = Devart.Data.MySql;

using SyroTix;

namespace gTools
{
	public class CUserSystem
	{
		/// <summary>
		/// Key passed to EncDec.Encrypt in Save2 and to EncDec.Decrypt in Load, so files can only
		/// be read back with the same value.
		/// </summary>
		private const string pw = "ENCRYPTION_KEY_PLACEHOLDER";

		private string filename = "";
		private string ipAddress = "";
		private string ipGateway = "";
		private string ipDNS = "";
		private string ipMask = "";
		private string description = "";
		private string user = "";
		private string password = "";		
		private string systemType = "";
		private string mac = "";
		/// <summary>
		/// Port, RecvBytes and Databytes are only kept in memory; neither Save2 writes them nor
		/// Load reads them.
		/// </summary>
		private int port;
		private int extPort;
		/// <summary>
		/// Defaults to true, which Load also falls back to when the Local element is not a valid
		/// boolean.
		/// </summary>
		private bool local = true;
		private string extAddr = "";
		private string lastPost = "";
		private string version = "";
		private string connectionType = "";
		private bool validVersion;
		private byte[] databytes;
		private int recvBytes;
		private bool portState;
		private bool relayState;

		
		public CUserSystem( string filename)
		{
			Filename = filename;
		}

		/// <summary>
		/// Each cell is read in its own try block, so a missing column or a non-string value leaves
		/// only that field at its default while the other cells are still read.
		/// </summary>
		public CUserSystem(DataGridViewRow row)
		{
			try
			{
				User = (string)row.Cells["nameDataGridViewTextBoxColumn"].Value;
			}
			catch
			{
			}
			try
			{
				IPAddress = (string)row.Cells["IntAddr"].Value;
			}
			catch
			{
			}
			try
			{
				ExtAddr = (string)row.Cells["extAddrDataGridViewTextBoxColumn"].Value;
			}
			catch
			{
			}
			try
			{
				Mac = (string)row.Cells["Mac"].Value;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads the message fields in a fixed order and keeps only two of them: the eighth read
		/// goes into version and the last into description. The other reads only advance the
		/// message, so removing or reordering any of them shifts which values land in these fields.
		/// </summary>
		public CUserSystem(CHLMSG message)
		{
			if (message != null)
			{
				int val = 0;
				string str = "";
				message.GetInt(ref val);
				message.GetInt(ref val);
				message.GetString(ref str);
				message.GetString(ref str);
				message.GetInt(ref val);
				message.GetInt(ref val);
				message.GetInt(ref val);
				message.GetString(ref version);
				message.GetInt(ref val);
				message.GetInt(ref val);
				message.GetString(ref str);
				message.GetString(ref str);
				message.GetInt(ref val);
				message.GetString(ref str);
				message.GetInt(ref val);
				message.GetString(ref str);
				message.GetString(ref description);
			}
		}

		/// <summary>
		/// Prohibits DTDs and sets no resolver, so a file that declares a DTD raises an exception
		/// instead of being processed. The reader can be disposed on return because XPathDocument
		/// has already loaded the whole file.
		/// </summary>
		private static XPathDocument OpenDocument(string file)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(file, settings))
			{
				return new XPathDocument(reader);
			}
		}

		/// <summary>
		/// Returns false when the file is missing or any step throws. Fields assigned before the
		/// exception keep their new values, so a failure on PortState still leaves all earlier
		/// fields loaded. An element missing from the file leaves its field unchanged.
		/// </summary>
		public bool Load()
		{
			if (!File.Exists(Filename))
			{
				return false;
			}
			try
			{
				XPathNavigator nav;
				XPathDocument docNav = OpenDocument(Filename);
				nav = docNav.CreateNavigator();
				XPathNodeIterator it = nav.Select("/Controller/Version");
				if (it.MoveNext())
				{
					if (it.Current.Value == "1.0.0.0")
						ValidVersion = true;
					else
						ValidVersion = false;
				}
				it = nav.Select("/Controller/IPAddress");
				if (it.MoveNext())
					ipAddress = it.Current.Value;
				it = nav.Select("/Controller/Description");
				if (it.MoveNext())
					description = it.Current.Value;
				it = nav.Select("/Controller/User");
				if (it.MoveNext())
					user = it.Current.Value;
				it = nav.Select("/Controller/Password");
				if (it.MoveNext())
				{
					password = it.Current.Value;
					try
					{
						if (password.Length > 0)
						{
							// If decryption throws, password keeps the encrypted text read from
							// the file.
							password = EncDec.Decrypt(password, pw);
						}
					}
					catch
					{
					}
				}
				it = nav.Select("/Controller/SystemType");
				if (it.MoveNext())
					systemType = it.Current.Value;
				it = nav.Select("/Controller/Mac");
				if (it.MoveNext())
					mac = it.Current.Value;
				it = nav.Select("/Controller/IPGateway");
				if (it.MoveNext())
					IPGateway = it.Current.Value;
				it = nav.Select("/Controller/IPMask");
				if (it.MoveNext())
					IPMask = it.Current.Value;
				it = nav.Select("/Controller/IPDNS");
				if (it.MoveNext())
					IPDNS = it.Current.Value;
				it = nav.Select("/Controller/Local");
				if (it.MoveNext())
				{
					try
					{
						Local = Convert.ToBoolean(it.Current.Value);
					}
					catch
					{
						Local = true;
					}
				}
				it = nav.Select("/Controller/ExtAddr");
				if (it.MoveNext())
					ExtAddr = it.Current.Value;
				it = nav.Select("/Controller/LastPost");
				if (it.MoveNext())
					LastPost = it.Current.Value;
				it = nav.Select("/Controller/SystemVersion");
				if (it.MoveNext())
					Version = it.Current.Value;
				it = nav.Select("/Controller/ConnectionType");
				if (it.MoveNext())
					ConnectionType = it.Current.Value;
				it = nav.Select("/Controller/PortState");
				if (it.MoveNext())
					PortState = Convert.ToBoolean(it.Current.Value);
				it = nav.Select("/Controller/RelayState");
				if (it.MoveNext())
					RelayState = Convert.ToBoolean(it.Current.Value);

				return true;	
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true when there is no file yet. Otherwise it compares only ExtAddr,
		/// SystemVersion and Description with the file, and an element missing from the file does
		/// not count as a change.
		/// </summary>
		private bool AnyChanges()
		{
			if (!File.Exists(Filename))
				return true;

			XPathNavigator nav;
			XPathDocument docNav = OpenDocument(Filename);
			nav = docNav.CreateNavigator();
			XPathNodeIterator it;
			bool changed = false;
			it = nav.Select("/Controller/ExtAddr");
			if (it.MoveNext())
			{
				if (this.ExtAddr != it.Current.Value)
					changed = true;
			}
			it = nav.Select("/Controller/SystemVersion");
			if (it.MoveNext())
			{
				if (this.Version != it.Current.Value)
					changed = true;
			}
			it = nav.Select("/Controller/Description");
			if (it.MoveNext())
			{
				if (this.description != it.Current.Value)
					changed = true;
			}
			return changed;
		}

		/// <summary>
		/// Returns false and writes nothing unless AnyChanges reports a difference. The notes are
		/// read before Save2 overwrites the file, so the stored Notes carry over.
		/// </summary>
		public bool Save()
		{
			if (!AnyChanges())
				return false;

			Save2(LoadNotes());
			return true;
		}

		/// <summary>
		/// Builds a new document and overwrites Filename. The elements are written in the order
		/// Load reads them, with the password encrypted and the notes placed last in a CDATA
		/// section.
		/// </summary>
		public bool Save2(string notes)
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement root = xmlDoc.CreateElement("Controller");
			XmlNode node = xmlDoc.AppendChild(root);
			XmlElement elemd = xmlDoc.CreateElement("Version");
			elemd.InnerText = "1.0.0.0";
			node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("User");
            elemd.InnerText = User;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("IPAddress");
            elemd.InnerText = ipAddress;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("Description");
            elemd.InnerText = description;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("Password");
            elemd.InnerText = EncDec.Encrypt(password, pw);
            node.AppendChild(elemd);
  			elemd = xmlDoc.CreateElement("SystemType");
            elemd.InnerText = systemType;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("Mac");
            elemd.InnerText = Mac;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("IPGateway");
            elemd.InnerText = IPGateway;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("IPMask");
            elemd.InnerText = IPMask;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("IPDNS");
            elemd.InnerText = IPDNS;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("Local");
            elemd.InnerText = Local.ToString();
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("ExtAddr");
            elemd.InnerText = ExtAddr;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("LastPost");
            elemd.InnerText = LastPost;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("SystemVersion");
            elemd.InnerText = Version;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("ConnectionType");
            elemd.InnerText = ConnectionType;
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("PortState");
            elemd.InnerText = PortState.ToString();
            node.AppendChild(elemd);
            elemd = xmlDoc.CreateElement("RelayState");
            elemd.InnerText = RelayState.ToString();
            node.AppendChild(elemd);

			XmlNode newElem = xmlDoc.CreateElement("Notes");	
			XmlCDataSection cdata = xmlDoc.CreateCDataSection(notes);
			newElem.AppendChild(cdata);
			node.AppendChild(newElem);

			xmlDoc.Save(Filename);

            return true;
		}

		/// <summary>
		/// Returns an empty string when the file or the Notes element does not exist.
		/// </summary>
		public string LoadNotes()
		{
			string notes = ""; // default for notes

			if (!File.Exists(Filename))
				return "";

			XPathNavigator nav;
			XPathDocument docNav = OpenDocument(Filename);
			nav = docNav.CreateNavigator();
			XPathNodeIterator it;

			it = nav.Select("/Controller/Notes");
			if (it.MoveNext())
				notes = it.Current.Value;
			
			return notes;
		}

		/// <summary>
		/// Load runs first, so values present in the file replace the in-memory fields before Save2
		/// writes them back with the new notes. Always returns true.
		/// </summary>
		public bool SaveNotes(string notes)
		{
			bool success = true;

			Load();
			Save2(notes);

			return success;
		}

		/// <summary>
		/// True only when User is non-null and has at least one character.
		/// </summary>
		public bool IsValid()
		{
			bool valid = true;
			
			if ((User == null) || (User.Length <= 0))
				valid = false;

			return valid;
		}

		public string User
		{
			get
			{
				return this.user;
			}
			set { this.user = value; }
		}

		public string IPAddress
		{
			get
			{
				int indx = ipAddress.IndexOf(' ');
				while (indx > -1)
				{
					ipAddress = ipAddress.Remove(indx, 1);
					indx = ipAddress.IndexOf(' ');
				}
				return ipAddress;
			}
			set { ipAddress = value; }
		}

		public string IPAddressPadded
		{
			get
			{
				string[] strarr;
				strarr = ipAddress.Split('.');
				if (strarr.Length < 4)
					return ipAddress;
				for (int i=0; i<strarr.Length; i++)
				{
					strarr[i] = strarr[i].PadLeft(3, ' ');
				}
				return strarr[0] + "." + strarr[1] + "." + strarr[2] + "." + strarr[3];
			}
			// Stores the padded text as-is; the IPAddress getter strips the spaces later.
			set { ipAddress = value; }
		}

		public string Description
		{
			get
			{
				return description;
			}
			set { description = value; }
		}

		public string Password
		{
			get
			{
				return password;
			}
			set { password = value; }
		}

		public string Filename
		{
			get
			{
				return filename;
			}
			set { filename = value; }
		}

		public string SystemType
		{
			get
			{
				return systemType;
			}
			set { systemType = value; }
		}

		public string Mac
		{
			get
			{
				return mac;
			}
			set { mac = value; }
		}

		public int Port 
		{
			get
			{
				return port;
			}
			set { port = value; }
		}

		public bool ValidVersion 
		{
			get
			{
				return validVersion;
			}
			set { validVersion = value; }
		}

		public int RecvBytes 
		{
			get
			{
				return recvBytes;
			}
			set { recvBytes = value; }
		}

		public string IPMask
		{
			get { return ipMask; }
			set { ipMask = value; }
		}

		public string IPDNS
		{
			get { return ipDNS; }
			set { ipDNS = value; }
		}

		public string IPGateway
		{
			get { return ipGateway; }
			set { ipGateway = value; }
		}

		public byte[] Databytes
		{
			get
			{
				return databytes;
			}
			set { databytes = value; }
		}

		public bool Local
		{
			get { return local; }
			set { local = value; }
		}

		public string ExtAddr
		{
			get
			{
				// Same in-place space stripping as IPAddress, including the port suffix if there
				// is one.
				int indx = extAddr.IndexOf(' ');
				while (indx > -1)
				{
					extAddr = extAddr.Remove(indx, 1);
					indx = extAddr.IndexOf(' ');
				}
				return extAddr;
			}
			set 
			{ 
				extAddr = value;
				// Parses the port only when a colon appears after the first character. Without a
				// colon, extPort keeps its old value.
				int indx = extAddr.IndexOf(':');
				if (indx > 0)
				{
					string str = extAddr.Substring(indx + 1);
					extPort = Convert.ToInt32(str);
				}
			}
		}

		public string ExtAddrPadded
		{
			get
			{
				string[] strarr;
				strarr = extAddr.Split('.');
				if (strarr.Length < 4)
					return extAddr;
				for (int i=0; i<strarr.Length; i++)
				{
					strarr[i] = strarr[i].PadLeft(3, ' ');
				}
				return strarr[0] + "." + strarr[1] + "." + strarr[2] + "." + strarr[3];
			}
			// Unlike ExtAddr, this setter does not update extPort.
			set { extAddr = value; }
		}

		public string LastPost
		{
			get { return lastPost; }
			set { lastPost = value; }
		}

		public string Version
		{
			get { return version; }
			set { version = value; }
		}

		public string ConnectionType
		{
			get { return connectionType; }
			set { connectionType = value; }
		}

		public bool PortState
		{
			get { return portState; }
			set { portState = value; }
		}

		public bool RelayState
		{
			get { return relayState; }
			set { relayState = value; }
		}

		/// <summary>
		/// Returns 0 for every SystemType value.
		/// </summary>
		public int SystemTypeInt
		{
			get 
			{
				return 0;
			}
		}

		public int ExtPort
		{
			get { return extPort; }
			set { extPort = value; }
		}
	}
}
