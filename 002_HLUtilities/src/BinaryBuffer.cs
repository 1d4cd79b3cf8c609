using System;
using System.Text;
using System.IO;

namespace HLUtilities
{
    /// <summary>
    /// Helpers to read and write length prefixed, DWORD aligned strings and byte arrays
    /// with BinaryReader and BinaryWriter
    /// </summary>
    public static class BinaryBuffer
    {
        private const int MAX_STRING = 65535;
        /// <summary>
        /// High bit of the length marks a UTF-16 string; the remaining bits then give its byte
        /// count.
        /// </summary>
        private const uint UNICODE_BIT = 0x80000000;

        //
        //Methods used for both Unicode and non Unicode strings
        //
        #region Used by Unicode and non Unicode Strings
        public static void PutStringHL(string sString, BinaryWriter writerBIN)
        { // no marshaling required for byte buffer (ASCII only)
            // Writes one byte per char, so characters above 0xFF are truncated; the length field
            // counts characters, and the Unicode bit is never set on write.
            int iLength = sString.Length;
            writerBIN.Write(iLength);	// write the length

            if (iLength > 0)
            {
                int numBytesToWrite = DWORDAlign(iLength);
                // write as many bytes of data as the string has characters
                byte[] writeBytes = new byte[numBytesToWrite];
                char[] strChars = sString.ToCharArray();
                // E.g. "abcde" gives length 5 and 8 bytes: 5 characters and 3 zero bytes.
                for (int i = 0; i < numBytesToWrite; i++)
                {
                    if (i < strChars.Length)
                        writeBytes[i] = (byte)strChars[i];
                    else
                        writeBytes[i] = 0;
                }
                writerBIN.Write(writeBytes);
            }
        }

        public static string GetStringHL(BinaryReader readerBIN)
        {
            int length = readerBIN.ReadInt32();		// the character count is stored as an integer
            string s;

            int numCharsOrig;
            bool bIsUnicode = (length & UNICODE_BIT) > 0;
            if (bIsUnicode)
            {
                // A Unicode length of 10 bytes gives 5 characters; the padding below is computed
                // from the 10-byte length.
                length = (int)(length & ~UNICODE_BIT);
                numCharsOrig = length / 2;
                // A new reader over the same stream with UTF-16 decoding, so following reads
                // continue from the current position.
                readerBIN = new BinaryReader(readerBIN.BaseStream, Encoding.Unicode);
            }
            else
                numCharsOrig = length;

            // Checks the character count before allocating; a length of 0 yields "" without
            // consuming any bytes.
            if (numCharsOrig < 0 || numCharsOrig > MAX_STRING)
            {
                string str = "Invalid message: String length (" + numCharsOrig + ") is invalid";
                throw new Exception(str);
            }

            if (numCharsOrig > 0)
            {
                char[] charArray = readerBIN.ReadChars(numCharsOrig);
                s = new string(charArray, 0, numCharsOrig);
                int iPadding = DWORDAlign(length) - length;
                readerBIN.ReadBytes(iPadding);
            }
            else
                s = "";

            return s;
        }
        
        public static void PutBytesHL(byte[] data, BinaryWriter writerBIN)
        { // no marshaling required for byte buffer
            // A null array is written as length 0 with no payload.
            int iLength = data != null ? data.Length : 0;
            writerBIN.Write(iLength);	// write the length
            if (iLength > 0)
            {
                writerBIN.Write(data);
                // add padding too
                int numBytesToWrite = DWORDAlign(iLength);
                int iPadding = numBytesToWrite - data.Length;
                byte[] writePadding = new byte[iPadding];
                for (int i = 0; i < iPadding; i++)
                    writePadding[i] = 0;
                writerBIN.Write(writePadding);
            }
        }

        public static byte[] GetBytesHL(BinaryReader readerBIN)
        { // no marshaling required for byte buffer
            byte[] theData;
            int length = readerBIN.ReadInt32();		// the byte count is stored as an integer
            if (length > 0)
            {
                Stream baseStream = readerBIN.BaseStream;
                // Rejects a length larger than the bytes left, when the stream can report it,
                // before allocating the buffer.
                if (baseStream.CanSeek && length > baseStream.Length - baseStream.Position)
                {
                    string str = "Invalid message: Byte array length (" + length + ") is invalid";
                    throw new Exception(str);
                }
                theData = readerBIN.ReadBytes(length);
                int numBytes = DWORDAlign(length);
                int iPadding = numBytes - length;
                readerBIN.ReadBytes(iPadding);
            }
            else
                theData = null;
            return theData;
        }


        /// <summary>
        /// Rounds up to the next multiple of 4, e.g. 5 gives 8 and 8 stays 8.
        /// </summary>
        public static int DWORDAlign(int iN)
        {
            int modulus = iN % 4;
            if (modulus == 0)
                return iN;

            return iN + (4 - modulus);
        }
        #endregion
    }
}
