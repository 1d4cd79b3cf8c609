/*
 * Keeps one IR device's header values (ID, name, sender ID, flags) together with its list of IR
 * codes. It loads them from a binary file through CHLFile, or converts an .irf file through
 * TRemote, and writes them back in the same field order. It can also rebuild the list from
 * numbered universal commands through a named template. Read and the template path both clear the
 * list before filling it. LoadTemplate must supply the CUniversalCommands before any AddUniversal
 * helper runs, because the helpers use the stored field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using SyroTix;

namespace gTools
{
	public class CIRDevice
	{
		public List<CIRCode> Codes		{ get { return m_Codes; }}

		int m_iID;
		string m_sName;
		int m_iSenderID;
		int m_iFlags;
		/// <summary>
		/// Write always puts this value first in the file, whatever schema the file was read with.
		/// Read copies it into a local and reads the file's schema there, so reading never changes
		/// this field.
		/// </summary>
		int m_iSchema = 495;
		List<CIRCode> m_Codes = new List<CIRCode>();
		/// <summary>
		/// Set only by LoadTemplate; AddUniversal and LoadTemplate_UniversalRemote dereference it,
		/// so they fail if no template has been loaded yet.
		/// </summary>
		CUniversalCommands	UniversalCommands;
		bool m_bEditable;

		public CIRDevice()
		{
			Reset();
		}
		public void ClearCommands()
		{
			m_Codes.Clear();
		}
		void Reset()
		{
			m_iID = 0;
			m_sName = "";
			m_iSenderID = 0;
			m_iFlags = 0;
			m_Codes.Clear();
			m_bEditable = true;
		}
		/// <summary>
		/// Lets the user pick a .hir file; returns false on cancel without touching the device,
		/// otherwise the result of Read(filename).
		/// </summary>
		public bool Read()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "HIR files|*.hir";
			dlg.Title = "Select a firmware file";
			if (dlg.ShowDialog() == DialogResult.OK)
				return Read(dlg.FileName);

			return false;
		}
		public bool Read(string filename)
		{
			return Read(filename, false);
		}
		/// <summary>
		/// Returns false for a missing file before Reset, so the current data stays. After Reset,
		/// any failed header read returns false, and the fields read before the failure keep their
		/// new values.
		/// </summary>
		public bool Read(string filename, bool convert)
		{
			int iSchema = m_iSchema;
			if (!File.Exists(filename))
				return false;
			Reset();
			// ToUpper makes the extension test case-insensitive. An .irf file is loaded only when
			// convert is true; otherwise the method returns false with the device already reset.
			if (filename.ToUpper().EndsWith(".IRF"))
			{
				if (convert)
					return Read_IRF(filename);
				return false;
			}

			CHLFile file = new CHLFile();
			if (!file.OpenRead(filename))
				return false;

			// The header order is schema, ID, name, sender ID, flags, count. It must match the
			// order in Write, or every later field is read from the wrong place.
			if (!file.ReadInt(ref iSchema))
			{
				file.Close();
				return false;
			}

			if (!file.ReadInt(ref m_iID))
			{
				file.Close();
				return false;
			}
			if (!file.ReadString(ref m_sName))
			{
				file.Close();
				return false;
			}
			if (!file.ReadInt(ref m_iSenderID))
			{
				file.Close();
				return false;
			}
			if (!file.ReadInt(ref m_iFlags))
			{
				file.Close();
				return false;
			}
			int iCount = 0;
			if (!file.ReadInt(ref iCount))
			{
				file.Close();
				return false;
			}
			// An exception from any code stops the loop, keeps the codes read so far, and still
			// returns true. For example, with a count of 10 and the seventh code throwing, the
			// device ends with six codes.
			for (int i = 0; i < iCount; i++)
			{
				try
				{
					CIRCode code = new CIRCode();
					// Each code is parsed with the schema from the file header, not with
					// m_iSchema.
					code.Read(file, iSchema);
					m_Codes.Add(code);
				}
				catch
				{
					break;
				}

			}
			file.Close();

			return true;
		}
		/// <summary>
		/// Only the codes are filled. ID, name, sender ID and flags keep their Reset values, and
		/// the method returns true whatever the remote held.
		/// </summary>
		bool Read_IRF(string filename)
		{
			TRemote remote = new TRemote();
			remote.ReadIRFRemote(filename, false);	// Don't skip matching recorded commands

			foreach (TIRCommand irc in remote.Commands)
			{
				CIRCode code = new CIRCode(irc);
				m_Codes.Add(code);
			}
			return true;
		}
		/// <summary>
		/// Writes the same fields in the same order that Read expects, taking the count from the
		/// current list.
		/// </summary>
		public bool Write(string filename)
		{
			CHLFile file = new CHLFile();
			if (!file.OpenWrite(filename))
				return false;
			if (!file.WriteInt(m_iSchema))
			{
				file.Close();
				return false;
			}
			if (!file.WriteInt(m_iID))
			{
				file.Close();
				return false;
			}
			if (!file.WriteString(m_sName))
			{
				file.Close();
				return false;
			}
			if (!file.WriteInt(m_iSenderID))
			{
				file.Close();
				return false;
			}
			if (!file.WriteInt(m_iFlags))
			{
				file.Close();
				return false;
			}
			int iCount = m_Codes.Count;
			if (!file.WriteInt(iCount))
			{
				file.Close();
				return false;
			}
			// A code that fails to write has closed the file, and the whole write fails.
			foreach (CIRCode code in m_Codes)
			{
				if (code.Write(file) == false)
					return false;
			}
			file.Close();

			return true;
		}
		/// <summary>
		/// Hands the current list to the dialog and returns the dialog's NewCode_IR on OK, or null
		/// on cancel. This method itself does not add anything to m_Codes.
		/// </summary>
		public CIRCode AddCommand()
		{
			TCommandAdd dlgAdd = new TCommandAdd(m_Codes);
			if (dlgAdd.ShowDialog() == DialogResult.OK)
			{
				return dlgAdd.NewCode_IR;
			}
			return null;
		}
		/// <summary>
		/// Returns whether the dialog ended with OK; this method itself does not remove anything
		/// from m_Codes.
		/// </summary>
		public bool DeleteCommand(CIRCode code)
		{
			TCommandDelete dlgDelete = new TCommandDelete(m_Codes, code);
			if (dlgDelete.ShowDialog() == DialogResult.OK)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns whether the dialog ended with OK; this method does not change the code itself.
		/// </summary>
		public bool RenameCommand(CIRCode code)
		{
			TCommandRename dlgRename = new TCommandRename(code);
			if (dlgRename.ShowDialog() == DialogResult.OK)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Applies the same preamble value to both waveforms of every code in the list.
		/// </summary>
		public void CopyPreamble(int preamble)
		{
			foreach (CIRCode code in Codes)
			{
				code.WaveForm0.CopyPreamble(preamble);
				code.WaveForm1.CopyPreamble(preamble);
			}
		}
		/// <summary>
		/// Applies the same repeat value to both waveforms of every code in the list.
		/// </summary>
		public void CopyRepeat(int repeat)
		{
			foreach (CIRCode code in Codes)
			{
				code.WaveForm0.CopyRepeat(repeat);
				code.WaveForm1.CopyRepeat(repeat);
			}
		}

		/// <summary>
		/// The built-in templates of LoadTemplate, offered by the new-file dialog.
		/// </summary>
		public static readonly string[] TemplateNames = { "AM/FM Tuner", "Apple TV", "BLU Ray", "Cable", "CD Player",
			"CD/DVD Changer", "Dish", "DirecTV", "DVD Player", "ELAN OSD", "FiOS", "IR Driven Receiver", "IR Driven TV",
			"TIVO", "Universal Remote", "VCR", "Windows Media Center" };

		/// <summary>
		/// Stores the command table and clears the list, then picks a loader by exact,
		/// case-sensitive name. A name with no case leaves the list empty. Each entry of
		/// TemplateNames has a case here. The order of the AddUniversal calls sets the order of the
		/// codes.
		/// </summary>
		public void LoadTemplate(string templateName, CUniversalCommands universalCommands)
		{
			UniversalCommands = universalCommands;
			ClearCommands();

			switch (templateName)
			{
				case "Universal Remote":
					LoadTemplate_UniversalRemote();
					break;
				case "AM/FM Tuner":
					LoadTemplate_AMFMTuner();
					break;
				case "Cable":
					LoadTemplate_Cable();
					break;
				case "CD Player":
					LoadTemplate_CDPlayer();
					break;
				case "DVD Player":
					// DVD Player and CD/DVD Changer share one loader; the template type only
					// decides whether the changer IDs are added.
					LoadTemplate_CDDVDChanger(TempalteType.IRTEMPLATE_DVD);
					break;
				case "CD/DVD Changer":
					LoadTemplate_CDDVDChanger(TempalteType.IRTEMPLATE_DVD_CHANGER);
					break;
				case "IR Driven Receiver":
					LoadTemplate_IRDrivenReceiver();
					break;
				case "IR Driven TV":
					LoadTemplate_IRDrivenTV();
					break;
				case "TIVO":
					LoadTemplate_TIVO();
					break;
				case "VCR":
					LoadTemplate_VCR();
					break;
				case "Windows Media Center":
					LoadTemplate_WindowsMediaCenter();
					break;
				case "ELAN OSD":
					LoadTemplate_ELANOSD();
					break;
				case "Dish":
					LoadTemplate_DishLoadTemplate_DirecTVFiOS (TempalteType.IRTEMPLATE_DISH);
					break;
				case "DirecTV":
					LoadTemplate_DishLoadTemplate_DirecTVFiOS(TempalteType.IRTEMPLATE_DIRECTV);
					break;
				case "FiOS":
					LoadTemplate_DishLoadTemplate_DirecTVFiOS(TempalteType.IRTEMPLATE_FIOS);
					break;
				case "BLU Ray":
					LoadTemplate_BLURay();
					break;
				case "Apple TV":
					LoadTemplate_AppleTV();
					break;
			}
		}
		void LoadTemplate_UniversalRemote()
		{
			// Walks every ID from 0 to NUniversalCommands - 1.
			int iNCommand = UniversalCommands.NUniversalCommands;
			for (int i = 0; i < iNCommand; i++)
			{
				// Indexes 2100 to 2142 are skipped: LoadTemplate_ELANOSD adds them. IDs with no
				// command are skipped in AddUniversal.
				if ((i >= 2100) && (i <= 2142))
					continue;	// Don't include these ELAN OSD commands
				AddUniversal(i);
			}
		}
		void LoadTemplate_AMFMTuner()
		{
			LoadTunerKeys();
			AddUniversal(1900);
			AddUniversal(1901);
			AddUniversal(1137);
			AddUniversal(1129);
		}
		void LoadTemplate_Cable()
		{
			LoadChannelKeys();
			AddUniversal(1701);
			AddUniversal(1704);
			AddUniversal(1700);
			AddUniversal(1713);
			AddUniversal(1707);
			AddUniversal(1714);
			AddUniversal(1717);
			AddUniversal(1718);
			AddUniversal(1719);
			AddUniversal(1711);
			AddUniversal(1712);
			AddUniversal(1104);
			AddUniversal(1124);
			AddUniversal(1716);
			AddUniversal(1715);
			AddUniversal(1133);
			AddUniversal(1307);
			AddUniversal(1308);
			AddUniversal(1706);
			AddUniversal(1708);
			AddUniversal(1705);
			AddUniversal(1109);
			LoadPIPKeys();
		}
		void LoadTemplate_CDPlayer()
		{
			LoadPrevNext();
			AddUniversal(1117);
			AddUniversal(1109);
			AddUniversal(1112);
			AddUniversal(1302);
		}
		/// <summary>
		/// Both variants get the previous/next pair and eleven fixed IDs. Only the changer adds six
		/// more: i runs 0 to 5, giving 1800 to 1805.
		/// </summary>
		void LoadTemplate_CDDVDChanger(TempalteType iTemplateType)
		{
			LoadPrevNext();
			AddUniversal(1104);
			AddUniversal(1111);
			AddUniversal(1114);
			AddUniversal(1101);
			AddUniversal(1103);
			AddUniversal(1110);
			AddUniversal(1102);
			AddUniversal(1117);
			AddUniversal(1109);
			AddUniversal(1112);
			AddUniversal(1302);

			if (iTemplateType == TempalteType.IRTEMPLATE_DVD_CHANGER)
			{
				for (int i = 0; i < 6; i++)
					AddUniversal(1800 + i);
			}
		}
		void LoadTemplate_IRDrivenReceiver()
		{
			LoadVolumeKeys();

			// Adds the eight IDs 1900 to 1907 between the volume and tuner keys.
			for (int i = 0; i < 8; i++)
				AddUniversal(1900 + i);

			LoadTunerKeys();
		}
		void LoadTemplate_IRDrivenTV()
		{
			LoadVolumeKeys();
			LoadChannelKeys();
			AddUniversal(1109);
			AddUniversal(1715);
		}
		void LoadTemplate_TIVO()
		{
			AddUniversal(1911);
			AddUniversal(1706);
			LoadChannelKeys();

			AddUniversal(1305);
			AddUniversal(1707);
			AddUniversal(1708);
			AddUniversal(1709);
			AddUniversal(1710);
			AddUniversal(1701);
			AddUniversal(1700);
			AddUniversal(1744);
			AddUniversal(1109);
			AddUniversal(1117);
			AddUniversal(1715);
			AddUniversal(1301);
			AddUniversal(1758);
			AddUniversal(1711);
			AddUniversal(1712);
		}
		void LoadTemplate_VCR()
		{
			AddUniversal(1305);
			AddUniversal(1708);
			AddUniversal(1301);
			AddUniversal(1311);
			AddUniversal(1954);
			AddUniversal(1701);
			AddUniversal(1104);
			AddUniversal(1700);
			AddUniversal(1716);
			AddUniversal(1715);
			AddUniversal(1109);
			AddUniversal(1702);
			AddUniversal(1703);
			AddUniversal(1105);
			AddUniversal(1106);
			AddUniversal(1107);
			AddUniversal(1108);
		}
		void LoadTemplate_WindowsMediaCenter()
		{
			AddUniversal(1912);
			AddUniversal(1115);
			AddUniversal(1704);
			AddUniversal(1700);
			AddUniversal(1116);
			LoadPrevNext();
			LoadChannelKeys();
			AddUniversal(1109);
			AddUniversal(1701);
			AddUniversal(1117);
			AddUniversal(2000);
			AddUniversal(2001);
			AddUniversal(2002);
			AddUniversal(2003);
			AddUniversal(2004);
			AddUniversal(1706);
			AddUniversal(1714);
			AddUniversal(1707);
			AddUniversal(1708);
			AddUniversal(1715);
			AddUniversal(1104);
			AddUniversal(1711);
			AddUniversal(1712);
		}
		void LoadTemplate_ELANOSD()
		{
			const int OSD_COMMAND_START = 2100;
			const int OSD_COMMAND_END = 2142;
			// 2142 - 2100 + 1 = 43 commands, from 2100 to 2142.
			const int OSD_COMMAND_COUNT = (OSD_COMMAND_END - OSD_COMMAND_START + 1);
			for (int i = 0; i < OSD_COMMAND_COUNT; i++)
				AddUniversal(OSD_COMMAND_START + i);
		}
		/// <summary>
		/// Dish, DirecTV and FiOS share one list with per-type branches. DirecTV gets 1125 where
		/// the others get 1714. Dish adds 1136, 1742 and 1708. FiOS skips 1720 to 1723 and 1300 in
		/// the shared block, but its own block adds 1720 back, so it still ends with 1720 once.
		/// </summary>
		void LoadTemplate_DishLoadTemplate_DirecTVFiOS(TempalteType iTemplateType)
		{
			AddUniversal(1702);
			AddUniversal(1703);
			AddUniversal(1711);
			AddUniversal(1712);
			AddUniversal(1701);
			AddUniversal(1104);
			if (iTemplateType == TempalteType.IRTEMPLATE_DISH)
				AddUniversal(1136);
			AddUniversal(1700);
			if (iTemplateType == TempalteType.IRTEMPLATE_DIRECTV)
			{
				AddUniversal(1125);
			}
			else
			{
				AddUniversal(1714);
			}
			AddUniversal(1706);
			if (iTemplateType == TempalteType.IRTEMPLATE_DISH)
			{
				AddUniversal(1742);
				AddUniversal(1708);
			}
			if (iTemplateType == TempalteType.IRTEMPLATE_DIRECTV)
			{
				AddUniversal(1743);
				AddUniversal(1729);
				AddUniversal(1704);
				AddUniversal(1708);
				AddUniversal(1724);
				AddUniversal(1716);
			}

			LoadPIPKeys();
			AddUniversal(1707);

			if (iTemplateType != TempalteType.IRTEMPLATE_FIOS)
			{
				AddUniversal(1720);
				AddUniversal(1721);
				AddUniversal(1722);
				AddUniversal(1723);
				AddUniversal(1300);
			}
			if (iTemplateType == TempalteType.IRTEMPLATE_DIRECTV)
			{
				AddUniversal(1315);
				AddUniversal(1132);
				AddUniversal(1109);
			}
			if (iTemplateType == TempalteType.IRTEMPLATE_FIOS)
			{
				AddUniversal(1119);
				AddUniversal(1116);
				AddUniversal(1133);
				AddUniversal(1717);
				AddUniversal(1718);
				AddUniversal(1719);
				AddUniversal(1720);
				AddUniversal(1739);
				AddUniversal(1746);
			}
		}
		void LoadTemplate_BLURay()
		{
			// Both ranges are inclusive: eight IDs from 1800 to 1807, then twenty from 1300 to
			// 1319.
			for (int i = 1800; i <= 1807; i++)
			{
				AddUniversal(i);
			}
			for (int i = 1300; i <= 1319; i++)
			{
				AddUniversal(i);
			}
			AddUniversal(1720);
			AddUniversal(1721);
			AddUniversal(1722);
			AddUniversal(1723);
			AddUniversal(1117);
			AddUniversal(1104);
			AddUniversal(1103);
			AddUniversal(1005);
			AddUniversal(1006);
			AddUniversal(1707);
			AddUniversal(1708);
			AddUniversal(1110);
			AddUniversal(1119);
			AddUniversal(1109);
		}
		void LoadTemplate_AppleTV()
		{
			AddUniversal(1105);
			AddUniversal(1106);
			AddUniversal(1107);
			AddUniversal(1108);
			AddUniversal(1116);
			AddUniversal(1104);
		}

		void LoadPIPKeys()
		{
			const int PIP_COMMAND_START	= 1748;
			const int PIP_COMMAND_END	= 1754;
			// Inclusive range: 1754 - 1748 + 1 = 7 picture-in-picture commands.
			for (int i = PIP_COMMAND_START; i <= PIP_COMMAND_END; i++)
				AddUniversal(i);
		}
		void LoadPrevNext()
		{
			AddUniversal(1005);
			AddUniversal(1006);
		}
		void LoadChannelKeys()
		{
			AddUniversal(1702);
			AddUniversal(1703);
		}
		void LoadVolumeKeys()
		{
			AddUniversal(1400);
			AddUniversal(1401);
		}
		void LoadTunerKeys()
		{
			AddUniversal(1913);
			AddUniversal(1914);
			AddUniversal(1915);
			AddUniversal(1916);
		}
		/// <summary>
		/// Looks up the command name for the ID and adds a new code named after it, with the ID as
		/// its function. Nothing checks for duplicates, so an ID requested twice would be added
		/// twice.
		/// </summary>
		void AddUniversal(int code)
		{
			string command = UniversalCommands.GetCommand(code);

			// Only add to the template if it has a command defined in the command definition list
			if (command != "Unknown")
			{
				CIRCode new_code = new CIRCode();
				new_code.Name = command;
				// Every ID used by the templates is below 65536, so the cast keeps the value
				// unchanged.
				new_code.Function = (ushort)code;
				m_Codes.Add(new_code);
			}
		}
	}
}
