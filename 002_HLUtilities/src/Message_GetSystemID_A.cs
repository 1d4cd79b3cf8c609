/*
 * Reads or builds the system identification answer: a leading integer followed by length-prefixed,
 * 4-byte-aligned strings written through BinaryBuffer. The parsing constructor reads the msgData
 * buffer after the base constructor has run, while the other constructor stores fields for
 * PackMessageData to write. The reading order and the writing order must stay the same.
 */
using System;
using System.IO;

namespace HLUtilities
{
    /// <summary>
    /// Class holds system definition data
    /// This message contains system MAC address, name, description and version
    /// </summary>
    public class Message_GetSystemID_A : MessageHL
    {
        string sMAC;
        string sSystemName;
        string sDescription;
        string sVersion;

        public string MAC { get { return sMAC; } }
        public string SystemName { get { return sSystemName; } }
        public string Description { get { return sDescription; } }
        public string Version { get { return sVersion; } }        

        /// <summary>
        /// Contruct new Message from raw data
        /// </summary>
        /// <param name="msg">Incoming message raw data</param>
        public Message_GetSystemID_A(byte[] msg)
            : base(msg)
        {

            try
            {
                using (MemoryStream memStream = new MemoryStream(msgData, 0, msgData.Length))
                {
                    using (BinaryReader readerBIN = new BinaryReader(memStream))
                    {
                        // This leading integer decides whether a version string follows: values of
                        // 4 or more read it, and smaller values leave sVersion null.
                        // PackMessageData writes 5, so messages built here always include the
                        // version.
                        int iExtraInfoPresent = readerBIN.ReadInt32();
                        // Each string is read from a length, its characters and padding up to a
                        // multiple of 4 bytes. For example, a 5-char MAC takes 4 + 8 bytes before
                        // the name starts.
                        sMAC = BinaryBuffer.GetStringHL(readerBIN);
                        sSystemName = BinaryBuffer.GetStringHL(readerBIN);
                        sDescription = BinaryBuffer.GetStringHL(readerBIN);
                        if (iExtraInfoPresent >= 4)
                        {
                            sVersion = BinaryBuffer.GetStringHL(readerBIN);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read failure is rethrown as a plain Exception, with the message ID from the
                // base class added to the text.
                string errMsg = "Message " + messageID.ToString() + " parsing failed. Error: " + ex.Message;
                throw new Exception(errMsg);
            }
        }

        /// <summary>
        /// Construct new message from supplied data
        /// </summary>
        /// <param name="shSenderID">Sender ID</param>
        /// <param name="sMAC">MAC address</param>
        /// <param name="sSystemName">System name</param>
        /// <param name="sDescription">System description</param>
        /// <param name="sVersion">System version</param>
        public Message_GetSystemID_A(short shSenderID, string sMAC, string sSystemName, string sDescription, string sVersion)
            : base(shSenderID, HLM_Message.HLM_KEYMANAGER_GETSYSTEMID_A)
        {
            this.sMAC = sMAC;
            this.sSystemName = sSystemName;
            this.sDescription = sDescription;
            this.sVersion = sVersion;
        }

        /// <summary>
        /// Pack data fields into data buffer
        /// </summary>
        protected override void PackMessageData()
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter writerBIN = new BinaryWriter(memStream))
                {                    
                    writerBIN.Write(5); //Extra info present
                    // PutStringHL writes only the low byte of each character, so non-ASCII text
                    // does not round-trip.
                    BinaryBuffer.PutStringHL(sMAC, writerBIN);
                    BinaryBuffer.PutStringHL(sSystemName, writerBIN);
                    BinaryBuffer.PutStringHL(sDescription, writerBIN);
                    BinaryBuffer.PutStringHL(sVersion, writerBIN);
                }
                msgData = memStream.ToArray();                
            }
        }

        public override string ToString()
        {
            // The description is printed under the "Serial Number" label.
            return string.Format("{0}\nMAC: {1}\nName: {2}\nSerial Number: {3}\nVersion: {4}",
                        base.ToString(), sMAC, sSystemName, sDescription, Version);
        }
    }
}
