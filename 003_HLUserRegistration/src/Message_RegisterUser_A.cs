using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Register user response message: the ID under which the user is registered
	/// </summary>
	class Message_RegisterUser_A : MessageHL
	{
		#region Inbound data members

		private int iSchema;
		private int iUserID = -1;

		/// <summary>
		/// Registered user ID
		/// </summary>
		public int UserID { get { return iUserID; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_RegisterUser_A(byte[] msg) : base(msg)
		{
			try
			{
				using (MemoryStream msData = new MemoryStream(msgData, 0, msgData.Length))
				using (BinaryReader reader = new BinaryReader(msData))
				{
					// Unpack data
					iSchema = reader.ReadInt32();
					iUserID = reader.ReadInt32();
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
		/// <param name="iSchema">Data schema version</param>
		/// <param name="iUserID">Registered user ID</param>
		public Message_RegisterUser_A(short shSenderID, int iSchema, int iUserID) : base(shSenderID, HLM_Message.HL_MESSAGE_REGISTERUSER_A)
		{
			this.iSchema = iSchema;
			this.iUserID = iUserID;
		}

		#endregion

		/// <summary>
		/// Pack internal message data into packed message
		/// </summary>
		protected override void PackMessageData()
		{
			using (MemoryStream msData = new MemoryStream())
			using (BinaryWriter writer = new BinaryWriter(msData))
			{
				// Pack data
				writer.Write(iSchema);
				writer.Write(iUserID);

				msgData = msData.ToArray();
			}
		}

	}
}
