namespace HLUtilities
{
    /// <summary>
    /// Client login rejected answer (message 13); it carries no data.
    /// </summary>
    public class Message_ClientLoginRejected_A : MessageHL
    {
        /// <summary>
        /// Contruct new MessageType from raw data
        /// </summary>
        public Message_ClientLoginRejected_A(byte[] msg)
            : base(msg)
        {
        }

        /// <summary>
        /// Construct new message to send
        /// </summary>
        public Message_ClientLoginRejected_A(short shSenderID)
            : base(shSenderID, HLM_Message.HLM_CLIENTLOGINREJECTED_A)
        {
        }

        protected override void PackMessageData()
        {
            msgData = new byte[0];
        }
    }
}
