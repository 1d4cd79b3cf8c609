using System;
using System.IO;

namespace HLUtilities
{
    /// <summary>
    /// This class holds challenge data for a system
    /// This message answers the request for a challenge string sent before login
    /// </summary>
    public class Message_ChallengeString_A : MessageHL
    {
        private string sChallengeStr;
        public string ChallengeStr { get { return sChallengeStr; } }

        /// <summary>
        /// Construct new Message from supplied data
        /// </summary>
        /// <param name="msg">Incoming message raw data</param>
        public Message_ChallengeString_A(byte[] msg)
            : base(msg)
        {
            try
            {
                using (MemoryStream memStream = new MemoryStream(msgData, 0, msgData.Length))
                {
                    using (BinaryReader readerBIN = new BinaryReader(memStream))
                    {
                        sChallengeStr = BinaryBuffer.GetStringHL(readerBIN);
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
        /// Construct new message from supplied challenge string
        /// </summary>
        /// <param name="shSenderID">Sender ID</param>
        /// <param name="sChallengeStr">Challenge string</param>
        public Message_ChallengeString_A(short shSenderID, string sChallengeStr)
            : base(shSenderID, HLM_Message.HLM_CHALLENGESTRING_A)
        {
            this.sChallengeStr = sChallengeStr;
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
                    // The string goes out one byte per character, so non-ASCII characters lose
                    // their high byte.
                    BinaryBuffer.PutStringHL(sChallengeStr, writerBIN);                    
                }
                msgData = memStream.ToArray();              
            }
        }

        public override string ToString()
        {
            return string.Format("{0}\nChallenge: {1}", base.ToString(), sChallengeStr);
        }
    }
}
