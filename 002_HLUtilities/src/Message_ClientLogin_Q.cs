using System;
using System.Linq;
using System.IO;

namespace HLUtilities
{
    /// <summary>
    /// Class holds system login data
    /// This message contains app version, login name and encrypted password data
    /// </summary>
    public class Message_ClientLogin_Q : MessageHL
    {
        private const int HL_PROC_WIN32 = 2;

        int iConnectionType;
        string sLoginName;
        byte[] passEncrypted;
        /// <summary>
        /// Defaults to the Win32 value for outgoing messages; a parsed message takes the value from
        /// the wire.
        /// </summary>
        int PROC_INT = HL_PROC_WIN32;

        /// <summary>
        /// Contruct new MessageType from raw data
        /// </summary>
        /// <param name="msg">Login Value message raw data</param>
        public Message_ClientLogin_Q(byte[] msg)
            : base(msg)
        {
            try
            {
                using (MemoryStream memStream = new MemoryStream(msgData, 0, msgData.Length))
                {
                    using (BinaryReader readerBIN = new BinaryReader(memStream))
                    {
                        // The leading int is read only to advance the stream; its value is
                        // discarded.
                        readerBIN.ReadInt32(); //version of key manager used in GUI
                        iConnectionType = readerBIN.ReadInt32();
                        sLoginName = BinaryBuffer.GetStringHL(readerBIN);
                        passEncrypted = BinaryBuffer.GetBytesHL(readerBIN);
                        PROC_INT = readerBIN.ReadInt32();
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
        /// Construct new message from supplied data
        /// </summary>
        /// <param name="shSenderID">Sender ID</param>
        /// <param name="iConnectionType">Type of the connection</param>
        /// <param name="sLoginName">Login name</param>
        /// <param name="passEncrypted">Encrypted password and challenge string</param>
        public Message_ClientLogin_Q(short shSenderID, int iConnectionType, string sLoginName, byte[] passEncrypted)
            : base(shSenderID, HLM_Message.HLM_CLIENTLOGIN_Q)
        {
            this.iConnectionType = iConnectionType;
            this.sLoginName = sLoginName;
            this.passEncrypted = passEncrypted;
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
                    // Fixed value always sent in the first int slot; the parse constructor ignores
                    // it.
                    writerBIN.Write(360);
                    writerBIN.Write(iConnectionType);
                    BinaryBuffer.PutStringHL(sLoginName, writerBIN);
                    // A null password is written as length 0 and comes back as null when parsed.
                    BinaryBuffer.PutBytesHL(passEncrypted, writerBIN);
                    writerBIN.Write(PROC_INT);
                }
                msgData = memStream.ToArray();              
            }
        }

        public override string ToString()
        {
            return string.Format("{0}\nConnectionType: {1}\nLoginName: {2}", base.ToString(), iConnectionType, sLoginName);
        }
    }
}
