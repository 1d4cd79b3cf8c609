using System;
using System.IO;

namespace HLUtilities
{
    /// <summary>
    /// Class holds client login answer data
    /// This message contains the local login flag and password data
    /// </summary>
    public class Message_ClientLogin_A : MessageHL
    {
        bool bLocal;
        byte[] data;
        public bool IsLocal { get { return bLocal; } }
        public byte[] Data { get { return data; } }
        /// <summary>
        /// Contruct new MessageType from raw data
        /// </summary>
        /// <param name="msg">Login answer message raw data</param>
        public Message_ClientLogin_A(byte[] msg)
            : base(msg)
        {
            try
            {
                using (MemoryStream memStream = new MemoryStream(msgData, 0, msgData.Length))
                {
                    using (BinaryReader readerBIN = new BinaryReader(memStream))
                    {
                        bLocal = (readerBIN.ReadByte() == 1);
                        // ReadBytes returns fewer than 16 bytes rather than throwing when the body
                        // is short.
                        data = readerBIN.ReadBytes(16);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown with the message ID so the caller can tell which message failed to
                // parse.
                string errMsg = "Message " + messageID.ToString() + " parsing failed. Error: " + ex.Message;
                throw new Exception(errMsg);
            }
        }

        /// <summary>
        /// Construct new message from supplied data
        /// </summary>
        /// <param name="shSenderID">Sender ID</param>
        /// <param name="bLocal">Local login</param>
        /// <param name="data">Encrypted password data</param>
        public Message_ClientLogin_A(short shSenderID, bool bLocal, byte[] data)
            : base(shSenderID, HLM_Message.HLM_CLIENTLOGIN_A)
        {
            this.bLocal = bLocal;
            this.data = data;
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
                    writerBIN.Write((byte)(bLocal ? 1 : 0));
                    // Data is written as is, with no length prefix, so the sender must pass
                    // exactly 16 bytes for the reader to match.
                    writerBIN.Write(data);
                }
                msgData = memStream.ToArray();              
            }
        }
    }
}
