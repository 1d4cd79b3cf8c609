using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace HLUtilities
{
    /// <summary>
    /// This class is used as Get System ID Query message.
    /// It requests the system definition data:
    /// MAC address, system name, description and version
    /// </summary>
    public class Message_GetSystemID_Q : MessageHL
    {
        /// <summary>
        /// Construct a new message data from given buffer data
        /// </summary>
        /// <param name="msg">Raw data of incoming message</param>
        public Message_GetSystemID_Q(byte[] msg)
            : base(msg)
        {
            try
            {
                using (MemoryStream memStream = new MemoryStream(msgData, 0, msgData.Length))
                {
                    using (BinaryReader readerBIN = new BinaryReader(memStream))
                    {
                        // The value is read to check the body holds an int; a shorter body fails
                        // parsing.
                        readerBIN.ReadInt32(); // #5
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Message " + messageID.ToString() + " parsing failed. Error: " + ex.Message;
                throw new Exception(errMsg);
            }
        }

        /// <summary>
        /// Construct Get System ID message
        /// </summary>
        /// <param name="shSenderID">Sender ID</param>
        public Message_GetSystemID_Q(short shSenderID)
            : base(shSenderID, HLM_Message.HLM_KEYMANAGER_GETSYSTEMID_Q)
        {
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
                    writerBIN.Write(5); // #5
                }
                msgData = memStream.ToArray();                
            }
        }
    }
}
