/*
 * Loads, edits and saves a serial device file: a schema number, a command count, then each command
 * as CSerialCode writes it. Read fills the code list from such a file, merging commands that share
 * a name, or with convert set turns a .SC4_SER file into commands through TSerial_File. Write
 * saves the list back, by default to the file last read or written. The byte-editing methods act
 * on one command's data list and return false, leaving it unchanged, when the index is out of
 * range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SyroTix;
using System.Windows.Forms;

namespace gTools
{
        //
    //Serial Device Class
    //
    public class CSerialDevice
    {
        private int m_iSchema = 0;
        private string filename;
        /// <summary>
        /// Count from the file header; Write stores the list count instead, so merged duplicates
        /// shrink the saved count.
        /// </summary>
        private int m_iNCommands = 0;
        private List<CSerialCode> m_Codes = new List<CSerialCode>();
        /// <summary>
        /// Target of the parameterless Write; set by Read and by every Write(filename).
        /// </summary>
        private string SelectedFilename;

        //
        //Properties
        //
        public int Schema
        {
            get { return m_iSchema; }
            set { m_iSchema = value; }
        }
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }
        public List<CSerialCode> Codes
        {
            get { return m_Codes; }
        }

        //
        //Class Functions
        //
        public CSerialDevice()
        {
        }
        public void Reset()
        {
            // 495 exceeds both schema thresholds in CSerialCode, so a list written after Reset,
            // including one converted from .SC4_SER, stores Function and TermType.
            m_iSchema = 495;
            m_iNCommands = 0;
            m_Codes.Clear();
        }

        //
        //Disk Functions
        //
        public bool Read(string filename)
        {
            return Read(filename, false);
        }
        public bool Read(string filename, bool convert)
        {
            // Left as "?" when the file does not exist.
            Filename = "?";
            //Does the file exist, quit if not
            if (File.Exists(filename) == false)
                return false;

            Filename = filename;
            SelectedFilename = filename;
            // Reset runs before the extension check, so a .SC4_SER file opened without convert
            // returns false with the list already emptied.
            Reset();

            //Imaging a HLS4 which does not have .SC4 tag.    Convert .ser file to HLS4 memory structure
            if (filename.ToUpper().EndsWith(".SC4_SER"))
            {
                // The extension match ignores case.
                if (convert)
                    return Read_SER(filename);
                return false;
            }

            //Open the file to read, check the schema version
            CHLFile file = new CHLFile();
            if (file.OpenRead(filename) == false)
                return false;

            if (file.ReadInt(ref m_iSchema) == false)
            {
                file.Close();
                return false;
            }

            //Get number of commands in file
            if (file.ReadInt(ref m_iNCommands) == false)
            {
                file.Close();
                return false;
            }

            //Read the commands
            for (int i = 0; i < m_iNCommands; i++)
            {
                CSerialCode command = new CSerialCode();

                // No Close here, since CSerialCode.Read has already closed the file on failure;
                // codes read before the failure stay in the list.
                if (command.Read(file, m_iSchema) == false)
                    return false;

                // Example: a header count of 5 with two commands of the same name yields 4 codes,
                // the later one's values kept in the earlier one's position.
                AddCodeByName(command);
            }
            file.Close();
            return true;
        }

        public bool Read_SER(string filename)
        {
            //Read .Ser file
            TSerial_File ser = new TSerial_File();
            ser.LoadFile(filename);

            //Covert .Ser commands into .Sc4 commands
            CSerialCode cmd;
            // Converted commands are appended without name merging, so duplicate names are kept,
            // and the method returns true regardless of what LoadFile found.
            foreach (TSerialCommand ser_command in ser.Commands)
            {
                cmd = new CSerialCode(ser_command);
                m_Codes.Add(cmd);
            }

            return true;
        }

        public bool Write()
        {
            return Write(SelectedFilename);
        }
        public bool Write(string filename)
        {
            SelectedFilename = filename;
            CHLFile file = new CHLFile();
            if (file.OpenWrite(filename) == false)
                return false;

            //Write the schema version
            if (file.WriteInt(m_iSchema) == false)
            {
                file.Close();
                return false;
            }

            //Write Number of commands
            int iNum = m_Codes.Count;
            if (file.WriteInt(iNum) == false)
            {
                file.Close();
                return false;
            }

            //Write the commands in the spec'd order
            foreach (CSerialCode command in m_Codes)
            {
                // As in Read, a failing command has already closed the file.
                if (command.Write(file, m_iSchema) == false)
                    return false;
            }
            file.Close();
            return true;
        }



        //
        // Edit Commands
        //
        void AddCodeByName(CSerialCode codeIn)
        {
            // Names compare with case-sensitive string equality; the first match takes the
            // incoming Function, TermType and data list, and the incoming object itself is not
            // added.
            foreach (CSerialCode serialCmd in m_Codes)
            {
                if (serialCmd.Name == codeIn.Name)
                {
                    serialCmd.Function = codeIn.Function;
                    serialCmd.TermType = codeIn.TermType;
                    serialCmd.Data = codeIn.Data;
                    return;
                }
            }
            m_Codes.Add(codeIn);
        }
        public bool MoveUp(CSerialCode code, int index)
        {
            // Valid for 1 to Count-1; for example [A,B,C] with index 2 becomes [A,C,B].
            if ((index > 0) && (index < code.Data.Count))
            {
                byte temp = code.Data[index - 1];
                code.Data[index - 1] = code.Data[index];
                code.Data[index] = temp;
                return true;
            }
            return false;
        }
        public bool MoveDown(CSerialCode code, int index)
        {
            // Valid for 0 to Count-2, swapping with the following byte.
            if ((index > -1) && (index < code.Data.Count - 1))
            {
                byte temp = code.Data[index + 1];
                code.Data[index + 1] = code.Data[index];
                code.Data[index] = temp;

                return true;
            }
            return false;
        }
        public bool Remove(CSerialCode code, int index)
        {
            if ((index > -1) && (index < code.Data.Count))
            {
                code.Data.RemoveAt(index);
                return true;
            }
            return false;
        }
        public bool Add(CSerialCode code, int index)
        {
            //Add to the end of the list.
            if ((code.Data.Count == 0) || (index < 0) || (index > (code.Data.Count - 1)))
            {
                code.Data.Add(0);
                return true;
            }

            //Insert in the middle.
            code.Data.Insert(index, 0);
            return true;
        }
        public bool UpdateValue(CSerialCode code, byte value, int index)
        {
            if ((index > -1) && (index < code.Data.Count))
            {
                code.Data[index] = value;
                return true;
            }
            return false;
        }

        public CSerialCode AddCommand()
        {
            // Returns the dialog's NewCode_Serial on OK and null otherwise.
            TCommandAdd command_form = new TCommandAdd(m_Codes);
            if (command_form.ShowDialog() == DialogResult.OK)
                return command_form.NewCode_Serial;

            return null;
        }
        public bool DeleteCommand(CSerialCode code)
        {
            TCommandDelete command_form = new TCommandDelete(m_Codes, code);
            if (command_form.ShowDialog() == DialogResult.OK)
                return true;
            return false;
        }
        public bool RenameCommand(CSerialCode code)
        {
            TCommandRename command_form = new TCommandRename(code);
            if (command_form.ShowDialog() == DialogResult.OK)
                return true;
            return false;
        }
    }
}
