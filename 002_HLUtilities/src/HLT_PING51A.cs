/*
 * Decodes a fixed-layout ping reply into fields, reading them in order with a BinaryReader. Two
 * packet lengths are accepted, and they differ only in the width of the description. The string
 * properties turn the null-padded char arrays into trimmed strings when they are read.
 */
using System;
using System.IO;

namespace HLUtilities
{
    /// <summary>
    /// PingHLTUnit has response from the server. The structure of the packet is defined in the header file
    /// This class translates the byte message into managed data
    /// </summary>
    public class HLT_PING51A
    {
        /// <summary>
        /// 80 = 4 (ID) + 4 (IP) + 2 (port) + 1 + 1 (types) + 28 (name) + 12 (MAC) + 28
        /// (description); 180 has the same layout with a 128-char description.
        /// </summary>
        public static int HLT_PING51A_SIZE_OLD = 80;
        public static int HLT_PING51A_SIZE = 180;
        
        int iMessageID;
        int iIP;
        short shPort;
        byte byGatewayType;
        byte byGatewaySubType;
        char[] cGatewayName;
        char[] cGatewayMAC;
        char[] cDescription;

        //
        // Return the Message ID. This message type
        //
        public int MessageID
        {
            get { return iMessageID; }
        }

        public string IP
        {
            get 
            {
                return string.Format("{0}.{1}.{2}.{3}", (byte)(iIP & 0x000000ff), 
                        (byte)((iIP & 0x0000ff00) >> 8),
                        (byte)((iIP & 0x00ff0000) >> 16),
                        (byte)((iIP & 0xff000000) >> 24));
            }
        }

        public short Port
        {
            get { return shPort; }
        }

        public byte GatewayType
        {
            get { return byGatewayType; }
        }

        public byte GatewaySubType
        {
            get { return byGatewaySubType; }
        }

        public string GatewayName
        {
            get 
            {
                // The fixed-width fields are padded with '\0'; Trim removes padding from both
                // ends, but not nulls inside the text.
                string sString = new string(cGatewayName);
                return sString.Trim('\0'); 
            }
        }

        public string GatewayMAC
        {
            get 
            {
                string sString = new string(cGatewayMAC);
                return sString.Trim('\0'); 
            }
        }

        public string Description
        {
            get 
            {
                string sString = new string(cDescription);
                return sString.Trim('\0');
            }
        }

        //
        // Construct new message from raw data
        //
        public HLT_PING51A(byte[] buf)
        {
            try
            {
                using (MemoryStream memStream = new MemoryStream(buf, 0, buf.Length))
                {
                    using (BinaryReader readerBIN = new BinaryReader(memStream))
                    {
                        iMessageID = readerBIN.ReadInt32();
                        iIP = readerBIN.ReadInt32();
                        shPort = readerBIN.ReadInt16();
                        byGatewayType = readerBIN.ReadByte();
                        byGatewaySubType = readerBIN.ReadByte();
                        // The reader uses its default UTF-8 decoding, so these char counts match
                        // byte counts only when the bytes are ASCII.
                        cGatewayName = readerBIN.ReadChars(28);
                        cGatewayMAC = readerBIN.ReadChars(12);
                        //newer gateways send a larger description (HLT_PING51A_SIZE), so we're recognizing
                        //the difference between the current and the new packet
                        int iCharsInPacket = (HLT_PING51A_SIZE == buf.Length) ? 128 : 28;
                        // Any buffer length other than exactly 180, including 80, takes the
                        // 28-char description.
                        cDescription = readerBIN.ReadChars(iCharsInPacket);
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors from a short buffer end here; the message is kept, but the original
                // exception type is lost.
                throw new Exception(string.Format("(HLT_PING51A) Message parsing failed. Error: {0}", ex.Message));
            }
        }
	}
}
