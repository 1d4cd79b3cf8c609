using System;
using System.IO;
using System.Text;
using HLUtilities;

namespace SyroTix
{
    /// <summary>
    /// One HL message: the 8-byte header (short sender, short message ID, int body length, all
    /// little-endian) and a body that Put* appends to and Get* reads with a cursor. Strings and
    /// byte arrays use the BinaryBuffer format; ints, shorts, WORDs and bytes are unpadded.
    /// Get* return false, and leave the cursor, when the body has too few bytes left.
    /// </summary>
    public class CHLMSG
    {
        private MemoryStream body = new MemoryStream();
        private int pos;
        private int nBytes = -1;

        public int SenderID;
        public int MessageID;

        public CHLMSG() { }

        public CHLMSG(int sender, int msgID)
        {
            SenderID = sender;
            MessageID = msgID;
        }

        /// <summary>
        /// The body length from the header once SetHeader has run, else the length of the body.
        /// </summary>
        public int NBytes { get { return nBytes >= 0 ? nBytes : (int)body.Length; } }

        public void SetHeader(byte[] header)
        {
            SenderID = BitConverter.ToInt16(header, 0);
            MessageID = BitConverter.ToUInt16(header, 2);
            nBytes = BitConverter.ToInt32(header, 4);
        }

        public byte[] MSG()
        {
            byte[] msg = new byte[8 + body.Length];
            BitConverter.GetBytes((short)SenderID).CopyTo(msg, 0);
            BitConverter.GetBytes((short)MessageID).CopyTo(msg, 2);
            BitConverter.GetBytes((int)body.Length).CopyTo(msg, 4);
            Array.Copy(body.GetBuffer(), 0, msg, 8, body.Length);
            return msg;
        }

        /// <summary>
        /// Replaces the body with buf[start..end) and rewinds the cursor.
        /// </summary>
        public void MSG(byte[] buf, int start, int end)
        {
            body.SetLength(0);
            pos = 0;
            MSG2(buf, start, end);
        }

        /// <summary>
        /// Appends buf[start..end) to the body, for a message that arrives in several reads.
        /// </summary>
        public void MSG2(byte[] buf, int start, int end)
        {
            if (end > start)
                body.Write(buf, start, end - start);
        }

        private BinaryWriter Writer { get { return new BinaryWriter(body); } }

        public void PutInt(int value) { Writer.Write(value); }

        public void PutString(string value) { BinaryBuffer.PutStringHL(value ?? "", Writer); }

        /// <summary>
        /// Raw bytes, zero-padded to 4; the caller writes the length before them.
        /// </summary>
        public void PutData(byte[] data)
        {
            Writer.Write(data);
            Writer.Write(new byte[BinaryBuffer.DWORDAlign(data.Length) - data.Length]);
        }

        private int Left { get { return Math.Min((int)body.Length, NBytes) - pos; } }

        public bool GetInt(ref int value)
        {
            if (Left < 4) return false;
            value = BitConverter.ToInt32(body.GetBuffer(), pos);
            pos += 4;
            return true;
        }

        public bool GetShort(ref short value)
        {
            if (Left < 2) return false;
            value = BitConverter.ToInt16(body.GetBuffer(), pos);
            pos += 2;
            return true;
        }

        public bool GetWORD(ref ushort value)
        {
            if (Left < 2) return false;
            value = BitConverter.ToUInt16(body.GetBuffer(), pos);
            pos += 2;
            return true;
        }

        public bool GetBYTE(ref byte value)
        {
            if (Left < 1) return false;
            value = body.GetBuffer()[pos++];
            return true;
        }

        public bool GetString(ref string value)
        {
            if (Left < 4) return false;
            try
            {
                // Latin-1 reads one byte per character, as PutStringHL writes them.
                using (MemoryStream ms = new MemoryStream(body.GetBuffer(), pos, Left))
                {
                    string s = BinaryBuffer.GetStringHL(new BinaryReader(ms, Encoding.GetEncoding(28591)));
                    pos += (int)ms.Position;
                    value = s;
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
