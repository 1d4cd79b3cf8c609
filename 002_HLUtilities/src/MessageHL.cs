/*
 * Frames messages as an 8-byte little-endian header (16-bit sender ID, 16-bit message ID, 32-bit
 * payload length) followed by the payload. The base class splits a received frame into header
 * fields and a raw payload in msgData, which derived constructors then parse. For sending,
 * PackMessage first calls the derived PackMessageData to fill msgData and then writes the header
 * and payload. Message_ServersoftError carries a single error string as its payload.
 */
using System;
using System.IO;

namespace HLUtilities
{
    public abstract class MessageHL
    {
        protected short shSenderID;
        protected HLM_Message messageID;
        /// <summary>
        /// Raw payload after the header; set by the unpacking constructor or by PackMessageData
        /// before sending, and null for a freshly built message.
        /// </summary>
        protected byte[] msgData;

        /// <summary>
        /// Protected because we can access only derived classes; they must all implement protected PackMessageData().
        /// </summary>
        protected abstract void PackMessageData();

        public short SenderID
        {
            get { return shSenderID; }
            set { shSenderID = value; }
        }

        public HLM_Message MessageID
        {
            get { return messageID; }
        }

        /// <summary>
        /// Create message by unpacking from a byte array.
        /// </summary>
        public MessageHL(byte[] msg)
        {
            // A frame shorter than 8 bytes fails in the header reads with EndOfStreamException
            // before the length check is reached.
            using (MemoryStream ms = new MemoryStream(msg, 0, msg.Length))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    shSenderID = br.ReadInt16();
                    messageID = (HLM_Message)br.ReadInt16();
                    int nHLMessageLength = br.ReadInt32();
                    // Example: a 12-byte frame whose header says 4 passes and leaves a 4-byte
                    // payload; if the header said 5, the constructor throws.
                    int nActualMessageLength = msg.Length - 8;

                    if (nActualMessageLength != nHLMessageLength)
                    {
                        string sError = "Invalid message: Length in header (" + nHLMessageLength + ") doesn't match actual length (" + nActualMessageLength + ")";
                        throw new Exception(sError);
                    }

                    // Get remaining data (parsed at the level of derived classes).
                    msgData = br.ReadBytes(nActualMessageLength);
                }
            }
        }

        /// <summary>
        /// Create message object.
        /// </summary>
        public MessageHL(short shSenderID, HLM_Message messageID)
        {
            this.shSenderID = shSenderID;
            this.messageID = messageID;
            msgData = null;
        }

        /// <summary>
        /// Pack message into a byte array.
        /// </summary>
        public byte[] PackMessage()
        {
            // Execute derived class message packing.
            PackMessageData();

            // PackMessageData must run first, because the length field written below is taken from
            // the msgData it produces.
            byte[] msgBytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(shSenderID);
                    bw.Write((short)messageID);

                    // If there is data, write data length and data.
                    // Otherwise just write zero (0).
                    if (msgData != null)
                    {
                        // Counts payload bytes only, not the 8 header bytes, matching the check in
                        // the unpacking constructor.
                        bw.Write(msgData.Length);
                        if (msgData.Length > 0)
                        {
                            bw.Write(msgData);
                        }
                    }
                    else
                    {
                        // A null payload is framed as a zero length, giving the same 8 bytes as an
                        // empty array.
                        bw.Write(0);
                    }
                }
                msgBytes = ms.ToArray();
            }

            return msgBytes;
        }

        public override string ToString()
        {
            return string.Format("Message: {0},\nMessage ID: {1}\nSender ID: {2}",
                messageID.ToString(),
                ((short)messageID).ToString(),
                shSenderID.ToString());
        }
    }

    public class Message_ServersoftError : MessageHL
    {
        private string sErrorDescription;

        public string ErrorDescription { get { return sErrorDescription; } }
        /// <summary>
        /// Create message by unpacking from a byte array.
        /// </summary>
        public Message_ServersoftError(byte[] msg)
            : base(msg)
        {
            try
            {
                 using (MemoryStream ms = new MemoryStream(msgData, 0, msgData.Length))
                 {
                     using (BinaryReader br = new BinaryReader(ms))
                     {
                         // Reads the string in the format written by PutStringHL in
                         // PackMessageData.
                         sErrorDescription = BinaryBuffer.GetStringHL(br);
                     }
                 }
            }
            catch (Exception e)
            {
                // Wraps any parse failure with the message ID; the original exception is not kept
                // as the inner exception, only its text.
                string sError = "Message " + messageID.ToString() + " parsing failed. Error: " + e.Message;
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Create message from supplied data in order to send.
        /// </summary>
        public Message_ServersoftError(short shSenderID, string sErrorDescription)
            : base(shSenderID, HLM_Message.HLM_SERVERSOFT_ERROR)
        {
            // The string becomes bytes only later, when PackMessage calls PackMessageData.
            this.sErrorDescription = sErrorDescription;
        }

        /// <summary>
        /// Pack data in the message.
        /// </summary>
        protected override void PackMessageData()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    BinaryBuffer.PutStringHL(sErrorDescription, bw);
                }
                msgData = ms.ToArray();
            }
        }

        public override string ToString()
        {
            return string.Format ("{0}\nError: {1}", base.ToString(), sErrorDescription);
        }
    }
}
