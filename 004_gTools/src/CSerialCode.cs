/*
 * Holds one named serial command with a function word, a TermType value and its bytes, and reads
 * or writes them through a CHLFile in a fixed order. The schema number decides which fields exist:
 * above 266 the function word is stored, above 269 TermType as well. On any failed read or write
 * the method closes the file itself before returning false, so callers must not close it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroTix;

namespace gTools
{
    public class CSerialCode
    {
        private string m_sName = "";
        private List<byte> m_pData = new List<byte>();
        private UInt16 m_wFunction = 0;
        /// <summary>
        /// Stays 1 on a new instance read from a schema of 269 or lower, which carries no TermType.
        /// </summary>
        private int m_iTermType = 1;

        //
        //Properties
        //
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }
        public UInt16 Function
        {
            get { return m_wFunction; }
            set { m_wFunction = value; }
        }
        public int TermType
        {
            get { return m_iTermType; }
            set { m_iTermType = value; }
        }
        public List<byte> Data
        {
            get { return m_pData; }
            set { m_pData = value; }
        }

        public CSerialCode()
        {
        }
        /// <summary>
        /// Copies only the name and the bytes; Function and TermType keep their defaults of 0 and
        /// 1.
        /// </summary>
        public CSerialCode(TSerialCommand command)
        {
            m_sName = command.Name;
            foreach (byte c in command.Data)
                Data.Add(c);
        }

        public bool Read(CHLFile file, int iSchema)
        {
            if (file.ReadString(ref m_sName) == false)
            {
                file.Close();
                return false;
            }

            //Check schema version
            if (iSchema > 266)
            {
                if (file.ReadWORD(ref m_wFunction) == false)
                {
                    file.Close();
                    return false;
                }
            }

            //Check schema version
            if (iSchema > 269)
            {
                if (file.ReadInt(ref m_iTermType) == false)
                {
                    file.Close();
                    return false;
                }
            }

            if (file.ReadByteList(ref m_pData) == false)
            {
                file.Close();
                return false;
            }
            return true;
        }
        public bool Write(CHLFile file, int iSchema)
        {
            // Write must mirror Read's field order and schema checks exactly, or files written
            // here would not read back.
            if (file.WriteString(m_sName) == false)
            {
                file.Close();
                return false;
            }


            //Check schema version
            if (iSchema > 266)
            {
                if (file.WriteWORD(m_wFunction) == false)
                {
                    file.Close();
                    return false;
                }
            }

            //Check schema version
            if (iSchema > 269)
            {
                if (file.WriteInt(m_iTermType) == false)
                {
                    file.Close();
                    return false;
                }
            }

            if (file.WriteByteList(m_pData) == false)
            {
                file.Close();
                return false;
            }
            return true;
        }

    }
}
