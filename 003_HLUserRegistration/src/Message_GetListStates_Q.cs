using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Get USA states list query message
	/// </summary>
    class Message_GetListStates_Q : MessageHL
	{
		#region Inbound data members

		// Expected data schema
		private int iSchema;

		#endregion
		
		#region Constructors

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_GetListStates_Q(byte[] msg) : base(msg)
		{
			try
			{
				using (MemoryStream msData = new MemoryStream(msgData, 0, msgData.Length))
				using (BinaryReader reader = new BinaryReader(msData))
				{
					// Unpack data
					iSchema = reader.ReadInt32();
				}
			}
			catch (Exception e)
			{
				string sEMsg = "Message " + messageID + " parsing failed. Error: " + e.Message;
				throw new Exception(sEMsg);
			}
		}
		/// <summary>
		/// Object initializing constructor
		/// </summary>
		/// <param name="shSenderID">Sender ID</param>
		/// <param name="iSchema">Data schema</param>
		public Message_GetListStates_Q(short shSenderID, int iSchema) : base(shSenderID, HLM_Message.HL_MESSAGE_GETLIST_STATES_Q)
		{
			// The caller chooses the schema. The communicator sends 5.
			this.iSchema = iSchema;
		}
		
		#endregion

		/// <summary>
		/// Pack internal message data into packed message
		/// </summary>
		protected override void PackMessageData()
		{
			// The packed body is exactly 4 bytes.
			using (MemoryStream msData = new MemoryStream())
			using (BinaryWriter writer = new BinaryWriter(msData))
			{
				// Pack data
				writer.Write(iSchema);

				msgData = msData.ToArray();
			}
		}
	}
}
