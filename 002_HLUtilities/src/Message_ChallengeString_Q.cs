namespace HLUtilities
{
    /// <summary>
    /// This class holds challenge data for a system
    /// This message is sent before login to get challenge string from the server
    /// </summary>
    public class Message_ChallengeString_Q : MessageHL
    {
        /// <summary>
        /// Construct new Message from supplied data
        /// </summary>
        /// <param name="msg">Incoming message raw data</param>
        public Message_ChallengeString_Q(byte[] msg)
            : base(msg)
        {            
        }

        /// <summary>
        /// Construct new challenge string request message
        /// </summary>
        /// <param name="shSenderID">Sender ID</param>
        public Message_ChallengeString_Q(short shSenderID)
            : base(shSenderID, HLM_Message.HLM_CHALLENGESTRING_Q)
        {            
        }

        /// <summary>
        /// Pack data fields into data buffer
        /// </summary>
        protected override void PackMessageData()
        {
            // A null body marks the message as carrying no data fields.
            msgData = null;
        }
    }
}
